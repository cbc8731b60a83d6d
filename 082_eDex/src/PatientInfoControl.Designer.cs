namespace eDex
{
    partial class PatientInfoControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pNotesTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rPartyNotes = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dLNumLabel = new System.Windows.Forms.Label();
            this.ssnLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._ssnLabel = new System.Windows.Forms.Label();
            this.statusLabel = new System.Windows.Forms.Label();
            this.bDayLabel = new System.Windows.Forms.Label();
            this.PatientPictureBox = new System.Windows.Forms.PictureBox();
            this.moreInfoButton = new System.Windows.Forms.Button();
            this.ojContactButton = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.Ad = new System.Windows.Forms.Label();
            this.AddressBox = new System.Windows.Forms.ListBox();
            this.empLabel = new System.Windows.Forms.Label();
            this.insLabel = new System.Windows.Forms.Label();
            this.ins2Label = new System.Windows.Forms.Label();
            this.PatientsNameCombo = new System.Windows.Forms.ComboBox();
            this.EmployerLinkLabel = new System.Windows.Forms.LinkLabel();
            this.PrimInsLabel = new System.Windows.Forms.LinkLabel();
            this.SecInsLinkLabel = new System.Windows.Forms.LinkLabel();
            this.PatStatusLbl = new System.Windows.Forms.Label();
            this.nextApptlabel = new System.Windows.Forms.Label();
            this.nextAppt = new System.Windows.Forms.Label();
            this.confirmBtn = new System.Windows.Forms.ComboBox();
            this.openApptBookbyIDbtn = new System.Windows.Forms.Button();
            this.appendPatNoteBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.emailLbl = new System.Windows.Forms.LinkLabel();
            this.customNoteControl1 = new eDex.Controls.CustomNoteControl();
            ((System.ComponentModel.ISupportInitialize)(this.PatientPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pNotesTextBox
            // 
            this.pNotesTextBox.Location = new System.Drawing.Point(2, 212);
            this.pNotesTextBox.Multiline = true;
            this.pNotesTextBox.Name = "pNotesTextBox";
            this.pNotesTextBox.ReadOnly = true;
            this.pNotesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.pNotesTextBox.ShortcutsEnabled = false;
            this.pNotesTextBox.Size = new System.Drawing.Size(479, 79);
            this.pNotesTextBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 196);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Patient Notes:";
            // 
            // rPartyNotes
            // 
            this.rPartyNotes.Location = new System.Drawing.Point(2, 331);
            this.rPartyNotes.Multiline = true;
            this.rPartyNotes.Name = "rPartyNotes";
            this.rPartyNotes.ReadOnly = true;
            this.rPartyNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.rPartyNotes.ShortcutsEnabled = false;
            this.rPartyNotes.Size = new System.Drawing.Size(479, 79);
            this.rPartyNotes.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 315);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Account Notes:";
            // 
            // dLNumLabel
            // 
            this.dLNumLabel.AutoEllipsis = true;
            this.dLNumLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dLNumLabel.Location = new System.Drawing.Point(327, 42);
            this.dLNumLabel.Name = "dLNumLabel";
            this.dLNumLabel.Size = new System.Drawing.Size(80, 13);
            this.dLNumLabel.TabIndex = 16;
            // 
            // ssnLabel
            // 
            this.ssnLabel.Location = new System.Drawing.Point(327, 55);
            this.ssnLabel.Name = "ssnLabel";
            this.ssnLabel.Size = new System.Drawing.Size(80, 13);
            this.ssnLabel.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(272, 29);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "Birth Date:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(124, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Status:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(298, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "DL#:";
            // 
            // _ssnLabel
            // 
            this._ssnLabel.AutoSize = true;
            this._ssnLabel.Location = new System.Drawing.Point(297, 55);
            this._ssnLabel.Name = "label5";
            this._ssnLabel.Size = new System.Drawing.Size(32, 13);
            this._ssnLabel.TabIndex = 27;
            this._ssnLabel.Text = "SSN:";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(167, 27);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 13);
            this.statusLabel.TabIndex = 28;
            // 
            // bDayLabel
            // 
            this.bDayLabel.Location = new System.Drawing.Point(327, 29);
            this.bDayLabel.Name = "bDayLabel";
            this.bDayLabel.Size = new System.Drawing.Size(80, 13);
            this.bDayLabel.TabIndex = 29;
            // 
            // PatientPictureBox
            // 
            this.PatientPictureBox.Location = new System.Drawing.Point(2, 4);
            this.PatientPictureBox.Name = "PatientPictureBox";
            this.PatientPictureBox.Size = new System.Drawing.Size(115, 119);
            this.PatientPictureBox.TabIndex = 0;
            this.PatientPictureBox.TabStop = false;
            // 
            // moreInfoButton
            // 
            this.moreInfoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.moreInfoButton.Location = new System.Drawing.Point(413, 27);
            this.moreInfoButton.Name = "moreInfoButton";
            this.moreInfoButton.Size = new System.Drawing.Size(65, 21);
            this.moreInfoButton.TabIndex = 32;
            this.moreInfoButton.Text = "More Info";
            this.moreInfoButton.UseVisualStyleBackColor = true;
            this.moreInfoButton.Click += new System.EventHandler(this.moreInfoButton_Click);
            // 
            // ojContactButton
            // 
            this.ojContactButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ojContactButton.Location = new System.Drawing.Point(2, 124);
            this.ojContactButton.Name = "ojContactButton";
            this.ojContactButton.Size = new System.Drawing.Size(116, 28);
            this.ojContactButton.TabIndex = 34;
            this.ojContactButton.Text = "Add Journal Entry";
            this.ojContactButton.UseVisualStyleBackColor = true;
            this.ojContactButton.Click += new System.EventHandler(this.ojContactButton_Click);
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.SystemColors.Control;
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(127, 42);
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBox1.Size = new System.Drawing.Size(161, 39);
            this.listBox1.TabIndex = 35;
            // 
            // Ad
            // 
            this.Ad.AutoSize = true;
            this.Ad.Location = new System.Drawing.Point(124, 84);
            this.Ad.Name = "Ad";
            this.Ad.Size = new System.Drawing.Size(48, 13);
            this.Ad.TabIndex = 36;
            this.Ad.Text = "Address:";
            // 
            // AddressBox
            // 
            this.AddressBox.BackColor = System.Drawing.SystemColors.Control;
            this.AddressBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressBox.FormattingEnabled = true;
            this.AddressBox.Location = new System.Drawing.Point(178, 84);
            this.AddressBox.Name = "AddressBox";
            this.AddressBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.AddressBox.Size = new System.Drawing.Size(149, 39);
            this.AddressBox.TabIndex = 37;
            // 
            // empLabel
            // 
            this.empLabel.AutoSize = true;
            this.empLabel.Location = new System.Drawing.Point(124, 124);
            this.empLabel.Name = "empLabel";
            this.empLabel.Size = new System.Drawing.Size(53, 13);
            this.empLabel.TabIndex = 39;
            this.empLabel.Text = "Employer:";
            // 
            // insLabel
            // 
            this.insLabel.AutoSize = true;
            this.insLabel.Location = new System.Drawing.Point(124, 139);
            this.insLabel.Name = "insLabel";
            this.insLabel.Size = new System.Drawing.Size(72, 13);
            this.insLabel.TabIndex = 40;
            this.insLabel.Text = "Pri Insurance:";
            // 
            // ins2Label
            // 
            this.ins2Label.Location = new System.Drawing.Point(124, 153);
            this.ins2Label.Name = "ins2Label";
            this.ins2Label.Size = new System.Drawing.Size(80, 13);
            this.ins2Label.TabIndex = 41;
            this.ins2Label.Text = "Sec Insurance:";
            // 
            // PatientsNameCombo
            // 
            this.PatientsNameCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PatientsNameCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PatientsNameCombo.Location = new System.Drawing.Point(118, 4);
            this.PatientsNameCombo.Name = "PatientsNameCombo";
            this.PatientsNameCombo.Size = new System.Drawing.Size(332, 21);
            this.PatientsNameCombo.TabIndex = 42;
            this.PatientsNameCombo.SelectedIndexChanged += new System.EventHandler(this.PatientsNameCombo_SelectedIndexChanged);
            // 
            // EmployerLinkLabel
            // 
            this.EmployerLinkLabel.AutoEllipsis = true;
            this.EmployerLinkLabel.Location = new System.Drawing.Point(178, 124);
            this.EmployerLinkLabel.Name = "EmployerLinkLabel";
            this.EmployerLinkLabel.Size = new System.Drawing.Size(303, 13);
            this.EmployerLinkLabel.TabIndex = 46;
            this.EmployerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmployerLinkLabel_LinkClicked);
            // 
            // PrimInsLabel
            // 
            this.PrimInsLabel.AutoEllipsis = true;
            this.PrimInsLabel.Location = new System.Drawing.Point(196, 139);
            this.PrimInsLabel.Name = "PrimInsLabel";
            this.PrimInsLabel.Size = new System.Drawing.Size(285, 13);
            this.PrimInsLabel.TabIndex = 47;
            this.PrimInsLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.PrimInsLabel_LinkClicked);
            // 
            // SecInsLinkLabel
            // 
            this.SecInsLinkLabel.AutoEllipsis = true;
            this.SecInsLinkLabel.Location = new System.Drawing.Point(199, 153);
            this.SecInsLinkLabel.Name = "SecInsLinkLabel";
            this.SecInsLinkLabel.Size = new System.Drawing.Size(282, 13);
            this.SecInsLinkLabel.TabIndex = 48;
            this.SecInsLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SecInsLinkLabel_LinkClicked);
            // 
            // PatStatusLbl
            // 
            this.PatStatusLbl.AutoSize = true;
            this.PatStatusLbl.Location = new System.Drawing.Point(164, 28);
            this.PatStatusLbl.Name = "PatStatusLbl";
            this.PatStatusLbl.Size = new System.Drawing.Size(0, 13);
            this.PatStatusLbl.TabIndex = 46;
            // 
            // nextApptlabel
            // 
            this.nextApptlabel.AutoSize = true;
            this.nextApptlabel.Location = new System.Drawing.Point(73, 172);
            this.nextApptlabel.Name = "nextApptlabel";
            this.nextApptlabel.Size = new System.Drawing.Size(32, 13);
            this.nextApptlabel.TabIndex = 49;
            this.nextApptlabel.Text = "Appt:";
            // 
            // nextAppt
            // 
            this.nextAppt.AutoSize = true;
            this.nextAppt.Location = new System.Drawing.Point(111, 172);
            this.nextAppt.Name = "nextAppt";
            this.nextAppt.Size = new System.Drawing.Size(0, 13);
            this.nextAppt.TabIndex = 50;
            // 
            // confirmBtn
            // 
            this.confirmBtn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.confirmBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.confirmBtn.Location = new System.Drawing.Point(228, 168);
            this.confirmBtn.Name = "confirmBtn";
            this.confirmBtn.Size = new System.Drawing.Size(182, 21);
            this.confirmBtn.TabIndex = 51;
            // 
            // openApptBookbyIDbtn
            // 
            this.openApptBookbyIDbtn.BackgroundImage = global::eDex.Controls.Properties.Resources.bookbutton;
            this.openApptBookbyIDbtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.openApptBookbyIDbtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.openApptBookbyIDbtn.Location = new System.Drawing.Point(417, 167);
            this.openApptBookbyIDbtn.Name = "openApptBookbyIDbtn";
            this.openApptBookbyIDbtn.Size = new System.Drawing.Size(23, 23);
            this.openApptBookbyIDbtn.TabIndex = 52;
            this.openApptBookbyIDbtn.UseVisualStyleBackColor = true;
            this.openApptBookbyIDbtn.Click += new System.EventHandler(this.openApptBookbyIDbtn_Click);
            // 
            // appendPatNoteBtn
            // 
            this.appendPatNoteBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.appendPatNoteBtn.Location = new System.Drawing.Point(350, 292);
            this.appendPatNoteBtn.Name = "appendPatNoteBtn";
            this.appendPatNoteBtn.Size = new System.Drawing.Size(127, 23);
            this.appendPatNoteBtn.TabIndex = 53;
            this.appendPatNoteBtn.Text = "Append Patient Note";
            this.appendPatNoteBtn.UseVisualStyleBackColor = true;
            this.appendPatNoteBtn.Click += new System.EventHandler(this.appendPatNoteBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(294, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 55;
            this.label1.Text = "Email:";
            // 
            // emailLbl
            // 
            this.emailLbl.AutoEllipsis = true;
            this.emailLbl.Location = new System.Drawing.Point(327, 68);
            this.emailLbl.Name = "emailLbl";
            this.emailLbl.Size = new System.Drawing.Size(150, 13);
            this.emailLbl.TabIndex = 54;
            this.emailLbl.TabStop = true;
            this.emailLbl.Text = "name@mail.example";
            this.emailLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.emailLbl_LinkClicked);
            // 
            // customNoteControl1
            // 
            this.customNoteControl1.AutoSize = true;
            this.customNoteControl1.Location = new System.Drawing.Point(2, 416);
            this.customNoteControl1.Name = "customNoteControl1";
            this.customNoteControl1.Size = new System.Drawing.Size(479, 221);
            this.customNoteControl1.TabIndex = 33;
            // 
            // PatientInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.emailLbl);
            this.Controls.Add(this.appendPatNoteBtn);
            this.Controls.Add(this.openApptBookbyIDbtn);
            this.Controls.Add(this.confirmBtn);
            this.Controls.Add(this.nextAppt);
            this.Controls.Add(this.nextApptlabel);
            this.Controls.Add(this.PatStatusLbl);
            this.Controls.Add(this.SecInsLinkLabel);
            this.Controls.Add(this.PrimInsLabel);
            this.Controls.Add(this.EmployerLinkLabel);
            this.Controls.Add(this.PatientsNameCombo);
            this.Controls.Add(this.ins2Label);
            this.Controls.Add(this.insLabel);
            this.Controls.Add(this.empLabel);
            this.Controls.Add(this.AddressBox);
            this.Controls.Add(this.Ad);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.ojContactButton);
            this.Controls.Add(this.moreInfoButton);
            this.Controls.Add(this.bDayLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this._ssnLabel);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.ssnLabel);
            this.Controls.Add(this.dLNumLabel);
            this.Controls.Add(this.rPartyNotes);
            this.Controls.Add(this.pNotesTextBox);
            this.Controls.Add(this.PatientPictureBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.customNoteControl1);
            this.Name = "PatientInfoControl";
            this.Size = new System.Drawing.Size(490, 664);
            ((System.ComponentModel.ISupportInitialize)(this.PatientPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox PatientPictureBox;
        private System.Windows.Forms.TextBox pNotesTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox rPartyNotes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label dLNumLabel;
        private System.Windows.Forms.Label ssnLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label _ssnLabel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label bDayLabel;
        private System.Windows.Forms.Button moreInfoButton;
        private eDex.Controls.CustomNoteControl customNoteControl1;
        private System.Windows.Forms.Button ojContactButton;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label Ad;
        private System.Windows.Forms.ListBox AddressBox;
        private System.Windows.Forms.Label empLabel;
        private System.Windows.Forms.Label insLabel;
        private System.Windows.Forms.Label ins2Label;
        private System.Windows.Forms.ComboBox PatientsNameCombo;
        private System.Windows.Forms.LinkLabel EmployerLinkLabel;
        private System.Windows.Forms.LinkLabel PrimInsLabel;
        private System.Windows.Forms.LinkLabel SecInsLinkLabel;
        private System.Windows.Forms.Label PatStatusLbl;
        private System.Windows.Forms.Label nextApptlabel;
        private System.Windows.Forms.Label nextAppt;
        private System.Windows.Forms.ComboBox confirmBtn;
        private System.Windows.Forms.Button openApptBookbyIDbtn;
        private System.Windows.Forms.Button appendPatNoteBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel emailLbl;
    }
}
