using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalviRio.Common.Progress;
using RalviRio.Common.Types;
using RalviRio.Common.WorkerFramework;

namespace RalviRio.Client
{
    /// <summary>
    /// The workers of the main window: those it runs itself and those it started on the server.
    /// The window is told when one of them has ended.
    /// </summary>
    internal sealed class TaskManager
    {
        private readonly Form owner;
        private readonly List<AsyncWorker> running = new List<AsyncWorker>();
        private readonly Dictionary<MSBinaryString, long?> serverWorkers = new Dictionary<MSBinaryString, long?>();
        private readonly Timer serverWorkerTimer = new Timer { Interval = 2000 };

        public TaskManager(Form owner)
        {
            this.owner = owner;
            serverWorkerTimer.Tick += delegate { CheckServerWorkers(); };
        }

        public void StartTask(AsyncWorker worker, long? profileID)
        {
            running.Add(worker);
            worker.Completed += delegate (object sender, WorkerCompletedEventArgs e)
            {
                owner.BeginInvoke((MethodInvoker)delegate
                {
                    running.Remove(worker);
                    if (e.Result.Type == ManagedWorkerResultType.Failed)
                        ConfirmationBox.Exception(owner, e.Result.Error);
                    ((IWorkerManagerHost)owner).NotifyWorkerCompleted();
                });
            };
            worker.Start();
        }

        /// <summary>
        /// Follows a worker that runs on the server until the server no longer lists it.
        /// </summary>
        public void RegisterRunningServerWorker(MSBinaryString serverWorkerID, long? profileID)
        {
            serverWorkers[serverWorkerID] = profileID;
            serverWorkerTimer.Start();
        }

        /// <summary>
        /// The profiles that the server reports running are followed like the ones started here.
        /// </summary>
        public void PostProcessProfileStatusList(ProfileStatus[] profileStatusList)
        {
            foreach (ProfileStatus status in profileStatusList)
            {
                if (status.RunningWorkerID != null && !serverWorkers.ContainsKey(status.RunningWorkerID))
                    RegisterRunningServerWorker(status.RunningWorkerID, status.ProfileID);
            }
        }

        private void CheckServerWorkers()
        {
            HashSet<MSBinaryString> listed = new HashSet<MSBinaryString>(ClientSession.Current.Intf.ServerWorkerList().Select(w => w.WorkerID));
            List<MSBinaryString> ended = serverWorkers.Keys.Where(id => !listed.Contains(id)).ToList();
            foreach (MSBinaryString id in ended)
                serverWorkers.Remove(id);
            if (serverWorkers.Count == 0)
                serverWorkerTimer.Stop();
            if (ended.Count > 0)
                ((IWorkerManagerHost)owner).NotifyWorkerCompleted();
        }

        /// <summary>
        /// False where workers of this window still run and the user keeps the window open;
        /// closing cancels them.
        /// </summary>
        public bool MainFormCloseQuery()
        {
            if (running.Count == 0)
                return true;
            if (!ConfirmationBox.ConfirmYesNo(owner, running.Count + " task(s) are still running. Cancel them and close?"))
                return false;
            foreach (AsyncWorker worker in running)
                worker.CancelAsync();
            serverWorkerTimer.Stop();
            return true;
        }
    }
}
