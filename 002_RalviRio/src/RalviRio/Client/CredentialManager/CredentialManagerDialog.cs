namespace RalviRio.Client.CredentialManager
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using RalviRio.Common.Types;

	/// -------------------------------------------------------------------------------------------------
	/// <summary>
	/// Dialog for managing credentials.
	/// </summary>
	/// -------------------------------------------------------------------------------------------------
	internal sealed partial class CredentialManagerDialog : RalviRio.Controls.MSForm
	{
		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Index of the grid column the credential list is sorted by.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private int currentSortColumn;

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// True if the credential list is sorted in descending order.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private bool currentSortDesc;

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Show the credential manager dialog and let the user select a credential.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		/// <param name="owner"> Owning window, may be null.</param>
		/// <param name="credentialIdToPreselect"> Credential ID of the credential to preselect, or null to preselect none.</param>
		/// <param name="filteredCredentialType"> Credential type to filter the list by; CredentialType.None filters nothing.</param>
		/// <returns>The ID of the selected credential, or null if the dialog was cancelled.</returns>
		/// -------------------------------------------------------------------------------------------------
		public static long? ShowDialog(System.Windows.Forms.IWin32Window owner, long? credentialIdToPreselect, CredentialType filteredCredentialType = CredentialType.None)
		{
			using (var dialog = new CredentialManagerDialog())
			{
				dialog.FilteredCredentialType = filteredCredentialType;
				// Create opens the editor of the filter's type, so with no filter it has none to open.
				dialog.btnCreate.Enabled = filteredCredentialType != CredentialType.None;
				// The filter must be assigned before the list is loaded, because
				// GetFilteredCredentialList reads it.
				dialog.CredentialList = dialog.GetFilteredCredentialList();
				// The grid is not built until the dialog is first shown, and at that point this
				// preselected ID is applied. A null ID leaves the grid's default selection.
				dialog.SelectedCredentialId = credentialIdToPreselect;
				if (dialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
				{
					// Apply copies the grid selection into SelectedCredentialId. If nothing is
					// selected, the result is whatever ID was preselected or last edited, which
					// may be null even though the dialog returned OK.
					return dialog.SelectedCredentialId;
				}
				return null;				
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Constructor.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		public CredentialManagerDialog()
		{
			this.InitializeComponent();
			// Applies the localized texts after the controls exist. The resource prefix and source
			// are set in InitializeComponent.
			this.localizer.Execute(this.GetType().Assembly);
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Descriptor list of credentials to show in this dialog.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		public List<CredentialInfo> CredentialList
		{
			get;
			private set;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// ID of the credential selected in this dialog.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		public long? SelectedCredentialId
		{
			get;
			set;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Credential type to filter the credential list by; CredentialType.None filters nothing.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private RalviRio.Common.Types.CredentialType FilteredCredentialType
		{
			get;
			set;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Refresh the credential grid view.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private void RefreshGrid()
		{
			if (this.grid.SelectedKey != null)
			{
				// Captures the grid's current selection before the rows are cleared, so re-sorting
				// or reloading keeps the same credential selected. Without it the selection would
				// be lost when the rows are rebuilt.
				this.SelectedCredentialId = (long)this.grid.SelectedKey;
			}

			this.grid.Rows.Clear();

			IEnumerable<CredentialInfo> orderedCredentialList = null;

			switch (this.currentSortColumn)
			{
				case 0:
				// Any column index other than 1 sorts by description, so a column added to the
				// grid without a matching case here falls back to that order.
				default:
					orderedCredentialList = this.CredentialList.OrderBy(x => x.Description);
					break;
				case 1:
					orderedCredentialList = this.CredentialList.OrderBy(x => x.Type);
					break;
			}

			if (this.currentSortDesc == true)
			{
				// Descending order is produced by reversing the ascending sort. Entries with equal
				// keys therefore also come out in reverse of their stable ascending order.
				orderedCredentialList = orderedCredentialList.Reverse();
			}

			foreach (var credential in orderedCredentialList)
			{
				// The first argument is the row key that SelectedKey later returns, cast to long.
				// The cell texts must stay in the same order as the grid's two column widths,
				// "300;130".
				this.grid.Rows.Add(credential.CredentialId, -1, -1, new[]
				{
					credential.Description,
					this.CredentialTypeToDisplayString(credential.Type)
				});
			}

			this.grid.Populate();

			// Restores the remembered selection after repopulating. If the ID no longer exists in
			// the list, the outcome depends on how the grid handles an unknown key.
			if (this.SelectedCredentialId != null)
			{
				this.grid.SelectedKey = this.SelectedCredentialId.Value;
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Convert a credential type to a user-facing string.
		/// </summary>
		/// <param name="type">Type to convert.</param>
		/// <returns>A string representation of the specified credential type.</returns>
		/// -------------------------------------------------------------------------------------------------
		private string CredentialTypeToDisplayString(CredentialType type)
		{
			switch (type)
			{
				case CredentialType.Office365_Modern:
					return SR.CredentialTypeOffice365Modern;
				case CredentialType.SignedEnvelope:
					return SR.CredentialTypeSignedEnvelope;
				default:
					return SR.CredentialTypeUnknown;
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Edit credentials in a dialog for the specified credentials type.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private void EditCredential(long? credentialId)
		{
			CredentialInfo editedCredential = null;
			CredentialInfo credential = null;
			CredentialType credentialType = CredentialType.None;

			if (credentialId != null)
			{
				// First throws if the ID is not in the cached list. Callers pass only keys taken
				// from the grid, and the grid is built from this list.
				credential = this.CredentialList.First(x => x.CredentialId == credentialId.Value);
				credentialType = credential.Type;
			}
			else
			{
				// A new credential takes the dialog's filter type. Create is enabled only when a
				// filter is set (ShowDialog).
				credentialType = this.FilteredCredentialType;
			}

			// Types without a case here leave editedCredential null, so nothing is reloaded.
			switch (credentialType)
			{
				case CredentialType.Office365_Modern:
					editedCredential = Office365ModernCredentialsDialog.ShowDialog(this, credential);
					break;
				case CredentialType.SignedEnvelope:
					editedCredential = SignedEnvelopeCredentialsDialog.ShowDialog(this, credential);
					break;
			}

			if (editedCredential != null)
			{
				// Reloads the list and selects the saved credential, so a newly created one ends
				// up highlighted. This happens only if the sub-dialog returned a credential rather
				// than null.
				this.CredentialList = this.GetFilteredCredentialList();
				this.SelectedCredentialId = editedCredential.CredentialId;

				this.RefreshGrid();
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Get the filtered credential descriptor list to this dialog.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		private List<CredentialInfo> GetFilteredCredentialList()
		{
			CredentialSet credentialList = ClientSession.Current.Intf.CredentialsGet();

			if (this.FilteredCredentialType != CredentialType.None)
			{
				// This filters on the client side, applied to the full set returned by the
				// session. It captures FilteredCredentialType, which is only set before the dialog
				// is shown.
				return credentialList.Where(c => c.Type == this.FilteredCredentialType).ToList();
			}

			// With no filter, the returned set is handed back directly as the list, so
			// CredentialSet must be usable as a List<CredentialInfo>.
			return credentialList;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Dialog was shown.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void CredentialManagerDialog_Shown(object sender, EventArgs e)
		{
			this.RefreshGrid();
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// A grid column was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void grid_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the current sort column toggles the direction. Clicking a different column
			// switches to it and starts in ascending order.
			if (this.currentSortColumn == e.Column)
			{
				this.currentSortDesc = !this.currentSortDesc;
			}
			else
			{
				this.currentSortColumn = e.Column;
				this.currentSortDesc = false;
			}

			this.RefreshGrid();
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Create button was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void btnCreate_Click(object sender, System.EventArgs e)
		{
			this.EditCredential(null);
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Close button was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog, and ShowDialog then returns null for
			// Cancel.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Delete button was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (this.grid.SelectedKey != null)
			{
				var credentialId = (long)this.grid.SelectedKey;

				// FirstOrDefault means a key that is missing from the cached list simply does
				// nothing, rather than throwing.
				var deleteCredential = this.CredentialList.FirstOrDefault(x => x.CredentialId == credentialId);

				if (deleteCredential != null && ConfirmationBox.Confirm(this, SR.CredentialsDelete(deleteCredential.Description)))
				{
					// The list is fetched again from the session after deleting, rather than
					// removing the entry locally, so the cache matches the stored state.
					ClientSession.Current.Intf.CredentialDelete(credentialId);

					this.CredentialList = this.GetFilteredCredentialList();
					// Clears both the stored ID and the grid selection. Otherwise RefreshGrid
					// would copy the deleted key back from the grid and try to reselect a row that
					// no longer exists.
					this.SelectedCredentialId = null;
					this.grid.SelectedKey = null;

					this.RefreshGrid();
				}
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Edit button was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (this.grid.SelectedKey != null)
			{
				this.EditCredential((long)this.grid.SelectedKey);
			}
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Credential list index item was activated, enable/disable buttons accordingly.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void grid_ItemActivate(object sender, System.EventArgs e)
		{
			// This handler is also wired to SelectedKeyChanged, so the Edit and Delete buttons
			// follow every change in selection.
			this.btnDelete.Enabled = (this.grid.SelectedKey != null);
			this.btnEdit.Enabled = (this.grid.SelectedKey != null);
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Apply button was clicked.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event arguments.</param>
		/// -------------------------------------------------------------------------------------------------
		private void btn_ApplyClick(object sender, System.EventArgs e)
		{
			if (grid.SelectedKey != null)
			{
				SelectedCredentialId = (long)grid.SelectedKey;
			}
			
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// -------------------------------------------------------------------------------------------------
		/// <summary>
		/// Dispose of resources.
		/// </summary>
		/// -------------------------------------------------------------------------------------------------
		/// <param name="disposing"> True if managed objects shall be disposed.</param>
		/// -------------------------------------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
