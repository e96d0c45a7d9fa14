namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The check of the archive's stores; its command takes no parameters.
    /// </summary>
    internal sealed class JobScheduleVerifyStoresEditor : JobScheduleNoOptionsJobEditor
    {
    }
}
