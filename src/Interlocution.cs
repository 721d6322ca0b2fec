/*
 * Shows the user information notices, input-mistake warnings and error reports through
 * GvMessageBox dialogs. Each dialog is captioned with a titlebar prefix that is taken once from
 * the running application, or from the short name given at construction. The short overloads fill
 * in missing arguments and forward to the fullest one, and a null parent falls back to the
 * application's main window. When the caller supplies no caption for a mistake or error, the next
 * phrase is taken from a rotating list. That list's position is state shared by every dialog this
 * instance shows.
 */
using System;
using System.Linq;
using System.Windows;

namespace CsLib
{
    /*
     * Lets this library code "talk" to the user, decoupling this library code
     * from the GUI environment containing it.
     *
     * Provides "user-friendly application-aware" output options
     */
    public class Interlocution : IInterlocution
    {
        /// <summary>
        /// Fallback prefix, used only when the current Application does not implement IApp.
        /// </summary>
        private string _sAppNameShort;
        /// <summary>
        /// Cached titlebar prefix; null means it has not been looked up yet.
        /// </summary>
        private string _sTitlebarPrefix = null;
        /// <summary>
        /// Position of the next phrase GetAnExpressionOfDismay returns; it is always kept within
        /// the array bounds.
        /// </summary>
        private int _indexIntoExpressionsOfDismay = 0;


        private string[] _someExpressionsOfDismay = 
            { "Oops!", "Oh man!", "Well isn't that special!", "Well, it's like this..",
                "Awh crap!" };

        public Interlocution( string sShortApplicationName )
        {
            _sAppNameShort = sShortApplicationName;
        }

        protected virtual string DialogTitlebarPrefix
        {
            get
            {
                // The prefix is looked up on first read and then reused, so a later change in the
                // application's prefix is not seen. If IApp yields null, the lookup repeats on the
                // next read.
                if ( _sTitlebarPrefix == null )
                {
                    IApp iApp = Application.Current as IApp;
                    if ( iApp != null )
                    {
                        _sTitlebarPrefix = iApp.DialogTitlebarPrefix;

                    }
                    else
                    {
                        _sTitlebarPrefix = _sAppNameShort;
                    }
                    
                }

                return _sTitlebarPrefix;
            }
        }

        // USER NOTIFICATION
        //   NotifyUser(...)  Notify user of state of things using the GvMessageBox modal dialog box that
        //                            is controlled by the user
        //   example question:  You have received an update for product foo.  Change the settings now?
        //   example message:   You have received an update for product foo.  
        public void NotifyUser( string ofWhat )
        {
            this.NotifyUser( ofWhat, null, null );
        }
        public void NotifyUser( string ofWhat, string caption )
        {
            this.NotifyUser( ofWhat, caption, null );
        }
        public void NotifyUser( string ofWhat, Window parent )
        {
            this.NotifyUser( ofWhat, null, parent );
        }
        /// <summary>
        /// Caption example: prefix "Sched" and caption "Update" give "Sched:  Update"; a null or
        /// whitespace caption leaves the bare prefix.
        /// </summary>
        public void NotifyUser( string ofWhat, string caption, Window parent )
        {
            if ( parent == null )
            {
                parent = Application.Current.MainWindow;
            }

            string sCaption = this.DialogTitlebarPrefix;
            if ( !String.IsNullOrWhiteSpace( caption ) )
            {
                sCaption = sCaption + ":  " + caption;
            }

            string sDefaultMessage = "UserNotification:";
            // Passes 0 for the timeout, where the overload below passes the caller's value
            // instead.
            GvMessageBox.NotifyUser( sDefaultMessage, ofWhat, sCaption,
                GvMessageBoxButtons.Ok, GvMessageBoxType.Information, parent, 0 );
        }

        public void NotifyUser( string ofWhat, string caption, Window parent, uint timeoutInSeconds )
        {
            if ( parent == null )
            {
                parent = Application.Current.MainWindow;
            }

            string sCaption = this.DialogTitlebarPrefix;
            if ( !String.IsNullOrWhiteSpace( caption ) )
            {
                sCaption = sCaption + ":  " + caption;
            }

            string sDefaultMessage = "UserNotification:";
            GvMessageBox.NotifyUser( sDefaultMessage, ofWhat, sCaption,
                GvMessageBoxButtons.Ok, GvMessageBoxType.Information, parent, timeoutInSeconds );
        }

