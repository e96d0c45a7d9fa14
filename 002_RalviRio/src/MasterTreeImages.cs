/*
 * Builds the image list for the master tree and gives each image a string key, so tree nodes can
 * pick icons by key instead of by index. The icons go to ImageListFactory in one order and
 * SetKeyName then labels each index, so the two sequences must stay aligned: inserting an icon
 * without shifting every later SetKeyName call would attach keys to the wrong images.
 */
using System.Drawing;
using System.Windows.Forms;
using RalviRio;
using RalviRio.Client;
using RalviRio.Resources;

static class MasterTreeImages
{
	/// <summary>
	/// Key strings that MasterTreeModel passes as node image keys; each is attached to one index in
	/// CreateMasterTreeImageList, so renaming a value here changes the key in both places at once.
	/// </summary>
	public static readonly string	ProductUpdatesImageKey			= "ProductUpdates";
	public static readonly string	ArchiveManagementImageKey		= "ArchiveManagement";
	public static readonly string	JobsImageKey					= "Jobs";
	public static readonly string	AuditLogImageKey				= "AuditLog";
	public static readonly string	SearchImageKey					= "Search";
	public static readonly string	BackupImageKey					= "Backup";
	public static readonly string	UsersImageKey					= "Users";
	public static readonly string	JobOrWorkerResultsImageKey		= "JobOrWorkerResults";
	public static readonly string	SmtpImageKey					= "Smtp";
	public static readonly string	PreferencesImageKey				= "Preferences";
	public static readonly string	SessionsImageKey				= "Sessions";
	public static readonly string	PrivilegesImageKey				= "Privileges";
	public static readonly string	AboutImageKey					= "About";
	public static readonly string	ImportImageKey					= "Import";
	public static readonly string	StartPageImageKey				= "StartPage";
	public static readonly string	FolderClosedGrayscaleImageKey	= "FolderClosedGrayscale";
	public static readonly string	FolderClosedImageKey			= "FolderClosed";
	public static readonly string	ExportImageKey					= "Export";
	public static readonly string	FullTextSearchImageKey			= "FullTextSearch";
	public static readonly string	DateTimeImageKey				= "DateTime";
	public static readonly string	AuditingImageKey				= "Auditing";
	public static readonly string	StorageLocationsImageKey		= "StorageLocations";
	public static readonly string	ManagementShellImageKey			= "ManagementShell";
	public static readonly string	ComplianceGeneralImageKey		= "ComplianceGeneral";
	public static readonly string	StatisticsImageKey				= "Statistics";
	public static readonly string	LicenseManagerImageKey			= "LicenseManager";
	public static readonly string	ScheduleImageKey				= "Schedule";
	public static readonly string	DeploymentImageKey				= "Deployment";
	public static readonly string	DirectoryServicesImageKey		= "DirectoryServices";

	public static ImageList CreateMasterTreeImageList()
	{
		// An icon's position in this argument list is its index: DirectorySync16 is index 0,
		// Software16 index 1, and ServerClientExchange16, the 29th, index 28.
		ImageList	masterTreeImageList = ImageListFactory.CreateImageList(
			16,
			new Padding(0),
			Icons.DirectorySync16,
			Icons.Software16,
			Icons.Schedule16,
			Icons.Certificate16,
			Icons.ChartPie16,
			Icons.CodesOfLaw16,
			Icons.ConsoleNetwork16,
			Icons.DataCopy16,
			Icons.DataScroll16,
			Icons.DateTime16,
			Icons.RebuildIndex16,
			Icons.Export16,
			Icons.FolderClosed16,
			Icons.FolderClosedGray16,
			Icons.Home16,
			Icons.Import16,
			Icons.Info16,
			Icons.Key16,
			Icons.Connection16,
			Icons.Preferences16,
			Icons.ServerMail16,
			Icons.TableInfo16,
			Icons.User16,
			Icons.Backup16,
			Icons.Search16,
			Icons.DataSearch16,
			Icons.Clock16,
			Icons.DataMail16,
			Icons.ServerClientExchange16);
		// Color.Transparent is the colour the list treats as transparent when its images are
		// drawn.
		masterTreeImageList.TransparentColor = Color.Transparent;

		// Each call names the image at that index; for example index 0, the DirectorySync16 icon,
		// becomes reachable as "DirectoryServices", and index 1, Software16, as "Deployment".
		masterTreeImageList.Images.SetKeyName(0, DirectoryServicesImageKey);
		masterTreeImageList.Images.SetKeyName(1, DeploymentImageKey);
		masterTreeImageList.Images.SetKeyName(2, ScheduleImageKey);
		masterTreeImageList.Images.SetKeyName(3, LicenseManagerImageKey);
		masterTreeImageList.Images.SetKeyName(4, StatisticsImageKey);
		masterTreeImageList.Images.SetKeyName(5, ComplianceGeneralImageKey);
		masterTreeImageList.Images.SetKeyName(6, ManagementShellImageKey);
		masterTreeImageList.Images.SetKeyName(7, StorageLocationsImageKey);
		masterTreeImageList.Images.SetKeyName(8, AuditingImageKey);
		masterTreeImageList.Images.SetKeyName(9, DateTimeImageKey);
		masterTreeImageList.Images.SetKeyName(10, FullTextSearchImageKey);
		masterTreeImageList.Images.SetKeyName(11, ExportImageKey);
		masterTreeImageList.Images.SetKeyName(12, FolderClosedImageKey);
		masterTreeImageList.Images.SetKeyName(13, FolderClosedGrayscaleImageKey);
		masterTreeImageList.Images.SetKeyName(14, StartPageImageKey);
		masterTreeImageList.Images.SetKeyName(15, ImportImageKey);
		masterTreeImageList.Images.SetKeyName(16, AboutImageKey);
		masterTreeImageList.Images.SetKeyName(17, PrivilegesImageKey);
		masterTreeImageList.Images.SetKeyName(18, SessionsImageKey);
		masterTreeImageList.Images.SetKeyName(19, PreferencesImageKey);
		masterTreeImageList.Images.SetKeyName(20, SmtpImageKey);
		masterTreeImageList.Images.SetKeyName(21, JobOrWorkerResultsImageKey);
		masterTreeImageList.Images.SetKeyName(22, UsersImageKey);
		masterTreeImageList.Images.SetKeyName(23, BackupImageKey);
		masterTreeImageList.Images.SetKeyName(24, SearchImageKey);
		masterTreeImageList.Images.SetKeyName(25, AuditLogImageKey);
		masterTreeImageList.Images.SetKeyName(26, JobsImageKey);
		masterTreeImageList.Images.SetKeyName(27, ArchiveManagementImageKey);
		// Index 28 is the last of the 29 icons passed above, so an icon appended to that list
		// needs a matching call with index 29.
		masterTreeImageList.Images.SetKeyName(28, ProductUpdatesImageKey);

		return masterTreeImageList;
	}
}
