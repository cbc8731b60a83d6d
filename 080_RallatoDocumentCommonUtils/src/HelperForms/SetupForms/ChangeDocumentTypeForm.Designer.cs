namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
    partial class ChangeDocumentTypeForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this._newCategoryTextBox = new Rallato.Controls.CueTextBox();
            this._defaultClaimTypeLabel = new System.Windows.Forms.Label();
            this._x12CategoryCombo = new System.Windows.Forms.ComboBox();
            this._cancleButton = new System.Windows.Forms.Button();
            this._okayButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Description:";
            // 
            // _newCategoryTextBox
            // 
            this._newCategoryTextBox.CueText = "Description Required";
            this._newCategoryTextBox.Location = new System.Drawing.Point(8, 27);
            this._newCategoryTextBox.Name = "_newCategoryTextBox";
            this._newCategoryTextBox.Size = new System.Drawing.Size(244, 20);
            this._newCategoryTextBox.TabIndex = 10;
            // 
            // _defaultClaimTypeLabel
            // 
            this._defaultClaimTypeLabel.AutoSize = true;
            this._defaultClaimTypeLabel.Location = new System.Drawing.Point(257, 9);
            this._defaultClaimTypeLabel.Name = "_defaultClaimTypeLabel";
            this._defaultClaimTypeLabel.Size = new System.Drawing.Size(156, 13);
            this._defaultClaimTypeLabel.TabIndex = 14;
            this._defaultClaimTypeLabel.Text = "Default Claim Attachment Type:";
            // 
            // _x12CategoryCombo
            // 
            this._x12CategoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._x12CategoryCombo.FormattingEnabled = true;
            this._x12CategoryCombo.Location = new System.Drawing.Point(259, 26);
            this._x12CategoryCombo.Name = "_x12CategoryCombo";
            this._x12CategoryCombo.Size = new System.Drawing.Size(198, 21);
            this._x12CategoryCombo.TabIndex = 13;
            // 
            // _cancleButton
            // 
            this._cancleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancleButton.Location = new System.Drawing.Point(383, 53);
            this._cancleButton.Name = "_cancleButton";
            this._cancleButton.Size = new System.Drawing.Size(75, 23);
            this._cancleButton.TabIndex = 15;
            this._cancleButton.Text = "&Cancel";
            this._cancleButton.UseVisualStyleBackColor = true;
            // 
            // _okayButton
            // 
            this._okayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okayButton.Location = new System.Drawing.Point(302, 53);
            this._okayButton.Name = "_okayButton";
            this._okayButton.Size = new System.Drawing.Size(75, 23);
            this._okayButton.TabIndex = 16;
            this._okayButton.Text = "&OK";
            this._okayButton.UseVisualStyleBackColor = true;
            // 
            // ChangeDocumentTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 78);
            this.ControlBox = false;
            this.Controls.Add(this._okayButton);
            this.Controls.Add(this._cancleButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._newCategoryTextBox);
            this.Controls.Add(this._defaultClaimTypeLabel);
            this.Controls.Add(this._x12CategoryCombo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeDocumentTypeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ChangeDocumentTypeForm";
            this.Load += new System.EventHandler(this.ChangeDocumentTypeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private Rallato.Controls.CueTextBox _newCategoryTextBox;
        private System.Windows.Forms.Label _defaultClaimTypeLabel;
        private System.Windows.Forms.ComboBox _x12CategoryCombo;
        private System.Windows.Forms.Button _cancleButton;
        private System.Windows.Forms.Button _okayButton;
    }
}
