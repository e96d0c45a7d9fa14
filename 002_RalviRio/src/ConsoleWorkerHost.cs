/*
 * Console worker host: it runs an AsyncWorker on the calling thread, polling every 250 ms,
 * printing progress, status and notifications, and sets exit code 1 on a failed result. In
 * interactive mode a key press requests cancellation. RunWithTerminal runs a callback on a
 * separate thread against a newly created terminal while the calling thread relays that terminal's
 * messages to the console, and it closes the terminal on every exit path.
 */
using System;
using RalviRio.Common.WorkerFramework;

internal sealed class ConsoleWorkerHost : ConsoleHost
{
    private bool interactive;
    private bool verbose;
    private AsyncWorker currentWorker;

    #region Construction

    public ConsoleWorkerHost(bool interactive)
    {
        this.interactive = interactive;
    }

    #endregion

    #region Properties

    public bool Interactive
    {
        get { return interactive; }
    }

    public bool Verbose
    {
        get { return verbose; }
        set { verbose = value; }
    }

    #endregion

    #region Methods


    public void Clear()
    {
        Console.Clear();
    }

    public void WriteLine(String line)
    {
        Console.WriteLine(line);
    }

    public void WriteLine(String line, params Object[] args)
    {
        Console.WriteLine(String.Format(line, args));
    }

    public void RequireReady()
    {
    }

    public void RunWorker(AsyncWorker worker, long? profileID)
    {
        // Handlers are attached before Start and detached in finally, so the worker stops printing
        // through this host once RunWorker returns, even after an exception.
        currentWorker = worker;
        worker.Completed += new EventHandler<WorkerCompletedEventArgs>(_worker_Completed);
        worker.Notification += new EventHandler<WorkerNotificationEventArgs>(_worker_Notification);
        worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(worker_ProgressChanged);
        worker.StatusTextChanged += new EventHandler<StatusTextEventArgs>(worker_StatusTextChanged);

        try
        {
            worker.Start();

            while (worker.IsBusy)
            {
                if ((interactive) && (Console.KeyAvailable))
                {
                    // The key is read without echo and consumed, so the same press is not seen
                    // again on the next poll.
                    Console.ReadKey(true);
                    worker.CancelAsync();
                }

                System.Threading.Thread.Sleep(250);
            }
        }
        finally
        {
            worker.Completed -= _worker_Completed;
            worker.Notification -= _worker_Notification;
            worker.ProgressChanged -= worker_ProgressChanged;
            worker.StatusTextChanged -= worker_StatusTextChanged;
            currentWorker = null;
        }
    }

    void _worker_Completed(object sender, WorkerCompletedEventArgs e)
    {
        AsyncWorker completedWorker = (AsyncWorker)sender;

        // Any non-success result sets exit code 1; report workers then print their formatted
        // report, while other workers go through RequireSucceeded.
        if (e.Result.Type != ManagedWorkerResultType.Succeeded)
        {
            Program3.ExitCode = 1;
        }

        if (completedWorker is WorkerReport)
        {
            Console.Write(ResultReportFormatter.GetResultText((WorkerReport)completedWorker));
        }
        else
        {
            e.Result.RequireSucceeded();
        }
    }

    void _worker_Notification(object sender, WorkerNotificationEventArgs e)
    {
        switch (e.Type)
        {
            case NotificationType.SetTitle:
                Console.WriteLine("Title: " + e.DetailStr);
                break;

            case NotificationType.SetCurrentFolder:
                Console.WriteLine("Folder: " + e.DetailStr);
                break;
        }
    }

    /// <summary>
    /// Starting at -1 lets the first report of 0% or more print; later reports with the same
    /// percentage are skipped.
    /// </summary>
    private int _lastProgress = -1;

    void worker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
        if (_lastProgress == e.ProgressPercentage)
            return;

        Console.WriteLine("Progress: " + e.ProgressPercentage.ToString().PadLeft(3, ' ') + "%");
        _lastProgress = e.ProgressPercentage;
    }

    /// <summary>
    /// Starts as null, so the first non-null status prints; identical consecutive texts are
    /// skipped.
    /// </summary>
    private String _lastStatusText = null;

    void worker_StatusTextChanged(object sender, StatusTextEventArgs e)
    {
        if (_lastStatusText == e.StatusText)
            return;
        Console.WriteLine("Status: " + e.StatusText);
        _lastStatusText = e.StatusText;
    }

    #endregion

    #region Interface Methods

    public Object RunWithTerminal(TerminalAction method)
    {
        // The terminal is created first and closed in finally, so it is released even when the
        // callback or the message loop throws.
        var terminalID = ClientSession.Current.Intf.TerminalCreate();
        try
        {
            Object result = null;
            Exception error = null;

            // An exception from the callback is stored with its stack trace preserved and rethrown
            // on the calling thread after the loop.
            var thread = FormInvokeHelper.CreateSafeThread(delegate
            {
                try
                {
                    result = method(terminalID);
                }
                catch (Exception ex)
                {
                    ExceptionHelper.PreserveStackTraceBeforeRethrow(ex);
                    error = ex;
                }
            });
            thread.Start();

            // Each pass reads messages with a 1000 timeout argument; the loop ends when a
            // TerminalCompletedMessage arrives, or after the pass on which the callback thread is
            // first seen finished, so messages written just before it ended still get one last
            // read.
            bool fin = false;
            while (!fin)
            {
                if (!thread.IsAlive)
                {
                    fin = true;
                }

                bool closed = false;
                try
                {
                    var msgs = ClientSession.Current.Intf.TerminalReadMessages(terminalID, 1000, true);
                    if (msgs != null)
                    {
                        foreach (var msg in msgs)
                        {
                            if (msg is TerminalCompletedMessage)
                            {
                                closed = true;
                            }
                            else
                            {
                                var str = msg.ToString();
                                if (str != null)
                                {
                                    WriteLine(str);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A read error is printed and the loop waits one second before trying again
                    // instead of stopping.
                    WriteLine(ex.Message);
                    System.Threading.Thread.Sleep(1000);
                }

                if (closed)
                {
                    // thread => done
                    thread.Join();
                    break;
                }
            }

            if (error != null) throw error;
            return result;
        }
        finally
        {
            ClientSession.Current.Intf.TerminalClose(terminalID);
        }
    }

    #endregion
}
