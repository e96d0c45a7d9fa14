namespace RalviRio.Common.Progress
{
    /// <summary>
    /// The window that runs workers: told when one has completed.
    /// </summary>
    internal interface IWorkerManagerHost
    {
        void NotifyWorkerCompleted();
    }
}
