/*
 * Outcome of parsing input: Invalid, Ok, Empty or Ambiquous; Invalid is zero, so it is the default
 * value.
 */
namespace CsLib
{
    public enum ParseStatus
    {
        Invalid = 0,
        Ok = 1,
        Empty = 2,
        Ambiquous = 3,
    }
}
