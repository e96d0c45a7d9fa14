using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RalviRio.Controls;

namespace RalviRio.Client.AdminTools
{
    /// <summary>
    /// The archive's users with their e-mail addresses, which the administrator sets here. The
    /// other directory service settings need the server's calls for them.
    /// </summary>
    internal sealed class PageDirectoryServices : PageBase
    {
        private readonly SimpleDataGrid _users = new SimpleDataGrid { ColumnWidths = "200;300", Text = "User;E-mail address" };
        private readonly MSTextBox _address = new MSTextBox { Width = 300 };

        /// <summary>
        /// An e-mail address: one "@" with no blanks, and something on either side of it.
        /// </summary>
        internal static bool IsEmailAddress(string address)
        {
            return Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+$");
        }

        public PageDirectoryServices()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(4) };
            panel.Controls.Add(new MSLabel { Text = "E-mail address:", AutoSize = true, Margin = new Padding(3, 8, 3, 3) });
            panel.Controls.Add(_address);
            MSButton btnSet = new MSButton { Text = "Set" };
            btnSet.Click += delegate
            {
                if (_users.SelectedKey == null)
                    return;
                // An empty address takes the user's address away.
                string address = _address.Text.Trim();
                if (address.Length > 0 && !IsEmailAddress(address))
                {
                    ConfirmationBox.Error(this, SR.UsersToolMappingAddSMTPInvalid);
                    return;
                }
                ClientSession.Current.Intf.UserSetPrimarySmtpAddress((string)_users.SelectedKey, address);
                LoadUsers();
            };
            panel.Controls.Add(btnSet);
            this.Controls.Add(panel);
            AddContent(_users);
            _users.SelectedKeyChanged += delegate
            {
                _address.Text = _users.SelectedKey == null ? "" : _users.SelectedItems[0].SubItems[1].Text;
            };
        }

        /// <summary>
        /// PageHostDialog opens this page without a host.
        /// </summary>
        public override PageOptions Options
        {
            get { return PageOptions.HostOptional; }
        }

        public override void Initialize(object[] args)
        {
            HeadingText = MasterTree.SR.NodeDirectoryServices;
            LoadUsers();
        }

        private void LoadUsers()
        {
            object selected = _users.SelectedKey;
            var addresses = ClientSession.Current.UserPrimarySmtpMappingDictBySmtpAddress().ToLookup(m => m.Value, m => m.Key);
            _users.Rows.Clear();
            foreach (string user in ClientSession.Current.Intf.UserList())
                _users.Rows.Add(user, -1, -1, new[] { user, addresses[user].FirstOrDefault() ?? "" });
            _users.Populate();
            _users.SelectedKey = selected;
        }
    }
}
