using System.Windows.Forms;
using RalviRio.Common.Types;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Results of the profile runs, kept by the server, or of the jobs, by the argument. The job
    /// results are a heading only: they need the server's job calls.
    /// </summary>
    internal sealed class PageWorkerResults : PageBase, INotifiedPage
    {
        private readonly ListView _results = new ListView();
        private ResultType _resultType;

        public enum ResultType
        {
            Profiles,
            Job
        }

        public PageWorkerResults()
        {
            _results.View = View.Details;
            _results.FullRowSelect = true;
            foreach (string column in SR.WorkerResult_GridColumns_Profiles.Split(';'))
            {
                _results.Columns.Add(column, 110);
            }
        }

        public override void Initialize(object[] args)
        {
            _resultType = (ResultType)args[0];
            HeadingText = _resultType == ResultType.Profiles ? MasterTree.SR.NodeTasks : MasterTree.SR.NodeJobResults;
            if (_resultType == ResultType.Profiles)
            {
                AddContent(_results);
                LoadResults();
            }
        }

        void INotifiedPage.Notify(PageNotification notificationType, object argument)
        {
            if (notificationType == PageNotification.WorkerCompleted && _resultType == ResultType.Profiles)
            {
                LoadResults();
            }
        }

        private void LoadResults()
        {
            _results.Items.Clear();
            foreach (WorkerResultInfo result in ClientSession.Current.Intf.WorkerResultList())
            {
                _results.Items.Add(new ListViewItem(new[] { result.ProfileName, result.UserName, result.Started.ToString(), result.Ended.ToString(), result.Result, result.MessageCount.ToString() }));
            }
            _results.AutoResizeColumns(_results.Items.Count > 0 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
            // The last column takes the rest, its heading at least.
            _results.Columns[_results.Columns.Count - 1].Width = -2;
        }
    }
}
