/*
 * Shows a page control modally in a dialog that serves as the page's IMainFormHost. The static
 * ShowDialog creates the page from its type, makes the dialog its host, initializes it, docks it
 * above a close button and shows it; the dialog is disposed on return. Folder, worker, export and
 * cache calls go to the original host, while navigation, status text, search criteria and restart
 * are ignored or answer false or null. The page's CloseQuery can veto closing, and
 * InitializedAndShown runs once the dialog appears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalviRio.Controls;
using RalviRio.Common.Types;
using RalviRio.Core;

namespace RalviRio.Client
{
    sealed internal partial class PageHostDialog : MSForm, IMainFormHost
    {
        /// <summary>
        /// Target of the forwarded host calls; it can only be null when the page is IExtendedPage
        /// with HostOptional set.
        /// </summary>
        private IMainFormHost _originalPageHost;
        /// <summary>
        /// The hosted page, kept so the closing and shown handlers can reach it.
        /// </summary>
        private Control _control;

        public PageHostDialog()
        {
            InitializeComponent();
        }

        public static void ShowDialog(IWin32Window owner, IMainFormHost originalPageHost, Type pageType, string title, Size? size, params object[] args)
        {
            using (PageHostDialog dlg = new PageHostDialog())
            {
                if (size.HasValue)
                    dlg.Size = size.Value;

                dlg.Text = title;
                dlg._originalPageHost = originalPageHost;

                // pageType needs a public parameterless constructor and must derive from Control,
                // or creation or the cast throws.
                Control ctrl = (Control)Activator.CreateInstance(pageType);

                IHostedPage hostedPage = ctrl as IHostedPage;
                IExtendedPage extendedPage = ctrl as IExtendedPage;

                // Without a host, ArgumentNullException is thrown unless the page is IExtendedPage
                // with PageOptions.HostOptional set; this happens before anything is shown.
                if (originalPageHost == null)
                {
                    if (extendedPage == null || !CollectionHelper.IsSet<PageOptions>(extendedPage.Options, PageOptions.HostOptional))
                        throw new ArgumentNullException("originalPageHost");
                }

                // The page's Host is only set to the dialog when there is an original host to
                // forward to.
                if (hostedPage != null && originalPageHost != null)
                    hostedPage.Host = dlg;

                if (extendedPage != null)
                    extendedPage.Initialize(args);
                else
                {
                    // Pages without IExtendedPage take no arguments, so passing any is rejected
                    // rather than silently dropped. If the control has neither interface, hostedPage is
                    // null here.
                    if (args.Length != 0)
                        throw new InvalidOperationException("Control does not support IPage2, but args are specified.");

                    hostedPage.Initialize();
                }

                ctrl.Location = Point.Empty;
                ctrl.Size = dlg.ClientRectangle.Size;
                ctrl.Dock = DockStyle.Fill;
                dlg.Controls.Add(ctrl);
                dlg._control = ctrl;
                // The Close button (Esc too) below the page; Enter stays with the page's input.
                dlg.Padding = new Padding(0, 0, 0, 45);
                dlg.AddCloseButton();
                dlg.AcceptButton = null;
                // Centred on the owner's window: Mono centres a dialog on a control by the
                // control's place within its parent.
                Control ownerControl = owner as Control;
                dlg.ShowDialog(ownerControl != null ? ownerControl.FindForm() : owner);
            }
        }

        #region IMainFormHost メンバ

        void IMainFormHost.RefreshFolders()
        {
            _originalPageHost.RefreshFolders();
        }

        void IMainFormHost.SelectFolder(string folderPath)
        {
            _originalPageHost.SelectFolder(folderPath);
        }

        /// <summary>
        /// A restart request from inside the dialog does nothing.
        /// </summary>
        void IMainFormHost.Restart(string fileName, string arguments)
        {
        }

        void IMainFormHost.RunWorker(AsyncWorker worker, long? profileID)
        {
            _originalPageHost.RunWorker(worker, profileID);
        }

        void IMainFormHost.RunTemporaryExportProfile(ExportProfile profile)
        {
            _originalPageHost.RunTemporaryExportProfile(profile);
        }

        void IMainFormHost.RegisterRunningServerWorker(MSBinaryString serverWorkerID, long? profileID)
        {
            _originalPageHost.RegisterRunningServerWorker(serverWorkerID, profileID);
        }

        void IMainFormHost.PostProcessProfileStatusList(ProfileStatus[] profileStatusList)
        {
            _originalPageHost.PostProcessProfileStatusList(profileStatusList);
        }

        /// <summary>
        /// The dialog offers no navigation: OpenPage, ExpandAll and IsPageAvailable all answer
        /// false.
        /// </summary>
        bool IMainFormHost.OpenPage(PageId page)
        {
            return false;
        }

        bool IMainFormHost.OpenPage(PageId page, object[] overrideArgs)
        {
            return false;
        }

        bool IMainFormHost.ExpandAll(PageId page)
        {
            return false;
        }

        bool IMainFormHost.IsPageAvailable(PageId page)
        {
            return false;
        }

        void IMainFormHost.SetStatusBarText(string text)
        {
        }

        /// <summary>
        /// Reads return null and assigned values are discarded.
        /// </summary>
        MessageSearchCriteria IMainFormHost.SearchResultFolderCriteria
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        CacheStore IMainFormHost.InternetCache
        {
            get { return _originalPageHost.InternetCache; }
        }

        IEnumerable<ExportWizard> IMainFormHost.EnumExportWizards()
        {
            return _originalPageHost.EnumExportWizards();
        }
        #endregion

        /// <summary>
        /// If CloseQuery returns false the close is cancelled; pages without IExtendedPage always
        /// close.
        /// </summary>
        private void PageHostDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            IExtendedPage ipg = _control as IExtendedPage;

            if (ipg != null && !ipg.CloseQuery())
                e.Cancel = true;
        }

        /// <summary>
        /// Runs after the dialog appears, and so after the Initialize call in ShowDialog.
        /// </summary>
        private void PageHostDialog_Shown(object sender, EventArgs e)
        {
            IExtendedPage ipg = _control as IExtendedPage;

            if (ipg != null)
                ipg.InitializedAndShown();
        }
    }
}
