namespace Rallato.AccountAPI.eEobSettings
{
    partial class eEobSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb;
        private System.Windows.Forms.ComboBox DefaultInsuranceWriteOffAdjustmentTypeCmBx;
        private System.Windows.Forms.ComboBox DefaultInsuranceRefundOffAdjustmentTypeCmBx;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox WriteOffAdjustmentsSetupGb;
        private System.Windows.Forms.CheckBox EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx;
        private System.Windows.Forms.ComboBox DefaultInsuranceUnderpaymentAdjustmentTypeCmBx;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox InsuranceCorrectionAdjustmentGb;
        private System.Windows.Forms.ComboBox DefaultInsuranceOverpaymentAdjustmentTypeCmBx;
        private System.Windows.Forms.CheckBox UpdatePaymentTableforAllPrimaryPaymentsCbx;
        private System.Windows.Forms.CheckBox CopyElectronicEOBstoDocumentCenterCbx;
        private System.Windows.Forms.GroupBox OtherOptionsGb;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.RadioButton CalcAdjustments_RB;
        private System.Windows.Forms.RadioButton PostAdjustmentOnEEOB_RB;
        private System.Windows.Forms.Label labelAdjustments;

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
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb = new System.Windows.Forms.CheckBox();
            DefaultInsuranceWriteOffAdjustmentTypeCmBx = new System.Windows.Forms.ComboBox();
            DefaultInsuranceRefundOffAdjustmentTypeCmBx = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            WriteOffAdjustmentsSetupGb = new System.Windows.Forms.GroupBox();
            CalcAdjustments_RB = new System.Windows.Forms.RadioButton();
            PostAdjustmentOnEEOB_RB = new System.Windows.Forms.RadioButton();
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx = new System.Windows.Forms.CheckBox();
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx = new System.Windows.Forms.ComboBox();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            InsuranceCorrectionAdjustmentGb = new System.Windows.Forms.GroupBox();
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx = new System.Windows.Forms.ComboBox();
            UpdatePaymentTableforAllPrimaryPaymentsCbx = new System.Windows.Forms.CheckBox();
            CopyElectronicEOBstoDocumentCenterCbx = new System.Windows.Forms.CheckBox();
            OtherOptionsGb = new System.Windows.Forms.GroupBox();
            CancelBtn = new System.Windows.Forms.Button();
            OKBtn = new System.Windows.Forms.Button();
            labelAdjustments = new System.Windows.Forms.Label();
            WriteOffAdjustmentsSetupGb.SuspendLayout();
            InsuranceCorrectionAdjustmentGb.SuspendLayout();
            OtherOptionsGb.SuspendLayout();
            SuspendLayout();
            // 
            // EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb
            // 
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.AutoSize = true;
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Location = new System.Drawing.Point(17, 30);
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Name = "EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb";
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Size = new System.Drawing.Size(309, 17);
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.TabIndex = 0;
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.Text = "Enable Automatic Write-Off Adjustments for ERA Payments";
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.UseVisualStyleBackColor = true;
            EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb.CheckedChanged += EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb_CheckedChanged;
            // 
            // DefaultInsuranceWriteOffAdjustmentTypeCmBx
            // 
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.DisplayMember = "Description";
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.DropDownWidth = 234;
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.FormattingEnabled = true;
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.Location = new System.Drawing.Point(43, 132);
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.Name = "DefaultInsuranceWriteOffAdjustmentTypeCmBx";
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.Size = new System.Drawing.Size(234, 21);
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.TabIndex = 4;
            DefaultInsuranceWriteOffAdjustmentTypeCmBx.ValueMember = "Description";
            // 
            // DefaultInsuranceRefundOffAdjustmentTypeCmBx
            // 
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.DisplayMember = "Description";
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.DropDownWidth = 234;
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.FormattingEnabled = true;
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.Location = new System.Drawing.Point(43, 181);
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.Name = "DefaultInsuranceRefundOffAdjustmentTypeCmBx";
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.Size = new System.Drawing.Size(234, 21);
            DefaultInsuranceRefundOffAdjustmentTypeCmBx.TabIndex = 6;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(42, 114);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(218, 13);
            label1.TabIndex = 3;
            label1.Text = "Default Insurance Write-Off Adjustment Type";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(42, 163);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(211, 13);
            label2.TabIndex = 5;
            label2.Text = "Default Insurance Refund Adjustment Type";
            // 
            // WriteOffAdjustmentsSetupGb
            // 
            WriteOffAdjustmentsSetupGb.Controls.Add(labelAdjustments);
            WriteOffAdjustmentsSetupGb.Controls.Add(CalcAdjustments_RB);
            WriteOffAdjustmentsSetupGb.Controls.Add(PostAdjustmentOnEEOB_RB);
            WriteOffAdjustmentsSetupGb.Controls.Add(label2);
            WriteOffAdjustmentsSetupGb.Controls.Add(label1);
            WriteOffAdjustmentsSetupGb.Controls.Add(DefaultInsuranceRefundOffAdjustmentTypeCmBx);
            WriteOffAdjustmentsSetupGb.Controls.Add(DefaultInsuranceWriteOffAdjustmentTypeCmBx);
            WriteOffAdjustmentsSetupGb.Controls.Add(EnableAutomaticWriteOffAdjustmentsForeEOBPaymentsCkb);
            WriteOffAdjustmentsSetupGb.Location = new System.Drawing.Point(12, 12);
            WriteOffAdjustmentsSetupGb.Name = "WriteOffAdjustmentsSetupGb";
            WriteOffAdjustmentsSetupGb.Size = new System.Drawing.Size(403, 213);
            WriteOffAdjustmentsSetupGb.TabIndex = 2;
            WriteOffAdjustmentsSetupGb.TabStop = false;
            WriteOffAdjustmentsSetupGb.Text = "Write-Off Adjustments Setup";
            // 
            // CalcAdjustments_RB
            // 
            CalcAdjustments_RB.AutoSize = true;
            CalcAdjustments_RB.Location = new System.Drawing.Point(43, 49);
            CalcAdjustments_RB.Name = "CalcAdjustments_RB";
            CalcAdjustments_RB.Size = new System.Drawing.Size(235, 17);
            CalcAdjustments_RB.TabIndex = 2;
            CalcAdjustments_RB.Text = "Post Adjustments Calculated by Ledger Fees";
            CalcAdjustments_RB.UseVisualStyleBackColor = true;
            // 
            // PostAdjustmentOnEEOB_RB
            // 
            PostAdjustmentOnEEOB_RB.AutoSize = true;
            PostAdjustmentOnEEOB_RB.Checked = true;
            PostAdjustmentOnEEOB_RB.Location = new System.Drawing.Point(43, 69);
            PostAdjustmentOnEEOB_RB.Name = "PostAdjustmentOnEEOB_RB";
            PostAdjustmentOnEEOB_RB.Size = new System.Drawing.Size(330, 17);
            PostAdjustmentOnEEOB_RB.TabIndex = 1;
            PostAdjustmentOnEEOB_RB.TabStop = true;
            PostAdjustmentOnEEOB_RB.Text = "Post Adjustments From ERAs (Calculated by Submitted Amount)";
            PostAdjustmentOnEEOB_RB.UseVisualStyleBackColor = true;
            // 
            // EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx
            // 
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.AutoSize = true;
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Location = new System.Drawing.Point(17, 32);
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Name = "EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx";
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Size = new System.Drawing.Size(365, 17);
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.TabIndex = 0;
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.Text = "Enable Automatic Insurance Correction Adjustments for ERA Payments";
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.UseVisualStyleBackColor = true;
            EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx.CheckedChanged += EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx_CheckedChanged;
            // 
            // DefaultInsuranceUnderpaymentAdjustmentTypeCmBx
            // 
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.DisplayMember = "Description";
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.DropDownWidth = 234;
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.FormattingEnabled = true;
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Location = new System.Drawing.Point(43, 128);
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Name = "DefaultInsuranceUnderpaymentAdjustmentTypeCmBx";
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.Size = new System.Drawing.Size(234, 21);
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.TabIndex = 4;
            DefaultInsuranceUnderpaymentAdjustmentTypeCmBx.ValueMember = "Description";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(42, 58);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(239, 13);
            label3.TabIndex = 1;
            label3.Text = "Default Insurance Overpayment Adjustment Type";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(42, 110);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(245, 13);
            label4.TabIndex = 3;
            label4.Text = "Default Insurance Underpayment Adjustment Type";
            // 
            // InsuranceCorrectionAdjustmentGb
            // 
            InsuranceCorrectionAdjustmentGb.Controls.Add(label4);
            InsuranceCorrectionAdjustmentGb.Controls.Add(label3);
            InsuranceCorrectionAdjustmentGb.Controls.Add(DefaultInsuranceUnderpaymentAdjustmentTypeCmBx);
            InsuranceCorrectionAdjustmentGb.Controls.Add(DefaultInsuranceOverpaymentAdjustmentTypeCmBx);
            InsuranceCorrectionAdjustmentGb.Controls.Add(EnableAutomaticInsuranceCorrectionAdjustmentsForeEOBPaymentsCbx);
            InsuranceCorrectionAdjustmentGb.Location = new System.Drawing.Point(12, 244);
            InsuranceCorrectionAdjustmentGb.Name = "InsuranceCorrectionAdjustmentGb";
            InsuranceCorrectionAdjustmentGb.Size = new System.Drawing.Size(403, 162);
            InsuranceCorrectionAdjustmentGb.TabIndex = 3;
            InsuranceCorrectionAdjustmentGb.TabStop = false;
            InsuranceCorrectionAdjustmentGb.Text = "Insurance Correction Adjustments Setup";
            // 
            // DefaultInsuranceOverpaymentAdjustmentTypeCmBx
            // 
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.DisplayMember = "Description";
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.DropDownWidth = 234;
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.FormattingEnabled = true;
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Location = new System.Drawing.Point(43, 76);
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Name = "DefaultInsuranceOverpaymentAdjustmentTypeCmBx";
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.Size = new System.Drawing.Size(234, 21);
            DefaultInsuranceOverpaymentAdjustmentTypeCmBx.TabIndex = 2;
            // 
            // UpdatePaymentTableforAllPrimaryPaymentsCbx
            // 
            UpdatePaymentTableforAllPrimaryPaymentsCbx.AutoSize = true;
            UpdatePaymentTableforAllPrimaryPaymentsCbx.Location = new System.Drawing.Point(17, 33);
            UpdatePaymentTableforAllPrimaryPaymentsCbx.Name = "UpdatePaymentTableforAllPrimaryPaymentsCbx";
            UpdatePaymentTableforAllPrimaryPaymentsCbx.Size = new System.Drawing.Size(295, 17);
            UpdatePaymentTableforAllPrimaryPaymentsCbx.TabIndex = 0;
            UpdatePaymentTableforAllPrimaryPaymentsCbx.Text = "Do not update Payment Tables with Primary Paid Amount";
            UpdatePaymentTableforAllPrimaryPaymentsCbx.UseVisualStyleBackColor = true;
            // 
            // CopyElectronicEOBstoDocumentCenterCbx
            // 
            CopyElectronicEOBstoDocumentCenterCbx.AutoSize = true;
            CopyElectronicEOBstoDocumentCenterCbx.Location = new System.Drawing.Point(17, 60);
            CopyElectronicEOBstoDocumentCenterCbx.Name = "CopyElectronicEOBstoDocumentCenterCbx";
            CopyElectronicEOBstoDocumentCenterCbx.Size = new System.Drawing.Size(230, 17);
            CopyElectronicEOBstoDocumentCenterCbx.TabIndex = 1;
            CopyElectronicEOBstoDocumentCenterCbx.Text = "Save ERAs to Document Center";
            CopyElectronicEOBstoDocumentCenterCbx.UseVisualStyleBackColor = true;
            // 
            // OtherOptionsGb
            // 
            OtherOptionsGb.Controls.Add(CopyElectronicEOBstoDocumentCenterCbx);
            OtherOptionsGb.Controls.Add(UpdatePaymentTableforAllPrimaryPaymentsCbx);
            OtherOptionsGb.Location = new System.Drawing.Point(12, 425);
            OtherOptionsGb.Name = "OtherOptionsGb";
            OtherOptionsGb.Size = new System.Drawing.Size(403, 93);
            OtherOptionsGb.TabIndex = 4;
            OtherOptionsGb.TabStop = false;
            OtherOptionsGb.Text = "Other Options";
            // 
            // CancelBtn
            // 
            CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            CancelBtn.Location = new System.Drawing.Point(326, 528);
            CancelBtn.Name = "CancelBtn";
            CancelBtn.Size = new System.Drawing.Size(75, 23);
            CancelBtn.TabIndex = 1;
            CancelBtn.Text = "Cancel";
            CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OKBtn
            // 
            OKBtn.Location = new System.Drawing.Point(245, 528);
            OKBtn.Name = "OKBtn";
            OKBtn.Size = new System.Drawing.Size(75, 23);
            OKBtn.TabIndex = 0;
            OKBtn.Text = "OK";
            OKBtn.UseVisualStyleBackColor = true;
            OKBtn.Click += OKBtn_Click;
            // 
            // labelAdjustments
            // 
            labelAdjustments.AutoSize = true;
            labelAdjustments.Location = new System.Drawing.Point(43, 93);
            labelAdjustments.Name = "labelAdjustments";
            labelAdjustments.Size = new System.Drawing.Size(306, 13);
            labelAdjustments.TabIndex = 7;
            labelAdjustments.Text = "Adjustments Calculated by Ledger Fees displayed in claim detail";
            // 
            // eEobSettingsForm
            // 
            AcceptButton = OKBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = CancelBtn;
            ClientSize = new System.Drawing.Size(420, 555);
            ControlBox = false;
            Controls.Add(WriteOffAdjustmentsSetupGb);
            Controls.Add(InsuranceCorrectionAdjustmentGb);
            Controls.Add(OtherOptionsGb);
            Controls.Add(CancelBtn);
            Controls.Add(OKBtn);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "eEobSettingsForm";
            ShowIcon = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Text = "ERA Settings";
            WriteOffAdjustmentsSetupGb.ResumeLayout(false);
            WriteOffAdjustmentsSetupGb.PerformLayout();
            InsuranceCorrectionAdjustmentGb.ResumeLayout(false);
            InsuranceCorrectionAdjustmentGb.PerformLayout();
            OtherOptionsGb.ResumeLayout(false);
            OtherOptionsGb.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

    }
}
