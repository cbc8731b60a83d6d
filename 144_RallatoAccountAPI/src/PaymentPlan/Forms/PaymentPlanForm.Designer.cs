namespace Rallato.AccountAPI.PaymentPlan.Forms
{
    partial class PaymentPlanForm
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
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxCreateInsClaims = new System.Windows.Forms.CheckBox();
            this.providerListControl1 = new Rallato.Controls.Core.List.ProviderListControl();
            this.BillingTypeListControl = new Rallato.Controls.Core.List.SimpleAllListControl();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(185, 466);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(266, 466);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select &Provider:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 230);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Select &Billing Type:";
            // 
            // checkBoxCreateInsClaims
            // 
            this.checkBoxCreateInsClaims.AutoSize = true;
            this.checkBoxCreateInsClaims.Location = new System.Drawing.Point(18, 463);
            this.checkBoxCreateInsClaims.Name = "checkBoxCreateInsClaims";
            this.checkBoxCreateInsClaims.Size = new System.Drawing.Size(140, 17);
            this.checkBoxCreateInsClaims.TabIndex = 4;
            this.checkBoxCreateInsClaims.Text = "&Create Insurance Claims";
            this.checkBoxCreateInsClaims.UseVisualStyleBackColor = true;
            // 
            // providerListControl1
            // 
            this.providerListControl1.AllowGroups = true;
            this.providerListControl1.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.providerListControl1.CueText = "Search";
            this.providerListControl1.Location = new System.Drawing.Point(18, 25);
            this.providerListControl1.Name = "providerListControl1";
            this.providerListControl1.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.providerListControl1.ShowInactiveProviderButton = false;
            this.providerListControl1.Size = new System.Drawing.Size(323, 184);
            this.providerListControl1.SmallImageList = null;
            this.providerListControl1.TabIndex = 1;
            // 
            // BillingTypeListControl
            // 
            this.BillingTypeListControl.AllowGroups = false;
            this.BillingTypeListControl.CellEditActivation = Rallato.Controls.Welvavel.ObjectListView.CellEditActivateMode.DoubleClick;
            this.BillingTypeListControl.CueText = "Search";
            this.BillingTypeListControl.DataSourceProvider = null;
            this.BillingTypeListControl.Location = new System.Drawing.Point(15, 246);
            this.BillingTypeListControl.Name = "BillingTypeListControl";
            this.BillingTypeListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.BillingTypeListControl.Size = new System.Drawing.Size(326, 193);
            this.BillingTypeListControl.SmallImageList = null;
            this.BillingTypeListControl.TabIndex = 3;
            // 
            // PaymentPlanForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(353, 501);
            this.ControlBox = false;
            this.Controls.Add(this.BillingTypeListControl);
            this.Controls.Add(this.providerListControl1);
            this.Controls.Add(this.checkBoxCreateInsClaims);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaymentPlanForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Future Due Payment Plan Update";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaymentPlanForm_FormClosing);
            this.Load += new System.EventHandler(this.PaymentPlanForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxCreateInsClaims;
        private Rallato.Controls.Core.List.ProviderListControl providerListControl1;
        private Rallato.Controls.Core.List.SimpleAllListControl BillingTypeListControl;
    }
}
