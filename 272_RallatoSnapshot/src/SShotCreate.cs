/*
 * Shows a modal passkey prompt before a snapshot is created. It displays the workstation, server,
 * common folder, the server's free space and the data version. It reports the user's choice by
 * setting DialogExit on the shared InstallationInfo, and ExecuteType as well on success, then
 * closes. The Create button is only enabled once the passkey is long enough, and PassKeyGood does
 * the actual check.
 */
using Rallato.Snapshot.Classes;
using Rallato.Snapshot.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Snapshot
{
    public class SShotCreate : Form
    {
        private InstallationInfo installInfo;
        private IContainer components;
        private Label label1;
        private GroupBox SIgroupBox;
        private TextBox dtxver;
        private TextBox freespace;
        private TextBox commonfolder;
        private TextBox dbserver;
        private TextBox wkstname;
        private Label RallatoVerLabel;
        private Label FSDrvLabel;
        private Label CommonDirLabel;
        private Label DBSrvLabel;
        private Label WSNameLabel;
        private Label label2;
        private Label label3;
        private TextBox passkey;
        private Button CreateSShotButton;
        private Button CancelSShotButton;
        private Label DSFdrivelabel;
        private PictureBox pictureBox1;

        public SShotCreate(InstallationInfo info)
        {
            InitializeComponent();
            installInfo = info;
            wkstname.Text = installInfo.ClientWkstnName;
            dbserver.Text = installInfo.ServerName;
            commonfolder.Text = installInfo.COMMONPath;
            // Runs the network free-space query while the form is being built and shows "Unknown"
            // if it fails. The info object is the same one installInfo refers to, so its
            // SpaceAvailable is updated too.
            freespace.Text = ClientToServerRequests.GetFormattedServerHDSpace(ref info);
            dtxver.Text = installInfo.RALLATODataVer;
            RallatoVerLabel.Text = "Current Pelnero Version:";
            label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support.";
            Text = installInfo.Caption + " - Create";
            CreateSShotButton.Enabled = false;
            CancelSShotButton.Enabled = true;
            // Clearing the designer text fires TextChanged, which keeps Create disabled until a
            // new passkey is typed.
            passkey.Text = string.Empty;
            passkey.Focus();
        }

        private void Passkey_TextChanged(object sender, EventArgs e)
        {
            // Length is the only gate here: seven characters keep the button disabled and eight
            // enable it.
            CreateSShotButton.Enabled = passkey.Text.Length >= 8;
        }

        private void CreateSShotButton_Click(object sender, EventArgs e)
        {
            if (installInfo.PassKeyGood(passkey.Text, DSFtype.CREATE))
            {
                installInfo.LogMessage("A valid passkey was entered: Create snapshot.", true);
                installInfo.DialogExit = DialogExitType.SUCCESS;
                installInfo.ExecuteType = DSFtype.CREATE;
                Close();
            }
            else
            {
                installInfo.ShowError("An invalid passkey has been entered. Please enter a valid passkey.");
                // Setting TopMost and then clearing it brings the form to the front again after
                // the error box closes.
                TopMost = true;
                TopMost = false;
                passkey.Text = string.Empty;
                passkey.Focus();
                Select();
            }
        }

        private void CancelSShotButton_Click(object sender, EventArgs e)
        {
            // ABORT tells the caller the user declined, and ExecuteType is left as it was.
            installInfo.DialogExit = DialogExitType.ABORT;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// CancelButton is mapped to the Cancel button, so pressing Escape runs the same click
        /// handler and sets ABORT.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            SIgroupBox = new GroupBox();
            DSFdrivelabel = new Label();
            dtxver = new TextBox();
            freespace = new TextBox();
            commonfolder = new TextBox();
            dbserver = new TextBox();
            wkstname = new TextBox();
            RallatoVerLabel = new Label();
            FSDrvLabel = new Label();
            CommonDirLabel = new Label();
            DBSrvLabel = new Label();
            WSNameLabel = new Label();
            label2 = new Label();
            label3 = new Label();
            passkey = new TextBox();
            CreateSShotButton = new Button();
            CancelSShotButton = new Button();
            pictureBox1 = new PictureBox();
            SIgroupBox.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(83, 28);
            label1.Name = "label1";
            label1.Size = new Size(269, 13);
            label1.TabIndex = 4;
            label1.Text = "This will create a Snapshot file using the settings below.";
            SIgroupBox.Controls.Add(DSFdrivelabel);
            SIgroupBox.Controls.Add(dtxver);
            SIgroupBox.Controls.Add(freespace);
            SIgroupBox.Controls.Add(commonfolder);
            SIgroupBox.Controls.Add(dbserver);
            SIgroupBox.Controls.Add(wkstname);
            SIgroupBox.Controls.Add(RallatoVerLabel);
            SIgroupBox.Controls.Add(FSDrvLabel);
            SIgroupBox.Controls.Add(CommonDirLabel);
            SIgroupBox.Controls.Add(DBSrvLabel);
            SIgroupBox.Controls.Add(WSNameLabel);
            SIgroupBox.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            SIgroupBox.Location = new Point(68, 59);
            SIgroupBox.Name = "SIgroupBox";
            SIgroupBox.Size = new Size(488, 164);
            SIgroupBox.TabIndex = 5;
            SIgroupBox.TabStop = false;
            SIgroupBox.Text = "Current System Information";
            DSFdrivelabel.AutoSize = true;
            DSFdrivelabel.Location = new Point(141, 127);
            DSFdrivelabel.Name = "DSFdrivelabel";
            DSFdrivelabel.Size = new Size(18, 15);
            DSFdrivelabel.TabIndex = 5;
            DSFdrivelabel.Text = "C:";
            DSFdrivelabel.Visible = false;
            dtxver.BackColor = SystemColors.Control;
            dtxver.Cursor = Cursors.No;
            dtxver.Location = new Point(423, 26);
            dtxver.Name = "dtxver";
            dtxver.ReadOnly = true;
            dtxver.Size = new Size(59, 21);
            dtxver.TabIndex = 12;
            dtxver.TabStop = false;
            dtxver.Text = "rallato_ver";
            freespace.BackColor = SystemColors.Control;
            freespace.Cursor = Cursors.No;
            freespace.Location = new Point(160, 124);
            freespace.Name = "freespace";
            freespace.ReadOnly = true;
            freespace.Size = new Size(130, 21);
            freespace.TabIndex = 11;
            freespace.TabStop = false;
            freespace.Text = "free_space";
            commonfolder.BackColor = SystemColors.Control;
            commonfolder.Cursor = Cursors.No;
            commonfolder.Location = new Point(160, 90);
            commonfolder.Name = "commonfolder";
            commonfolder.ReadOnly = true;
            commonfolder.Size = new Size(322, 21);
            commonfolder.TabIndex = 9;
            commonfolder.TabStop = false;
            commonfolder.Text = "common_dir";
            dbserver.BackColor = SystemColors.Control;
            dbserver.Cursor = Cursors.No;
            dbserver.Location = new Point(160, 58);
            dbserver.Name = "dbserver";
            dbserver.ReadOnly = true;
            dbserver.Size = new Size(322, 21);
            dbserver.TabIndex = 8;
            dbserver.TabStop = false;
            dbserver.Text = "db_server";
            wkstname.BackColor = SystemColors.Control;
            wkstname.Cursor = Cursors.No;
            wkstname.Location = new Point(160, 26);
            wkstname.Name = "wkstname";
            wkstname.ReadOnly = true;
            wkstname.Size = new Size(118, 21);
            wkstname.TabIndex = 7;
            wkstname.TabStop = false;
            wkstname.Text = "ws_name";
            RallatoVerLabel.AutoSize = true;
            RallatoVerLabel.Location = new Point(284, 29);
            RallatoVerLabel.Name = "RallatoVerLabel";
            RallatoVerLabel.Size = new Size(136, 15);
            RallatoVerLabel.TabIndex = 6;
            RallatoVerLabel.Text = "Current Pelnero Version:";
            FSDrvLabel.AutoSize = true;
            FSDrvLabel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FSDrvLabel.Location = new Point(6, 129);
            FSDrvLabel.Name = "FSDrvLabel";
            FSDrvLabel.Size = new Size(139, 13);
            FSDrvLabel.TabIndex = 4;
            FSDrvLabel.Text = "Free Space on Server Drive";
            CommonDirLabel.AutoSize = true;
            CommonDirLabel.Location = new Point(6, 93);
            CommonDirLabel.Name = "CommonDirLabel";
            CommonDirLabel.Size = new Size(112, 15);
            CommonDirLabel.TabIndex = 2;
            CommonDirLabel.Text = "Common Directory:";
            DBSrvLabel.AutoSize = true;
            DBSrvLabel.Location = new Point(6, 61);
            DBSrvLabel.Name = "DBSrvLabel";
            DBSrvLabel.Size = new Size(101, 15);
            DBSrvLabel.TabIndex = 1;
            DBSrvLabel.Text = "Database Server:";
            WSNameLabel.AutoSize = true;
            WSNameLabel.Location = new Point(6, 29);
            WSNameLabel.Name = "WSNameLabel";
            WSNameLabel.Size = new Size(111, 15);
            WSNameLabel.TabIndex = 0;
            WSNameLabel.Text = "Workstation Name:";
            label2.AutoSize = true;
            label2.Location = new Point(83, 252);
            label2.Name = "label2";
            label2.Size = new Size(448, 13);
            label2.TabIndex = 6;
            label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support at 1-800-555-0100";
            label3.AutoSize = true;
            label3.Location = new Point(163, 283);
            label3.Name = "label3";
            label3.Size = new Size(50, 13);
            label3.TabIndex = 7;
            label3.Text = "Passkey:";
            passkey.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            passkey.Location = new Point(219, 278);
            passkey.Name = "passkey";
            passkey.Size = new Size(181, 23);
            passkey.TabIndex = 0;
            passkey.Text = "MMMMMMMM";
            passkey.TextChanged += Passkey_TextChanged;
            CreateSShotButton.Enabled = false;
            CreateSShotButton.Location = new Point(176, 309);
            CreateSShotButton.Name = "CreateSShotButton";
            CreateSShotButton.Size = new Size(75, 23);
            CreateSShotButton.TabIndex = 2;
            CreateSShotButton.Text = "&Create";
            CreateSShotButton.UseVisualStyleBackColor = true;
            CreateSShotButton.Click += CreateSShotButton_Click;
            CancelSShotButton.DialogResult = DialogResult.Cancel;
            CancelSShotButton.Location = new Point(311, 309);
            CancelSShotButton.Name = "CancelSShotButton";
            CancelSShotButton.Size = new Size(75, 23);
            CancelSShotButton.TabIndex = 3;
            CancelSShotButton.Text = "Cancel";
            CancelSShotButton.UseVisualStyleBackColor = true;
            CancelSShotButton.Click += CancelSShotButton_Click;
            pictureBox1.Image = Resources.warning;
            pictureBox1.Location = new Point(12, 28);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(50, 50);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = CancelSShotButton;
            ClientSize = new Size(563, 342);
            ControlBox = false;
            Controls.Add(pictureBox1);
            Controls.Add(CancelSShotButton);
            Controls.Add(CreateSShotButton);
            Controls.Add(passkey);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(SIgroupBox);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SShotCreate";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pelnero Snapshot - Create";
            SIgroupBox.ResumeLayout(false);
            SIgroupBox.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
