/// <summary>
/// Runs one last check and returns whether it passed.
/// </summary>
internal interface IFinalCheck
{
    bool DoFinalCheck();
}
