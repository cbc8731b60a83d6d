namespace Rallato.Security.Management.UI
{
    partial class ManageUserPermissionsForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageUserPermissionsForm));
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelProvider = new System.Windows.Forms.Label();
            this.labelProviderName = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.searchBarUsers = new Rallato.Controls.Welvavel.SearchBar();
            this.providerListControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumnRscId = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnName = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnTitle = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnStatus = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnIsAdmin = new Rallato.Controls.Welvavel.OLVColumn();
            this.olvColumnMustChange = new Rallato.Controls.Welvavel.OLVColumn();
            this.labelAdUserName = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._templateComboBox = new System.Windows.Forms.ComboBox();
            this.buttonCopyPermissions = new Rallato.Controls.Core.Buttons.CopyButton();
            this.pictureBoxActDirUserValid = new System.Windows.Forms.PictureBox();
            this.buttonPwdOptions = new System.Windows.Forms.Button();
            this._applyButton = new System.Windows.Forms.Button();
            this._manageTemplateButton = new Rallato.Controls.Core.Buttons.SettingsButton();
            this.cueTextBoxActDirUserName = new Rallato.Controls.CueTextBox();
            this.rallatoErrorProvider = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this.ButtonExternalStaffState = new Rallato.Controls.Core.Buttons.ExternalStaffStateButton();
            this._setPermissionsControl = new SetPermissionsControl();
            ((System.ComponentModel.ISupportInitialize)(this.providerListControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActDirUserValid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(789, 826);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 13;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(708, 826);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 12;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // labelProvider
            // 
            this.labelProvider.AutoSize = true;
            this.labelProvider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProvider.Location = new System.Drawing.Point(12, 9);
            this.labelProvider.Name = "labelProvider";
            this.labelProvider.Size = new System.Drawing.Size(64, 16);
            this.labelProvider.TabIndex = 0;
            this.labelProvider.Text = "WWWW";
            // 
            // labelProviderName
            // 
            this.labelProviderName.AutoSize = true;
            this.labelProviderName.Location = new System.Drawing.Point(72, 11);
            this.labelProviderName.Name = "labelProviderName";
            this.labelProviderName.Size = new System.Drawing.Size(83, 13);
            this.labelProviderName.TabIndex = 1;
            this.labelProviderName.Text = "(Provider Name)";
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(12, 831);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(130, 13);
            this.labelError.TabIndex = 0;
            this.labelError.Text = "Error Message Label Here";
            // 
            // searchBarUsers
            // 
            this.searchBarUsers.BoundControl = this.providerListControl;
            this.searchBarUsers.ClearSelectionOnSearch = true;
            this.searchBarUsers.CueText = "Search Users";
            this.searchBarUsers.Location = new System.Drawing.Point(15, 76);
            this.searchBarUsers.Name = "searchBarUsers";
            this.searchBarUsers.Size = new System.Drawing.Size(227, 20);
            this.searchBarUsers.TabIndex = 4;
            // 
            // providerListControl
            // 
            this.providerListControl.AllColumns.Add(this.olvColumnRscId);
            this.providerListControl.AllColumns.Add(this.olvColumnName);
            this.providerListControl.AllColumns.Add(this.olvColumnTitle);
            this.providerListControl.AllColumns.Add(this.olvColumnStatus);
            this.providerListControl.AllColumns.Add(this.olvColumnIsAdmin);
            this.providerListControl.AllColumns.Add(this.olvColumnMustChange);
            this.providerListControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.providerListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.providerListControl.CellEditEnterChangesRows = true;
            this.providerListControl.CheckBoxes = false;
            this.providerListControl.CheckedAspectName = "MustChange";
            this.providerListControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnRscId,
            this.olvColumnName,
            this.olvColumnTitle,
            this.olvColumnStatus,
            this.olvColumnIsAdmin,
            this.olvColumnMustChange});
            this.providerListControl.FullRowSelect = true;
            this.providerListControl.GrandTotalTextDefault = null;
            this.providerListControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.providerListControl.Location = new System.Drawing.Point(15, 102);
            this.providerListControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.providerListControl.MultiRowSelect = false;
            this.providerListControl.Name = "providerListControl";
            this.providerListControl.ShowCommandMenuOnRightClick = true;
            this.providerListControl.ShowGroups = false;
            this.providerListControl.Size = new System.Drawing.Size(430, 718);
            this.providerListControl.SubTotalTextDefault = null;
            this.providerListControl.TabIndex = 5;
            this.providerListControl.TileSize = new System.Drawing.Size(0, 0);
            this.providerListControl.View = System.Windows.Forms.View.Details;
            // 
            // olvColumnRscId
            // 
            this.olvColumnRscId.AspectName = "ProviderId";
            this.olvColumnRscId.Groupable = false;
            this.olvColumnRscId.IsEditable = false;
            this.olvColumnRscId.MinimumWidth = 50;
            this.olvColumnRscId.Text = "ID";
            this.olvColumnRscId.Width = 50;
            // 
            // olvColumnName
            // 
            this.olvColumnName.AspectName = "Name_LFM";
            this.olvColumnName.FillsFreeSpace = true;
            this.olvColumnName.Groupable = false;
            this.olvColumnName.IsEditable = false;
            this.olvColumnName.MinimumWidth = 3;
            this.olvColumnName.Text = "Name";
            this.olvColumnName.Width = 111;
            // 
            // olvColumnTitle
            // 
            this.olvColumnTitle.AspectName = "Title";
            this.olvColumnTitle.Groupable = false;
            this.olvColumnTitle.IsEditable = false;
            this.olvColumnTitle.MinimumWidth = 3;
            this.olvColumnTitle.Text = "Title";
            // 
            // olvColumnStatus
            // 
            this.olvColumnStatus.AspectName = "StatusString";
            this.olvColumnStatus.Groupable = false;
            this.olvColumnStatus.IsEditable = false;
            this.olvColumnStatus.MinimumWidth = 3;
            this.olvColumnStatus.Text = "Status";
            // 
            // olvColumnIsAdmin
            // 
            this.olvColumnIsAdmin.AspectName = "IsAdminString";
            this.olvColumnIsAdmin.Groupable = false;
            this.olvColumnIsAdmin.IsEditable = false;
            this.olvColumnIsAdmin.MinimumWidth = 45;
            this.olvColumnIsAdmin.Text = "Admin";
            this.olvColumnIsAdmin.Width = 45;
            // 
            // olvColumnMustChange
            // 
            this.olvColumnMustChange.AspectName = "MustChange";
            this.olvColumnMustChange.CheckBoxes = true;
            this.olvColumnMustChange.Groupable = false;
            this.olvColumnMustChange.HeaderCheckBox = true;
            this.olvColumnMustChange.MinimumWidth = 100;
            this.olvColumnMustChange.Text = "Pwd Expired";
            this.olvColumnMustChange.ToolTipText = "User must change password on next login";
            this.olvColumnMustChange.Width = 100;
            // 
            // labelAdUserName
            // 
            this.labelAdUserName.AutoSize = true;
            this.labelAdUserName.Location = new System.Drawing.Point(12, 33);
            this.labelAdUserName.Name = "labelAdUserName";
            this.labelAdUserName.Size = new System.Drawing.Size(141, 13);
            this.labelAdUserName.TabIndex = 2;
            this.labelAdUserName.Text = "&Active Directory User Name:";
            // 
            // _templateComboBox
            // 
            this._templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._templateComboBox.FormattingEnabled = true;
            this._templateComboBox.Location = new System.Drawing.Point(455, 44);
            this._templateComboBox.Name = "_templateComboBox";
            this._templateComboBox.Size = new System.Drawing.Size(288, 21);
            this._templateComboBox.Sorted = true;
            this._templateComboBox.TabIndex = 7;
            this.toolTip.SetToolTip(this._templateComboBox, "Select a 'Permission Template' and press apply for quick assignment");
            // 
            // buttonCopyPermissions
            // 
            this.buttonCopyPermissions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCopyPermissions.Location = new System.Drawing.Point(789, 42);
            this.buttonCopyPermissions.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCopyPermissions.Name = "buttonCopyPermissions";
            this.buttonCopyPermissions.Size = new System.Drawing.Size(31, 24);
            this.buttonCopyPermissions.TabIndex = 9;
            this.buttonCopyPermissions.Text = "&c";
            this.toolTip.SetToolTip(this.buttonCopyPermissions, "Copy Permissions from another user.");
            this.buttonCopyPermissions.UseVisualStyleBackColor = true;
            this.buttonCopyPermissions.Click += new System.EventHandler(this.ButtonCopyPermissions_Click);
            // 
            // pictureBoxActDirUserValid
            // 
            this.pictureBoxActDirUserValid.Image = Rallato.Security.Properties.Resources.approved;
            this.pictureBoxActDirUserValid.Location = new System.Drawing.Point(247, 51);
            this.pictureBoxActDirUserValid.Name = "pictureBoxActDirUserValid";
            this.pictureBoxActDirUserValid.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxActDirUserValid.TabIndex = 12;
            this.pictureBoxActDirUserValid.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxActDirUserValid, "Valid Active Directory Username");
            this.pictureBoxActDirUserValid.Visible = false;
            // 
            // buttonPwdOptions
            // 
            this.buttonPwdOptions.FlatAppearance.BorderSize = 0;
            this.buttonPwdOptions.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPwdOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 3F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPwdOptions.ForeColor = System.Drawing.SystemColors.Control;
            this.buttonPwdOptions.Image = Rallato.Security.Properties.Resources.EditPassword32;
            this.buttonPwdOptions.Location = new System.Drawing.Point(404, 9);
            this.buttonPwdOptions.Name = "buttonPwdOptions";
            this.buttonPwdOptions.Size = new System.Drawing.Size(41, 37);
            this.buttonPwdOptions.TabIndex = 6;
            this.buttonPwdOptions.Text = "&P";
            this.buttonPwdOptions.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip.SetToolTip(this.buttonPwdOptions, "Change Password");
            this.buttonPwdOptions.UseVisualStyleBackColor = true;
            this.buttonPwdOptions.Click += new System.EventHandler(this.ButtonPwdOptions_Click);
            // 
            // _applyButton
            // 
            this._applyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._applyButton.FlatAppearance.BorderSize = 0;
            this._applyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._applyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 3F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._applyButton.ForeColor = System.Drawing.SystemColors.Control;
            this._applyButton.Image = Rallato.Security.Properties.Resources.applyPassword32;
            this._applyButton.Location = new System.Drawing.Point(749, 36);
            this._applyButton.Name = "_applyButton";
            this._applyButton.Size = new System.Drawing.Size(41, 37);
            this._applyButton.TabIndex = 8;
            this._applyButton.Text = "&A";
            this._applyButton.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip.SetToolTip(this._applyButton, "Apply Permissions Template to User");
            this._applyButton.UseVisualStyleBackColor = true;
            this._applyButton.Click += new System.EventHandler(this.ApplyTemplateButton_Click);
            // 
            // _manageTemplateButton
            // 
            this._manageTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._manageTemplateButton.IconAlign = System.Drawing.ContentAlignment.TopRight;
            this._manageTemplateButton.LabelText = "";
            this._manageTemplateButton.Location = new System.Drawing.Point(840, 42);
            this._manageTemplateButton.Margin = new System.Windows.Forms.Padding(2);
            this._manageTemplateButton.Name = "_manageTemplateButton";
            this._manageTemplateButton.Size = new System.Drawing.Size(24, 23);
            this._manageTemplateButton.TabIndex = 10;
            this._manageTemplateButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._manageTemplateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._manageTemplateButton.ToolTipText = "Manage Permissions Templates";
            this._manageTemplateButton.Click += new System.EventHandler(this.ManageTemplateButton_Click);
            // 
            // cueTextBoxActDirUserName
            // 
            this.cueTextBoxActDirUserName.Location = new System.Drawing.Point(15, 50);
            this.cueTextBoxActDirUserName.Name = "cueTextBoxActDirUserName";
            this.cueTextBoxActDirUserName.Size = new System.Drawing.Size(227, 20);
            this.cueTextBoxActDirUserName.TabIndex = 3;
            this.cueTextBoxActDirUserName.TextChanged += new System.EventHandler(this.CueTextBox_TextChanged);
            // 
            // rallatoErrorProvider
            // 
            this.rallatoErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider.ContainerControl = this;
            this.rallatoErrorProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider.Icon")));
            // 
            // ButtonExternalStaffState
            // 
            this.ButtonExternalStaffState.Location = new System.Drawing.Point(415, 66);
            this.ButtonExternalStaffState.Name = "ButtonExternalStaffState";
            this.ButtonExternalStaffState.Pneumonic = 's';
            this.ButtonExternalStaffState.Size = new System.Drawing.Size(30, 30);
            this.ButtonExternalStaffState.TabIndex = 14;
            this.ButtonExternalStaffState.CheckedChanged += new System.EventHandler(this.ButtonExternalStaffState_CheckedChanged);
            // 
            // _setPermissionsControl
            // 
            this._setPermissionsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._setPermissionsControl.Location = new System.Drawing.Point(455, 71);
            this._setPermissionsControl.Name = "_setPermissionsControl";
            this._setPermissionsControl.Size = new System.Drawing.Size(411, 750);
            this._setPermissionsControl.TabIndex = 11;
            // 
            // ManageUserPermissionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 861);
            this.Controls.Add(this.ButtonExternalStaffState);
            this.Controls.Add(this._applyButton);
            this.Controls.Add(this.buttonCopyPermissions);
            this.Controls.Add(this._manageTemplateButton);
            this.Controls.Add(this._templateComboBox);
            this.Controls.Add(this.pictureBoxActDirUserValid);
            this.Controls.Add(this._setPermissionsControl);
            this.Controls.Add(this.searchBarUsers);
            this.Controls.Add(this.cueTextBoxActDirUserName);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.buttonPwdOptions);
            this.Controls.Add(this.labelProviderName);
            this.Controls.Add(this.labelProvider);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.providerListControl);
            this.Controls.Add(this.labelAdUserName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(779, 756);
            this.Name = "ManageUserPermissionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Setup User Permissions";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageUserPermissionsForm_FormClosing);
            this.Load += new System.EventHandler(this.ManageUserPermissionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.providerListControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxActDirUserValid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Rallato.Controls.Welvavel.WelvavelControl providerListControl;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label labelProvider;
        private System.Windows.Forms.Label labelProviderName;
        private System.Windows.Forms.Button buttonPwdOptions;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnIsAdmin;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnMustChange;
        private System.Windows.Forms.Label labelError;
        private Rallato.Controls.CueTextBox cueTextBoxActDirUserName;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnRscId;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnName;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnTitle;
        private Rallato.Controls.Welvavel.OLVColumn olvColumnStatus;
        private Rallato.Controls.Welvavel.SearchBar searchBarUsers;
        private System.Windows.Forms.Label labelAdUserName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pictureBoxActDirUserValid;
        private SetPermissionsControl _setPermissionsControl;
        private System.Windows.Forms.ComboBox _templateComboBox;
        private Rallato.Controls.Core.Buttons.SettingsButton _manageTemplateButton;
        private Rallato.Controls.Core.Buttons.CopyButton buttonCopyPermissions;
        private System.Windows.Forms.Button _applyButton;
        private Rallato.Controls.Core.Buttons.ExternalStaffStateButton ButtonExternalStaffState;
    }
}
