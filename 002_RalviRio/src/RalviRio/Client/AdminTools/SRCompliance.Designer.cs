namespace RalviRio.Client.AdminTools {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class SRCompliance {
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return ComplianceResourceKeys.Culture;
            }
            set {
                ComplianceResourceKeys.Culture = value;
            }
        }
        
        public static string AdminPreviewBlock {
            get {
                return ComplianceResourceKeys.GetString("AdminPreviewBlock");
            }
        }
        
        public static string AdminPreviewBlocked {
            get {
                return ComplianceResourceKeys.GetString("AdminPreviewBlocked");
            }
        }
        
        public static string AdminPreviewNotBlocked {
            get {
                return ComplianceResourceKeys.GetString("AdminPreviewNotBlocked");
            }
        }
        
        public static string AdminPreviewUnblock {
            get {
                return ComplianceResourceKeys.GetString("AdminPreviewUnblock");
            }
        }
        
        public static string AuditEventTypeDisabled {
            get {
                return ComplianceResourceKeys.GetString("AuditEventTypeDisabled");
            }
        }
        
        public static string AuditEventTypeDisabledMessageRetrieveContent {
            get {
                return ComplianceResourceKeys.GetString("AuditEventTypeDisabledMessageRetrieveContent");
            }
        }
        
        public static string AuditEventTypeEnabled {
            get {
                return ComplianceResourceKeys.GetString("AuditEventTypeEnabled");
            }
        }
        
        public static string AuditLogAllEventTypes {
            get {
                return ComplianceResourceKeys.GetString("AuditLogAllEventTypes");
            }
        }
        
        public static string AuditLogExport_ConfirmDeletionOfLogFiles {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_ConfirmDeletionOfLogFiles");
            }
        }
        
        public static string AuditLogExport_ConfirmDeletionOfLogfilesWithAdminPassword {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_ConfirmDeletionOfLogfilesWithAdminPassword");
            }
        }
        
        public static string AuditLogExport_NothingToDelete {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_NothingToDelete");
            }
        }
        
        public static string AuditLogExport_NothingToDeleteAnymore {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_NothingToDeleteAnymore");
            }
        }
        
        public static string AuditLogExport_NothingToExport {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_NothingToExport");
            }
        }
        
        public static string AuditLogExport_SelectedDirectoryAlreadyContainsLogExportsStartAnywayQuestion {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_SelectedDirectoryAlreadyContainsLogExportsStartAnywayQuestion");
            }
        }
        
        public static string AuditLogExport_ShowExportDirInExplorerQuestion {
            get {
                return ComplianceResourceKeys.GetString("AuditLogExport_ShowExportDirInExplorerQuestion");
            }
        }
        
        public static string AuditLogInvalidMaxResults {
            get {
                return ComplianceResourceKeys.GetString("AuditLogInvalidMaxResults");
            }
        }
        
        public static string AuditLogResultIncomplete {
            get {
                return ComplianceResourceKeys.GetString("AuditLogResultIncomplete");
            }
        }
        
        public static string AuditLogRetrieving {
            get {
                return ComplianceResourceKeys.GetString("AuditLogRetrieving");
            }
        }
        
        public static string AuditorCreatePassword {
            get {
                return ComplianceResourceKeys.GetString("AuditorCreatePassword");
            }
        }
        
        public static string AuditorCreateRepeatPassword {
            get {
                return ComplianceResourceKeys.GetString("AuditorCreateRepeatPassword");
            }
        }
        
        public static string AuditorCreateTitle {
            get {
                return ComplianceResourceKeys.GetString("AuditorCreateTitle");
            }
        }
        
        public static string AuditorCreateUserName {
            get {
                return ComplianceResourceKeys.GetString("AuditorCreateUserName");
            }
        }
        
        public static string ConfirmBlockAdminAccess {
            get {
                return ComplianceResourceKeys.GetString("ConfirmBlockAdminAccess");
            }
        }
        
        public static string ConfirmBlockAdminAccessWithPassword {
            get {
                return ComplianceResourceKeys.GetString("ConfirmBlockAdminAccessWithPassword");
            }
        }
        
        public static string ConfirmPasswordPolicyDisable {
            get {
                return ComplianceResourceKeys.GetString("ConfirmPasswordPolicyDisable");
            }
        }
        
        public static string ConfirmPasswordPolicyDisableWithPassword {
            get {
                return ComplianceResourceKeys.GetString("ConfirmPasswordPolicyDisableWithPassword");
            }
        }
        
        public static string ConfirmPasswordPolicyEnable {
            get {
                return ComplianceResourceKeys.GetString("ConfirmPasswordPolicyEnable");
            }
        }
        
        public static string ConfirmPasswordPolicyEnableWithPassword {
            get {
                return ComplianceResourceKeys.GetString("ConfirmPasswordPolicyEnableWithPassword");
            }
        }
        
        public static string ConfirmUnblockAdminAccess {
            get {
                return ComplianceResourceKeys.GetString("ConfirmUnblockAdminAccess");
            }
        }
        
        public static string ConfirmUnblockAdminAccessWithPassword {
            get {
                return ComplianceResourceKeys.GetString("ConfirmUnblockAdminAccessWithPassword");
            }
        }
        
        public static string CreateAuditorSuccess(string userName) {
            return ComplianceResourceKeys.GetString("CreateAuditorSuccess", new object[] { userName });
        }
        
        public static string GlobalLegalHoldDisable {
            get {
                return ComplianceResourceKeys.GetString("GlobalLegalHoldDisable");
            }
        }
        
        public static string GlobalLegalHoldDisabled {
            get {
                return ComplianceResourceKeys.GetString("GlobalLegalHoldDisabled");
            }
        }
        
        public static string GlobalLegalHoldEnable {
            get {
                return ComplianceResourceKeys.GetString("GlobalLegalHoldEnable");
            }
        }
        
        public static string GlobalLegalHoldEnabled {
            get {
                return ComplianceResourceKeys.GetString("GlobalLegalHoldEnabled");
            }
        }
        
        public static string GlobalRetentionPoliciesDescription {
            get {
                return ComplianceResourceKeys.GetString("GlobalRetentionPoliciesDescription");
            }
        }
        
        public static string GlobalRetentionPoliciesStatistics(int totalPolicies, int enabledPolicies, int deletionPolicies) {
            return ComplianceResourceKeys.GetString("GlobalRetentionPoliciesStatistics", new object[] { totalPolicies, enabledPolicies, deletionPolicies });
        }
        
        public static string GlobalRetentionPoliciesStatisticsNoPolicies {
            get {
                return ComplianceResourceKeys.GetString("GlobalRetentionPoliciesStatisticsNoPolicies");
            }
        }
        
        public static string GlobalRetentionPoliciesWillNotBeProcessed {
            get {
                return ComplianceResourceKeys.GetString("GlobalRetentionPoliciesWillNotBeProcessed");
            }
        }
        
        public static string PasswordPolicyDisable {
            get {
                return ComplianceResourceKeys.GetString("PasswordPolicyDisable");
            }
        }
        
        public static string PasswordPolicyDisabled {
            get {
                return ComplianceResourceKeys.GetString("PasswordPolicyDisabled");
            }
        }
        
        public static string PasswordPolicyEnable {
            get {
                return ComplianceResourceKeys.GetString("PasswordPolicyEnable");
            }
        }
        
        public static string PasswordPolicyEnabled {
            get {
                return ComplianceResourceKeys.GetString("PasswordPolicyEnabled");
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        public class ComplianceResourceKeys {
            
            public const string AdminPreviewBlock = "AdminPreviewBlock";
            public const string AdminPreviewBlocked = "AdminPreviewBlocked";
            public const string AdminPreviewNotBlocked = "AdminPreviewNotBlocked";
            public const string AdminPreviewUnblock = "AdminPreviewUnblock";
            public const string AuditEventTypeDisabled = "AuditEventTypeDisabled";
            public const string AuditEventTypeDisabledMessageRetrieveContent = "AuditEventTypeDisabledMessageRetrieveContent";
            public const string AuditEventTypeEnabled = "AuditEventTypeEnabled";
            public const string AuditLogAllEventTypes = "AuditLogAllEventTypes";
            public const string AuditLogExport_ConfirmDeletionOfLogFiles = "AuditLogExport_ConfirmDeletionOfLogFiles";
            public const string AuditLogExport_ConfirmDeletionOfLogfilesWithAdminPassword = "AuditLogExport_ConfirmDeletionOfLogfilesWithAdminPassword";
            public const string AuditLogExport_NothingToDelete = "AuditLogExport_NothingToDelete";
            public const string AuditLogExport_NothingToDeleteAnymore = "AuditLogExport_NothingToDeleteAnymore";
            public const string AuditLogExport_NothingToExport = "AuditLogExport_NothingToExport";
            public const string AuditLogExport_SelectedDirectoryAlreadyContainsLogExportsStartAnywayQuestion = "AuditLogExport_SelectedDirectoryAlreadyContainsLogExportsStartAnywayQuestion";
            public const string AuditLogExport_ShowExportDirInExplorerQuestion = "AuditLogExport_ShowExportDirInExplorerQuestion";
            public const string AuditLogInvalidMaxResults = "AuditLogInvalidMaxResults";
            public const string AuditLogResultIncomplete = "AuditLogResultIncomplete";
            public const string AuditLogRetrieving = "AuditLogRetrieving";
            public const string AuditorCreatePassword = "AuditorCreatePassword";
            public const string AuditorCreateRepeatPassword = "AuditorCreateRepeatPassword";
            public const string AuditorCreateTitle = "AuditorCreateTitle";
            public const string AuditorCreateUserName = "AuditorCreateUserName";
            public const string ConfirmBlockAdminAccess = "ConfirmBlockAdminAccess";
            public const string ConfirmBlockAdminAccessWithPassword = "ConfirmBlockAdminAccessWithPassword";
            public const string ConfirmPasswordPolicyDisable = "ConfirmPasswordPolicyDisable";
            public const string ConfirmPasswordPolicyDisableWithPassword = "ConfirmPasswordPolicyDisableWithPassword";
            public const string ConfirmPasswordPolicyEnable = "ConfirmPasswordPolicyEnable";
            public const string ConfirmPasswordPolicyEnableWithPassword = "ConfirmPasswordPolicyEnableWithPassword";
            public const string ConfirmUnblockAdminAccess = "ConfirmUnblockAdminAccess";
            public const string ConfirmUnblockAdminAccessWithPassword = "ConfirmUnblockAdminAccessWithPassword";
            public const string CreateAuditorSuccess = "CreateAuditorSuccess";
            public const string GlobalLegalHoldDisable = "GlobalLegalHoldDisable";
            public const string GlobalLegalHoldDisabled = "GlobalLegalHoldDisabled";
            public const string GlobalLegalHoldEnable = "GlobalLegalHoldEnable";
            public const string GlobalLegalHoldEnabled = "GlobalLegalHoldEnabled";
            public const string GlobalRetentionPoliciesDescription = "GlobalRetentionPoliciesDescription";
            public const string GlobalRetentionPoliciesStatistics = "GlobalRetentionPoliciesStatistics";
            public const string GlobalRetentionPoliciesStatisticsNoPolicies = "GlobalRetentionPoliciesStatisticsNoPolicies";
            public const string GlobalRetentionPoliciesWillNotBeProcessed = "GlobalRetentionPoliciesWillNotBeProcessed";
            public const string PasswordPolicyDisable = "PasswordPolicyDisable";
            public const string PasswordPolicyDisabled = "PasswordPolicyDisabled";
            public const string PasswordPolicyEnable = "PasswordPolicyEnable";
            public const string PasswordPolicyEnabled = "PasswordPolicyEnabled";
            
            private static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("RalviRio.Client.AdminTools.SRCompliance", typeof(SRCompliance).Assembly);
            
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
