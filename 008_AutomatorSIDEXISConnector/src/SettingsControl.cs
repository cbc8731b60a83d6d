/*
 * Lets the user edit four connector settings (SIDEXIS path, mailbox folder and the two mailbox
 * file names) in a panel hosted on a form. The constructor copies the current values from
 * ConnectorSettings into text boxes. The Load handler then hooks the host form's FormClosing
 * event, and only a close with DialogResult.OK writes the text boxes back, so cancelling discards
 * edits. The two Browse buttons fill their path box from a folder dialog without saving anything
 * themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.SIDEXISConnector
{
    public class SettingsControl : UserControl
    {
		/// <summary>
		/// Owns the ToolTip created in InitializeComponent, and Dispose releases both together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelSidexisPath;
		private System.Windows.Forms.TextBox textBoxSidexisPath;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button buttonSidexisPathBrowse;
		private System.Windows.Forms.Button buttonMailboxPathBrowse;
		private System.Windows.Forms.TextBox textBoxMailboxPath;
		private System.Windows.Forms.Label labelMailboxPath;
		private System.Windows.Forms.Label labelSlidaMailbox;
		private System.Windows.Forms.TextBox textBoxSlidaMailbox;
		private System.Windows.Forms.TextBox textBoxSmartImgeMailbox;
		private System.Windows.Forms.Label labelSmartImageMailbox;

		public SettingsControl()
        {
            this.InitializeComponent();

			this.textBoxSidexisPath.Text = ConnectorSettings.SidexisPath;
			this.textBoxMailboxPath.Text = ConnectorSettings.MailboxPath;
			this.textBoxSlidaMailbox.Text = ConnectorSettings.MailboxFile;
			this.textBoxSmartImgeMailbox.Text = ConnectorSettings.SmartImageMailboxFile;
		}

        private void SettingsControl_Load(object sender, EventArgs e)
        {
            // ParentForm is only known once the control sits on a form, so the hook is attached
            // here rather than in the constructor; with no parent form at Load, edits are never
            // saved.
            if(this.ParentForm != null)
                this.ParentForm.FormClosing += new FormClosingEventHandler(ParentForm_FormClosing);
        }

        void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Text is saved exactly as typed, with no check that the folders or files exist.
            if (this.ParentForm == null || this.ParentForm.DialogResult != DialogResult.OK)
                return;

			ConnectorSettings.SidexisPath = textBoxSidexisPath.Text;
			ConnectorSettings.MailboxPath = textBoxMailboxPath.Text;
			ConnectorSettings.MailboxFile = textBoxSlidaMailbox.Text;
			ConnectorSettings.SmartImageMailboxFile = textBoxSmartImgeMailbox.Text;
		}

		private void buttonSidexisPathBrowse_Click(object sender, EventArgs e)
		{
			using (var dialog = new FolderBrowserDialog())
			{
				dialog.Description = "Select the SIDEXIS executable path.";
				// The dialog starts at the current text only when it names an existing folder;
				// otherwise it opens at its default location.
				if (System.IO.Directory.Exists(textBoxSidexisPath.Text))
					dialog.SelectedPath = textBoxSidexisPath.Text;
				dialog.ShowNewFolderButton = false;

				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxSidexisPath.Text = dialog.SelectedPath;
				}
			}
		}

		private void buttonMailboxPathBrowse_Click(object sender, EventArgs e)
		{
			using (var dialog = new FolderBrowserDialog())
			{
				dialog.Description = "Select the Mailbox folder.";
				if (System.IO.Directory.Exists(textBoxMailboxPath.Text))
					dialog.SelectedPath = textBoxMailboxPath.Text;

				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					textBoxMailboxPath.Text = dialog.SelectedPath;
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.labelSidexisPath = new System.Windows.Forms.Label();
			this.textBoxSidexisPath = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.buttonSidexisPathBrowse = new System.Windows.Forms.Button();
			this.buttonMailboxPathBrowse = new System.Windows.Forms.Button();
			this.textBoxMailboxPath = new System.Windows.Forms.TextBox();
			this.labelMailboxPath = new System.Windows.Forms.Label();
			this.labelSlidaMailbox = new System.Windows.Forms.Label();
			this.textBoxSlidaMailbox = new System.Windows.Forms.TextBox();
			this.textBoxSmartImgeMailbox = new System.Windows.Forms.TextBox();
			this.labelSmartImageMailbox = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelSidexisPath
			// 
			this.labelSidexisPath.AutoSize = true;
			this.labelSidexisPath.Location = new System.Drawing.Point(6, 3);
			this.labelSidexisPath.Name = "labelSidexisPath";
			this.labelSidexisPath.Size = new System.Drawing.Size(68, 13);
			this.labelSidexisPath.TabIndex = 0;
			this.labelSidexisPath.Text = "Sidexis Path:";
			// 
			// textBoxSidexisPath
			// 
			this.textBoxSidexisPath.Location = new System.Drawing.Point(6, 19);
			this.textBoxSidexisPath.Name = "textBoxSidexisPath";
			this.textBoxSidexisPath.Size = new System.Drawing.Size(227, 20);
			this.textBoxSidexisPath.TabIndex = 1;
			this.toolTip.SetToolTip(this.textBoxSidexisPath, "Set the path that contains the SIDEXIS executable file.");
			// 
			// buttonSidexisPathBrowse
			// 
			this.buttonSidexisPathBrowse.Location = new System.Drawing.Point(239, 17);
			this.buttonSidexisPathBrowse.Name = "buttonSidexisPathBrowse";
			this.buttonSidexisPathBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonSidexisPathBrowse.TabIndex = 2;
			this.buttonSidexisPathBrowse.Text = "Browse";
			this.toolTip.SetToolTip(this.buttonSidexisPathBrowse, "Browse for the SIDEXIS path.");
			this.buttonSidexisPathBrowse.UseVisualStyleBackColor = true;
			this.buttonSidexisPathBrowse.Click += new System.EventHandler(this.buttonSidexisPathBrowse_Click);
			// 
			// buttonMailboxPathBrowse
			// 
			this.buttonMailboxPathBrowse.Location = new System.Drawing.Point(239, 56);
			this.buttonMailboxPathBrowse.Name = "buttonMailboxPathBrowse";
			this.buttonMailboxPathBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonMailboxPathBrowse.TabIndex = 5;
			this.buttonMailboxPathBrowse.Text = "Browse";
			this.toolTip.SetToolTip(this.buttonMailboxPathBrowse, "Browse for the Mailbox path.");
			this.buttonMailboxPathBrowse.UseVisualStyleBackColor = true;
			this.buttonMailboxPathBrowse.Click += new System.EventHandler(this.buttonMailboxPathBrowse_Click);
			// 
			// textBoxMailboxPath
			// 
			this.textBoxMailboxPath.Location = new System.Drawing.Point(6, 58);
			this.textBoxMailboxPath.Name = "textBoxMailboxPath";
			this.textBoxMailboxPath.Size = new System.Drawing.Size(227, 20);
			this.textBoxMailboxPath.TabIndex = 4;
			this.toolTip.SetToolTip(this.textBoxMailboxPath, "Set the path that contains the Mailbox files.");
			// 
			// labelMailboxPath
			// 
			this.labelMailboxPath.AutoSize = true;
			this.labelMailboxPath.Location = new System.Drawing.Point(6, 42);
			this.labelMailboxPath.Name = "labelMailboxPath";
			this.labelMailboxPath.Size = new System.Drawing.Size(71, 13);
			this.labelMailboxPath.TabIndex = 3;
			this.labelMailboxPath.Text = "Mailbox Path:";
			// 
			// labelSlidaMailbox
			// 
			this.labelSlidaMailbox.AutoSize = true;
			this.labelSlidaMailbox.Location = new System.Drawing.Point(6, 81);
			this.labelSlidaMailbox.Name = "labelSlidaMailbox";
			this.labelSlidaMailbox.Size = new System.Drawing.Size(80, 13);
			this.labelSlidaMailbox.TabIndex = 6;
			this.labelSlidaMailbox.Text = "SLIDA Mailbox:";
			// 
			// textBoxSlidaMailbox
			// 
			this.textBoxSlidaMailbox.Location = new System.Drawing.Point(9, 97);
			this.textBoxSlidaMailbox.Name = "textBoxSlidaMailbox";
			this.textBoxSlidaMailbox.Size = new System.Drawing.Size(149, 20);
			this.textBoxSlidaMailbox.TabIndex = 7;
			this.toolTip.SetToolTip(this.textBoxSlidaMailbox, "The SIDEXIS Mailbox file name.");
			// 
			// textBoxSmartImgeMailbox
			// 
			this.textBoxSmartImgeMailbox.Location = new System.Drawing.Point(164, 97);
			this.textBoxSmartImgeMailbox.Name = "textBoxSmartImgeMailbox";
			this.textBoxSmartImgeMailbox.Size = new System.Drawing.Size(150, 20);
			this.textBoxSmartImgeMailbox.TabIndex = 9;
			this.toolTip.SetToolTip(this.textBoxSmartImgeMailbox, "The Smart Image Mailbox file name.");
			// 
			// labelSmartImageMailbox
			// 
			this.labelSmartImageMailbox.AutoSize = true;
			this.labelSmartImageMailbox.Location = new System.Drawing.Point(164, 81);
			this.labelSmartImageMailbox.Name = "labelSmartImageMailbox";
			this.labelSmartImageMailbox.Size = new System.Drawing.Size(108, 13);
			this.labelSmartImageMailbox.TabIndex = 8;
			this.labelSmartImageMailbox.Text = "Smart Image Mailbox:";
			// 
			// SettingsControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.Controls.Add(this.labelSmartImageMailbox);
			this.Controls.Add(this.textBoxSmartImgeMailbox);
			this.Controls.Add(this.textBoxSlidaMailbox);
			this.Controls.Add(this.labelSlidaMailbox);
			this.Controls.Add(this.buttonMailboxPathBrowse);
			this.Controls.Add(this.textBoxMailboxPath);
			this.Controls.Add(this.labelMailboxPath);
			this.Controls.Add(this.buttonSidexisPathBrowse);
			this.Controls.Add(this.textBoxSidexisPath);
			this.Controls.Add(this.labelSidexisPath);
			this.Name = "SettingsControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(320, 240);
			this.Load += new System.EventHandler(this.SettingsControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion
	}
}
