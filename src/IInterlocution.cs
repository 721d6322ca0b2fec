/*
 * Contract for telling the user things, in three families: plain notices, user mistakes and
 * errors. Each family's overloads add an optional caption, owner window and timeout. Log and
 * GetAnExpressionOfDismay sit beside them.
 */
namespace CsLib
{
    public interface IInterlocution
    {
        void NotifyUser(string ofWhat);
        void NotifyUser(string ofWhat, string caption);
        void NotifyUser(string ofWhat, string caption, System.Windows.Window parent);
        /// <summary>
        /// timeoutInSeconds is unsigned, so a negative timeout cannot be passed.
        /// </summary>
        void NotifyUser(string ofWhat, string caption, System.Windows.Window parent, uint timeoutInSeconds);

        void NotifyUserOfMistake(string what);
        void NotifyUserOfMistake(string what, System.Windows.Window parent);
        void NotifyUserOfMistake(string what, string caption);
        void NotifyUserOfMistake(string what, string caption, System.Windows.Window parent);
        void NotifyUserOfMistake(string instruction, string text, string caption, System.Windows.Window parent, uint timeoutInSeconds);

        void NotifyUserOfError(System.Exception exception);
        void NotifyUserOfError(System.Exception exception, System.Windows.Window parent);
        /// <summary>
        /// Keeps what the user reads apart from the detail meant for a developer.
        /// </summary>
        void NotifyUserOfError(string toUser, string toDeveloper, System.Windows.Window parent);
        void NotifyUserOfError(string toUser, string toDeveloper, System.Exception exception);
        void NotifyUserOfError(string toUser, string toDeveloper, System.Exception exception, System.Windows.Window parent);

        void Log(string sWhat);
        string GetAnExpressionOfDismay();
    }
}
