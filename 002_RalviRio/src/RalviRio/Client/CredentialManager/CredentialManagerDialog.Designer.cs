namespace RalviRio.Client.CredentialManager
{
    /// -------------------------------------------------------------------------------------------------
    /// <summary>
    /// Dialog for managing credentials.
    /// </summary>
    /// -------------------------------------------------------------------------------------------------
    internal sealed partial class CredentialManagerDialog
    {
        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Required designer variable.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private System.ComponentModel.IContainer components = null;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Localizer for the texts of this form.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private ResourceLocalizer localizer;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Delete button.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.MSButton btnDelete;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Create button.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.MSButton btnCreate;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Edit button.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.MSButton btnEdit;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Close button.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.MSButton btnClose;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Grid of credentials.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.SimpleDataGrid grid;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Apply button.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private RalviRio.Controls.MSButton btnApply;

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        /// -------------------------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.localizer = new ResourceLocalizer(this.components);
            this.btnDelete = new RalviRio.Controls.MSButton();
            this.btnCreate = new RalviRio.Controls.MSButton();
            this.btnEdit = new RalviRio.Controls.MSButton();
            this.btnClose = new RalviRio.Controls.MSButton();
            this.grid = new RalviRio.Controls.SimpleDataGrid();
            this.btnApply = new RalviRio.Controls.MSButton();
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // localizer
            // 
            this.localizer.ResourcePrefix = "CredMDialog_";
            this.localizer.ResourceSource = "RalviRio.Client.CredentialManager.UI";
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelete.Location = new System.Drawing.Point(205, 246);
            this.btnDelete.Name = "btnDelete";
            this.localizer.SetPropertyName(this.btnDelete, "");
            this.localizer.SetResourceName(this.btnDelete, "Delete");
            this.btnDelete.Size = new System.Drawing.Size(80, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreate.BackColor = System.Drawing.SystemColors.Control;
            this.btnCreate.Location = new System.Drawing.Point(12, 246);
            this.btnCreate.Name = "btnCreate";
            this.localizer.SetPropertyName(this.btnCreate, "");
            this.localizer.SetResourceName(this.btnCreate, "Create");
            this.btnCreate.Size = new System.Drawing.Size(80, 23);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.BackColor = System.Drawing.SystemColors.Control;
            this.btnEdit.Location = new System.Drawing.Point(98, 246);
            this.btnEdit.Name = "btnEdit";
            this.localizer.SetPropertyName(this.btnEdit, "");
            this.localizer.SetResourceName(this.btnEdit, "Edit");
            this.btnEdit.Size = new System.Drawing.Size(101, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Location = new System.Drawing.Point(444, 246);
            this.btnClose.Name = "btnClose";
            this.localizer.SetPropertyName(this.btnClose, "");
            this.localizer.SetResourceName(this.btnClose, "Close");
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.ColumnAutoSize = false;
            this.grid.ColumnsClickable = true;
            this.grid.ColumnTextAligns = "L;L";
            this.grid.ColumnWidths = "300;130";
            this.grid.Location = new System.Drawing.Point(13, 13);
            this.grid.Name = "grid";
            this.localizer.SetPropertyName(this.grid, "");
            this.localizer.SetResourceName(this.grid, "Grid");
            this.grid.Size = new System.Drawing.Size(520, 221);
            this.grid.SmallImageList = null;
            this.grid.StateImageList = null;
            this.grid.TabIndex = 0;
            this.grid.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.grid_ColumnClick);
            this.grid.ItemActivate += new System.EventHandler(this.grid_ItemActivate);
            this.grid.SelectedKeyChanged += new System.EventHandler(this.grid_ItemActivate);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.BackColor = System.Drawing.SystemColors.Control;
            this.btnApply.Location = new System.Drawing.Point(348, 246);
            this.btnApply.Name = "btnApply";
            this.localizer.SetPropertyName(this.btnApply, "");
            this.localizer.SetResourceName(this.btnApply, "Apply");
            this.btnApply.Size = new System.Drawing.Size(90, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btn_ApplyClick);
            // 
            // CredentialManagerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(546, 281);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnEdit);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 320);
            this.Name = "CredentialManagerDialog";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.localizer.SetPropertyName(this, "");
            this.localizer.SetResourceName(this, "DialogTitle");
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.CredentialManagerDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.localizer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
