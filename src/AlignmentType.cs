/*
 * Four placements of an element relative to its parent window: right, left, below or above.
 */
namespace CsLib
{
    public enum AlignmentType
    {
        ToRightOfParent = 0,
        ToLeftOfParent = 1,
        UnderParent = 2,
        AboveParent = 3,
    }
}
