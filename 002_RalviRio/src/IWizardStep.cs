/// <summary>
/// Wizard step with a show hook, a bool processing result and a gate on moving next.
/// </summary>
internal interface IWizardStep
{
    bool CanGoNext { get; }

    bool ProcessPage();
    void OnPageShow();
}
