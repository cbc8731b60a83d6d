namespace Rallato.AccountAPI.PaymentAgreement.Forms
{
    partial class ApplyToPaymentAgreementDefaultView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RadioButtonOnlySelectFromPaymentAgreement;
        private System.Windows.Forms.RadioButton RadioButtonAlwaysSelectApply;
        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.CheckBox CheckBoxDisplayPaymentAgreementsDueNotifications;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RadioButtonOnlySelectFromPaymentAgreement = new System.Windows.Forms.RadioButton();
            this.RadioButtonAlwaysSelectApply = new System.Windows.Forms.RadioButton();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.CheckBoxDisplayPaymentAgreementsDueNotifications = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RadioButtonOnlySelectFromPaymentAgreement);
            this.groupBox1.Controls.Add(this.RadioButtonAlwaysSelectApply);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(539, 72);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Apply to Payment Agreement Default for Enter Payment";
            // 
            // RadioButtonOnlySelectFromPaymentAgreement
            // 
            this.RadioButtonOnlySelectFromPaymentAgreement.AutoSize = true;
            this.RadioButtonOnlySelectFromPaymentAgreement.Location = new System.Drawing.Point(6, 42);
            this.RadioButtonOnlySelectFromPaymentAgreement.Name = "RadioButtonOnlySelectFromPaymentAgreement";
            this.RadioButtonOnlySelectFromPaymentAgreement.Size = new System.Drawing.Size(502, 17);
            this.RadioButtonOnlySelectFromPaymentAgreement.TabIndex = 1;
            this.RadioButtonOnlySelectFromPaymentAgreement.Text = "&Only select by default for payments entered from payment agreement or Payment Agreement Manager";
            this.RadioButtonOnlySelectFromPaymentAgreement.UseVisualStyleBackColor = true;
            // 
            // RadioButtonAlwaysSelectApply
            // 
            this.RadioButtonAlwaysSelectApply.AutoSize = true;
            this.RadioButtonAlwaysSelectApply.Checked = true;
            this.RadioButtonAlwaysSelectApply.Location = new System.Drawing.Point(6, 19);
            this.RadioButtonAlwaysSelectApply.Name = "RadioButtonAlwaysSelectApply";
            this.RadioButtonAlwaysSelectApply.Size = new System.Drawing.Size(422, 17);
            this.RadioButtonAlwaysSelectApply.TabIndex = 0;
            this.RadioButtonAlwaysSelectApply.TabStop = true;
            this.RadioButtonAlwaysSelectApply.Text = "&Always select by default for payments when family has an active payment agreement";
            this.RadioButtonAlwaysSelectApply.UseVisualStyleBackColor = true;
            // 
            // ButtonOk
            // 
            this.ButtonOk.Location = new System.Drawing.Point(396, 117);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.ButtonOk.TabIndex = 1;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(477, 117);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 2;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // CheckBoxDisplayPaymentAgreementsDueNotifications
            // 
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.AutoSize = true;
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.Location = new System.Drawing.Point(18, 91);
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.Name = "CheckBoxDisplayPaymentAgreementsDueNotifications";
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.Size = new System.Drawing.Size(322, 17);
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.TabIndex = 3;
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.Text = "&Display Payment Agreements Due notifications on this machine";
            this.CheckBoxDisplayPaymentAgreementsDueNotifications.UseVisualStyleBackColor = true;
            // 
            // ApplyToPaymentAgreementDefaultView
            // 
            this.AcceptButton = this.ButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(564, 156);
            this.ControlBox = false;
            this.Controls.Add(this.CheckBoxDisplayPaymentAgreementsDueNotifications);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplyToPaymentAgreementDefaultView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Payment Agreement Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
