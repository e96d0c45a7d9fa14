/// <summary>
/// Loads settings, and saves them while reporting success as a bool.
/// </summary>
internal interface ISettingsPersistence
{
    void ReadSettings();

    bool WriteSettings();
}
