using System;
using System.Threading;

internal static class FormInvokeHelper
{
    public class SafeThreadExceptionEventArgs : EventArgs
    {
        public SafeThreadExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// The thread that runs the main window's message loop.
    /// </summary>
    public static int UIThreadId;

    /// <summary>
    /// Raised for an exception that ends a thread made by CreateSafeThread.
    /// </summary>
    public static event EventHandler<SafeThreadExceptionEventArgs> SafeThreadException;

    /// <summary>
    /// A background thread whose unhandled exception is reported through SafeThreadException
    /// instead of ending the process.
    /// </summary>
    public static Thread CreateSafeThread(ThreadStart start)
    {
        Thread thread = new Thread(delegate ()
        {
            try
            {
                start();
            }
            catch (Exception ex)
            {
                EventHandler<SafeThreadExceptionEventArgs> handler = SafeThreadException;
                if (handler == null)
                    throw;
                handler(null, new SafeThreadExceptionEventArgs(ex));
            }
        });
        thread.IsBackground = true;
        return thread;
    }
}
