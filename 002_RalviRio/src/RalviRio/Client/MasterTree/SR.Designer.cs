namespace RalviRio.Client.MasterTree {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class SR {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        public class ResourceLookup {
            
            public const string NodeAbout = "NodeAbout";
            
            public const string NodeActiveSessions = "NodeActiveSessions";
            
            public const string NodeAdminToolsFolder = "NodeAdminToolsFolder";
            
            public const string NodeArchive = "NodeArchive";
            
            public const string NodeArchiveManagement = "NodeArchiveManagement";
            
            public const string NodeArchiveOf = "NodeArchiveOf";
            
            public const string NodeAuditing = "NodeAuditing";
            
            public const string NodeAuditLog = "NodeAuditLog";
            
            public const string NodeBackup = "NodeBackup";
            
            public const string NodeComplianceFolder = "NodeComplianceFolder";
            
            public const string NodeComplianceGeneral = "NodeComplianceGeneral";
            
            public const string NodeDeployment = "NodeDeployment";
            
            public const string NodeDirectoryServices = "NodeDirectoryServices";
            
            public const string NodeExportBackup = "NodeExportBackup";
            
            public const string NodeFullTextSearch = "NodeFullTextSearch";
            
            public const string NodeHomeGeneral = "NodeHomeGeneral";

            public const string NodeJobResults = "NodeJobResults";

            public const string NodeJobs = "NodeJobs";

            public const string NodeLicenseManager = "NodeLicenseManager";
            
            public const string NodeManagementShell = "NodeManagementShell";
            
            public const string NodeManagementShellFolder = "NodeManagementShellFolder";
            
            public const string NodeMiscFolder = "NodeMiscFolder";
            
            public const string NodeMyArchive = "NodeMyArchive";
            
            public const string NodeOtherArchives = "NodeOtherArchives";
            
            public const string NodeOtherArchivesBlocked = "NodeOtherArchivesBlocked";
            
            public const string NodePrivileges = "NodePrivileges";

            public const string NodeProductUpdates = "NodeProductUpdates";

            public const string NodeScheduledTasks = "NodeScheduledTasks";
            
            public const string NodeSearch = "NodeSearch";

            public const string NodeSearchResult = "NodeSearchResult";
            
            public const string NodeSmtpSettings = "NodeSmtpSettings";
            
            public const string NodeStartPage = "NodeStartPage";
            
            public const string NodeStatistics = "NodeStatistics";
            
            public const string NodeStorageFolder = "NodeStorageFolder";
            
            public const string NodeStorageLocations = "NodeStorageLocations";
            
            public const string NodeTasks = "NodeTasks";
            
            public const string NodeUsers = "NodeUsers";
            
            public const string NodeUsersAndPrivilegesFolder = "NodeUsersAndPrivilegesFolder";
            
            public static global::System.Globalization.CultureInfo Culture {
                get {
                    return _culture;
                }
                set {
                    _culture = value;
                }
            }
            
            public static string GetString(string key) {
                return resourceManager.GetString(key, _culture);
            }
            
            public static string GetString(string key, object[] args) {
                return string.Format(resourceManager.GetString(key, _culture), args);
            }

            private static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("RalviRio.Client.MasterTree.SR", typeof(SR).Assembly);
            private static global::System.Globalization.CultureInfo _culture = null;
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return ResourceLookup.Culture;
            }
            set {
                ResourceLookup.Culture = value;
            }
        }

        public static string NodeAbout(string appname) {
            return ResourceLookup.GetString("NodeAbout", new object[] { appname });
        }

        public static string NodeActiveSessions {
            get {
                return ResourceLookup.GetString("NodeActiveSessions");
            }
        }

        public static string NodeAdminToolsFolder {
            get {
                return ResourceLookup.GetString("NodeAdminToolsFolder");
            }
        }

        public static string NodeArchive {
            get {
                return ResourceLookup.GetString("NodeArchive");
            }
        }

        public static string NodeArchiveManagement {
            get {
                return ResourceLookup.GetString("NodeArchiveManagement");
            }
        }

        public static string NodeArchiveOf(string name) {
            return ResourceLookup.GetString("NodeArchiveOf", new object[] { name });
        }

        public static string NodeAuditing {
            get {
                return ResourceLookup.GetString("NodeAuditing");
            }
        }

        public static string NodeAuditLog {
            get {
                return ResourceLookup.GetString("NodeAuditLog");
            }
        }

        public static string NodeBackup {
            get {
                return ResourceLookup.GetString("NodeBackup");
            }
        }

        public static string NodeComplianceFolder {
            get {
                return ResourceLookup.GetString("NodeComplianceFolder");
            }
        }

        public static string NodeComplianceGeneral {
            get {
                return ResourceLookup.GetString("NodeComplianceGeneral");
            }
        }

        public static string NodeDeployment {
            get {
                return ResourceLookup.GetString("NodeDeployment");
            }
        }

        public static string NodeDirectoryServices {
            get {
                return ResourceLookup.GetString("NodeDirectoryServices");
            }
        }

        public static string NodeExportBackup {
            get {
                return ResourceLookup.GetString("NodeExportBackup");
            }
        }

        public static string NodeFullTextSearch {
            get {
                return ResourceLookup.GetString("NodeFullTextSearch");
            }
        }

        public static string NodeHomeGeneral {
            get {
                return ResourceLookup.GetString("NodeHomeGeneral");
            }
        }

        public static string NodeJobResults {
            get {
                return ResourceLookup.GetString("NodeJobResults");
            }
        }

        public static string NodeJobs {
            get {
                return ResourceLookup.GetString("NodeJobs");
            }
        }

        public static string NodeLicenseManager {
            get {
                return ResourceLookup.GetString("NodeLicenseManager");
            }
        }

        public static string NodeManagementShell {
            get {
                return ResourceLookup.GetString("NodeManagementShell");
            }
        }

        public static string NodeManagementShellFolder {
            get {
                return ResourceLookup.GetString("NodeManagementShellFolder");
            }
        }

        public static string NodeMiscFolder {
            get {
                return ResourceLookup.GetString("NodeMiscFolder");
            }
        }

        public static string NodeMyArchive {
            get {
                return ResourceLookup.GetString("NodeMyArchive");
            }
        }

        public static string NodeOtherArchives {
            get {
                return ResourceLookup.GetString("NodeOtherArchives");
            }
        }

        public static string NodeOtherArchivesBlocked {
            get {
                return ResourceLookup.GetString("NodeOtherArchivesBlocked");
            }
        }

        public static string NodePrivileges {
            get {
                return ResourceLookup.GetString("NodePrivileges");
            }
        }

        public static string NodeProductUpdates {
            get {
                return ResourceLookup.GetString("NodeProductUpdates");
            }
        }

        public static string NodeScheduledTasks(string machineName) {
            return ResourceLookup.GetString("NodeScheduledTasks", new object[] { machineName });
        }

        public static string NodeSearch {
            get {
                return ResourceLookup.GetString("NodeSearch");
            }
        }

        public static string NodeSearchResult {
            get {
                return ResourceLookup.GetString("NodeSearchResult");
            }
        }

        public static string NodeSmtpSettings {
            get {
                return ResourceLookup.GetString("NodeSmtpSettings");
            }
        }

        public static string NodeStartPage {
            get {
                return ResourceLookup.GetString("NodeStartPage");
            }
        }

        public static string NodeStatistics {
            get {
                return ResourceLookup.GetString("NodeStatistics");
            }
        }

        public static string NodeStorageFolder {
            get {
                return ResourceLookup.GetString("NodeStorageFolder");
            }
        }

        public static string NodeStorageLocations {
            get {
                return ResourceLookup.GetString("NodeStorageLocations");
            }
        }

        public static string NodeTasks {
            get {
                return ResourceLookup.GetString("NodeTasks");
            }
        }

        public static string NodeUsers {
            get {
                return ResourceLookup.GetString("NodeUsers");
            }
        }

        public static string NodeUsersAndPrivilegesFolder {
            get {
                return ResourceLookup.GetString("NodeUsersAndPrivilegesFolder");
            }
        }
    }
}
