/*
 * Builds the grouped wizard lists offered when creating archive profiles and export or backup
 * profiles, filtering entries by whether the current user is an administrator and by product
 * edition. The lists live in public static fields that callers read after calling Initialize.
 * Nothing here clears them, so the session read at the first full build decides their contents.
 * Connector wizards in the archive lists get the type 'I' and those in the export lists get 'E'.
 */
using System.Collections.Generic;

using RalviRio.Client.ProfileWizards;
using RalviRio.Common.Types;

internal sealed class ProfileWizardCatalog
{
	public static List<ProfileWizardGroup> ArchiveProfileWizardGroups;
	public static List<ProfileWizardGroup> ExportBackupProfileWizardGroups;
	/// <summary>
	/// Same object as the first entry of ArchiveProfileWizardGroups, kept here for direct access.
	/// </summary>
	public static ProfileWizardGroup ArchiveProfileWizardGroup_Servers;


	public static void Initialize()
	{
		// Both lists must be set to skip the build. The archive list is assigned first and the
		// export list last, so a build that threw midway starts over in full on the next call.
		if (ArchiveProfileWizardGroups != null && ExportBackupProfileWizardGroups != null)
		{
			return;
		}

		bool isAdmin = ClientSession.Current.UserInfo.IsAdmin;
		bool isHomeEdition = ClientSession.Current.ProductType == ProductType.Home;

		ArchiveProfileWizardGroups = new List<ProfileWizardGroup>();

		ArchiveProfileWizardGroup_Servers = new ProfileWizardGroup(SR.GroupArchiveServers);
		// Worked count for this group on a non-Home, non-service-provider edition: an admin gets
		// 12 wizards; a non-admin gets 8, with IMAP and POP in place of the admin-only entries.
		if (isAdmin && !isHomeEdition)
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new CloudArchiveWizard());
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new DomainArchiveWizard());
		}
		ArchiveProfileWizardGroup_Servers.Wizards.Add(new EmailFilesWizard());

		ArchiveProfileWizardGroup_Servers.Wizards.Add(new ConnectorProfileWizard(new LocalFolderConnector(), 'I'));
		if (isAdmin && !isHomeEdition)
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new ServerBackupWizard());
		}
		if (ClientSession.Current.ProductType != ProductType.ServiceProviderEdition)
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new ConnectorProfileWizard(new ExchangeConnector(), 'I'));
		}
		ArchiveProfileWizardGroup_Servers.Wizards.Add(new MailUserAgentWizard());
		ArchiveProfileWizardGroup_Servers.Wizards.Add(new FileArchiveWizard());
		ArchiveProfileWizardGroup_Servers.Wizards.Add(new GenericServerWizard());
		if (isAdmin && !isHomeEdition)
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new ExchangeArchiveWizard());
		}
		// The else branch runs for non-admins and for the Home edition, so the IMAP and POP
		// connectors appear exactly when the Notes and Gateway wizards do not.
		if (isAdmin && !isHomeEdition)
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new NotesArchiveWizard());
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new GatewayArchiveWizard());
		}
		else
		{
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new ConnectorProfileWizard(new ImapServerConnector(), 'I'));
			ArchiveProfileWizardGroup_Servers.Wizards.Add(new ConnectorProfileWizard(new PopServerConnector(), 'I'));
		}
		ArchiveProfileWizardGroups.Add(ArchiveProfileWizardGroup_Servers);

		ProfileWizardGroup archiveGroupMailUserAgents = new ProfileWizardGroup(SR.GroupArchiveMailUserAgents);
		archiveGroupMailUserAgents.Wizards.Add(new OutlookArchiveWizard());
		archiveGroupMailUserAgents.Wizards.Add(new ConnectorProfileWizard(new ThunderbirdConnector(), 'I'));
		archiveGroupMailUserAgents.Wizards.Add(new ConnectorProfileWizard(new ApplePostboxConnector(), 'I'));
		ArchiveProfileWizardGroups.Add(archiveGroupMailUserAgents);

		ProfileWizardGroup archiveGroupFiles = new ProfileWizardGroup(SR.GroupArchiveFiles);
		archiveGroupFiles.Wizards.Add(new PstArchiveWizard());
		archiveGroupFiles.Wizards.Add(new ZipFileWizard());
		archiveGroupFiles.Wizards.Add(new ConnectorProfileWizard(new FileSystemConnector(), 'I'));
		ArchiveProfileWizardGroups.Add(archiveGroupFiles);

		// The export groups take their titles from the same GroupArchive strings as the archive
		// groups.
		ProfileWizardGroup exportBackupGroupServers = new ProfileWizardGroup(SR.GroupArchiveServers);
		if (isAdmin && !isHomeEdition)
		{
			exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new ExchangeOnlineConnector(), 'E'));
			exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new Microsoft365Connector(), 'E'));
		}
		exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new ExchangeServerConnector(), 'E'));
		if (isAdmin && !isHomeEdition)
		{
			exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new GoogleWorkspaceConnector(), 'E'));
		}
		if (ClientSession.Current.ProductType != ProductType.ServiceProviderEdition)
		{
			exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new ExchangeConnector(), 'E'));
		}
		exportBackupGroupServers.Wizards.Add(new ConnectorProfileWizard(new ImapServerConnector(), 'E'));
		ProfileWizardGroup exportBackupGroupUserAgents = new ProfileWizardGroup(SR.GroupArchiveMailUserAgents);
		exportBackupGroupUserAgents.Wizards.Add(new ConnectorProfileWizard(new OutlookPstConnector(), 'E'));
		exportBackupGroupUserAgents.Wizards.Add(new ConnectorProfileWizard(new ThunderbirdConnector(), 'E'));
		exportBackupGroupUserAgents.Wizards.Add(new ConnectorProfileWizard(new ApplePostboxConnector(), 'E'));

		ProfileWizardGroup exportBackupGroupFiles = new ProfileWizardGroup(SR.GroupArchiveFiles);
		exportBackupGroupFiles.Wizards.Add(new ConnectorProfileWizard(new EmailFilesConnector(), 'E'));
		// The third argument overrides the name that GetDisplayName would otherwise take from the
		// connector.
		exportBackupGroupFiles.Wizards.Add(new ConnectorProfileWizard(new OutlookPstConnector(), 'E', SR.WizardOutlookPSTFile));
		// Unlike the other checks this one uses OR: admins on any edition and every Home user get
		// this connector.
		if (isAdmin || isHomeEdition)
		{
			exportBackupGroupFiles.Wizards.Add(new ConnectorProfileWizard(new LotusNotesConnector(), 'E'));
		}

		ExportBackupProfileWizardGroups = new List<ProfileWizardGroup>();
		ExportBackupProfileWizardGroups.Add(exportBackupGroupServers);
		ExportBackupProfileWizardGroups.Add(exportBackupGroupUserAgents);
		ExportBackupProfileWizardGroups.Add(exportBackupGroupFiles);
	}
}
