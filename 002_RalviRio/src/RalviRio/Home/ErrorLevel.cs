namespace RalviRio.Home
{
    /// <summary>
    /// How a run of a tool ended.
    /// </summary>
    internal enum ErrorLevel
    {
        Succeeded,
        FailedRecoverable,
        Failed
    }
}
