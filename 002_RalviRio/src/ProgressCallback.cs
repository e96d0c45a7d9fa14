/// <summary>
/// Progress callback that takes a running total and returns a bool to its caller.
/// </summary>
public delegate bool ProgressCallback(int progressTotal);
