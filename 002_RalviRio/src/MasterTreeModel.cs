/*
 * Builds the client's navigation tree from the current session's user, rights, product type and
 * server settings, and answers which sequence of node texts leads to a given well-known page. The
 * constructor does all the work: it appends top-level nodes to _nodes, and each node that stands
 * for a PageId passes through Register, which records it in _wellKnownPageDict. Once every node
 * exists, it walks the loaded subtrees to fill _parentNodes, the child-to-parent map that
 * GetWellKnownPagePath climbs. The tree is fixed at construction, so later changes to rights or
 * settings show only in a new model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RalviRio.Common;
using RalviRio.Common.Types;
using RalviRio.Client;
using RalviRio.Client.AdminTools;
using RalviRio.Client.MasterTree;
using RalviRio.Core;
using SR = RalviRio.Client.MasterTree.SR;

sealed class MasterTreeModel : ITreeNodeProvider
{
	private readonly List<ITreeNodeInfo>	_nodes = new List<ITreeNodeInfo>();
	/// <summary>
	/// Dictionary.Add in Register throws on a repeated PageId, so each page may be registered once
	/// per model; the several About registrations therefore sit in mutually exclusive branches.
	/// </summary>
	private readonly Dictionary<PageId, ITreeNodeInfo>	_wellKnownPageDict = new Dictionary<PageId, ITreeNodeInfo>();
	/// <summary>
	/// Top-level nodes map to null; only nodes reached while walking loaded children get an entry.
	/// </summary>
	private readonly Dictionary<ITreeNodeInfo, ITreeNodeInfo>	_parentNodes = new Dictionary<ITreeNodeInfo, ITreeNodeInfo>();

	public MasterTreeModel()
	{
		string				userName = ClientSession.Current.UserName;
		bool				isAdmin = ClientSession.Current.UserInfo.IsAdmin;
		UserRights			rights = ClientSession.Current.UserEffectiveRights;
		bool isServiceProviderEdition = ClientSession.Current.ProductType == ProductType.ServiceProviderEdition;
		bool isCloudAdmin = ClientSession.Current.UserInfo.IsCloudArchiveAdmin;

		Type	searchType = typeof(ExtendedSearch);

		_nodes.Add(Register(PageId.StartPage, new ImageTreeNode(
			SR.NodeStartPage, MasterTreeImages.StartPageImageKey, typeof(StartPage))));

		// Each child of the result is an archive root; sorting them by name, ignoring case in the
		// current culture, makes the other-archives list alphabetical.
		FolderTreeNode	topResult = ClientSession.Current.Intf.FolderGetChildFolders(null, 1, true);
		if (topResult.HasChildFolders) {
			List<FolderTreeNode>	folders = new List<FolderTreeNode>(topResult.ChildFolders);
			folders.Sort(
				delegate(FolderTreeNode a, FolderTreeNode b) {
					return string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase);
				});

			// My archive
			FolderTreeNode	myArchiveTreeNode = folders.Find(
				delegate(FolderTreeNode folderTreeNode) {
					return string.Compare(folderTreeNode.Name, userName, StringComparison.InvariantCultureIgnoreCase) == 0;
				});
			if (myArchiveTreeNode != null) {
				FolderNode	info = new FolderNode(ClientSession.Current.Intf, myArchiveTreeNode, MasterTreeImages.FolderClosedImageKey);
				info.OverrideText = SR.NodeMyArchive;
				_nodes.Add(info);

				Register(PageId.MyArchiveRootFolder, info);
			}

			// Other archives
			if ((myArchiveTreeNode != null && folders.Count > 1) || (myArchiveTreeNode == null && folders.Count > 0)) {
				// Only admins can be blocked: the global property equal to "1", or cloud archive
				// admin status, gives the folder its blocked title and grayscale image.
				bool isCloudAdminBlocked = false;
				if (ClientSession.Current.UserInfo.IsAdmin) {
					isCloudAdminBlocked = ClientSession.Current.StoreGetGlobalProperty("compliance.adminPreviewBlocked") == "1" || ClientSession.Current.UserInfo.IsCloudArchiveAdmin;
				}
				ImageTreeNode otherArchivesFolder = new ImageTreeNode(isCloudAdminBlocked ? SR.NodeOtherArchivesBlocked : SR.NodeOtherArchives, isCloudAdminBlocked ? MasterTreeImages.FolderClosedGrayscaleImageKey : MasterTreeImages.FolderClosedImageKey, null);
				foreach (FolderTreeNode folderTreeNode in folders) {
					if (folderTreeNode != myArchiveTreeNode) {
						// Children reuse the folder's image key, so in the blocked case every
						// listed archive is grayed too.
						FolderNode	info = new FolderNode(ClientSession.Current.Intf, folderTreeNode, otherArchivesFolder.ImageKey);
						info.OverrideText = SR.NodeArchiveOf(folderTreeNode.Name);
						otherArchivesFolder.Children.Add(info);
					}
				}
				_nodes.Add(otherArchivesFolder);
			}
		}

		if (!isCloudAdmin)
		{
			ImageTreeNode	searchNode =
				(ImageTreeNode) Register(PageId.Search, new ImageTreeNode(
					SR.NodeSearch, MasterTreeImages.SearchImageKey, searchType));
			// The SearchResult node comes before the saved search folders appended below.
			searchNode.Children.Add(
				Register(PageId.SearchResult, new ImageTreeNode(
					SR.NodeSearchResult, MasterTreeImages.SearchImageKey, new SearchFolder(null))));
			foreach (SearchFolder searchFolder in SearchFolderActions.EnumSearchFolders()) {
				searchNode.Children.Add(new ImageTreeNode(searchFolder.Name, MasterTreeImages.SearchImageKey, searchFolder));
			}
			_nodes.Add(searchNode);
		}

		// Rights is a flag set, so either import right alone shows this node; its PageProfiles
		// page gets 'I', and the export node below gets 'E'.
		if ((rights & (UserRights.Import | UserRights.ModifyImportProfiles)) != 0) {
			ImageTreeNode	migrationNode =
				(ImageTreeNode) Register(PageId.Archive, new ImageTreeNode(
					SR.NodeArchive, MasterTreeImages.ImportImageKey, new PageInfo(typeof(PageProfiles), new object[] { 'I' })));
			_nodes.Add(migrationNode);
		}

		if (!isCloudAdmin) {
			if ((rights & (UserRights.Export | UserRights.ModifyExportProfiles)) != 0) {
				ImageTreeNode exportNode =
					(ImageTreeNode)Register(PageId.ExportBackup, new ImageTreeNode(
						SR.NodeExportBackup, MasterTreeImages.ExportImageKey, new PageInfo(typeof(PageProfiles), new object[] { 'E' })));
				_nodes.Add(exportNode);
			}
		}

		// Any of the four rights is enough, so a cloud admin with only export rights still sees
		// this node although the export node is hidden.
		if ((rights & (UserRights.Import | UserRights.ModifyImportProfiles | UserRights.Export | UserRights.ModifyExportProfiles)) != 0) {
			_nodes.Add(
				Register(PageId.WorkerResults, new ImageTreeNode(
					SR.NodeTasks, MasterTreeImages.JobOrWorkerResultsImageKey, new PageInfo(typeof(PageWorkerResults), new object[] { PageWorkerResults.ResultType.Profiles }))));
		}

		// The Home product ignores isAdmin and shows only general settings and About, whatever the
		// user's rights.
		if (ProductInfo.ProductType == ProductType.Home) {
			_nodes.Add(Register(PageId.HomeGeneral, new ImageTreeNode(
				SR.NodeHomeGeneral, MasterTreeImages.PreferencesImageKey, typeof(PageHomeGeneral))));
			_nodes.Add(Register(PageId.About, new ImageTreeNode(
				SR.NodeAbout(ProductInfo.GetFullAppName(false)), MasterTreeImages.AboutImageKey, typeof(PageAbout))));
		}
		else if (isAdmin) {
			ImageTreeNode	administrationFolder =
				(ImageTreeNode) Register(PageId.AdminToolsRootFolder, new ImageTreeNode(
					SR.NodeAdminToolsFolder, MasterTreeImages.PreferencesImageKey, null));

			#region Users and Privileges

			ImageTreeNode	usersAndPrivilegesFolder = new ImageTreeNode(
				SR.NodeUsersAndPrivilegesFolder, MasterTreeImages.FolderClosedImageKey, null,
				Register(PageId.Users, new ImageTreeNode(
					SR.NodeUsers, MasterTreeImages.UsersImageKey, typeof(PageUsers))),
				Register(PageId.DirectoryServices, new ImageTreeNode(
					SR.NodeDirectoryServices, MasterTreeImages.DirectoryServicesImageKey, typeof(PageDirectoryServices))),
				Register(PageId.Privileges, new ImageTreeNode(
					SR.NodePrivileges, MasterTreeImages.PrivilegesImageKey, typeof(PagePrivileges))),
				Register(PageId.ArchiveManagement, new ImageTreeNode(
					SR.NodeArchiveManagement, MasterTreeImages.ArchiveManagementImageKey, typeof(PageArchives))));
			administrationFolder.Children.Add(usersAndPrivilegesFolder);

			#endregion

			// The compliance folder is always added with ComplianceGeneral; Auditing also appears
			// for event-log or file-system audit types and AuditLog only for file-system, so an
			// event-log server shows two of the three pages.
			List<ITreeNodeInfo>	complianceChildren = new List<ITreeNodeInfo>();
			complianceChildren.Add(
				Register(PageId.ComplianceGeneral, new ImageTreeNode(SR.NodeComplianceGeneral, MasterTreeImages.ComplianceGeneralImageKey, typeof(PageComplianceGeneral))));
			if (CollectionHelper.In(ClientSession.Current.ServerEnvironmentInfo.AuditLogType, AuditLogType.EventLog, AuditLogType.FileSystem)) {
				complianceChildren.Add(
					Register(PageId.Auditing, new ImageTreeNode(SR.NodeAuditing, MasterTreeImages.AuditingImageKey, typeof(PageAuditing))));
			}
			if (ClientSession.Current.ServerEnvironmentInfo.AuditLogType == AuditLogType.FileSystem) {
				complianceChildren.Add(
					Register(PageId.AuditLog, new ImageTreeNode(SR.NodeAuditLog, MasterTreeImages.AuditLogImageKey, typeof(PageAuditLog))));
			}
			administrationFolder.Children.Add(
				new ImageTreeNode(
					SR.NodeComplianceFolder, MasterTreeImages.FolderClosedImageKey, null,
					complianceChildren));

			// The service provider edition drops Storage, License Manager and Product Updates and
			// adds Deployment; the Management Shell folder is the same in both branches.
			if (isServiceProviderEdition) {
				#region Management Shell

				administrationFolder.Children.Add(
					new ImageTreeNode(
						SR.NodeManagementShellFolder, MasterTreeImages.FolderClosedImageKey, null,
						Register(PageId.ManagementShell, new ImageTreeNode(
							SR.NodeManagementShell, MasterTreeImages.ManagementShellImageKey, typeof(PageManagementShell))),
						Register(PageId.Jobs, new ImageTreeNode(
							SR.NodeJobs, MasterTreeImages.JobsImageKey, typeof(PageJobs))),
						Register(PageId.JobResults, new ImageTreeNode(
							SR.NodeJobResults, MasterTreeImages.JobOrWorkerResultsImageKey, new PageInfo(typeof(PageWorkerResults), new object[] { PageWorkerResults.ResultType.Job })))));

				#endregion

				#region Misc

				administrationFolder.Children.Add(
					new ImageTreeNode(
						SR.NodeMiscFolder, MasterTreeImages.FolderClosedImageKey, null,
						Register(PageId.SmtpSettings, new ImageTreeNode(
							SR.NodeSmtpSettings, MasterTreeImages.SmtpImageKey, typeof(PageSmtpSettings))),
						Register(PageId.ActiveSessions, new ImageTreeNode(
							SR.NodeActiveSessions, MasterTreeImages.SessionsImageKey, typeof(PageActiveSessions))),
						Register(PageId.Deployment, new ImageTreeNode(
								SR.NodeDeployment, MasterTreeImages.DeploymentImageKey, typeof(PageDeployment))),
						Register(PageId.About, new ImageTreeNode(
							SR.NodeAbout(ProductInfo.GetFullAppName(false)), MasterTreeImages.AboutImageKey, typeof(PageAbout)))));

				#endregion
			}
			else {
				#region Storage

				administrationFolder.Children.Add(
					new ImageTreeNode(
						SR.NodeStorageFolder, MasterTreeImages.FolderClosedImageKey, null,
						Register(PageId.StorageLocations, new ImageTreeNode(
							SR.NodeStorageLocations, MasterTreeImages.StorageLocationsImageKey, typeof(PageStorageLocations))),
						Register(PageId.FullTextSearch, new ImageTreeNode(
							SR.NodeFullTextSearch, MasterTreeImages.FullTextSearchImageKey, typeof(PageFullTextSearch)))));

				#endregion

				#region Management Shell

				administrationFolder.Children.Add(
					new ImageTreeNode(
						SR.NodeManagementShellFolder, MasterTreeImages.FolderClosedImageKey, null,
						Register(PageId.ManagementShell, new ImageTreeNode(
							SR.NodeManagementShell, MasterTreeImages.ManagementShellImageKey, typeof(PageManagementShell))),
						Register(PageId.Jobs, new ImageTreeNode(
							SR.NodeJobs, MasterTreeImages.JobsImageKey, typeof(PageJobs))),
						Register(PageId.JobResults, new ImageTreeNode(
							SR.NodeJobResults, MasterTreeImages.JobOrWorkerResultsImageKey, new PageInfo(typeof(PageWorkerResults), new object[] { PageWorkerResults.ResultType.Job })))));

				#endregion

				#region Misc

				administrationFolder.Children.Add(
					new ImageTreeNode(
						SR.NodeMiscFolder, MasterTreeImages.FolderClosedImageKey, null,
						Register(PageId.LicenseManager, new ImageTreeNode(
							SR.NodeLicenseManager, MasterTreeImages.LicenseManagerImageKey, typeof(PageLicenseManager))),
						Register(PageId.SmtpSettings, new ImageTreeNode(
							SR.NodeSmtpSettings, MasterTreeImages.SmtpImageKey, typeof(PageSmtpSettings))),
						Register(PageId.ActiveSessions, new ImageTreeNode(
							SR.NodeActiveSessions, MasterTreeImages.SessionsImageKey, typeof(PageActiveSessions))),
						Register(PageId.ProductUpdates, new ImageTreeNode(
							SR.NodeProductUpdates, MasterTreeImages.ProductUpdatesImageKey, typeof(PageProductUpdates))),
						Register(PageId.About, new ImageTreeNode(
							SR.NodeAbout(ProductInfo.GetFullAppName(false)), MasterTreeImages.AboutImageKey, typeof(PageAbout)))));

				#endregion
			}

			_nodes.Add(administrationFolder);
		}
		else {
			// Users who are neither admins nor on the Home product still get About at top level.
			_nodes.Add(Register(PageId.About, new ImageTreeNode(
				SR.NodeAbout(ProductInfo.GetFullAppName(false)), MasterTreeImages.AboutImageKey, typeof(PageAbout))));
		}

		// Must run after every node has been built, since this is the only place the parent map is
		// filled.
		foreach (ITreeNodeInfo nodeInfo in this._nodes) {
			this.InternalSetParentNodeOfLoadedChildren(nodeInfo, null);
		}
	}

	/// <summary>
	/// Recurses only into children that are already loaded, so nodes whose children arrive later
	/// contribute just their own entry.
	/// </summary>
	private void InternalSetParentNodeOfLoadedChildren(ITreeNodeInfo node, ITreeNodeInfo parentNode)
	{
		this._parentNodes[node] = parentNode;
		if (node.HasChildren && node.ChildrenLoaded) {
			foreach (ITreeNodeInfo nodeInfo in node.Children) {
				this.InternalSetParentNodeOfLoadedChildren(nodeInfo, node); // recursion
			}
		}
	}

	private ITreeNodeInfo Register(PageId wellKnownPage, ITreeNodeInfo node)
	{
		this._wellKnownPageDict.Add(wellKnownPage, node);
		return node;
	}

	public IEnumerable<ITreeNodeInfo> NodeInfos { get { return this._nodes; } }

	/// <summary>
	/// Returns texts from the top-level ancestor down to the page's node, or null if the page was
	/// never registered for this user. For Users, the loop collects its text, then the
	/// users-and-privileges folder's, then the administration folder's, and Reverse puts them
	/// top-down.
	/// </summary>
	public string[] GetWellKnownPagePath(PageId page)
	{
		ITreeNodeInfo	pageInfo;
		if (!this._wellKnownPageDict.TryGetValue(page, out pageInfo)) {
			return null;
		}

		List<string>	path = new List<string>();
		while (pageInfo != null) {
			path.Add(pageInfo.Text);
			// A missing entry, or a top-level node's null parent, leaves pageInfo null and ends
			// the loop.
			this._parentNodes.TryGetValue(pageInfo, out pageInfo);
		}
		path.Reverse();

		return path.ToArray();
	}
}
