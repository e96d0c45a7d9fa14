/*
 * Runs the main client window: a tree of archive folders, search folders and tool pages on the
 * left, and a content area on the right that shows one page control at a time. Activating a tree
 * node turns its path into a page type and arguments, asks the current page whether it may close,
 * then reinitializes it, takes a parked instance of the same type, or creates a new one. Folder
 * and search-folder commands from keys, context menus and drag and drop call the server session,
 * reload the tree, and then find the open page's node again by its path, because a reload may
 * replace the node instances. Closing disposes parked pages, clears the cache, logs the session
 * out and saves the window layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;
using RalviRio.Common;
using RalviRio.Controls;
using RalviRio.Common.Types;
using RalviRio.Client.AdminTools;
using RalviRio.Common.DebugUI;
using RalviRio.Common.Dialogs;
using RalviRio.Common.Progress;
using RalviRio.Common.Interfaces;
using RalviRio.Client.Profiles;
using RalviRio.Core;
using System.Drawing;
using RalviRio.Client.MasterTree;

#pragma warning disable 1591
#pragma warning disable 0108
#pragma warning disable CS8618

namespace RalviRio.Client
{
	/// <summary>
	/// Acts as the host that pages, the task manager and the help service call back into, through
	/// the interfaces it implements.
	/// </summary>
	public sealed class MainForm: MSForm, IHelpSource, IMainFormHost, IWorkerManagerHost
	{
		/// <summary>
		/// Left and right status texts; pnlStatus_Paint reads them, and the setters only invalidate
		/// the panel when a value actually changes.
		/// </summary>
		private string _statusBarText;
		private string _statusBarTextRight;

		private TaskManager _taskManager;
		/// <summary>
		/// Parks at most one hidden page per page type, still a child of moduleContainer;
		/// CreateOrReusePage takes an entry out before using it, and FormClosed disposes whatever
		/// is left.
		/// </summary>
		private Dictionary<Type, Control> _recycledPages = new Dictionary<Type, Control>();
		/// <summary>
		/// Only the first tree load expands the My Archive node; later reloads skip that step.
		/// </summary>
		private bool _isFirstMasterTreeLoad = true;
		private MasterTreeModel _masterTreeModel;
		/// <summary>
		/// The single page shown in moduleContainer; after OpenPage has run at least once it is
		/// never null, because a blank page stands in when no page could be built.
		/// </summary>
		private Control _activePage;
		/// <summary>
		/// Logical path of the open page, used to find its node again after a tree reload; null
		/// means no tree node is behind the page.
		/// </summary>
		private string[] _activePagePath;
		private CacheStore _internetCache;
		private MessageOperations _messageOperations;
		/// <summary>
		/// Node the current context menu belongs to; menu item handlers act on it rather than on
		/// the selected node.
		/// </summary>
		private TreeNode _contextMenuForNode;
		/// <summary>
		/// True when the menu was opened with the right mouse button, which also moved the
		/// selection; only then does closing the menu without a choice restore the selection.
		/// </summary>
		private bool _contextMenuViaMouse;

		public MainForm()
		{
			InitializeComponent();
			// Resources are applied right after the controls exist, before any text below
			// overwrites the heading or title.
			this.localizer.Execute(this.GetType().Assembly);

			// In the UI self-test context, none of the session-dependent setup runs, so
			// _masterTreeModel and _taskManager stay null; MainForm_Shown checks the same flag.
			if (TestHooks.__UISelfTestContext)
			{
				return;
			}

			// Records the thread that builds the form as the UI thread id.
			FormInvokeHelper.UIThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

			// DoubleBuffered is a protected Control property, so it is set through reflection; the
			// status panel is repainted on every status change and double buffering avoids
			// flicker.
			pnlStatus.GetType().GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(pnlStatus, true, null);

			if (ClientSession.Current is ServerConnection)
			{
				string server = ((ServerConnection)ClientSession.Current).Host;
				// Loopback host names are replaced by the machine name; for example, "localhost"
				// on machine "ws01" shows "WS01", followed by "/" and the cloud instance id when
				// the server reports one.
				if (server == "localhost" || server == "127.0.0.1" || server == "[::1]")
				{
					server = Environment.MachineName;
				}
				string serverID = server.ToUpperInvariant();
				if (ClientSession.Current.ServerEnvironmentInfo.CloudInstanceID != null)
				{
					serverID += "/" + ClientSession.Current.ServerEnvironmentInfo.CloudInstanceID;
				}
				SetStatusBarTextRight(SR.MainConnectedTo(serverID, ClientSession.Current.UserName));
			}
			else
			{
				SetStatusBarTextRight(Environment.MachineName.ToUpperInvariant());
			}

			string appName = ProductInfo.GetFullAppName(true);
			this.headingMain.Text = appName;

			// Server, Unknown and WebClient append the customer name to the title, or set the
			// license id to "Trial" for a limited trial; Home only records the license id. Both
			// jump with goto into the ServiceProviderEdition case, which holds the shared setup,
			// and any other product type throws.
			switch (ClientSession.Current.ProductType)
			{
				case ProductType.Server:
				case ProductType.Unknown:
				case ProductType.WebClient:
					{
						var license = ClientSession.Current.ValidLicense;

						if (license != null)
						{
							if (license.EffectiveIsLimitedTrial)
							{
								ProductInfo.LicenseID = "Trial";
							}
							else
							{
								appName += " - " + license.CustomerName;
								ProductInfo.LicenseID = license.LicenseID;
							}
						}
						goto case ProductType.ServiceProviderEdition;
					}

				case ProductType.Home:
					{
						var license = ClientSession.Current.ValidLicense;

						if (license != null)
						{
							ProductInfo.LicenseID = license.LicenseID;
						}
						goto case ProductType.ServiceProviderEdition;
					}
				case ProductType.ServiceProviderEdition:
					{
						// The title is set only here, after the cases above may have added the
						// customer name.
						this.Text = appName;
						_internetCache = new CacheStore();

						// MessageOperations receives the cache, so the cache has to be created
						// first.
						_messageOperations = new MessageOperations(this, _internetCache);

						_taskManager = new TaskManager(this);

						// Cloud archive admins get no quick search. Admins outside the Home
						// product get a cue naming their own archive, and everyone else gets the
						// generic cue.
						if (ClientSession.Current.UserInfo.IsCloudArchiveAdmin)
						{
							quickSearchPanel.Visible = false;
						}
						else if (ClientSession.Current.UserInfo.IsAdmin && ClientSession.Current.ProductType != ProductType.Home)
						{
							quickSearchTextBox.CueBanner = SR.QuickSearchArchiveOf(ClientSession.Current.UserName);
						}
						else
						{
							quickSearchTextBox.CueBanner = SR.QuickSearchArchive;
						}

						// The image list is assigned before the first tree load. RefreshMasterTree
						// must run before OpenPage, because OpenPage resolves page ids through
						// _masterTreeModel, which is null until then.
						masterTreeView.ImageList = MasterTreeImages.CreateMasterTreeImageList();
						this.RefreshMasterTree();
						// Restores placement and splitter width once the tree exists;
						// SaveWindowPosition writes the same two settings when the form closes.
						this.LoadWindowPosition();
						masterTreeView.SetMasterTreeStyle();

						this.OpenPage(PageId.StartPage);

						this.btnDebugMenu.Visible = false;

						break;
					}
				default:
					{
						throw new InvalidOperationException("Unknown ProductType.");
					}
			}
		}

		/// <summary>
		/// Runs once the form is visible, so the license dialog opened from here has a shown owner
		/// window.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			if (TestHooks.__UISelfTestContext)
			{
				return;
			}

			if (ProductInfo.ProductType == ProductType.WebClient && ClientSession.Current.UserInfo.IsAdmin)
			{
				PerformAdminClientStartupTasks();
			}

			if (ClientSession.Current.UserInfo.IsCloudArchiveAdmin)
			{
				this.ExpandAll(PageId.AdminToolsRootFolder);
			}

			// Only the Server and ServiceProviderEdition products bring the window to the
			// foreground here.
			if (CollectionHelper.In(ProductInfo.ProductType, new[] { ProductType.Server, ProductType.ServiceProviderEdition }))
			{
				this.Activate();
			}
		}

		/// <summary>
		/// Builds a fresh model and reloads the tree from it; callers that may have removed the
		/// open page's node follow this with ResynchronizeMasterTreeSelectionOrClosePage.
		/// </summary>
		private void RefreshMasterTree()
		{
			_masterTreeModel = new MasterTreeModel();

			masterTreeView.Load(_masterTreeModel.NodeInfos);

			if (_isFirstMasterTreeLoad)
			{
				_isFirstMasterTreeLoad = false;
				string[] path = _masterTreeModel.GetWellKnownPagePath(PageId.MyArchiveRootFolder);

				if (path != null)
				{
					TreeNode myArchiveNode = masterTreeView.FindNodeByPath(path);
					if (myArchiveNode != null)
					{
						myArchiveNode.Expand();
					}
				}
			}
		}

		/// <summary>
		/// Either hides the page and stores it under its type in _recycledPages, or disposes it.
		/// The recyclable test reads the options of _activePage.
		/// </summary>
		private void DisposeOrRecyclePage(Control page)
		{
			IExtendedPage extendedPage = _activePage as IExtendedPage;
			if (extendedPage != null && (extendedPage.Options & PageOptions.Recyclable) == PageOptions.Recyclable)
			{
				page.Visible = false;
				_recycledPages[page.GetType()] = page;
			}
			else
			{
				page.Dispose();
			}
		}

		/// <summary>
		/// A page id counts as available when the current tree model knows a path for it.
		/// </summary>
		public bool IsPageAvailable(PageId page)
		{
			return (_masterTreeModel.GetWellKnownPagePath(page) != null);
		}

		/// <summary>
		/// Collapses the whole tree and then fully expands one branch, so only that branch stays
		/// open. BeginUpdate and EndUpdate sit in try/finally so painting always resumes. Returns
		/// false if the id has no path or the node is missing.
		/// </summary>
		public bool ExpandAll(PageId page)
		{
			string[] path = _masterTreeModel.GetWellKnownPagePath(page);
			if (path == null)
			{
				return false;
			}
			TreeNode node = masterTreeView.FindNodeByPath(path);
			if (node == null)
			{
				return false;
			}
			masterTreeView.BeginUpdate();
			try
			{
				masterTreeView.CollapseAll();
				node.ExpandAll();
			}
			finally
			{
				masterTreeView.EndUpdate();
			}
			return true;
		}

		public bool OpenPage(PageId page)
		{
			return this.OpenPage(page, null);
		}

		/// <summary>
		/// When overrideArgs is given, the page type comes from the node but the arguments are
		/// replaced; DoQuickSearch uses this to pass its criteria.
		/// </summary>
		public bool OpenPage(PageId page, object[] overrideArgs)
		{
			string[] path = _masterTreeModel.GetWellKnownPagePath(page);
			if (path == null)
			{
				return false;
			}
			return this.OpenPage(path, overrideArgs);
		}

		public bool OpenPage(string[] path)
		{
			return this.OpenPage(path, null);
		}

		/// <summary>
		/// Core navigation. A null path means showing no page: the selection and heading are
		/// cleared, a blank page is shown, and the result is true. It returns false without
		/// changing anything when the current page refuses to close, or when the path has no node
		/// or the node has no MasterTreeNodeInfo.
		/// </summary>
		private bool OpenPage(string[] path, object[] overrideArgs)
		{
			// An exception thrown by CloseQuery is logged and navigation goes ahead as if the page
			// had agreed to close.
			if (_activePage != null)
			{
				IExtendedPage extendedPage = _activePage as IExtendedPage;
				try
				{
					if (extendedPage != null && !extendedPage.CloseQuery())
					{
						return false;
					}
				}
				catch (Exception exception)
				{
					ErrorLogger.Exception(exception);
				}
			}

			TreeNode node = null;
			if (path != null)
			{
				node = masterTreeView.FindNodeByPath(path);
				if (node == null)
				{
					return false;
				}
			}

			MasterTreeNodeInfo nodeInfo = null;
			if (node != null)
			{
				nodeInfo = node.Tag as MasterTreeNodeInfo;
			}
			if (path != null && nodeInfo == null)
			{
				return false;
			}

			// pageInfo stays null for a node whose underlying object ProvidePageInfo does not
			// recognize; that case ends with a blank page and a false result.
			PageInfo pageInfo = null;
			if (nodeInfo != null)
			{
				pageInfo = ProvidePageInfo(nodeInfo);
			}
			if (pageInfo != null && overrideArgs != null)
			{
				pageInfo = new PageInfo(pageInfo.Type, overrideArgs);
			}

			if (node != null)
			{
				// The selection is only assigned when it differs, so opening the selected node
				// again does not select it a second time.
				if (masterTreeView.SelectedNode != node)
				{
					node.EnsureVisible();
					masterTreeView.SelectedNode = node;
				}
			}
			else
			{
				masterTreeView.SelectedNode = null;
			}

			if (node != null)
			{
				this.headingMain.Text = node.Text;
			}
			else
			{
				this.headingMain.Text = null;
			}

			// The path is stored before the page is built, so a page that fails to build still
			// leaves a path that the next tree reload can resynchronize.
			_activePagePath = path;

			// Clears any status text left behind by the previous page.
			SetStatusBarText(null);

			bool result;

			// Reuse page implementation
			if (_activePage != null && pageInfo != null &&
				_activePage.GetType() == pageInfo.Type &&
				_activePage is IExtendedPage &&
				((IExtendedPage)_activePage).Options.HasFlag(PageOptions.Recyclable))
			{
				// The active page is recyclable and of the same type, so it is reinitialized in
				// place instead of being replaced. On an exception, an error box is shown, the
				// result is false, and the old page stays visible.
				try
				{
					((IExtendedPage)_activePage).Initialize(pageInfo.Args);

					// Notify the page, that it has been shown again
					((IExtendedPage)_activePage).InitializedAndShown();

					result = true;
				}
				catch (Exception ex)
				{
					ConfirmationBox.Exception(this, ex);
					result = false;
				}
			}
			else
			{
				// Dispose the active page
				if (_activePage != null)
				{
					// The old page is disposed or parked before the new page is created, so
					// CreateOrReusePage can hand back the page just parked.
					DisposeOrRecyclePage(_activePage);
					_activePage = null;
				}

				Control newPage = null;
				if (pageInfo != null)
				{
					try
					{
						newPage = CreateOrReusePage(pageInfo.Type, pageInfo.Args);
					}
					catch (Exception ex)
					{
						ConfirmationBox.Exception(this, ex);
					}
				}
				// Example: a real path whose page fails to build gives false; a null path gives
				// true, even though only a blank page appears.
				result = (path == null || newPage != null);

				// Ensure that something is always displayed, even if it is a blank page.
				// This is needed for example if the page creation fails and an error message is shown
				if (newPage == null)
				{
					// The fallback page is added to moduleContainer the same way CreateOrReusePage
					// adds a new page: hidden, filling the container, and shown below.
					newPage = new PageBlank();
					newPage.Visible = false;
					newPage.Location = Point.Empty;
					newPage.Bounds = moduleContainer.ClientRectangle;
					moduleContainer.Controls.Add(newPage);
					newPage.Dock = DockStyle.Fill;
				}

				_activePage = newPage;
				_activePagePath = path;

				// Pages flagged NoBorder get a borderless container; every other page restores the
				// single border.
				if (_activePage is IExtendedPage && ((IExtendedPage)_activePage).Options.HasFlag(PageOptions.NoBorder))
				{
					moduleContainer.BorderStyle = BorderStyle.None;
				}
				else
				{
					moduleContainer.BorderStyle = BorderStyle.FixedSingle;
				}
				// The page becomes visible only after the border is set, and InitializedAndShown
				// follows the Visible change.
				_activePage.Visible = true;

				// Notify the page, that it has been shown
				if (_activePage is IExtendedPage)
				{
					((IExtendedPage)_activePage).InitializedAndShown();
				}
			}

			return result;
		}

		/// <summary>
		/// The currently selected tree node instance probably does not exist anymore after
		/// a reload of the tree, but the logical path might still be valid. This is used to
		/// either resynchronize the selection or close the page.
		/// </summary>
		public void ResynchronizeMasterTreeSelectionOrClosePage()
		{
			// Does nothing when no path is stored. When the path no longer resolves, for example
			// after the open folder was deleted or moved, OpenPage with a null path shows the
			// blank page.
			if (_activePagePath != null)
			{
				TreeNode node = masterTreeView.FindNodeByPath(_activePagePath);
				if (node != null)
				{
					if (masterTreeView.SelectedNode != node)
					{
						node.EnsureVisible();
						masterTreeView.SelectedNode = node;
					}
				}
				else
				{
					OpenPage((string[])null);
				}
			}
		}

		/// <summary>
		/// Holds the criteria of the last quick search; DoQuickSearch sets it just before opening
		/// the search result page.
		/// </summary>
		private MessageSearchCriteria _searchResultFolderCriteria;
		public MessageSearchCriteria SearchResultFolderCriteria
		{
			get { return _searchResultFolderCriteria; }
			set { _searchResultFolderCriteria = value; }
		}

		/// <summary>
		/// Maps a node's object to a page: a PageInfo is used as is, a Type is opened with no
		/// arguments, and archive folders and search folders both open PageFolderView with the
		/// object as its single argument. Anything else gives null.
		/// </summary>
		private PageInfo ProvidePageInfo(MasterTreeNodeInfo nodeInfo)
		{
			if (nodeInfo == null)
			{
				throw new ArgumentNullException(nameof(nodeInfo));
			}
			object obj = nodeInfo.UnderlyingObject;
			if (obj is PageInfo)
			{
				return (PageInfo)obj;
			}
			if (obj is Type)
			{
				return new PageInfo((Type)obj);
			}
			if (obj is FolderTreeNode)
			{
				return new PageInfo(typeof(PageFolderView), new object[] { obj });
			}
			if (obj is SearchFolder)
			{
				return new PageInfo(typeof(PageFolderView), new object[] { obj });
			}
			return null;
		}

		/// <summary>
		/// A parked instance is removed from _recycledPages before use so it cannot be handed out
		/// twice; otherwise a new one is created, which needs a public parameterless constructor.
		/// Host is set before Initialize. An IExtendedPage receives the arguments, while a page
		/// that is only IHostedPage gets the parameterless Initialize and never sees them. Only new
		/// instances are added to moduleContainer, because parked ones are still its children. On
		/// failure the page is disposed or parked, and the exception goes back to OpenPage, which
		/// reports it.
		/// </summary>
		private Control CreateOrReusePage(Type pageType, object[] args)
		{
			Control newPage;
			bool recycled = false;
			if (_recycledPages.TryGetValue(pageType, out newPage))
			{
				_recycledPages.Remove(pageType);
				recycled = true;
			}
			else
			{
				newPage = (Control)Activator.CreateInstance(pageType);
				recycled = false;
			}
			try
			{
				IHostedPage hostedPage = newPage as IHostedPage;
				IExtendedPage extendedPage = newPage as IExtendedPage;

				if (hostedPage != null)
				{
					hostedPage.Host = this;
				}

				if (extendedPage != null)
				{
					extendedPage.Initialize(args);
				}
				else if (hostedPage != null)
				{
					hostedPage.Initialize();
				}

				if (!recycled)
				{
					newPage.Visible = false;
					newPage.Location = Point.Empty;
					newPage.Bounds = moduleContainer.ClientRectangle;
					moduleContainer.Controls.Add(newPage);
					newPage.Dock = DockStyle.Fill;
				}
			}
			catch
			{
				DisposeOrRecyclePage(newPage);
				throw;
			}
			return newPage;
		}

		/// <summary>
		/// Setting the same text again does nothing; a change only invalidates the panel, and the
		/// text is drawn in pnlStatus_Paint.
		/// </summary>
		public void SetStatusBarText(string text)
		{
			if (_statusBarText != text)
			{
				_statusBarText = text;
				pnlStatus.Invalidate();
			}
		}

		public void SetStatusBarTextRight(string text)
		{
			if (_statusBarTextRight != text)
			{
				_statusBarTextRight = text;
				pnlStatus.Invalidate();
			}
		}

		#region Cleanup

		/// <summary>
		/// A 5 by 5 button at -10,-10, outside the client area, is added and focused, which moves
		/// focus off the page controls before the cleanup below.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Button button = new Button();
			button.SetBounds(-10, -10, 5, 5, BoundsSpecified.All);

			Controls.Add(button);
			FocusHelper.Focus(button);

			try
			{
				// The loop runs over a copy of the keys because it removes entries from the
				// dictionary as it goes.
				foreach (var pageType in new List<Type>(_recycledPages.Keys))
				{
					Control page = _recycledPages[pageType];
					_recycledPages.Remove(pageType);
					DisposeHelper.SafeDispose(page);
				}

				if (_internetCache != null)
				{
					_internetCache.DeleteAll();
					_internetCache = null;
				}

				// Logout errors are ignored. The outer catch swallows any other cleanup error as
				// well, so SaveWindowPosition still runs.
				if (ClientSession.Current != null)
				{
					// Invalidate the session
					try
					{
						ClientSession.Current.Intf.SessionLogout();
					}
					// Ignore any errors, which occur when disconnecting the transport layer
					catch
					{
					}
				}
			}
			catch
			{
			}

			SaveWindowPosition();
		}

		/// <summary>
		/// The open page is asked first and the task manager second; each step is skipped once
		/// e.Cancel is set. An exception from the page's CloseQuery is logged and does not cancel
		/// the close.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!e.Cancel)
			{
				try
				{
					if (_activePage is IExtendedPage && !((IExtendedPage)_activePage).CloseQuery())
					{
						e.Cancel = true;
					}
				}
				catch (Exception ex)
				{
					ErrorLogger.Exception(ex);
				}
			}

			if (!e.Cancel && _taskManager != null && !_taskManager.MainFormCloseQuery())
			{
				e.Cancel = true;
			}
		}

		#endregion

		#region Quick Help

		public void GoHelp()
		{
			HelpService.ProcessHelpRequest(this);
		}

		#endregion

		/// <summary>
		/// The profile is marked temporary and shown in the editor; a null result means the user
		/// cancelled, and the edited profile runs with no profile id.
		/// </summary>
		public void RunTemporaryExportProfile(ExportProfile profile)
		{
			profile.__IsTemporary = true;
			ArchiveProfile editedProfile = ProfileEditorDialog.ShowDialog(this, this, profile);
			if (editedProfile == null)
			{
				return;
			}
			RunWorker(editedProfile.CreateWorker(), null);
		}

		#region IWorkerManagerHost

		/// <summary>
		/// Hands the worker to the task manager created in the constructor; profileID is null for
		/// temporary profiles.
		/// </summary>
		public void RunWorker(AsyncWorker worker, long? profileID)
		{
			_taskManager.StartTask(worker, profileID);
		}

		public void RegisterRunningServerWorker(MSBinaryString serverWorkerID, long? profileID)
		{
			_taskManager.RegisterRunningServerWorker(serverWorkerID, profileID);
		}

		void IMainFormHost.PostProcessProfileStatusList(ProfileStatus[] profileStatusList)
		{
			_taskManager.PostProcessProfileStatusList(profileStatusList);
		}
		#endregion

		#region Connection keepalive

		/// <summary>
		/// Pings the session on every timer tick; failures are swallowed so that a lost connection
		/// raises nothing from the timer.
		/// </summary>
		private void keepAliveTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				ClientSession.Current.Intf.SessionKeepAlive();
			}
			catch
			{
			}
		}
		#endregion

		#region Help

		private void helpButton_Click(object sender, EventArgs e)
		{
			HelpService.ProcessHelpRequest(this);
		}

		/// <summary>
		/// The help topic follows the open page; it is null when no page has been opened.
		/// </summary>
		string IHelpSource.GetHelpTopicId()
		{
			if (_activePage != null)
			{
				return HelpService.GetControlHelpTopicId(_activePage);
			}
			else
			{
				return null;
			}
		}
		#endregion

		/// <summary>
		/// The form has KeyPreview set, so these keys work whichever control has focus: F6 jumps to
		/// quick search, and Ctrl+Shift+U opens MailboxUI only in the Home product.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F6)
			{
				FocusHelper.Focus(quickSearchTextBox);
			}

			if (ProductInfo.ProductType == ProductType.Home && e.Modifiers == (Keys.Control | Keys.Shift) && e.KeyCode == Keys.U)
			{
				new MailboxUI().Show();
			}
		}

		/// <summary>
		/// A file name may be null only when the arguments are null too. The restart settings are
		/// stored in GuiApp before the form is closed.
		/// </summary>
		public void Restart(string fileName, string arguments)
		{
			if (fileName == null && arguments != null)
			{
				throw new ArgumentNullException("fileName");
			}
			GuiApp.RestartFileName = fileName;
			GuiApp.RestartArguments = arguments;
			GuiApp.Restart = true;
			this.Close();
		}

		/// <summary>
		/// Double-clicking the archive heading hides the left panel and shows the narrow strip that
		/// clicking restores.
		/// </summary>
		private void headingArchive_DoubleClick(object sender, EventArgs e)
		{
			splitContainer.Panel1Collapsed = true;
			collapsedMailExplorer.Visible = true;
		}

		private void collapsedMailExplorer_Click(object sender, EventArgs e)
		{
			collapsedMailExplorer.Visible = false;
			splitContainer.Panel1Collapsed = false;
		}

		/// <summary>
		/// The stored splitter width is clamped to at least 32 pixels and to at most the client
		/// width minus 32. For example, with a client width of 1184, a stored 2000 becomes 1152 and
		/// a stored 10 becomes 32.
		/// </summary>
		private void LoadWindowPosition()
		{
			WindowPlacement.SetWindowPos(this, AppSettings.Instance.Get(AppSettings.MainWindowPositionName));
			int splitDistance = AppSettings.Instance.Get(AppSettings.MainWindowVertSplitterName, splitContainer.SplitterDistance);
			splitDistance = Math.Max(32, splitDistance);
			splitDistance = Math.Min((ClientSize.Width - 32), splitDistance);
			splitContainer.SplitterDistance = splitDistance;
		}

		private void SaveWindowPosition()
		{
			AppSettings.Instance.Set(
				AppSettings.MainWindowPositionName,
				WindowPlacement.GetWindowPos(this)
			);

			AppSettings.Instance.Set(AppSettings.MainWindowVertSplitterName, splitContainer.SplitterDistance);
		}

		/// <summary>
		/// Runs only without a valid license, and keeps asking for a serial until the server
		/// accepts one or the user cancels. After each attempt the license cache is cleared and the
		/// start page is opened again. A cancel breaks out before isValid is read.
		/// </summary>
		private void PerformAdminClientStartupTasks()
		{
			if (ClientSession.Current.ValidLicense == null)
			{
				bool isValid;
				do
				{
					var serial = InstallLicenseDialog.ShowDialog_(this);
					if (serial == null)
					{
						break;
					}
					ClientSession.Current.Intf.LicenseSetInfo(serial, out isValid);
					ClientSession.Current.InvalidateLicenseCache();
					this.OpenPage(PageId.StartPage);
				}
				while (!isValid);
			}
		}

		#region StatusBar
		/// <summary>
		/// Both texts are drawn into the same rectangle, bottom aligned, one on the left and one on
		/// the right. A DPI-scaled 16 pixels is taken off the right edge so the right text stays
		/// clear of the size grip.
		/// </summary>
		private void pnlStatus_Paint(object sender, PaintEventArgs e)
		{
			Graphics gdi = e.Graphics;
			Rectangle rc = pnlStatus.ClientRectangle;
			rc.Width = Math.Max(0, rc.Width - DpiScaler.Apply(16));
			if (!string.IsNullOrEmpty(_statusBarText))
			{
				TextRenderer.DrawText(gdi, _statusBarText, pnlStatus.Font, rc, pnlStatus.ForeColor, Color.Transparent, TextFormatFlags.Bottom | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
			}
			if (!string.IsNullOrEmpty(_statusBarTextRight))
			{
				TextRenderer.DrawText(gdi, _statusBarTextRight, pnlStatus.Font, rc, pnlStatus.ForeColor, Color.Transparent, TextFormatFlags.Bottom | TextFormatFlags.NoPrefix | TextFormatFlags.Right | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
			}
		}
		#endregion

		#region View Switching
		/// <summary>
		/// Activating a node opens the page for that node's path; OpenPage may refuse if the
		/// current page vetoes the close.
		/// </summary>
		private void masterTreeView_NodeActivate(object sender, MSTreeView.TreeNodeActivateEventArgs e)
		{
			OpenPage(MSTreeView.GetNodePath(e.Node));
		}
		#endregion

		#region IRalviRioClientHost
		void IMainFormHost.RefreshFolders()
		{
			this.RefreshMasterTree();
		}

		/// <summary>
		/// Turns a server folder path into a tree path. If the first part matches the current user
		/// name, ignoring case, it becomes the My Archive node: for user "user1", ["user1","Inbox"]
		/// becomes [NodeMyArchive,"Inbox"]. Otherwise the path moves under the other-archives node,
		/// with the archive name wrapped: ["user2","Inbox"] becomes [NodeOtherArchives,
		/// NodeArchiveOf("user2"), "Inbox"]. It throws when no node matches, and does nothing when
		/// that node is already selected.
		/// </summary>
		void IMainFormHost.SelectFolder(string folderPath)
		{
			string[] pathParts = PathHelper.ToPath(folderPath);

			// It is either one of my own archives, or an archive managed by an administrator

			if (pathParts[0].Equals(ClientSession.Current.UserName, StringComparison.InvariantCultureIgnoreCase))
			{
				// Some archive of the current user
				pathParts[0] = MasterTree.SR.NodeMyArchive;
			}
			else
			{
				// Some other user's archive
				string[] fullPath = new string[pathParts.Length + 1];
				fullPath[0] = MasterTree.SR.NodeOtherArchives;
				Array.Copy(pathParts, 0, fullPath, 1, pathParts.Length);
				fullPath[1] = MasterTree.SR.NodeArchiveOf(fullPath[1]);
				pathParts = fullPath;
			}

			TreeNode destinationNode = masterTreeView.FindNodeByPath(pathParts);

			if (destinationNode == null)
			{
				throw new Exception(SR.FolderNotFound);
			}

			if (masterTreeView.SelectedNode == destinationNode)
			{
				return;
			}

			OpenPage(MSTreeView.GetNodePath(destinationNode));
		}

		/// <summary>
		/// Reloads the tree and tells a notified page that a worker finished. Errors are only
		/// logged, because this runs as a task manager callback and not from a user action.
		/// </summary>
		void IWorkerManagerHost.NotifyWorkerCompleted()
		{
			try
			{
				this.RefreshMasterTree();

				if (_activePage is INotifiedPage)
				{
					((INotifiedPage)_activePage).Notify(PageNotification.WorkerCompleted, null);
				}
			}
			catch (Exception ex)
			{
				ErrorLogger.Exception("MainForm.IWorkerManagerHost.NotifyWorkerCompleted", ex);
			}
		}
		#endregion

		#region Quick search

		private void quickSearchButton_Click(object sender, EventArgs e)
		{
			DoQuickSearch(quickSearchTextBox.TextNormalized);
		}

		private void quickSearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking Enter as handled stops the text box from processing the key itself.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				DoQuickSearch(quickSearchTextBox.TextNormalized);
			}
		}

		/// <summary>
		/// A query of the form "&lt;digits&gt;:&lt;digits&gt;", with no more digits than the store and
		/// message IDs can hold, is taken as a message reference, not as search text. For example,
		/// "12:345" opens the message inspector for store 12, message 345.
		/// </summary>
		private static readonly Regex RegexMessageIdentifier = new Regex(@"^(\d{1,9}):(\d{1,18})$");

		/// <summary>
		/// A null query is ignored. A message reference opens the inspector; any other query
		/// searches subject, body, addresses, attachments and attachment contents, recursing
		/// through folders. The criteria are stored and passed as override arguments to the search
		/// result page.
		/// </summary>
		private void DoQuickSearch(string query)
		{
			if (query != null)
			{
				if (RegexMessageIdentifier.IsMatch(query))
				{
					Match m = RegexMessageIdentifier.Match(query);
					// The regex limits the groups to 9 and 18 digits, so Parse cannot overflow:
					// 999,999,999 is below int.MaxValue 2,147,483,647, and 18 nines are below
					// long.MaxValue of about 9.22e18.
					int messageStore = int.Parse(m.Groups[1].Value);
					long messageID = long.Parse(m.Groups[2].Value);
					MessageInspectorDialog.ShowDialog(this, this, messageStore, messageID);
				}
				else
				{
					MessageSearchCriteria criteria = new MessageSearchCriteria();
					criteria.Query = query;
					criteria.QueryAttachmentContents = true;
					criteria.QueryAttachments = true;
					criteria.QueryFromToCcBcc = true;
					criteria.QueryMessageBody = true;
					criteria.QuerySubject = true;
					criteria.Folder = ClientSession.Current.UserInfo.IsAdmin ? ClientSession.Current.UserName : null; // Account wide for admins or this archive for users
					criteria.FolderRecurse = true;
					this.SearchResultFolderCriteria = criteria;
					this.OpenPage(PageId.SearchResult, new object[] { criteria });
				}
			}
		}

		#endregion

		private void headingMain_Click(object sender, EventArgs e)
		{
			OpenPage(PageId.StartPage);
		}

		#region Archive Folder Tree Context Menu

		/// <summary>
		/// Returns null for a null node or for a node whose Tag is not a MasterTreeNodeInfo;
		/// otherwise it returns the node's underlying object.
		/// </summary>
		private static object GetNodeUnderlyingObject(TreeNode node)
		{
			if (node == null)
			{
				return node;
			}
			MasterTreeNodeInfo nodeInfo = node.Tag as MasterTreeNodeInfo;
			if (nodeInfo == null)
			{
				return null;
			}
			return nodeInfo.UnderlyingObject;
		}

		#region Key Up/Down

		/// <summary>
		/// Keyboard versions of the context menu commands: F2 renames, F5 reloads, Delete deletes,
		/// and the Apps key opens the menu under the node. Search folders without a name are left
		/// alone. F2, F5 and Delete are marked handled even when no command applied.
		/// </summary>
		private void masterTreeView_KeyDown(object sender, KeyEventArgs e)
		{
			TreeNode node = masterTreeView.SelectedNode;
			object nodeObject = GetNodeUnderlyingObject(node);

			if (e.KeyCode == Keys.F2)
			{
				if (nodeObject is FolderTreeNode)
				{
					DoMoveFolder(node, true);
				}
				else if (nodeObject is SearchFolder)
				{
					if (((SearchFolder)nodeObject).Name != null)
					{
						DoSearchFolderRename(node);
					}
				}
				e.Handled = true;
				return;
			}
			else if (e.KeyCode == Keys.F5)
			{
				RefreshMasterTree();
				e.Handled = true;
				return;
			}
			else if (e.KeyCode == Keys.Delete)
			{
				if (nodeObject is FolderTreeNode)
				{
					DoDeleteFolder(node);
				}
				else if (nodeObject is SearchFolder)
				{
					if (((SearchFolder)nodeObject).Name != null)
					{
						DoSearchFolderDelete(node);
					}
				}
				e.Handled = true;
				return;
			}
			else if (e.KeyCode == Keys.Apps)
			{
				// simulate rightclick key
				if (node != null)
				{
					var menu = GetNodeContextMenu(node);
					if (menu != null)
					{
						// Opening from the keyboard leaves the selection where it was, so
						// _contextMenuViaMouse is false and closing the menu does not
						// resynchronize.
						_contextMenuForNode = node;
						_contextMenuViaMouse = false;
						Rectangle bounds = node.Bounds;
						Point location = masterTreeView.PointToScreen(new Point(bounds.Left, bounds.Bottom));
						menu.Show(location);
					}
				}
				e.Handled = true;
			}
		}
		#endregion

		#region Archive Folder Context Menu Opening/Closing

		private void miArchiveFolderRefresh_Click(object sender, EventArgs e)
		{
			this.RefreshMasterTree();
		}

		private void miArchiveFolderCreate_Click(object sender, EventArgs e)
		{
			if (_contextMenuForNode != null)
			{
				DoCreateFolder(_contextMenuForNode);
			}
		}

		private void miArchiveFolderDelete_Click(object sender, EventArgs e)
		{
			if (_contextMenuForNode != null)
			{
				DoDeleteFolder(_contextMenuForNode);
			}
		}

		/// <summary>
		/// Acts only on archive folder nodes. A cancelled or failed delete leaves the tree as it
		/// is; otherwise the tree is reloaded and the selection resynchronized, which shows the
		/// blank page if the open folder is gone.
		/// </summary>
		private void DoDeleteFolder(TreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (node.Tag is MasterTreeNodeInfo && ((MasterTreeNodeInfo)node.Tag).UnderlyingObject is FolderTreeNode)
			{
				FolderTreeNode folderNode = ((FolderTreeNode)((MasterTreeNodeInfo)node.Tag).UnderlyingObject);
				MessageOperations.FolderDeleteResult result = _messageOperations.DeleteFolders(new[] { folderNode.FullName });
				if (result == MessageOperations.FolderDeleteResult.Cancelled || result == MessageOperations.FolderDeleteResult.Failed)
				{
					return;
				}
				this.RefreshMasterTree();
				this.ResynchronizeMasterTreeSelectionOrClosePage();
			}
		}

		private void miArchiveFolderRename_Click(object sender, EventArgs e)
		{
			if (_contextMenuForNode != null)
			{
				DoMoveFolder(_contextMenuForNode, true);
			}
		}

		private void miArchiveFolderMoveTo_Click(object sender, EventArgs e)
		{
			if (_contextMenuForNode != null)
			{
				DoMoveFolder(_contextMenuForNode, false);
			}
		}

		/// <summary>
		/// Rename asks for a new last path part; move asks for a new parent folder. Nothing happens
		/// while toFolder stays null, which covers a cancelled dialog and an unchanged name. After
		/// a successful server move, the tree is reloaded and the selection resynchronized.
		/// </summary>
		private void DoMoveFolder(TreeNode node, bool rename)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (node.Tag is MasterTreeNodeInfo && ((MasterTreeNodeInfo)node.Tag).UnderlyingObject is FolderTreeNode)
			{
				string fromFolder = ((FolderTreeNode)((MasterTreeNodeInfo)node.Tag).UnderlyingObject).FullName;
				string toFolder = null;
				// Either rename or move to a different folder
				if (rename)
				{
					var fromParts = PathHelper.ToPath(fromFolder);
					// A path with a single part is an archive root, and only admins may rename
					// one.
					bool isArchiveRoot = (fromParts.Length == 1);
					if (isArchiveRoot && !ClientSession.Current.UserInfo.IsAdmin)
					{
						ConfirmationBox.Error(this, Common.SR.ExAccessDenied);
						return;
					}

					string fromLastPart = fromParts[fromParts.Length - 1];
					string toName = fromLastPart;
					// For an archive, the input box gets the capital-letters note and a check that
					// flags any upper-case character.
					if (isArchiveRoot)
					{
						// Renaming an archive
						toName = InputBox.Show(
							this,
							AdminTools.SR.ArchiveRenamePrompt,
							fromLastPart,
							SR.MainFolderRenameCapitalLettersNote,
							text => text.Any(c => char.IsUpper(c)),
							false)?.Trim();
					}
					else
					{
						// Renaming a folder
						toName = InputBox.Show(this, SR.MainFolderRenamePrompt, fromLastPart, null, null, false)?.Trim();
					}
					// Archive names are lower-cased; for example, " Sales " becomes "sales" after
					// the Trim above.
					if (isArchiveRoot && toName != null)
					{
						toName = toName.ToLowerInvariant();
					}
					if (toName != null && fromLastPart != toName)
					{
						fromParts[fromParts.Length - 1] = toName;
						toFolder = PathHelper.FromPath(fromParts);
						// An archive rename asks the server for warnings and goes ahead only if
						// there are none or the user agrees. A folder rename asks for confirmation
						// when the target already exists.
						if (isArchiveRoot)
						{
							var warnings = ClientSession.Current.Intf.ArchiveGetRenameWarnings(fromFolder, toFolder);
							if (warnings != RenameWarning.None && !ConfirmationBox.WarningYesNo(this, RenameWarningText.GenerateText(warnings, fromFolder, toFolder)))
							{
								return;
							}
						}
						else
						{
							if (ClientSession.Current.Intf.FolderExists(toFolder))
							{
								if (!ConfirmationBox.ConfirmYesNo(this, SR.FolderRenameFolderExists))
								{
									return;
								}
							}
						}
					}
				}
				else
				{
					string newParentFolder;
					if (ArchiveFolderBrowserDialog.ShowDialog(
						this,
						null,
						ArchiveFolderBrowserDialog.Options.AllowCreate,
						true,
						out newParentFolder,
						null))
					{
						// Example: moving "user1/Inbox/Old" into "user1/Archive" gives
						// "user1/Archive/" followed by EncodePart("Old").
						if (newParentFolder != null)
						{

							var pathParts = PathHelper.ToPath(fromFolder);
							string lastPart = pathParts[pathParts.Length - 1];
							toFolder = newParentFolder + "/" + PathHelper.EncodePart(lastPart);
						}
					}
				}
				if (toFolder != null)
				{
					// The server move runs under a progress dialog that supplies the terminal id;
					// the delegate returns null because it has no result to report.
					TerminalSimpleProgressDialog.Run(
						this,
						rename ? SR.MainFolderRenaming : SR.MainFolderMoving,
						false,
						(terminalID) =>
						{
							ClientSession.Current.Intf.FolderMove(terminalID, fromFolder, toFolder);
							return null;
						});

					this.RefreshMasterTree();
					this.ResynchronizeMasterTreeSelectionOrClosePage();
				}
			}
		}

		/// <summary>
		/// Creates a child of the node's folder under the typed name, encoded as one path part,
		/// then reloads the tree; a cancelled input box does nothing.
		/// </summary>
		private void DoCreateFolder(TreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (node.Tag is MasterTreeNodeInfo && ((MasterTreeNodeInfo)node.Tag).UnderlyingObject is FolderTreeNode)
			{
				FolderTreeNode folderNode = ((FolderTreeNode)((MasterTreeNodeInfo)node.Tag).UnderlyingObject);
				string folderName = InputBox.Show(this, SR.CreateFolderPrompt, false);
				if (folderName != null)
				{
					ClientSession.Current.Intf.FolderCreate(folderNode.FullName + "/" + PathHelper.EncodePart(folderName));
					node.Expand();
					this.RefreshMasterTree();
				}
			}
		}

		#endregion

		#region Context Menu Selection

		/// <summary>
		/// Archive folders get the folder menu and named search folders get the search folder menu.
		/// All other nodes, including unnamed search folders, get no menu, and callers then show
		/// nothing.
		/// </summary>
		private ContextMenuStrip GetNodeContextMenu(TreeNode node)
		{
			if (node == null)
			{
				throw new ArgumentNullException("node");
			}
			if (node.Tag is MasterTreeNodeInfo)
			{
				object underlyingObject = ((MasterTreeNodeInfo)node.Tag).UnderlyingObject;
				if (underlyingObject is FolderTreeNode)
				{
					return ctxArchiveFolder;
				}
				else if (underlyingObject is SearchFolder && ((SearchFolder)underlyingObject).Name != null)
				{
					return ctxSearchFolder;
				}
			}
			return null;
		}

		/// <summary>
		/// A right click selects the node before the menu opens, which moves the selection without
		/// opening its page; ctxArchiveFolder_Closed undoes this when no item is chosen.
		/// </summary>
		private void masterTreeView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = masterTreeView.GetNodeAt(e.Location);
				if (node != null)
				{
					ContextMenuStrip menu = GetNodeContextMenu(node);
					if (menu != null)
					{
						if (masterTreeView.SelectedNode != node)
						{
							masterTreeView.SelectedNode = node;
						}
						_contextMenuForNode = node;
						_contextMenuViaMouse = true;
						menu.Show(Cursor.Position);
					}
				}
			}
		}

		/// <summary>
		/// When the menu is dismissed without a choice, resynchronizing moves the selection back to
		/// the node of the open page.
		/// </summary>
		private void ctxArchiveFolder_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (_contextMenuViaMouse && e.CloseReason != ToolStripDropDownCloseReason.ItemClicked)
			{
				this.ResynchronizeMasterTreeSelectionOrClosePage();
			}
		}

		/// <summary>
		/// Dereferences node.Tag, so the node must not be null; returns null for any node that is
		/// not an archive folder.
		/// </summary>
		private static string GetFolderFromTreeNode(TreeNode node)
		{
			MasterTreeNodeInfo nodeInfo = node.Tag as MasterTreeNodeInfo;
			if (nodeInfo != null)
			{
				FolderTreeNode folderTreeNode = nodeInfo.UnderlyingObject as FolderTreeNode;
				if (folderTreeNode != null)
				{
					return folderTreeNode.FullName;
				}
			}
			return null;
		}

		/// <summary>
		/// Export needs both Export and ModifyExportProfiles, Delete needs the Delete right, and
		/// Move is disabled for archive roots. Rename stays enabled, because DoMoveFolder checks
		/// the admin rule for roots. The wizard submenu is filled the first time the menu opens
		/// with export enabled, and then kept.
		/// </summary>
		private void ctxArchiveFolder_Opening(object sender, CancelEventArgs e)
		{
			string folderName = GetFolderFromTreeNode(_contextMenuForNode);
			bool isArchiveRoot = (folderName != null ? PathHelper.ToPath(folderName).Length == 1 : false);

			var userRights = ClientSession.Current.UserEffectiveRights;
			// Example: a user with Export but without ModifyExportProfiles masks to Export alone,
			// which does not equal both flags, so export is disabled.
			miArchiveFolderExport.Enabled = (userRights & (UserRights.Export | UserRights.ModifyExportProfiles)) == (UserRights.Export | UserRights.ModifyExportProfiles);
			miArchiveFolderDelete.Enabled = (userRights & UserRights.Delete) == UserRights.Delete;
			miArchiveFolderRename.Enabled = true;
			miArchiveFolderMoveTo.Enabled = !isArchiveRoot;

			if (miArchiveFolderExport.Enabled && (miArchiveFolderExport.DropDownItems.Count == 0))
			{
				foreach (var wizard in EnumExportWizards())
				{
					var mi = new ToolStripMenuItem(wizard.GetDisplayName(), ImageCache.Load(wizard.GetImageKey(), 16), miArchiveFolderExport_DropDownItem_Click);
					mi.Tag = wizard;
					miArchiveFolderExport.DropDownItems.Add(mi);
				}
			}
		}

		/// <summary>
		/// Rights are checked again at click time. The chosen wizard builds a profile, which is
		/// limited to this folder, owned by the current user, given a temporary name, and run
		/// through RunTemporaryExportProfile; a null profile means the wizard was cancelled.
		/// </summary>
		private void miArchiveFolderExport_DropDownItem_Click(object sender, EventArgs e)
		{
			if (!ClientSession.Current.UserInfo.IsAdminOrHasRights(UserRights.Export | UserRights.ModifyExportProfiles))
			{
				throw new ServerAccessDeniedException();
			}
			TreeNode activeNode = _contextMenuForNode;
			if (activeNode != null && activeNode.Tag is MasterTreeNodeInfo && ((MasterTreeNodeInfo)activeNode.Tag).UnderlyingObject is FolderTreeNode)
			{
				FolderTreeNode folderNode = (FolderTreeNode)((MasterTreeNodeInfo)activeNode.Tag).UnderlyingObject;
				ToolStripMenuItem mi = sender as ToolStripMenuItem;
				if (mi != null)
				{
					ExportWizard wizard = mi.Tag as ExportWizard;
					if (wizard != null)
					{
						bool showEditor;
						var profile = wizard.Run(this, out showEditor) as ExportProfile;

						if (profile != null)
						{
							var overrideScope = new FolderExportScope(new ProfileContext(ClientSession.Current), folderNode.FullName);
							profile.Owner = ClientSession.Current.UserName;
							profile.OverrideScope = overrideScope;
							profile.SetTemporaryName();

							this.RunTemporaryExportProfile(profile);
						}
					}
				}
			}
		}

		#endregion

		#region Search Folder Context Menu Opening/Closing

		private void ctxSearchFolder_Opening(object sender, CancelEventArgs e)
		{
			var userRights = ClientSession.Current.UserEffectiveRights;
			miSearchFolderExport.Enabled = (userRights & (UserRights.Export | UserRights.ModifyExportProfiles)) == (UserRights.Export | UserRights.ModifyExportProfiles);
			miSearchFolderRename.Enabled = true;

			if (miSearchFolderExport.Enabled && (miSearchFolderExport.DropDownItems.Count == 0))
			{
				foreach (var wizard in EnumExportWizards())
				{
					var mi = new ToolStripMenuItem(wizard.GetDisplayName(), ImageCache.Load(wizard.GetImageKey(), 16), miSearchFolderExport_DropDownItem_Click);
					mi.Tag = wizard;
					miSearchFolderExport.DropDownItems.Add(mi);
				}
			}
		}

		/// <summary>
		/// Same flow as the folder export, but the scope is a search export, and the node's display
		/// text is used as the search folder name.
		/// </summary>
		private void miSearchFolderExport_DropDownItem_Click(object sender, EventArgs e)
		{
			if (!ClientSession.Current.UserInfo.IsAdminOrHasRights(UserRights.Export | UserRights.ModifyExportProfiles))
			{
				throw new ServerAccessDeniedException();
			}
			TreeNode activeNode = _contextMenuForNode;
			if (activeNode != null)
			{
				string folderName = activeNode.Text;
				ToolStripMenuItem mi = sender as ToolStripMenuItem;
				if (mi != null)
				{
					ExportWizard wizard = mi.Tag as ExportWizard;
					if (wizard != null)
					{
						bool showEditor;
						var profile = wizard.Run(this, out showEditor) as ExportProfile;

						if (profile != null)
						{
							var overrideScope = new SearchExportScope(new ProfileContext(ClientSession.Current), folderName);
							profile.Owner = ClientSession.Current.UserName;
							profile.OverrideScope = overrideScope;
							profile.SetTemporaryName();

							this.RunTemporaryExportProfile(profile);
						}
					}
				}
			}
		}
		#endregion

		#endregion

		#region IRalviRioClientHost members

		#region Dynamic wizards

		private bool _profileWizardCatalogInitialized;

		/// <summary>
		/// Because this is an iterator, the catalog is initialized on the first enumeration and not
		/// on the call. It yields the wizards of every export/backup group as one flat sequence.
		/// </summary>
		public IEnumerable<ExportWizard> EnumExportWizards()
		{
			if (!_profileWizardCatalogInitialized)
			{
				ProfileWizardCatalog.Initialize();
				_profileWizardCatalogInitialized = true;
			}

			foreach (var group in ProfileWizardCatalog.ExportBackupProfileWizardGroups)
			{
				foreach (var wizard in group.Wizards)
				{
					yield return wizard;
				}
			}
		}
		#endregion

		CacheStore IMainFormHost.InternetCache
		{
			get
			{
				return _internetCache;
			}
		}
		#endregion

		private void btnGoHelp_Click(object sender, EventArgs e)
		{
			GoHelp();
		}

		private void miSearchFolderNewSearchQuery_Click(object sender, EventArgs e)
		{
			DoSearchFolderNewSearchQuery(_contextMenuForNode);
		}

		/// <summary>
		/// For a named search folder, it opens the Search page with that search folder as the
		/// override argument, so the page starts from its saved query.
		/// </summary>
		private void DoSearchFolderNewSearchQuery(TreeNode node)
		{
			if (node != null && node.Tag is MasterTreeNodeInfo)
			{
				SearchFolder searchFolderInfo = ((MasterTreeNodeInfo)node.Tag).UnderlyingObject as SearchFolder;
				if (searchFolderInfo != null)
				{
					if (searchFolderInfo.Name != null)
					{
						string[] path = _masterTreeModel.GetWellKnownPagePath(PageId.Search);
						if (path != null)
						{
							OpenPage(path, new object[] { searchFolderInfo });
						}
					}
				}
			}
		}

		private void miSearchFolderRename_Click(object sender, EventArgs e)
		{
			DoSearchFolderRename(_contextMenuForNode);
		}

		/// <summary>
		/// The tree is reloaded only when the interactive rename reports a change.
		/// </summary>
		private void DoSearchFolderRename(TreeNode node)
		{
			if (node != null && node.Tag is MasterTreeNodeInfo)
			{
				SearchFolder searchFolderInfo = ((MasterTreeNodeInfo)node.Tag).UnderlyingObject as SearchFolder;
				if (searchFolderInfo != null)
				{
					if (searchFolderInfo.Name != null)
					{
						if (SearchFolderActions.InteractiveRename(this, searchFolderInfo))
						{
							RefreshMasterTree();
						}
					}
				}
			}
		}

		private void miSearchFolderDelete_Click(object sender, EventArgs e)
		{
			DoSearchFolderDelete(_contextMenuForNode);
		}

		/// <summary>
		/// The tree is reloaded only when the interactive delete reports that it deleted the search
		/// folder.
		/// </summary>
		private void DoSearchFolderDelete(TreeNode node)
		{
			if (node != null && node.Tag is MasterTreeNodeInfo)
			{
				SearchFolder searchFolderInfo = ((MasterTreeNodeInfo)node.Tag).UnderlyingObject as SearchFolder;
				if (searchFolderInfo != null)
				{
					if (searchFolderInfo.Name != null)
					{
						if (SearchFolderActions.InteractiveDelete(this, searchFolderInfo))
						{
							RefreshMasterTree();
						}
					}
				}
			}
		}

		#region Optional command console

		/// <summary>
		/// Restores and activates the window even for an empty command. The first element is the
		/// verb and the rest become parameters: ["archive", a, b] gives verb "archive" with
		/// parameters [a, b]. Only UserErrorException is shown in a message box; other exceptions
		/// propagate to the caller.
		/// </summary>
		public void ExecuteHomeCommand(string[] command)
		{
			if (command == null)
			{
				throw new ArgumentNullException(nameof(command));
			}
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			this.Activate();
			if (command.Length > 0)
			{
				string verb = command[0];
				string[] commandParameters;
				if (command.Length >= 2)
				{
					commandParameters = new string[command.Length - 1];
					Array.Copy(command, 1, commandParameters, 0, command.Length - 1);
				}
				else
				{
					commandParameters = new string[] { };
				}
				try
				{
					this.InternalExecuteHomeCommand(verb, new ArgumentParser2(commandParameters));
				}
				catch (UserErrorException ex)
				{
					ConfirmationBox.Exception(this, ex);
				}
			}
		}

		/// <summary>
		/// "archive" runs the profiles listed in the comma-separated "id" argument. For example,
		/// "3,7" runs profiles 3 and 7. Blank or non-numeric entries and IDs that are not in the
		/// user's list are skipped. A repeated ID runs its profile once. Limits are checked
		/// for every ID before any profile starts, so exceeding one aborts the whole command.
		/// </summary>
		private void InternalExecuteHomeCommand(String command, ArgumentParser2 args)
		{
			if (command == "archive")
			{
				var profileList = ClientSession.Current.Intf.ProfileList(ClientSession.Current.UserName, 'I');
				Dictionary<long, ProfileInfo> profiles = new Dictionary<long, ProfileInfo>();
				string[] profileIds = args.RequireArgument("id").Split(',');
				foreach (string profileIdString in profileIds)
				{
					// Each entry is normalized first, and an entry that normalizes to null is
					// skipped.
					string profileId = PathNormalizer.Normalize(profileIdString);
					if (profileId != null)
					{
						long profileIdN;
						if (long.TryParse(profileId, out profileIdN))
						{
							ProfileInfo clientProfile = profileList.FindByProfileID(profileIdN, false);
							if (clientProfile != null)
							{
								var connector = ConnectorFactory.GetConnector(clientProfile.Connector, false);
								if (connector != null)
								{
									// The count covers the connector's profiles in the user's
									// whole profile list. For example, with a limit of 2 and three
									// profiles of that connector in the list, the command throws.
									if (connector.ProfileCount(profileList) > connector.HomeImportProfileLimitation)
									{
										throw new UserErrorException(SR.HomeMaxProfilesExceeded(connector.HomeImportProfileLimitation, connector.GetDisplayName()));
									}
								}

								profiles[profileIdN] = clientProfile;
							}
						}
					}
				}
				foreach (ProfileInfo profileData in profiles.Values)
				{
					// Get profile editor
					var profileEditor = ArchiveProfile.FromProfileInfo(new ProfileContext(ClientSession.Current), profileData);
					// Execute assert pass before execution
					profileEditor.CheckExecutionTypeConsistency();

					// A manual server-side profile is started on the server and its worker is
					// registered with the task manager, while other profiles run as local workers.
					// An automatic server-side profile throws, which stops the loop after the
					// profiles before it have already started.
					if (profileEditor.RunOnServerSide)
					{
						if (profileEditor.ServerSideExecution.Automatic)
						{
							// Deny server-side execution for automatic profiles
							throw new UserErrorException(AdminTools.SR.ProfMgrCantRunAutomaticProfile);
						}
						else
						{
							var serverWorkerId = ClientSession.Current.Intf.ServerWorkerRunProfile(
								profileEditor.ProfileID.Value,
								true,
								ConnectionLog.Enabled);

							RegisterRunningServerWorker(serverWorkerId, profileEditor.ProfileID.Value);
						}
					}
					else
					{
						RunWorker(profileEditor.CreateWorker(), profileEditor.ProfileID.Value);
					}
				}
			}
		}
		#endregion

		#region Drag and Drop of messages between the message list in PageFolderView and tree nodes

		/// <summary>
		/// A drop is accepted only when the data is the selection identifier of the PageFolderView
		/// currently shown. Hovering selects the node under the cursor and remembers the original
		/// selection only once per drag. Move is allowed only onto an archive folder with a Level
		/// above 1; everything else gets None.
		/// </summary>
		private void masterTreeView_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("RalviRioDataObject"))
			{
				PageFolderView pageFolderView = _activePage as PageFolderView;
				if (pageFolderView != null && (e.Data.GetData("RalviRioDataObject") as string) == pageFolderView.CurrentSelectionIdentifier)
				{
					TreeNode node = masterTreeView.GetNodeAt(masterTreeView.PointToClient(new Point(e.X, e.Y)));
					if (node != null)
					{
						if (_oldSelectionBeforeDragOp == null)
						{
							_oldSelectionBeforeDragOp = masterTreeView.SelectedNode;
						}
						masterTreeView.SelectedNode = node;

						object targetData = GetNodeUnderlyingObject(node);
						if (targetData is FolderTreeNode)
						{
							FolderTreeNode targetFolder = (FolderTreeNode)targetData;
							if (targetFolder.Level > 1)
							{
								e.Effect = DragDropEffects.Move;
								return;
							}
						}
					}
				}
			}
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// The target is the selected node, which DragOver set to the node under the cursor. The
		/// messages are moved by the folder view, and the selection from before the drag is
		/// restored afterwards.
		/// </summary>
		private void masterTreeView_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("RalviRioDataObject"))
			{
				PageFolderView pageFolderView = _activePage as PageFolderView;
				if (pageFolderView != null && (e.Data.GetData("RalviRioDataObject") as string) == pageFolderView.CurrentSelectionIdentifier)
				{
					TreeNode node = masterTreeView.SelectedNode;
					if (node != null)
					{
						object targetData = GetNodeUnderlyingObject(node);
						if (targetData is FolderTreeNode)
						{
							FolderTreeNode targetFolder = (FolderTreeNode)targetData;
							if (targetFolder.Level > 1)
							{
								pageFolderView.MoveCurrentSelectionTo(targetFolder.FullName);
							}
						}
					}
				}
			}
			InternalEndDragDropOperation();
		}

		private void masterTreeView_DragLeave(object sender, EventArgs e)
		{
			InternalEndDragDropOperation();
		}

		/// <summary>
		/// Non-null only while a drag is hovering over the tree; InternalEndDragDropOperation
		/// restores it and clears it.
		/// </summary>
		private TreeNode _oldSelectionBeforeDragOp;

		private void InternalEndDragDropOperation()
		{
			if (_oldSelectionBeforeDragOp != null)
			{
				masterTreeView.SelectedNode = _oldSelectionBeforeDragOp;
				_oldSelectionBeforeDragOp = null;
			}
		}

		#endregion

		private void btnDebugMenu_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void miDebugAttachDebugger_Click(object sender, EventArgs e)
		{
		}

		private void miArchiveFolderSearch_Click(object sender, EventArgs e)
		{
			DoArchiveFolderSearch();
		}

		/// <summary>
		/// Opens the Search page with the folder field preset to the context menu node's folder;
		/// for a non-folder node, that value is null.
		/// </summary>
		private void DoArchiveFolderSearch()
		{
			if (_contextMenuForNode != null)
			{
				string folderName = GetFolderFromTreeNode(_contextMenuForNode);
				OpenPage(PageId.Search, new object[]
				{
					new KeyValuePair<MessageSearchCriteria.Field, string>(MessageSearchCriteria.Field.Folder, folderName)
				});
			}
		}

		#region Designer

		private IContainer components;
		private SplitContainer splitContainer;
		private Panel moduleContainer;
		private ResourceLocalizer localizer;
		private Timer keepAliveTimer;
		private BlackHeading headingMain;
		private BlackHeading headingArchive;
		private Panel mailExplorerContainer;
		private MSToolBarButton btnGoHelp;
		private Panel collapsedMailExplorer;
		private MSLabel label1;
		private Panel separatorArchive;
		private Panel separatorMain;
		private Panel pnlStatus;
		private MSTreeView masterTreeView;
		private Panel quickSearchPanel;
		private MSButton quickSearchButton;
		private MSTextBox quickSearchTextBox;
		private ContextMenuStrip ctxArchiveFolder;
		private ToolStripMenuItem miArchiveFolderRefresh;
		private ToolStripSeparator miArchiveFolderSep1;
		private ToolStripMenuItem miArchiveFolderExport;
		private ToolStripSeparator miArchiveFolderSep2;
		private ToolStripMenuItem miArchiveFolderDelete;
		private ContextMenuStrip ctxSearchFolder;
		private ToolStripMenuItem miSearchFolderRename;
		private ToolStripMenuItem miSearchFolderDelete;
		private ToolStripMenuItem miSearchFolderExport;
		private ToolStripMenuItem miSearchFolderNewSearchQuery;
		private ToolStripMenuItem miArchiveFolderCreate;
		private ToolStripMenuItem miArchiveFolderRename;
		private ToolStripMenuItem miArchiveFolderMoveTo;
		private MSToolBarButton btnDebugMenu;
		private ContextMenuStrip ctxDebugMenu;
		private ToolStripMenuItem miDebugLaunchDebugger;
		private ToolStripMenuItem miArchiveFolderSearch;

		/// <summary>
		/// components owns the localizer, the keep-alive timer and the context menus, so disposing
		/// it releases them together with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup that the constructor must run first. It builds the controls, wires every
		/// event handler used above, and enables the keep-alive timer with an interval of 120000
		/// milliseconds, which is two minutes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.splitContainer = new SplitContainer();
			this.mailExplorerContainer = new Panel();
			this.masterTreeView = new MSTreeView();
			this.quickSearchPanel = new Panel();
			this.quickSearchButton = new MSButton();
			this.quickSearchTextBox = new MSTextBox();
			this.separatorArchive = new Panel();
			this.headingArchive = new BlackHeading();
			this.moduleContainer = new Panel();
			this.separatorMain = new Panel();
			this.headingMain = new BlackHeading();
			this.btnDebugMenu = new MSToolBarButton();
			this.btnGoHelp = new MSToolBarButton();
			this.localizer = new ResourceLocalizer(this.components);
			this.keepAliveTimer = new Timer(this.components);
			this.collapsedMailExplorer = new Panel();
			this.label1 = new MSLabel();
			this.pnlStatus = new Panel();
			this.ctxArchiveFolder = new ContextMenuStrip(this.components);
			this.miArchiveFolderRefresh = new ToolStripMenuItem();
			this.miArchiveFolderSearch = new ToolStripMenuItem();
			this.miArchiveFolderSep1 = new ToolStripSeparator();
			this.miArchiveFolderExport = new ToolStripMenuItem();
			this.miArchiveFolderSep2 = new ToolStripSeparator();
			this.miArchiveFolderCreate = new ToolStripMenuItem();
			this.miArchiveFolderRename = new ToolStripMenuItem();
			this.miArchiveFolderMoveTo = new ToolStripMenuItem();
			this.miArchiveFolderDelete = new ToolStripMenuItem();
			this.ctxSearchFolder = new ContextMenuStrip(this.components);
			this.miSearchFolderNewSearchQuery = new ToolStripMenuItem();
			this.miSearchFolderRename = new ToolStripMenuItem();
			this.miSearchFolderDelete = new ToolStripMenuItem();
			this.miSearchFolderExport = new ToolStripMenuItem();
			this.ctxDebugMenu = new ContextMenuStrip(this.components);
			this.miDebugLaunchDebugger = new ToolStripMenuItem();
			DesignComponent designComponent = new DesignComponent(this.components);
			((ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.mailExplorerContainer.SuspendLayout();
			this.quickSearchPanel.SuspendLayout();
			this.headingMain.SuspendLayout();
			((ISupportInitialize)(this.localizer)).BeginInit();
			this.collapsedMailExplorer.SuspendLayout();
			this.ctxArchiveFolder.SuspendLayout();
			this.ctxSearchFolder.SuspendLayout();
			this.ctxDebugMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// designComponent
			// 
			this.localizer.SetPropertyName(designComponent, "");
			this.localizer.SetResourceName(designComponent, "");
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = DockStyle.Fill;
			this.splitContainer.FixedPanel = FixedPanel.Panel1;
			this.splitContainer.Location = new Point(33, 6);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.mailExplorerContainer);
			this.splitContainer.Panel1.Controls.Add(this.separatorArchive);
			this.splitContainer.Panel1.Controls.Add(this.headingArchive);
			this.localizer.SetPropertyName(this.splitContainer.Panel1, "");
			this.localizer.SetResourceName(this.splitContainer.Panel1, "");
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.moduleContainer);
			this.splitContainer.Panel2.Controls.Add(this.separatorMain);
			this.splitContainer.Panel2.Controls.Add(this.headingMain);
			this.localizer.SetPropertyName(this.splitContainer.Panel2, "");
			this.localizer.SetResourceName(this.splitContainer.Panel2, "");
			this.localizer.SetPropertyName(this.splitContainer, "");
			this.localizer.SetResourceName(this.splitContainer, "");
			this.splitContainer.Size = new Size(1145, 831);
			this.splitContainer.SplitterDistance = 250;
			this.splitContainer.SplitterWidth = 6;
			this.splitContainer.TabIndex = 0;
			this.splitContainer.TabStop = false;
			// 
			// mailExplorerContainer
			// 
			this.mailExplorerContainer.BackColor = Color.White;
			this.mailExplorerContainer.Controls.Add(this.masterTreeView);
			this.mailExplorerContainer.Controls.Add(this.quickSearchPanel);
			this.mailExplorerContainer.Dock = DockStyle.Fill;
			this.mailExplorerContainer.Location = new Point(0, 33);
			this.mailExplorerContainer.Name = "mailExplorerContainer";
			this.localizer.SetPropertyName(this.mailExplorerContainer, "");
			this.localizer.SetResourceName(this.mailExplorerContainer, "");
			this.mailExplorerContainer.Size = new Size(250, 798);
			this.mailExplorerContainer.TabIndex = 1;
			// 
			// masterTreeView
			// 
			this.masterTreeView.AllowDrop = true;
			this.masterTreeView.BackColor = SystemColors.Control;
			this.masterTreeView.BorderStyle = BorderStyle.None;
			this.masterTreeView.Dock = DockStyle.Fill;
			this.masterTreeView.FullRowSelect = true;
			this.masterTreeView.HideSelection = false;
			this.masterTreeView.HotTracking = true;
			this.masterTreeView.ItemHeight = 26;
			this.masterTreeView.Location = new Point(0, 27);
			this.masterTreeView.Name = "masterTreeView";
			this.localizer.SetPropertyName(this.masterTreeView, "");
			this.localizer.SetResourceName(this.masterTreeView, "");
			this.masterTreeView.ShowLines = false;
			this.masterTreeView.Size = new Size(250, 771);
			this.masterTreeView.TabIndex = 1;
			this.masterTreeView.NodeActivate += new EventHandler<MSTreeView.TreeNodeActivateEventArgs>(this.masterTreeView_NodeActivate);
			this.masterTreeView.DragDrop += new DragEventHandler(this.masterTreeView_DragDrop);
			this.masterTreeView.DragOver += new DragEventHandler(this.masterTreeView_DragOver);
			this.masterTreeView.DragLeave += new EventHandler(this.masterTreeView_DragLeave);
			this.masterTreeView.KeyDown += new KeyEventHandler(this.masterTreeView_KeyDown);
			this.masterTreeView.MouseDown += new MouseEventHandler(this.masterTreeView_MouseDown);
			// 
			// quickSearchPanel
			// 
			this.quickSearchPanel.BackColor = SystemColors.Control;
			this.quickSearchPanel.Controls.Add(this.quickSearchButton);
			this.quickSearchPanel.Controls.Add(this.quickSearchTextBox);
			this.quickSearchPanel.Dock = DockStyle.Top;
			this.quickSearchPanel.Location = new Point(0, 0);
			this.quickSearchPanel.Name = "quickSearchPanel";
			this.localizer.SetPropertyName(this.quickSearchPanel, "");
			this.localizer.SetResourceName(this.quickSearchPanel, "");
			this.quickSearchPanel.Size = new Size(250, 27);
			this.quickSearchPanel.TabIndex = 0;
			// 
			// quickSearchButton
			// 
			this.quickSearchButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.quickSearchButton.BackColor = SystemColors.Control;
			this.quickSearchButton.Location = new Point(195, 0);
			this.quickSearchButton.Name = "quickSearchButton";
			this.localizer.SetPropertyName(this.quickSearchButton, "");
			this.localizer.SetResourceName(this.quickSearchButton, "Search");
			this.quickSearchButton.Size = new Size(55, 21);
			this.quickSearchButton.TabIndex = 1;
			this.quickSearchButton.UseVisualStyleBackColor = true;
			this.quickSearchButton.Click += new EventHandler(this.quickSearchButton_Click);
			// 
			// quickSearchTextBox
			// 
			this.quickSearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.quickSearchTextBox.CueBannerShowWhenFocused = true;
			this.quickSearchTextBox.Location = new Point(0, 0);
			this.quickSearchTextBox.Name = "quickSearchTextBox";
			this.localizer.SetPropertyName(this.quickSearchTextBox, "");
			this.localizer.SetResourceName(this.quickSearchTextBox, "");
			this.quickSearchTextBox.Size = new Size(189, 21);
			this.quickSearchTextBox.TabIndex = 0;
			this.quickSearchTextBox.KeyPress += new KeyPressEventHandler(this.quickSearchTextBox_KeyPress);
			// 
			// separatorArchive
			// 
			this.separatorArchive.Dock = DockStyle.Top;
			this.separatorArchive.Location = new Point(0, 27);
			this.separatorArchive.Name = "separatorArchive";
			this.localizer.SetPropertyName(this.separatorArchive, "");
			this.localizer.SetResourceName(this.separatorArchive, "");
			this.separatorArchive.Size = new Size(250, 6);
			this.separatorArchive.TabIndex = 4;
			// 
			// headingArchive
			// 
			this.headingArchive.Dock = DockStyle.Top;
			this.headingArchive.Location = new Point(0, 0);
			this.headingArchive.Name = "headingArchive";
			this.localizer.SetPropertyName(this.headingArchive, "");
			this.localizer.SetResourceName(this.headingArchive, "HeadingArchive");
			this.headingArchive.Size = new Size(250, 27);
			this.headingArchive.TabIndex = 0;
			this.headingArchive.DoubleClick += new EventHandler(this.headingArchive_DoubleClick);
			// 
			// moduleContainer
			// 
			this.moduleContainer.BackColor = SystemColors.Control;
			this.moduleContainer.BorderStyle = BorderStyle.FixedSingle;
			this.moduleContainer.Dock = DockStyle.Fill;
			this.moduleContainer.Location = new Point(0, 33);
			this.moduleContainer.Name = "moduleContainer";
			this.localizer.SetPropertyName(this.moduleContainer, "");
			this.localizer.SetResourceName(this.moduleContainer, "");
			this.moduleContainer.Size = new Size(889, 798);
			this.moduleContainer.TabIndex = 0;
			// 
			// separatorMain
			// 
			this.separatorMain.Dock = DockStyle.Top;
			this.separatorMain.Location = new Point(0, 27);
			this.separatorMain.Name = "separatorMain";
			this.localizer.SetPropertyName(this.separatorMain, "");
			this.localizer.SetResourceName(this.separatorMain, "");
			this.separatorMain.Size = new Size(889, 6);
			this.separatorMain.TabIndex = 4;
			// 
			// headingMain
			// 
			this.headingMain.Controls.Add(this.btnDebugMenu);
			this.headingMain.Controls.Add(this.btnGoHelp);
			this.headingMain.Dock = DockStyle.Top;
			this.headingMain.Location = new Point(0, 0);
			this.headingMain.Name = "headingMain";
			this.localizer.SetPropertyName(this.headingMain, "");
			this.localizer.SetResourceName(this.headingMain, "");
			this.headingMain.Size = new Size(889, 27);
			this.headingMain.TabIndex = 0;
			this.headingMain.Text = "[AppName]";
			this.headingMain.Click += new EventHandler(this.headingMain_Click);
			// 
			// btnDebugMenu
			// 
			this.btnDebugMenu.BackColor = Color.Transparent;
			this.btnDebugMenu.Dock = DockStyle.Right;
			this.btnDebugMenu.Image = RalviRio.Resources.Icons.DebugMenu16;
			this.btnDebugMenu.Location = new Point(833, 0);
			this.btnDebugMenu.Name = "btnDebugMenu";
			this.localizer.SetPropertyName(this.btnDebugMenu, "");
			this.localizer.SetResourceName(this.btnDebugMenu, "");
			this.btnDebugMenu.Size = new Size(28, 27);
			this.btnDebugMenu.TabIndex = 9;
			this.btnDebugMenu.TabStop = false;
			this.btnDebugMenu.Text = "msToolBarButton1";
			this.btnDebugMenu.UseVisualStyleBackColor = false;
			this.btnDebugMenu.MouseDown += new MouseEventHandler(this.btnDebugMenu_MouseDown);
			// 
			// btnGoHelp
			// 
			this.btnGoHelp.BackColor = Color.Transparent;
			this.btnGoHelp.Dock = DockStyle.Right;
			this.btnGoHelp.Image = RalviRio.Resources.Icons.Help16;
			this.btnGoHelp.Location = new Point(861, 0);
			this.btnGoHelp.Name = "btnGoHelp";
			this.localizer.SetPropertyName(this.btnGoHelp, "");
			this.localizer.SetResourceName(this.btnGoHelp, "");
			this.btnGoHelp.Size = new Size(28, 27);
			this.btnGoHelp.TabIndex = 8;
			this.btnGoHelp.TabStop = false;
			this.btnGoHelp.Text = "msToolBarButton1";
			this.btnGoHelp.UseVisualStyleBackColor = false;
			this.btnGoHelp.Click += new EventHandler(this.btnGoHelp_Click);
			// 
			// localizer
			// 
			this.localizer.ResourcePrefix = "MainForm_";
			this.localizer.ResourceSource = "RalviRio.Client.UI";
			// 
			// keepAliveTimer
			// 
			this.keepAliveTimer.Enabled = true;
			this.keepAliveTimer.Interval = 120000;
			this.localizer.SetPropertyName(this.keepAliveTimer, "");
			this.localizer.SetResourceName(this.keepAliveTimer, "");
			this.keepAliveTimer.Tick += new EventHandler(this.keepAliveTimer_Tick);
			// 
			// collapsedMailExplorer
			// 
			this.collapsedMailExplorer.BackColor = Color.FromArgb(54, 57, 61);
			this.collapsedMailExplorer.Controls.Add(this.label1);
			this.collapsedMailExplorer.Dock = DockStyle.Left;
			this.collapsedMailExplorer.Location = new Point(6, 6);
			this.collapsedMailExplorer.Name = "collapsedMailExplorer";
			this.localizer.SetPropertyName(this.collapsedMailExplorer, "");
			this.localizer.SetResourceName(this.collapsedMailExplorer, "");
			this.collapsedMailExplorer.Size = new Size(27, 831);
			this.collapsedMailExplorer.TabIndex = 13;
			this.collapsedMailExplorer.Visible = false;
			this.collapsedMailExplorer.Click += new EventHandler(this.collapsedMailExplorer_Click);
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.None;
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Arial", 10f, FontStyle.Bold);
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(1, 407);
			this.label1.Name = "label1";
			this.localizer.SetPropertyName(this.label1, "");
			this.localizer.SetResourceName(this.label1, "");
			this.label1.Size = new Size(23, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = ">>";
			this.label1.Click += new EventHandler(this.collapsedMailExplorer_Click);
			// 
			// pnlStatus
			// 
			this.pnlStatus.BackColor = Color.Transparent;
			this.pnlStatus.Dock = DockStyle.Bottom;
			this.pnlStatus.Location = new Point(6, 837);
			this.pnlStatus.Name = "pnlStatus";
			this.localizer.SetPropertyName(this.pnlStatus, "");
			this.localizer.SetResourceName(this.pnlStatus, "");
			this.pnlStatus.Size = new Size(1172, 18);
			this.pnlStatus.TabIndex = 14;
			this.pnlStatus.Paint += new PaintEventHandler(this.pnlStatus_Paint);
			// 
			// ctxArchiveFolder
			// 
			this.ctxArchiveFolder.Items.AddRange(new ToolStripItem[] {
				this.miArchiveFolderRefresh,
				this.miArchiveFolderSearch,
				this.miArchiveFolderSep1,
				this.miArchiveFolderExport,
				this.miArchiveFolderSep2,
				this.miArchiveFolderCreate,
				this.miArchiveFolderRename,
				this.miArchiveFolderMoveTo,
				this.miArchiveFolderDelete});
			this.ctxArchiveFolder.Name = "treeViewContextMenu";
			this.localizer.SetPropertyName(this.ctxArchiveFolder, "");
			this.localizer.SetResourceName(this.ctxArchiveFolder, "");
			this.ctxArchiveFolder.Size = new Size(226, 170);
			this.ctxArchiveFolder.Closed += new ToolStripDropDownClosedEventHandler(this.ctxArchiveFolder_Closed);
			this.ctxArchiveFolder.Opening += new CancelEventHandler(this.ctxArchiveFolder_Opening);
			// 
			// miArchiveFolderRefresh
			// 
			this.miArchiveFolderRefresh.Name = "miArchiveFolderRefresh";
			this.localizer.SetPropertyName(this.miArchiveFolderRefresh, "");
			this.localizer.SetResourceName(this.miArchiveFolderRefresh, "ArchiveFolderRefresh");
			this.miArchiveFolderRefresh.ShortcutKeys = Keys.F5;
			this.miArchiveFolderRefresh.Size = new Size(225, 22);
			this.miArchiveFolderRefresh.Click += new EventHandler(this.miArchiveFolderRefresh_Click);
			// 
			// miArchiveFolderSearch
			// 
			this.miArchiveFolderSearch.Name = "miArchiveFolderSearch";
			this.localizer.SetPropertyName(this.miArchiveFolderSearch, "");
			this.localizer.SetResourceName(this.miArchiveFolderSearch, "ArchiveFolderSearch");
			this.miArchiveFolderSearch.Size = new Size(225, 22);
			this.miArchiveFolderSearch.Click += new EventHandler(this.miArchiveFolderSearch_Click);
			// 
			// miArchiveFolderSep1
			// 
			this.miArchiveFolderSep1.Name = "miArchiveFolderSep1";
			this.localizer.SetPropertyName(this.miArchiveFolderSep1, "");
			this.localizer.SetResourceName(this.miArchiveFolderSep1, "");
			this.miArchiveFolderSep1.Size = new Size(222, 6);
			// 
			// miArchiveFolderExport
			// 
			this.miArchiveFolderExport.Name = "miArchiveFolderExport";
			this.localizer.SetPropertyName(this.miArchiveFolderExport, "");
			this.localizer.SetResourceName(this.miArchiveFolderExport, "ArchiveFolderExport");
			this.miArchiveFolderExport.Size = new Size(225, 22);
			// 
			// miArchiveFolderSep2
			// 
			this.miArchiveFolderSep2.Name = "miArchiveFolderSep2";
			this.localizer.SetPropertyName(this.miArchiveFolderSep2, "");
			this.localizer.SetResourceName(this.miArchiveFolderSep2, "");
			this.miArchiveFolderSep2.Size = new Size(222, 6);
			// 
			// miArchiveFolderCreate
			// 
			this.miArchiveFolderCreate.Name = "miArchiveFolderCreate";
			this.localizer.SetPropertyName(this.miArchiveFolderCreate, "");
			this.localizer.SetResourceName(this.miArchiveFolderCreate, "ArchiveFolderCreate");
			this.miArchiveFolderCreate.Size = new Size(225, 22);
			this.miArchiveFolderCreate.Click += new EventHandler(this.miArchiveFolderCreate_Click);
			// 
			// miArchiveFolderRename
			// 
			this.miArchiveFolderRename.Name = "miArchiveFolderRename";
			this.localizer.SetPropertyName(this.miArchiveFolderRename, "");
			this.localizer.SetResourceName(this.miArchiveFolderRename, "ArchiveFolderRename");
			this.miArchiveFolderRename.ShortcutKeys = Keys.F2;
			this.miArchiveFolderRename.Size = new Size(225, 22);
			this.miArchiveFolderRename.Click += new EventHandler(this.miArchiveFolderRename_Click);
			// 
			// miArchiveFolderMoveTo
			// 
			this.miArchiveFolderMoveTo.Name = "miArchiveFolderMoveTo";
			this.localizer.SetPropertyName(this.miArchiveFolderMoveTo, "");
			this.localizer.SetResourceName(this.miArchiveFolderMoveTo, "ArchiveFolderMoveTo");
			this.miArchiveFolderMoveTo.Size = new Size(225, 22);
			this.miArchiveFolderMoveTo.Click += new EventHandler(this.miArchiveFolderMoveTo_Click);
			// 
			// miArchiveFolderDelete
			// 
			this.miArchiveFolderDelete.Image = RalviRio.Resources.Icons.Delete16;
			this.miArchiveFolderDelete.ImageTransparentColor = Color.Fuchsia;
			this.miArchiveFolderDelete.Name = "miArchiveFolderDelete";
			this.localizer.SetPropertyName(this.miArchiveFolderDelete, "");
			this.localizer.SetResourceName(this.miArchiveFolderDelete, "ArchiveFolderDelete");
			this.miArchiveFolderDelete.ShortcutKeys = Keys.Delete;
			this.miArchiveFolderDelete.Size = new Size(225, 22);
			this.miArchiveFolderDelete.Click += new EventHandler(this.miArchiveFolderDelete_Click);
			// 
			// ctxSearchFolder
			// 
			this.ctxSearchFolder.Items.AddRange(new ToolStripItem[] {
				this.miSearchFolderNewSearchQuery,
				this.miSearchFolderRename,
				this.miSearchFolderDelete,
				this.miSearchFolderExport});
			this.ctxSearchFolder.Name = "ctxSearchFolder";
			this.localizer.SetPropertyName(this.ctxSearchFolder, "");
			this.localizer.SetResourceName(this.ctxSearchFolder, "");
			this.ctxSearchFolder.Size = new Size(250, 92);
			this.ctxSearchFolder.Opening += new CancelEventHandler(this.ctxSearchFolder_Opening);
			// 
			// miSearchFolderNewSearchQuery
			// 
			this.miSearchFolderNewSearchQuery.Name = "miSearchFolderNewSearchQuery";
			this.localizer.SetPropertyName(this.miSearchFolderNewSearchQuery, "");
			this.localizer.SetResourceName(this.miSearchFolderNewSearchQuery, "SearchFolderNewSearchQuery");
			this.miSearchFolderNewSearchQuery.Size = new Size(249, 22);
			this.miSearchFolderNewSearchQuery.Click += new EventHandler(this.miSearchFolderNewSearchQuery_Click);
			// 
			// miSearchFolderRename
			// 
			this.miSearchFolderRename.Name = "miSearchFolderRename";
			this.localizer.SetPropertyName(this.miSearchFolderRename, "");
			this.localizer.SetResourceName(this.miSearchFolderRename, "SearchFolderRename");
			this.miSearchFolderRename.ShortcutKeys = Keys.F2;
			this.miSearchFolderRename.Size = new Size(249, 22);
			this.miSearchFolderRename.Click += new EventHandler(this.miSearchFolderRename_Click);
			// 
			// miSearchFolderDelete
			// 
			this.miSearchFolderDelete.Name = "miSearchFolderDelete";
			this.localizer.SetPropertyName(this.miSearchFolderDelete, "");
			this.localizer.SetResourceName(this.miSearchFolderDelete, "SearchFolderDelete");
			this.miSearchFolderDelete.ShortcutKeys = Keys.Delete;
			this.miSearchFolderDelete.Size = new Size(249, 22);
			this.miSearchFolderDelete.Click += new EventHandler(this.miSearchFolderDelete_Click);
			// 
			// miSearchFolderExport
			// 
			this.miSearchFolderExport.Name = "miSearchFolderExport";
			this.localizer.SetPropertyName(this.miSearchFolderExport, "");
			this.localizer.SetResourceName(this.miSearchFolderExport, "SearchFolderExport");
			this.miSearchFolderExport.Size = new Size(249, 22);
			this.miSearchFolderExport.Click += new EventHandler(this.miSearchFolderExport_DropDownItem_Click);
			// 
			// ctxDebugMenu
			// 
			this.ctxDebugMenu.Items.AddRange(new ToolStripItem[] {
				this.miDebugLaunchDebugger});
			this.ctxDebugMenu.Name = "ctxDebug";
			this.localizer.SetPropertyName(this.ctxDebugMenu, "");
			this.localizer.SetResourceName(this.ctxDebugMenu, "");
			this.ctxDebugMenu.Size = new Size(169, 26);
			// 
			// miDebugLaunchDebugger
			// 
			this.miDebugLaunchDebugger.Name = "miDebugLaunchDebugger";
			this.localizer.SetPropertyName(this.miDebugLaunchDebugger, "");
			this.localizer.SetResourceName(this.miDebugLaunchDebugger, "");
			this.miDebugLaunchDebugger.Size = new Size(168, 22);
			this.miDebugLaunchDebugger.Text = "Launch Debugger";
			this.miDebugLaunchDebugger.Click += new EventHandler(this.miDebugAttachDebugger_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new SizeF(96f, 96f);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.ClientSize = new Size(1184, 861);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.collapsedMailExplorer);
			this.Controls.Add(this.pnlStatus);
			this.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.KeyPreview = true;
			this.MinimumSize = new Size(600, 600);
			this.Name = "MainForm";
			this.Padding = new Padding(6);
			this.localizer.SetPropertyName(this, "");
			this.localizer.SetResourceName(this, "");
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "[Assembly Product]";
			this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
			this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
			this.Shown += new EventHandler(this.MainForm_Shown);
			this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.mailExplorerContainer.ResumeLayout(false);
			this.quickSearchPanel.ResumeLayout(false);
			this.quickSearchPanel.PerformLayout();
			this.headingMain.ResumeLayout(false);
			((ISupportInitialize)(this.localizer)).EndInit();
			this.collapsedMailExplorer.ResumeLayout(false);
			this.collapsedMailExplorer.PerformLayout();
			this.ctxArchiveFolder.ResumeLayout(false);
			this.ctxSearchFolder.ResumeLayout(false);
			this.ctxDebugMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
