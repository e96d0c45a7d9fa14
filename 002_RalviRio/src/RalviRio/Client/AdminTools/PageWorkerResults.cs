namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Results of the profile runs or of the jobs, by the argument. Heading only: the results
    /// need the server's worker result calls.
    /// </summary>
    internal sealed class PageWorkerResults : PageBase
    {
        public enum ResultType
        {
            Profiles,
            Job
        }

        public override void Initialize(object[] args)
        {
            HeadingText = (ResultType)args[0] == ResultType.Profiles ? MasterTree.SR.NodeTasks : MasterTree.SR.NodeJobResults;
        }
    }
}
