namespace Rallato.Rx
{
    partial class RxReports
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
            this.PrescriptionLB = new System.Windows.Forms.ListBox();
            this.ProvLB = new System.Windows.Forms.ListBox();
            this.SelectAllPrescriptionChk = new System.Windows.Forms.CheckBox();
            this.SelectAllProvChk = new System.Windows.Forms.CheckBox();
            this.ListInactiveChk = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ToDatePkr = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.FromDatePkr = new System.Windows.Forms.DateTimePicker();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.SortByDrugRB = new System.Windows.Forms.RadioButton();
            this.SortByPatRb = new System.Windows.Forms.RadioButton();
            this.PrintBtn = new System.Windows.Forms.Button();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._patientRangeControl = new Rallato.Controls.Core.Range.RangeOrEntityControl();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // PrescriptionLB
            // 
            this.PrescriptionLB.FormattingEnabled = true;
            this.PrescriptionLB.Location = new System.Drawing.Point(14, 137);
            this.PrescriptionLB.Name = "PrescriptionLB";
            this.PrescriptionLB.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.PrescriptionLB.Size = new System.Drawing.Size(170, 82);
            this.PrescriptionLB.Sorted = true;
            this.PrescriptionLB.TabIndex = 1;
            this.PrescriptionLB.SelectedIndexChanged += new System.EventHandler(this.PrescriptionLB_SelectedIndexChanged);
            // 
            // ProvLB
            // 
            this.ProvLB.FormattingEnabled = true;
            this.ProvLB.Location = new System.Drawing.Point(191, 137);
            this.ProvLB.Name = "ProvLB";
            this.ProvLB.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ProvLB.Size = new System.Drawing.Size(97, 82);
            this.ProvLB.Sorted = true;
            this.ProvLB.TabIndex = 2;
            this.ProvLB.SelectedIndexChanged += new System.EventHandler(this.ProvLB_SelectedIndexChanged);
            // 
            // SelectAllPrescriptionChk
            // 
            this.SelectAllPrescriptionChk.AutoSize = true;
            this.SelectAllPrescriptionChk.Location = new System.Drawing.Point(14, 223);
            this.SelectAllPrescriptionChk.Name = "SelectAllPrescriptionChk";
            this.SelectAllPrescriptionChk.Size = new System.Drawing.Size(70, 17);
            this.SelectAllPrescriptionChk.TabIndex = 3;
            this.SelectAllPrescriptionChk.Text = "Select All";
            this.SelectAllPrescriptionChk.UseVisualStyleBackColor = true;
            this.SelectAllPrescriptionChk.CheckedChanged += new System.EventHandler(this.SelectAllPrescriptionChk_CheckedChanged);
            // 
            // SelectAllProvChk
            // 
            this.SelectAllProvChk.AutoSize = true;
            this.SelectAllProvChk.Location = new System.Drawing.Point(191, 223);
            this.SelectAllProvChk.Name = "SelectAllProvChk";
            this.SelectAllProvChk.Size = new System.Drawing.Size(70, 17);
            this.SelectAllProvChk.TabIndex = 4;
            this.SelectAllProvChk.Text = "Select All";
            this.SelectAllProvChk.UseVisualStyleBackColor = true;
            this.SelectAllProvChk.CheckedChanged += new System.EventHandler(this.SelectAllProvChk_CheckedChanged);
            // 
            // ListInactiveChk
            // 
            this.ListInactiveChk.AutoSize = true;
            this.ListInactiveChk.Location = new System.Drawing.Point(191, 241);
            this.ListInactiveChk.Name = "ListInactiveChk";
            this.ListInactiveChk.Size = new System.Drawing.Size(83, 17);
            this.ListInactiveChk.TabIndex = 5;
            this.ListInactiveChk.Text = "List Inactive";
            this.ListInactiveChk.UseVisualStyleBackColor = true;
            this.ListInactiveChk.CheckedChanged += new System.EventHandler(this.ListInactiveChk_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.ToDatePkr);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.FromDatePkr);
            this.groupBox2.Location = new System.Drawing.Point(14, 263);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(149, 72);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "&Date Range";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "To:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ToDatePkr
            // 
            this.ToDatePkr.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ToDatePkr.Location = new System.Drawing.Point(47, 40);
            this.ToDatePkr.Name = "ToDatePkr";
            this.ToDatePkr.Size = new System.Drawing.Size(92, 20);
            this.ToDatePkr.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(33, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "From:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FromDatePkr
            // 
            this.FromDatePkr.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.FromDatePkr.Location = new System.Drawing.Point(47, 16);
            this.FromDatePkr.Name = "FromDatePkr";
            this.FromDatePkr.Size = new System.Drawing.Size(92, 20);
            this.FromDatePkr.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.SortByDrugRB);
            this.groupBox3.Controls.Add(this.SortByPatRb);
            this.groupBox3.Location = new System.Drawing.Point(170, 263);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(118, 72);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "&Sort By";
            // 
            // SortByDrugRB
            // 
            this.SortByDrugRB.AutoSize = true;
            this.SortByDrugRB.Location = new System.Drawing.Point(12, 41);
            this.SortByDrugRB.Name = "SortByDrugRB";
            this.SortByDrugRB.Size = new System.Drawing.Size(48, 17);
            this.SortByDrugRB.TabIndex = 1;
            this.SortByDrugRB.Text = "Drug";
            this.SortByDrugRB.UseVisualStyleBackColor = true;
            // 
            // SortByPatRb
            // 
            this.SortByPatRb.AutoSize = true;
            this.SortByPatRb.Checked = true;
            this.SortByPatRb.Location = new System.Drawing.Point(12, 20);
            this.SortByPatRb.Name = "SortByPatRb";
            this.SortByPatRb.Size = new System.Drawing.Size(58, 17);
            this.SortByPatRb.TabIndex = 0;
            this.SortByPatRb.TabStop = true;
            this.SortByPatRb.Text = "Patient";
            this.SortByPatRb.UseVisualStyleBackColor = true;
            // 
            // PrintBtn
            // 
            this.PrintBtn.Location = new System.Drawing.Point(132, 341);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(75, 23);
            this.PrintBtn.TabIndex = 8;
            this.PrintBtn.Text = "&Print";
            this.PrintBtn.UseVisualStyleBackColor = true;
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseBtn.Location = new System.Drawing.Point(213, 341);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 9;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Drugs";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(189, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Providers";
            // 
            // _patientRangeControl
            // 
            this._patientRangeControl.ByRange = true;
            this._patientRangeControl.EntityType = Rallato.Common.Documents.EAttachmentEntityType.Patient;
            this._patientRangeControl.GroupText = "P&atient Range";
            this._patientRangeControl.Location = new System.Drawing.Point(15, 11);
            this._patientRangeControl.MaximumSize = new System.Drawing.Size(1024, 102);
            this._patientRangeControl.MinimumSize = new System.Drawing.Size(254, 102);
            this._patientRangeControl.Name = "PatientRangeControl";
            this._patientRangeControl.Size = new System.Drawing.Size(273, 102);
            this._patientRangeControl.SpecificEnityText = "";
            this._patientRangeControl.TabIndex = 12;
            // 
            // RxReports
            // 
            this.AcceptButton = this.PrintBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new System.Drawing.Size(300, 371);
            this.ControlBox = false;
            this.Controls.Add(this._patientRangeControl);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.PrintBtn);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ListInactiveChk);
            this.Controls.Add(this.SelectAllProvChk);
            this.Controls.Add(this.SelectAllPrescriptionChk);
            this.Controls.Add(this.ProvLB);
            this.Controls.Add(this.PrescriptionLB);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RxReports";
            this.ShowIcon = false;
            this.Text = "Prescriptions Report";
            this.Load += new System.EventHandler(this.RxReports_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox PrescriptionLB;
        private System.Windows.Forms.ListBox ProvLB;
        private System.Windows.Forms.CheckBox SelectAllPrescriptionChk;
        private System.Windows.Forms.CheckBox SelectAllProvChk;
        private System.Windows.Forms.CheckBox ListInactiveChk;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker ToDatePkr;
        private System.Windows.Forms.DateTimePicker FromDatePkr;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton SortByDrugRB;
        private System.Windows.Forms.RadioButton SortByPatRb;
        private System.Windows.Forms.Button PrintBtn;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Rallato.Controls.Core.Range.RangeOrEntityControl _patientRangeControl;
    }
}
