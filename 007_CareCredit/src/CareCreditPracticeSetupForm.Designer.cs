namespace CareCredit
{
    partial class CareCreditPracticeSetupForm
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
            this.OkButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.MidTextBox = new System.Windows.Forms.TextBox();
            this.MidLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.interestedLabel = new System.Windows.Forms.Label();
            this.callLabel = new System.Windows.Forms.Label();
            this.toEnrollTodayLabel = new System.Windows.Forms.Label();
            this.providerCenterLinkLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkButton.Location = new System.Drawing.Point(315, 110);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 0;
            this.OkButton.Text = "OK";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(396, 110);
            this._cancelButton.Name = "CancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // MidTextBox
            // 
            this.MidTextBox.Location = new System.Drawing.Point(136, 17);
            this.MidTextBox.MaxLength = 16;
            this.MidTextBox.Name = "MidTextBox";
            this.MidTextBox.Size = new System.Drawing.Size(124, 20);
            this.MidTextBox.TabIndex = 2;
            this.MidTextBox.TextChanged += new System.EventHandler(this.MidTextBox_TextChanged);
            this.MidTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MidTextBox_KeyPress);
            // 
            // MidLabel
            // 
            this.MidLabel.AutoSize = true;
            this.MidLabel.Location = new System.Drawing.Point(23, 20);
            this.MidLabel.Name = "MidLabel";
            this.MidLabel.Size = new System.Drawing.Size(109, 13);
            this.MidLabel.TabIndex = 4;
            this.MidLabel.Text = "Merchant ID Number:";
            // 
            // interestedLabel
            // 
            this.interestedLabel.AutoSize = true;
            this.interestedLabel.Location = new System.Drawing.Point(22, 50);
            this.interestedLabel.MaximumSize = new System.Drawing.Size(450, 20);
            this.interestedLabel.Name = "interestedLabel";
            this.interestedLabel.Size = new System.Drawing.Size(396, 13);
            this.interestedLabel.TabIndex = 5;
            this.interestedLabel.Text = "Interested in maximizing treatment acceptance by becoming a CareCredit provider?" +
    "";
            // 
            // callLabel
            // 
            this.callLabel.AutoSize = true;
            this.callLabel.Location = new System.Drawing.Point(22, 76);
            this.callLabel.MinimumSize = new System.Drawing.Size(132, 13);
            this.callLabel.Name = "callLabel";
            this.callLabel.Size = new System.Drawing.Size(132, 13);
            this.callLabel.TabIndex = 6;
            this.callLabel.Text = "<modify in code>";
            // 
            // toEnrollTodayLabel
            // 
            this.toEnrollTodayLabel.AutoSize = true;
            this.toEnrollTodayLabel.Location = new System.Drawing.Point(380, 76);
            this.toEnrollTodayLabel.MinimumSize = new System.Drawing.Size(76, 13);
            this.toEnrollTodayLabel.Name = "toEnrollTodayLabel";
            this.toEnrollTodayLabel.Size = new System.Drawing.Size(76, 13);
            this.toEnrollTodayLabel.TabIndex = 7;
            this.toEnrollTodayLabel.Text = "to enroll today.";
            // 
            // providerCenterLinkLabel
            // 
            this.providerCenterLinkLabel.AutoSize = true;
            this.providerCenterLinkLabel.Location = new System.Drawing.Point(163, 76);
            this.providerCenterLinkLabel.MinimumSize = new System.Drawing.Size(191, 13);
            this.providerCenterLinkLabel.Name = "providerCenterLinkLabel";
            this.providerCenterLinkLabel.Size = new System.Drawing.Size(191, 13);
            this.providerCenterLinkLabel.TabIndex = 8;
            this.providerCenterLinkLabel.TabStop = true;
            this.providerCenterLinkLabel.Text = "<modify in code>";
            this.providerCenterLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // CareCreditPracticeSetupForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 145);
            this.ControlBox = false;
            this.Controls.Add(this.providerCenterLinkLabel);
            this.Controls.Add(this.toEnrollTodayLabel);
            this.Controls.Add(this.callLabel);
            this.Controls.Add(this.interestedLabel);
            this.Controls.Add(this.MidLabel);
            this.Controls.Add(this.MidTextBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CareCreditPracticeSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CareCredit Practice Setup";
            this.Load += new System.EventHandler(this.CareCreditPracticeSetupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TextBox MidTextBox;
        private System.Windows.Forms.Label MidLabel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label interestedLabel;
        private System.Windows.Forms.Label callLabel;
        private System.Windows.Forms.Label toEnrollTodayLabel;
        private System.Windows.Forms.LinkLabel providerCenterLinkLabel;
    }
}
