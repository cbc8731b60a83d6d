namespace Automator.ThreeShapeConnector
{
    partial class FindClientsDialog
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
            this.listBoxClients = new System.Windows.Forms.ListBox();
            this.labelClients = new System.Windows.Forms.Label();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonUseSelected = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxClients
            // 
            this.listBoxClients.Enabled = false;
            this.listBoxClients.FormattingEnabled = true;
            this.listBoxClients.Location = new System.Drawing.Point(12, 25);
            this.listBoxClients.Name = "listBoxClients";
            this.listBoxClients.Size = new System.Drawing.Size(360, 199);
            this.listBoxClients.TabIndex = 1;
            this.listBoxClients.SelectedIndexChanged += new System.EventHandler(this.listBoxClients_SelectedIndexChanged);
            // 
            // labelClients
            // 
            this.labelClients.AutoSize = true;
            this.labelClients.Location = new System.Drawing.Point(12, 9);
            this.labelClients.Name = "labelClients";
            this.labelClients.Size = new System.Drawing.Size(81, 13);
            this.labelClients.TabIndex = 0;
            this.labelClients.Text = "3Shape Clients:";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(80, 230);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(58, 23);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonUseSelected
            // 
            this.buttonUseSelected.Enabled = false;
            this.buttonUseSelected.Location = new System.Drawing.Point(144, 230);
            this.buttonUseSelected.Name = "buttonUseSelected";
            this.buttonUseSelected.Size = new System.Drawing.Size(80, 23);
            this.buttonUseSelected.TabIndex = 3;
            this.buttonUseSelected.Text = "Use Selected";
            this.buttonUseSelected.UseVisualStyleBackColor = true;
            this.buttonUseSelected.Click += new System.EventHandler(this.buttonUseSelected_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(230, 230);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FindClientsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(384, 265);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonUseSelected);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.labelClients);
            this.Controls.Add(this.listBoxClients);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindClientsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find 3Shape Clients";
            this.Load += new System.EventHandler(this.FindClientsDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBoxClients;
        private System.Windows.Forms.Label labelClients;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Button buttonUseSelected;
        private System.Windows.Forms.Button buttonCancel;
    }
}
