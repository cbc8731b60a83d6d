namespace Automator.Dialogs
{
    partial class SelectViewsetAssetDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.listBoxAssets = new System.Windows.Forms.ListBox();
            this.panelPreview = new System.Windows.Forms.Panel();
            this.labelInformation = new System.Windows.Forms.Label();
            this.panelViewset = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(455, 409);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // listBoxAssets
            // 
            this.listBoxAssets.FormattingEnabled = true;
            this.listBoxAssets.Location = new System.Drawing.Point(12, 43);
            this.listBoxAssets.Name = "listBoxAssets";
            this.listBoxAssets.Size = new System.Drawing.Size(473, 355);
            this.listBoxAssets.TabIndex = 1;
            this.listBoxAssets.SelectedIndexChanged += new System.EventHandler(this.listBoxAssets_SelectedIndexChanged);
            this.listBoxAssets.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxAssets_MouseDoubleClick);
            // 
            // panelPreview
            // 
            this.panelPreview.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.panelPreview.Location = new System.Drawing.Point(494, 43);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(478, 360);
            this.panelPreview.TabIndex = 2;
            this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPreview_Paint);
            // 
            // labelInformation
            // 
            this.labelInformation.Location = new System.Drawing.Point(12, 9);
            this.labelInformation.Name = "labelInformation";
            this.labelInformation.Size = new System.Drawing.Size(539, 31);
            this.labelInformation.TabIndex = 3;
            this.labelInformation.Text = "Please select an image to view in Smart Image.";
            // 
            // panelViewset
            // 
            this.panelViewset.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.panelViewset.Location = new System.Drawing.Point(12, 43);
            this.panelViewset.Name = "panelViewset";
            this.panelViewset.Size = new System.Drawing.Size(476, 319);
            this.panelViewset.TabIndex = 4;
            this.panelViewset.Paint += new System.Windows.Forms.PaintEventHandler(this.panelViewset_Paint);
            this.panelViewset.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelViewset_MouseClick);
            // 
            // SelectViewsetAssetDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 444);
            this.Controls.Add(this.panelViewset);
            this.Controls.Add(this.labelInformation);
            this.Controls.Add(this.panelPreview);
            this.Controls.Add(this.listBoxAssets);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectViewsetAssetDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Smart Image";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ListBox listBoxAssets;
        private System.Windows.Forms.Panel panelPreview;
        private System.Windows.Forms.Label labelInformation;
        private System.Windows.Forms.Panel panelViewset;
    }
}
