namespace HealthHistory
{
    partial class AddItemForm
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddItemForm));
            this.ReportedDateLbl = new System.Windows.Forms.Label();
            this.ReportedDTP = new System.Windows.Forms.DateTimePicker();
            this.StartDTP = new System.Windows.Forms.DateTimePicker();
            this.StartDateLbl = new System.Windows.Forms.Label();
            this.EndDTP = new System.Windows.Forms.DateTimePicker();
            this.EndDateLbl = new System.Windows.Forms.Label();
            this.DescriptionLbl = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SelectConditionBtn = new System.Windows.Forms.Button();
            this.PopupChkB = new System.Windows.Forms.CheckBox();
            this.NoteGB = new System.Windows.Forms.GroupBox();
            this.richTextEditor1 = new Rallato.Controls.Core.Text.RichTextEditor();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.CriticalChkB = new System.Windows.Forms.CheckBox();
            this.clearDateButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.NoteGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportedDateLbl
            // 
            this.ReportedDateLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ReportedDateLbl.Location = new System.Drawing.Point(66, 9);
            this.ReportedDateLbl.Name = "ReportedDateLbl";
            this.ReportedDateLbl.Size = new System.Drawing.Size(80, 13);
            this.ReportedDateLbl.TabIndex = 0;
            this.ReportedDateLbl.Text = "&Reported Date:";
            this.ReportedDateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ReportedDTP
            // 
            this.ReportedDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ReportedDTP.Location = new System.Drawing.Point(152, 5);
            this.ReportedDTP.Name = "ReportedDTP";
            this.ReportedDTP.Size = new System.Drawing.Size(100, 20);
            this.ReportedDTP.TabIndex = 1;
            // 
            // StartDTP
            // 
            this.StartDTP.CustomFormat = "";
            this.StartDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDTP.Location = new System.Drawing.Point(152, 38);
            this.StartDTP.Name = "StartDTP";
            this.StartDTP.Size = new System.Drawing.Size(100, 20);
            this.StartDTP.TabIndex = 3;
            this.StartDTP.ValueChanged += new System.EventHandler(this.StartDTP_ValueChanged);
            this.StartDTP.DropDown += new System.EventHandler(this.StartDTP_DropDown);
            // 
            // StartDateLbl
            // 
            this.StartDateLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.StartDateLbl.Location = new System.Drawing.Point(88, 41);
            this.StartDateLbl.Name = "StartDateLbl";
            this.StartDateLbl.Size = new System.Drawing.Size(58, 13);
            this.StartDateLbl.TabIndex = 2;
            this.StartDateLbl.Text = "&Start Date:";
            this.StartDateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // EndDTP
            // 
            this.EndDTP.CustomFormat = "";
            this.EndDTP.Enabled = false;
            this.EndDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDTP.Location = new System.Drawing.Point(152, 69);
            this.EndDTP.Name = "EndDTP";
            this.EndDTP.Size = new System.Drawing.Size(100, 20);
            this.EndDTP.TabIndex = 5;
            this.EndDTP.ValueChanged += new System.EventHandler(this.EndDTP_ValueChanged);
            // 
            // EndDateLbl
            // 
            this.EndDateLbl.Enabled = false;
            this.EndDateLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.EndDateLbl.Location = new System.Drawing.Point(57, 71);
            this.EndDateLbl.Name = "EndDateLbl";
            this.EndDateLbl.Size = new System.Drawing.Size(89, 13);
            this.EndDateLbl.TabIndex = 4;
            this.EndDateLbl.Text = "Inactivated Date:";
            this.EndDateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DescriptionLbl
            // 
            this.DescriptionLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DescriptionLbl.Location = new System.Drawing.Point(27, 99);
            this.DescriptionLbl.Name = "DescriptionLbl";
            this.DescriptionLbl.Size = new System.Drawing.Size(119, 13);
            this.DescriptionLbl.TabIndex = 6;
            this.DescriptionLbl.Text = "&Medical Condition:";
            this.DescriptionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBox1.Location = new System.Drawing.Point(152, 96);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(275, 20);
            this.textBox1.TabIndex = 7;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            this.textBox1.Leave += new System.EventHandler(this.textBox1_Leave);
            this.textBox1.Validating += new System.ComponentModel.CancelEventHandler(this.textBox1_Validating);
            // 
            // SelectConditionBtn
            // 
            this.SelectConditionBtn.Location = new System.Drawing.Point(433, 94);
            this.SelectConditionBtn.Name = "SelectConditionBtn";
            this.SelectConditionBtn.Size = new System.Drawing.Size(30, 23);
            this.SelectConditionBtn.TabIndex = 8;
            this.SelectConditionBtn.Text = ">>";
            this.SelectConditionBtn.UseVisualStyleBackColor = true;
            this.SelectConditionBtn.Click += new System.EventHandler(this.SelectConditionBtn_Click);
            // 
            // PopupChkB
            // 
            this.PopupChkB.AutoSize = true;
            this.PopupChkB.Location = new System.Drawing.Point(152, 145);
            this.PopupChkB.Name = "PopupChkB";
            this.PopupChkB.Size = new System.Drawing.Size(191, 17);
            this.PopupChkB.TabIndex = 9;
            this.PopupChkB.Text = "Display &Pop-up Alert for this Patient";
            this.PopupChkB.UseVisualStyleBackColor = true;
            // 
            // NoteGB
            // 
            this.NoteGB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.NoteGB.Controls.Add(this.richTextEditor1);
            this.NoteGB.Location = new System.Drawing.Point(12, 167);
            this.NoteGB.Name = "NoteGB";
            this.NoteGB.Size = new System.Drawing.Size(461, 168);
            this.NoteGB.TabIndex = 10;
            this.NoteGB.TabStop = false;
            this.NoteGB.Text = "Note";
            // 
            // richTextEditor1
            // 
            this.richTextEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextEditor1.LabelText = "";
            this.richTextEditor1.Location = new System.Drawing.Point(15, 19);
            this.richTextEditor1.MaxLength = 1000;
            this.richTextEditor1.Name = "richTextEditor1";
            this.richTextEditor1.Size = new System.Drawing.Size(434, 133);
            this.richTextEditor1.TabIndex = 0;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.Location = new System.Drawing.Point(307, 351);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 11;
            this.OkBtn.Text = "OK";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(388, 351);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 12;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // CriticalChkB
            // 
            this.CriticalChkB.AutoSize = true;
            this.CriticalChkB.Location = new System.Drawing.Point(152, 123);
            this.CriticalChkB.Name = "CriticalChkB";
            this.CriticalChkB.Size = new System.Drawing.Size(101, 17);
            this.CriticalChkB.TabIndex = 8;
            this.CriticalChkB.Text = "Show as &Critical";
            this.CriticalChkB.UseVisualStyleBackColor = true;
            // 
            // clearDateButton
            // 
            this.clearDateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clearDateButton.BackgroundImage")));
            this.clearDateButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.clearDateButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.clearDateButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.clearDateButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.clearDateButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.clearDateButton.Location = new System.Drawing.Point(256, 67);
            this.clearDateButton.Name = "clearDateButton";
            this.clearDateButton.Size = new System.Drawing.Size(24, 24);
            this.clearDateButton.TabIndex = 13;
            this.toolTip1.SetToolTip(this.clearDateButton, "Clear Inactivated Date");
            this.clearDateButton.UseVisualStyleBackColor = true;
            this.clearDateButton.Click += new System.EventHandler(this.clearDateButton_Click);
            // 
            // AddItemForm
            // 
            this.AcceptButton = this.OkBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(485, 384);
            this.ControlBox = false;
            this.Controls.Add(this.clearDateButton);
            this.Controls.Add(this.CriticalChkB);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.NoteGB);
            this.Controls.Add(this.PopupChkB);
            this.Controls.Add(this.SelectConditionBtn);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.DescriptionLbl);
            this.Controls.Add(this.EndDTP);
            this.Controls.Add(this.EndDateLbl);
            this.Controls.Add(this.StartDTP);
            this.Controls.Add(this.StartDateLbl);
            this.Controls.Add(this.ReportedDTP);
            this.Controls.Add(this.ReportedDateLbl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(501, 400);
            this.Name = "AddItemForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Medical Condition";
            this.Load += new System.EventHandler(this.AddItemForm_Load);
            this.NoteGB.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ReportedDateLbl;
        private System.Windows.Forms.DateTimePicker ReportedDTP;
        private System.Windows.Forms.DateTimePicker StartDTP;
        private System.Windows.Forms.Label StartDateLbl;
        private System.Windows.Forms.DateTimePicker EndDTP;
        private System.Windows.Forms.Label EndDateLbl;
        private System.Windows.Forms.Label DescriptionLbl;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button SelectConditionBtn;
        private System.Windows.Forms.CheckBox PopupChkB;
        private System.Windows.Forms.GroupBox NoteGB;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private Rallato.Controls.Core.Text.RichTextEditor richTextEditor1;
        private System.Windows.Forms.CheckBox CriticalChkB;
        private System.Windows.Forms.Button clearDateButton;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
