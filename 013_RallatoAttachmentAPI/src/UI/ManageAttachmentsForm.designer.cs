using Rallato.Controls.Core.Buttons;

namespace Rallato.AttachmentAPI.UI
{
    partial class ManageAttachmentsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ManageAttachmentsForm ) );
            this.label1 = new System.Windows.Forms.Label();
            this._attachSourceProvCombo = new System.Windows.Forms.ComboBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this._neaColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._imageList = new System.Windows.Forms.ImageList( this.components );
            this._settingsButton = new Rallato.Controls.Core.Buttons.SettingsButton();
            this.label2 = new System.Windows.Forms.Label();
            this._viewComboBox = new System.Windows.Forms.ComboBox();
            this._removeAttachmentButton = new Rallato.Controls.Core.Buttons.DeleteButton();
            this._attachInfoButton = new Rallato.Controls.Core.Buttons.InfoButton();
            this._closeButton = new System.Windows.Forms.Button();
            this._launchButton = new CheveronButton();
            this._exportButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.attachmentRequirementSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manageAttachmentSourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._welvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this._dateColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._dateAcquired = new Rallato.Controls.Welvavel.OLVColumn();
            this._descriptionColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._originColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._typeColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this._noteIndicatorColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.panelDPI = new System.Windows.Forms.Panel();
            this._autoAttachButton = new Rallato.AttachmentAPI.UI.AutoAttachButton();
            this.claimAttachRequirementsControl = new Rallato.AttachmentAPI.UI.DisplayClaimAttachRequirementsControl();
            this._contextMenuStrip.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this._welvavelControl ) ).BeginInit();
            this.panelDPI.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 5, 9 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 67, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "&Attach From:";
            // 
            // _attachSourceProvCombo
            // 
            this._attachSourceProvCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._attachSourceProvCombo.FormattingEnabled = true;
            this._attachSourceProvCombo.Location = new System.Drawing.Point( 74, 5 );
            this._attachSourceProvCombo.Name = "_attachSourceProvCombo";
            this._attachSourceProvCombo.Size = new System.Drawing.Size( 345, 21 );
            this._attachSourceProvCombo.TabIndex = 1;
            this._attachSourceProvCombo.SelectedIndexChanged += new System.EventHandler( this.AttachSourceProvCombo_SelectedIndexChanged );
            // 
            // _neaColumn
            // 
            this._neaColumn.AspectName = "NEANumber";
            this._neaColumn.DisplayIndex = 4;
            this._neaColumn.IsVisible = false;
            this._neaColumn.MinimumWidth = 3;
            this._neaColumn.Text = "NEA#";
            // 
            // _imageList
            // 
            this._imageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "_imageList.ImageStream" ) ) );
            this._imageList.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList.Images.SetKeyName( 0, "G5_TimeClock_UserNote_12.png" );
            this._imageList.Images.SetKeyName(1, "note_clr_10px.png");
            // 
            // _settingsButton
            // 
            this._settingsButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._settingsButton.IconAlign = System.Drawing.ContentAlignment.TopRight;
            this._settingsButton.LabelText = "";
            this._settingsButton.Location = new System.Drawing.Point( 760, -1 );
            this._settingsButton.Margin = new System.Windows.Forms.Padding( 2 );
            this._settingsButton.Name = "_settingsButton";
            this._settingsButton.Size = new System.Drawing.Size( 23, 23 );
            this._settingsButton.TabIndex = 9;
            this._settingsButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._settingsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this._settingsButton.ToolTipText = "";
            this._settingsButton.Click += new System.EventHandler( this.SettingsButton_Click );
            // 
            // label2
            // 
            this.label2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 2, 392 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 33, 13 );
            this.label2.TabIndex = 4;
            this.label2.Text = "&View:";
            // 
            // _viewComboBox
            // 
            this._viewComboBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._viewComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._viewComboBox.FormattingEnabled = true;
            this._viewComboBox.Items.AddRange( new object[] {
            "Details",
            "Thumbnails"} );
            this._viewComboBox.Location = new System.Drawing.Point( 38, 389 );
            this._viewComboBox.Name = "_viewComboBox";
            this._viewComboBox.Size = new System.Drawing.Size( 82, 21 );
            this._viewComboBox.TabIndex = 5;
            this._viewComboBox.SelectionChangeCommitted += new System.EventHandler( this.ViewComboBox_SelectionChangeCommitted );
            // 
            // _removeAttachmentButton
            // 
            this._removeAttachmentButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._removeAttachmentButton.Location = new System.Drawing.Point( 159, 387 );
            this._removeAttachmentButton.Margin = new System.Windows.Forms.Padding( 0 );
            this._removeAttachmentButton.Name = "_removeAttachmentButton";
            this._removeAttachmentButton.Size = new System.Drawing.Size( 30, 24 );
            this._removeAttachmentButton.TabIndex = 7;
            this._removeAttachmentButton.Text = "&R";
            this.toolTip1.SetToolTip( this._removeAttachmentButton, "Remove Attachment" );
            this._removeAttachmentButton.UseVisualStyleBackColor = true;
            this._removeAttachmentButton.Click += new System.EventHandler( this.RemoveButton_Click );
            // 
            // _attachInfoButton
            // 
            this._attachInfoButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._attachInfoButton.Location = new System.Drawing.Point( 124, 387 );
            this._attachInfoButton.Margin = new System.Windows.Forms.Padding( 0 );
            this._attachInfoButton.Name = "_attachInfoButton";
            this._attachInfoButton.Size = new System.Drawing.Size( 30, 24 );
            this._attachInfoButton.TabIndex = 6;
            this._attachInfoButton.Text = "&A";
            this.toolTip1.SetToolTip( this._attachInfoButton, "Attachment Information" );
            this._attachInfoButton.UseVisualStyleBackColor = true;
            this._attachInfoButton.Click += new System.EventHandler( this.AttachInfoButton_Click );
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._closeButton.Location = new System.Drawing.Point( 703, 415 );
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size( 75, 23 );
            this._closeButton.TabIndex = 8;
            this._closeButton.Text = "&Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler( this.CloseButton_Click );
            // 
            // _launchButton
            // 
            this._launchButton.Location = new System.Drawing.Point( 421, 3 );
            this._launchButton.Margin = new System.Windows.Forms.Padding( 0 );
            this._launchButton.Name = "_launchButton";
            this._launchButton.Size = new System.Drawing.Size( 30, 24 );
            this._launchButton.TabIndex = 12;
            this._launchButton.UseVisualStyleBackColor = true;
            this._launchButton.Click += new System.EventHandler( this.LaunchButton_Click );
            // 
            // _exportButton
            // 
            this._exportButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._exportButton.Location = new System.Drawing.Point( 6, 416 );
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size( 125, 23 );
            this._exportButton.TabIndex = 14;
            this._exportButton.Text = "&Export To Folder ...";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Click += new System.EventHandler( this.Exports_Click );
            // 
            // _contextMenuStrip
            // 
            this._contextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.attachmentRequirementSetupToolStripMenuItem,
            this.manageAttachmentSourcesToolStripMenuItem} );
            this._contextMenuStrip.Name = "_contextMenuStrip";
            this._contextMenuStrip.Size = new System.Drawing.Size( 248, 48 );
            // 
            // attachmentRequirementSetupToolStripMenuItem
            // 
            this.attachmentRequirementSetupToolStripMenuItem.Name = "attachmentRequirementSetupToolStripMenuItem";
            this.attachmentRequirementSetupToolStripMenuItem.Size = new System.Drawing.Size( 247, 22 );
            this.attachmentRequirementSetupToolStripMenuItem.Text = "Attachment &Requirement Setup..";
            this.attachmentRequirementSetupToolStripMenuItem.Click += new System.EventHandler( this.AttachmentRequirementSetupToolStripMenuItem_Click );
            // 
            // manageAttachmentSourcesToolStripMenuItem
            // 
            this.manageAttachmentSourcesToolStripMenuItem.Name = "manageAttachmentSourcesToolStripMenuItem";
            this.manageAttachmentSourcesToolStripMenuItem.Size = new System.Drawing.Size( 247, 22 );
            this.manageAttachmentSourcesToolStripMenuItem.Text = "Manage Attachment Sources....";
            this.manageAttachmentSourcesToolStripMenuItem.Click += new System.EventHandler( this.ManageAttachmentSourcesToolStripMenuItem_Click );
            // 
            // _welvavelControl
            // 
            this._welvavelControl.AllColumns.Add( this._dateColumn );
            this._welvavelControl.AllColumns.Add( this._dateAcquired );
            this._welvavelControl.AllColumns.Add( this._descriptionColumn );
            this._welvavelControl.AllColumns.Add( this._originColumn );
            this._welvavelControl.AllColumns.Add( this._typeColumn );
            this._welvavelControl.AllColumns.Add(this._noteIndicatorColumn);
            this._welvavelControl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._welvavelControl.CellEditEnterChangesRows = true;
            this._welvavelControl.CheckBoxes = false;
            this._welvavelControl.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this._dateColumn,
            this._dateAcquired,
            this._descriptionColumn,
            this._originColumn,
			this._typeColumn,
			this._noteIndicatorColumn} );
            this._welvavelControl.FullRowSelect = true;
            this._welvavelControl.GrandTotalTextDefault = null;
            this._welvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._welvavelControl.Location = new System.Drawing.Point( 6, 33 );
            this._welvavelControl.LowLevelScroll = new System.Drawing.Point( 0, 0 );
            this._welvavelControl.MultiRowSelect = false;
            this._welvavelControl.Name = "_welvavelControl";
            this._welvavelControl.ShowCommandMenuOnRightClick = true;
            this._welvavelControl.ShowGroups = true;
            this._welvavelControl.ShowPreviewPanel = true;
            this._welvavelControl.Size = new System.Drawing.Size( 773, 347 );
            this._welvavelControl.SmallImageList = this._imageList;
            this._welvavelControl.SubTotalTextDefault = null;
            this._welvavelControl.TabIndex = 15;
            this._welvavelControl.TileSize = new System.Drawing.Size( 0, 0 );
            this._welvavelControl.View = System.Windows.Forms.View.Details;
            this._welvavelControl.ItemActivate += new System.EventHandler( this.WelvavelControl_ItemActivate );
            // 
            // _dateColumn
            // 
            this._dateColumn.AspectName = "CreateDate";
            this._dateColumn.AspectToStringFormat = "{0:d}";
            this._dateColumn.IsTileViewColumn = true;
            this._dateColumn.MinimumWidth = 3;
            this._dateColumn.Text = "Created";
            this._dateColumn.Width = 70;
            // 
            // _dateAcquired
            // 
            this._dateAcquired.AspectName = "AcquiredDate";
            this._dateAcquired.AspectToStringFormat = "{0:d}";
            this._dateAcquired.IsEditable = false;
            this._dateAcquired.MinimumWidth = 3;
            this._dateAcquired.Text = "Acquired";
            this._dateAcquired.Width = 70;
            // 
            // _descriptionColumn
            // 
            this._descriptionColumn.AspectName = "Description";
            this._descriptionColumn.IsEditable = false;
            this._descriptionColumn.MinimumWidth = 3;
            this._descriptionColumn.Text = "Description";
            this._descriptionColumn.Width = 222;
            // 
            // _originColumn
            // 
            this._originColumn.AspectName = "SourceName";
            this._originColumn.IsEditable = false;
            this._originColumn.MinimumWidth = 3;
            this._originColumn.Text = "Origin";
            this._originColumn.Width = 110;
            // 
            // _typeColumn
            // 
            this._typeColumn.AspectName = "X12Description";
            this._typeColumn.IsEditable = false;
            this._typeColumn.MinimumWidth = 3;
            this._typeColumn.Text = "Type";
            this._typeColumn.Width = 110;
			//
			//_noteIndicatorColumn
			//
			this._noteIndicatorColumn.AspectName = "HasNote";
			this._noteIndicatorColumn.IsEditable = false;
			this._noteIndicatorColumn.MinimumWidth = 3;
			this._noteIndicatorColumn.Text = "Note";
			this._noteIndicatorColumn.ToolTipText = "Note";
			this._noteIndicatorColumn.Width = 20;
			// 
			// panelDPI
			// 
			this.panelDPI.Controls.Add( this._attachSourceProvCombo );
            this.panelDPI.Controls.Add( this.label1 );
            this.panelDPI.Controls.Add( this._welvavelControl );
            this.panelDPI.Controls.Add( this._settingsButton );
            this.panelDPI.Controls.Add( this._exportButton );
            this.panelDPI.Controls.Add( this.label2 );
            this.panelDPI.Controls.Add( this._autoAttachButton );
            this.panelDPI.Controls.Add( this._viewComboBox );
            this.panelDPI.Controls.Add( this._launchButton );
            this.panelDPI.Controls.Add( this._removeAttachmentButton );
            this.panelDPI.Controls.Add( this.claimAttachRequirementsControl );
            this.panelDPI.Controls.Add( this._attachInfoButton );
            this.panelDPI.Controls.Add( this._closeButton );
            this.panelDPI.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDPI.Location = new System.Drawing.Point( 0, 0 );
            this.panelDPI.Name = "panelDPI";
            this.panelDPI.Size = new System.Drawing.Size( 785, 443 );
            this.panelDPI.TabIndex = 16;
            // 
            // _autoAttachButton
            // 
            this._autoAttachButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this._autoAttachButton.Location = new System.Drawing.Point( 193, 387 );
            this._autoAttachButton.Margin = new System.Windows.Forms.Padding( 0 );
            this._autoAttachButton.Name = "_autoAttachButton";
            this._autoAttachButton.Size = new System.Drawing.Size( 30, 24 );
            this._autoAttachButton.TabIndex = 13;
            this._autoAttachButton.Text = "&u";
            this.toolTip1.SetToolTip( this._autoAttachButton, "Auto Attachments" );
            this._autoAttachButton.UseVisualStyleBackColor = true;
            this._autoAttachButton.Click += new System.EventHandler( this.AutoAttachButton_Click );
            // 
            // claimAttachRequirementsControl
            // 
            this.claimAttachRequirementsControl.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.claimAttachRequirementsControl.Location = new System.Drawing.Point( 227, 386 );
            this.claimAttachRequirementsControl.Name = "claimAttachRequirementsControl";
            this.claimAttachRequirementsControl.Padding = new System.Windows.Forms.Padding( 3 );
            this.claimAttachRequirementsControl.Requirements = null;
            this.claimAttachRequirementsControl.Size = new System.Drawing.Size( 472, 54 );
            this.claimAttachRequirementsControl.TabIndex = 10;
            // 
            // ManageAttachmentsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 785, 443 );
            this.ControlBox = false;
            this.Controls.Add( this.panelDPI );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 570, 320 );
            this.Name = "ManageAttachmentsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Include Attachments";
            this.Load += new System.EventHandler( this.ManageAttachmentsForm_Load );
            this._contextMenuStrip.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this._welvavelControl ) ).EndInit();
            this.panelDPI.ResumeLayout( false );
            this.panelDPI.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _attachSourceProvCombo;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Rallato.Controls.Welvavel.OLVColumn _neaColumn;
        private Rallato.Controls.Core.Buttons.SettingsButton _settingsButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _viewComboBox;
        private DeleteButton _removeAttachmentButton;
        private InfoButton _attachInfoButton;
        private System.Windows.Forms.Button _closeButton;
        private DisplayClaimAttachRequirementsControl claimAttachRequirementsControl;
        private System.Windows.Forms.ImageList _imageList;
        private CheveronButton _launchButton;
        private AutoAttachButton _autoAttachButton;
        private System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem attachmentRequirementSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manageAttachmentSourcesToolStripMenuItem;
        private Rallato.Controls.Welvavel.WelvavelControl _welvavelControl;
        private Rallato.Controls.Welvavel.OLVColumn _dateColumn;
        private Rallato.Controls.Welvavel.OLVColumn _dateAcquired;
        private Rallato.Controls.Welvavel.OLVColumn _descriptionColumn;
        private Rallato.Controls.Welvavel.OLVColumn _originColumn;
        private Rallato.Controls.Welvavel.OLVColumn _typeColumn;
        private Rallato.Controls.Welvavel.OLVColumn _noteIndicatorColumn;
        private System.Windows.Forms.Panel panelDPI;
    }
}
