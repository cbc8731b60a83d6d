using System;
using System.Linq;

namespace Rallato.Office.API.ProcedureCodes.Views
{
    using System.Windows.Forms;
    using Rallato.Controls.Core.Buttons;

    partial class ApptReasonEditView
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApptReasonEditView));
            this._currentAdaCodeLabel = new System.Windows.Forms.Label();
            this._replacementAdaCodeLabel = new System.Windows.Forms.Label();
            this._selectedReplacementCodeLabel = new System.Windows.Forms.Label();
            this._currentDescriptionLabel = new System.Windows.Forms.Label();
            this._replacementDescriptionLabel = new System.Windows.Forms.Label();
            this._apptReasonsDecriptionLabel = new System.Windows.Forms.Label();
            this._currentDescriptionTextBox = new System.Windows.Forms.TextBox();
            this._apptReasonDescriptionTextBox = new System.Windows.Forms.TextBox();
            this._selectProcedureCodeButton = new Rallato.Controls.Core.Buttons.CheveronButton();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._currentAdaCodeTextBox = new System.Windows.Forms.TextBox();
            this._replacementAdaCodeTextBox = new System.Windows.Forms.TextBox();
            this._footerFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._headerLabel = new System.Windows.Forms.Label();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._replacementDescriptionTextBox = new System.Windows.Forms.TextBox();
            this._selectProcdureCodeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._footerFlowLayoutPanel.SuspendLayout();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _currentAdaCodeLabel
            // 
            this._currentAdaCodeLabel.AutoSize = true;
            this._currentAdaCodeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._currentAdaCodeLabel.Location = new System.Drawing.Point(8, 5);
            this._currentAdaCodeLabel.Name = "_currentAdaCodeLabel";
            this._currentAdaCodeLabel.Size = new System.Drawing.Size(52, 26);
            this._currentAdaCodeLabel.TabIndex = 1;
            this._currentAdaCodeLabel.Text = "{0} Code:";
            this._currentAdaCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _replacementAdaCodeLabel
            // 
            this._replacementAdaCodeLabel.AutoSize = true;
            this._replacementAdaCodeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._replacementAdaCodeLabel.Location = new System.Drawing.Point(8, 64);
            this._replacementAdaCodeLabel.Name = "_replacementAdaCodeLabel";
            this._replacementAdaCodeLabel.Size = new System.Drawing.Size(52, 26);
            this._replacementAdaCodeLabel.TabIndex = 5;
            this._replacementAdaCodeLabel.Text = "&{0} Code:";
            this._replacementAdaCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _selectedReplacementCodeLabel
            // 
            this._selectedReplacementCodeLabel.AutoSize = true;
            this._tableLayoutPanel.SetColumnSpan(this._selectedReplacementCodeLabel, 2);
            this._selectedReplacementCodeLabel.Location = new System.Drawing.Point(8, 41);
            this._selectedReplacementCodeLabel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._selectedReplacementCodeLabel.Name = "_selectedReplacementCodeLabel";
            this._selectedReplacementCodeLabel.Size = new System.Drawing.Size(140, 13);
            this._selectedReplacementCodeLabel.TabIndex = 4;
            this._selectedReplacementCodeLabel.Text = "Selected replacement code:";
            // 
            // _currentDescriptionLabel
            // 
            this._currentDescriptionLabel.AutoSize = true;
            this._currentDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._currentDescriptionLabel.Location = new System.Drawing.Point(166, 5);
            this._currentDescriptionLabel.Name = "_currentDescriptionLabel";
            this._currentDescriptionLabel.Size = new System.Drawing.Size(63, 26);
            this._currentDescriptionLabel.TabIndex = 2;
            this._currentDescriptionLabel.Text = "Description:";
            this._currentDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _replacementDescriptionLabel
            // 
            this._replacementDescriptionLabel.AutoSize = true;
            this._replacementDescriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._replacementDescriptionLabel.Location = new System.Drawing.Point(166, 64);
            this._replacementDescriptionLabel.Name = "_replacementDescriptionLabel";
            this._replacementDescriptionLabel.Size = new System.Drawing.Size(63, 26);
            this._replacementDescriptionLabel.TabIndex = 7;
            this._replacementDescriptionLabel.Text = "Description:";
            this._replacementDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _apptReasonsDecriptionLabel
            // 
            this._apptReasonsDecriptionLabel.AutoSize = true;
            this._tableLayoutPanel.SetColumnSpan(this._apptReasonsDecriptionLabel, 4);
            this._apptReasonsDecriptionLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._apptReasonsDecriptionLabel.Location = new System.Drawing.Point(8, 90);
            this._apptReasonsDecriptionLabel.Name = "_apptReasonsDecriptionLabel";
            this._apptReasonsDecriptionLabel.Size = new System.Drawing.Size(221, 26);
            this._apptReasonsDecriptionLabel.TabIndex = 10;
            this._apptReasonsDecriptionLabel.Text = "Appointment Reasons &Description:";
            this._apptReasonsDecriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _currentDescriptionTextBox
            // 
            this._currentDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._currentDescriptionTextBox.Location = new System.Drawing.Point(235, 8);
            this._currentDescriptionTextBox.Name = "_currentDescriptionTextBox";
            this._currentDescriptionTextBox.ReadOnly = true;
            this._currentDescriptionTextBox.Size = new System.Drawing.Size(208, 20);
            this._currentDescriptionTextBox.TabIndex = 3;
            // 
            // _apptReasonDescriptionTextBox
            // 
            this._apptReasonDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._apptReasonDescriptionTextBox.Location = new System.Drawing.Point(235, 93);
            this._apptReasonDescriptionTextBox.MaxLength = 12;
            this._apptReasonDescriptionTextBox.Name = "_apptReasonDescriptionTextBox";
            this._apptReasonDescriptionTextBox.Size = new System.Drawing.Size(208, 20);
            this._apptReasonDescriptionTextBox.TabIndex = 11;
            this._apptReasonDescriptionTextBox.TextChanged += new System.EventHandler(this.OnApptReasonDescriptionTextBoxTextChanged);
            // 
            // _selectProcedureCodeButton
            // 
            this._selectProcedureCodeButton.Location = new System.Drawing.Point(446, 64);
            this._selectProcedureCodeButton.Margin = new System.Windows.Forms.Padding(0);
            this._selectProcedureCodeButton.Name = "_selectProcedureCodeButton";
            this._selectProcedureCodeButton.Size = new System.Drawing.Size(32, 24);
            this._selectProcedureCodeButton.TabIndex = 9;
            this._selectProcdureCodeToolTip.SetToolTip(this._selectProcedureCodeButton, "Select Procedure Code (Ctrl + R)");
            this._selectProcedureCodeButton.UseVisualStyleBackColor = false;
            // 
            // _okButton
            // 
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(319, 8);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(400, 8);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _currentAdaCodeTextBox
            // 
            this._currentAdaCodeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._currentAdaCodeTextBox.Location = new System.Drawing.Point(66, 8);
            this._currentAdaCodeTextBox.Name = "_currentAdaCodeTextBox";
            this._currentAdaCodeTextBox.ReadOnly = true;
            this._currentAdaCodeTextBox.Size = new System.Drawing.Size(85, 20);
            this._currentAdaCodeTextBox.TabIndex = 2;
            // 
            // _replacementAdaCodeTextBox
            // 
            this._replacementAdaCodeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._replacementAdaCodeTextBox.Location = new System.Drawing.Point(66, 67);
            this._replacementAdaCodeTextBox.MaxLength = 5;
            this._replacementAdaCodeTextBox.Name = "_replacementAdaCodeTextBox";
            this._replacementAdaCodeTextBox.Size = new System.Drawing.Size(85, 20);
            this._replacementAdaCodeTextBox.TabIndex = 6;
            this._replacementAdaCodeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnReplacementAdaCodeTextBoxValidating);
            // 
            // _footerFlowLayoutPanel
            // 
            this._footerFlowLayoutPanel.AutoSize = true;
            this._footerFlowLayoutPanel.Controls.Add(this._cancelButton);
            this._footerFlowLayoutPanel.Controls.Add(this._okButton);
            this._footerFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footerFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._footerFlowLayoutPanel.Location = new System.Drawing.Point(0, 172);
            this._footerFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this._footerFlowLayoutPanel.MinimumSize = new System.Drawing.Size(464, 38);
            this._footerFlowLayoutPanel.Name = "_footerFlowLayoutPanel";
            this._footerFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this._footerFlowLayoutPanel.Size = new System.Drawing.Size(484, 39);
            this._footerFlowLayoutPanel.TabIndex = 1;
            // 
            // _headerLabel
            // 
            this._headerLabel.AutoSize = true;
            this._headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this._headerLabel.Location = new System.Drawing.Point(0, 0);
            this._headerLabel.Name = "_headerLabel";
            this._headerLabel.Padding = new System.Windows.Forms.Padding(5, 10, 0, 10);
            this._headerLabel.Size = new System.Drawing.Size(366, 33);
            this._headerLabel.TabIndex = 0;
            this._headerLabel.Text = "The following procedure code has been removed from the {0} {1} code set.";
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.ColumnCount = 6;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.11773F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 2.940891F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.94138F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this._apptReasonDescriptionTextBox, 4, 3);
            this._tableLayoutPanel.Controls.Add(this._selectProcedureCodeButton, 5, 2);
            this._tableLayoutPanel.Controls.Add(this._replacementAdaCodeLabel, 0, 2);
            this._tableLayoutPanel.Controls.Add(this._currentAdaCodeLabel, 0, 0);
            this._tableLayoutPanel.Controls.Add(this._currentAdaCodeTextBox, 1, 0);
            this._tableLayoutPanel.Controls.Add(this._replacementDescriptionLabel, 3, 2);
            this._tableLayoutPanel.Controls.Add(this._replacementDescriptionTextBox, 4, 2);
            this._tableLayoutPanel.Controls.Add(this._currentDescriptionLabel, 3, 0);
            this._tableLayoutPanel.Controls.Add(this._currentDescriptionTextBox, 4, 0);
            this._tableLayoutPanel.Controls.Add(this._selectedReplacementCodeLabel, 0, 1);
            this._tableLayoutPanel.Controls.Add(this._replacementAdaCodeTextBox, 1, 2);
            this._tableLayoutPanel.Controls.Add(this._apptReasonsDecriptionLabel, 0, 3);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 33);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.Padding = new System.Windows.Forms.Padding(5);
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(484, 139);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // _replacementDescriptionTextBox
            // 
            this._replacementDescriptionTextBox.Dock = System.Windows.Forms.DockStyle.Right;
            this._replacementDescriptionTextBox.Location = new System.Drawing.Point(241, 67);
            this._replacementDescriptionTextBox.Name = "_replacementDescriptionTextBox";
            this._replacementDescriptionTextBox.ReadOnly = true;
            this._replacementDescriptionTextBox.Size = new System.Drawing.Size(202, 20);
            this._replacementDescriptionTextBox.TabIndex = 8;
            // 
            // ApptReasonEditView
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(484, 211);
            this.Controls.Add(this._tableLayoutPanel);
            this.Controls.Add(this._headerLabel);
            this.Controls.Add(this._footerFlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 250);
            this.Name = "ApptReasonEditView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Appointment Reason";
            this._footerFlowLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _currentAdaCodeLabel;
        private System.Windows.Forms.Label _replacementAdaCodeLabel;
        private System.Windows.Forms.Label _selectedReplacementCodeLabel;
        private System.Windows.Forms.Label _currentDescriptionLabel;
        private System.Windows.Forms.Label _replacementDescriptionLabel;
        private System.Windows.Forms.Label _apptReasonsDecriptionLabel;
        private System.Windows.Forms.TextBox _currentDescriptionTextBox;
        private System.Windows.Forms.TextBox _apptReasonDescriptionTextBox;
        private CheveronButton _selectProcedureCodeButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TextBox _currentAdaCodeTextBox;
        private System.Windows.Forms.TextBox _replacementAdaCodeTextBox;
        private System.Windows.Forms.FlowLayoutPanel _footerFlowLayoutPanel;
        private System.Windows.Forms.Label _headerLabel;
        private TableLayoutPanel _tableLayoutPanel;
        private TextBox _replacementDescriptionTextBox;
        private ToolTip _selectProcdureCodeToolTip;
    }
}
