namespace InsuranceCoverage.Views
{
    partial class CarrierInfoCtrl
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
            this.PaidOnCB = new Rallato.Controls.BorderedComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.MissingToothCB = new Rallato.Controls.BorderedComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.MaxAgeTB = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.WaitingPeriodTB = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.DeadlineCB = new Rallato.Controls.BorderedComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.CoordinationOfBenefitsCB = new Rallato.Controls.BorderedComboBox();
            this.labelCoordinateBenefits = new System.Windows.Forms.Label();
            this.OutOfNetworkCB = new Rallato.Controls.BorderedComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.PlanTypeCB = new Rallato.Controls.BorderedComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.RenewalCB = new Rallato.Controls.BorderedComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.CoverageLevelCB = new Rallato.Controls.BorderedComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.RepresentativeTB = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ContactedByCB = new Rallato.Controls.BorderedComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.WebPageTextLbl = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.ContactTextLbl = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.ExtTextLbl = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.PhoneTextLbl = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.GroupNumTextLbl = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.GroupPlanTextLbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.CarrierTextLbl = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.LastContactDTP = new Rallato.Controls.RallatoDateTimePicker();
            this.ParticipatingProviderLbl = new System.Windows.Forms.Label();
            this.participatingProviderButtonPB = new System.Windows.Forms.PictureBox();
            this.DeadlineValue = new System.Windows.Forms.NumericUpDown();
            this.ParticipatingProvidersLabel = new System.Windows.Forms.Label();
            this.ParticipatingWelvavelControl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.iDColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.NameColumn = new Rallato.Controls.Welvavel.OLVColumn();
            this.checkBoxWaitPeriod = new System.Windows.Forms.CheckBox();
            this.labelFax = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.participatingProviderButtonPB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeadlineValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParticipatingWelvavelControl)).BeginInit();
            this.SuspendLayout();
            // 
            // PaidOnCB
            // 
            this.PaidOnCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.PaidOnCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.PaidOnCB.BackColor = System.Drawing.Color.White;
            this.PaidOnCB.BorderColor = System.Drawing.Color.DarkGray;
            this.PaidOnCB.BorderWidth = 1F;
            this.PaidOnCB.CausesValidation = false;
            this.PaidOnCB.DrawBorderAroundSelectionArrow = false;
            this.PaidOnCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PaidOnCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PaidOnCB.FormattingEnabled = true;
            this.PaidOnCB.Location = new System.Drawing.Point(457, 252);
            this.PaidOnCB.Name = "PaidOnCB";
            this.PaidOnCB.Size = new System.Drawing.Size(133, 21);
            this.PaidOnCB.TabIndex = 44;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(313, 255);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(123, 13);
            this.label21.TabIndex = 43;
            this.label21.Text = "Crown&s/Bridges Paid On";
            // 
            // MissingToothCB
            // 
            this.MissingToothCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.MissingToothCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.MissingToothCB.BackColor = System.Drawing.Color.White;
            this.MissingToothCB.BorderColor = System.Drawing.Color.DarkGray;
            this.MissingToothCB.BorderWidth = 1F;
            this.MissingToothCB.CausesValidation = false;
            this.MissingToothCB.DrawBorderAroundSelectionArrow = false;
            this.MissingToothCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MissingToothCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MissingToothCB.FormattingEnabled = true;
            this.MissingToothCB.Location = new System.Drawing.Point(457, 225);
            this.MissingToothCB.Name = "MissingToothCB";
            this.MissingToothCB.Size = new System.Drawing.Size(133, 21);
            this.MissingToothCB.TabIndex = 42;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(313, 228);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(118, 13);
            this.label20.TabIndex = 41;
            this.label20.Text = "&Missing Tooth Clause*?";
            // 
            // MaxAgeTB
            // 
            this.MaxAgeTB.Location = new System.Drawing.Point(457, 201);
            this.MaxAgeTB.MaxLength = 2;
            this.MaxAgeTB.Name = "MaxAgeTB";
            this.MaxAgeTB.Size = new System.Drawing.Size(37, 20);
            this.MaxAgeTB.TabIndex = 40;
            this.MaxAgeTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyTB_KeyPress);
            this.MaxAgeTB.Leave += new System.EventHandler(this.MaxAgeTB_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(313, 201);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(109, 13);
            this.label19.TabIndex = 39;
            this.label19.Text = "Dependent Ma&x Age*";
            // 
            // WaitingPeriodTB
            // 
            this.WaitingPeriodTB.Location = new System.Drawing.Point(457, 176);
            this.WaitingPeriodTB.MaxLength = 2;
            this.WaitingPeriodTB.Name = "WaitingPeriodTB";
            this.WaitingPeriodTB.Size = new System.Drawing.Size(37, 20);
            this.WaitingPeriodTB.TabIndex = 37;
            this.WaitingPeriodTB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyTB_KeyPress);
            this.WaitingPeriodTB.Leave += new System.EventHandler(this.WaitingPeriodTB_Leave);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(313, 176);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 13);
            this.label18.TabIndex = 36;
            this.label18.Text = "&Waiting Period*";
            // 
            // DeadlineCB
            // 
            this.DeadlineCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.DeadlineCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.DeadlineCB.BackColor = System.Drawing.Color.White;
            this.DeadlineCB.BorderColor = System.Drawing.Color.DarkGray;
            this.DeadlineCB.BorderWidth = 1F;
            this.DeadlineCB.CausesValidation = false;
            this.DeadlineCB.DrawBorderAroundSelectionArrow = false;
            this.DeadlineCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeadlineCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DeadlineCB.FormattingEnabled = true;
            this.DeadlineCB.Location = new System.Drawing.Point(518, 151);
            this.DeadlineCB.Name = "DeadlineCB";
            this.DeadlineCB.Size = new System.Drawing.Size(72, 21);
            this.DeadlineCB.TabIndex = 35;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(313, 154);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 13);
            this.label17.TabIndex = 32;
            this.label17.Text = "Claim &Deadline";
            // 
            // CoordinationOfBenefitsCB
            // 
            this.CoordinationOfBenefitsCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CoordinationOfBenefitsCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CoordinationOfBenefitsCB.BackColor = System.Drawing.Color.White;
            this.CoordinationOfBenefitsCB.BorderColor = System.Drawing.Color.DarkGray;
            this.CoordinationOfBenefitsCB.BorderWidth = 1F;
            this.CoordinationOfBenefitsCB.CausesValidation = false;
            this.CoordinationOfBenefitsCB.DrawBorderAroundSelectionArrow = false;
            this.CoordinationOfBenefitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CoordinationOfBenefitsCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CoordinationOfBenefitsCB.FormattingEnabled = true;
            this.CoordinationOfBenefitsCB.Location = new System.Drawing.Point(457, 124);
            this.CoordinationOfBenefitsCB.Name = "CoordinationOfBenefitsCB";
            this.CoordinationOfBenefitsCB.Size = new System.Drawing.Size(133, 21);
            this.CoordinationOfBenefitsCB.TabIndex = 31;
            // 
            // labelCoordinateBenefits
            // 
            this.labelCoordinateBenefits.AutoSize = true;
            this.labelCoordinateBenefits.Location = new System.Drawing.Point(313, 127);
            this.labelCoordinateBenefits.Name = "label16";
            this.labelCoordinateBenefits.Size = new System.Drawing.Size(129, 13);
            this.labelCoordinateBenefits.TabIndex = 30;
            this.labelCoordinateBenefits.Text = "C&oordination of Benefits*?";
            // 
            // OutOfNetworkCB
            // 
            this.OutOfNetworkCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.OutOfNetworkCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.OutOfNetworkCB.BackColor = System.Drawing.Color.White;
            this.OutOfNetworkCB.BorderColor = System.Drawing.Color.DarkGray;
            this.OutOfNetworkCB.BorderWidth = 1F;
            this.OutOfNetworkCB.CausesValidation = false;
            this.OutOfNetworkCB.DrawBorderAroundSelectionArrow = false;
            this.OutOfNetworkCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OutOfNetworkCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.OutOfNetworkCB.FormattingEnabled = true;
            this.OutOfNetworkCB.Location = new System.Drawing.Point(457, 98);
            this.OutOfNetworkCB.Name = "OutOfNetworkCB";
            this.OutOfNetworkCB.Size = new System.Drawing.Size(133, 21);
            this.OutOfNetworkCB.TabIndex = 29;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(313, 101);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(132, 13);
            this.label15.TabIndex = 28;
            this.label15.Text = "Out-Of-Networ&k Benefits*?";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(313, 76);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(116, 13);
            this.label14.TabIndex = 26;
            this.label14.Text = "&Participating Providers*";
            // 
            // PlanTypeCB
            // 
            this.PlanTypeCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.PlanTypeCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.PlanTypeCB.BackColor = System.Drawing.Color.White;
            this.PlanTypeCB.BorderColor = System.Drawing.Color.DarkGray;
            this.PlanTypeCB.BorderWidth = 1F;
            this.PlanTypeCB.CausesValidation = false;
            this.PlanTypeCB.DrawBorderAroundSelectionArrow = false;
            this.PlanTypeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PlanTypeCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.PlanTypeCB.FormattingEnabled = true;
            this.PlanTypeCB.Location = new System.Drawing.Point(457, 50);
            this.PlanTypeCB.Name = "PlanTypeCB";
            this.PlanTypeCB.Size = new System.Drawing.Size(133, 21);
            this.PlanTypeCB.TabIndex = 25;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(313, 53);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(105, 13);
            this.label12.TabIndex = 24;
            this.label12.Text = "Insurance P&lan Type";
            // 
            // RenewalCB
            // 
            this.RenewalCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.RenewalCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.RenewalCB.BackColor = System.Drawing.Color.White;
            this.RenewalCB.BorderColor = System.Drawing.Color.DarkGray;
            this.RenewalCB.BorderWidth = 1F;
            this.RenewalCB.CausesValidation = false;
            this.RenewalCB.DrawBorderAroundSelectionArrow = false;
            this.RenewalCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RenewalCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RenewalCB.FormattingEnabled = true;
            this.RenewalCB.Location = new System.Drawing.Point(457, 26);
            this.RenewalCB.Name = "RenewalCB";
            this.RenewalCB.Size = new System.Drawing.Size(133, 21);
            this.RenewalCB.TabIndex = 23;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(313, 30);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 13);
            this.label10.TabIndex = 22;
            this.label10.Text = "B&enefit Renewal";
            // 
            // CoverageLevelCB
            // 
            this.CoverageLevelCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CoverageLevelCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CoverageLevelCB.BackColor = System.Drawing.Color.White;
            this.CoverageLevelCB.BorderColor = System.Drawing.Color.DarkGray;
            this.CoverageLevelCB.BorderWidth = 1F;
            this.CoverageLevelCB.CausesValidation = false;
            this.CoverageLevelCB.DrawBorderAroundSelectionArrow = false;
            this.CoverageLevelCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CoverageLevelCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CoverageLevelCB.FormattingEnabled = true;
            this.CoverageLevelCB.Location = new System.Drawing.Point(457, 2);
            this.CoverageLevelCB.Name = "CoverageLevelCB";
            this.CoverageLevelCB.Size = new System.Drawing.Size(133, 21);
            this.CoverageLevelCB.TabIndex = 21;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(313, 5);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(127, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "Eligibili&ty Coverage Level:";
            // 
            // RepresentativeTB
            // 
            this.RepresentativeTB.CausesValidation = false;
            this.RepresentativeTB.Location = new System.Drawing.Point(148, 255);
            this.RepresentativeTB.MaxLength = 30;
            this.RepresentativeTB.Name = "RepresentativeTB";
            this.RepresentativeTB.Size = new System.Drawing.Size(142, 20);
            this.RepresentativeTB.TabIndex = 19;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 255);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(132, 13);
            this.label6.TabIndex = 18;
            this.label6.Text = "I&nsurance Representative:";
            // 
            // ContactedByCB
            // 
            this.ContactedByCB.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ContactedByCB.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ContactedByCB.BackColor = System.Drawing.Color.White;
            this.ContactedByCB.BorderColor = System.Drawing.Color.DarkGray;
            this.ContactedByCB.BorderWidth = 1F;
            this.ContactedByCB.CausesValidation = false;
            this.ContactedByCB.DrawBorderAroundSelectionArrow = false;
            this.ContactedByCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ContactedByCB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ContactedByCB.FormattingEnabled = true;
            this.ContactedByCB.Location = new System.Drawing.Point(148, 228);
            this.ContactedByCB.Name = "ContactedByCB";
            this.ContactedByCB.Size = new System.Drawing.Size(53, 21);
            this.ContactedByCB.TabIndex = 17;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 231);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "B&y Prov/Staff ID:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 207);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "C&arrier Contacted On:";
            // 
            // WebPageTextLbl
            // 
            this.WebPageTextLbl.AutoEllipsis = true;
            this.WebPageTextLbl.Location = new System.Drawing.Point(86, 145);
            this.WebPageTextLbl.Name = "WebPageTextLbl";
            this.WebPageTextLbl.Size = new System.Drawing.Size(204, 13);
            this.WebPageTextLbl.TabIndex = 13;
            this.WebPageTextLbl.Text = "WebPageTextLbl";
            this.WebPageTextLbl.UseMnemonic = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(4, 145);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(61, 13);
            this.label13.TabIndex = 12;
            this.label13.Text = "Web Page:";
            // 
            // ContactTextLbl
            // 
            this.ContactTextLbl.AutoSize = true;
            this.ContactTextLbl.Location = new System.Drawing.Point(86, 122);
            this.ContactTextLbl.Name = "ContactTextLbl";
            this.ContactTextLbl.Size = new System.Drawing.Size(79, 13);
            this.ContactTextLbl.TabIndex = 11;
            this.ContactTextLbl.Text = "ContactTextLbl";
            this.ContactTextLbl.UseMnemonic = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 122);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Contact:";
            // 
            // ExtTextLbl
            // 
            this.ExtTextLbl.AutoSize = true;
            this.ExtTextLbl.Location = new System.Drawing.Point(189, 76);
            this.ExtTextLbl.Name = "ExtTextLbl";
            this.ExtTextLbl.Size = new System.Drawing.Size(57, 13);
            this.ExtTextLbl.TabIndex = 9;
            this.ExtTextLbl.Text = "ExtTextLbl";
            this.ExtTextLbl.UseMnemonic = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(165, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Ext:";
            // 
            // PhoneTextLbl
            // 
            this.PhoneTextLbl.AutoSize = true;
            this.PhoneTextLbl.Location = new System.Drawing.Point(86, 76);
            this.PhoneTextLbl.Name = "PhoneTextLbl";
            this.PhoneTextLbl.Size = new System.Drawing.Size(73, 13);
            this.PhoneTextLbl.TabIndex = 7;
            this.PhoneTextLbl.Text = "PhoneTextLbl";
            this.PhoneTextLbl.UseMnemonic = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Phone:";
            // 
            // GroupNumTextLbl
            // 
            this.GroupNumTextLbl.AutoSize = true;
            this.GroupNumTextLbl.Location = new System.Drawing.Point(86, 53);
            this.GroupNumTextLbl.Name = "GroupNumTextLbl";
            this.GroupNumTextLbl.Size = new System.Drawing.Size(93, 13);
            this.GroupNumTextLbl.TabIndex = 5;
            this.GroupNumTextLbl.Text = "GroupNumTextLbl";
            this.GroupNumTextLbl.UseMnemonic = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(49, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Group #:";
            // 
            // GroupPlanTextLbl
            // 
            this.GroupPlanTextLbl.AutoSize = true;
            this.GroupPlanTextLbl.Location = new System.Drawing.Point(86, 30);
            this.GroupPlanTextLbl.Name = "GroupPlanTextLbl";
            this.GroupPlanTextLbl.Size = new System.Drawing.Size(92, 13);
            this.GroupPlanTextLbl.TabIndex = 3;
            this.GroupPlanTextLbl.Text = "GroupPlanTextLbl";
            this.GroupPlanTextLbl.UseMnemonic = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(63, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Group Plan:";
            // 
            // CarrierTextLbl
            // 
            this.CarrierTextLbl.AutoSize = true;
            this.CarrierTextLbl.Location = new System.Drawing.Point(86, 5);
            this.CarrierTextLbl.Name = "CarrierTextLbl";
            this.CarrierTextLbl.Size = new System.Drawing.Size(72, 13);
            this.CarrierTextLbl.TabIndex = 1;
            this.CarrierTextLbl.Text = "CarrierTextLbl";
            this.CarrierTextLbl.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Carrier:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(497, 179);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(41, 13);
            this.label22.TabIndex = 38;
            this.label22.Text = "months";
            // 
            // LastContactDTP
            // 
            this.LastContactDTP.Checked = true;
            this.LastContactDTP.CustomFormat = "M/d/yyyy";
            this.LastContactDTP.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.LastContactDTP.Location = new System.Drawing.Point(148, 200);
            this.LastContactDTP.MaxValue = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.LastContactDTP.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.LastContactDTP.Name = "LastContactDTP";
            this.LastContactDTP.ShowCheckBox = true;
            this.LastContactDTP.Size = new System.Drawing.Size(100, 22);
            this.LastContactDTP.TabIndex = 15;
            this.LastContactDTP.Value = new System.DateTime(2020, 5, 27, 11, 0, 18, 424);
            this.LastContactDTP.ValueChanged += new System.EventHandler(this.LastContactDTP_ValueChanged);
            // 
            // ParticipatingProviderLbl
            // 
            this.ParticipatingProviderLbl.AutoSize = true;
            this.ParticipatingProviderLbl.Location = new System.Drawing.Point(490, 78);
            this.ParticipatingProviderLbl.Name = "ParticipatingProviderLbl";
            this.ParticipatingProviderLbl.Size = new System.Drawing.Size(78, 13);
            this.ParticipatingProviderLbl.TabIndex = 27;
            this.ParticipatingProviderLbl.Text = "Does not apply";
            // 
            // participatingProviderButtonPB
            // 
            this.participatingProviderButtonPB.BackColor = System.Drawing.Color.Transparent;
            this.participatingProviderButtonPB.Image = global::InsuranceCoverage.Properties.Resources.RALLATO_insurance_select;
            this.participatingProviderButtonPB.InitialImage = global::InsuranceCoverage.Properties.Resources.RALLATO_insurance_select;
            this.participatingProviderButtonPB.Location = new System.Drawing.Point(459, 74);
            this.participatingProviderButtonPB.Name = "participatingProviderButtonPB";
            this.participatingProviderButtonPB.Size = new System.Drawing.Size(22, 22);
            this.participatingProviderButtonPB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.participatingProviderButtonPB.TabIndex = 45;
            this.participatingProviderButtonPB.TabStop = false;
            this.participatingProviderButtonPB.Click += new System.EventHandler(this.participatingProviderButtonPB_Click);
            // 
            // DeadlineValue
            // 
            this.DeadlineValue.CausesValidation = false;
            this.DeadlineValue.Location = new System.Drawing.Point(478, 151);
            this.DeadlineValue.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.DeadlineValue.Name = "DeadlineValue";
            this.DeadlineValue.Size = new System.Drawing.Size(34, 20);
            this.DeadlineValue.TabIndex = 34;
            this.DeadlineValue.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ParticipatingProvidersLabel
            // 
            this.ParticipatingProvidersLabel.AutoSize = true;
            this.ParticipatingProvidersLabel.Location = new System.Drawing.Point(627, 6);
            this.ParticipatingProvidersLabel.Name = "ParticipatingProvidersLabel";
            this.ParticipatingProvidersLabel.Size = new System.Drawing.Size(116, 13);
            this.ParticipatingProvidersLabel.TabIndex = 45;
            this.ParticipatingProvidersLabel.Text = "ParticipatingProviders*:";
            this.ParticipatingProvidersLabel.Visible = false;
            // 
            // ParticipatingWelvavelControl
            // 
            this.ParticipatingWelvavelControl.AllColumns.Add(this.iDColumn);
            this.ParticipatingWelvavelControl.AllColumns.Add(this.NameColumn);
            this.ParticipatingWelvavelControl.CellEditEnterChangesRows = true;
            this.ParticipatingWelvavelControl.CheckBoxes = false;
            this.ParticipatingWelvavelControl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.iDColumn,
            this.NameColumn});
            this.ParticipatingWelvavelControl.FullRowSelect = true;
            this.ParticipatingWelvavelControl.GrandTotalTextDefault = null;
            this.ParticipatingWelvavelControl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ParticipatingWelvavelControl.LastColumnFillsFreeSpace = true;
            this.ParticipatingWelvavelControl.Location = new System.Drawing.Point(627, 23);
            this.ParticipatingWelvavelControl.LowLevelScroll = new System.Drawing.Point(0, 0);
            this.ParticipatingWelvavelControl.MultiRowSelect = false;
            this.ParticipatingWelvavelControl.Name = "ParticipatingWelvavelControl";
            this.ParticipatingWelvavelControl.ShowCommandMenuOnRightClick = true;
            this.ParticipatingWelvavelControl.ShowFilterMenuOnRightClick = false;
            this.ParticipatingWelvavelControl.ShowGroups = false;
            this.ParticipatingWelvavelControl.Size = new System.Drawing.Size(260, 247);
            this.ParticipatingWelvavelControl.SubTotalTextDefault = null;
            this.ParticipatingWelvavelControl.TabIndex = 48;
            this.ParticipatingWelvavelControl.TileSize = new System.Drawing.Size(0, 0);
            this.ParticipatingWelvavelControl.View = System.Windows.Forms.View.Details;
            this.ParticipatingWelvavelControl.Visible = false;
            this.ParticipatingWelvavelControl.Load += new System.EventHandler(this.ParticipatingWelvavelControl_Load);
            // 
            // iDColumn
            // 
            this.iDColumn.AspectName = "ProviderId";
            this.iDColumn.MinimumWidth = 3;
            this.iDColumn.Text = "ID";
            // 
            // NameColumn
            // 
            this.NameColumn.AspectName = "LastNameFirstName";
            this.NameColumn.FillsFreeSpace = true;
            this.NameColumn.MinimumWidth = 3;
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 196;
            // 
            // checkBoxWaitPeriod
            // 
            this.checkBoxWaitPeriod.AutoSize = true;
            this.checkBoxWaitPeriod.Location = new System.Drawing.Point(457, 154);
            this.checkBoxWaitPeriod.Name = "checkBoxWaitPeriod";
            this.checkBoxWaitPeriod.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWaitPeriod.TabIndex = 33;
            this.checkBoxWaitPeriod.UseVisualStyleBackColor = true;
            // 
            // labelFax
            // 
            this.labelFax.AutoEllipsis = true;
            this.labelFax.Location = new System.Drawing.Point(86, 99);
            this.labelFax.Name = "labelFax";
            this.labelFax.Size = new System.Drawing.Size(204, 13);
            this.labelFax.TabIndex = 50;
            this.labelFax.Text = "labelFax";
            this.labelFax.UseMnemonic = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(4, 99);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(27, 13);
            this.label24.TabIndex = 49;
            this.label24.Text = "Fax:";
            // 
            // labelEmail
            // 
            this.labelEmail.AutoEllipsis = true;
            this.labelEmail.Location = new System.Drawing.Point(86, 168);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(204, 13);
            this.labelEmail.TabIndex = 52;
            this.labelEmail.Text = "labelEmail";
            this.labelEmail.UseMnemonic = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(4, 168);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(35, 13);
            this.label26.TabIndex = 51;
            this.label26.Text = "Email:";
            // 
            // CarrierInfoCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Controls.Add(this.LastContactDTP);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.labelFax);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.checkBoxWaitPeriod);
            this.Controls.Add(this.ParticipatingProvidersLabel);
            this.Controls.Add(this.ParticipatingWelvavelControl);
            this.Controls.Add(this.DeadlineValue);
            this.Controls.Add(this.participatingProviderButtonPB);
            this.Controls.Add(this.ParticipatingProviderLbl);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.PaidOnCB);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.MissingToothCB);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.MaxAgeTB);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.WaitingPeriodTB);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.DeadlineCB);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.CoordinationOfBenefitsCB);
            this.Controls.Add(this.labelCoordinateBenefits);
            this.Controls.Add(this.OutOfNetworkCB);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.PlanTypeCB);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.RenewalCB);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.CoverageLevelCB);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.RepresentativeTB);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ContactedByCB);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.WebPageTextLbl);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.ContactTextLbl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.ExtTextLbl);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.PhoneTextLbl);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.GroupNumTextLbl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.GroupPlanTextLbl);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CarrierTextLbl);
            this.Controls.Add(this.label1);
            this.Name = "CarrierInfoCtrl";
            this.Size = new System.Drawing.Size(900, 276);
            this.Load += new System.EventHandler(this.CarrierInfoCtrl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.participatingProviderButtonPB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DeadlineValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParticipatingWelvavelControl)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private Rallato.Controls.BorderedComboBox PaidOnCB;
        private System.Windows.Forms.Label label21;
        private Rallato.Controls.BorderedComboBox MissingToothCB;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox MaxAgeTB;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox WaitingPeriodTB;
        private System.Windows.Forms.Label label18;
        private Rallato.Controls.BorderedComboBox DeadlineCB;
        private System.Windows.Forms.Label label17;
        private Rallato.Controls.BorderedComboBox CoordinationOfBenefitsCB;
        private System.Windows.Forms.Label labelCoordinateBenefits;
        private Rallato.Controls.BorderedComboBox OutOfNetworkCB;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private Rallato.Controls.BorderedComboBox PlanTypeCB;
        private System.Windows.Forms.Label label12;
        private Rallato.Controls.BorderedComboBox RenewalCB;
        private System.Windows.Forms.Label label10;
        private Rallato.Controls.BorderedComboBox CoverageLevelCB;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox RepresentativeTB;
        private System.Windows.Forms.Label label6;
        private Rallato.Controls.BorderedComboBox ContactedByCB;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label WebPageTextLbl;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label ContactTextLbl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label ExtTextLbl;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label PhoneTextLbl;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label GroupNumTextLbl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label GroupPlanTextLbl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label CarrierTextLbl;
        private System.Windows.Forms.Label label1;
        private Rallato.Controls.RallatoDateTimePicker LastContactDTP;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label ParticipatingProviderLbl;
        private System.Windows.Forms.PictureBox participatingProviderButtonPB;
        private System.Windows.Forms.NumericUpDown DeadlineValue;
        private Rallato.Controls.Welvavel.WelvavelControl ParticipatingWelvavelControl;
        private System.Windows.Forms.Label ParticipatingProvidersLabel;
        private Rallato.Controls.Welvavel.OLVColumn iDColumn;
        private Rallato.Controls.Welvavel.OLVColumn NameColumn;
        private System.Windows.Forms.CheckBox checkBoxWaitPeriod;
        private System.Windows.Forms.Label labelFax;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.Label label26;
    }
}
