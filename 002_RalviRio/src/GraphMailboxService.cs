/*
 * Opens one mailbox through Microsoft Graph with an app certificate credential, reads its folder
 * tree and message summaries, fetches a message's raw content stream and deletes messages.
 * Initialize must run first: it builds the Graph client for the chosen cloud and resolves the user
 * id, which every later request uses, plus the ids of special folders that GetFolders and
 * AppendChildFolders use to tag folders. GetFolders, AppendChildFolders and GetMessageInfos walk
 * paged results through the Graph page iterator, and CancelAsync stops those walks through a
 * shared flag. When debug logging is on, two nested HTTP handlers write each request and response
 * to a connection log.
 */
using Azure.Core;
using Azure.Identity;
using RalviRio;
using RalviRio.Common.Interfaces;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Models.ODataErrors;
using Microsoft.Graph.Users.Item.MailFolders;
using Microsoft.Graph.Users.Item.MailFolders.Item.ChildFolders;
using RalviRio.Connectors.Mailboxes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

internal sealed class GraphMailboxService : IDisposable
{
	#region Properties for Outlook message structures
	private const string internetMessageHeadersProperty = "internetMessageHeaders";
	private const string messageSubjectProperty = "subject";
	private const string messageInternetMessageIdProperty = "internetMessageId";
	private const string messageIsReadProperty = "isRead";
	private const string messageIsFlaggedProperty = "flag";
	private const string singleValueExtendedProperties = "singleValueExtendedProperties";
	/// <summary>
	/// Expands only the two extended properties with these ids onto each message;
	/// IsTransportHeadersProperty and IsBinaryExtendedProperty then pick them out of the result.
	/// </summary>
	private const string singleValueExtendedPropertiesFilter = "singleValueExtendedProperties($filter =(id eq 'String 0x007D') or (id eq 'Binary 0x0E0A'))";

	private const string messageReceivedDateTime = "receivedDateTime";
	private const string messageLastModifiedDateTime = "lastModifiedDateTime";
	private const string messageSentDateTime = "sentDateTime";

	/// <summary>
	/// Sent as $top on each list request; the page iterator follows the service's next-page links,
	/// so a folder with 300 messages takes three requests.
	/// </summary>
	private const int PageSize = 128;
	#endregion

	private readonly CredentialInfo credential;
	private readonly string mailboxEmailAddress;
	private readonly CloudEnvironment environment;
	/// <summary>
	/// Set by CancelAsync and never cleared; only the page iterator callbacks read it.
	/// </summary>
	private bool cancellationPending;
	private GraphServiceClient client;
	/// <summary>
	/// Stays null unless Initialize was asked to write the connection log.
	/// </summary>
	private HttpClient innerHttpClient;
	private string[] graphApiScope;
	private string graphAPIBase;
	private Uri authorityHostBase;
	private string userId;
	private string inboxFolderId;
	private string sentItemFolderId;
	private string[] autoExcludedFolderIds;

	/// <summary>
	/// Compared against the exception text in GetMessage, so it must match the library's text
	/// exactly.
	/// </summary>
	internal const string NoStructuredDataMessage = "text does not support structured data";

	private ConnectionLog connlog;

    /// <summary>
    /// Stores the arguments without any network call.
    /// </summary>
    public GraphMailboxService(CredentialInfo credential, string mailboxEmailAddress, CloudEnvironment environment)
    {
        if (credential == null)
            throw new ArgumentNullException("credential");

        if (mailboxEmailAddress == null)
            throw new ArgumentNullException("mailboxEmailAddress");


        ErrorLogger.Info("MSGraphClient Settings: MailboxEmailAddress=$", mailboxEmailAddress);

        this.environment = environment;
        this.credential = credential;
		this.mailboxEmailAddress = mailboxEmailAddress;
	}

    /// <summary>
    /// Placed last in the handler list, nearest the network, so it logs each request as it is sent,
    /// including any repeats made by earlier handlers.
    /// </summary>
    private class RequestLoggingHandler : DelegatingHandler
    {
        private readonly ConnectionLog connlog;
        public RequestLoggingHandler(ConnectionLog connlog)
        {
            this.connlog = connlog;
        }
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            connlog.WriteLine($"Request: {request.Method} {request.RequestUri}");
            connlog.WriteLine($"Request Time: {DateTime.UtcNow.ToString("O", CultureInfo.InvariantCulture)}");
            connlog.WriteLine("Request Headers:");
            foreach (var header in request.Headers)
            {
                string headerValue = string.Join(",", header.Value);
                // The Authorization header carries the bearer token, so its value is masked before
                // it is logged.
                if (string.Equals(header.Key, "Authorization", StringComparison.InvariantCultureIgnoreCase))
                {
                    headerValue = "[REDACTED]";
                }
                connlog.WriteLine($"{header.Key}: {headerValue}");
            }
            connlog.WriteCRLF();

