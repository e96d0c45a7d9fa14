/*
 * Wraps a resource table of UI strings. The outer SR class exposes one property per plain string
 * and one method per formatted string, and each delegates to the nested ResourceLookup with a key
 * constant. ResourceLookup owns one shared ResourceManager and an optional culture override that
 * every lookup reads. Setting SR.Culture writes through to that override. Formatted strings take
 * their text from the override culture but format their arguments with the thread's current
 * culture.
 */
using System.Globalization;

namespace RalviRio.Client.ProfileWizards
{
	/// <summary>
	/// Strongly typed access to the "RalviRio.Client.ProfileWizards.SR" resources. Every property
	/// does a fresh lookup, so a culture change applies to the next read.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal sealed class SR
	{
		/// <summary>
		/// Holds the lookup state shared by all of SR. It is public, so any code that can see SR
		/// can read the keys or set the culture here directly.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
		public class ResourceLookup
		{
			/// <summary>
			///   Returns the cached ResourceManager instance used by this class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			private static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("RalviRio.Client.ProfileWizards.SR", typeof(ResourceLookup).Assembly);

			/// <summary>
			///   Overrides the current thread's CurrentUICulture property for all
			///   resource lookups using this strongly typed resource class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			private static global::System.Globalization.CultureInfo _culture;

			/// <summary>
			/// Reads and writes the one field that every GetString call passes to the
			/// ResourceManager.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			public static global::System.Globalization.CultureInfo Culture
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


			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			public static string GetString(string key)
			{
				// A null _culture makes ResourceManager use the thread's CurrentUICulture. A key
				// absent from the resources yields null rather than an exception.
				return resourceManager.GetString(key, _culture);
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			public static string GetString(string key, object[] args)
			{
				// Two cultures are in play: _culture picks the pattern and CurrentCulture formats
				// the arguments. With the override set to French and an English thread culture,
				// for example, the French text gets English number and date formatting. A null
				// pattern from a missing key makes string.Format throw ArgumentNullException.
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, resourceManager.GetString(key, _culture), args);
			}

			/// <summary>
			/// Each key equals its constant's name. Renaming an entry in the resource file needs
			/// the matching string changed here, since the members below pass these constants
			/// rather than literals.
			/// </summary>
			public const string DefaultSentRelativeTargetFolder = "DefaultSentRelativeTargetFolder";
			public const string EmailAccountDetectFailed = "EmailAccountDetectFailed";
			public const string EmailAccountDetecting = "EmailAccountDetecting";
			public const string EmailAccountPleaseVisitUrl = "EmailAccountPleaseVisitUrl";
			public const string EmailAccountPop3Warning = "EmailAccountPop3Warning";
			public const string EmailAccountSelectServerType = "EmailAccountSelectServerType";
			public const string EmailAccountTestFailed = "EmailAccountTestFailed";
			public const string EmailAccountTesting = "EmailAccountTesting";
			public const string ExchangeArchivingNeedsSmtpAddresses = "ExchangeArchivingNeedsSmtpAddresses";
			public const string GroupArchiveFiles = "GroupArchiveFiles";
			public const string GroupArchiveMailUserAgents = "GroupArchiveMailUserAgents";
			public const string GroupArchiveServers = "GroupArchiveServers";
			public const string GroupExportFiles = "GroupExportFiles";
			public const string GroupExportMailUserAgents = "GroupExportMailUserAgents";
			public const string GroupExportServers = "GroupExportServers";
			public const string Microsoft365PublicFoldersDesc = "Microsoft365PublicFoldersDesc";
			public const string Microsoft365SingleArchiveMailboxDesc = "Microsoft365SingleArchiveMailboxDesc";
			public const string Microsoft365SingleMailboxDesc = "Microsoft365SingleMailboxDesc";
			public const string Microsoft365WizardTitle = "Microsoft365WizardTitle";
			public const string WizardEmailFiles = "WizardEmailFiles";
			public const string WizardGatewayMenuText = "WizardGatewayMenuText";
			public const string WizardGatewayTitle = "WizardGatewayTitle";
			public const string WizardGenericServer = "WizardGenericServer";
			public const string WizardOutlookPSTFile = "WizardOutlookPSTFile";
		}

		/// <summary>
		/// Backed by the same static field as ResourceLookup.Culture. Setting it affects every
		/// member of SR, and null returns lookups to CurrentUICulture.
		/// </summary>
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return ResourceLookup.Culture;
			}
			set
			{
				ResourceLookup.Culture = value;
			}
		}

		/// <summary>
		/// Plain strings: each getter reads its key without arguments, so any placeholder in the
		/// resource text comes back unformatted.
		/// </summary>
		public static string DefaultSentRelativeTargetFolder
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.DefaultSentRelativeTargetFolder);
			}
		}

		public static string EmailAccountDetectFailed
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.EmailAccountDetectFailed);
			}
		}

		public static string EmailAccountDetecting
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.EmailAccountDetecting);
			}
		}

		public static string EmailAccountPop3Warning
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.EmailAccountPop3Warning);
			}
		}

		public static string EmailAccountSelectServerType
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.EmailAccountSelectServerType);
			}
		}

		public static string EmailAccountTesting
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.EmailAccountTesting);
			}
		}

		/// <summary>
		/// ProfileWizardCatalog uses this and the next two as group titles for both its archive
		/// lists and its export lists.
		/// </summary>
		public static string GroupArchiveFiles
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupArchiveFiles);
			}
		}

		public static string GroupArchiveMailUserAgents
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupArchiveMailUserAgents);
			}
		}

		public static string GroupArchiveServers
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupArchiveServers);
			}
		}

		public static string GroupExportFiles
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupExportFiles);
			}
		}

		public static string GroupExportMailUserAgents
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupExportMailUserAgents);
			}
		}

		public static string GroupExportServers
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.GroupExportServers);
			}
		}

		public static string WizardEmailFiles
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.WizardEmailFiles);
			}
		}

		public static string WizardGenericServer
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.WizardGenericServer);
			}
		}

		public static string WizardOutlookPSTFile
		{
			get
			{
				return ResourceLookup.GetString(ResourceLookup.WizardOutlookPSTFile);
			}
		}

		/// <summary>
		/// Formatted strings: each method passes a one-element argument array. The pattern may
		/// therefore refer only to index 0; a {1} in the resource text would make string.Format
		/// throw FormatException.
		/// </summary>
		public static string EmailAccountPleaseVisitUrl(string url)
		{
			return ResourceLookup.GetString(ResourceLookup.EmailAccountPleaseVisitUrl, new object[] {
                        url});
		}

		public static string EmailAccountTestFailed(string details)
		{
			return ResourceLookup.GetString(ResourceLookup.EmailAccountTestFailed, new object[] {
                        details});
		}

		public static string ExchangeArchivingNeedsSmtpAddresses(string option)
		{
			return ResourceLookup.GetString(ResourceLookup.ExchangeArchivingNeedsSmtpAddresses, new object[] {
                        option});
		}

		public static string Microsoft365PublicFoldersDesc(string environment)
		{
			return ResourceLookup.GetString(ResourceLookup.Microsoft365PublicFoldersDesc, new object[] {
                        environment});
		}

		public static string Microsoft365SingleArchiveMailboxDesc(string environment)
		{
			return ResourceLookup.GetString(ResourceLookup.Microsoft365SingleArchiveMailboxDesc, new object[] {
                        environment});
		}

		public static string Microsoft365SingleMailboxDesc(string environment)
		{
			return ResourceLookup.GetString(ResourceLookup.Microsoft365SingleMailboxDesc, new object[] {
                        environment});
		}

		public static string Microsoft365WizardTitle(string environment)
		{
			return ResourceLookup.GetString(ResourceLookup.Microsoft365WizardTitle, new object[] {
                        environment});
		}

		public static string WizardGatewayMenuText(string gatewayName)
		{
			return ResourceLookup.GetString(ResourceLookup.WizardGatewayMenuText, new object[] {
                        gatewayName});
		}

		/// <summary>
		/// Follows the same one-argument pattern as WizardGatewayMenuText but reads a different
		/// key, so menu text and title can be worded separately.
		/// </summary>
		public static string WizardGatewayTitle(string gatewayName)
		{
			return ResourceLookup.GetString(ResourceLookup.WizardGatewayTitle, new object[] {
                        gatewayName});
		}
	}
}
