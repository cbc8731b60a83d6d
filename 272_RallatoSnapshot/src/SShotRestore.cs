/*
 * Confirmation dialog shown before restoring a single snapshot: it displays the selected snapshot
 * along with the server and common path. Restore is enabled only after the user types a passkey of
 * at least eight characters and retypes the bold confirmation text exactly. The two text-change
 * handlers share the two validation flags, and each recomputes the button state from both. On
 * Restore the passkey is checked through InstallationInfo, and the outcome is passed back by
 * setting DialogExit and ExecuteType on that shared object before closing.
 */
using Rallato.Snapshot.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Snapshot
{
	public class SShotRestore
		: Form
	{
		InstallationInfo installInfo;

		bool bRestoreValidated;
		bool bPasskeyValidated;

		private IContainer components = null;
		private PictureBox pictureBox1;
		private GroupBox SIgroupBox;
		private TextBox commonfolder;
		private TextBox dbserver;
		private Label CommonDirLabel;
		private Label DBDirLabel;
		private Label label1;
		private Button CancelSShotButton;
		private Button RestoreSShotButton;
		private TextBox passkey;
		private Label label3;
		private Label label2;
		private ListView SShotListView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private Button CommonDirButton;
		private Label label4;
		private TextBox ValidationTextBox;
		private Label ExactMatchLabel;

		public SShotRestore(InstallationInfo info)
		{
			InitializeComponent();
			installInfo = info;
			label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support.";
			Text = installInfo.Caption + " - Restore";

			// When no data or document path was chosen, they default to the second and third
			// entries of the string array stored in the selected item's Tag.
			if (string.IsNullOrWhiteSpace(installInfo.DATAPathUserSelected))
			{
				var items = installInfo.Selecteditem.Tag as string[];
				installInfo.DATAPathUserSelected = items[1];
			}
			if (string.IsNullOrWhiteSpace(installInfo.DOCPathUserSelected))
			{
				var items = installInfo.Selecteditem.Tag as string[];
				installInfo.DOCPathUserSelected = items[2];
			}

			dbserver.Text = installInfo.ServerName;
			commonfolder.Text = installInfo.COMMONPath;

			RestoreSShotButton.Enabled = false;
			CancelSShotButton.Enabled = true;
			SShotListView.Items.Clear();
			SShotListView.Items.Add(installInfo.Selecteditem);
			// Clearing the placeholder passkey fires Passkey_TextChanged, which resets
			// bPasskeyValidated to false.
			passkey.Text = string.Empty;
			passkey.Focus();
			// Toggling TopMost brings the dialog to the front without leaving it pinned above
			// other windows.
			TopMost = true;// Needed to bring Form to the front
			TopMost = false; // Needed to bring Form to the front
			// Appends the snapshot's first column, the Date column, to the prompt; the user must
			// retype the whole label, prefix included.
			ExactMatchLabel.Text += installInfo.Selecteditem.SubItems[0].Text;
		}

		private void Passkey_TextChanged(object sender, EventArgs e)
		{
			// Only the length is checked here; whether the passkey is accepted is decided on
			// Restore.
			bPasskeyValidated = passkey.Text.Length >= 8;
			RestoreSShotButton.Enabled = bPasskeyValidated && bRestoreValidated;
		}

		private void TextBox1_TextChanged(object sender, EventArgs e)
		{
			// Case-sensitive exact match: a difference in case or spacing keeps Restore disabled.
			bRestoreValidated = string.Compare(ExactMatchLabel.Text, ValidationTextBox.Text, false, System.Globalization.CultureInfo.InvariantCulture) == 0;
			RestoreSShotButton.Enabled = bPasskeyValidated && bRestoreValidated;
		}

		private void RestoreSShotButton_Click(object sender, EventArgs e)
		{
			if (installInfo.PassKeyGood(passkey.Text, DSFtype.RESTORE))
			{
				installInfo.LogMessage("A valid passkey was entered: Restore snapshot.", true);
				installInfo.DialogExit = DialogExitType.SUCCESS;
				installInfo.ExecuteType = DSFtype.RESTORE;
				Close();
			}
			else
			{
				installInfo.ShowError("An invalid passkey has been entered. Please enter a valid passkey.");
				// Clearing the rejected passkey also disables Restore until a new one of eight or
				// more characters is entered.
				passkey.Text = string.Empty;
				passkey.Focus();
			}
		}

		private void CancelSShotButton_Click(object sender, EventArgs e)
		{
			installInfo.DialogExit = DialogExitType.ABORT;
			Close();
		}

		private void CommonDirButton_Click(object sender, EventArgs e)
		{
			Process.Start("explorer.exe", installInfo.COMMONPath);
		}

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
			ListViewItem listViewItem1 = new ListViewItem(new string[] {
				"item1",
				"subitem-1",
				"subitem-2",
				"subitem-3",
				"subitem-4",
				"subitem-5"}, -1);
			this.pictureBox1 = new PictureBox();
			this.SIgroupBox = new GroupBox();
			this.CommonDirButton = new Button();
			this.SShotListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.columnHeader6 = new ColumnHeader();
			this.commonfolder = new TextBox();
			this.dbserver = new TextBox();
			this.CommonDirLabel = new Label();
			this.DBDirLabel = new Label();
			this.label1 = new Label();
			this.CancelSShotButton = new Button();
			this.RestoreSShotButton = new Button();
			this.passkey = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.label4 = new Label();
			this.ValidationTextBox = new TextBox();
			this.ExactMatchLabel = new Label();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SIgroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Properties.Resources.warning;
			this.pictureBox1.Location = new Point(12, 28);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(50, 50);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			// 
			// SIgroupBox
			// 
			this.SIgroupBox.Controls.Add(this.CommonDirButton);
			this.SIgroupBox.Controls.Add(this.SShotListView);
			this.SIgroupBox.Controls.Add(this.commonfolder);
			this.SIgroupBox.Controls.Add(this.dbserver);
			this.SIgroupBox.Controls.Add(this.CommonDirLabel);
			this.SIgroupBox.Controls.Add(this.DBDirLabel);
			this.SIgroupBox.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.SIgroupBox.Location = new Point(77, 59);
			this.SIgroupBox.Name = "SIgroupBox";
			this.SIgroupBox.Size = new Size(561, 164);
			this.SIgroupBox.TabIndex = 5;
			this.SIgroupBox.TabStop = false;
			this.SIgroupBox.Text = "Snapshot Information";
			// 
			// CommonDirButton
			// 
			this.CommonDirButton.Location = new Point(464, 119);
			this.CommonDirButton.Name = "CommonDirButton";
			this.CommonDirButton.Size = new Size(90, 23);
			this.CommonDirButton.TabIndex = 1;
			this.CommonDirButton.Text = "O&pen Folder";
			this.CommonDirButton.UseVisualStyleBackColor = true;
			this.CommonDirButton.Click += new EventHandler(this.CommonDirButton_Click);
			// 
			// SShotListView
			// 
			this.SShotListView.BackColor = SystemColors.Control;
			this.SShotListView.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5,
				this.columnHeader6});
			this.SShotListView.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.SShotListView.FullRowSelect = true;
			this.SShotListView.Items.AddRange(new ListViewItem[] {
				listViewItem1});
			this.SShotListView.Location = new Point(9, 27);
			this.SShotListView.MultiSelect = false;
			this.SShotListView.Name = "SShotListView";
			this.SShotListView.ShowItemToolTips = true;
			this.SShotListView.Size = new Size(545, 46);
			this.SShotListView.Sorting = SortOrder.Ascending;
			this.SShotListView.TabIndex = 4;
			this.SShotListView.UseCompatibleStateImageBehavior = false;
			this.SShotListView.View = View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Date";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Time";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Version";
			this.columnHeader3.TextAlign = HorizontalAlignment.Center;
			this.columnHeader3.Width = 61;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Reason";
			this.columnHeader4.Width = 150;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "AES";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Uncompressed Size";
			this.columnHeader6.TextAlign = HorizontalAlignment.Right;
			this.columnHeader6.Width = 110;
			// 
			// commonfolder
			// 
			this.commonfolder.BackColor = SystemColors.Control;
			this.commonfolder.Cursor = Cursors.No;
			this.commonfolder.Location = new Point(148, 121);
			this.commonfolder.Name = "commonfolder";
			this.commonfolder.ReadOnly = true;
			this.commonfolder.Size = new Size(297, 21);
			this.commonfolder.TabIndex = 3;
			this.commonfolder.TabStop = false;
			this.commonfolder.Text = "common_dir";
			// 
			// dbserver
			// 
			this.dbserver.BackColor = SystemColors.Control;
			this.dbserver.Cursor = Cursors.No;
			this.dbserver.Location = new Point(148, 93);
			this.dbserver.Name = "dbserver";
			this.dbserver.ReadOnly = true;
			this.dbserver.Size = new Size(297, 21);
			this.dbserver.TabIndex = 2;
			this.dbserver.TabStop = false;
			this.dbserver.Text = "db_server";
			// 
			// CommonDirLabel
			// 
			this.CommonDirLabel.AutoSize = true;
			this.CommonDirLabel.Location = new Point(6, 124);
			this.CommonDirLabel.Name = "CommonDirLabel";
			this.CommonDirLabel.Size = new Size(112, 15);
			this.CommonDirLabel.TabIndex = 6;
			this.CommonDirLabel.Text = "Common Directory:";
			// 
			// DBDirLabel
			// 
			this.DBDirLabel.AutoSize = true;
			this.DBDirLabel.Location = new Point(6, 96);
			this.DBDirLabel.Name = "DBDirLabel";
			this.DBDirLabel.Size = new Size(101, 15);
			this.DBDirLabel.TabIndex = 5;
			this.DBDirLabel.Text = "Database Server:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(83, 28);
			this.label1.Name = "label1";
			this.label1.Size = new Size(409, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "WARNING:  This will restore the Snapshot shown below into the directories specified.";
			// 
			// CancelSShotButton
			// 
			this.CancelSShotButton.Anchor = AnchorStyles.Bottom;
			this.CancelSShotButton.DialogResult = DialogResult.Cancel;
			this.CancelSShotButton.Location = new Point(351, 416);
			this.CancelSShotButton.Name = "CancelSShotButton";
			this.CancelSShotButton.Size = new Size(75, 23);
			this.CancelSShotButton.TabIndex = 3;
			this.CancelSShotButton.Text = "&Cancel";
			this.CancelSShotButton.UseVisualStyleBackColor = true;
			this.CancelSShotButton.Click += new EventHandler(this.CancelSShotButton_Click);
			// 
			// RestoreSShotButton
			// 
			this.RestoreSShotButton.Anchor = AnchorStyles.Bottom;
			this.RestoreSShotButton.Enabled = false;
			this.RestoreSShotButton.Location = new Point(216, 416);
			this.RestoreSShotButton.Name = "RestoreSShotButton";
			this.RestoreSShotButton.Size = new Size(75, 23);
			this.RestoreSShotButton.TabIndex = 2;
			this.RestoreSShotButton.Text = "R&estore";
			this.RestoreSShotButton.UseVisualStyleBackColor = true;
			this.RestoreSShotButton.Click += new EventHandler(this.RestoreSShotButton_Click);
			// 
			// passkey
			// 
			this.passkey.Anchor = AnchorStyles.Bottom;
			this.passkey.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.passkey.Location = new Point(259, 385);
			this.passkey.Name = "passkey";
			this.passkey.Size = new Size(181, 23);
			this.passkey.TabIndex = 0;
			this.passkey.Text = "MMMMMMMM";
			this.passkey.TextChanged += new EventHandler(this.Passkey_TextChanged);
			// 
			// label3
			// 
			this.label3.Anchor = AnchorStyles.Bottom;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(203, 390);
			this.label3.Name = "label3";
			this.label3.Size = new Size(50, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Passkey:";
			// 
			// label2
			// 
			this.label2.Anchor = AnchorStyles.Bottom;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(112, 359);
			this.label2.Name = "label2";
			this.label2.Size = new Size(448, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support at 1-800-555-0100";
			// 
			// label4
			// 
			this.label4.Anchor = AnchorStyles.Bottom;
			this.label4.Location = new Point(115, 268);
			this.label4.Name = "label4";
			this.label4.Size = new Size(445, 27);
			this.label4.TabIndex = 12;
			this.label4.Text = "To restore the database, type the following boldfaced text in the text box below as well as the Passkey and then click Restore:";
			// 
			// ValidationTextBox
			// 
			this.ValidationTextBox.Anchor = AnchorStyles.Bottom;
			this.ValidationTextBox.Location = new Point(115, 325);
			this.ValidationTextBox.Name = "ValidationTextBox";
			this.ValidationTextBox.Size = new Size(445, 20);
			this.ValidationTextBox.TabIndex = 13;
			this.ValidationTextBox.TextChanged += new EventHandler(this.TextBox1_TextChanged);
			// 
			// ExactMatchLabel
			// 
			this.ExactMatchLabel.Anchor = AnchorStyles.Bottom;
			this.ExactMatchLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.ExactMatchLabel.Location = new Point(115, 303);
			this.ExactMatchLabel.Name = "ExactMatchLabel";
			this.ExactMatchLabel.Size = new Size(445, 19);
			this.ExactMatchLabel.TabIndex = 14;
			this.ExactMatchLabel.Text = "Restore database last used on ";
			this.ExactMatchLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// SShotRestore
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.CancelSShotButton;
			this.ClientSize = new Size(642, 449);
			this.ControlBox = false;
			this.Controls.Add(this.ExactMatchLabel);
			this.Controls.Add(this.ValidationTextBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.CancelSShotButton);
			this.Controls.Add(this.RestoreSShotButton);
			this.Controls.Add(this.passkey);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.SIgroupBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SShotRestore";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Pelnero Snapshot - Restore";
			this.TextChanged += new EventHandler(this.Passkey_TextChanged);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.SIgroupBox.ResumeLayout(false);
			this.SIgroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