            return await base.SendAsync(request, cancellationToken);
        }
    }

    /// <summary>
    /// Inserted first, as the outermost handler, so it logs the response that finally reaches the
    /// Graph client, after inner handlers have done their work.
    /// </summary>
    private class ResponseLoggingHandler : DelegatingHandler
    {
        private readonly ConnectionLog connlog;
        public ResponseLoggingHandler(ConnectionLog connlog)
        {
            this.connlog = connlog;
        }
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);

            connlog.WriteLine($"Response: {(int)response.StatusCode} {response.ReasonPhrase}");
            connlog.WriteLine($"Response Time: {DateTime.UtcNow.ToString("O", CultureInfo.InvariantCulture)}");
            connlog.WriteLine("Response Headers:");
            foreach (var header in response.Headers)
            {
                connlog.WriteLine($"{header.Key}: {string.Join(",", header.Value)}");
            }
            connlog.WriteCRLF();

            return response;
        }
    }
    /// <summary>
    /// Chooses the authority host, Graph base URL and scope by cloud: China, or the public cloud
    /// for any other value.
    /// </summary>
    public async Task Initialize(bool writeConnectionDebugLog)
    {
        authorityHostBase = environment == CloudEnvironment.China ? Azure.Identity.AzureAuthorityHosts.AzureChina : Azure.Identity.AzureAuthorityHosts.AzurePublicCloud;
        graphAPIBase = (environment == CloudEnvironment.China) ? ChinaCloudEndpoints.GraphApiBaseUrl : GlobalCloudEndpoints.GraphApiBaseUrl;
        ErrorLogger.Info("Graph endpoint used : $", authorityHostBase);
        graphApiScope = new[] { (environment == CloudEnvironment.China) ? ChinaCloudEndpoints.GraphApiScope : GlobalCloudEndpoints.GraphApiScope };
        ErrorLogger.Info("Graph scope used : $", graphApiScope);

        var credentialSetting = credential.SettingAs<ClientCertificateSettings>();
        var clientSecretCredentialOptions = new Azure.Identity.ClientSecretCredentialOptions
        {
            AuthorityHost = new Uri(authorityHostBase, credentialSetting.TenantId)
        };

        var tokenCredential = new Azure.Identity.ClientCertificateCredential(
                            credentialSetting.TenantId,
                            credentialSetting.ApplicationId,
                            (X509Certificate2)credentialSetting.Certificate,
                            clientSecretCredentialOptions);

        if (writeConnectionDebugLog)
        {
            connlog = new ConnectionLog();
            var handlers = GraphClientFactory.CreateDefaultHandlers();
            handlers.Add(new RequestLoggingHandler(connlog));
            handlers.Insert(0, new ResponseLoggingHandler(connlog));
            innerHttpClient = Microsoft.Graph.GraphClientFactory.Create(handlers);
            client = new GraphServiceClient(innerHttpClient, tokenCredential, graphApiScope, graphAPIBase);
        }
        else {
            client = new GraphServiceClient(tokenCredential, graphApiScope, graphAPIBase);
        }

        // The order is required: userId must be resolved first because the three folder lookups
        // build their request paths from it.
        try
        {
            userId = await GetUserIdByMail(mailboxEmailAddress);
            inboxFolderId = await GetInboxFolderId();
            autoExcludedFolderIds = await GetAutoExcludedFolderIds();
            sentItemFolderId = await GetSentItemsFolderId();
        }
        catch (ODataError ex) when (ex.Error.Code == "ErrorAccessDenied")
        {
            throw new UserErrorException(SR.M365AccessDenied, ex);
        }
    }

    public void Dispose()
	{
        DisposeHelper.SafeDisposeAndNull(ref client);
        DisposeHelper.SafeDisposeAndNull(ref innerHttpClient);
        DisposeHelper.SafeDisposeAndNull(ref connlog);
        GC.SuppressFinalize(this);
	}

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted OData literal, for example a'b
    /// becomes a''b.
    /// </summary>
    private static string EscapeOData(string value)
    {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Filters users by exact mail address; none found raises a user error, and SingleOrDefault
    /// throws if more than one user matches.
    /// </summary>
    public async Task<string> GetUserIdByMail(string userMailAddress)
    {
        var user = (await client.Users.GetAsync(requestConfiguration =>
        {
            requestConfiguration.QueryParameters.Filter = $"mail eq '{EscapeOData(userMailAddress)}'";
        })).Value.SingleOrDefault();

        if (user == null)
            throw new UserErrorException(SR.M365MailboxNotFound);

        return user.Id;
    }

    public async Task<string> GetInboxFolderId()
    {
        var folder = await client.Users[userId].MailFolders["inbox"].GetAsync();
        return folder.Id;
    }

    public async Task<string> GetSentItemsFolderId()
    {
        var folder = await client.Users[userId].MailFolders["sentitems"].GetAsync();
        return folder.Id;
    }

    /// <summary>
    /// Accepts a Graph well-known folder name and returns the matching folder's id.
    /// </summary>
    private async Task<string> GetWellKnownFolderId(string wellKnownName)
    {
        var folder = await client.Users[userId].MailFolders[wellKnownName].GetAsync();
        return folder.Id;
    }

    /// <summary>
    /// Looks up the four folders concurrently; Task.WhenAll returns their ids in the same order as
    /// the names.
    /// </summary>
    public async Task<string[]> GetAutoExcludedFolderIds()
    {
        string[] wellKnownNames = { "drafts", "outbox", "deleteditems", "junkemail" };
        var tasks = wellKnownNames.Select(GetWellKnownFolderId);
        return await Task.WhenAll(tasks);
    }



	/// <summary>
	/// Returns a container whose single child, with a null Name and the root display text, holds
	/// the top-level folders.
	/// </summary>
	public async Task<MailboxFolder> GetFolders()
	{
		var rootfolder = new MailboxFolder();
        var currentFolder = new MailboxFolder
        {
            Name = null,
            OverrideDisplayText = SR.MailboxRootFolder,
            Parent = rootfolder
        };
        rootfolder.Folders.Add(currentFolder);
        var foldersWithSubfolders = new List<MailboxFolder>();
        var rootMailFolderResponse = await client.Users[userId].MailFolders.GetAsync(requestConfiguration =>
        {
            requestConfiguration.QueryParameters.Top = PageSize;
        });

        // The callback runs once per folder across all pages; returning false ends the iteration.
        var pageIterator = Microsoft.Graph.PageIterator<Microsoft.Graph.Models.MailFolder, Microsoft.Graph.Models.MailFolderCollectionResponse>
            .CreatePageIterator(client, rootMailFolderResponse, folder =>
            {
                if (cancellationPending)
                    return false;
                var f = currentFolder.CreateFolder(folder.DisplayName);
                f.Key = folder.Id;
                // Folders whose id is one of the drafts, outbox, deleted items or junk email ids
                // are marked auto-excluded.
                f.IsAutoExcluded = autoExcludedFolderIds.Contains(folder.Id);
                f.IsInboxFolder = folder.Id == inboxFolderId;
                if (folder.Id == sentItemFolderId)
                    f.Purpose = FolderPurpose.SentItems;
                // Folders with children are only collected here and expanded after paging ends, so
                // no nested requests run while the iterator is active.
                if (folder.ChildFolderCount > 0)
                    foldersWithSubfolders.Add(f);
                return true;
            });
        await pageIterator.IterateAsync();

        // Subtrees are fetched one after another, depth-first, through AppendChildFolders.
        foreach (var folder in foldersWithSubfolders)
        {
            await AppendChildFolders(folder);
        }

		return rootfolder;
	}

	/// <summary>
	/// Adds the child folders of a folder whose Key holds its Graph id, then recurses into every
	/// child that reports subfolders, so the whole subtree is built.
	/// </summary>
	private async Task AppendChildFolders(MailboxFolder parentfolder)
	{
		var foldersWithSubfolders = new List<MailboxFolder>();
        var folderId = parentfolder.Key as string;
        var mailFolderResponse = await client.Users[userId].MailFolders[folderId].ChildFolders.GetAsync(requestConfiguration =>
        {
            requestConfiguration.QueryParameters.Top = PageSize;
        });

        var pageIterator = Microsoft.Graph.PageIterator<Microsoft.Graph.Models.MailFolder, Microsoft.Graph.Models.MailFolderCollectionResponse>
            .CreatePageIterator(client, mailFolderResponse, folder =>
            {
                // Once cancellation is pending, each walk still sends its first request but stops
                // at the first folder, so no more folders are added.
                if (cancellationPending)
                    return false;
                var f = parentfolder.CreateFolder(folder.DisplayName);
                f.Key = folder.Id;
                f.IsAutoExcluded = autoExcludedFolderIds.Contains(folder.Id);
                f.IsInboxFolder = folder.Id == inboxFolderId;
                if (folder.ChildFolderCount > 0)
                    foldersWithSubfolders.Add(f);
                return true;
            });
        await pageIterator.IterateAsync();

        foreach (var folder in foldersWithSubfolders)
		{
			await AppendChildFolders(folder);
		}
	}

    /// <summary>
    /// Collects summaries for every message in the folder into one list; after cancellation, the
    /// entries gathered so far are returned.
    /// </summary>
    public async Task<List<MessageSummary>> GetMessageInfos(string folderId)
    {
        var messageInfo = new List<MessageSummary>();

        
        var messageResponse = await client.Users[userId].MailFolders[folderId].Messages.GetAsync(requestConfiguration =>
        {
            requestConfiguration.QueryParameters.Top = PageSize;
            // The select list limits each message to the fields read below, which keeps page
            // responses small.
            requestConfiguration.QueryParameters.Select = new string[]
            {
                    internetMessageHeadersProperty,
                    messageInternetMessageIdProperty,
                    messageSubjectProperty,
                    messageIsReadProperty,
                    messageIsFlaggedProperty,
                    singleValueExtendedProperties,
                    messageReceivedDateTime,
                    messageLastModifiedDateTime,
                    messageSentDateTime,
            };
            requestConfiguration.QueryParameters.Expand = new string[]
            {
                singleValueExtendedPropertiesFilter
            };
        });

        var pageIterator = Microsoft.Graph.PageIterator<Microsoft.Graph.Models.Message, Microsoft.Graph.Models.MessageCollectionResponse>
            .CreatePageIterator(client, messageResponse, message =>
            {
                if (cancellationPending)
                    return false;

                // The string property is looked up by id and its value passed on as transport
                // headers; null when the message has no such property.
                var transportHeaders = message.SingleValueExtendedProperties?
                    .FirstOrDefault(p => IsTransportHeadersProperty(p))?.Value;

                var categories = message.SingleValueExtendedProperties?
                    .FirstOrDefault(p => IsBinaryExtendedProperty(p))?.Value;

                // True only when a flag exists and its status is Flagged; NotFlagged, Complete or
                // a missing status count as not flagged.
                var isFlagged = message.Flag != null &&
                message.Flag.FlagStatus.HasValue &&
                message.Flag.FlagStatus.Value == Microsoft.Graph.Models.FollowupFlagStatus.Flagged;                    

                DateTimeOffset? receivedTime = message.ReceivedDateTime;
                DateTimeOffset? lastModifiedTime = message.LastModifiedDateTime;
                DateTimeOffset? sentTime = message.SentDateTime;

                // A missing isRead counts as read, a non-empty value from the binary property
                // gives true for that argument, and times are converted to UTC DateTime values.
                messageInfo.Add(new MessageSummary(message.Id, transportHeaders, message.InternetMessageId, message.Subject, message.IsRead.GetValueOrDefault(true), !string.IsNullOrEmpty(categories), isFlagged, receivedTime?.UtcDateTime, lastModifiedTime?.UtcDateTime, sentTime?.UtcDateTime));
                return true;
            });
        await pageIterator.IterateAsync();

        return messageInfo;
    }

    /// <summary>
    /// Returns the stream from the message's Content endpoint, the message in MIME form, without
    /// loading it here.
    /// </summary>
    public async Task<Stream> GetMessage(string messageId)
    {
        try
        {
            return await client.Users[userId].Messages[messageId].Content.GetAsync();
        }
        catch (System.InvalidOperationException ex) when (ex.Message == NoStructuredDataMessage)
        {
            // This message has structured data - typically a Exchange meeting request.
            throw new DataNotSupportedException(ex.Message, ex);
        }
    }

    /// <summary>
    /// Addresses the message by id through the user, so it need not be in any folder known to this
    /// class.
    /// </summary>
    public async Task DeleteMessage(string messageId)
    {
        await client.Users[userId].Messages[messageId].DeleteAsync();
    }

	/// <summary>
	/// Sets the flag only; requests already in flight finish, and message fetches and deletes
	/// ignore it.
	/// </summary>
	public void CancelAsync()
	{
		cancellationPending = true;
	}

    /// <summary>
    /// Matches the property id with or without the zero padding and in any letter case, because the
    /// returned id may differ in form from the one in the expand filter.
    /// </summary>
    internal static bool IsTransportHeadersProperty(SingleValueLegacyExtendedProperty property)
    {
        return property.Id.Equals("string 0x7d", StringComparison.InvariantCultureIgnoreCase)
            || property.Id.Equals("string 0x007d", StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Same tolerant comparison as IsTransportHeadersProperty, for the binary property named in the
    /// expand filter.
    /// </summary>
    internal static bool IsBinaryExtendedProperty(SingleValueLegacyExtendedProperty property)
    {
        return property.Id.Equals("binary 0x0E0A", StringComparison.InvariantCultureIgnoreCase) ||
            property.Id.Equals("binary 0xE0A", StringComparison.InvariantCultureIgnoreCase);
    }
}
