/// <summary>
/// Step returning a detailed result and its own Next label.
/// </summary>
internal interface IStepResultProcessor
{
    StepResult ProcessPage();

    string NextButtonText();

    bool CanGoNext { get; }

}
