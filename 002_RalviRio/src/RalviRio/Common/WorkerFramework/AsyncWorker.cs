/*
 * Carries the outcome and progress messages of background work as event data. A WorkerResult pairs
 * how the work ended with the error of a failed run, and RequireSucceeded turns any outcome but
 * success back into an exception for the caller. Notification and status-text event args carry a
 * kind with a detail string, or a free status line.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace RalviRio.Common.WorkerFramework
{
    public enum ManagedWorkerResultType
    {
        Succeeded,
        Cancelled,
        Failed
    }

    public enum NotificationType
    {
        SetTitle,
        SetCurrentFolder
    }

    public sealed class WorkerResult
    {
        public WorkerResult(ManagedWorkerResultType type, Exception error)
        {
            Type = type;
            Error = error;
        }

        public ManagedWorkerResultType Type { get; private set; }

        /// <summary>
        /// Set for Failed results, and RequireSucceeded throws this object as it stands.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Throws the worker's error, or that it was cancelled, unless it succeeded.
        /// </summary>
        public void RequireSucceeded()
        {
            // Cancelled becomes an OperationCanceledException, so a caller catches cancellation as
            // a thrown failure, while Succeeded falls through and returns.
            if (Type == ManagedWorkerResultType.Cancelled)
                throw new OperationCanceledException();
            if (Type == ManagedWorkerResultType.Failed)
                throw Error;
        }
    }

    public sealed class WorkerCompletedEventArgs : EventArgs
    {
        public WorkerCompletedEventArgs(WorkerResult result)
        {
            Result = result;
        }

        public WorkerResult Result { get; private set; }
    }

    public sealed class WorkerNotificationEventArgs : EventArgs
    {
        public WorkerNotificationEventArgs(NotificationType type, string detailStr)
        {
            Type = type;
            DetailStr = detailStr;
        }

        public NotificationType Type { get; private set; }

        public string DetailStr { get; private set; }
    }

    public sealed class StatusTextEventArgs : EventArgs
    {
        public StatusTextEventArgs(string statusText)
        {
            StatusText = statusText;
        }

        public string StatusText { get; private set; }
    }
}
