namespace Brivino.Pos.Moneris.Gui.WinForms
{
    partial class MonerisMerchantSettingsView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonerisMerchantSettingsView));
            this.groupBoxMonerisAccountCredentials = new System.Windows.Forms.GroupBox();
            this.buttonRemoveStoreId = new System.Windows.Forms.Button();
            this.textBoxStoreId = new Brivino.Pos.Gui.WinForms.Controls.TextBoxEx();
            this.labelCaseSensitiveApiToken = new System.Windows.Forms.Label();
            this.labelCaseSensitiveStoreID = new System.Windows.Forms.Label();
            this.textBoxApiToken = new Brivino.Pos.Gui.WinForms.Controls.TextBoxEx();
            this.labelApiToken = new System.Windows.Forms.Label();
            this.labelStoreIdHeader = new System.Windows.Forms.Label();
            this.groupBoxExistingDevices = new System.Windows.Forms.GroupBox();
            this.labelDeviceHelpText = new System.Windows.Forms.Label();
            this.dataGridViewSerialNumberAndEcrIds = new System.Windows.Forms.DataGridView();
            this.ecrIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serialNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unLinkColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.buttonManageConnectedDevice = new System.Windows.Forms.Button();
            this.toolTipHelpText = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxMonerisAccountCredentials.SuspendLayout();
            this.groupBoxExistingDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSerialNumberAndEcrIds)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxMonerisAccountCredentials
            // 
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.buttonRemoveStoreId);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.textBoxStoreId);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.labelCaseSensitiveApiToken);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.labelCaseSensitiveStoreID);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.textBoxApiToken);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.labelApiToken);
            this.groupBoxMonerisAccountCredentials.Controls.Add(this.labelStoreIdHeader);
            this.groupBoxMonerisAccountCredentials.Location = new System.Drawing.Point(3, 3);
            this.groupBoxMonerisAccountCredentials.Name = "groupBoxMonerisAccountCredentials";
            this.groupBoxMonerisAccountCredentials.Size = new System.Drawing.Size(439, 81);
            this.groupBoxMonerisAccountCredentials.TabIndex = 2;
            this.groupBoxMonerisAccountCredentials.TabStop = false;
            this.groupBoxMonerisAccountCredentials.Text = "Moneris Account Credentials";
            // 
            // buttonRemoveStoreId
            // 
            this.buttonRemoveStoreId.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemoveStoreId.FlatAppearance.BorderSize = 0;
            this.buttonRemoveStoreId.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemoveStoreId.Image = ((System.Drawing.Image)(resources.GetObject("buttonRemoveStoreId.Image")));
            this.buttonRemoveStoreId.Location = new System.Drawing.Point(243, 25);
            this.buttonRemoveStoreId.Name = "buttonRemoveStoreId";
            this.buttonRemoveStoreId.Size = new System.Drawing.Size(16, 16);
            this.buttonRemoveStoreId.TabIndex = 1;
            this.buttonRemoveStoreId.UseVisualStyleBackColor = false;
            this.buttonRemoveStoreId.Click += new System.EventHandler(this.buttonRemoveStoreId_Click);
            // 
            // textBoxStoreId
            // 
            this.textBoxStoreId.Location = new System.Drawing.Point(107, 23);
            this.textBoxStoreId.MaxLength = 20;
            this.textBoxStoreId.Name = "textBoxStoreId";
            this.textBoxStoreId.ShowValidationHighlight = false;
            this.textBoxStoreId.Size = new System.Drawing.Size(156, 20);
            this.textBoxStoreId.TabIndex = 0;
            this.textBoxStoreId.TextIsValid = false;
            // 
            // labelCaseSensitiveApiToken
            // 
            this.labelCaseSensitiveApiToken.AutoSize = true;
            this.labelCaseSensitiveApiToken.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelCaseSensitiveApiToken.Location = new System.Drawing.Point(269, 53);
            this.labelCaseSensitiveApiToken.Name = "labelCaseSensitiveApiToken";
            this.labelCaseSensitiveApiToken.Size = new System.Drawing.Size(75, 13);
            this.labelCaseSensitiveApiToken.TabIndex = 11;
            this.labelCaseSensitiveApiToken.Text = "Case sensitive";
            // 
            // labelCaseSensitiveStoreID
            // 
            this.labelCaseSensitiveStoreID.AutoSize = true;
            this.labelCaseSensitiveStoreID.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelCaseSensitiveStoreID.Location = new System.Drawing.Point(269, 27);
            this.labelCaseSensitiveStoreID.Name = "labelCaseSensitiveStoreID";
            this.labelCaseSensitiveStoreID.Size = new System.Drawing.Size(75, 13);
            this.labelCaseSensitiveStoreID.TabIndex = 10;
            this.labelCaseSensitiveStoreID.Text = "Case sensitive";
            // 
            // textBoxApiToken
            // 
            this.textBoxApiToken.Location = new System.Drawing.Point(107, 49);
            this.textBoxApiToken.MaxLength = 20;
            this.textBoxApiToken.Name = "textBoxApiToken";
            this.textBoxApiToken.ShowValidationHighlight = false;
            this.textBoxApiToken.Size = new System.Drawing.Size(156, 20);
            this.textBoxApiToken.TabIndex = 2;
            this.textBoxApiToken.TextIsValid = false;
            this.textBoxApiToken.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxApiToken_KeyPress);
            this.textBoxApiToken.Leave += new System.EventHandler(this.textBoxApiToken_Leave);
            // 
            // labelApiToken
            // 
            this.labelApiToken.AutoSize = true;
            this.labelApiToken.Location = new System.Drawing.Point(36, 53);
            this.labelApiToken.Name = "labelApiToken";
            this.labelApiToken.Size = new System.Drawing.Size(65, 13);
            this.labelApiToken.TabIndex = 2;
            this.labelApiToken.Text = "*API Token:";
            // 
            // labelStoreIdHeader
            // 
            this.labelStoreIdHeader.AutoSize = true;
            this.labelStoreIdHeader.Location = new System.Drawing.Point(48, 27);
            this.labelStoreIdHeader.Name = "labelStoreIdHeader";
            this.labelStoreIdHeader.Size = new System.Drawing.Size(53, 13);
            this.labelStoreIdHeader.TabIndex = 0;
            this.labelStoreIdHeader.Text = "*Store ID:";
            // 
            // groupBoxExistingDevices
            // 
            this.groupBoxExistingDevices.Controls.Add(this.labelDeviceHelpText);
            this.groupBoxExistingDevices.Controls.Add(this.dataGridViewSerialNumberAndEcrIds);
            this.groupBoxExistingDevices.Controls.Add(this.buttonManageConnectedDevice);
            this.groupBoxExistingDevices.Location = new System.Drawing.Point(3, 91);
            this.groupBoxExistingDevices.Name = "groupBoxExistingDevices";
            this.groupBoxExistingDevices.Size = new System.Drawing.Size(439, 133);
            this.groupBoxExistingDevices.TabIndex = 3;
            this.groupBoxExistingDevices.TabStop = false;
            this.groupBoxExistingDevices.Text = "Existing Devices in the Office";
            // 
            // labelDeviceHelpText
            // 
            this.labelDeviceHelpText.BackColor = System.Drawing.Color.White;
            this.labelDeviceHelpText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelDeviceHelpText.Image = ((System.Drawing.Image)(resources.GetObject("labelDeviceHelpText.Image")));
            this.labelDeviceHelpText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDeviceHelpText.Location = new System.Drawing.Point(254, 105);
            this.labelDeviceHelpText.Name = "labelDeviceHelpText";
            this.labelDeviceHelpText.Size = new System.Drawing.Size(174, 21);
            this.labelDeviceHelpText.TabIndex = 2;
            this.labelDeviceHelpText.Text = "      Need help with a new device?";
            this.labelDeviceHelpText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTipHelpText.SetToolTip(this.labelDeviceHelpText, resources.GetString("labelDeviceHelpText.ToolTip"));
            // 
            // dataGridViewSerialNumberAndEcrIds
            // 
            this.dataGridViewSerialNumberAndEcrIds.AllowUserToAddRows = false;
            this.dataGridViewSerialNumberAndEcrIds.AllowUserToResizeColumns = false;
            this.dataGridViewSerialNumberAndEcrIds.AllowUserToResizeRows = false;
            this.dataGridViewSerialNumberAndEcrIds.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewSerialNumberAndEcrIds.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewSerialNumberAndEcrIds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSerialNumberAndEcrIds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ecrIdColumn,
            this.serialNumberColumn,
            this.unLinkColumn});
            this.dataGridViewSerialNumberAndEcrIds.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewSerialNumberAndEcrIds.MultiSelect = false;
            this.dataGridViewSerialNumberAndEcrIds.Name = "dataGridViewSerialNumberAndEcrIds";
            this.dataGridViewSerialNumberAndEcrIds.ReadOnly = true;
            this.dataGridViewSerialNumberAndEcrIds.RowHeadersVisible = false;
            this.dataGridViewSerialNumberAndEcrIds.Size = new System.Drawing.Size(422, 79);
            this.dataGridViewSerialNumberAndEcrIds.TabIndex = 0;
            this.dataGridViewSerialNumberAndEcrIds.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridSerialNumberAndEcrId_CellContentClick);
            // 
            // ecrIdColumn
            // 
            this.ecrIdColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ecrIdColumn.HeaderText = "ECR ID";
            this.ecrIdColumn.Name = "ecrIdColumn";
            this.ecrIdColumn.ReadOnly = true;
            this.ecrIdColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // serialNumberColumn
            // 
            this.serialNumberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.serialNumberColumn.HeaderText = "PINpad Serial #";
            this.serialNumberColumn.Name = "serialNumberColumn";
            this.serialNumberColumn.ReadOnly = true;
            this.serialNumberColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // unLinkColumn
            // 
            this.unLinkColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.unLinkColumn.HeaderText = "Unlink";
            this.unLinkColumn.Image = global::Brivino.Pos.Moneris.Gui.WinForms.Properties.Resources.unlink;
            this.unLinkColumn.Name = "unLinkColumn";
            this.unLinkColumn.ReadOnly = true;
            this.unLinkColumn.Width = 43;
            // 
            // buttonManageConnectedDevice
            // 
            this.buttonManageConnectedDevice.Location = new System.Drawing.Point(6, 104);
            this.buttonManageConnectedDevice.Name = "buttonManageConnectedDevice";
            this.buttonManageConnectedDevice.Size = new System.Drawing.Size(234, 23);
            this.buttonManageConnectedDevice.TabIndex = 1;
            this.buttonManageConnectedDevice.Text = "Setup/Update Device Connected to this PC";
            this.buttonManageConnectedDevice.UseVisualStyleBackColor = true;
            this.buttonManageConnectedDevice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonManageConnectedDevice_MouseClick);
            // 
            // toolTipHelpText
            // 
            this.toolTipHelpText.AutoPopDelay = 32767;
            this.toolTipHelpText.InitialDelay = 50;
            this.toolTipHelpText.IsBalloon = true;
            this.toolTipHelpText.ReshowDelay = 0;
            this.toolTipHelpText.Tag = "help text";
            this.toolTipHelpText.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipHelpText.ToolTipTitle = "How to set up a payment device for first time use";
            // 
            // MonerisMerchantSettingsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxMonerisAccountCredentials);
            this.Controls.Add(this.groupBoxExistingDevices);
            this.Name = "MonerisMerchantSettingsView";
            this.Size = new System.Drawing.Size(447, 285);
            this.Load += new System.EventHandler(this.MonerisMerchantAccountSettingsView_Load);
            this.groupBoxMonerisAccountCredentials.ResumeLayout(false);
            this.groupBoxMonerisAccountCredentials.PerformLayout();
            this.groupBoxExistingDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSerialNumberAndEcrIds)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Brivino.Pos.Gui.WinForms.Controls.TextBoxEx textBoxStoreId;
        private System.Windows.Forms.Label labelCaseSensitiveApiToken;
        private System.Windows.Forms.Label labelCaseSensitiveStoreID;
        private Brivino.Pos.Gui.WinForms.Controls.TextBoxEx textBoxApiToken;
        private System.Windows.Forms.Label labelApiToken;
        private System.Windows.Forms.GroupBox groupBoxMonerisAccountCredentials;
        private System.Windows.Forms.Label labelStoreIdHeader;
        private System.Windows.Forms.GroupBox groupBoxExistingDevices;
        private System.Windows.Forms.Label labelDeviceHelpText;
        private System.Windows.Forms.DataGridView dataGridViewSerialNumberAndEcrIds;
        private System.Windows.Forms.DataGridViewTextBoxColumn ecrIdColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serialNumberColumn;
        private System.Windows.Forms.DataGridViewImageColumn unLinkColumn;
        private System.Windows.Forms.Button buttonManageConnectedDevice;
        private System.Windows.Forms.Button buttonRemoveStoreId;
        private System.Windows.Forms.ToolTip toolTipHelpText;
    }
}
