namespace RalviRio.Client.Profiles
{
    using System.CodeDom.Compiler;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal sealed class SR
    {
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static CultureInfo Culture
        {
            get
            {
                return StringResourceAccessor.Culture;
            }
            set
            {
                StringResourceAccessor.Culture = value;
            }
        }

        public static string BurnDriveDefault
        {
            get
            {
                return StringResourceAccessor.GetString("BurnDriveDefault");
            }
        }

        public static string DatacronBulkEditorDialogSettingsHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("DatacronBulkEditorDialogSettingsHelpText");
            }
        }

        public static string DatacronBulkFolderSelectionTitle
        {
            get
            {
                return StringResourceAccessor.GetString("DatacronBulkFolderSelectionTitle");
            }
        }

        public static string DefaultCatchallRelativeTargetFolder
        {
            get
            {
                return StringResourceAccessor.GetString("DefaultCatchallRelativeTargetFolder");
            }
        }

        public static string DialogCaption
        {
            get
            {
                return StringResourceAccessor.GetString("DialogCaption");
            }
        }

        public static string ExchangeJournalHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("ExchangeJournalHelpText");
            }
        }

        public static string ExchangeJournalInitHttpMailbox
        {
            get
            {
                return StringResourceAccessor.GetString("ExchangeJournalInitHttpMailbox");
            }
        }

        public static string FileSystemPlaceholderDispName
        {
            get
            {
                return StringResourceAccessor.GetString("FileSystemPlaceholderDispName");
            }
        }

        public static string FolderInExRetrieving
        {
            get
            {
                return StringResourceAccessor.GetString("FolderInExRetrieving");
            }
        }

        public static string GoogleAppsAuthorizationFailed
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleAppsAuthorizationFailed");
            }
        }

        public static string GoogleAppsEmailAddressMissing
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleAppsEmailAddressMissing");
            }
        }

        public static string GoogleMailAuthorizationRequired
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleMailAuthorizationRequired");
            }
        }

        public static string GoogleMailAuthorize
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleMailAuthorize");
            }
        }

        public static string GoogleMailConnectionTest
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleMailConnectionTest");
            }
        }

        public static string GoogleMailLoginCredentialsAvailable
        {
            get
            {
                return StringResourceAccessor.GetString("GoogleMailLoginCredentialsAvailable");
            }
        }

        public static string ImapBatchAuthPassword
        {
            get
            {
                return StringResourceAccessor.GetString("ImapBatchAuthPassword");
            }
        }

        public static string ImapBatchAuthPlainSasl
        {
            get
            {
                return StringResourceAccessor.GetString("ImapBatchAuthPlainSasl");
            }
        }

        public static string ImapBatchCsvSpec
        {
            get
            {
                return StringResourceAccessor.GetString("ImapBatchCsvSpec");
            }
        }

        public static string InvalidPath
        {
            get
            {
                return StringResourceAccessor.GetString("InvalidPath");
            }
        }

        public static string MaildropHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("MaildropHelpText");
            }
        }

        public static string OutlookComAuthorizationRequired
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookComAuthorizationRequired");
            }
        }

        public static string OutlookComAuthorize
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookComAuthorize");
            }
        }

        public static string OutlookComEmailAddressMissing
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookComEmailAddressMissing");
            }
        }

        public static string OutlookComLoginCredentialsAvailable
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookComLoginCredentialsAvailable");
            }
        }

        public static string OutlookComReauthorize
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookComReauthorize");
            }
        }

        public static string OutlookPSTServerReqd
        {
            get
            {
                return StringResourceAccessor.GetString("OutlookPSTServerReqd");
            }
        }

        public static string ProfileEditorDialogAddUser
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogAddUser");
            }
        }

        public static string ProfileEditorDialogExpFinish
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogExpFinish");
            }
        }

        public static string ProfileEditorDialogExpFinishHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogExpFinishHelpText");
            }
        }

        public static string ProfileEditorDialogExpScope
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogExpScope");
            }
        }

        public static string ProfileEditorDialogImpBatchUsers
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpBatchUsers");
            }
        }

        public static string ProfileEditorDialogImpFinish
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpFinish");
            }
        }

        public static string ProfileEditorDialogImpFinishHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpFinishHelpText");
            }
        }

        public static string ProfileEditorDialogImpTarget
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpTarget");
            }
        }

        public static string ProfileEditorDialogImpTargetHelpText
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpTargetHelpText");
            }
        }

        public static string ProfileEditorDialogImpTargetHelpTextWithMSHeaders
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpTargetHelpTextWithMSHeaders");
            }
        }

        public static string ProfileEditorDialogImpTargetPleaseSelect
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogImpTargetPleaseSelect");
            }
        }

        public static string ProfileEditorDialogSettings
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogSettings");
            }
        }

        public static string ProfileEditorDialogSettingsAdvanced
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileEditorDialogSettingsAdvanced");
            }
        }

        public static string ProfileNameArchiveMailbox
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileNameArchiveMailbox");
            }
        }

        public static string ProfileNamePublicFolders
        {
            get
            {
                return StringResourceAccessor.GetString("ProfileNamePublicFolders");
            }
        }

        public static string ProxyBrowse
        {
            get
            {
                return StringResourceAccessor.GetString("ProxyBrowse");
            }
        }

        public static string ProxyDeleteCheckedWarning
        {
            get
            {
                return StringResourceAccessor.GetString("ProxyDeleteCheckedWarning");
            }
        }

        public static string SubFolder
        {
            get
            {
                return StringResourceAccessor.GetString("SubFolder");
            }
        }

        public static string Testing
        {
            get
            {
                return StringResourceAccessor.GetString("Testing");
            }
        }

        public static string TestSucceeded
        {
            get
            {
                return StringResourceAccessor.GetString("TestSucceeded");
            }
        }

        public static string ValidationFailed
        {
            get
            {
                return StringResourceAccessor.GetString("ValidationFailed");
            }
        }

        public static string WizardFinish
        {
            get
            {
                return StringResourceAccessor.GetString("WizardFinish");
            }
        }

        public static string WizardNext
        {
            get
            {
                return StringResourceAccessor.GetString("WizardNext");
            }
        }

        public static string DeleteConditionDialogTitle(string dn)
        {
            return StringResourceAccessor.GetString("DeleteConditionDialogTitle", new object[] { dn });
        }

        public static string ExportTitle(string displayName)
        {
            return StringResourceAccessor.GetString("ExportTitle", new object[] { displayName });
        }

        public static string FilePathHasToEndWith(string extension)
        {
            return StringResourceAccessor.GetString("FilePathHasToEndWith", new object[] { extension });
        }

        public static string FolderInExAutoExclude(string folders)
        {
            return StringResourceAccessor.GetString("FolderInExAutoExclude", new object[] { folders });
        }

        public static string FolderInExRetrieveError(string exceptionText)
        {
            return StringResourceAccessor.GetString("FolderInExRetrieveError", new object[] { exceptionText });
        }

        public static string GatewayHelpLabelNoSpamProxy(string gatewayName)
        {
            return StringResourceAccessor.GetString("GatewayHelpLabelNoSpamProxy", new object[] { gatewayName });
        }

        public static string GatewayHelpText(string gatewayName)
        {
            return StringResourceAccessor.GetString("GatewayHelpText", new object[] { gatewayName });
        }

        public static string GatewayHelpTextNoSpamProxy(string gatewayName)
        {
            return StringResourceAccessor.GetString("GatewayHelpTextNoSpamProxy", new object[] { gatewayName });
        }

        public static string GoogleMailAuthorizationMessage(string appName)
        {
            return StringResourceAccessor.GetString("GoogleMailAuthorizationMessage", new object[] { appName });
        }

        public static string ImportTitle(string displayName)
        {
            return StringResourceAccessor.GetString("ImportTitle", new object[] { displayName });
        }

        public static string NoValidAbsolutePath(string path)
        {
            return StringResourceAccessor.GetString("NoValidAbsolutePath", new object[] { path });
        }

        public static string NoValidPath(string path)
        {
            return StringResourceAccessor.GetString("NoValidPath", new object[] { path });
        }

        public static string Port(int port)
        {
            return StringResourceAccessor.GetString("Port", new object[] { port });
        }

        public static string ProfileEditorDialogSettingsHelpText(string dn)
        {
            return StringResourceAccessor.GetString("ProfileEditorDialogSettingsHelpText", new object[] { dn });
        }

        [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        public class StringResourceAccessor
        {
            public const string BurnDriveDefault = "BurnDriveDefault";
            public const string DatacronBulkEditorDialogSettingsHelpText = "DatacronBulkEditorDialogSettingsHelpText";
            public const string DatacronBulkFolderSelectionTitle = "DatacronBulkFolderSelectionTitle";
            public const string DefaultCatchallRelativeTargetFolder = "DefaultCatchallRelativeTargetFolder";
            public const string DeleteConditionDialogTitle = "DeleteConditionDialogTitle";
            public const string DialogCaption = "DialogCaption";
            public const string ExchangeJournalHelpText = "ExchangeJournalHelpText";
            public const string ExchangeJournalInitHttpMailbox = "ExchangeJournalInitHttpMailbox";
            public const string ExportTitle = "ExportTitle";
            public const string FilePathHasToEndWith = "FilePathHasToEndWith";
            public const string FileSystemPlaceholderDispName = "FileSystemPlaceholderDispName";
            public const string FolderInExAutoExclude = "FolderInExAutoExclude";
            public const string FolderInExRetrieveError = "FolderInExRetrieveError";
            public const string FolderInExRetrieving = "FolderInExRetrieving";
            public const string GatewayHelpLabelNoSpamProxy = "GatewayHelpLabelNoSpamProxy";
            public const string GatewayHelpText = "GatewayHelpText";
            public const string GatewayHelpTextNoSpamProxy = "GatewayHelpTextNoSpamProxy";
            public const string GoogleAppsAuthorizationFailed = "GoogleAppsAuthorizationFailed";
            public const string GoogleAppsEmailAddressMissing = "GoogleAppsEmailAddressMissing";
            public const string GoogleMailAuthorizationMessage = "GoogleMailAuthorizationMessage";
            public const string GoogleMailAuthorizationRequired = "GoogleMailAuthorizationRequired";
            public const string GoogleMailAuthorize = "GoogleMailAuthorize";
            public const string GoogleMailConnectionTest = "GoogleMailConnectionTest";
            public const string GoogleMailLoginCredentialsAvailable = "GoogleMailLoginCredentialsAvailable";
            public const string ImapBatchAuthPassword = "ImapBatchAuthPassword";
            public const string ImapBatchAuthPlainSasl = "ImapBatchAuthPlainSasl";
            public const string ImapBatchCsvSpec = "ImapBatchCsvSpec";
            public const string ImportTitle = "ImportTitle";
            public const string InvalidPath = "InvalidPath";
            public const string MaildropHelpText = "MaildropHelpText";
            public const string NoValidAbsolutePath = "NoValidAbsolutePath";
            public const string NoValidPath = "NoValidPath";
            public const string OutlookComAuthorizationRequired = "OutlookComAuthorizationRequired";
            public const string OutlookComAuthorize = "OutlookComAuthorize";
            public const string OutlookComEmailAddressMissing = "OutlookComEmailAddressMissing";
            public const string OutlookComLoginCredentialsAvailable = "OutlookComLoginCredentialsAvailable";
            public const string OutlookComReauthorize = "OutlookComReauthorize";
            public const string OutlookPSTServerReqd = "OutlookPSTServerReqd";
            public const string Port = "Port";
            public const string ProfileEditorDialogAddUser = "ProfileEditorDialogAddUser";
            public const string ProfileEditorDialogExpFinish = "ProfileEditorDialogExpFinish";
            public const string ProfileEditorDialogExpFinishHelpText = "ProfileEditorDialogExpFinishHelpText";
            public const string ProfileEditorDialogExpScope = "ProfileEditorDialogExpScope";
            public const string ProfileEditorDialogImpBatchUsers = "ProfileEditorDialogImpBatchUsers";
            public const string ProfileEditorDialogImpFinish = "ProfileEditorDialogImpFinish";
            public const string ProfileEditorDialogImpFinishHelpText = "ProfileEditorDialogImpFinishHelpText";
            public const string ProfileEditorDialogImpTarget = "ProfileEditorDialogImpTarget";
            public const string ProfileEditorDialogImpTargetHelpText = "ProfileEditorDialogImpTargetHelpText";
            public const string ProfileEditorDialogImpTargetHelpTextWithMSHeaders = "ProfileEditorDialogImpTargetHelpTextWithMSHeaders";
            public const string ProfileEditorDialogImpTargetPleaseSelect = "ProfileEditorDialogImpTargetPleaseSelect";
            public const string ProfileEditorDialogSettings = "ProfileEditorDialogSettings";
            public const string ProfileEditorDialogSettingsAdvanced = "ProfileEditorDialogSettingsAdvanced";
            public const string ProfileEditorDialogSettingsHelpText = "ProfileEditorDialogSettingsHelpText";
            public const string ProfileNameArchiveMailbox = "ProfileNameArchiveMailbox";
            public const string ProfileNamePublicFolders = "ProfileNamePublicFolders";
            public const string ProxyBrowse = "ProxyBrowse";
            public const string ProxyDeleteCheckedWarning = "ProxyDeleteCheckedWarning";
            public const string SubFolder = "SubFolder";
            public const string Testing = "Testing";
            public const string TestSucceeded = "TestSucceeded";
            public const string ValidationFailed = "ValidationFailed";
            public const string WizardFinish = "WizardFinish";
            public const string WizardNext = "WizardNext";

            private static ResourceManager resourceManager = new ResourceManager("RalviRio.Client.Profiles.SR", typeof(SR).Assembly);
            private static CultureInfo _culture = null;

            public static CultureInfo Culture
            {
                get
                {
                    return _culture;
                }
                set
                {
                    _culture = value;
                }
            }

            public static string GetString(string key)
            {
                return resourceManager.GetString(key, _culture);
            }

            public static string GetString(string key, object[] args)
            {
                return string.Format(resourceManager.GetString(key, _culture), args);
            }
        }
    }
}
