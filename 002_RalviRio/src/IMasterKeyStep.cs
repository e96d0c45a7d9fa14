/// <summary>
/// Step that collects the master key password.
/// </summary>
internal interface IMasterKeyStep
{
    KeyManager KeyManagement { get; }

    byte[] MasterKeyPassword {
        get; set;
    }

    void SkipToNextStep();
    void PropertiesChanged();
}
