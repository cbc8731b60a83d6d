namespace Rallato.ApptBook.API.HelperForms
{
    partial class ApptHistInfoViewFrm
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
            this.CloseBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.NotesLbx = new System.Windows.Forms.RichTextBox();
            this.NotesLbl = new System.Windows.Forms.Label();
            this.LabCaseCbx = new System.Windows.Forms.CheckBox();
            this.LengthLbl = new System.Windows.Forms.Label();
            this.MinLbl = new System.Windows.Forms.Label();
            this.StaffLbl = new System.Windows.Forms.Label();
            this.ScheduleLbl = new System.Windows.Forms.Label();
            this.OpLbl = new System.Windows.Forms.Label();
            this.ProvLbl = new System.Windows.Forms.Label();
            this.StatusLbl = new System.Windows.Forms.Label();
            this.TypeLbl = new System.Windows.Forms.Label();
            this.DateLbl = new System.Windows.Forms.Label();
            this.TimeLbl = new System.Windows.Forms.Label();
            this.DescriptionLbl = new System.Windows.Forms.Label();
            this.LengthTxb = new System.Windows.Forms.TextBox();
            this.ProvTxb = new System.Windows.Forms.TextBox();
            this.StaffTxb = new System.Windows.Forms.TextBox();
            this.StatusTxb = new System.Windows.Forms.TextBox();
            this.ScheduleTxb = new System.Windows.Forms.TextBox();
            this.TypeTxb = new System.Windows.Forms.TextBox();
            this.OpTxb = new System.Windows.Forms.TextBox();
            this.TimeTxb = new System.Windows.Forms.TextBox();
            this.DateTxb = new System.Windows.Forms.TextBox();
            this.DescriptionTxb = new System.Windows.Forms.TextBox();
            this.ModifiedLbx = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.CreatedTxb = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(604, 345);
            this.CloseBtn.Margin = new System.Windows.Forms.Padding(2);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(50, 23);
            this.CloseBtn.TabIndex = 0;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.NotesLbx);
            this.groupBox1.Controls.Add(this.NotesLbl);
            this.groupBox1.Controls.Add(this.LabCaseCbx);
            this.groupBox1.Controls.Add(this.LengthLbl);
            this.groupBox1.Controls.Add(this.MinLbl);
            this.groupBox1.Controls.Add(this.StaffLbl);
            this.groupBox1.Controls.Add(this.ScheduleLbl);
            this.groupBox1.Controls.Add(this.OpLbl);
            this.groupBox1.Controls.Add(this.ProvLbl);
            this.groupBox1.Controls.Add(this.StatusLbl);
            this.groupBox1.Controls.Add(this.TypeLbl);
            this.groupBox1.Controls.Add(this.DateLbl);
            this.groupBox1.Controls.Add(this.TimeLbl);
            this.groupBox1.Controls.Add(this.DescriptionLbl);
            this.groupBox1.Controls.Add(this.LengthTxb);
            this.groupBox1.Controls.Add(this.ProvTxb);
            this.groupBox1.Controls.Add(this.StaffTxb);
            this.groupBox1.Controls.Add(this.StatusTxb);
            this.groupBox1.Controls.Add(this.ScheduleTxb);
            this.groupBox1.Controls.Add(this.TypeTxb);
            this.groupBox1.Controls.Add(this.OpTxb);
            this.groupBox1.Controls.Add(this.TimeTxb);
            this.groupBox1.Controls.Add(this.DateTxb);
            this.groupBox1.Controls.Add(this.DescriptionTxb);
            this.groupBox1.Location = new System.Drawing.Point(228, 52);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(427, 289);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Appointment Information";
            // 
            // NotesLbx
            // 
            this.NotesLbx.Location = new System.Drawing.Point(13, 159);
            this.NotesLbx.Margin = new System.Windows.Forms.Padding(2);
            this.NotesLbx.MaxLength = 5000;
            this.NotesLbx.Name = "NotesLbx";
            this.NotesLbx.ReadOnly = true;
            this.NotesLbx.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.NotesLbx.Size = new System.Drawing.Size(401, 117);
            this.NotesLbx.TabIndex = 23;
            this.NotesLbx.Text = "";
            // 
            // NotesLbl
            // 
            this.NotesLbl.AutoSize = true;
            this.NotesLbl.Location = new System.Drawing.Point(10, 144);
            this.NotesLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.NotesLbl.Name = "NotesLbl";
            this.NotesLbl.Size = new System.Drawing.Size(38, 13);
            this.NotesLbl.TabIndex = 22;
            this.NotesLbl.Text = "Notes:";
            // 
            // LabCaseCbx
            // 
            this.LabCaseCbx.AutoSize = true;
            this.LabCaseCbx.Enabled = false;
            this.LabCaseCbx.Location = new System.Drawing.Point(13, 119);
            this.LabCaseCbx.Margin = new System.Windows.Forms.Padding(2);
            this.LabCaseCbx.Name = "LabCaseCbx";
            this.LabCaseCbx.Size = new System.Drawing.Size(71, 17);
            this.LabCaseCbx.TabIndex = 21;
            this.LabCaseCbx.Text = "Lab Case";
            this.LabCaseCbx.UseVisualStyleBackColor = true;
            this.LabCaseCbx.Click += new System.EventHandler(this.LabCaseCbx_Click);
            // 
            // LengthLbl
            // 
            this.LengthLbl.AutoSize = true;
            this.LengthLbl.Location = new System.Drawing.Point(290, 45);
            this.LengthLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LengthLbl.Name = "LengthLbl";
            this.LengthLbl.Size = new System.Drawing.Size(43, 13);
            this.LengthLbl.TabIndex = 20;
            this.LengthLbl.Text = "Length:";
            this.LengthLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MinLbl
            // 
            this.MinLbl.AutoSize = true;
            this.MinLbl.Location = new System.Drawing.Point(363, 45);
            this.MinLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.MinLbl.Name = "MinLbl";
            this.MinLbl.Size = new System.Drawing.Size(23, 13);
            this.MinLbl.TabIndex = 19;
            this.MinLbl.Text = "min";
            // 
            // StaffLbl
            // 
            this.StaffLbl.AutoSize = true;
            this.StaffLbl.Location = new System.Drawing.Point(14, 96);
            this.StaffLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.StaffLbl.Name = "StaffLbl";
            this.StaffLbl.Size = new System.Drawing.Size(32, 13);
            this.StaffLbl.TabIndex = 18;
            this.StaffLbl.Text = "Staff:";
            this.StaffLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ScheduleLbl
            // 
            this.ScheduleLbl.AutoSize = true;
            this.ScheduleLbl.Location = new System.Drawing.Point(143, 96);
            this.ScheduleLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.ScheduleLbl.Name = "ScheduleLbl";
            this.ScheduleLbl.Size = new System.Drawing.Size(55, 13);
            this.ScheduleLbl.TabIndex = 17;
            this.ScheduleLbl.Text = "Schedule:";
            this.ScheduleLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // OpLbl
            // 
            this.OpLbl.AutoSize = true;
            this.OpLbl.Location = new System.Drawing.Point(309, 70);
            this.OpLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.OpLbl.Name = "OpLbl";
            this.OpLbl.Size = new System.Drawing.Size(24, 13);
            this.OpLbl.TabIndex = 16;
            this.OpLbl.Text = "Op:";
            this.OpLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ProvLbl
            // 
            this.ProvLbl.AutoSize = true;
            this.ProvLbl.Location = new System.Drawing.Point(14, 70);
            this.ProvLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.ProvLbl.Name = "ProvLbl";
            this.ProvLbl.Size = new System.Drawing.Size(32, 13);
            this.ProvLbl.TabIndex = 15;
            this.ProvLbl.Text = "Prov:";
            this.ProvLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusLbl
            // 
            this.StatusLbl.AutoSize = true;
            this.StatusLbl.Location = new System.Drawing.Point(158, 70);
            this.StatusLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.Size = new System.Drawing.Size(40, 13);
            this.StatusLbl.TabIndex = 14;
            this.StatusLbl.Text = "Status:";
            this.StatusLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TypeLbl
            // 
            this.TypeLbl.AutoSize = true;
            this.TypeLbl.Location = new System.Drawing.Point(164, 121);
            this.TypeLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.TypeLbl.Name = "TypeLbl";
            this.TypeLbl.Size = new System.Drawing.Size(34, 13);
            this.TypeLbl.TabIndex = 13;
            this.TypeLbl.Text = "Type:";
            this.TypeLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DateLbl
            // 
            this.DateLbl.AutoSize = true;
            this.DateLbl.Location = new System.Drawing.Point(300, 96);
            this.DateLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.DateLbl.Name = "DateLbl";
            this.DateLbl.Size = new System.Drawing.Size(33, 13);
            this.DateLbl.TabIndex = 12;
            this.DateLbl.Text = "Date:";
            this.DateLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TimeLbl
            // 
            this.TimeLbl.AutoSize = true;
            this.TimeLbl.Location = new System.Drawing.Point(300, 121);
            this.TimeLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.TimeLbl.Name = "TimeLbl";
            this.TimeLbl.Size = new System.Drawing.Size(33, 13);
            this.TimeLbl.TabIndex = 11;
            this.TimeLbl.Text = "Time:";
            this.TimeLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DescriptionLbl
            // 
            this.DescriptionLbl.AutoSize = true;
            this.DescriptionLbl.Location = new System.Drawing.Point(10, 24);
            this.DescriptionLbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.DescriptionLbl.Name = "DescriptionLbl";
            this.DescriptionLbl.Size = new System.Drawing.Size(63, 13);
            this.DescriptionLbl.TabIndex = 10;
            this.DescriptionLbl.Text = "Description:";
            this.DescriptionLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // LengthTxb
            // 
            this.LengthTxb.Enabled = false;
            this.LengthTxb.Location = new System.Drawing.Point(333, 41);
            this.LengthTxb.Margin = new System.Windows.Forms.Padding(2);
            this.LengthTxb.Name = "LengthTxb";
            this.LengthTxb.Size = new System.Drawing.Size(27, 20);
            this.LengthTxb.TabIndex = 9;
            // 
            // ProvTxb
            // 
            this.ProvTxb.Enabled = false;
            this.ProvTxb.Location = new System.Drawing.Point(45, 66);
            this.ProvTxb.Margin = new System.Windows.Forms.Padding(2);
            this.ProvTxb.Name = "ProvTxb";
            this.ProvTxb.Size = new System.Drawing.Size(81, 20);
            this.ProvTxb.TabIndex = 8;
            // 
            // StaffTxb
            // 
            this.StaffTxb.Enabled = false;
            this.StaffTxb.Location = new System.Drawing.Point(45, 92);
            this.StaffTxb.Margin = new System.Windows.Forms.Padding(2);
            this.StaffTxb.Name = "StaffTxb";
            this.StaffTxb.Size = new System.Drawing.Size(81, 20);
            this.StaffTxb.TabIndex = 7;
            // 
            // StatusTxb
            // 
            this.StatusTxb.Enabled = false;
            this.StatusTxb.Location = new System.Drawing.Point(198, 66);
            this.StatusTxb.Margin = new System.Windows.Forms.Padding(2);
            this.StatusTxb.Name = "StatusTxb";
            this.StatusTxb.Size = new System.Drawing.Size(81, 20);
            this.StatusTxb.TabIndex = 6;
            // 
            // ScheduleTxb
            // 
            this.ScheduleTxb.Enabled = false;
            this.ScheduleTxb.Location = new System.Drawing.Point(198, 92);
            this.ScheduleTxb.Margin = new System.Windows.Forms.Padding(2);
            this.ScheduleTxb.Name = "ScheduleTxb";
            this.ScheduleTxb.Size = new System.Drawing.Size(81, 20);
            this.ScheduleTxb.TabIndex = 5;
            // 
            // TypeTxb
            // 
            this.TypeTxb.Enabled = false;
            this.TypeTxb.Location = new System.Drawing.Point(198, 117);
            this.TypeTxb.Margin = new System.Windows.Forms.Padding(2);
            this.TypeTxb.Name = "TypeTxb";
            this.TypeTxb.Size = new System.Drawing.Size(81, 20);
            this.TypeTxb.TabIndex = 4;
            // 
            // OpTxb
            // 
            this.OpTxb.Enabled = false;
            this.OpTxb.Location = new System.Drawing.Point(333, 66);
            this.OpTxb.Margin = new System.Windows.Forms.Padding(2);
            this.OpTxb.Name = "OpTxb";
            this.OpTxb.Size = new System.Drawing.Size(81, 20);
            this.OpTxb.TabIndex = 3;
            // 
            // TimeTxb
            // 
            this.TimeTxb.Enabled = false;
            this.TimeTxb.Location = new System.Drawing.Point(333, 117);
            this.TimeTxb.Margin = new System.Windows.Forms.Padding(2);
            this.TimeTxb.Name = "TimeTxb";
            this.TimeTxb.Size = new System.Drawing.Size(81, 20);
            this.TimeTxb.TabIndex = 2;
            // 
            // DateTxb
            // 
            this.DateTxb.Enabled = false;
            this.DateTxb.Location = new System.Drawing.Point(333, 92);
            this.DateTxb.Margin = new System.Windows.Forms.Padding(2);
            this.DateTxb.Name = "DateTxb";
            this.DateTxb.Size = new System.Drawing.Size(81, 20);
            this.DateTxb.TabIndex = 1;
            // 
            // DescriptionTxb
            // 
            this.DescriptionTxb.Enabled = false;
            this.DescriptionTxb.Location = new System.Drawing.Point(13, 41);
            this.DescriptionTxb.Margin = new System.Windows.Forms.Padding(2);
            this.DescriptionTxb.Name = "DescriptionTxb";
            this.DescriptionTxb.Size = new System.Drawing.Size(266, 20);
            this.DescriptionTxb.TabIndex = 0;
            // 
            // ModifiedLbx
            // 
            this.ModifiedLbx.FormattingEnabled = true;
            this.ModifiedLbx.Location = new System.Drawing.Point(11, 25);
            this.ModifiedLbx.Margin = new System.Windows.Forms.Padding(2);
            this.ModifiedLbx.Name = "ModifiedLbx";
            this.ModifiedLbx.ScrollAlwaysVisible = true;
            this.ModifiedLbx.Size = new System.Drawing.Size(205, 316);
            this.ModifiedLbx.TabIndex = 2;
            this.ModifiedLbx.SelectedIndexChanged += new System.EventHandler(this.ModifiedLbx_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Modified Date:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(225, 27);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Created:";
            // 
            // CreatedTxb
            // 
            this.CreatedTxb.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CreatedTxb.Location = new System.Drawing.Point(272, 25);
            this.CreatedTxb.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CreatedTxb.Name = "CreatedTxb";
            this.CreatedTxb.Size = new System.Drawing.Size(120, 20);
            this.CreatedTxb.TabIndex = 6;
            this.CreatedTxb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ApptHistInfoViewFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 372);
            this.Controls.Add(this.CreatedTxb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ModifiedLbx);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.CloseBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApptHistInfoViewFrm";
            this.ShowIcon = false;
            this.Text = "Appointment Information History - ";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label NotesLbl;
        private System.Windows.Forms.CheckBox LabCaseCbx;
        private System.Windows.Forms.Label LengthLbl;
        private System.Windows.Forms.Label MinLbl;
        private System.Windows.Forms.Label StaffLbl;
        private System.Windows.Forms.Label ScheduleLbl;
        private System.Windows.Forms.Label OpLbl;
        private System.Windows.Forms.Label ProvLbl;
        private System.Windows.Forms.Label StatusLbl;
        private System.Windows.Forms.Label TypeLbl;
        private System.Windows.Forms.Label DateLbl;
        private System.Windows.Forms.Label TimeLbl;
        private System.Windows.Forms.Label DescriptionLbl;
        private System.Windows.Forms.TextBox LengthTxb;
        private System.Windows.Forms.TextBox ProvTxb;
        private System.Windows.Forms.TextBox StaffTxb;
        private System.Windows.Forms.TextBox StatusTxb;
        private System.Windows.Forms.TextBox ScheduleTxb;
        private System.Windows.Forms.TextBox TypeTxb;
        private System.Windows.Forms.TextBox OpTxb;
        private System.Windows.Forms.TextBox TimeTxb;
        private System.Windows.Forms.TextBox DateTxb;
        private System.Windows.Forms.TextBox DescriptionTxb;
        private System.Windows.Forms.ListBox ModifiedLbx;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox NotesLbx;
        private System.Windows.Forms.Label CreatedTxb;
    }
}
