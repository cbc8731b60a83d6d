using Rallato.Controls.Core.Buttons;

namespace Rallato.AttachmentAPI.UI
{
    partial class SourceSettingsControl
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
            this._providerSourceName = new System.Windows.Forms.Label();
            this._sourceEnabledButton = new System.Windows.Forms.CheckBox();
            this._settingsButton = new Rallato.Controls.Core.Buttons.SettingsButton();
            this.SuspendLayout();
            // 
            // _providerSourceName
            // 
            this._providerSourceName.AutoSize = true;
            this._providerSourceName.Location = new System.Drawing.Point(2, 6);
            this._providerSourceName.Name = "_providerSourceName";
            this._providerSourceName.Size = new System.Drawing.Size(160, 13);
            this._providerSourceName.TabIndex = 0;
            this._providerSourceName.Text = "Attachment Provider Name Here";
            // 
            // _sourceEnabledButton
            // 
            this._sourceEnabledButton.Appearance = System.Windows.Forms.Appearance.Button;
            this._sourceEnabledButton.AutoSize = true;
            this._sourceEnabledButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._sourceEnabledButton.Location = new System.Drawing.Point(247, 2);
            this._sourceEnabledButton.Name = "_sourceEnabledButton";
            this._sourceEnabledButton.Size = new System.Drawing.Size(56, 23);
            this._sourceEnabledButton.TabIndex = 3;
            this._sourceEnabledButton.Text = "Enabled";
            this._sourceEnabledButton.UseVisualStyleBackColor = true;
            // 
            // _settingsButton
            // 
            this._settingsButton.LabelText = "";
            this._settingsButton.Location = new System.Drawing.Point(307, 0);
            this._settingsButton.Margin = new System.Windows.Forms.Padding(2);
            this._settingsButton.Name = "_settingsButton";
            this._settingsButton.Size = new System.Drawing.Size(25, 23);
            this._settingsButton.TabIndex = 4;
            this._settingsButton.Click += new System.EventHandler(this.SettingsButton_Click);
            // 
            // SourceSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._settingsButton);
            this.Controls.Add(this._sourceEnabledButton);
            this.Controls.Add(this._providerSourceName);
            this.Name = "SourceSettingsControl";
            this.Size = new System.Drawing.Size(332, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _providerSourceName;
        private System.Windows.Forms.CheckBox _sourceEnabledButton;
        private SettingsButton _settingsButton;
    }
}
