/*
 * Recovery wizard state: the key file, settable master key password bytes, and step control.
 */
using RalviRio;

internal interface IRecoveryWizard
{
    KeyFile KeyManagement { get; }

    byte[] MasterKeyPassword {
        get; set;
    }

    void SkipToNextStep();
    void PropertiesChanged();
}
