using System;
using System.ComponentModel;
using Automator.Controls;

namespace Automator.AttachmentProvider
{
    partial class AttachmentPickerDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAttach = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.previewPanel = new FilteredPreviewPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(897, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Don\'t Attach";
            this.toolTip.SetToolTip(this.buttonCancel, "Cancel claim attachment");
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonAttach
            // 
            this.buttonAttach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAttach.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAttach.Enabled = false;
            this.buttonAttach.Location = new System.Drawing.Point(796, 8);
            this.buttonAttach.Name = "buttonAttach";
            this.buttonAttach.Size = new System.Drawing.Size(95, 23);
            this.buttonAttach.TabIndex = 0;
            this.buttonAttach.Text = "Attach Image(s)";
            this.toolTip.SetToolTip(this.buttonAttach, "Attach any selected images to the claim");
            this.buttonAttach.UseVisualStyleBackColor = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonAttach);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 468);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1004, 43);
            this.panelButtons.TabIndex = 5;
            // 
            // previewPanel
            // 
            this.previewPanel.AllowPreviewSelection = true;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(1004, 468);
            this.previewPanel.TabIndex = 6;
            this.previewPanel.RequestUncachedPreviews += new System.EventHandler(this.previewPanel_RequestUncachedPreviews);
            this.previewPanel.PreviewClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewClick);
            this.previewPanel.RequestPreferencesDialog += new System.EventHandler(this.previewPanel_RequestPreferencesDialog);
            // 
            // AttachmentPickerDialog
            // 
            this.AcceptButton = this.buttonAttach;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(1004, 511);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(220, 280);
            this.Name = "AttachmentPickerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Smart Image Attachment";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonAttach;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel panelButtons;
        private FilteredPreviewPanel previewPanel;
    }
}
