/*
 * Kinds of message box, from plain information through user mistakes and errors to security
 * outcomes and Stop; None means no kind.
 */
namespace CsLib
{
    public enum GvMessageBoxType
    {
        None = 0,
        Information = 1,
        Question = 2,
        Warning = 3,
        UserMistake = 4,
        Error = 5,
        SecurityIssue = 6,
        SecuritySuccess = 7,
        Stop = 8,
    }
}
