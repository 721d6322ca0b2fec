/*
 * Runs an action on the thread that owns a dispatcher object: at once when the caller is already
 * on that thread, else through the object's Dispatcher.
 */
using System;
using System.Windows.Threading;

namespace CsLib
{
    public static class DispatcherLib
    {
        public static void InvokeIfRequired(this DispatcherObject dispatcherObject, Action action)
        {
            if (dispatcherObject.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcherObject.Dispatcher.Invoke(action);
            }
        }
    }
}
