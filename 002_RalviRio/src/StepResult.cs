/// <summary>
/// Outcome of a wizard step.
/// </summary>
internal enum StepResult
{
    Finished,
    Incomplete,
    /// <summary>
    /// Moves on to the next step.
    /// </summary>
    GoNext
}
