/// <summary>
/// Wizard page that processes itself into a PageResult, labels the next button and controls whether
/// the user can advance.
/// </summary>
internal interface IWizardPage
{
    PageResult ProcessPage();

    string NextButtonText();

    bool CanGoNext { get; }

}
