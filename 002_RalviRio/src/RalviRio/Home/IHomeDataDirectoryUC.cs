namespace RalviRio.Home
{
    /// <summary>
    /// The archive-location panel shown inside HomeDataDirectoryDialog.
    /// </summary>
    public interface IHomeDataDirectoryUC
    {
        string Path { get; }

        void Localize();
    }
}
