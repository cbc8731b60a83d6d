namespace Pelnero.DorroRix.Gui.WinForms
{
    partial class SettingsView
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
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.groupBoxReceiptSettings = new System.Windows.Forms.GroupBox();
            this.signatureDeviceWarningLabel = new System.Windows.Forms.Label();
            this.signTransactionCheckBox = new System.Windows.Forms.CheckBox();
            this.comboBoxPrintOptions = new System.Windows.Forms.ComboBox();
            this.comboBoxAvailablePrinters = new System.Windows.Forms.ComboBox();
            this.labelPrintOptions = new System.Windows.Forms.Label();
            this.textBoxCustomReceiptFooter = new System.Windows.Forms.TextBox();
            this.checkBoxPrintCustomReceiptFooter = new System.Windows.Forms.CheckBox();
            this.labelReceiptPrinterHeader = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTipButton = new System.Windows.Forms.ToolTip(this.components);
            this.buttonLoadMonerisSite = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.PayFeatureTabControl = new System.Windows.Forms.TabControl();
            this.AccountAndDeviceTab = new System.Windows.Forms.TabPage();
            this.panelMerchantAccountSettings = new System.Windows.Forms.Panel();
            this.LedgerPostingOptionsTab = new System.Windows.Forms.TabPage();
            this.paymentAgreeementPaymentTypeComboBox = new System.Windows.Forms.ComboBox();
            this.paymentAgreementPaymentTypeLabel = new System.Windows.Forms.Label();
            this.paymentTypeListBox = new Rallato.Controls.Welvavel.WelvavelControl();
            this.olvColumn2 = ((Rallato.Controls.Welvavel.OLVColumn)(new Rallato.Controls.Welvavel.OLVColumn()));
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.paymentTypesPanel = new System.Windows.Forms.Panel();
            this.PaymentTypelabel = new System.Windows.Forms.Label();
            this.paymentAgreementPaymentTypePanel = new System.Windows.Forms.Panel();
            this.FeaturesTab = new System.Windows.Forms.TabPage();
            this.EnableInsurancePayButton = new System.Windows.Forms.Button();
            this.InsurancePayLabel = new System.Windows.Forms.Label();
            this.groupBoxReceiptSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.PayFeatureTabControl.SuspendLayout();
            this.AccountAndDeviceTab.SuspendLayout();
            this.LedgerPostingOptionsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTypeListBox)).BeginInit();
            this.FeaturesTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(405, 584);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 27);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(324, 584);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 27);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "OK";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // groupBoxReceiptSettings
            // 
            this.groupBoxReceiptSettings.Controls.Add(this.signatureDeviceWarningLabel);
            this.groupBoxReceiptSettings.Controls.Add(this.signTransactionCheckBox);
            this.groupBoxReceiptSettings.Controls.Add(this.comboBoxPrintOptions);
            this.groupBoxReceiptSettings.Controls.Add(this.comboBoxAvailablePrinters);
            this.groupBoxReceiptSettings.Controls.Add(this.labelPrintOptions);
            this.groupBoxReceiptSettings.Controls.Add(this.textBoxCustomReceiptFooter);
            this.groupBoxReceiptSettings.Controls.Add(this.checkBoxPrintCustomReceiptFooter);
            this.groupBoxReceiptSettings.Controls.Add(this.labelReceiptPrinterHeader);
            this.groupBoxReceiptSettings.Location = new System.Drawing.Point(9, 335);
            this.groupBoxReceiptSettings.Name = "groupBoxReceiptSettings";
            this.groupBoxReceiptSettings.Size = new System.Drawing.Size(441, 196);
            this.groupBoxReceiptSettings.TabIndex = 2;
            this.groupBoxReceiptSettings.TabStop = false;
            this.groupBoxReceiptSettings.Text = "Receipt Settings";
            // 
            // signatureDeviceWarningLabel
            // 
            this.signatureDeviceWarningLabel.BackColor = System.Drawing.SystemColors.Control;
            this.signatureDeviceWarningLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.signatureDeviceWarningLabel.ForeColor = System.Drawing.Color.Red;
            this.signatureDeviceWarningLabel.Image = global::Pelnero.DorroRix.Gui.WinForms.Properties.Resources.StatusAnnotations_Critical_16xLG_color;
            this.signatureDeviceWarningLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.signatureDeviceWarningLabel.Location = new System.Drawing.Point(239, 15);
            this.signatureDeviceWarningLabel.Name = "signatureDeviceWarningLabel";
            this.signatureDeviceWarningLabel.Size = new System.Drawing.Size(189, 34);
            this.signatureDeviceWarningLabel.TabIndex = 1;
            this.signatureDeviceWarningLabel.Text = "      Setup a signature device in the Office Manager preferences first";
            this.signatureDeviceWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // signTransactionCheckBox
            // 
            this.signTransactionCheckBox.AutoSize = true;
            this.signTransactionCheckBox.Location = new System.Drawing.Point(6, 19);
            this.signTransactionCheckBox.Name = "signTransactionCheckBox";
            this.signTransactionCheckBox.Size = new System.Drawing.Size(154, 17);
            this.signTransactionCheckBox.TabIndex = 0;
            this.signTransactionCheckBox.Text = "Sign with Signature Device";
            this.signTransactionCheckBox.UseVisualStyleBackColor = true;
            this.signTransactionCheckBox.CheckedChanged += new System.EventHandler(signTransactionCheckBox_CheckedChanged);
            // 
            // comboBoxPrintOptions
            // 
            this.comboBoxPrintOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintOptions.FormattingEnabled = true;
            this.comboBoxPrintOptions.Location = new System.Drawing.Point(158, 160);
            this.comboBoxPrintOptions.Name = "comboBoxPrintOptions";
            this.comboBoxPrintOptions.Size = new System.Drawing.Size(182, 21);
            this.comboBoxPrintOptions.TabIndex = 5;
            // 
            // comboBoxAvailablePrinters
            // 
            this.comboBoxAvailablePrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAvailablePrinters.FormattingEnabled = true;
            this.comboBoxAvailablePrinters.Location = new System.Drawing.Point(158, 124);
            this.comboBoxAvailablePrinters.Name = "comboBoxAvailablePrinters";
            this.comboBoxAvailablePrinters.Size = new System.Drawing.Size(182, 21);
            this.comboBoxAvailablePrinters.TabIndex = 4;
            // 
            // labelPrintOptions
            // 
            this.labelPrintOptions.AutoSize = true;
            this.labelPrintOptions.Location = new System.Drawing.Point(30, 163);
            this.labelPrintOptions.Name = "labelPrintOptions";
            this.labelPrintOptions.Size = new System.Drawing.Size(122, 13);
            this.labelPrintOptions.TabIndex = 5;
            this.labelPrintOptions.Text = "Receipt Printing Default:";
            // 
            // textBoxCustomReceiptFooter
            // 
            this.textBoxCustomReceiptFooter.AcceptsReturn = true;
            this.textBoxCustomReceiptFooter.Location = new System.Drawing.Point(24, 72);
            this.textBoxCustomReceiptFooter.MaxLength = 100;
            this.textBoxCustomReceiptFooter.Multiline = true;
            this.textBoxCustomReceiptFooter.Name = "textBoxCustomReceiptFooter";
            this.textBoxCustomReceiptFooter.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxCustomReceiptFooter.Size = new System.Drawing.Size(404, 46);
            this.textBoxCustomReceiptFooter.TabIndex = 3;
            // 
            // checkBoxPrintCustomReceiptFooter
            // 
            this.checkBoxPrintCustomReceiptFooter.AutoSize = true;
            this.checkBoxPrintCustomReceiptFooter.Location = new System.Drawing.Point(6, 42);
            this.checkBoxPrintCustomReceiptFooter.Name = "checkBoxPrintCustomReceiptFooter";
            this.checkBoxPrintCustomReceiptFooter.Size = new System.Drawing.Size(220, 17);
            this.checkBoxPrintCustomReceiptFooter.TabIndex = 2;
            this.checkBoxPrintCustomReceiptFooter.Text = "Print the following as a footer on receipts:";
            this.checkBoxPrintCustomReceiptFooter.UseVisualStyleBackColor = true;
            // 
            // labelReceiptPrinterHeader
            // 
            this.labelReceiptPrinterHeader.AutoSize = true;
            this.labelReceiptPrinterHeader.Location = new System.Drawing.Point(72, 127);
            this.labelReceiptPrinterHeader.Name = "labelReceiptPrinterHeader";
            this.labelReceiptPrinterHeader.Size = new System.Drawing.Size(80, 13);
            this.labelReceiptPrinterHeader.TabIndex = 0;
            this.labelReceiptPrinterHeader.Text = "Receipt Printer:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(261, 591);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "* Required";
            // 
            // toolTipButton
            // 
            this.toolTipButton.Tag = "Merchant Resource Center";
            this.toolTipButton.ToolTipTitle = "Merchant Resource Center";
            // 
            // buttonLoadMonerisSite
            // 
            this.buttonLoadMonerisSite.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.buttonLoadMonerisSite.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.buttonLoadMonerisSite.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.buttonLoadMonerisSite.Image = global::Pelnero.DorroRix.Gui.WinForms.Properties.Resources.moneris;
            this.buttonLoadMonerisSite.Location = new System.Drawing.Point(12, 584);
            this.buttonLoadMonerisSite.Name = "buttonLoadMonerisSite";
            this.buttonLoadMonerisSite.Size = new System.Drawing.Size(80, 27);
            this.buttonLoadMonerisSite.TabIndex = 3;
            this.toolTipButton.SetToolTip(this.buttonLoadMonerisSite, "Manage your store and access transaction history and reports.");
            this.buttonLoadMonerisSite.UseVisualStyleBackColor = true;
            this.buttonLoadMonerisSite.Click += new System.EventHandler(this.buttonLoadMonerisSite_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Pelnero.DorroRix.Gui.WinForms.Properties.Resources.info_icon;
            this.pictureBox1.Location = new System.Drawing.Point(10, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Tag = "help text";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.panel1.Location = new System.Drawing.Point(9, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 44);
            this.panel1.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(32, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(402, 33);
            this.label3.TabIndex = 6;
            this.label3.Text = "When entering payments in the Ledger and one of the selected payment types below " +
    "are used, credit card processing options will be available.";
            // 
            // PayFeatureTabControl
            // 
            this.PayFeatureTabControl.Controls.Add(this.AccountAndDeviceTab);
            this.PayFeatureTabControl.Controls.Add(this.LedgerPostingOptionsTab);
            this.PayFeatureTabControl.Controls.Add(this.FeaturesTab);
            this.PayFeatureTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.PayFeatureTabControl.Location = new System.Drawing.Point(12, 12);
            this.PayFeatureTabControl.Name = "PayFeatureTabControl";
            this.PayFeatureTabControl.SelectedIndex = 0;
            this.PayFeatureTabControl.Size = new System.Drawing.Size(468, 566);
            this.PayFeatureTabControl.TabIndex = 1;
            this.PayFeatureTabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(tabControl_DrawItem);
            this.PayFeatureTabControl.SelectedIndexChanged += new System.EventHandler(PayFeatureTabControl_SelectedIndexChanged);
            // 
            // AccountAndDeviceTab
            // 
            this.AccountAndDeviceTab.BackColor = System.Drawing.SystemColors.Control;
            this.AccountAndDeviceTab.Controls.Add(this.groupBoxReceiptSettings);
            this.AccountAndDeviceTab.Controls.Add(this.panelMerchantAccountSettings);
            this.AccountAndDeviceTab.Location = new System.Drawing.Point(4, 22);
            this.AccountAndDeviceTab.Name = "AccountAndDeviceTab";
            this.AccountAndDeviceTab.Padding = new System.Windows.Forms.Padding(3);
            this.AccountAndDeviceTab.Size = new System.Drawing.Size(460, 540);
            this.AccountAndDeviceTab.TabIndex = 0;
            this.AccountAndDeviceTab.Text = "Account and Device Settings";
            // 
            // panelMerchantAccountSettings
            // 
            this.panelMerchantAccountSettings.Location = new System.Drawing.Point(6, 0);
            this.panelMerchantAccountSettings.Name = "panelMerchantAccountSettings";
            this.panelMerchantAccountSettings.Size = new System.Drawing.Size(456, 329);
            this.panelMerchantAccountSettings.TabIndex = 0;
            // 
            // LedgerPostingOptionsTab
            // 
            this.LedgerPostingOptionsTab.BackColor = System.Drawing.SystemColors.Control;
            this.LedgerPostingOptionsTab.Controls.Add(this.paymentAgreeementPaymentTypeComboBox);
            this.LedgerPostingOptionsTab.Controls.Add(this.paymentAgreementPaymentTypeLabel);
            this.LedgerPostingOptionsTab.Controls.Add(this.paymentTypeListBox);
            this.LedgerPostingOptionsTab.Controls.Add(this.paymentTypesPanel);
            this.LedgerPostingOptionsTab.Controls.Add(this.PaymentTypelabel);
            this.LedgerPostingOptionsTab.Controls.Add(this.panel1);
            this.LedgerPostingOptionsTab.Controls.Add(this.paymentAgreementPaymentTypePanel);
            this.LedgerPostingOptionsTab.Location = new System.Drawing.Point(4, 22);
            this.LedgerPostingOptionsTab.Name = "LedgerPostingOptionsTab";
            this.LedgerPostingOptionsTab.Padding = new System.Windows.Forms.Padding(3);
            this.LedgerPostingOptionsTab.Size = new System.Drawing.Size(460, 540);
            this.LedgerPostingOptionsTab.TabIndex = 1;
            this.LedgerPostingOptionsTab.Text = "Ledger Posting Options";
            // 
            // paymentAgreeementPaymentTypeComboBox
            // 
            this.paymentAgreeementPaymentTypeComboBox.FormattingEnabled = true;
            this.paymentAgreeementPaymentTypeComboBox.Location = new System.Drawing.Point(4, 361);
            this.paymentAgreeementPaymentTypeComboBox.Name = "paymentAgreeementPaymentTypeComboBox";
            this.paymentAgreeementPaymentTypeComboBox.Size = new System.Drawing.Size(204, 21);
            this.paymentAgreeementPaymentTypeComboBox.TabIndex = 15;
            // 
            // paymentAgreementPaymentTypeLabel
            // 
            this.paymentAgreementPaymentTypeLabel.AutoSize = true;
            this.paymentAgreementPaymentTypeLabel.Location = new System.Drawing.Point(4, 318);
            this.paymentAgreementPaymentTypeLabel.MaximumSize = new System.Drawing.Size(250, 0);
            this.paymentAgreementPaymentTypeLabel.Name = "paymentAgreementPaymentTypeLabel";
            this.paymentAgreementPaymentTypeLabel.Size = new System.Drawing.Size(235, 26);
            this.paymentAgreementPaymentTypeLabel.TabIndex = 14;
            this.paymentAgreementPaymentTypeLabel.Text = "*Select DorroRix payment type to use for processing credit cards for payment a" +
    "greements:";
            // 
            // paymentTypeListBox
            // 
            this.paymentTypeListBox.CellEditEnterChangesRows = true;
            this.paymentTypeListBox.CheckBoxes = true;
            this.paymentTypeListBox.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn2});
            this.paymentTypeListBox.FullRowSelect = true;
            this.paymentTypeListBox.GrandTotalTextDefault = null;
            this.paymentTypeListBox.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.paymentTypeListBox.Location = new System.Drawing.Point(6, 111);
            this.paymentTypeListBox.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.paymentTypeListBox.MultiRowSelect = true;
            this.paymentTypeListBox.Name = "paymentTypeListBox";
            this.paymentTypeListBox.ShowCommandMenuOnRightClick = true;
            this.paymentTypeListBox.ShowGroups = false;
            this.paymentTypeListBox.Size = new System.Drawing.Size(204, 184);
            this.paymentTypeListBox.SubTotalTextDefault = null;
            this.paymentTypeListBox.TabIndex = 0;
            this.paymentTypeListBox.TileSize = new System.Drawing.Size(0, 0);
            this.paymentTypeListBox.View = System.Windows.Forms.View.Details;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = "Description";
            this.olvColumn2.FillsFreeSpace = true;
            this.olvColumn2.IsEditable = false;
            this.olvColumn2.MinimumWidth = 3;
            this.olvColumn2.Width = 200;
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewImageColumn1.HeaderText = "Unlink";
            this.dataGridViewImageColumn1.Image = global::Pelnero.DorroRix.Gui.WinForms.Properties.Resources.unlink;
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            // 
            // paymentTypesPanel
            // 
            this.paymentTypesPanel.BackColor = System.Drawing.Color.Transparent;
            this.paymentTypesPanel.Location = new System.Drawing.Point(4, 109);
            this.paymentTypesPanel.Name = "paymentTypesPanel";
            this.paymentTypesPanel.Size = new System.Drawing.Size(208, 188);
            this.paymentTypesPanel.TabIndex = 13;
            // 
            // PaymentTypelabel
            // 
            this.PaymentTypelabel.Location = new System.Drawing.Point(6, 70);
            this.PaymentTypelabel.Name = "PaymentTypelabel";
            this.PaymentTypelabel.Size = new System.Drawing.Size(207, 30);
            this.PaymentTypelabel.TabIndex = 12;
            this.PaymentTypelabel.Text = "*Select payment types to associate with processing credit card payments:";
            // 
            // paymentAgreementPaymentTypePanel
            // 
            this.paymentAgreementPaymentTypePanel.Location = new System.Drawing.Point(2, 358);
            this.paymentAgreementPaymentTypePanel.Name = "paymentAgreementPaymentTypePanel";
            this.paymentAgreementPaymentTypePanel.Size = new System.Drawing.Size(208, 26);
            this.paymentAgreementPaymentTypePanel.TabIndex = 16;
            // 
            // FeaturesTab
            // 
            this.FeaturesTab.Controls.Add(this.EnableInsurancePayButton);
            this.FeaturesTab.Controls.Add(this.InsurancePayLabel);
            this.FeaturesTab.Location = new System.Drawing.Point(4, 22);
            this.FeaturesTab.Name = "FeaturesTab";
            this.FeaturesTab.Padding = new System.Windows.Forms.Padding(3);
            this.FeaturesTab.Size = new System.Drawing.Size(460, 540);
            this.FeaturesTab.TabIndex = 2;
            this.FeaturesTab.Text = "Features";
            this.FeaturesTab.UseVisualStyleBackColor = true;
            // 
            // EnableInsurancePayButton
            // 
            this.EnableInsurancePayButton.Location = new System.Drawing.Point(31, 83);
            this.EnableInsurancePayButton.Name = "EnableInsurancePayButton";
            this.EnableInsurancePayButton.Size = new System.Drawing.Size(171, 23);
            this.EnableInsurancePayButton.TabIndex = 1;
            this.EnableInsurancePayButton.Text = "Enable Insurance Pay";
            this.EnableInsurancePayButton.UseVisualStyleBackColor = true;
            this.EnableInsurancePayButton.Click += new System.EventHandler(this.EnableInsurancePayButton_Click);
            // 
            // InsurancePayLabel
            // 
            this.InsurancePayLabel.Location = new System.Drawing.Point(28, 26);
            this.InsurancePayLabel.Name = "InsurancePayLabel";
            this.InsurancePayLabel.Size = new System.Drawing.Size(414, 54);
            this.InsurancePayLabel.TabIndex = 0;
            this.InsurancePayLabel.Text = "Insurance Pay allows your practice to process credit card payments received fro" +
    "m insurance carriers from the Batch Insurance Payment Entry in the Ledger.";
            // 
            // SettingsView
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(490, 623);
            this.Controls.Add(this.PayFeatureTabControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLoadMonerisSite);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DorroRix Setup";
            this.groupBoxReceiptSettings.ResumeLayout(false);
            this.groupBoxReceiptSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.PayFeatureTabControl.ResumeLayout(false);
            this.AccountAndDeviceTab.ResumeLayout(false);
            this.LedgerPostingOptionsTab.ResumeLayout(false);
            this.LedgerPostingOptionsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTypeListBox)).EndInit();
            this.FeaturesTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.GroupBox groupBoxReceiptSettings;
        private System.Windows.Forms.Label labelReceiptPrinterHeader;
        private System.Windows.Forms.ComboBox comboBoxAvailablePrinters;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBoxPrintCustomReceiptFooter;
        private System.Windows.Forms.TextBox textBoxCustomReceiptFooter;
        private System.Windows.Forms.Button buttonLoadMonerisSite;
        private System.Windows.Forms.Label labelPrintOptions;
        private System.Windows.Forms.ComboBox comboBoxPrintOptions;
        private System.Windows.Forms.ToolTip toolTipButton;
        private System.Windows.Forms.TabControl PayFeatureTabControl;
        private System.Windows.Forms.TabPage AccountAndDeviceTab;
        private System.Windows.Forms.TabPage LedgerPostingOptionsTab;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Rallato.Controls.Welvavel.WelvavelControl paymentTypeListBox;
        private Rallato.Controls.Welvavel.OLVColumn olvColumn2;
        private System.Windows.Forms.Label PaymentTypelabel;
        private System.Windows.Forms.Panel paymentTypesPanel;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.CheckBox signTransactionCheckBox;
        private System.Windows.Forms.Label signatureDeviceWarningLabel;
        private System.Windows.Forms.Label paymentAgreementPaymentTypeLabel;
        private System.Windows.Forms.ComboBox paymentAgreeementPaymentTypeComboBox;
        private System.Windows.Forms.Panel paymentAgreementPaymentTypePanel;
        private System.Windows.Forms.Panel panelMerchantAccountSettings;
        private System.Windows.Forms.TabPage FeaturesTab;
        private System.Windows.Forms.Button EnableInsurancePayButton;
        private System.Windows.Forms.Label InsurancePayLabel;
    }
}
