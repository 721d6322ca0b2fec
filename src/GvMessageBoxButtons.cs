/*
 * Message box buttons as bit flags, so a set combines with OR: Ok|Cancel is 1+8 = 9.
 */
namespace CsLib
{
    [System.Flags]
    public enum GvMessageBoxButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }
}
