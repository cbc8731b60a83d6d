namespace Rallato.Office.API.Forms
{
    partial class PracticeAnalysisReportDlg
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PracticeAnalysisReportDlg));
            this._billingTypeSelectListCtrl = new Rallato.Controls.Core.List.SimpleAllListControl();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.IncCrossCodeChkBx = new System.Windows.Forms.CheckBox();
            this.PaySummaryChkBx = new System.Windows.Forms.CheckBox();
            this.AdjustSummaryChkBox = new System.Windows.Forms.CheckBox();
            this.PatSummaryChkBx = new System.Windows.Forms.CheckBox();
            this.ProdSummaryChkBx = new System.Windows.Forms.CheckBox();
            this._providerListControl = new Rallato.Controls.Core.List.ProviderListControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ProcDateRadBtn = new System.Windows.Forms.RadioButton();
            this.entryDateRadBtn = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.byProcCodeRangeRadBtn = new System.Windows.Forms.RadioButton();
            this.ByCatRadBtn = new System.Windows.Forms.RadioButton();
            this.rallatoErrorProvider1 = new Rallato.Controls.Core.Misc.RallatoErrorProvider(this.components);
            this._relativeDateRangePicker = new Rallato.Controls.Core.DateRecurrance.DaysOffsetControl();
            this._procedureCodeRangeControl = new Rallato.Office.API.Controls.ProcedureCodeRangeControl();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _billingTypeSelectListCtrl
            // 
            this._billingTypeSelectListCtrl.AllowGroups = false;
            this._billingTypeSelectListCtrl.Location = new System.Drawing.Point(15, 313);
            this._billingTypeSelectListCtrl.Name = "_billingTypeSelectListCtrl";
            this._billingTypeSelectListCtrl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._billingTypeSelectListCtrl.Size = new System.Drawing.Size(343, 181);
            this._billingTypeSelectListCtrl.SmallImageList = null;
            this._billingTypeSelectListCtrl.TabIndex = 1;
            // 
            // OkBtn
            // 
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(454, 491);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 2;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(536, 491);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 3;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 297);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Select &Billing Type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Select &Provider:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Select &Date Range:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(407, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Select &Reports:";
            // 
            // IncCrossCodeChkBx
            // 
            this.IncCrossCodeChkBx.AutoSize = true;
            this.IncCrossCodeChkBx.Location = new System.Drawing.Point(429, 172);
            this.IncCrossCodeChkBx.Name = "IncCrossCodeChkBx";
            this.IncCrossCodeChkBx.Size = new System.Drawing.Size(126, 17);
            this.IncCrossCodeChkBx.TabIndex = 15;
            this.IncCrossCodeChkBx.Text = "&Include Cross Coding";
            this.IncCrossCodeChkBx.UseVisualStyleBackColor = true;
            // 
            // PaySummaryChkBx
            // 
            this.PaySummaryChkBx.AutoSize = true;
            this.PaySummaryChkBx.Location = new System.Drawing.Point(413, 206);
            this.PaySummaryChkBx.Name = "PaySummaryChkBx";
            this.PaySummaryChkBx.Size = new System.Drawing.Size(113, 17);
            this.PaySummaryChkBx.TabIndex = 17;
            this.PaySummaryChkBx.Text = "Pa&yment Summary";
            this.PaySummaryChkBx.UseVisualStyleBackColor = true;
            this.PaySummaryChkBx.CheckedChanged += new System.EventHandler(this.PaySummaryChkBx_CheckedChanged);
            // 
            // AdjustSummaryChkBox
            // 
            this.AdjustSummaryChkBox.AutoSize = true;
            this.AdjustSummaryChkBox.Location = new System.Drawing.Point(413, 241);
            this.AdjustSummaryChkBox.Name = "AdjustSummaryChkBox";
            this.AdjustSummaryChkBox.Size = new System.Drawing.Size(124, 17);
            this.AdjustSummaryChkBox.TabIndex = 18;
            this.AdjustSummaryChkBox.Text = "Ad&justment Summary";
            this.AdjustSummaryChkBox.UseVisualStyleBackColor = true;
            this.AdjustSummaryChkBox.CheckedChanged += new System.EventHandler(this.AdjustSummaryChkBox_CheckedChanged);
            // 
            // PatSummaryChkBx
            // 
            this.PatSummaryChkBx.AutoSize = true;
            this.PatSummaryChkBx.Location = new System.Drawing.Point(413, 276);
            this.PatSummaryChkBx.Name = "PatSummaryChkBx";
            this.PatSummaryChkBx.Size = new System.Drawing.Size(105, 17);
            this.PatSummaryChkBx.TabIndex = 19;
            this.PatSummaryChkBx.Text = "Pa&tient Summary";
            this.PatSummaryChkBx.UseVisualStyleBackColor = true;
            this.PatSummaryChkBx.CheckedChanged += new System.EventHandler(this.PatSummaryChkBx_CheckedChanged);
            // 
            // ProdSummaryChkBx
            // 
            this.ProdSummaryChkBx.AutoSize = true;
            this.ProdSummaryChkBx.Location = new System.Drawing.Point(413, 32);
            this.ProdSummaryChkBx.Name = "ProdSummaryChkBx";
            this.ProdSummaryChkBx.Size = new System.Drawing.Size(123, 17);
            this.ProdSummaryChkBx.TabIndex = 22;
            this.ProdSummaryChkBx.Text = "Pr&oduction Summary";
            this.ProdSummaryChkBx.UseVisualStyleBackColor = true;
            this.ProdSummaryChkBx.CheckedChanged += new System.EventHandler(this.ProdSummaryChkBx_CheckedChanged);
            // 
            // _providerListControl
            // 
            this._providerListControl.AllowGroups = true;
            this._providerListControl.Location = new System.Drawing.Point(15, 112);
            this._providerListControl.Name = "_providerListControl";
            this._providerListControl.ShowHeaders = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this._providerListControl.Size = new System.Drawing.Size(343, 176);
            this._providerListControl.SmallImageList = null;
            this._providerListControl.TabIndex = 24;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ProcDateRadBtn);
            this.groupBox1.Controls.Add(this.entryDateRadBtn);
            this.groupBox1.Location = new System.Drawing.Point(271, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(119, 84);
            this.groupBox1.TabIndex = 25;
            this.groupBox1.TabStop = false;
            // 
            // ProcDateRadBtn
            // 
            this.ProcDateRadBtn.AutoSize = true;
            this.ProcDateRadBtn.Location = new System.Drawing.Point(7, 46);
            this.ProcDateRadBtn.Name = "ProcDateRadBtn";
            this.ProcDateRadBtn.Size = new System.Drawing.Size(100, 17);
            this.ProcDateRadBtn.TabIndex = 1;
            this.ProcDateRadBtn.TabStop = true;
            this.ProcDateRadBtn.Text = "Pro&cedure Date";
            this.ProcDateRadBtn.UseVisualStyleBackColor = true;
            // 
            // entryDateRadBtn
            // 
            this.entryDateRadBtn.AutoSize = true;
            this.entryDateRadBtn.Location = new System.Drawing.Point(7, 19);
            this.entryDateRadBtn.Name = "entryDateRadBtn";
            this.entryDateRadBtn.Size = new System.Drawing.Size(75, 17);
            this.entryDateRadBtn.TabIndex = 0;
            this.entryDateRadBtn.TabStop = true;
            this.entryDateRadBtn.Text = "Entry &Date";
            this.entryDateRadBtn.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.byProcCodeRangeRadBtn);
            this.groupBox2.Controls.Add(this.ByCatRadBtn);
            this.groupBox2.Location = new System.Drawing.Point(416, 55);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 54);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            // 
            // byProcCodeRangeRadBtn
            // 
            this.byProcCodeRangeRadBtn.AutoSize = true;
            this.byProcCodeRangeRadBtn.Location = new System.Drawing.Point(13, 31);
            this.byProcCodeRangeRadBtn.Name = "byProcCodeRangeRadBtn";
            this.byProcCodeRangeRadBtn.Size = new System.Drawing.Size(152, 17);
            this.byProcCodeRangeRadBtn.TabIndex = 27;
            this.byProcCodeRangeRadBtn.TabStop = true;
            this.byProcCodeRangeRadBtn.Text = "By Procedure Code &Range";
            this.byProcCodeRangeRadBtn.UseVisualStyleBackColor = true;
            this.byProcCodeRangeRadBtn.CheckedChanged += new System.EventHandler(this.ByProcCodeRangeRadBtn_CheckedChanged);
            // 
            // ByCatRadBtn
            // 
            this.ByCatRadBtn.AutoSize = true;
            this.ByCatRadBtn.Location = new System.Drawing.Point(13, 7);
            this.ByCatRadBtn.Name = "ByCatRadBtn";
            this.ByCatRadBtn.Size = new System.Drawing.Size(82, 17);
            this.ByCatRadBtn.TabIndex = 0;
            this.ByCatRadBtn.TabStop = true;
            this.ByCatRadBtn.Text = "By Cate&gory";
            this.ByCatRadBtn.UseVisualStyleBackColor = true;
            // 
            // rallatoErrorProvider1
            // 
            this.rallatoErrorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.rallatoErrorProvider1.ContainerControl = this;
            this.rallatoErrorProvider1.Icon = ((System.Drawing.Icon)(resources.GetObject("rallatoErrorProvider1.Icon")));
            // 
            // _relativeDateRangePicker
            // 
            this._relativeDateRangePicker.Location = new System.Drawing.Point(28, 31);
            this._relativeDateRangePicker.MaxUnitValue = 100;
            this._relativeDateRangePicker.Name = "_relativeDateRangePicker";
            this._relativeDateRangePicker.RelativeDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset.Today;
            this._relativeDateRangePicker.Size = new System.Drawing.Size(236, 51);
            this._relativeDateRangePicker.TabIndex = 9;
            // 
            // _procedureCodeRangeControl
            // 
            this._procedureCodeRangeControl.Location = new System.Drawing.Point(436, 108);
            this._procedureCodeRangeControl.Name = "_procedureCodeRangeControl";
            this._procedureCodeRangeControl.ProcedureFromStr = "";
            this._procedureCodeRangeControl.ProcedureToStr = "";
            this._procedureCodeRangeControl.Size = new System.Drawing.Size(159, 65);
            this._procedureCodeRangeControl.TabIndex = 10;
            // 
            // PracticeAnalysisReportDlg
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(628, 525);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._providerListControl);
            this.Controls.Add(this.ProdSummaryChkBx);
            this.Controls.Add(this.PatSummaryChkBx);
            this.Controls.Add(this.AdjustSummaryChkBox);
            this.Controls.Add(this.PaySummaryChkBx);
            this.Controls.Add(this.IncCrossCodeChkBx);
            this.Controls.Add(this.label4);
            this.Controls.Add(this._relativeDateRangePicker);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this._billingTypeSelectListCtrl);
            this.Controls.Add(this._procedureCodeRangeControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PracticeAnalysisReportDlg";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Practice Analysis Reports";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PracticeAnalysisReportDlg_FormClosing);
            this.Load += new System.EventHandler(this.PracticeAnalysisReportDlg_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rallatoErrorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Rallato.Controls.Core.List.SimpleAllListControl _billingTypeSelectListCtrl;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private Rallato.Controls.Core.DateRecurrance.DaysOffsetControl _relativeDateRangePicker;
        private Rallato.Office.API.Controls.ProcedureCodeRangeControl _procedureCodeRangeControl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox IncCrossCodeChkBx;
        private System.Windows.Forms.CheckBox PaySummaryChkBx;
        private System.Windows.Forms.CheckBox AdjustSummaryChkBox;
        private System.Windows.Forms.CheckBox PatSummaryChkBx;
        private System.Windows.Forms.CheckBox ProdSummaryChkBx;
        private Rallato.Controls.Core.List.ProviderListControl _providerListControl;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ProcDateRadBtn;
        private System.Windows.Forms.RadioButton entryDateRadBtn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton byProcCodeRangeRadBtn;
        private System.Windows.Forms.RadioButton ByCatRadBtn;
        private Rallato.Controls.Core.Misc.RallatoErrorProvider rallatoErrorProvider1;
    }
}
