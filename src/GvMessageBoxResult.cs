/*
 * Outcomes a message box can report; unlike GvMessageBoxButtons these are plain values, not flags,
 * so Yes is 6 here but 2 there.
 */
namespace CsLib
{
    public enum GvMessageBoxResult
    {
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
        Abort = 9,
        Ignore = 10,
        TimedOut = 11,
        None = 12,
    }
}
