namespace RalviRio.Client
{
    partial class PageHostDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PageHostDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(734, 612);
            this.MinimizeBox = false;
            this.Name = "PageHostDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PageHostDialog";
            this.Shown += new System.EventHandler(this.PageHostDialog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PageHostDialog_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
