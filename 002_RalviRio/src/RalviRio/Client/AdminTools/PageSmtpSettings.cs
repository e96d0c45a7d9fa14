namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// Heading only: the settings need the server's SMTP calls.
    /// </summary>
    internal sealed class PageSmtpSettings : PageBase
    {
        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeSmtpSettings;
        }
    }
}
