/*
 * Runs DoWork on a background thread and reports the end through Completed. Start sets IsBusy and
 * clears any earlier cancellation. Run turns a normal return into Succeeded or Cancelled and an
 * exception into Failed. IsBusy drops only after the Completed handlers return. Cancellation is
 * cooperative: CancelAsync only sets a flag that DoWork must poll.
 */
using System;
using System.ComponentModel;
using System.Threading;
using RalviRio.Common.WorkerFramework;

/// <summary>
/// A piece of work run on its own thread, telling its progress, status and end through events
/// raised on that thread.
/// </summary>
public abstract class AsyncWorker
{
    private volatile bool busy;
    /// <summary>
    /// Volatile so that a CancelAsync made on the UI thread is seen by the worker thread that polls
    /// it.
    /// </summary>
    private volatile bool cancellationPending;

    public event EventHandler<WorkerCompletedEventArgs> Completed;

    public event EventHandler<WorkerNotificationEventArgs> Notification;

    public event ProgressChangedEventHandler ProgressChanged;

    public event EventHandler<StatusTextEventArgs> StatusTextChanged;

    public bool IsBusy
    {
        get { return busy; }
    }

    public bool CancellationPending
    {
        get { return cancellationPending; }
    }

    /// <summary>
    /// The work; it ends early, by returning, when CancellationPending is set.
    /// </summary>
    protected abstract void DoWork();

    public void Start()
    {
        busy = true;
        cancellationPending = false;
        // A background thread, so an unfinished worker does not keep the process alive at exit.
        Thread thread = new Thread(Run) { IsBackground = true };
        thread.Start();
    }

    public void CancelAsync()
    {
        cancellationPending = true;
    }

    private void Run()
    {
        WorkerResult result;
        try
        {
            DoWork();
            // The flag is read here, so a cancel requested just after DoWork returned still
            // reports Cancelled.
            result = new WorkerResult(cancellationPending ? ManagedWorkerResultType.Cancelled : ManagedWorkerResultType.Succeeded, null);
        }
        catch (Exception ex)
        {
            result = new WorkerResult(ManagedWorkerResultType.Failed, ex);
        }
        try
        {
            Completed?.Invoke(this, new WorkerCompletedEventArgs(result));
        }
        finally
        {
            busy = false;
        }
    }

    protected void ReportProgress(int percent)
    {
        ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percent, null));
    }

    protected void ReportStatus(string text)
    {
        StatusTextChanged?.Invoke(this, new StatusTextEventArgs(text));
    }

    protected void Notify(NotificationType type, string detail)
    {
        Notification?.Invoke(this, new WorkerNotificationEventArgs(type, detail));
    }
}
