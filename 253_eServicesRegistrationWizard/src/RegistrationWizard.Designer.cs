using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace eServicesRegistrationWizard {
    public partial class RegistrationWizard : Form {
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationWizard));
            this.panel1Welcome = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbQuickBill = new System.Windows.Forms.CheckBox();
            this.cbeClaims = new System.Windows.Forms.CheckBox();
            this.label54 = new System.Windows.Forms.Label();
            this.lbtnConnectionInfo = new System.Windows.Forms.LinkLabel();
            this.lbtnCustomerInfo = new System.Windows.Forms.LinkLabel();
            this.cbConnection = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtCustomerID = new System.Windows.Forms.TextBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lbtnAdditionalInfo = new System.Windows.Forms.LinkLabel();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblWelcome1 = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblScreen = new System.Windows.Forms.Label();
            this.lblScreenInstructions = new System.Windows.Forms.Label();
            this.panel2PracticeInfo = new System.Windows.Forms.Panel();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtZipCode = new System.Windows.Forms.TextBox();
            this.txtState = new System.Windows.Forms.TextBox();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.txtPracticeName = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.panel3Providers = new System.Windows.Forms.Panel();
            this.gbProviders = new System.Windows.Forms.GroupBox();
            this.label53 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.dgProviders = new System.Windows.Forms.DataGridView();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.panel4PaymentMethod = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.llTerms = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.rbtnAccept = new System.Windows.Forms.RadioButton();
            this.rbtnDoNotAccept = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.llTerms2 = new System.Windows.Forms.LinkLabel();
            this.panel4bCreditCard = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCCHolderName = new System.Windows.Forms.TextBox();
            this.txtCCExp = new System.Windows.Forms.TextBox();
            this.txtCCNumber = new System.Windows.Forms.TextBox();
            this.cbCCType = new System.Windows.Forms.ComboBox();
            this.label37 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbtnEServices = new System.Windows.Forms.RadioButton();
            this.panel4aChecking = new System.Windows.Forms.Panel();
            this.gbCheckingAcctInfo = new System.Windows.Forms.GroupBox();
            this.lbtnCheckInfoHelp = new System.Windows.Forms.LinkLabel();
            this.txtCheckingAccount = new System.Windows.Forms.TextBox();
            this.txtCheckingRoute = new System.Windows.Forms.TextBox();
            this.txtCheckingName = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.lblTemp = new System.Windows.Forms.Label();
            this.rbtnCreditCard = new System.Windows.Forms.RadioButton();
            this.rbtnChecking = new System.Windows.Forms.RadioButton();
            this.panel5Verification = new System.Windows.Forms.Panel();
            this.label51 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblServerZip = new System.Windows.Forms.Label();
            this.lblServerPhone = new System.Windows.Forms.Label();
            this.lblServerCustomerID = new System.Windows.Forms.Label();
            this.lblServerPracticeName = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.panel6Finish = new System.Windows.Forms.Panel();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lblQBError = new System.Windows.Forms.Label();
            this.txtQBError = new System.Windows.Forms.TextBox();
            this.lblQBPass = new System.Windows.Forms.Label();
            this.lblQBUName = new System.Windows.Forms.Label();
            this.lblQBStatus = new System.Windows.Forms.Label();
            this.lblQBPassLabel = new System.Windows.Forms.Label();
            this.lblQBUNameLabel = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblETransError = new System.Windows.Forms.Label();
            this.txtETransError = new System.Windows.Forms.TextBox();
            this.lblETransPass = new System.Windows.Forms.Label();
            this.lblETransUName = new System.Windows.Forms.Label();
            this.lblETransStatus = new System.Windows.Forms.Label();
            this.lblETransPassLabel = new System.Windows.Forms.Label();
            this.lblETransUNameLabel = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.emailValidation = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorCCNumber = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorChecking = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorCustomerID = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorPracticeInformation = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1Welcome.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2PracticeInfo.SuspendLayout();
            this.panel3Providers.SuspendLayout();
            this.gbProviders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProviders)).BeginInit();
            this.panel4PaymentMethod.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4bCreditCard.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel4aChecking.SuspendLayout();
            this.gbCheckingAcctInfo.SuspendLayout();
            this.panel5Verification.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel6Finish.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emailValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorCCNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorChecking)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorCustomerID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorPracticeInformation)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1Welcome
            // 
            this.panel1Welcome.BackColor = System.Drawing.Color.Transparent;
            this.panel1Welcome.Controls.Add(this.label12);
            this.panel1Welcome.Controls.Add(this.groupBox1);
            this.panel1Welcome.Controls.Add(this.label7);
            this.panel1Welcome.Controls.Add(this.lbtnAdditionalInfo);
            this.panel1Welcome.Controls.Add(this.label6);
            this.panel1Welcome.Controls.Add(this.label5);
            this.panel1Welcome.Controls.Add(this.label4);
            this.panel1Welcome.Controls.Add(this.label3);
            this.panel1Welcome.Controls.Add(this.lblWelcome1);
            this.panel1Welcome.Location = new System.Drawing.Point(180, 65);
            this.panel1Welcome.Name = "panel1Welcome";
            this.panel1Welcome.Size = new System.Drawing.Size(500, 380);
            this.panel1Welcome.TabIndex = 0;
            this.panel1Welcome.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(16, 355);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(224, 13);
            this.label12.TabIndex = 8;
            this.label12.Text = "To begin the registration process click \"Next\".";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbQuickBill);
            this.groupBox1.Controls.Add(this.cbeClaims);
            this.groupBox1.Controls.Add(this.label54);
            this.groupBox1.Controls.Add(this.lbtnConnectionInfo);
            this.groupBox1.Controls.Add(this.lbtnCustomerInfo);
            this.groupBox1.Controls.Add(this.cbConnection);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtCustomerID);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(19, 156);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 170);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Complete Before Proceeding";
            // 
            // cbQuickBill
            // 
            this.cbQuickBill.AutoSize = true;
            this.cbQuickBill.Location = new System.Drawing.Point(178, 117);
            this.cbQuickBill.Name = "cbQuickBill";
            this.cbQuickBill.Size = new System.Drawing.Size(67, 17);
            this.cbQuickBill.TabIndex = 19;
            this.cbQuickBill.Text = "QuickBill";
            this.cbQuickBill.UseVisualStyleBackColor = true;
            this.cbQuickBill.CheckedChanged += new System.EventHandler(this.cbQuickBill_CheckedChanged);
            // 
            // cbeClaims
            // 
            this.cbeClaims.AutoSize = true;
            this.cbeClaims.Location = new System.Drawing.Point(178, 96);
            this.cbeClaims.Name = "cbeClaims";
            this.cbeClaims.Size = new System.Drawing.Size(62, 17);
            this.cbeClaims.TabIndex = 18;
            this.cbeClaims.Text = "eClaims";
            this.cbeClaims.UseVisualStyleBackColor = true;
            this.cbeClaims.CheckedChanged += new System.EventHandler(this.cbeClaims_CheckedChanged);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(64, 96);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(108, 13);
            this.label54.TabIndex = 17;
            this.label54.Text = "Products Registering:";
            // 
            // lbtnConnectionInfo
            // 
            this.lbtnConnectionInfo.AutoSize = true;
            this.lbtnConnectionInfo.Location = new System.Drawing.Point(298, 64);
            this.lbtnConnectionInfo.Name = "lbtnConnectionInfo";
            this.lbtnConnectionInfo.Size = new System.Drawing.Size(68, 13);
            this.lbtnConnectionInfo.TabIndex = 16;
            this.lbtnConnectionInfo.TabStop = true;
            this.lbtnConnectionInfo.Text = "What is this?";
            this.lbtnConnectionInfo.Visible = false;
            this.lbtnConnectionInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbtnConnectionInfo_LinkClicked);
            // 
            // lbtnCustomerInfo
            // 
            this.lbtnCustomerInfo.AutoSize = true;
            this.lbtnCustomerInfo.Location = new System.Drawing.Point(298, 42);
            this.lbtnCustomerInfo.Name = "lbtnCustomerInfo";
            this.lbtnCustomerInfo.Size = new System.Drawing.Size(68, 13);
            this.lbtnCustomerInfo.TabIndex = 15;
            this.lbtnCustomerInfo.TabStop = true;
            this.lbtnCustomerInfo.Text = "What is this?";
            this.lbtnCustomerInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbtnCustomerInfo_LinkClicked);
            // 
            // cbConnection
            // 
            this.cbConnection.Enabled = false;
            this.cbConnection.FormattingEnabled = true;
            this.cbConnection.Items.AddRange(new object[] {
            "Internet",
            "Dial-up"});
            this.cbConnection.Location = new System.Drawing.Point(178, 61);
            this.cbConnection.Name = "cbConnection";
            this.cbConnection.Size = new System.Drawing.Size(103, 21);
            this.cbConnection.TabIndex = 14;
            this.cbConnection.Text = "Internet";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(16, 147);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(396, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Complete this section only if you are authorized to register the practice for eSe" +
                "rvices";
            // 
            // txtCustomerID
            // 
            this.txtCustomerID.Location = new System.Drawing.Point(178, 39);
            this.txtCustomerID.MaxLength = 6;
            this.txtCustomerID.Name = "txtCustomerID";
            this.txtCustomerID.Size = new System.Drawing.Size(103, 20);
            this.txtCustomerID.TabIndex = 11;
            this.txtCustomerID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCustomerID_KeyUp);
            this.txtCustomerID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCustomerID_KeyPress);
            this.txtCustomerID.Validating += new System.ComponentModel.CancelEventHandler(this.txtCustomerID_Validating);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(178, 17);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(160, 20);
            this.txtName.TabIndex = 10;
            this.txtName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtName_KeyUp);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(69, 64);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 13);
            this.label10.TabIndex = 9;
            this.label10.Text = "Connection Method:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(5, 42);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(167, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Please enter customer ID number:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(51, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(121, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Please enter your name:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(16, 119);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(357, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "or you may contact the Enrollment department at 1-800-555-0100 option 4.";
            // 
            // lbtnAdditionalInfo
            // 
            this.lbtnAdditionalInfo.AutoSize = true;
            this.lbtnAdditionalInfo.Location = new System.Drawing.Point(436, 106);
            this.lbtnAdditionalInfo.Name = "lbtnAdditionalInfo";
            this.lbtnAdditionalInfo.Size = new System.Drawing.Size(28, 13);
            this.lbtnAdditionalInfo.TabIndex = 5;
            this.lbtnAdditionalInfo.TabStop = true;
            this.lbtnAdditionalInfo.Text = "here";
            this.lbtnAdditionalInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbtnAdditionalInfo_LinkClicked);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(16, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(421, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Additional product information, including pricing, can be found on the internet " +
                "by clicking";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(16, 65);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "on your computer.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(16, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(455, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "account.  Once compiled you will be able to begin using any of the eServices prod" +
                "ucts installed";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(16, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(428, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "This wizard will assist you in providing the necessary information to register yo" +
                "ur eServices";
            // 
            // lblWelcome1
            // 
            this.lblWelcome1.AutoSize = true;
            this.lblWelcome1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcome1.ForeColor = System.Drawing.Color.White;
            this.lblWelcome1.Location = new System.Drawing.Point(16, 15);
            this.lblWelcome1.Name = "lblWelcome1";
            this.lblWelcome1.Size = new System.Drawing.Size(271, 13);
            this.lblWelcome1.TabIndex = 0;
            this.lblWelcome1.Text = "Welcome to the eServices Registration Wizard";
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(374, 461);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 27);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "&Next >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(292, 461);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(80, 27);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = "< &Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(599, 461);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 27);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblScreen
            // 
            this.lblScreen.AutoSize = true;
            this.lblScreen.BackColor = System.Drawing.Color.Transparent;
            this.lblScreen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreen.ForeColor = System.Drawing.Color.White;
            this.lblScreen.Location = new System.Drawing.Point(12, 9);
            this.lblScreen.Name = "lblScreen";
            this.lblScreen.Size = new System.Drawing.Size(223, 13);
            this.lblScreen.TabIndex = 5;
            this.lblScreen.Text = "Welcome to the eServices registration";
            // 
            // lblScreenInstructions
            // 
            this.lblScreenInstructions.AutoSize = true;
            this.lblScreenInstructions.BackColor = System.Drawing.Color.Transparent;
            this.lblScreenInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScreenInstructions.ForeColor = System.Drawing.Color.White;
            this.lblScreenInstructions.Location = new System.Drawing.Point(44, 31);
            this.lblScreenInstructions.Name = "lblScreenInstructions";
            this.lblScreenInstructions.Size = new System.Drawing.Size(182, 13);
            this.lblScreenInstructions.TabIndex = 6;
            this.lblScreenInstructions.Text = "Verify your practice information below";
            // 
            // panel2PracticeInfo
            // 
            this.panel2PracticeInfo.BackColor = System.Drawing.Color.Transparent;
            this.panel2PracticeInfo.Controls.Add(this.txtEmail);
            this.panel2PracticeInfo.Controls.Add(this.label26);
            this.panel2PracticeInfo.Controls.Add(this.label25);
            this.panel2PracticeInfo.Controls.Add(this.label24);
            this.panel2PracticeInfo.Controls.Add(this.txtPhone);
            this.panel2PracticeInfo.Controls.Add(this.txtZipCode);
            this.panel2PracticeInfo.Controls.Add(this.txtState);
            this.panel2PracticeInfo.Controls.Add(this.txtCity);
            this.panel2PracticeInfo.Controls.Add(this.txtAddress2);
            this.panel2PracticeInfo.Controls.Add(this.txtAddress1);
            this.panel2PracticeInfo.Controls.Add(this.txtPracticeName);
            this.panel2PracticeInfo.Controls.Add(this.label23);
            this.panel2PracticeInfo.Controls.Add(this.label22);
            this.panel2PracticeInfo.Controls.Add(this.label21);
            this.panel2PracticeInfo.Controls.Add(this.label20);
            this.panel2PracticeInfo.Controls.Add(this.label19);
            this.panel2PracticeInfo.Controls.Add(this.label18);
            this.panel2PracticeInfo.Controls.Add(this.label17);
            this.panel2PracticeInfo.Controls.Add(this.label16);
            this.panel2PracticeInfo.Controls.Add(this.label15);
            this.panel2PracticeInfo.Location = new System.Drawing.Point(180, 65);
            this.panel2PracticeInfo.Name = "panel2PracticeInfo";
            this.panel2PracticeInfo.Size = new System.Drawing.Size(500, 380);
            this.panel2PracticeInfo.TabIndex = 7;
            this.panel2PracticeInfo.Visible = false;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(112, 304);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(275, 20);
            this.txtEmail.TabIndex = 19;
            this.txtEmail.Validating += new System.ComponentModel.CancelEventHandler(this.txtEmail_Validating);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.Color.White;
            this.label26.Location = new System.Drawing.Point(27, 307);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(76, 13);
            this.label26.TabIndex = 18;
            this.label26.Text = "Email Address:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.White;
            this.label25.Location = new System.Drawing.Point(19, 272);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(277, 13);
            this.label25.TabIndex = 17;
            this.label25.Text = "address that you would like us to send that information to.";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.White;
            this.label24.Location = new System.Drawing.Point(19, 259);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(451, 13);
            this.label24.TabIndex = 16;
            this.label24.Text = "If you would like a copy of your registration data to be emailed to you please pr" +
                "ovide your email";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(112, 211);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(275, 20);
            this.txtPhone.TabIndex = 15;
            this.txtPhone.Text = "<phone>";
            this.txtPhone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPhone_KeyUp);
            this.txtPhone.Validating += new System.ComponentModel.CancelEventHandler(this.txtPhone_Validating);
            // 
            // txtZipCode
            // 
            this.txtZipCode.Location = new System.Drawing.Point(112, 188);
            this.txtZipCode.Name = "txtZipCode";
            this.txtZipCode.Size = new System.Drawing.Size(275, 20);
            this.txtZipCode.TabIndex = 14;
            this.txtZipCode.Text = "<zip code>";
            this.txtZipCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtZipCode_KeyUp);
            this.txtZipCode.Validating += new System.ComponentModel.CancelEventHandler(this.txtZipCode_Validating);
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(112, 165);
            this.txtState.MaxLength = 2;
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(275, 20);
            this.txtState.TabIndex = 13;
            this.txtState.Text = "<state>";
            this.txtState.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtState_KeyUp);
            this.txtState.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtState_KeyPress);
            this.txtState.Validating += new System.ComponentModel.CancelEventHandler(this.txtState_Validating);
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(112, 142);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(275, 20);
            this.txtCity.TabIndex = 12;
            this.txtCity.Text = "<city>";
            this.txtCity.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCity_KeyUp);
            this.txtCity.Validating += new System.ComponentModel.CancelEventHandler(this.txtCity_Validating);
            // 
            // txtAddress2
            // 
            this.txtAddress2.Location = new System.Drawing.Point(112, 119);
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.Size = new System.Drawing.Size(275, 20);
            this.txtAddress2.TabIndex = 11;
            this.txtAddress2.Text = "<address line>";
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new System.Drawing.Point(112, 96);
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(275, 20);
            this.txtAddress1.TabIndex = 10;
            this.txtAddress1.Text = "<address line>";
            this.txtAddress1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtAddress1_KeyUp);
            this.txtAddress1.Validating += new System.ComponentModel.CancelEventHandler(this.txtAddress1_Validating);
            // 
            // txtPracticeName
            // 
            this.txtPracticeName.Location = new System.Drawing.Point(112, 73);
            this.txtPracticeName.Name = "txtPracticeName";
            this.txtPracticeName.Size = new System.Drawing.Size(275, 20);
            this.txtPracticeName.TabIndex = 9;
            this.txtPracticeName.Text = "<practice name>";
            this.txtPracticeName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtPracticeName_KeyUp);
            this.txtPracticeName.Validating += new System.ComponentModel.CancelEventHandler(this.txtPracticeName_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.White;
            this.label23.Location = new System.Drawing.Point(62, 214);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(41, 13);
            this.label23.TabIndex = 8;
            this.label23.Text = "Phone:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(50, 191);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(53, 13);
            this.label22.TabIndex = 7;
            this.label22.Text = "Zip Code:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(68, 168);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(35, 13);
            this.label21.TabIndex = 6;
            this.label21.Text = "State:";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(76, 145);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(27, 13);
            this.label20.TabIndex = 5;
            this.label20.Text = "City:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(23, 122);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(80, 13);
            this.label19.TabIndex = 4;
            this.label19.Text = "Address Line 2:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(23, 99);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 13);
            this.label18.TabIndex = 3;
            this.label18.Text = "Address Line 1:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(23, 76);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(80, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "Practice Name:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(19, 32);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(206, 13);
            this.label16.TabIndex = 1;
            this.label16.Text = "that information in the provided text boxes.";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(19, 19);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(458, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Please verify your practice information below.  If any data is missing or is inco" +
                "rrect please update";
            // 
            // panel3Providers
            // 
            this.panel3Providers.BackColor = System.Drawing.Color.Transparent;
            this.panel3Providers.Controls.Add(this.gbProviders);
            this.panel3Providers.Controls.Add(this.label30);
            this.panel3Providers.Controls.Add(this.label29);
            this.panel3Providers.Controls.Add(this.label28);
            this.panel3Providers.Controls.Add(this.label27);
            this.panel3Providers.Location = new System.Drawing.Point(180, 65);
            this.panel3Providers.Name = "panel3Providers";
            this.panel3Providers.Size = new System.Drawing.Size(500, 380);
            this.panel3Providers.TabIndex = 8;
            this.panel3Providers.Visible = false;
            // 
            // gbProviders
            // 
            this.gbProviders.Controls.Add(this.label53);
            this.gbProviders.Controls.Add(this.label31);
            this.gbProviders.Controls.Add(this.dgProviders);
            this.gbProviders.ForeColor = System.Drawing.Color.White;
            this.gbProviders.Location = new System.Drawing.Point(11, 94);
            this.gbProviders.Name = "gbProviders";
            this.gbProviders.Size = new System.Drawing.Size(450, 218);
            this.gbProviders.TabIndex = 4;
            this.gbProviders.TabStop = false;
            this.gbProviders.Text = "Provider Information";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label53.ForeColor = System.Drawing.Color.White;
            this.label53.Location = new System.Drawing.Point(3, 40);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(277, 13);
            this.label53.TabIndex = 5;
            this.label53.Text = "(Note: Providers without TIN or SSN will not be listed here)";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.ForeColor = System.Drawing.Color.White;
            this.label31.Location = new System.Drawing.Point(3, 26);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(228, 13);
            this.label31.TabIndex = 4;
            this.label31.Text = "Mark the providers to be registered for eClaims ";
            // 
            // dgProviders
            // 
            this.dgProviders.AllowUserToAddRows = false;
            this.dgProviders.AllowUserToDeleteRows = false;
            this.dgProviders.AllowUserToResizeColumns = false;
            this.dgProviders.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgProviders.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgProviders.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgProviders.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgProviders.Location = new System.Drawing.Point(6, 56);
            this.dgProviders.MultiSelect = false;
            this.dgProviders.Name = "dgProviders";
            this.dgProviders.ReadOnly = true;
            this.dgProviders.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgProviders.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgProviders.RowHeadersVisible = false;
            this.dgProviders.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgProviders.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.dgProviders.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgProviders.Size = new System.Drawing.Size(438, 156);
            this.dgProviders.TabIndex = 0;
            this.dgProviders.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgProviders_ColumnHeaderMouseClick);
            this.dgProviders.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgProviders_CellContentClick);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.ForeColor = System.Drawing.Color.White;
            this.label30.Location = new System.Drawing.Point(8, 57);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(254, 13);
            this.label30.TabIndex = 3;
            this.label30.Text = "make changes in your practice management system.";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.ForeColor = System.Drawing.Color.White;
            this.label29.Location = new System.Drawing.Point(8, 44);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(442, 13);
            this.label29.TabIndex = 2;
            this.label29.Text = "management system.  If any information is missing or is incorrect, you may press " +
                "\'Cancel\' and ";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label28.ForeColor = System.Drawing.Color.White;
            this.label28.Location = new System.Drawing.Point(8, 31);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(445, 13);
            this.label28.TabIndex = 1;
            this.label28.Text = "will be sending claims.  Below is the list of providers that have been entered in" +
                "to your practice";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.ForeColor = System.Drawing.Color.White;
            this.label27.Location = new System.Drawing.Point(8, 18);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(456, 13);
            this.label27.TabIndex = 0;
            this.label27.Text = "Before you will be able to submit claims, you will need to submit information fo" +
                "r the providers that";
            // 
            // panel4PaymentMethod
            // 
            this.panel4PaymentMethod.BackColor = System.Drawing.Color.Transparent;
            this.panel4PaymentMethod.Controls.Add(this.panel1);
            this.panel4PaymentMethod.Controls.Add(this.panel4bCreditCard);
            this.panel4PaymentMethod.Controls.Add(this.rbtnEServices);
            this.panel4PaymentMethod.Controls.Add(this.panel4aChecking);
            this.panel4PaymentMethod.Controls.Add(this.rbtnCreditCard);
            this.panel4PaymentMethod.Controls.Add(this.rbtnChecking);
            this.panel4PaymentMethod.Location = new System.Drawing.Point(180, 65);
            this.panel4PaymentMethod.Name = "panel4PaymentMethod";
            this.panel4PaymentMethod.Size = new System.Drawing.Size(500, 380);
            this.panel4PaymentMethod.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.llTerms);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.rbtnAccept);
            this.panel1.Controls.Add(this.rbtnDoNotAccept);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.llTerms2);
            this.panel1.Location = new System.Drawing.Point(12, 336);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(477, 41);
            this.panel1.TabIndex = 24;
            // 
            // llTerms
            // 
            this.llTerms.AutoSize = true;
            this.llTerms.Location = new System.Drawing.Point(97, 4);
            this.llTerms.Name = "llTerms";
            this.llTerms.Size = new System.Drawing.Size(32, 13);
            this.llTerms.TabIndex = 20;
            this.llTerms.TabStop = true;
            this.llTerms.Text = "terms";
            this.llTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTerms_LinkClicked);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(158, 28);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(126, 13);
            this.label14.TabIndex = 23;
            this.label14.Text = "of the license agreement.";
            // 
            // rbtnAccept
            // 
            this.rbtnAccept.AutoSize = true;
            this.rbtnAccept.ForeColor = System.Drawing.Color.White;
            this.rbtnAccept.Location = new System.Drawing.Point(18, 2);
            this.rbtnAccept.Name = "rbtnAccept";
            this.rbtnAccept.Size = new System.Drawing.Size(82, 17);
            this.rbtnAccept.TabIndex = 5;
            this.rbtnAccept.Text = "I accept the";
            this.rbtnAccept.UseVisualStyleBackColor = true;
            this.rbtnAccept.CheckedChanged += new System.EventHandler(this.rbtnAccept_CheckedChanged);
            // 
            // rbtnDoNotAccept
            // 
            this.rbtnDoNotAccept.AutoSize = true;
            this.rbtnDoNotAccept.Checked = true;
            this.rbtnDoNotAccept.ForeColor = System.Drawing.Color.White;
            this.rbtnDoNotAccept.Location = new System.Drawing.Point(18, 26);
            this.rbtnDoNotAccept.Name = "rbtnDoNotAccept";
            this.rbtnDoNotAccept.Size = new System.Drawing.Size(115, 17);
            this.rbtnDoNotAccept.TabIndex = 6;
            this.rbtnDoNotAccept.TabStop = true;
            this.rbtnDoNotAccept.Text = "I do not accept the";
            this.rbtnDoNotAccept.UseVisualStyleBackColor = true;
            this.rbtnDoNotAccept.CheckedChanged += new System.EventHandler(this.rbtnDoNotAccept_CheckedChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(128, 5);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(126, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "of the license agreement.";
            // 
            // llTerms2
            // 
            this.llTerms2.AutoSize = true;
            this.llTerms2.Location = new System.Drawing.Point(129, 28);
            this.llTerms2.Name = "llTerms2";
            this.llTerms2.Size = new System.Drawing.Size(32, 13);
            this.llTerms2.TabIndex = 21;
            this.llTerms2.TabStop = true;
            this.llTerms2.Text = "terms";
            this.llTerms2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTerms2_LinkClicked);
            // 
            // panel4bCreditCard
            // 
            this.panel4bCreditCard.BackColor = System.Drawing.Color.Transparent;
            this.panel4bCreditCard.Controls.Add(this.groupBox2);
            this.panel4bCreditCard.Controls.Add(this.label35);
            this.panel4bCreditCard.Controls.Add(this.label34);
            this.panel4bCreditCard.Controls.Add(this.label33);
            this.panel4bCreditCard.Controls.Add(this.label32);
            this.panel4bCreditCard.Controls.Add(this.label2);
            this.panel4bCreditCard.Location = new System.Drawing.Point(12, 81);
            this.panel4bCreditCard.Name = "panel4bCreditCard";
            this.panel4bCreditCard.Size = new System.Drawing.Size(477, 248);
            this.panel4bCreditCard.TabIndex = 6;
            this.panel4bCreditCard.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtCCHolderName);
            this.groupBox2.Controls.Add(this.txtCCExp);
            this.groupBox2.Controls.Add(this.txtCCNumber);
            this.groupBox2.Controls.Add(this.cbCCType);
            this.groupBox2.Controls.Add(this.label37);
            this.groupBox2.Controls.Add(this.label41);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.label40);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(20, 117);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(437, 131);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Account Information";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(127, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "(no spaces or dashes)";
            // 
            // txtCCHolderName
            // 
            this.txtCCHolderName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCCHolderName.Location = new System.Drawing.Point(252, 93);
            this.txtCCHolderName.Name = "txtCCHolderName";
            this.txtCCHolderName.Size = new System.Drawing.Size(150, 20);
            this.txtCCHolderName.TabIndex = 22;
            this.txtCCHolderName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCCHolderName_KeyUp);
            // 
            // txtCCExp
            // 
            this.txtCCExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCCExp.Location = new System.Drawing.Point(252, 70);
            this.txtCCExp.MaxLength = 5;
            this.txtCCExp.Name = "txtCCExp";
            this.txtCCExp.Size = new System.Drawing.Size(50, 20);
            this.txtCCExp.TabIndex = 21;
            this.txtCCExp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCCExp_KeyUp);
            this.txtCCExp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCCExp_KeyPress);
            this.txtCCExp.Validating += new System.ComponentModel.CancelEventHandler(this.txtCCExp_Validating);
            // 
            // txtCCNumber
            // 
            this.txtCCNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCCNumber.Location = new System.Drawing.Point(252, 47);
            this.txtCCNumber.MaxLength = 16;
            this.txtCCNumber.Name = "txtCCNumber";
            this.txtCCNumber.Size = new System.Drawing.Size(150, 20);
            this.txtCCNumber.TabIndex = 20;
            this.txtCCNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCCNumber_KeyUp);
            this.txtCCNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCCNumber_KeyPress);
            this.txtCCNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtCCNumber_Validating);
            // 
            // cbCCType
            // 
            this.cbCCType.AutoCompleteCustomSource.AddRange(new string[] {
            "Visa",
            "MasterCard",
            "American Express",
            "Discover"});
            this.cbCCType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCCType.FormattingEnabled = true;
            this.cbCCType.Items.AddRange(new object[] {
            "Visa",
            "MasterCard",
            "American Express",
            "Discover"});
            this.cbCCType.Location = new System.Drawing.Point(252, 24);
            this.cbCCType.Name = "cbCCType";
            this.cbCCType.Size = new System.Drawing.Size(150, 21);
            this.cbCCType.TabIndex = 19;
            this.cbCCType.Text = "Visa";
            this.cbCCType.SelectedIndexChanged += new System.EventHandler(this.cbCCType_SelectedIndexChanged);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.BackColor = System.Drawing.Color.Transparent;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.ForeColor = System.Drawing.Color.White;
            this.label37.Location = new System.Drawing.Point(28, 27);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(89, 13);
            this.label37.TabIndex = 14;
            this.label37.Text = "Credit Card Type:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.BackColor = System.Drawing.Color.Transparent;
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label41.ForeColor = System.Drawing.Color.White;
            this.label41.Location = new System.Drawing.Point(28, 96);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(92, 13);
            this.label41.TabIndex = 18;
            this.label41.Text = "Cardholder Name:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label39.ForeColor = System.Drawing.Color.White;
            this.label39.Location = new System.Drawing.Point(28, 50);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(102, 13);
            this.label39.TabIndex = 16;
            this.label39.Text = "Credit Card Number:";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.BackColor = System.Drawing.Color.Transparent;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label40.ForeColor = System.Drawing.Color.White;
            this.label40.Location = new System.Drawing.Point(28, 73);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(128, 13);
            this.label40.TabIndex = 17;
            this.label40.Text = "Expiration Date (MM/YY):";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.BackColor = System.Drawing.Color.Transparent;
            this.label35.ForeColor = System.Drawing.Color.White;
            this.label35.Location = new System.Drawing.Point(20, 85);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(0, 13);
            this.label35.TabIndex = 12;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.BackColor = System.Drawing.Color.Transparent;
            this.label34.ForeColor = System.Drawing.Color.White;
            this.label34.Location = new System.Drawing.Point(20, 69);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(340, 13);
            this.label34.TabIndex = 11;
            this.label34.Text = "of its termination at least three (3) days prior to any scheduled payment.";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.BackColor = System.Drawing.Color.Transparent;
            this.label33.ForeColor = System.Drawing.Color.White;
            this.label33.Location = new System.Drawing.Point(20, 53);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(436, 13);
            this.label33.TabIndex = 10;
            this.label33.Text = "due.  This authorization is to remain in full force until BRIVINO has received writt" +
                "en notification ";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.BackColor = System.Drawing.Color.Transparent;
            this.label32.ForeColor = System.Drawing.Color.White;
            this.label32.Location = new System.Drawing.Point(20, 37);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(447, 13);
            this.label32.TabIndex = 9;
            this.label32.Text = "maintain signature on file and to charge the bankcard account identified below fo" +
                "r all amounts";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(20, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(437, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "The undersigned hereby agrees and authorizes Sample Billing Group or its" +
                " agent to";
            // 
            // rbtnEServices
            // 
            this.rbtnEServices.ForeColor = System.Drawing.Color.White;
            this.rbtnEServices.Location = new System.Drawing.Point(12, 56);
            this.rbtnEServices.Name = "rbtnEServices";
            this.rbtnEServices.Size = new System.Drawing.Size(397, 24);
            this.rbtnEServices.TabIndex = 7;
            this.rbtnEServices.Text = "Use existing eServices account for payment information";
            this.rbtnEServices.CheckedChanged += new System.EventHandler(this.rbtnEServices_CheckedChanged);
            // 
            // panel4aChecking
            // 
            this.panel4aChecking.BackColor = System.Drawing.Color.Transparent;
            this.panel4aChecking.Controls.Add(this.gbCheckingAcctInfo);
            this.panel4aChecking.Controls.Add(this.label42);
            this.panel4aChecking.Controls.Add(this.label38);
            this.panel4aChecking.Controls.Add(this.label36);
            this.panel4aChecking.Controls.Add(this.lblTemp);
            this.panel4aChecking.Location = new System.Drawing.Point(12, 81);
            this.panel4aChecking.Name = "panel4aChecking";
            this.panel4aChecking.Size = new System.Drawing.Size(477, 256);
            this.panel4aChecking.TabIndex = 0;
            // 
            // gbCheckingAcctInfo
            // 
            this.gbCheckingAcctInfo.Controls.Add(this.lbtnCheckInfoHelp);
            this.gbCheckingAcctInfo.Controls.Add(this.txtCheckingAccount);
            this.gbCheckingAcctInfo.Controls.Add(this.txtCheckingRoute);
            this.gbCheckingAcctInfo.Controls.Add(this.txtCheckingName);
            this.gbCheckingAcctInfo.Controls.Add(this.label45);
            this.gbCheckingAcctInfo.Controls.Add(this.label44);
            this.gbCheckingAcctInfo.Controls.Add(this.label43);
            this.gbCheckingAcctInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbCheckingAcctInfo.ForeColor = System.Drawing.Color.White;
            this.gbCheckingAcctInfo.Location = new System.Drawing.Point(28, 117);
            this.gbCheckingAcctInfo.Name = "gbCheckingAcctInfo";
            this.gbCheckingAcctInfo.Size = new System.Drawing.Size(437, 131);
            this.gbCheckingAcctInfo.TabIndex = 4;
            this.gbCheckingAcctInfo.TabStop = false;
            this.gbCheckingAcctInfo.Text = "Account Information:";
            // 
            // lbtnCheckInfoHelp
            // 
            this.lbtnCheckInfoHelp.AutoSize = true;
            this.lbtnCheckInfoHelp.Location = new System.Drawing.Point(136, 105);
            this.lbtnCheckInfoHelp.Name = "lbtnCheckInfoHelp";
            this.lbtnCheckInfoHelp.Size = new System.Drawing.Size(40, 13);
            this.lbtnCheckInfoHelp.TabIndex = 7;
            this.lbtnCheckInfoHelp.TabStop = true;
            this.lbtnCheckInfoHelp.Text = "Help?";
            this.lbtnCheckInfoHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbtnCheckInfoHelp_LinkClicked);
            // 
            // txtCheckingAccount
            // 
            this.txtCheckingAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCheckingAccount.Location = new System.Drawing.Point(188, 79);
            this.txtCheckingAccount.Name = "txtCheckingAccount";
            this.txtCheckingAccount.Size = new System.Drawing.Size(200, 20);
            this.txtCheckingAccount.TabIndex = 6;
            this.txtCheckingAccount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCheckingAccount_KeyUp);
            this.txtCheckingAccount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCheckingAccount_KeyPress);
            this.txtCheckingAccount.Validating += new System.ComponentModel.CancelEventHandler(this.txtCheckingAccount_Validating);
            // 
            // txtCheckingRoute
            // 
            this.txtCheckingRoute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCheckingRoute.Location = new System.Drawing.Point(188, 54);
            this.txtCheckingRoute.MaxLength = 9;
            this.txtCheckingRoute.Name = "txtCheckingRoute";
            this.txtCheckingRoute.Size = new System.Drawing.Size(200, 20);
            this.txtCheckingRoute.TabIndex = 5;
            this.txtCheckingRoute.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCheckingRoute_KeyUp);
            this.txtCheckingRoute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCheckingRoute_KeyPress);
            this.txtCheckingRoute.Validating += new System.ComponentModel.CancelEventHandler(this.txtCheckingRoute_Validating);
            // 
            // txtCheckingName
            // 
            this.txtCheckingName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCheckingName.Location = new System.Drawing.Point(188, 29);
            this.txtCheckingName.Name = "txtCheckingName";
            this.txtCheckingName.Size = new System.Drawing.Size(200, 20);
            this.txtCheckingName.TabIndex = 4;
            this.txtCheckingName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCheckingName_KeyUp);
            this.txtCheckingName.Validating += new System.ComponentModel.CancelEventHandler(this.txtCheckingName_Validating);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.ForeColor = System.Drawing.Color.White;
            this.label45.Location = new System.Drawing.Point(28, 82);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(138, 13);
            this.label45.TabIndex = 3;
            this.label45.Text = "Checking Account Number:";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.ForeColor = System.Drawing.Color.White;
            this.label44.Location = new System.Drawing.Point(28, 57);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(135, 13);
            this.label44.TabIndex = 2;
            this.label44.Text = "Checking Routing Number:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label43.ForeColor = System.Drawing.Color.White;
            this.label43.Location = new System.Drawing.Point(28, 32);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(144, 13);
            this.label43.TabIndex = 1;
            this.label43.Text = "Name on Checking Account:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.ForeColor = System.Drawing.Color.White;
            this.label42.Location = new System.Drawing.Point(20, 68);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(345, 13);
            this.label42.TabIndex = 3;
            this.label42.Text = "of its termination at least three (3) days prior to any scheduled payments.";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.ForeColor = System.Drawing.Color.White;
            this.label38.Location = new System.Drawing.Point(20, 52);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(406, 13);
            this.label38.TabIndex = 2;
            this.label38.Text = "This authorization is to remain in full force until BRIVINO has received written not" +
                "ification";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.ForeColor = System.Drawing.Color.White;
            this.label36.Location = new System.Drawing.Point(20, 36);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(434, 13);
            this.label36.TabIndex = 1;
            this.label36.Text = "initiate entries to debit or credit the account at the applicable depository inst" +
                "itution or bank. ";
            // 
            // lblTemp
            // 
            this.lblTemp.AutoSize = true;
            this.lblTemp.ForeColor = System.Drawing.Color.White;
            this.lblTemp.Location = new System.Drawing.Point(20, 20);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(440, 13);
            this.lblTemp.TabIndex = 0;
            this.lblTemp.Text = "The undersigned hereby agrees and authorizes Sample Billing Group or its" +
                " agent, to";
            // 
            // rbtnCreditCard
            // 
            this.rbtnCreditCard.AutoSize = true;
            this.rbtnCreditCard.ForeColor = System.Drawing.Color.White;
            this.rbtnCreditCard.Location = new System.Drawing.Point(12, 34);
            this.rbtnCreditCard.Name = "rbtnCreditCard";
            this.rbtnCreditCard.Size = new System.Drawing.Size(77, 17);
            this.rbtnCreditCard.TabIndex = 4;
            this.rbtnCreditCard.Text = "Credit Card";
            this.rbtnCreditCard.UseVisualStyleBackColor = true;
            this.rbtnCreditCard.CheckedChanged += new System.EventHandler(this.rbtnCreditCard_CheckedChanged);
            // 
            // rbtnChecking
            // 
            this.rbtnChecking.AutoSize = true;
            this.rbtnChecking.Checked = true;
            this.rbtnChecking.ForeColor = System.Drawing.Color.White;
            this.rbtnChecking.Location = new System.Drawing.Point(12, 12);
            this.rbtnChecking.Name = "rbtnChecking";
            this.rbtnChecking.Size = new System.Drawing.Size(113, 17);
            this.rbtnChecking.TabIndex = 3;
            this.rbtnChecking.TabStop = true;
            this.rbtnChecking.Text = "Checking Account";
            this.rbtnChecking.UseVisualStyleBackColor = true;
            this.rbtnChecking.CheckedChanged += new System.EventHandler(this.rbtnChecking_CheckedChanged);
            // 
            // panel5Verification
            // 
            this.panel5Verification.BackColor = System.Drawing.Color.Transparent;
            this.panel5Verification.Controls.Add(this.label51);
            this.panel5Verification.Controls.Add(this.groupBox3);
            this.panel5Verification.Controls.Add(this.label46);
            this.panel5Verification.Location = new System.Drawing.Point(180, 65);
            this.panel5Verification.Name = "panel5Verification";
            this.panel5Verification.Size = new System.Drawing.Size(500, 380);
            this.panel5Verification.TabIndex = 13;
            this.panel5Verification.Visible = false;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.ForeColor = System.Drawing.Color.White;
            this.label51.Location = new System.Drawing.Point(5, 301);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(491, 13);
            this.label51.TabIndex = 2;
            this.label51.Text = "Is the information in the group box above for your practice?  Please select the " +
                "appropriate button below";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblServerZip);
            this.groupBox3.Controls.Add(this.lblServerPhone);
            this.groupBox3.Controls.Add(this.lblServerCustomerID);
            this.groupBox3.Controls.Add(this.lblServerPracticeName);
            this.groupBox3.Controls.Add(this.label50);
            this.groupBox3.Controls.Add(this.label49);
            this.groupBox3.Controls.Add(this.label48);
            this.groupBox3.Controls.Add(this.label47);
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(50, 131);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(428, 126);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Practice Information";
            // 
            // lblServerZip
            // 
            this.lblServerZip.AutoSize = true;
            this.lblServerZip.Location = new System.Drawing.Point(147, 93);
            this.lblServerZip.Name = "lblServerZip";
            this.lblServerZip.Size = new System.Drawing.Size(59, 13);
            this.lblServerZip.TabIndex = 7;
            this.lblServerZip.Text = "<zip code>";
            // 
            // lblServerPhone
            // 
            this.lblServerPhone.AutoSize = true;
            this.lblServerPhone.Location = new System.Drawing.Point(148, 73);
            this.lblServerPhone.Name = "lblServerPhone";
            this.lblServerPhone.Size = new System.Drawing.Size(87, 13);
            this.lblServerPhone.TabIndex = 6;
            this.lblServerPhone.Text = "<phone number>";
            // 
            // lblServerCustomerID
            // 
            this.lblServerCustomerID.AutoSize = true;
            this.lblServerCustomerID.Location = new System.Drawing.Point(147, 53);
            this.lblServerCustomerID.Name = "lblServerCustomerID";
            this.lblServerCustomerID.Size = new System.Drawing.Size(76, 13);
            this.lblServerCustomerID.TabIndex = 5;
            this.lblServerCustomerID.Text = "<customer ID>";
            // 
            // lblServerPracticeName
            // 
            this.lblServerPracticeName.AutoSize = true;
            this.lblServerPracticeName.Location = new System.Drawing.Point(147, 33);
            this.lblServerPracticeName.Name = "lblServerPracticeName";
            this.lblServerPracticeName.Size = new System.Drawing.Size(88, 13);
            this.lblServerPracticeName.TabIndex = 4;
            this.lblServerPracticeName.Text = "<practice Name>";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(46, 93);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(95, 13);
            this.label50.TabIndex = 3;
            this.label50.Text = "Practice Zip Code:";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(18, 73);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(123, 13);
            this.label49.TabIndex = 2;
            this.label49.Text = "Practice Phone Number:";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(33, 53);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(108, 13);
            this.label48.TabIndex = 1;
            this.label48.Text = "Customer ID Number:";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(61, 33);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(80, 13);
            this.label47.TabIndex = 0;
            this.label47.Text = "Practice Name:";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.ForeColor = System.Drawing.Color.White;
            this.label46.Location = new System.Drawing.Point(47, 60);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(359, 13);
            this.label46.TabIndex = 0;
            this.label46.Text = "Please verify that the information in the group box below is for your practice";
            // 
            // panel6Finish
            // 
            this.panel6Finish.BackColor = System.Drawing.Color.Transparent;
            this.panel6Finish.Controls.Add(this.groupBox5);
            this.panel6Finish.Controls.Add(this.groupBox4);
            this.panel6Finish.Location = new System.Drawing.Point(180, 65);
            this.panel6Finish.Name = "panel6Finish";
            this.panel6Finish.Size = new System.Drawing.Size(500, 380);
            this.panel6Finish.TabIndex = 14;
            this.panel6Finish.Visible = false;
            // 
            // groupBox5
            // 
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.lblQBError);
            this.groupBox5.Controls.Add(this.txtQBError);
            this.groupBox5.Controls.Add(this.lblQBPass);
            this.groupBox5.Controls.Add(this.lblQBUName);
            this.groupBox5.Controls.Add(this.lblQBStatus);
            this.groupBox5.Controls.Add(this.lblQBPassLabel);
            this.groupBox5.Controls.Add(this.lblQBUNameLabel);
            this.groupBox5.Controls.Add(this.label58);
            this.groupBox5.ForeColor = System.Drawing.Color.White;
            this.groupBox5.Location = new System.Drawing.Point(51, 205);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(378, 100);
            this.groupBox5.TabIndex = 6;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "QuickBill Registration";
            // 
            // lblQBError
            // 
            this.lblQBError.AutoSize = true;
            this.lblQBError.Location = new System.Drawing.Point(36, 48);
            this.lblQBError.Name = "lblQBError";
            this.lblQBError.Size = new System.Drawing.Size(32, 13);
            this.lblQBError.TabIndex = 8;
            this.lblQBError.Text = "Error:";
            // 
            // txtQBError
            // 
            this.txtQBError.Location = new System.Drawing.Point(77, 45);
            this.txtQBError.Multiline = true;
            this.txtQBError.Name = "txtQBError";
            this.txtQBError.ReadOnly = true;
            this.txtQBError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtQBError.Size = new System.Drawing.Size(295, 49);
            this.txtQBError.TabIndex = 7;
            // 
            // lblQBPass
            // 
            this.lblQBPass.AutoSize = true;
            this.lblQBPass.Location = new System.Drawing.Point(74, 71);
            this.lblQBPass.Name = "lblQBPass";
            this.lblQBPass.Size = new System.Drawing.Size(28, 13);
            this.lblQBPass.TabIndex = 5;
            this.lblQBPass.Text = "Text";
            // 
            // lblQBUName
            // 
            this.lblQBUName.AutoSize = true;
            this.lblQBUName.Location = new System.Drawing.Point(74, 48);
            this.lblQBUName.Name = "lblQBUName";
            this.lblQBUName.Size = new System.Drawing.Size(28, 13);
            this.lblQBUName.TabIndex = 4;
            this.lblQBUName.Text = "Text";
            // 
            // lblQBStatus
            // 
            this.lblQBStatus.AutoSize = true;
            this.lblQBStatus.Location = new System.Drawing.Point(74, 26);
            this.lblQBStatus.Name = "lblQBStatus";
            this.lblQBStatus.Size = new System.Drawing.Size(28, 13);
            this.lblQBStatus.TabIndex = 3;
            this.lblQBStatus.Text = "Text";
            // 
            // lblQBPassLabel
            // 
            this.lblQBPassLabel.AutoSize = true;
            this.lblQBPassLabel.Location = new System.Drawing.Point(12, 71);
            this.lblQBPassLabel.Name = "lblQBPassLabel";
            this.lblQBPassLabel.Size = new System.Drawing.Size(56, 13);
            this.lblQBPassLabel.TabIndex = 2;
            this.lblQBPassLabel.Text = "Password:";
            // 
            // lblQBUNameLabel
            // 
            this.lblQBUNameLabel.AutoSize = true;
            this.lblQBUNameLabel.Location = new System.Drawing.Point(22, 48);
            this.lblQBUNameLabel.Name = "lblQBUNameLabel";
            this.lblQBUNameLabel.Size = new System.Drawing.Size(46, 13);
            this.lblQBUNameLabel.TabIndex = 1;
            this.lblQBUNameLabel.Text = "User ID:";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(28, 26);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(40, 13);
            this.label58.TabIndex = 0;
            this.label58.Text = "Status:";
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.lblETransError);
            this.groupBox4.Controls.Add(this.txtETransError);
            this.groupBox4.Controls.Add(this.lblETransPass);
            this.groupBox4.Controls.Add(this.lblETransUName);
            this.groupBox4.Controls.Add(this.lblETransStatus);
            this.groupBox4.Controls.Add(this.lblETransPassLabel);
            this.groupBox4.Controls.Add(this.lblETransUNameLabel);
            this.groupBox4.Controls.Add(this.label52);
            this.groupBox4.ForeColor = System.Drawing.Color.White;
            this.groupBox4.Location = new System.Drawing.Point(51, 53);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(378, 100);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "eClaims Registration";
            // 
            // lblETransError
            // 
            this.lblETransError.AutoSize = true;
            this.lblETransError.Location = new System.Drawing.Point(36, 48);
            this.lblETransError.Name = "lblETransError";
            this.lblETransError.Size = new System.Drawing.Size(32, 13);
            this.lblETransError.TabIndex = 7;
            this.lblETransError.Text = "Error:";
            this.lblETransError.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtETransError
            // 
            this.txtETransError.Location = new System.Drawing.Point(77, 45);
            this.txtETransError.Multiline = true;
            this.txtETransError.Name = "txtETransError";
            this.txtETransError.ReadOnly = true;
            this.txtETransError.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtETransError.Size = new System.Drawing.Size(295, 49);
            this.txtETransError.TabIndex = 6;
            // 
            // lblETransPass
            // 
            this.lblETransPass.AutoSize = true;
            this.lblETransPass.Location = new System.Drawing.Point(74, 71);
            this.lblETransPass.Name = "lblETransPass";
            this.lblETransPass.Size = new System.Drawing.Size(28, 13);
            this.lblETransPass.TabIndex = 5;
            this.lblETransPass.Text = "Text";
            // 
            // lblETransUName
            // 
            this.lblETransUName.AutoSize = true;
            this.lblETransUName.Location = new System.Drawing.Point(74, 48);
            this.lblETransUName.Name = "lblETransUName";
            this.lblETransUName.Size = new System.Drawing.Size(28, 13);
            this.lblETransUName.TabIndex = 4;
            this.lblETransUName.Text = "Text";
            // 
            // lblETransStatus
            // 
            this.lblETransStatus.AutoSize = true;
            this.lblETransStatus.Location = new System.Drawing.Point(74, 26);
            this.lblETransStatus.Name = "lblETransStatus";
            this.lblETransStatus.Size = new System.Drawing.Size(28, 13);
            this.lblETransStatus.TabIndex = 3;
            this.lblETransStatus.Text = "Text";
            // 
            // lblETransPassLabel
            // 
            this.lblETransPassLabel.AutoSize = true;
            this.lblETransPassLabel.Location = new System.Drawing.Point(12, 71);
            this.lblETransPassLabel.Name = "lblETransPassLabel";
            this.lblETransPassLabel.Size = new System.Drawing.Size(56, 13);
            this.lblETransPassLabel.TabIndex = 2;
            this.lblETransPassLabel.Text = "Password:";
            // 
            // lblETransUNameLabel
            // 
            this.lblETransUNameLabel.AutoSize = true;
            this.lblETransUNameLabel.Location = new System.Drawing.Point(22, 48);
            this.lblETransUNameLabel.Name = "lblETransUNameLabel";
            this.lblETransUNameLabel.Size = new System.Drawing.Size(46, 13);
            this.lblETransUNameLabel.TabIndex = 1;
            this.lblETransUNameLabel.Text = "User ID:";
            this.lblETransUNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(28, 26);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(40, 13);
            this.label52.TabIndex = 0;
            this.label52.Text = "Status:";
            // 
            // emailValidation
            // 
            this.emailValidation.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.emailValidation.ContainerControl = this;
            // 
            // errorCCNumber
            // 
            this.errorCCNumber.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorCCNumber.ContainerControl = this;
            // 
            // errorChecking
            // 
            this.errorChecking.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorChecking.ContainerControl = this;
            // 
            // errorCustomerID
            // 
            this.errorCustomerID.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorCustomerID.ContainerControl = this;
            // 
            // errorPracticeInformation
            // 
            this.errorPracticeInformation.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errorPracticeInformation.ContainerControl = this;
            // 
            // RegistrationWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::eServicesRegistrationWizard.Properties.Resources.background;
            this.ClientSize = new System.Drawing.Size(689, 495);
            this.Controls.Add(this.panel1Welcome);
            this.Controls.Add(this.panel6Finish);
            this.Controls.Add(this.panel5Verification);
            this.Controls.Add(this.panel4PaymentMethod);
            this.Controls.Add(this.panel3Providers);
            this.Controls.Add(this.panel2PracticeInfo);
            this.Controls.Add(this.lblScreenInstructions);
            this.Controls.Add(this.lblScreen);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(697, 529);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(697, 529);
            this.Name = "RegistrationWizard";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = " eServices - Registration Wizard";
            this.Load += new System.EventHandler(this.RegistrationWizard_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegistrationWizard_FormClosing);
            this.panel1Welcome.ResumeLayout(false);
            this.panel1Welcome.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2PracticeInfo.ResumeLayout(false);
            this.panel2PracticeInfo.PerformLayout();
            this.panel3Providers.ResumeLayout(false);
            this.panel3Providers.PerformLayout();
            this.gbProviders.ResumeLayout(false);
            this.gbProviders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgProviders)).EndInit();
            this.panel4PaymentMethod.ResumeLayout(false);
            this.panel4PaymentMethod.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4bCreditCard.ResumeLayout(false);
            this.panel4bCreditCard.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel4aChecking.ResumeLayout(false);
            this.panel4aChecking.PerformLayout();
            this.gbCheckingAcctInfo.ResumeLayout(false);
            this.gbCheckingAcctInfo.PerformLayout();
            this.panel5Verification.ResumeLayout(false);
            this.panel5Verification.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel6Finish.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emailValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorCCNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorChecking)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorCustomerID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorPracticeInformation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Components
        private System.ComponentModel.IContainer components;
        private Panel panel1Welcome;
        private Button btnNext;
        private Button btnBack;
        private Button btnCancel;
        private Label lblScreen;
        private Label lblScreenInstructions;
        private Panel panel2PracticeInfo;
        private Panel panel3Providers;
        private Panel panel4PaymentMethod;
        private Panel panel5Verification;
        private Panel panel6Finish;
        private RadioButton rbtnEServices;
        private RadioButton rbtnCreditCard;
        private RadioButton rbtnChecking;
        private Panel panel4aChecking;
        private Label lblTemp;
        private Panel panel4bCreditCard;
        private Label label3;
        private Label lblWelcome1;
        private Label label6;
        private Label label5;
        private Label label4;
        private LinkLabel lbtnAdditionalInfo;
        private Label label7;
        private GroupBox groupBox1;
        private Label label8;
        private ComboBox cbConnection;
        private Label label11;
        private TextBox txtCustomerID;
        private TextBox txtName;
        private Label label10;
        private Label label9;
        private LinkLabel lbtnCustomerInfo;
        private LinkLabel lbtnConnectionInfo;
        private Label label12;
        private Label label15;
        private TextBox txtPracticeName;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label16;
        private TextBox txtPhone;
        private TextBox txtZipCode;
        private TextBox txtState;
        private TextBox txtCity;
        private TextBox txtAddress2;
        private TextBox txtAddress1;
        private TextBox txtEmail;
        private Label label26;
        private Label label25;
        private Label label24;
        private ErrorProvider emailValidation;
        private Label label27;
        private GroupBox gbProviders;
        private Label label30;
        private Label label29;
        private Label label28;
        private DataGridView dgProviders;
        private Label label31;
        private Label label2;
        private Label label35;
        private Label label34;
        private Label label33;
        private Label label32;
        private Label label41;
        private Label label40;
        private Label label39;
        private Label label37;
        private ErrorProvider errorCCNumber;
        private GroupBox groupBox2;
        private TextBox txtCCHolderName;
        private TextBox txtCCExp;
        private TextBox txtCCNumber;
        private ComboBox cbCCType;
        private GroupBox gbCheckingAcctInfo;
        private Label label43;
        private Label label42;
        private Label label38;
        private Label label36;
        private TextBox txtCheckingAccount;
        private TextBox txtCheckingRoute;
        private TextBox txtCheckingName;
        private Label label45;
        private Label label44;
        private LinkLabel lbtnCheckInfoHelp;
        private ErrorProvider errorChecking;
        private ErrorProvider errorCustomerID;
        private Label label1;
        private ErrorProvider errorPracticeInformation;
        private GroupBox groupBox3;
        private Label label46;
        private Label lblServerZip;
        private Label lblServerPhone;
        private Label lblServerCustomerID;
        private Label lblServerPracticeName;
        private Label label50;
        private Label label49;
        private Label label48;
        private Label label47;
        private Label label51;
        private GroupBox groupBox4;
        private Label lblETransPassLabel;
        private Label lblETransUNameLabel;
        private Label label52;
        private Label lblETransUName;
        private Label lblETransStatus;
        private Label lblETransPass;
        private GroupBox groupBox5;
        private Label lblQBPass;
        private Label lblQBUName;
        private Label lblQBStatus;
        private Label lblQBPassLabel;
        private Label lblQBUNameLabel;
        private Label label58;
        private TextBox txtETransError;
        private TextBox txtQBError;
        private Label lblETransError;
        private Label lblQBError;
        private Label label53;
        private RadioButton rbtnDoNotAccept;
        private RadioButton rbtnAccept;
        private Label label14;
        private Label label13;
        private LinkLabel llTerms2;
        private LinkLabel llTerms;
        private Panel panel1;
        private CheckBox cbQuickBill;
        private CheckBox cbeClaims;
        private Label label54;
        #endregion

        
    }
}
