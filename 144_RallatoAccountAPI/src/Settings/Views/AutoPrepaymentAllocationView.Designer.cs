namespace Rallato.AccountAPI.Settings.Views
{
    partial class AutoPrepaymentAllocationView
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
            this._mainGroupBox = new System.Windows.Forms.GroupBox();
            this.chEnableAutoAlloc = new System.Windows.Forms.CheckBox();
            this._defaultProviderLabel = new System.Windows.Forms.Label();
            this._providersComboBox = new Rallato.Controls.SearchableComboBox();
            this._mainGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainGroupBox
            // 
            this._mainGroupBox.AutoSize = true;
            this._mainGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._mainGroupBox.Controls.Add(this.chEnableAutoAlloc);
            this._mainGroupBox.Controls.Add(this._defaultProviderLabel);
            this._mainGroupBox.Controls.Add(this._providersComboBox);
            this._mainGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this._mainGroupBox.Location = new System.Drawing.Point(0, 0);
            this._mainGroupBox.Name = "_mainGroupBox";
            this._mainGroupBox.Size = new System.Drawing.Size(337, 92);
            this._mainGroupBox.TabIndex = 0;
            this._mainGroupBox.TabStop = false;
            this._mainGroupBox.Text = "Automatic Pre-Payment Allocation";
            // 
            // chEnableAutoAlloc
            // 
            this.chEnableAutoAlloc.AutoSize = true;
            this.chEnableAutoAlloc.Location = new System.Drawing.Point(9, 19);
            this.chEnableAutoAlloc.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.chEnableAutoAlloc.Name = "chEnableAutoAlloc";
            this.chEnableAutoAlloc.Size = new System.Drawing.Size(221, 17);
            this.chEnableAutoAlloc.TabIndex = 0;
            this.chEnableAutoAlloc.Text = "&Enable Automatic Pre-Payment Allocation";
            this.chEnableAutoAlloc.UseVisualStyleBackColor = true;
            // 
            // _defaultProviderLabel
            // 
            this._defaultProviderLabel.AutoSize = true;
            this._defaultProviderLabel.Location = new System.Drawing.Point(24, 39);
            this._defaultProviderLabel.Margin = new System.Windows.Forms.Padding(21, 0, 12, 0);
            this._defaultProviderLabel.Name = "_defaultProviderLabel";
            this._defaultProviderLabel.Size = new System.Drawing.Size(195, 13);
            this._defaultProviderLabel.TabIndex = 2;
            this._defaultProviderLabel.Text = "Default &Pre-Payment Allocation Provider";
            // 
            // _providersComboBox
            // 
            this._providersComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._providersComboBox.FormattingEnabled = true;
            this._providersComboBox.Location = new System.Drawing.Point(27, 58);
            this._providersComboBox.Margin = new System.Windows.Forms.Padding(0);
            this._providersComboBox.Name = "_providersComboBox";
            this._providersComboBox.Size = new System.Drawing.Size(292, 21);
            this._providersComboBox.TabIndex = 3;
            this._providersComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.OnProvidersComboBoxFormat);
            this._providersComboBox.SelectedValueChanged += new System.EventHandler(this.OnProvidersComboBoxSelectedValueChanged);
            this._providersComboBox.SizeChanged += new System.EventHandler(this.OnProvidersComboBoxSizeChanged);
            // 
            // AutoPrepaymentAllocationView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mainGroupBox);
            this.Name = "AutoPrepaymentAllocationView";
            this.Size = new System.Drawing.Size(337, 92);
            this._mainGroupBox.ResumeLayout(false);
            this._mainGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox _mainGroupBox;
        private System.Windows.Forms.Label _defaultProviderLabel;
        private System.Windows.Forms.CheckBox chEnableAutoAlloc;
        private Controls.SearchableComboBox _providersComboBox;
    }
}
