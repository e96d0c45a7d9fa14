/*
 * Names the Microsoft Outlook connector and makes its profiles. Type 'I' gets an
 * OutlookImportProfile, and any other type gets what the base connector makes.
 */
using RalviRio.Client.Profiles;

internal sealed class OutlookConnector : ConnectorInstance
{
    public override string Name
    {
        get { return "Outlook"; }
    }

    public override string GetDisplayName()
    {
        return "Microsoft Outlook";
    }

    public override string GetImageKey()
    {
        // The Outlook PST connector uses this same image key.
        return "Outlook";
    }

    /// <summary>
    /// Its archive profiles are OutlookImportProfiles.
    /// </summary>
    public override ArchiveProfile CreateProfile(ProfileContext context, char type)
    {
        if (type == 'I')
        {
            return new OutlookImportProfile(context);
        }
        return base.CreateProfile(context, type);
    }
}
