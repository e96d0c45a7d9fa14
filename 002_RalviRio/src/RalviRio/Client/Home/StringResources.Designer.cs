namespace RalviRio.Client.Home {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class StringResources {
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return ResourceAccessor.Culture;
            }
            set {
                ResourceAccessor.Culture = value;
            }
        }
        
        public static string AutoUpdateCheck {
            get {
                return ResourceAccessor.GetString("AutoUpdateCheck");
            }
        }
        
        public static string AutoUpdateDownload {
            get {
                return ResourceAccessor.GetString("AutoUpdateDownload");
            }
        }
        
        public static string AutoUpdateNotAvailable {
            get {
                return ResourceAccessor.GetString("AutoUpdateNotAvailable");
            }
        }
        
        public static string BackupToFSDescription {
            get {
                return ResourceAccessor.GetString("BackupToFSDescription");
            }
        }
        
        public static string BurnBackupCDDVD {
            get {
                return ResourceAccessor.GetString("BurnBackupCDDVD");
            }
        }
        
        public static string FinishButtonText {
            get {
                return ResourceAccessor.GetString("FinishButtonText");
            }
        }
        
        public static string FinishMessageChangePassword {
            get {
                return ResourceAccessor.GetString("FinishMessageChangePassword");
            }
        }
        
        public static string FinishMessageNewPassword {
            get {
                return ResourceAccessor.GetString("FinishMessageNewPassword");
            }
        }
        
        public static string FinishMessageRemovePassword {
            get {
                return ResourceAccessor.GetString("FinishMessageRemovePassword");
            }
        }
        
        public static string InvalidPassword {
            get {
                return ResourceAccessor.GetString("InvalidPassword");
            }
        }
        
        public static string InvalidRecoveryKey {
            get {
                return ResourceAccessor.GetString("InvalidRecoveryKey");
            }
        }
        
        public static string NextButtonText {
            get {
                return ResourceAccessor.GetString("NextButtonText");
            }
        }
        
        public static string NextButtonTextFinish {
            get {
                return ResourceAccessor.GetString("NextButtonTextFinish");
            }
        }
        
        public static string NextButtonTextNext {
            get {
                return ResourceAccessor.GetString("NextButtonTextNext");
            }
        }
        
        public static string NextButtonTextOk {
            get {
                return ResourceAccessor.GetString("NextButtonTextOk");
            }
        }
        
        public static string OldPasswordEmpty {
            get {
                return ResourceAccessor.GetString("OldPasswordEmpty");
            }
        }
        
        public static string RecoveryKeyNotExported {
            get {
                return ResourceAccessor.GetString("RecoveryKeyNotExported");
            }
        }
        
        public static string RemoveProtectionQuery {
            get {
                return ResourceAccessor.GetString("RemoveProtectionQuery");
            }
        }
        
        public static string SaveRecoveryKey {
            get {
                return ResourceAccessor.GetString("SaveRecoveryKey");
            }
        }
        
        public static string TitleArchiveNotProtected {
            get {
                return ResourceAccessor.GetString("TitleArchiveNotProtected");
            }
        }
        
        public static string TitleArchiveProtected {
            get {
                return ResourceAccessor.GetString("TitleArchiveProtected");
            }
        }
        
        public static string TitleChangePassword {
            get {
                return ResourceAccessor.GetString("TitleChangePassword");
            }
        }
        
        public static string TitleRecoveryKey {
            get {
                return ResourceAccessor.GetString("TitleRecoveryKey");
            }
        }
        
        public static string TitleSetPassword {
            get {
                return ResourceAccessor.GetString("TitleSetPassword");
            }
        }
        
        public static string WizardTitleChangePassword {
            get {
                return ResourceAccessor.GetString("WizardTitleChangePassword");
            }
        }
        
        public static string WizardTitleNewPassword {
            get {
                return ResourceAccessor.GetString("WizardTitleNewPassword");
            }
        }
        
        public static string AutoUpdateAvailable(string fullAppName, string version) {
            return ResourceAccessor.GetString("AutoUpdateAvailable", new object[] {fullAppName, version});
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        public class ResourceAccessor {
            public const string AutoUpdateAvailable = "AutoUpdateAvailable";
            public const string AutoUpdateCheck = "AutoUpdateCheck";
            public const string AutoUpdateDownload = "AutoUpdateDownload";
            public const string AutoUpdateNotAvailable = "AutoUpdateNotAvailable";
            public const string BackupToFSDescription = "BackupToFSDescription";
            public const string BurnBackupCDDVD = "BurnBackupCDDVD";
            public const string FinishButtonText = "FinishButtonText";
            public const string FinishMessageChangePassword = "FinishMessageChangePassword";
            public const string FinishMessageNewPassword = "FinishMessageNewPassword";
            public const string FinishMessageRemovePassword = "FinishMessageRemovePassword";
            public const string InvalidPassword = "InvalidPassword";
            public const string InvalidRecoveryKey = "InvalidRecoveryKey";
            public const string NextButtonText = "NextButtonText";
            public const string NextButtonTextFinish = "NextButtonTextFinish";
            public const string NextButtonTextNext = "NextButtonTextNext";
            public const string NextButtonTextOk = "NextButtonTextOk";
            public const string OldPasswordEmpty = "OldPasswordEmpty";
            public const string RecoveryKeyNotExported = "RecoveryKeyNotExported";
            public const string RemoveProtectionQuery = "RemoveProtectionQuery";
            public const string SaveRecoveryKey = "SaveRecoveryKey";
            public const string TitleArchiveNotProtected = "TitleArchiveNotProtected";
            public const string TitleArchiveProtected = "TitleArchiveProtected";
            public const string TitleChangePassword = "TitleChangePassword";
            public const string TitleRecoveryKey = "TitleRecoveryKey";
            public const string TitleSetPassword = "TitleSetPassword";
            public const string WizardTitleChangePassword = "WizardTitleChangePassword";
            public const string WizardTitleNewPassword = "WizardTitleNewPassword";
            
            private static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("RalviRio.Client.Home.SR", typeof(StringResources).Assembly);
            
            private static global::System.Globalization.CultureInfo _culture = null;
            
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
        }
    }
}