        /*
         * NotifyUserOfMistake 
         *  Tell the user of a problem using a GvMessageBox modal dialog box
         *  example: "Your request is not valid."
         */
        public void NotifyUserOfMistake( string what )
        {
            // Each call advances the shared phrase index, so two mistakes in a row get different
            // captions.
            string sCaption = this.DialogTitlebarPrefix + ":  " + this.GetAnExpressionOfDismay();
            Window parent = Application.Current.MainWindow;

            GvMessageBox.NotifyUserOfMistake( what, sCaption, parent );
        }

        public void NotifyUserOfMistake( string what, string captionWithoutPrefix )
        {
            // Unlike the other overloads, the caption is shown exactly as given, without the
            // titlebar prefix.
            Window parent = Application.Current.MainWindow;

            GvMessageBox.NotifyUserOfMistake( what, captionWithoutPrefix, parent );
        }

        public void NotifyUserOfMistake( string what, Window parent )
        {
            string sCaption = this.DialogTitlebarPrefix + ":  " + this.GetAnExpressionOfDismay();
            GvMessageBox.NotifyUserOfMistake( what, sCaption, parent );
        }

        public void NotifyUserOfMistake( string what, string captionWithoutPrefix, Window parent )
        {
            if ( parent == null )
            {
                parent = Application.Current.MainWindow;
            }

            string sCaption = this.DialogTitlebarPrefix + ":  " + captionWithoutPrefix;

            GvMessageBox.NotifyUserOfMistake( what, sCaption, parent );
        }

        public void NotifyUserOfMistake( string instruction, string text, string captionWithoutPrefix,
            Window parent, uint timeoutInSeconds )
        {
            if ( parent == null )
            {
                parent = Application.Current.MainWindow;
            }

            string sCaption = this.DialogTitlebarPrefix + ":  " + captionWithoutPrefix;

            // Goes through NotifyUser with the Warning type, which carries the separate
            // instruction line and the timeout that the NotifyUserOfMistake calls in this class do
            // not pass.
            GvMessageBox.NotifyUser( instruction, text, sCaption, GvMessageBoxButtons.Ok, 
                GvMessageBoxType.Warning, parent, timeoutInSeconds );
           
        }

        /*
         * 
         * NotifyUserOfError
         * Tell the user of a problem using a GvMessageBox modal dialog box
         * Include problem details which may expose internal program details that may help a developer 
         *   identify and fix a problem.
         */

        public void NotifyUserOfError( string toUser, string toDeveloper, Exception exception )
        {
            this.NotifyUserOfError( toUser, toDeveloper, exception, null );
        }

        public void NotifyUserOfError( string toUser, string toDeveloper, Window parent )
        {
            this.NotifyUserOfError( toUser, toDeveloper, null, parent );
        }

        public void NotifyUserOfError( string toUser, string toDeveloper, Exception exception, Window parent )
        {
            if ( parent == null )
            {
                // MainWindow is read only on the application's own dispatcher thread; from another
                // thread the parent stays null and is passed on as null.
                if ( Application.Current.CheckAccess() )
                {
                    parent = Application.Current.MainWindow;
                }
            }

            string sCaption = this.DialogTitlebarPrefix + ":  " + this.GetAnExpressionOfDismay();

            GvMessageBox.NotifyUserOfError( toUser, toDeveloper, sCaption, exception, parent, 0 );
        }

        public void NotifyUserOfError( Exception exception )
        {
            this.NotifyUserOfError( exception, null );
        }

        public void NotifyUserOfError( Exception exception, Window parent )
        {
            if ( parent == null )
            {
                parent = Application.Current.MainWindow;
            }

            string sCaption = this.DialogTitlebarPrefix + ":  Error";

            string toUser = "Now this is embarrassing!  The program experienced a problem.";
            // The exception must not be null, because its ToString output forms the developer
            // details.
            string toDeveloper = "Details for the developer:  " + exception.ToString();

            GvMessageBox.NotifyUserOfError( toUser, toDeveloper, sCaption, exception, parent, 0 );
        }

        // LOGGING
        public void Log( string sWhat )
        {
            // Writes to standard output only; nothing is kept or shown in a dialog.
            Console.WriteLine( sWhat );
        }

        public virtual string GetAnExpressionOfDismay()
        {
            // Round robin over the five phrases: calls return them in order, and the sixth call
            // returns the first one again.
            lock ( _someExpressionsOfDismay )
            {
                string sExpression = _someExpressionsOfDismay[_indexIntoExpressionsOfDismay];

                ++_indexIntoExpressionsOfDismay;
                if ( _indexIntoExpressionsOfDismay >= _someExpressionsOfDismay.Length )
                {
                    _indexIntoExpressionsOfDismay = 0;
                }

                return sExpression;
            }
        }
    }

}
