using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuickLabelsDll
{
    public partial class NewEditQuickLabelForm : Form
    {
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Patient Name (Title First M Last)");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Patient Name (Title Preferred M Last)");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Patient Name (Title Last, First M)");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Patient Name (Title Last, Preferred/First M)");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Patient Name (First M Last)");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Patient Name (Preferred/First M Last)");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Patient Name (Last, First M)");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Patient Name (Last, Preferred/First M)");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Last Name");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("First Name");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("MI");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Street Address");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Street Address 2");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("City");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("State");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Zip Code");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Home Phone");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Work Phone");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("W.Phone Ext");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("SS #");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Chart #");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Gender");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Status");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Medical Alerts");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Family Position");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Birthdate");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Preferred Name");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("First Visit Date");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Last Visit Date");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Last Referral Date");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Salutation");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Title");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Other ID");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("E-mail Address");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Driver’s License");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Fax #");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Mobile #");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Other Phone #");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Fee Schedule Name");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Patient", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16,
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26,
            treeNode27,
            treeNode28,
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode34,
            treeNode35,
            treeNode36,
            treeNode37,
            treeNode38,
            treeNode39});
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Date");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Time");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Reason");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Provider");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Last Missed Appt Date");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("New Patient Name");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("New Patient Phone");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("New Patient Appt Street Address");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("New Patient Appt 2nd Street Line ");
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("New Pat. City, ST, Zip");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Appointment", new System.Windows.Forms.TreeNode[] {
            treeNode41,
            treeNode42,
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48,
            treeNode49,
            treeNode50});
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Due Date");
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Type Name");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Type Description");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Note");
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Status Type");
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Status Description");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Prior Work Date");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("Appt Date");
            System.Windows.Forms.TreeNode treeNode60 = new System.Windows.Forms.TreeNode("Appt Time");
            System.Windows.Forms.TreeNode treeNode61 = new System.Windows.Forms.TreeNode("Appt Reason");
            System.Windows.Forms.TreeNode treeNode62 = new System.Windows.Forms.TreeNode("Appt Provider");
            System.Windows.Forms.TreeNode treeNode63 = new System.Windows.Forms.TreeNode("Continuing Care", new System.Windows.Forms.TreeNode[] {
            treeNode52,
            treeNode53,
            treeNode54,
            treeNode55,
            treeNode56,
            treeNode57,
            treeNode58,
            treeNode59,
            treeNode60,
            treeNode61,
            treeNode62});
            System.Windows.Forms.TreeNode treeNode64 = new System.Windows.Forms.TreeNode("Last/Ref Name");
            System.Windows.Forms.TreeNode treeNode65 = new System.Windows.Forms.TreeNode("First Name");
            System.Windows.Forms.TreeNode treeNode66 = new System.Windows.Forms.TreeNode("MI");
            System.Windows.Forms.TreeNode treeNode67 = new System.Windows.Forms.TreeNode("Title");
            System.Windows.Forms.TreeNode treeNode68 = new System.Windows.Forms.TreeNode("Salutation");
            System.Windows.Forms.TreeNode treeNode69 = new System.Windows.Forms.TreeNode("Street Address");
            System.Windows.Forms.TreeNode treeNode70 = new System.Windows.Forms.TreeNode("2nd Street Line");
            System.Windows.Forms.TreeNode treeNode71 = new System.Windows.Forms.TreeNode("City, ST Zip");
            System.Windows.Forms.TreeNode treeNode72 = new System.Windows.Forms.TreeNode("Phone");
            System.Windows.Forms.TreeNode treeNode73 = new System.Windows.Forms.TreeNode("E-mail Address");
            System.Windows.Forms.TreeNode treeNode74 = new System.Windows.Forms.TreeNode("Referred By", new System.Windows.Forms.TreeNode[] {
            treeNode64,
            treeNode65,
            treeNode66,
            treeNode67,
            treeNode68,
            treeNode69,
            treeNode70,
            treeNode71,
            treeNode72,
            treeNode73});
            System.Windows.Forms.TreeNode treeNode75 = new System.Windows.Forms.TreeNode("Last/Ref Name");
            System.Windows.Forms.TreeNode treeNode76 = new System.Windows.Forms.TreeNode("First Name");
            System.Windows.Forms.TreeNode treeNode77 = new System.Windows.Forms.TreeNode("MI");
            System.Windows.Forms.TreeNode treeNode78 = new System.Windows.Forms.TreeNode("Title");
            System.Windows.Forms.TreeNode treeNode79 = new System.Windows.Forms.TreeNode("Salutation");
            System.Windows.Forms.TreeNode treeNode80 = new System.Windows.Forms.TreeNode("Street Address");
            System.Windows.Forms.TreeNode treeNode81 = new System.Windows.Forms.TreeNode("2nd Line Street");
            System.Windows.Forms.TreeNode treeNode82 = new System.Windows.Forms.TreeNode("City, ST Zip");
            System.Windows.Forms.TreeNode treeNode83 = new System.Windows.Forms.TreeNode("Phone");
            System.Windows.Forms.TreeNode treeNode84 = new System.Windows.Forms.TreeNode("Date");
            System.Windows.Forms.TreeNode treeNode85 = new System.Windows.Forms.TreeNode("E-mail Address");
            System.Windows.Forms.TreeNode treeNode86 = new System.Windows.Forms.TreeNode("Referred To", new System.Windows.Forms.TreeNode[] {
            treeNode75,
            treeNode76,
            treeNode77,
            treeNode78,
            treeNode79,
            treeNode80,
            treeNode81,
            treeNode82,
            treeNode83,
            treeNode84,
            treeNode85});
            System.Windows.Forms.TreeNode treeNode87 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode88 = new System.Windows.Forms.TreeNode("Street Address");
            System.Windows.Forms.TreeNode treeNode89 = new System.Windows.Forms.TreeNode("2nd Street Line");
            System.Windows.Forms.TreeNode treeNode90 = new System.Windows.Forms.TreeNode("City, ST Zip");
            System.Windows.Forms.TreeNode treeNode91 = new System.Windows.Forms.TreeNode("Phone");
            System.Windows.Forms.TreeNode treeNode92 = new System.Windows.Forms.TreeNode("Employer", new System.Windows.Forms.TreeNode[] {
            treeNode87,
            treeNode88,
            treeNode89,
            treeNode90,
            treeNode91});
            System.Windows.Forms.TreeNode treeNode93 = new System.Windows.Forms.TreeNode("Prov1 Name");
            System.Windows.Forms.TreeNode treeNode94 = new System.Windows.Forms.TreeNode("Prov1 Title");
            System.Windows.Forms.TreeNode treeNode95 = new System.Windows.Forms.TreeNode("Prov1 ID");
            System.Windows.Forms.TreeNode treeNode96 = new System.Windows.Forms.TreeNode("Prov2 Name");
            System.Windows.Forms.TreeNode treeNode97 = new System.Windows.Forms.TreeNode("Prov2 Title");
            System.Windows.Forms.TreeNode treeNode98 = new System.Windows.Forms.TreeNode("Provider", new System.Windows.Forms.TreeNode[] {
            treeNode93,
            treeNode94,
            treeNode95,
            treeNode96,
            treeNode97});
            System.Windows.Forms.TreeNode treeNode99 = new System.Windows.Forms.TreeNode("Pr Ins Name");
            System.Windows.Forms.TreeNode treeNode100 = new System.Windows.Forms.TreeNode("Pr Group Name");
            System.Windows.Forms.TreeNode treeNode101 = new System.Windows.Forms.TreeNode("Pr Group Number");
            System.Windows.Forms.TreeNode treeNode102 = new System.Windows.Forms.TreeNode("Pr Rem Benefits");
            System.Windows.Forms.TreeNode treeNode103 = new System.Windows.Forms.TreeNode("Pr Street Address");
            System.Windows.Forms.TreeNode treeNode104 = new System.Windows.Forms.TreeNode("Pr Street Address2");
            System.Windows.Forms.TreeNode treeNode105 = new System.Windows.Forms.TreeNode("Pr City, ST Zip");
            System.Windows.Forms.TreeNode treeNode106 = new System.Windows.Forms.TreeNode("Pr Phone");
            System.Windows.Forms.TreeNode treeNode107 = new System.Windows.Forms.TreeNode("Pr Phone Ext");
            System.Windows.Forms.TreeNode treeNode108 = new System.Windows.Forms.TreeNode("Pr Contact");
            System.Windows.Forms.TreeNode treeNode109 = new System.Windows.Forms.TreeNode("Sc Ins Name");
            System.Windows.Forms.TreeNode treeNode110 = new System.Windows.Forms.TreeNode("Sc Group Name");
            System.Windows.Forms.TreeNode treeNode111 = new System.Windows.Forms.TreeNode("Sc Group Number");
            System.Windows.Forms.TreeNode treeNode112 = new System.Windows.Forms.TreeNode("Sc Rem Benefits");
            System.Windows.Forms.TreeNode treeNode113 = new System.Windows.Forms.TreeNode("Sc Street Address");
            System.Windows.Forms.TreeNode treeNode114 = new System.Windows.Forms.TreeNode("Sc Street Address2");
            System.Windows.Forms.TreeNode treeNode115 = new System.Windows.Forms.TreeNode("Sc City, ST Zip");
            System.Windows.Forms.TreeNode treeNode116 = new System.Windows.Forms.TreeNode("Sc Phone");
            System.Windows.Forms.TreeNode treeNode117 = new System.Windows.Forms.TreeNode("Sc Phone Ext");
            System.Windows.Forms.TreeNode treeNode118 = new System.Windows.Forms.TreeNode("Sc Contact");
            System.Windows.Forms.TreeNode treeNode119 = new System.Windows.Forms.TreeNode("Dental Insurance", new System.Windows.Forms.TreeNode[] {
            treeNode99,
            treeNode100,
            treeNode101,
            treeNode102,
            treeNode103,
            treeNode104,
            treeNode105,
            treeNode106,
            treeNode107,
            treeNode108,
            treeNode109,
            treeNode110,
            treeNode111,
            treeNode112,
            treeNode113,
            treeNode114,
            treeNode115,
            treeNode116,
            treeNode117,
            treeNode118});
            System.Windows.Forms.TreeNode treeNode120 = new System.Windows.Forms.TreeNode("Pr Ins Name");
            System.Windows.Forms.TreeNode treeNode121 = new System.Windows.Forms.TreeNode("Pr Group Name");
            System.Windows.Forms.TreeNode treeNode122 = new System.Windows.Forms.TreeNode("Pr Street Address");
            System.Windows.Forms.TreeNode treeNode123 = new System.Windows.Forms.TreeNode("Pr Street Address2");
            System.Windows.Forms.TreeNode treeNode124 = new System.Windows.Forms.TreeNode("Pr City, ST Zip");
            System.Windows.Forms.TreeNode treeNode125 = new System.Windows.Forms.TreeNode("Pr Phone");
            System.Windows.Forms.TreeNode treeNode126 = new System.Windows.Forms.TreeNode("Pr Phone Ex");
            System.Windows.Forms.TreeNode treeNode127 = new System.Windows.Forms.TreeNode("Pr Contact");
            System.Windows.Forms.TreeNode treeNode128 = new System.Windows.Forms.TreeNode("Sc Ins Name");
            System.Windows.Forms.TreeNode treeNode129 = new System.Windows.Forms.TreeNode("Sc Group Name");
            System.Windows.Forms.TreeNode treeNode130 = new System.Windows.Forms.TreeNode("Sc Street Address");
            System.Windows.Forms.TreeNode treeNode131 = new System.Windows.Forms.TreeNode("Sc Street Address2");
            System.Windows.Forms.TreeNode treeNode132 = new System.Windows.Forms.TreeNode("Sc City, ST Zip");
            System.Windows.Forms.TreeNode treeNode133 = new System.Windows.Forms.TreeNode("Sc Phone");
            System.Windows.Forms.TreeNode treeNode134 = new System.Windows.Forms.TreeNode("Sc Phone Ext");
            System.Windows.Forms.TreeNode treeNode135 = new System.Windows.Forms.TreeNode("Sc Contact");
            System.Windows.Forms.TreeNode treeNode136 = new System.Windows.Forms.TreeNode("Medical Insurance", new System.Windows.Forms.TreeNode[] {
            treeNode120,
            treeNode121,
            treeNode122,
            treeNode123,
            treeNode124,
            treeNode125,
            treeNode126,
            treeNode127,
            treeNode128,
            treeNode129,
            treeNode130,
            treeNode131,
            treeNode132,
            treeNode133,
            treeNode134,
            treeNode135});
            System.Windows.Forms.TreeNode treeNode137 = new System.Windows.Forms.TreeNode("Payment Agreement Date");
            System.Windows.Forms.TreeNode treeNode138 = new System.Windows.Forms.TreeNode("Finance Chare %");
            System.Windows.Forms.TreeNode treeNode139 = new System.Windows.Forms.TreeNode("Late Charge %");
            System.Windows.Forms.TreeNode treeNode140 = new System.Windows.Forms.TreeNode("Interval");
            System.Windows.Forms.TreeNode treeNode141 = new System.Windows.Forms.TreeNode("Balance for PA");
            System.Windows.Forms.TreeNode treeNode142 = new System.Windows.Forms.TreeNode("Payment Amount");
            System.Windows.Forms.TreeNode treeNode143 = new System.Windows.Forms.TreeNode("Bal Remaining");
            System.Windows.Forms.TreeNode treeNode144 = new System.Windows.Forms.TreeNode("Next Pmt Due");
            System.Windows.Forms.TreeNode treeNode145 = new System.Windows.Forms.TreeNode("Amt. Past Due");
            System.Windows.Forms.TreeNode treeNode146 = new System.Windows.Forms.TreeNode("Rem # Pmts");
            System.Windows.Forms.TreeNode treeNode147 = new System.Windows.Forms.TreeNode("Amount Due");
            System.Windows.Forms.TreeNode treeNode148 = new System.Windows.Forms.TreeNode("# Missed Pmts");
            System.Windows.Forms.TreeNode treeNode149 = new System.Windows.Forms.TreeNode("Payment Agreement", new System.Windows.Forms.TreeNode[] {
            treeNode137,
            treeNode138,
            treeNode139,
            treeNode140,
            treeNode141,
            treeNode142,
            treeNode143,
            treeNode144,
            treeNode145,
            treeNode146,
            treeNode147,
            treeNode148});
            System.Windows.Forms.TreeNode treeNode150 = new System.Windows.Forms.TreeNode("Billing Type");
            System.Windows.Forms.TreeNode treeNode151 = new System.Windows.Forms.TreeNode("Aging 0-30");
            System.Windows.Forms.TreeNode treeNode152 = new System.Windows.Forms.TreeNode("Aging 30-60");
            System.Windows.Forms.TreeNode treeNode153 = new System.Windows.Forms.TreeNode("Aging 60-90");
            System.Windows.Forms.TreeNode treeNode154 = new System.Windows.Forms.TreeNode("Aging 90->");
            System.Windows.Forms.TreeNode treeNode155 = new System.Windows.Forms.TreeNode("Balance");
            System.Windows.Forms.TreeNode treeNode156 = new System.Windows.Forms.TreeNode("Last Pay Date");
            System.Windows.Forms.TreeNode treeNode157 = new System.Windows.Forms.TreeNode("Last Pay Amount");
            System.Windows.Forms.TreeNode treeNode158 = new System.Windows.Forms.TreeNode("Guar Last Name");
            System.Windows.Forms.TreeNode treeNode159 = new System.Windows.Forms.TreeNode("Guar First Name");
            System.Windows.Forms.TreeNode treeNode160 = new System.Windows.Forms.TreeNode("Last Stmt Date");
            System.Windows.Forms.TreeNode treeNode161 = new System.Windows.Forms.TreeNode("Billing", new System.Windows.Forms.TreeNode[] {
            treeNode150,
            treeNode151,
            treeNode152,
            treeNode153,
            treeNode154,
            treeNode155,
            treeNode156,
            treeNode157,
            treeNode158,
            treeNode159,
            treeNode160});
            System.Windows.Forms.TreeNode treeNode162 = new System.Windows.Forms.TreeNode("Total");
            System.Windows.Forms.TreeNode treeNode163 = new System.Windows.Forms.TreeNode("Balance");
            System.Windows.Forms.TreeNode treeNode164 = new System.Windows.Forms.TreeNode("Payment Amount");
            System.Windows.Forms.TreeNode treeNode165 = new System.Windows.Forms.TreeNode("Payment Date");
            System.Windows.Forms.TreeNode treeNode166 = new System.Windows.Forms.TreeNode("FD Payment Plan", new System.Windows.Forms.TreeNode[] {
            treeNode162,
            treeNode163,
            treeNode164,
            treeNode165});
            System.Windows.Forms.TreeNode treeNode167 = new System.Windows.Forms.TreeNode("Name");
            System.Windows.Forms.TreeNode treeNode168 = new System.Windows.Forms.TreeNode("Street Address");
            System.Windows.Forms.TreeNode treeNode169 = new System.Windows.Forms.TreeNode("Street Address2");
            System.Windows.Forms.TreeNode treeNode170 = new System.Windows.Forms.TreeNode("City, ST Zip");
            System.Windows.Forms.TreeNode treeNode171 = new System.Windows.Forms.TreeNode("Phone");
            System.Windows.Forms.TreeNode treeNode172 = new System.Windows.Forms.TreeNode("Phone Ext");
            System.Windows.Forms.TreeNode treeNode173 = new System.Windows.Forms.TreeNode("Practice", new System.Windows.Forms.TreeNode[] {
            treeNode167,
            treeNode168,
            treeNode169,
            treeNode170,
            treeNode171,
            treeNode172});
            this.label1 = new System.Windows.Forms.Label();
            this.LabelNameTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.FontStyleComboBox = new System.Windows.Forms.ComboBox();
            this.FontSizeComboBox = new System.Windows.Forms.ComboBox();
            this.IncludeButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.LabelHeight = new System.Windows.Forms.NumericUpDown();
            this.LabelWidth = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.OKButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.BoldCheckButton = new System.Windows.Forms.CheckBox();
            this.ItalicsCheckButton = new System.Windows.Forms.CheckBox();
            this.UnderlineCheckButton = new System.Windows.Forms.CheckBox();
            this.LabelTextRichTextBox = new QuickLabelsDll.QlRichTextBox();
            this.ExpandCollapseButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.LabelHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelWidth)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Label Name:";
            // 
            // LabelNameTextBox
            // 
            this.LabelNameTextBox.Location = new System.Drawing.Point(12, 25);
            this.LabelNameTextBox.MaxLength = 40;
            this.LabelNameTextBox.Name = "LabelNameTextBox";
            this.LabelNameTextBox.Size = new System.Drawing.Size(282, 20);
            this.LabelNameTextBox.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Label &Text:";
            // 
            // FontStyleComboBox
            // 
            this.FontStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FontStyleComboBox.FormattingEnabled = true;
            this.FontStyleComboBox.Items.AddRange(new object[] {
            "Arial",
            "Courier New",
            "Tahoma",
            "Times New Roman",
            "Verdana"});
            this.FontStyleComboBox.Location = new System.Drawing.Point(12, 72);
            this.FontStyleComboBox.Name = "FontStyleComboBox";
            this.FontStyleComboBox.Size = new System.Drawing.Size(166, 21);
            this.FontStyleComboBox.TabIndex = 3;
            this.FontStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.FontStyleComboBox_SelectedIndexChanged);
            // 
            // FontSizeComboBox
            // 
            this.FontSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FontSizeComboBox.FormattingEnabled = true;
            this.FontSizeComboBox.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20"});
            this.FontSizeComboBox.Location = new System.Drawing.Point(184, 72);
            this.FontSizeComboBox.Name = "FontSizeComboBox";
            this.FontSizeComboBox.Size = new System.Drawing.Size(60, 21);
            this.FontSizeComboBox.TabIndex = 4;
            this.FontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.FontSizeComboBox_SelectedIndexChanged);
            // 
            // IncludeButton
            // 
            this.IncludeButton.Location = new System.Drawing.Point(478, 174);
            this.IncludeButton.Name = "IncludeButton";
            this.IncludeButton.Size = new System.Drawing.Size(35, 23);
            this.IncludeButton.TabIndex = 9;
            this.IncludeButton.Text = "<<";
            this.IncludeButton.UseVisualStyleBackColor = true;
            this.IncludeButton.Click += new System.EventHandler(this.IncludeButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 283);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Preview for Selected Patient:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(172, 283);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Label h&eight";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(299, 283);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Label &width";
            // 
            // LabelHeight
            // 
            this.LabelHeight.DecimalPlaces = 2;
            this.LabelHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LabelHeight.Location = new System.Drawing.Point(240, 281);
            this.LabelHeight.Maximum = new decimal(new int[] {
            250,
            0,
            0,
            131072});
            this.LabelHeight.Minimum = new decimal(new int[] {
            35,
            0,
            0,
            131072});
            this.LabelHeight.Name = "LabelHeight";
            this.LabelHeight.Size = new System.Drawing.Size(46, 20);
            this.LabelHeight.TabIndex = 12;
            this.LabelHeight.Value = new decimal(new int[] {
            113,
            0,
            0,
            131072});
            this.LabelHeight.ValueChanged += new System.EventHandler(this.LabelHeight_ValueChanged);
            // 
            // LabelWidth
            // 
            this.LabelWidth.DecimalPlaces = 2;
            this.LabelWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.LabelWidth.Location = new System.Drawing.Point(362, 281);
            this.LabelWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            131072});
            this.LabelWidth.Minimum = new decimal(new int[] {
            35,
            0,
            0,
            131072});
            this.LabelWidth.Name = "LabelWidth";
            this.LabelWidth.Size = new System.Drawing.Size(46, 20);
            this.LabelWidth.TabIndex = 14;
            this.LabelWidth.Value = new decimal(new int[] {
            34,
            0,
            0,
            65536});
            this.LabelWidth.ValueChanged += new System.EventHandler(this.LabelWidth_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.richTextBox2);
            this.panel1.Location = new System.Drawing.Point(12, 307);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(460, 208);
            this.panel1.TabIndex = 15;
            // 
            // richTextBox2
            // 
            this.richTextBox2.BackColor = System.Drawing.Color.White;
            this.richTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox2.Location = new System.Drawing.Point(12, 12);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            this.richTextBox2.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBox2.Size = new System.Drawing.Size(315, 115);
            this.richTextBox2.TabIndex = 0;
            this.richTextBox2.Text = "";
            this.richTextBox2.WordWrap = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ExpandCollapseButton);
            this.groupBox1.Controls.Add(this.treeView1);
            this.groupBox1.Location = new System.Drawing.Point(519, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 508);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Insert Merge Fields";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(6, 42);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "Node13";
            treeNode1.Text = "Patient Name (Title First M Last)";
            treeNode2.Name = "Node14";
            treeNode2.Text = "Patient Name (Title Preferred M Last)";
            treeNode3.Name = "Node15";
            treeNode3.Text = "Patient Name (Title Last, First M)";
            treeNode4.Name = "Node16";
            treeNode4.Text = "Patient Name (Title Last, Preferred/First M)";
            treeNode5.Name = "Node17";
            treeNode5.Text = "Patient Name (First M Last)";
            treeNode6.Name = "Node18";
            treeNode6.Text = "Patient Name (Preferred/First M Last)";
            treeNode7.Name = "Node19";
            treeNode7.Text = "Patient Name (Last, First M)";
            treeNode8.Name = "Node20";
            treeNode8.Text = "Patient Name (Last, Preferred/First M)";
            treeNode9.Name = "Node21";
            treeNode9.Text = "Last Name";
            treeNode10.Name = "Node22";
            treeNode10.Text = "First Name";
            treeNode11.Name = "Node23";
            treeNode11.Text = "MI";
            treeNode12.Name = "Node24";
            treeNode12.Text = "Street Address";
            treeNode13.Name = "Node25";
            treeNode13.Text = "Street Address 2";
            treeNode14.Name = "Node26";
            treeNode14.Text = "City";
            treeNode15.Name = "Node27";
            treeNode15.Text = "State";
            treeNode16.Name = "Node28";
            treeNode16.Text = "Zip Code";
            treeNode17.Name = "Node29";
            treeNode17.Text = "Home Phone";
            treeNode18.Name = "Node30";
            treeNode18.Text = "Work Phone";
            treeNode19.Name = "Node31";
            treeNode19.Text = "W.Phone Ext";
            treeNode20.Name = "Node33";
            treeNode20.Text = "SS #";
            treeNode21.Name = "Node34";
            treeNode21.Text = "Chart #";
            treeNode22.Name = "Node35";
            treeNode22.Text = "Gender";
            treeNode23.Name = "Node36";
            treeNode23.Text = "Status";
            treeNode24.Name = "Node37";
            treeNode24.Text = "Medical Alerts";
            treeNode25.Name = "Node38";
            treeNode25.Text = "Family Position";
            treeNode26.Name = "Node39";
            treeNode26.Text = "Birthdate";
            treeNode27.Name = "Node40";
            treeNode27.Text = "Preferred Name";
            treeNode28.Name = "Node41";
            treeNode28.Text = "First Visit Date";
            treeNode29.Name = "Node42";
            treeNode29.Text = "Last Visit Date";
            treeNode30.Name = "Node43";
            treeNode30.Text = "Last Referral Date";
            treeNode31.Name = "Node44";
            treeNode31.Text = "Salutation";
            treeNode32.Name = "Node45";
            treeNode32.Text = "Title";
            treeNode33.Name = "Node46";
            treeNode33.Text = "Other ID";
            treeNode34.Name = "Node47";
            treeNode34.Text = "E-mail Address";
            treeNode35.Name = "Node48";
            treeNode35.Text = "Driver’s License";
            treeNode36.Name = "Node49";
            treeNode36.Text = "Fax #";
            treeNode37.Name = "Node50";
            treeNode37.Text = "Mobile #";
            treeNode38.Name = "Node51";
            treeNode38.Text = "Other Phone #";
            treeNode39.Name = "Node0";
            treeNode39.Text = "Fee Schedule Name";
            treeNode40.Name = "Node0";
            treeNode40.Text = "Patient";
            treeNode41.Name = "Node0";
            treeNode41.Text = "Date";
            treeNode42.Name = "Node1";
            treeNode42.Text = "Time";
            treeNode43.Name = "Node2";
            treeNode43.Text = "Reason";
            treeNode44.Name = "Node3";
            treeNode44.Text = "Provider";
            treeNode45.Name = "Node4";
            treeNode45.Text = "Last Missed Appt Date";
            treeNode46.Name = "Node5";
            treeNode46.Text = "New Patient Name";
            treeNode47.Name = "Node6";
            treeNode47.Text = "New Patient Phone";
            treeNode48.Name = "Node7";
            treeNode48.Text = "New Patient Appt Street Address";
            treeNode49.Name = "Node8";
            treeNode49.Text = "New Patient Appt 2nd Street Line ";
            treeNode50.Name = "Node9";
            treeNode50.Text = "New Pat. City, ST, Zip";
            treeNode51.Name = "Node1";
            treeNode51.Text = "Appointment";
            treeNode52.Name = "Node0";
            treeNode52.Text = "Due Date";
            treeNode53.Name = "Node1";
            treeNode53.Text = "Type Name";
            treeNode54.Name = "Node2";
            treeNode54.Text = "Type Description";
            treeNode55.Name = "Node3";
            treeNode55.Text = "Note";
            treeNode56.Name = "Node4";
            treeNode56.Text = "Status Type";
            treeNode57.Name = "Node5";
            treeNode57.Text = "Status Description";
            treeNode58.Name = "Node6";
            treeNode58.Text = "Prior Work Date";
            treeNode59.Name = "Node7";
            treeNode59.Text = "Appt Date";
            treeNode60.Name = "Node8";
            treeNode60.Text = "Appt Time";
            treeNode61.Name = "Node9";
            treeNode61.Text = "Appt Reason";
            treeNode62.Name = "Node10";
            treeNode62.Text = "Appt Provider";
            treeNode63.Name = "Node2";
            treeNode63.Text = "Continuing Care";
            treeNode64.Name = "Node11";
            treeNode64.Text = "Last/Ref Name";
            treeNode65.Name = "Node12";
            treeNode65.Text = "First Name";
            treeNode66.Name = "Node13";
            treeNode66.Text = "MI";
            treeNode67.Name = "Node14";
            treeNode67.Text = "Title";
            treeNode68.Name = "Node15";
            treeNode68.Text = "Salutation";
            treeNode69.Name = "Node16";
            treeNode69.Text = "Street Address";
            treeNode70.Name = "Node17";
            treeNode70.Text = "2nd Street Line";
            treeNode71.Name = "Node18";
            treeNode71.Text = "City, ST Zip";
            treeNode72.Name = "Node19";
            treeNode72.Text = "Phone";
            treeNode73.Name = "Node20";
            treeNode73.Text = "E-mail Address";
            treeNode74.Name = "Node3";
            treeNode74.Text = "Referred By";
            treeNode75.Name = "Node21";
            treeNode75.Text = "Last/Ref Name";
            treeNode76.Name = "Node22";
            treeNode76.Text = "First Name";
            treeNode77.Name = "Node23";
            treeNode77.Text = "MI";
            treeNode78.Name = "Node24";
            treeNode78.Text = "Title";
            treeNode79.Name = "Node25";
            treeNode79.Text = "Salutation";
            treeNode80.Name = "Node26";
            treeNode80.Text = "Street Address";
            treeNode81.Name = "Node27";
            treeNode81.Text = "2nd Line Street";
            treeNode82.Name = "Node28";
            treeNode82.Text = "City, ST Zip";
            treeNode83.Name = "Node29";
            treeNode83.Text = "Phone";
            treeNode84.Name = "Node30";
            treeNode84.Text = "Date";
            treeNode85.Name = "Node31";
            treeNode85.Text = "E-mail Address";
            treeNode86.Name = "Node4";
            treeNode86.Text = "Referred To";
            treeNode87.Name = "Node32";
            treeNode87.Text = "Name";
            treeNode88.Name = "Node33";
            treeNode88.Text = "Street Address";
            treeNode89.Name = "Node34";
            treeNode89.Text = "2nd Street Line";
            treeNode90.Name = "Node35";
            treeNode90.Text = "City, ST Zip";
            treeNode91.Name = "Node36";
            treeNode91.Text = "Phone";
            treeNode92.Name = "Node5";
            treeNode92.Text = "Employer";
            treeNode93.Name = "Node37";
            treeNode93.Text = "Prov1 Name";
            treeNode94.Name = "Node38";
            treeNode94.Text = "Prov1 Title";
            treeNode95.Name = "Node39";
            treeNode95.Text = "Prov1 ID";
            treeNode96.Name = "Node40";
            treeNode96.Text = "Prov2 Name";
            treeNode97.Name = "Node41";
            treeNode97.Text = "Prov2 Title";
            treeNode98.Name = "Node6";
            treeNode98.Text = "Provider";
            treeNode99.Name = "Node42";
            treeNode99.Text = "Pr Ins Name";
            treeNode100.Name = "Node43";
            treeNode100.Text = "Pr Group Name";
            treeNode101.Name = "Node44";
            treeNode101.Text = "Pr Group Number";
            treeNode102.Name = "Node45";
            treeNode102.Text = "Pr Rem Benefits";
            treeNode103.Name = "Node46";
            treeNode103.Text = "Pr Street Address";
            treeNode104.Name = "Node47";
            treeNode104.Text = "Pr Street Address2";
            treeNode105.Name = "Node48";
            treeNode105.Text = "Pr City, ST Zip";
            treeNode106.Name = "Node49";
            treeNode106.Text = "Pr Phone";
            treeNode107.Name = "Node50";
            treeNode107.Text = "Pr Phone Ext";
            treeNode108.Name = "Node51";
            treeNode108.Text = "Pr Contact";
            treeNode109.Name = "Node52";
            treeNode109.Text = "Sc Ins Name";
            treeNode110.Name = "Node53";
            treeNode110.Text = "Sc Group Name";
            treeNode111.Name = "Node54";
            treeNode111.Text = "Sc Group Number";
            treeNode112.Name = "Node55";
            treeNode112.Text = "Sc Rem Benefits";
            treeNode113.Name = "Node56";
            treeNode113.Text = "Sc Street Address";
            treeNode114.Name = "Node57";
            treeNode114.Text = "Sc Street Address2";
            treeNode115.Name = "Node58";
            treeNode115.Text = "Sc City, ST Zip";
            treeNode116.Name = "Node59";
            treeNode116.Text = "Sc Phone";
            treeNode117.Name = "Node60";
            treeNode117.Text = "Sc Phone Ext";
            treeNode118.Name = "Node61";
            treeNode118.Text = "Sc Contact";
            treeNode119.Name = "Node7";
            treeNode119.Text = "Dental Insurance";
            treeNode120.Name = "Node62";
            treeNode120.Text = "Pr Ins Name";
            treeNode121.Name = "Node63";
            treeNode121.Text = "Pr Group Name";
            treeNode122.Name = "Node64";
            treeNode122.Text = "Pr Street Address";
            treeNode123.Name = "Node65";
            treeNode123.Text = "Pr Street Address2";
            treeNode124.Name = "Node66";
            treeNode124.Text = "Pr City, ST Zip";
            treeNode125.Name = "Node67";
            treeNode125.Text = "Pr Phone";
            treeNode126.Name = "Node68";
            treeNode126.Text = "Pr Phone Ex";
            treeNode127.Name = "Node69";
            treeNode127.Text = "Pr Contact";
            treeNode128.Name = "Node70";
            treeNode128.Text = "Sc Ins Name";
            treeNode129.Name = "Node71";
            treeNode129.Text = "Sc Group Name";
            treeNode130.Name = "Node72";
            treeNode130.Text = "Sc Street Address";
            treeNode131.Name = "Node73";
            treeNode131.Text = "Sc Street Address2";
            treeNode132.Name = "Node74";
            treeNode132.Text = "Sc City, ST Zip";
            treeNode133.Name = "Node75";
            treeNode133.Text = "Sc Phone";
            treeNode134.Name = "Node76";
            treeNode134.Text = "Sc Phone Ext";
            treeNode135.Name = "Node77";
            treeNode135.Text = "Sc Contact";
            treeNode136.Name = "Node8";
            treeNode136.Text = "Medical Insurance";
            treeNode137.Name = "Node78";
            treeNode137.Text = "Payment Agreement Date";
            treeNode138.Name = "Node79";
            treeNode138.Text = "Finance Chare %";
            treeNode139.Name = "Node80";
            treeNode139.Text = "Late Charge %";
            treeNode140.Name = "Node81";
            treeNode140.Text = "Interval";
            treeNode141.Name = "Node82";
            treeNode141.Text = "Balance for PA";
            treeNode142.Name = "Node83";
            treeNode142.Text = "Payment Amount";
            treeNode143.Name = "Node84";
            treeNode143.Text = "Bal Remaining";
            treeNode144.Name = "Node85";
            treeNode144.Text = "Next Pmt Due";
            treeNode145.Name = "Node86";
            treeNode145.Text = "Amt. Past Due";
            treeNode146.Name = "Node87";
            treeNode146.Text = "Rem # Pmts";
            treeNode147.Name = "Node88";
            treeNode147.Text = "Amount Due";
            treeNode148.Name = "Node89";
            treeNode148.Text = "# Missed Pmts";
            treeNode149.Name = "Node9";
            treeNode149.Text = "Payment Agreement";
            treeNode150.Name = "Node90";
            treeNode150.Text = "Billing Type";
            treeNode151.Name = "Node91";
            treeNode151.Text = "Aging 0-30";
            treeNode152.Name = "Node92";
            treeNode152.Text = "Aging 30-60";
            treeNode153.Name = "Node93";
            treeNode153.Text = "Aging 60-90";
            treeNode154.Name = "Node94";
            treeNode154.Text = "Aging 90->";
            treeNode155.Name = "Node95";
            treeNode155.Text = "Balance";
            treeNode156.Name = "Node96";
            treeNode156.Text = "Last Pay Date";
            treeNode157.Name = "Node97";
            treeNode157.Text = "Last Pay Amount";
            treeNode158.Name = "Node98";
            treeNode158.Text = "Guar Last Name";
            treeNode159.Name = "Node99";
            treeNode159.Text = "Guar First Name";
            treeNode160.Name = "Node100";
            treeNode160.Text = "Last Stmt Date";
            treeNode161.Name = "Node10";
            treeNode161.Text = "Billing";
            treeNode162.Name = "Node101";
            treeNode162.Text = "Total";
            treeNode163.Name = "Node102";
            treeNode163.Text = "Balance";
            treeNode164.Name = "Node103";
            treeNode164.Text = "Payment Amount";
            treeNode165.Name = "Node104";
            treeNode165.Text = "Payment Date";
            treeNode166.Name = "Node11";
            treeNode166.Text = "FD Payment Plan";
            treeNode167.Name = "Node105";
            treeNode167.Text = "Name";
            treeNode168.Name = "Node106";
            treeNode168.Text = "Street Address";
            treeNode169.Name = "Node107";
            treeNode169.Text = "Street Address2";
            treeNode170.Name = "Node108";
            treeNode170.Text = "City, ST Zip";
            treeNode171.Name = "Node109";
            treeNode171.Text = "Phone";
            treeNode172.Name = "Node110";
            treeNode172.Text = "Phone Ext";
            treeNode173.Name = "Node12";
            treeNode173.Text = "Practice";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode40,
            treeNode51,
            treeNode63,
            treeNode74,
            treeNode86,
            treeNode92,
            treeNode98,
            treeNode119,
            treeNode136,
            treeNode149,
            treeNode161,
            treeNode166,
            treeNode173});
            this.treeView1.Size = new System.Drawing.Size(251, 460);
            this.treeView1.TabIndex = 0;
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(628, 528);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 17;
            this.OKButton.Text = "&OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Location = new System.Drawing.Point(709, 528);
            this._cancelButton.Name = "CancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 18;
            this._cancelButton.Text = "&Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // BoldCheckButton
            // 
            this.BoldCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.BoldCheckButton.AutoSize = true;
            this.BoldCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BoldCheckButton.Font = new System.Drawing.Font("Times New Roman", 10F, System.Drawing.FontStyle.Bold);
            this.BoldCheckButton.Location = new System.Drawing.Point(250, 68);
            this.BoldCheckButton.Name = "BoldCheckButton";
            this.BoldCheckButton.Size = new System.Drawing.Size(27, 27);
            this.BoldCheckButton.TabIndex = 5;
            this.BoldCheckButton.Text = "B";
            this.BoldCheckButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BoldCheckButton.UseVisualStyleBackColor = true;
            this.BoldCheckButton.CheckedChanged += new System.EventHandler(this.BoldCheckButton_CheckedChanged);
            // 
            // ItalicsCheckButton
            // 
            this.ItalicsCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.ItalicsCheckButton.AutoSize = true;
            this.ItalicsCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ItalicsCheckButton.Font = new System.Drawing.Font("Times New Roman", 10.5F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))));
            this.ItalicsCheckButton.Location = new System.Drawing.Point(283, 68);
            this.ItalicsCheckButton.Name = "ItalicsCheckButton";
            this.ItalicsCheckButton.Size = new System.Drawing.Size(22, 27);
            this.ItalicsCheckButton.TabIndex = 6;
            this.ItalicsCheckButton.Text = "I";
            this.ItalicsCheckButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ItalicsCheckButton.UseVisualStyleBackColor = true;
            this.ItalicsCheckButton.CheckedChanged += new System.EventHandler(this.ItalicsCheckButton_CheckedChanged);
            // 
            // UnderlineCheckButton
            // 
            this.UnderlineCheckButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.UnderlineCheckButton.AutoSize = true;
            this.UnderlineCheckButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.UnderlineCheckButton.Font = new System.Drawing.Font("Times New Roman", 10F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.UnderlineCheckButton.Location = new System.Drawing.Point(311, 68);
            this.UnderlineCheckButton.Name = "UnderlineCheckButton";
            this.UnderlineCheckButton.Size = new System.Drawing.Size(27, 27);
            this.UnderlineCheckButton.TabIndex = 7;
            this.UnderlineCheckButton.Text = "U";
            this.UnderlineCheckButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.UnderlineCheckButton.UseVisualStyleBackColor = true;
            this.UnderlineCheckButton.CheckedChanged += new System.EventHandler(this.UnderlineCheckButton_CheckedChanged);
            // 
            // LabelTextRichTextBox
            // 
            this.LabelTextRichTextBox.AutoWordSelection = true;
            this.LabelTextRichTextBox.HideSelection = false;
            this.LabelTextRichTextBox.Location = new System.Drawing.Point(12, 99);
            this.LabelTextRichTextBox.MaxLength = 1000;
            this.LabelTextRichTextBox.Name = "LabelTextRichTextBox";
            this.LabelTextRichTextBox.Size = new System.Drawing.Size(460, 160);
            this.LabelTextRichTextBox.TabIndex = 8;
            this.LabelTextRichTextBox.Text = "";
            this.LabelTextRichTextBox.SelectionChanged += new System.EventHandler(this.LabelTextRichTextBox_SelectionChanged);
            this.LabelTextRichTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LabelTextRichTextBox_KeyPress);
            this.LabelTextRichTextBox.TextChanged += new System.EventHandler(this.LabelTextRichTextBox_TextChanged);
            // 
            // ExpandCollapseButton
            // 
            this.ExpandCollapseButton.Location = new System.Drawing.Point(182, 13);
            this.ExpandCollapseButton.Name = "ExpandCollapseButton";
            this.ExpandCollapseButton.Size = new System.Drawing.Size(75, 23);
            this.ExpandCollapseButton.TabIndex = 1;
            this.ExpandCollapseButton.Text = "Expand &All";
            this.ExpandCollapseButton.UseVisualStyleBackColor = true;
            this.ExpandCollapseButton.Click += new System.EventHandler(this.ExpandCollapseButton_Click);
            // 
            // NewEditQuickLabelForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(795, 565);
            this.ControlBox = false;
            this.Controls.Add(this.UnderlineCheckButton);
            this.Controls.Add(this.ItalicsCheckButton);
            this.Controls.Add(this.BoldCheckButton);
            this.Controls.Add(this.LabelTextRichTextBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LabelWidth);
            this.Controls.Add(this.LabelHeight);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.IncludeButton);
            this.Controls.Add(this.FontSizeComboBox);
            this.Controls.Add(this.FontStyleComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.LabelNameTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewEditQuickLabelForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Quick Label";
            this.Load += new System.EventHandler(this.NewEditQuickLabelForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.LabelHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LabelWidth)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label label1;
        private TextBox LabelNameTextBox;
        private Label label2;
        private ComboBox FontStyleComboBox;
        private ComboBox FontSizeComboBox;
        private Button IncludeButton;
        private Label label3;
        private Label label4;
        private Label label5;
        private NumericUpDown LabelHeight;
        private NumericUpDown LabelWidth;
        private Panel panel1;
        private GroupBox groupBox1;
        private TreeView treeView1;
        private Button OKButton;
        private Button _cancelButton;

        private QlRichTextBox LabelTextRichTextBox;
        private CheckBox BoldCheckButton;
        private CheckBox ItalicsCheckButton;
        private CheckBox UnderlineCheckButton;

        private System.ComponentModel.IContainer components = null;

        private RichTextBox richTextBox2;
        private Button ExpandCollapseButton;


    }
}
