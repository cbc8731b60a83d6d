namespace HealthHistory
{
	partial class HealthHistSetup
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HealthHistSetup));
            Rallato.Controls.Welvavel.CellEditKeyEngine CondcellEditKeyEngine = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            Rallato.Controls.Welvavel.CellEditKeyEngine AllercellEditKeyEngine = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            Rallato.Controls.Welvavel.CellEditKeyEngine medsCellEditKeyEngine = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            Rallato.Controls.Welvavel.CellEditKeyEngine medsWelvavelCellEditKeyEngine = new Rallato.Controls.Welvavel.CellEditKeyEngine();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.CondMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.changeCriticalStatusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetConditionsCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearConditionsCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.changePopupStatusToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetConditionsPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearConditionsPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.changeShowInQuestionnaireToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetConditionsShowInQuestionnaireStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearConditionsShowInQuestionnaireStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.GeneralSettingsPage = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.QuestionaireListB = new System.Windows.Forms.ListBox();
            this.QuestionaireAllChkB = new System.Windows.Forms.CheckBox();
            this.allCheckBoxImageList = new System.Windows.Forms.ImageList(this.components);
            this.Label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ModuleListB = new System.Windows.Forms.ListBox();
            this.AlertAllChkB = new System.Windows.Forms.CheckBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.ConditionsPage = new System.Windows.Forms.TabPage();
            this.CondRemoveBtn = new System.Windows.Forms.Button();
            this.ToMedicationsBtn = new System.Windows.Forms.Button();
            this.ToAllergiesBtn = new System.Windows.Forms.Button();
            this.CondInactivateBtn = new System.Windows.Forms.Button();
            this.CondEditBtn = new System.Windows.Forms.Button();
            this.CondAddBtn = new System.Windows.Forms.Button();
            this.ShowInactiveChkB = new System.Windows.Forms.CheckBox();
            this.ConditionsWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.CondDescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CondStatusCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CondPopupDefaultCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CondCriticalDefaultCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.CondQuestCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllergiesPage = new System.Windows.Forms.TabPage();
            this.AllerRemoveBtn = new System.Windows.Forms.Button();
            this.ToMedications2Btn = new System.Windows.Forms.Button();
            this.ToConditionsBtn = new System.Windows.Forms.Button();
            this.AllergiesWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.AllerDescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllerStatusCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllerPopupDefaultCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllerCriticalDefaultCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllerShowQuestCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.AllerMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ChangePopupStatusMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetAllergiesCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearAllergiesCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.changePopupStatusToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetAllergiesPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearAllergiesPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.changeShowInQuestionnaireToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetAllergiesShowInQuestionnaireStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearAllergiesShowInQuestionnaireStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.AllerInactivateBtn = new System.Windows.Forms.Button();
            this.AllerEditBtn = new System.Windows.Forms.Button();
            this.AllerAddBtn = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.MedicationPage = new System.Windows.Forms.TabPage();
            this.MedsRemoveBtn = new System.Windows.Forms.Button();
            this.ToAllergies2Btn = new System.Windows.Forms.Button();
            this.ToConditions2Btn = new System.Windows.Forms.Button();
            this.MedicationsWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.MedsDescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MedsStatusCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MedsPopupCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MedsCriticalCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.MedsMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.criticalToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMedicationsCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearMedicationsCriticalStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.popupToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.SetMedicationsPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearMedicationsPopupStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.MedsInactivateBtn = new System.Windows.Forms.Button();
            this.MedsEditBtn = new System.Windows.Forms.Button();
            this.MedsAddBtn = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.ShowInactiveBtn = new System.Windows.Forms.CheckBox();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.MedRemoveBtn = new System.Windows.Forms.Button();
            this.ToCond2Btn = new System.Windows.Forms.Button();
            this.ToAller2Btn = new System.Windows.Forms.Button();
            this.MedWelvavelCtrl = new Rallato.Controls.Welvavel.WelvavelControl();
            this.MedInactivateBtn = new System.Windows.Forms.Button();
            this.MedEditBtn = new System.Windows.Forms.Button();
            this.MedAddBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.CondMenuStrip.SuspendLayout();
            this.GeneralSettingsPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ConditionsPage.SuspendLayout();
            this.ConditionsWelvavelCtrl.BeginInit();
            this.AllergiesPage.SuspendLayout();
            this.AllergiesWelvavelCtrl.BeginInit();
            this.AllerMenuStrip.SuspendLayout();
            this.MedicationPage.SuspendLayout();
            this.MedicationsWelvavelCtrl.BeginInit();
            this.MedsMenuStrip.SuspendLayout();
            this.MedWelvavelCtrl.BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ContextMenuStrip = this.CondMenuStrip;
            this.tabControl1.Controls.Add(this.GeneralSettingsPage);
            this.tabControl1.Controls.Add(this.ConditionsPage);
            this.tabControl1.Controls.Add(this.AllergiesPage);
            this.tabControl1.Controls.Add(this.MedicationPage);
            this.tabControl1.Location = new System.Drawing.Point(6, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(666, 489);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // CondMenuStrip
            // 
            this.CondMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeCriticalStatusToolStripMenuItem1,
            this.changePopupStatusToolStripMenuItem1,
            this.changeShowInQuestionnaireToolStripMenuItem1});
            this.CondMenuStrip.Name = "CondMenuStrip";
            this.CondMenuStrip.Size = new System.Drawing.Size(273, 70);
            // 
            // changeCriticalStatusToolStripMenuItem1
            // 
            this.changeCriticalStatusToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetConditionsCriticalStatus,
            this.ClearConditionsCriticalStatus});
            this.changeCriticalStatusToolStripMenuItem1.Name = "changeCriticalStatusToolStripMenuItem1";
            this.changeCriticalStatusToolStripMenuItem1.Size = new System.Drawing.Size(272, 22);
            this.changeCriticalStatusToolStripMenuItem1.Text = "Change Critical Status";
            // 
            // SetConditionsCriticalStatus
            // 
            this.SetConditionsCriticalStatus.Name = "SetConditionsCriticalStatus";
            this.SetConditionsCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.SetConditionsCriticalStatus.Text = "Add Critical Status to all selected items";
            this.SetConditionsCriticalStatus.Click += new System.EventHandler(this.SetConditionsCriticalStatus_Click);
            // 
            // ClearConditionsCriticalStatus
            // 
            this.ClearConditionsCriticalStatus.Name = "ClearConditionsCriticalStatus";
            this.ClearConditionsCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.ClearConditionsCriticalStatus.Text = "Clear Critical Status from all selected items";
            this.ClearConditionsCriticalStatus.Click += new System.EventHandler(this.ClearConditionsCriticalStatus_Click);
            // 
            // changePopupStatusToolStripMenuItem1
            // 
            this.changePopupStatusToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetConditionsPopupStatus,
            this.ClearConditionsPopupStatus});
            this.changePopupStatusToolStripMenuItem1.Name = "changePopupStatusToolStripMenuItem1";
            this.changePopupStatusToolStripMenuItem1.Size = new System.Drawing.Size(272, 22);
            this.changePopupStatusToolStripMenuItem1.Text = "Change Popup Status";
            // 
            // SetConditionsPopupStatus
            // 
            this.SetConditionsPopupStatus.Name = "SetConditionsPopupStatus";
            this.SetConditionsPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.SetConditionsPopupStatus.Text = "Add Popup Status to all selected items";
            this.SetConditionsPopupStatus.Click += new System.EventHandler(this.SetConditionsPopupStatus_Click);
            // 
            // ClearConditionsPopupStatus
            // 
            this.ClearConditionsPopupStatus.Name = "ClearConditionsPopupStatus";
            this.ClearConditionsPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.ClearConditionsPopupStatus.Text = "Clear Popup Status from all selected items";
            this.ClearConditionsPopupStatus.Click += new System.EventHandler(this.ClearConditionsPopupStatus_Click);
            // 
            // changeShowInQuestionnaireToolStripMenuItem1
            // 
            this.changeShowInQuestionnaireToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetConditionsShowInQuestionnaireStatus,
            this.ClearConditionsShowInQuestionnaireStatus});
            this.changeShowInQuestionnaireToolStripMenuItem1.Name = "changeShowInQuestionnaireToolStripMenuItem1";
            this.changeShowInQuestionnaireToolStripMenuItem1.Size = new System.Drawing.Size(272, 22);
            this.changeShowInQuestionnaireToolStripMenuItem1.Text = "Change Show on Questionnaire Status";
            // 
            // SetConditionsShowInQuestionnaireStatus
            // 
            this.SetConditionsShowInQuestionnaireStatus.Name = "SetConditionsShowInQuestionnaireStatus";
            this.SetConditionsShowInQuestionnaireStatus.Size = new System.Drawing.Size(427, 22);
            this.SetConditionsShowInQuestionnaireStatus.Text = "Add all selected items to the applicable Questionnaire forms";
            this.SetConditionsShowInQuestionnaireStatus.Click += new System.EventHandler(this.SetConditionsShowInQuestionnaireStatus_Click);
            // 
            // ClearConditionsShowInQuestionnaireStatus
            // 
            this.ClearConditionsShowInQuestionnaireStatus.Name = "ClearConditionsShowInQuestionnaireStatus";
            this.ClearConditionsShowInQuestionnaireStatus.Size = new System.Drawing.Size(427, 22);
            this.ClearConditionsShowInQuestionnaireStatus.Text = "Remove all selected items from the applicable Questionnaire forms";
            this.ClearConditionsShowInQuestionnaireStatus.Click += new System.EventHandler(this.ClearConditionsShowInQuestionnaireStatus_Click);
            // 
            // GeneralSettingsPage
            // 
            this.GeneralSettingsPage.Controls.Add(this.groupBox2);
            this.GeneralSettingsPage.Controls.Add(this.groupBox1);
            this.GeneralSettingsPage.Location = new System.Drawing.Point(4, 22);
            this.GeneralSettingsPage.Name = "GeneralSettingsPage";
            this.GeneralSettingsPage.Padding = new System.Windows.Forms.Padding(3);
            this.GeneralSettingsPage.Size = new System.Drawing.Size(658, 463);
            this.GeneralSettingsPage.TabIndex = 0;
            this.GeneralSettingsPage.Text = "General Settings";
            this.GeneralSettingsPage.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.QuestionaireListB);
            this.groupBox2.Controls.Add(this.QuestionaireAllChkB);
            this.groupBox2.Controls.Add(this.Label2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox2.Location = new System.Drawing.Point(333, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(322, 457);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Health History Questionnaire Options";
            // 
            // QuestionaireListB
            // 
            this.QuestionaireListB.DisplayMember = "FormName";
            this.QuestionaireListB.FormattingEnabled = true;
            this.QuestionaireListB.Location = new System.Drawing.Point(20, 85);
            this.QuestionaireListB.Name = "QuestionaireListB";
            this.QuestionaireListB.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.QuestionaireListB.Size = new System.Drawing.Size(279, 368);
            this.QuestionaireListB.Sorted = true;
            this.QuestionaireListB.TabIndex = 3;
            this.QuestionaireListB.SelectedValueChanged += new System.EventHandler(this.QuestionaireListB_SelectedValueChanged);
            // 
            // QuestionaireAllChkB
            // 
            this.QuestionaireAllChkB.Appearance = System.Windows.Forms.Appearance.Button;
            this.QuestionaireAllChkB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.QuestionaireAllChkB.Checked = true;
            this.QuestionaireAllChkB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.QuestionaireAllChkB.FlatAppearance.BorderSize = 0;
            this.QuestionaireAllChkB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.QuestionaireAllChkB.ForeColor = System.Drawing.Color.Transparent;
            this.QuestionaireAllChkB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.QuestionaireAllChkB.ImageIndex = 1;
            this.QuestionaireAllChkB.ImageList = this.allCheckBoxImageList;
            this.QuestionaireAllChkB.Location = new System.Drawing.Point(23, 55);
            this.QuestionaireAllChkB.Name = "QuestionaireAllChkB";
            this.QuestionaireAllChkB.Size = new System.Drawing.Size(30, 30);
            this.QuestionaireAllChkB.TabIndex = 2;
            this.QuestionaireAllChkB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.QuestionaireAllChkB, "Select All");
            this.QuestionaireAllChkB.UseVisualStyleBackColor = true;
            this.QuestionaireAllChkB.CheckedChanged += new System.EventHandler(this.QuestionaireAllChkB_CheckedChanged);
            // 
            // allCheckBoxImageList
            // 
            this.allCheckBoxImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("allCheckBoxImageList.ImageStream")));
            this.allCheckBoxImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.allCheckBoxImageList.Images.SetKeyName(0, "RALLATO none selected_22.png");
            this.allCheckBoxImageList.Images.SetKeyName(1, "RALLATO all selected_22.png");
            this.allCheckBoxImageList.Images.SetKeyName(2, "RALLATO all selected_dis_22.png");
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Location = new System.Drawing.Point(20, 23);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(260, 38);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Choose one or more questionnaires to show up in the Health History module when fil" +
                "led out by the patient:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ModuleListB);
            this.groupBox1.Controls.Add(this.AlertAllChkB);
            this.groupBox1.Controls.Add(this.Label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(322, 457);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Health History Alert Options";
            // 
            // ModuleListB
            // 
            this.ModuleListB.FormattingEnabled = true;
            this.ModuleListB.Items.AddRange(new object[] {
            "Continuing Care",
            "Create New Appointment",
            "Document Center",
            "Edit Exist Appointment",
            "Family File",
            "Image",
            "Lab Case Manager",
            "Ledger",
            "Move Appointment",
            "Office Journal",
            "Patient Chart",
            "Perio",
            "Prescriptions",
            "Questionaires",
            "Send Message",
            "Treatment Planner"});
            this.ModuleListB.Location = new System.Drawing.Point(20, 85);
            this.ModuleListB.Name = "ModuleListB";
            this.ModuleListB.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ModuleListB.Size = new System.Drawing.Size(279, 368);
            this.ModuleListB.Sorted = true;
            this.ModuleListB.TabIndex = 2;
            this.ModuleListB.SelectedValueChanged += new System.EventHandler(this.ModuleListB_SelectedValueChanged);
            // 
            // AlertAllChkB
            // 
            this.AlertAllChkB.Appearance = System.Windows.Forms.Appearance.Button;
            this.AlertAllChkB.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.AlertAllChkB.Checked = true;
            this.AlertAllChkB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AlertAllChkB.FlatAppearance.BorderSize = 0;
            this.AlertAllChkB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.AlertAllChkB.ForeColor = System.Drawing.Color.Transparent;
            this.AlertAllChkB.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AlertAllChkB.ImageIndex = 1;
            this.AlertAllChkB.ImageList = this.allCheckBoxImageList;
            this.AlertAllChkB.Location = new System.Drawing.Point(23, 55);
            this.AlertAllChkB.Name = "AlertAllChkB";
            this.AlertAllChkB.Size = new System.Drawing.Size(30, 30);
            this.AlertAllChkB.TabIndex = 1;
            this.AlertAllChkB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.AlertAllChkB, "Select All");
            this.AlertAllChkB.UseVisualStyleBackColor = true;
            this.AlertAllChkB.CheckedChanged += new System.EventHandler(this.AlertAllChkB_CheckedChanged);
            // 
            // Label1
            // 
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(20, 23);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(248, 38);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "The health history pop-up alerts should be displayed in the following areas:";
            // 
            // ConditionsPage
            // 
            this.ConditionsPage.Controls.Add(this.CondRemoveBtn);
            this.ConditionsPage.Controls.Add(this.ToMedicationsBtn);
            this.ConditionsPage.Controls.Add(this.ToAllergiesBtn);
            this.ConditionsPage.Controls.Add(this.CondInactivateBtn);
            this.ConditionsPage.Controls.Add(this.CondEditBtn);
            this.ConditionsPage.Controls.Add(this.CondAddBtn);
            this.ConditionsPage.Controls.Add(this.ShowInactiveChkB);
            this.ConditionsPage.Controls.Add(this.ConditionsWelvavelCtrl);
            this.ConditionsPage.Location = new System.Drawing.Point(4, 22);
            this.ConditionsPage.Name = "ConditionsPage";
            this.ConditionsPage.Padding = new System.Windows.Forms.Padding(3);
            this.ConditionsPage.Size = new System.Drawing.Size(658, 463);
            this.ConditionsPage.TabIndex = 1;
            this.ConditionsPage.Text = "Medical Conditions";
            this.ConditionsPage.UseVisualStyleBackColor = true;
            // 
            // CondRemoveBtn
            // 
            this.CondRemoveBtn.Enabled = false;
            this.CondRemoveBtn.Location = new System.Drawing.Point(577, 105);
            this.CondRemoveBtn.Name = "CondRemoveBtn";
            this.CondRemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.CondRemoveBtn.TabIndex = 17;
            this.CondRemoveBtn.Text = "&Delete";
            this.CondRemoveBtn.UseVisualStyleBackColor = true;
            this.CondRemoveBtn.Click += new System.EventHandler(this.CondRemoveBtn_Click);
            // 
            // ToMedicationsBtn
            // 
            this.ToMedicationsBtn.Location = new System.Drawing.Point(577, 189);
            this.ToMedicationsBtn.Name = "ToMedicationsBtn";
            this.ToMedicationsBtn.Size = new System.Drawing.Size(75, 37);
            this.ToMedicationsBtn.TabIndex = 16;
            this.ToMedicationsBtn.Text = "Move To &Medications";
            this.ToMedicationsBtn.UseVisualStyleBackColor = true;
            this.ToMedicationsBtn.Click += new System.EventHandler(this.ToMedicationsBtn_Click);
            // 
            // ToAllergiesBtn
            // 
            this.ToAllergiesBtn.Location = new System.Drawing.Point(577, 146);
            this.ToAllergiesBtn.Name = "ToAllergiesBtn";
            this.ToAllergiesBtn.Size = new System.Drawing.Size(75, 37);
            this.ToAllergiesBtn.TabIndex = 15;
            this.ToAllergiesBtn.Text = "Move To A&llergies";
            this.ToAllergiesBtn.UseVisualStyleBackColor = true;
            this.ToAllergiesBtn.Click += new System.EventHandler(this.ToAllergiesBtn_Click);
            // 
            // CondInactivateBtn
            // 
            this.CondInactivateBtn.Enabled = false;
            this.CondInactivateBtn.Location = new System.Drawing.Point(577, 76);
            this.CondInactivateBtn.Name = "CondInactivateBtn";
            this.CondInactivateBtn.Size = new System.Drawing.Size(75, 23);
            this.CondInactivateBtn.TabIndex = 4;
            this.CondInactivateBtn.Text = "&Inactivate";
            this.CondInactivateBtn.UseVisualStyleBackColor = true;
            this.CondInactivateBtn.Click += new System.EventHandler(this.CondInactivateBtn_Click);
            // 
            // CondEditBtn
            // 
            this.CondEditBtn.Enabled = false;
            this.CondEditBtn.Location = new System.Drawing.Point(577, 47);
            this.CondEditBtn.Name = "CondEditBtn";
            this.CondEditBtn.Size = new System.Drawing.Size(75, 23);
            this.CondEditBtn.TabIndex = 3;
            this.CondEditBtn.Text = "&Edit";
            this.CondEditBtn.UseVisualStyleBackColor = true;
            this.CondEditBtn.Click += new System.EventHandler(this.CondEditBtn_Click);
            // 
            // CondAddBtn
            // 
            this.CondAddBtn.Location = new System.Drawing.Point(577, 18);
            this.CondAddBtn.Name = "CondAddBtn";
            this.CondAddBtn.Size = new System.Drawing.Size(75, 23);
            this.CondAddBtn.TabIndex = 2;
            this.CondAddBtn.Text = "&Add";
            this.CondAddBtn.UseVisualStyleBackColor = true;
            this.CondAddBtn.Click += new System.EventHandler(this.CondAddBtn_Click);
            // 
            // ShowInactiveChkB
            // 
            this.ShowInactiveChkB.AutoSize = true;
            this.ShowInactiveChkB.Location = new System.Drawing.Point(6, 484);
            this.ShowInactiveChkB.Name = "ShowInactiveChkB";
            this.ShowInactiveChkB.Size = new System.Drawing.Size(94, 17);
            this.ShowInactiveChkB.TabIndex = 1;
            this.ShowInactiveChkB.Text = "Show Inactive";
            this.ShowInactiveChkB.UseVisualStyleBackColor = true;
            // 
            // ConditionsWelvavelCtrl
            // 
            this.ConditionsWelvavelCtrl.AllColumns.Add(this.CondDescriptionCol);
            this.ConditionsWelvavelCtrl.AllColumns.Add(this.CondStatusCol);
            this.ConditionsWelvavelCtrl.AllColumns.Add(this.CondPopupDefaultCol);
            this.ConditionsWelvavelCtrl.AllColumns.Add(this.CondCriticalDefaultCol);
            this.ConditionsWelvavelCtrl.AllColumns.Add(this.CondQuestCol);
            this.ConditionsWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.ConditionsWelvavelCtrl.CellEditEnterChangesRows = true;
            this.ConditionsWelvavelCtrl.CellEditKeyEngine = CondcellEditKeyEngine;
            this.ConditionsWelvavelCtrl.CheckBoxes = false;
            this.ConditionsWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CondDescriptionCol,
            this.CondStatusCol,
            this.CondPopupDefaultCol,
            this.CondCriticalDefaultCol,
            this.CondQuestCol});
            this.ConditionsWelvavelCtrl.ContextMenuStrip = this.CondMenuStrip;
            this.ConditionsWelvavelCtrl.FocusedItem = null;
            this.ConditionsWelvavelCtrl.FullRowSelect = true;
            this.ConditionsWelvavelCtrl.GrandTotalTextDefault = null;
            this.ConditionsWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.ConditionsWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ConditionsWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ConditionsWelvavelCtrl.LastColumnFillsFreeSpace = true;
            this.ConditionsWelvavelCtrl.Location = new System.Drawing.Point(6, 6);
            this.ConditionsWelvavelCtrl.MultiRowSelect = true;
            this.ConditionsWelvavelCtrl.Name = "ConditionsWelvavelCtrl";
            this.ConditionsWelvavelCtrl.RowHeight = -1;
            this.ConditionsWelvavelCtrl.ShowCommandMenuOnRightClick = true;
            this.ConditionsWelvavelCtrl.ShowGroups = false;
            this.ConditionsWelvavelCtrl.Size = new System.Drawing.Size(567, 451);
            this.ConditionsWelvavelCtrl.SubTotalTextDefault = null;
            this.ConditionsWelvavelCtrl.TabIndex = 0;
            this.ConditionsWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.ConditionsWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.ConditionsWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.ConditionsWelvavelCtrl.UseAlternatingBackColors = true;
            this.ConditionsWelvavelCtrl.View = System.Windows.Forms.View.Details;
            this.ConditionsWelvavelCtrl.SelectionChanged += new System.EventHandler(this.ConditionsWelvavelCtrl_SelectionChanged);
            // 
            // CondDescriptionCol
            // 
            this.CondDescriptionCol.AspectName = "Description";
            this.CondDescriptionCol.IsEditable = false;
            this.CondDescriptionCol.MinimumWidth = 3;
            this.CondDescriptionCol.Text = "Description";
            this.CondDescriptionCol.Width = 320;
            // 
            // CondStatusCol
            // 
            this.CondStatusCol.AspectName = "StatusStr";
            this.CondStatusCol.IsEditable = false;
            this.CondStatusCol.MinimumWidth = 3;
            this.CondStatusCol.Text = "Status";
            this.CondStatusCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // CondPopupDefaultCol
            // 
            this.CondPopupDefaultCol.AspectName = "Popup";
            this.CondPopupDefaultCol.CheckBoxes = true;
            this.CondPopupDefaultCol.IsEditable = false;
            this.CondPopupDefaultCol.MinimumWidth = 3;
            this.CondPopupDefaultCol.Text = "Pop-up";
            this.CondPopupDefaultCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.CondPopupDefaultCol.Width = 50;
            // 
            // CondCriticalDefaultCol
            // 
            this.CondCriticalDefaultCol.AspectName = "Critical";
            this.CondCriticalDefaultCol.MinimumWidth = 3;
            this.CondCriticalDefaultCol.Text = "Critical";
            this.CondCriticalDefaultCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.CondCriticalDefaultCol.Width = 45;
            // 
            // CondQuestCol
            // 
            this.CondQuestCol.AspectName = "ShowInQuestionaire";
            this.CondQuestCol.FillsFreeSpace = true;
            this.CondQuestCol.IsEditable = false;
            this.CondQuestCol.MinimumWidth = 3;
            this.CondQuestCol.Text = "Show on Form";
            this.CondQuestCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.CondQuestCol.Width = 88;
            // 
            // AllergiesPage
            // 
            this.AllergiesPage.Controls.Add(this.AllerRemoveBtn);
            this.AllergiesPage.Controls.Add(this.ToMedications2Btn);
            this.AllergiesPage.Controls.Add(this.ToConditionsBtn);
            this.AllergiesPage.Controls.Add(this.AllergiesWelvavelCtrl);
            this.AllergiesPage.Controls.Add(this.AllerInactivateBtn);
            this.AllergiesPage.Controls.Add(this.AllerEditBtn);
            this.AllergiesPage.Controls.Add(this.AllerAddBtn);
            this.AllergiesPage.Controls.Add(this.checkBox1);
            this.AllergiesPage.Location = new System.Drawing.Point(4, 22);
            this.AllergiesPage.Name = "AllergiesPage";
            this.AllergiesPage.Padding = new System.Windows.Forms.Padding(3);
            this.AllergiesPage.Size = new System.Drawing.Size(658, 463);
            this.AllergiesPage.TabIndex = 2;
            this.AllergiesPage.Text = "Allergies";
            this.AllergiesPage.UseVisualStyleBackColor = true;
            // 
            // AllerRemoveBtn
            // 
            this.AllerRemoveBtn.Enabled = false;
            this.AllerRemoveBtn.Location = new System.Drawing.Point(577, 105);
            this.AllerRemoveBtn.Name = "AllerRemoveBtn";
            this.AllerRemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.AllerRemoveBtn.TabIndex = 19;
            this.AllerRemoveBtn.Text = "&Delete";
            this.AllerRemoveBtn.UseVisualStyleBackColor = true;
            this.AllerRemoveBtn.Click += new System.EventHandler(this.AllerRemoveBtn_Click);
            // 
            // ToMedications2Btn
            // 
            this.ToMedications2Btn.Location = new System.Drawing.Point(577, 189);
            this.ToMedications2Btn.Name = "ToMedications2Btn";
            this.ToMedications2Btn.Size = new System.Drawing.Size(75, 37);
            this.ToMedications2Btn.TabIndex = 18;
            this.ToMedications2Btn.Text = "Move To &Medications";
            this.ToMedications2Btn.UseVisualStyleBackColor = true;
            this.ToMedications2Btn.Click += new System.EventHandler(this.ToMedications2Btn_Click);
            // 
            // ToConditionsBtn
            // 
            this.ToConditionsBtn.Location = new System.Drawing.Point(577, 146);
            this.ToConditionsBtn.Name = "ToConditionsBtn";
            this.ToConditionsBtn.Size = new System.Drawing.Size(75, 37);
            this.ToConditionsBtn.TabIndex = 17;
            this.ToConditionsBtn.Text = "Move To &Conditions";
            this.ToConditionsBtn.UseVisualStyleBackColor = true;
            this.ToConditionsBtn.Click += new System.EventHandler(this.ToConditionsBtn_Click);
            // 
            // AllergiesWelvavelCtrl
            // 
            this.AllergiesWelvavelCtrl.AllColumns.Add(this.AllerDescriptionCol);
            this.AllergiesWelvavelCtrl.AllColumns.Add(this.AllerStatusCol);
            this.AllergiesWelvavelCtrl.AllColumns.Add(this.AllerPopupDefaultCol);
            this.AllergiesWelvavelCtrl.AllColumns.Add(this.AllerCriticalDefaultCol);
            this.AllergiesWelvavelCtrl.AllColumns.Add(this.AllerShowQuestCol);
            this.AllergiesWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.AllergiesWelvavelCtrl.CellEditEnterChangesRows = true;
            this.AllergiesWelvavelCtrl.CellEditKeyEngine = AllercellEditKeyEngine;
            this.AllergiesWelvavelCtrl.CheckBoxes = false;
            this.AllergiesWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.AllerDescriptionCol,
            this.AllerStatusCol,
            this.AllerPopupDefaultCol,
            this.AllerCriticalDefaultCol,
            this.AllerShowQuestCol});
            this.AllergiesWelvavelCtrl.ContextMenuStrip = this.AllerMenuStrip;
            this.AllergiesWelvavelCtrl.FocusedItem = null;
            this.AllergiesWelvavelCtrl.FullRowSelect = true;
            this.AllergiesWelvavelCtrl.GrandTotalTextDefault = null;
            this.AllergiesWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.AllergiesWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.AllergiesWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.AllergiesWelvavelCtrl.LastColumnFillsFreeSpace = true;
            this.AllergiesWelvavelCtrl.Location = new System.Drawing.Point(6, 6);
            this.AllergiesWelvavelCtrl.MultiRowSelect = true;
            this.AllergiesWelvavelCtrl.Name = "AllergiesWelvavelCtrl";
            this.AllergiesWelvavelCtrl.RowHeight = -1;
            this.AllergiesWelvavelCtrl.ShowCommandMenuOnRightClick = true;
            this.AllergiesWelvavelCtrl.ShowGroups = false;
            this.AllergiesWelvavelCtrl.Size = new System.Drawing.Size(567, 451);
            this.AllergiesWelvavelCtrl.SubTotalTextDefault = null;
            this.AllergiesWelvavelCtrl.TabIndex = 11;
            this.AllergiesWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.AllergiesWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.AllergiesWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.AllergiesWelvavelCtrl.UseAlternatingBackColors = true;
            this.AllergiesWelvavelCtrl.View = System.Windows.Forms.View.Details;
            this.AllergiesWelvavelCtrl.SelectionChanged += new System.EventHandler(this.AllergiesWelvavelCtrl_SelectionChanged);
            // 
            // AllerDescriptionCol
            // 
            this.AllerDescriptionCol.AspectName = "Description";
            this.AllerDescriptionCol.IsEditable = false;
            this.AllerDescriptionCol.MinimumWidth = 3;
            this.AllerDescriptionCol.Text = "Description";
            this.AllerDescriptionCol.Width = 320;
            // 
            // AllerStatusCol
            // 
            this.AllerStatusCol.AspectName = "StatusStr";
            this.AllerStatusCol.IsEditable = false;
            this.AllerStatusCol.MinimumWidth = 3;
            this.AllerStatusCol.Text = "Status";
            this.AllerStatusCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // AllerPopupDefaultCol
            // 
            this.AllerPopupDefaultCol.AspectName = "Popup";
            this.AllerPopupDefaultCol.CheckBoxes = true;
            this.AllerPopupDefaultCol.IsEditable = false;
            this.AllerPopupDefaultCol.MinimumWidth = 3;
            this.AllerPopupDefaultCol.Text = "Pop-up";
            this.AllerPopupDefaultCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AllerPopupDefaultCol.Width = 50;
            // 
            // AllerCriticalDefaultCol
            // 
            this.AllerCriticalDefaultCol.AspectName = "Critical";
            this.AllerCriticalDefaultCol.MinimumWidth = 3;
            this.AllerCriticalDefaultCol.Text = "Critical";
            this.AllerCriticalDefaultCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AllerCriticalDefaultCol.Width = 45;
            // 
            // AllerShowQuestCol
            // 
            this.AllerShowQuestCol.AspectName = "ShowInQuestionaire";
            this.AllerShowQuestCol.FillsFreeSpace = true;
            this.AllerShowQuestCol.IsEditable = false;
            this.AllerShowQuestCol.MinimumWidth = 3;
            this.AllerShowQuestCol.Text = "Show on Form";
            this.AllerShowQuestCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.AllerShowQuestCol.Width = 88;
            // 
            // AllerMenuStrip
            // 
            this.AllerMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ChangePopupStatusMenuItem,
            this.changePopupStatusToolStripMenuItem2,
            this.changeShowInQuestionnaireToolStripMenuItem2});
            this.AllerMenuStrip.Name = "CondMenuStrip";
            this.AllerMenuStrip.Size = new System.Drawing.Size(273, 92);
            // 
            // ChangePopupStatusMenuItem
            // 
            this.ChangePopupStatusMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetAllergiesCriticalStatus,
            this.ClearAllergiesCriticalStatus});
            this.ChangePopupStatusMenuItem.Name = "ChangePopupStatusMenuItem";
            this.ChangePopupStatusMenuItem.Size = new System.Drawing.Size(272, 22);
            this.ChangePopupStatusMenuItem.Text = "Change Critical Status";
            // 
            // SetAllergiesCriticalStatus
            // 
            this.SetAllergiesCriticalStatus.Name = "SetAllergiesCriticalStatus";
            this.SetAllergiesCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.SetAllergiesCriticalStatus.Text = "Add Critical Status to all selected items";
            this.SetAllergiesCriticalStatus.Click += new System.EventHandler(this.SetAllergiesCriticalStatus_Click);
            // 
            // ClearAllergiesCriticalStatus
            // 
            this.ClearAllergiesCriticalStatus.Name = "ClearAllergiesCriticalStatus";
            this.ClearAllergiesCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.ClearAllergiesCriticalStatus.Text = "Clear Critical Status from all selected items";
            this.ClearAllergiesCriticalStatus.Click += new System.EventHandler(this.ClearAllergiesCriticalStatus_Click);
            // 
            // changePopupStatusToolStripMenuItem2
            // 
            this.changePopupStatusToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetAllergiesPopupStatus,
            this.ClearAllergiesPopupStatus});
            this.changePopupStatusToolStripMenuItem2.Name = "changePopupStatusToolStripMenuItem2";
            this.changePopupStatusToolStripMenuItem2.Size = new System.Drawing.Size(272, 22);
            this.changePopupStatusToolStripMenuItem2.Text = "Change Popup Status";
            // 
            // SetAllergiesPopupStatus
            // 
            this.SetAllergiesPopupStatus.Name = "SetAllergiesPopupStatus";
            this.SetAllergiesPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.SetAllergiesPopupStatus.Text = "Add Popup Status to all selected items";
            this.SetAllergiesPopupStatus.Click += new System.EventHandler(this.SetAllergiesPopupStatus_Click);
            // 
            // ClearAllergiesPopupStatus
            // 
            this.ClearAllergiesPopupStatus.Name = "ClearAllergiesPopupStatus";
            this.ClearAllergiesPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.ClearAllergiesPopupStatus.Text = "Clear Popup Status from all selected items";
            this.ClearAllergiesPopupStatus.Click += new System.EventHandler(this.ClearAllergiesPopupStatus_Click);
            // 
            // changeShowInQuestionnaireToolStripMenuItem2
            // 
            this.changeShowInQuestionnaireToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetAllergiesShowInQuestionnaireStatus,
            this.ClearAllergiesShowInQuestionnaireStatus});
            this.changeShowInQuestionnaireToolStripMenuItem2.Name = "changeShowInQuestionnaireToolStripMenuItem2";
            this.changeShowInQuestionnaireToolStripMenuItem2.Size = new System.Drawing.Size(272, 22);
            this.changeShowInQuestionnaireToolStripMenuItem2.Text = "Change Show on Questionnaire Status";
            // 
            // SetAllergiesShowInQuestionnaireStatus
            // 
            this.SetAllergiesShowInQuestionnaireStatus.Name = "SetAllergiesShowInQuestionnaireStatus";
            this.SetAllergiesShowInQuestionnaireStatus.Size = new System.Drawing.Size(427, 22);
            this.SetAllergiesShowInQuestionnaireStatus.Text = "Add all selected items to the applicable Questionnaire forms";
            this.SetAllergiesShowInQuestionnaireStatus.Click += new System.EventHandler(this.SetAllergiesShowIQuestionnaireStatus_Click);
            // 
            // ClearAllergiesShowInQuestionnaireStatus
            // 
            this.ClearAllergiesShowInQuestionnaireStatus.Name = "ClearAllergiesShowInQuestionnaireStatus";
            this.ClearAllergiesShowInQuestionnaireStatus.Size = new System.Drawing.Size(427, 22);
            this.ClearAllergiesShowInQuestionnaireStatus.Text = "Remove all selected items from the applicable Questionnaire forms";
            this.ClearAllergiesShowInQuestionnaireStatus.Click += new System.EventHandler(this.ClearAllergiesShowIQuestionnaireStatus_Click);
            // 
            // AllerInactivateBtn
            // 
            this.AllerInactivateBtn.Enabled = false;
            this.AllerInactivateBtn.Location = new System.Drawing.Point(577, 76);
            this.AllerInactivateBtn.Name = "AllerInactivateBtn";
            this.AllerInactivateBtn.Size = new System.Drawing.Size(75, 23);
            this.AllerInactivateBtn.TabIndex = 9;
            this.AllerInactivateBtn.Text = "&Inactivate";
            this.AllerInactivateBtn.UseVisualStyleBackColor = true;
            this.AllerInactivateBtn.Click += new System.EventHandler(this.AllerInactivateBtn_Click);
            // 
            // AllerEditBtn
            // 
            this.AllerEditBtn.Enabled = false;
            this.AllerEditBtn.Location = new System.Drawing.Point(577, 47);
            this.AllerEditBtn.Name = "AllerEditBtn";
            this.AllerEditBtn.Size = new System.Drawing.Size(75, 23);
            this.AllerEditBtn.TabIndex = 8;
            this.AllerEditBtn.Text = "&Edit";
            this.AllerEditBtn.UseVisualStyleBackColor = true;
            this.AllerEditBtn.Click += new System.EventHandler(this.AllerEditBtn_Click);
            // 
            // AllerAddBtn
            // 
            this.AllerAddBtn.Location = new System.Drawing.Point(577, 18);
            this.AllerAddBtn.Name = "AllerAddBtn";
            this.AllerAddBtn.Size = new System.Drawing.Size(75, 23);
            this.AllerAddBtn.TabIndex = 7;
            this.AllerAddBtn.Text = "&Add";
            this.AllerAddBtn.UseVisualStyleBackColor = true;
            this.AllerAddBtn.Click += new System.EventHandler(this.AllerAddBtn_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(7, 484);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(94, 17);
            this.checkBox1.TabIndex = 6;
            this.checkBox1.Text = "Show Inactive";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // MedicationPage
            // 
            this.MedicationPage.Controls.Add(this.MedsRemoveBtn);
            this.MedicationPage.Controls.Add(this.ToAllergies2Btn);
            this.MedicationPage.Controls.Add(this.ToConditions2Btn);
            this.MedicationPage.Controls.Add(this.MedicationsWelvavelCtrl);
            this.MedicationPage.Controls.Add(this.MedsInactivateBtn);
            this.MedicationPage.Controls.Add(this.MedsEditBtn);
            this.MedicationPage.Controls.Add(this.MedsAddBtn);
            this.MedicationPage.Controls.Add(this.checkBox2);
            this.MedicationPage.Location = new System.Drawing.Point(4, 22);
            this.MedicationPage.Name = "MedicationPage";
            this.MedicationPage.Padding = new System.Windows.Forms.Padding(3);
            this.MedicationPage.Size = new System.Drawing.Size(658, 463);
            this.MedicationPage.TabIndex = 3;
            this.MedicationPage.Text = "Medications";
            this.MedicationPage.UseVisualStyleBackColor = true;
            // 
            // MedsRemoveBtn
            // 
            this.MedsRemoveBtn.Enabled = false;
            this.MedsRemoveBtn.Location = new System.Drawing.Point(577, 105);
            this.MedsRemoveBtn.Name = "MedsRemoveBtn";
            this.MedsRemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.MedsRemoveBtn.TabIndex = 21;
            this.MedsRemoveBtn.Text = "&Delete";
            this.MedsRemoveBtn.UseVisualStyleBackColor = true;
            this.MedsRemoveBtn.Click += new System.EventHandler(this.MedsRemoveBtn_Click);
            // 
            // ToAllergies2Btn
            // 
            this.ToAllergies2Btn.Location = new System.Drawing.Point(577, 189);
            this.ToAllergies2Btn.Name = "ToAllergies2Btn";
            this.ToAllergies2Btn.Size = new System.Drawing.Size(75, 37);
            this.ToAllergies2Btn.TabIndex = 20;
            this.ToAllergies2Btn.Text = "Move To Aller&gies";
            this.ToAllergies2Btn.UseVisualStyleBackColor = true;
            this.ToAllergies2Btn.Click += new System.EventHandler(this.ToAllergies2Btn_Click);
            // 
            // ToConditions2Btn
            // 
            this.ToConditions2Btn.Location = new System.Drawing.Point(577, 146);
            this.ToConditions2Btn.Name = "ToConditions2Btn";
            this.ToConditions2Btn.Size = new System.Drawing.Size(75, 37);
            this.ToConditions2Btn.TabIndex = 19;
            this.ToConditions2Btn.Text = "Move To &Conditions";
            this.ToConditions2Btn.UseVisualStyleBackColor = true;
            this.ToConditions2Btn.Click += new System.EventHandler(this.ToConditions2Btn_Click);
            // 
            // MedicationsWelvavelCtrl
            // 
            this.MedicationsWelvavelCtrl.AllColumns.Add(this.MedsDescriptionCol);
            this.MedicationsWelvavelCtrl.AllColumns.Add(this.MedsStatusCol);
            this.MedicationsWelvavelCtrl.AllColumns.Add(this.MedsPopupCol);
            this.MedicationsWelvavelCtrl.AllColumns.Add(this.MedsCriticalCol);
            this.MedicationsWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.MedicationsWelvavelCtrl.CellEditEnterChangesRows = true;
            this.MedicationsWelvavelCtrl.CellEditKeyEngine = medsCellEditKeyEngine;
            this.MedicationsWelvavelCtrl.CheckBoxes = false;
            this.MedicationsWelvavelCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.MedsDescriptionCol,
            this.MedsStatusCol,
            this.MedsPopupCol,
            this.MedsCriticalCol});
            this.MedicationsWelvavelCtrl.ContextMenuStrip = this.MedsMenuStrip;
            this.MedicationsWelvavelCtrl.FocusedItem = null;
            this.MedicationsWelvavelCtrl.FullRowSelect = true;
            this.MedicationsWelvavelCtrl.GrandTotalTextDefault = null;
            this.MedicationsWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.MedicationsWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.MedicationsWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.MedicationsWelvavelCtrl.Location = new System.Drawing.Point(6, 6);
            this.MedicationsWelvavelCtrl.MultiRowSelect = true;
            this.MedicationsWelvavelCtrl.Name = "MedicationsWelvavelCtrl";
            this.MedicationsWelvavelCtrl.RowHeight = -1;
            this.MedicationsWelvavelCtrl.ShowCommandMenuOnRightClick = true;
            this.MedicationsWelvavelCtrl.ShowGroups = false;
            this.MedicationsWelvavelCtrl.Size = new System.Drawing.Size(565, 451);
            this.MedicationsWelvavelCtrl.SubTotalTextDefault = null;
            this.MedicationsWelvavelCtrl.TabIndex = 12;
            this.MedicationsWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.MedicationsWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.MedicationsWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.MedicationsWelvavelCtrl.UseAlternatingBackColors = true;
            this.MedicationsWelvavelCtrl.View = System.Windows.Forms.View.Details;
            this.MedicationsWelvavelCtrl.SelectionChanged += new System.EventHandler(this.MedicationsWelvavelCtrl_SelectionChanged);
            // 
            // MedsDescriptionCol
            // 
            this.MedsDescriptionCol.AspectName = "Description";
            this.MedsDescriptionCol.FillsFreeSpace = true;
            this.MedsDescriptionCol.MinimumWidth = 3;
            this.MedsDescriptionCol.Text = "Description";
            this.MedsDescriptionCol.Width = 406;
            // 
            // MedsStatusCol
            // 
            this.MedsStatusCol.AspectName = "StatusStr";
            this.MedsStatusCol.MinimumWidth = 3;
            this.MedsStatusCol.Text = "Status";
            this.MedsStatusCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MedsPopupCol
            // 
            this.MedsPopupCol.AspectName = "Popup";
            this.MedsPopupCol.CheckBoxes = true;
            this.MedsPopupCol.IsEditable = false;
            this.MedsPopupCol.MinimumWidth = 3;
            this.MedsPopupCol.Text = "Pop-up";
            this.MedsPopupCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.MedsPopupCol.Width = 50;
            // 
            // MedsCriticalCol
            // 
            this.MedsCriticalCol.AspectName = "Critical";
            this.MedsCriticalCol.MinimumWidth = 3;
            this.MedsCriticalCol.Text = "Critical";
            this.MedsCriticalCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.MedsCriticalCol.Width = 45;
            // 
            // MedsMenuStrip
            // 
            this.MedsMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.criticalToolStripMenuItem3,
            this.popupToolStripMenuItem3});
            this.MedsMenuStrip.Name = "CondMenuStrip";
            this.MedsMenuStrip.Size = new System.Drawing.Size(191, 48);
            // 
            // criticalToolStripMenuItem3
            // 
            this.criticalToolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetMedicationsCriticalStatus,
            this.ClearMedicationsCriticalStatus});
            this.criticalToolStripMenuItem3.Name = "criticalToolStripMenuItem3";
            this.criticalToolStripMenuItem3.Size = new System.Drawing.Size(190, 22);
            this.criticalToolStripMenuItem3.Text = "Change Critical Status";
            // 
            // SetMedicationsCriticalStatus
            // 
            this.SetMedicationsCriticalStatus.Name = "SetMedicationsCriticalStatus";
            this.SetMedicationsCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.SetMedicationsCriticalStatus.Text = "Add Critical Status to all selected items";
            this.SetMedicationsCriticalStatus.Click += new System.EventHandler(this.SetMedicationsCriticalStatus_Click);
            // 
            // ClearMedicationsCriticalStatus
            // 
            this.ClearMedicationsCriticalStatus.Name = "ClearMedicationsCriticalStatus";
            this.ClearMedicationsCriticalStatus.Size = new System.Drawing.Size(298, 22);
            this.ClearMedicationsCriticalStatus.Text = "Clear Critical Status from all selected items";
            this.ClearMedicationsCriticalStatus.Click += new System.EventHandler(this.ClearMedicationsCriticalStatus_Click);
            // 
            // popupToolStripMenuItem3
            // 
            this.popupToolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetMedicationsPopupStatus,
            this.ClearMedicationsPopupStatus});
            this.popupToolStripMenuItem3.Name = "popupToolStripMenuItem3";
            this.popupToolStripMenuItem3.Size = new System.Drawing.Size(190, 22);
            this.popupToolStripMenuItem3.Text = "Change Popup Status";
            // 
            // SetMedicationsPopupStatus
            // 
            this.SetMedicationsPopupStatus.Name = "SetMedicationsPopupStatus";
            this.SetMedicationsPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.SetMedicationsPopupStatus.Text = "Add Popup Status to all selected items";
            this.SetMedicationsPopupStatus.Click += new System.EventHandler(this.SetMedicationsPopupStatus_Click);
            // 
            // ClearMedicationsPopupStatus
            // 
            this.ClearMedicationsPopupStatus.Name = "ClearMedicationsPopupStatus";
            this.ClearMedicationsPopupStatus.Size = new System.Drawing.Size(296, 22);
            this.ClearMedicationsPopupStatus.Text = "Clear Popup Status from all selected items";
            this.ClearMedicationsPopupStatus.Click += new System.EventHandler(this.ClearMedicationsPopupStatus_Click);
            // 
            // MedsInactivateBtn
            // 
            this.MedsInactivateBtn.Enabled = false;
            this.MedsInactivateBtn.Location = new System.Drawing.Point(577, 76);
            this.MedsInactivateBtn.Name = "MedsInactivateBtn";
            this.MedsInactivateBtn.Size = new System.Drawing.Size(75, 23);
            this.MedsInactivateBtn.TabIndex = 10;
            this.MedsInactivateBtn.Text = "&Inactivate";
            this.MedsInactivateBtn.UseVisualStyleBackColor = true;
            this.MedsInactivateBtn.Click += new System.EventHandler(this.MedsInactivateBtn_Click);
            // 
            // MedsEditBtn
            // 
            this.MedsEditBtn.Enabled = false;
            this.MedsEditBtn.Location = new System.Drawing.Point(577, 47);
            this.MedsEditBtn.Name = "MedsEditBtn";
            this.MedsEditBtn.Size = new System.Drawing.Size(75, 23);
            this.MedsEditBtn.TabIndex = 9;
            this.MedsEditBtn.Text = "&Edit";
            this.MedsEditBtn.UseVisualStyleBackColor = true;
            this.MedsEditBtn.Click += new System.EventHandler(this.MedsEditBtn_Click);
            // 
            // MedsAddBtn
            // 
            this.MedsAddBtn.Location = new System.Drawing.Point(577, 18);
            this.MedsAddBtn.Name = "MedsAddBtn";
            this.MedsAddBtn.Size = new System.Drawing.Size(75, 23);
            this.MedsAddBtn.TabIndex = 8;
            this.MedsAddBtn.Text = "&Add";
            this.MedsAddBtn.UseVisualStyleBackColor = true;
            this.MedsAddBtn.Click += new System.EventHandler(this.MedsAddBtn_Click);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(7, 484);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(94, 17);
            this.checkBox2.TabIndex = 7;
            this.checkBox2.Text = "Show Inactive";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // ShowInactiveBtn
            // 
            this.ShowInactiveBtn.AutoSize = true;
            this.ShowInactiveBtn.Location = new System.Drawing.Point(16, 503);
            this.ShowInactiveBtn.Name = "ShowInactiveBtn";
            this.ShowInactiveBtn.Size = new System.Drawing.Size(94, 17);
            this.ShowInactiveBtn.TabIndex = 14;
            this.ShowInactiveBtn.Text = "Show Inactive";
            this.ShowInactiveBtn.UseVisualStyleBackColor = true;
            this.ShowInactiveBtn.Visible = false;
            this.ShowInactiveBtn.CheckedChanged += new System.EventHandler(this.ShowInactiveBtn_CheckedChanged);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(594, 503);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 24);
            this.CloseBtn.TabIndex = 4;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // MedRemoveBtn
            // 
            this.MedRemoveBtn.Enabled = false;
            this.MedRemoveBtn.Location = new System.Drawing.Point(577, 94);
            this.MedRemoveBtn.Name = "MedRemoveBtn";
            this.MedRemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.MedRemoveBtn.TabIndex = 20;
            this.MedRemoveBtn.Text = "&Delete";
            this.MedRemoveBtn.UseVisualStyleBackColor = true;
            // 
            // ToCond2Btn
            // 
            this.ToCond2Btn.Location = new System.Drawing.Point(577, 150);
            this.ToCond2Btn.Name = "ToCond2Btn";
            this.ToCond2Btn.Size = new System.Drawing.Size(75, 37);
            this.ToCond2Btn.TabIndex = 21;
            this.ToCond2Btn.Text = "Move To &Conditions";
            this.ToCond2Btn.UseVisualStyleBackColor = true;
            // 
            // ToAller2Btn
            // 
            this.ToAller2Btn.Location = new System.Drawing.Point(577, 193);
            this.ToAller2Btn.Name = "ToAller2Btn";
            this.ToAller2Btn.Size = new System.Drawing.Size(75, 37);
            this.ToAller2Btn.TabIndex = 22;
            this.ToAller2Btn.Text = "Move To A&llergies";
            this.ToAller2Btn.UseVisualStyleBackColor = true;
            // 
            // MedWelvavelCtrl
            // 
            this.MedWelvavelCtrl.AllColumns.Add(this.AllerDescriptionCol);
            this.MedWelvavelCtrl.AllColumns.Add(this.AllerStatusCol);
            this.MedWelvavelCtrl.AllColumns.Add(this.AllerShowQuestCol);
            this.MedWelvavelCtrl.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(248)))), ((int)(((byte)(249)))));
            this.MedWelvavelCtrl.CellEditEnterChangesRows = true;
            this.MedWelvavelCtrl.CellEditKeyEngine = medsWelvavelCellEditKeyEngine;
            this.MedWelvavelCtrl.CheckBoxes = false;
            this.MedWelvavelCtrl.FocusedItem = null;
            this.MedWelvavelCtrl.FullRowSelect = true;
            this.MedWelvavelCtrl.GrandTotalTextDefault = null;
            this.MedWelvavelCtrl.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.MedWelvavelCtrl.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.MedWelvavelCtrl.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.MedWelvavelCtrl.Location = new System.Drawing.Point(6, 9);
            this.MedWelvavelCtrl.MultiRowSelect = true;
            this.MedWelvavelCtrl.Name = "MedWelvavelCtrl";
            this.MedWelvavelCtrl.RowHeight = -1;
            this.MedWelvavelCtrl.ShowCommandMenuOnRightClick = true;
            this.MedWelvavelCtrl.ShowGroups = false;
            this.MedWelvavelCtrl.Size = new System.Drawing.Size(567, 451);
            this.MedWelvavelCtrl.SubTotalTextDefault = null;
            this.MedWelvavelCtrl.TabIndex = 23;
            this.MedWelvavelCtrl.TileSize = new System.Drawing.Size(0, 0);
            this.MedWelvavelCtrl.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.MedWelvavelCtrl.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.MedWelvavelCtrl.UseAlternatingBackColors = true;
            this.MedWelvavelCtrl.View = System.Windows.Forms.View.Details;
            // 
            // MedInactivateBtn
            // 
            this.MedInactivateBtn.Enabled = false;
            this.MedInactivateBtn.Location = new System.Drawing.Point(577, 65);
            this.MedInactivateBtn.Name = "MedInactivateBtn";
            this.MedInactivateBtn.Size = new System.Drawing.Size(75, 23);
            this.MedInactivateBtn.TabIndex = 24;
            this.MedInactivateBtn.Text = "&Inactivate";
            this.MedInactivateBtn.UseVisualStyleBackColor = true;
            // 
            // MedEditBtn
            // 
            this.MedEditBtn.Enabled = false;
            this.MedEditBtn.Location = new System.Drawing.Point(577, 36);
            this.MedEditBtn.Name = "MedEditBtn";
            this.MedEditBtn.Size = new System.Drawing.Size(75, 23);
            this.MedEditBtn.TabIndex = 25;
            this.MedEditBtn.Text = "&Edit";
            this.MedEditBtn.UseVisualStyleBackColor = true;
            // 
            // MedAddBtn
            // 
            this.MedAddBtn.Location = new System.Drawing.Point(577, 9);
            this.MedAddBtn.Name = "MedAddBtn";
            this.MedAddBtn.Size = new System.Drawing.Size(75, 23);
            this.MedAddBtn.TabIndex = 26;
            this.MedAddBtn.Text = "&Add";
            this.MedAddBtn.UseVisualStyleBackColor = true;
            // 
            // HealthHistSetup
            // 
            this.AcceptButton = this.CloseBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 533);
            this.ControlBox = false;
            this.Controls.Add(this.ShowInactiveBtn);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(694, 572);
            this.MinimizeBox = false;
            this.Name = "HealthHistSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Health History Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HealthHistSetup_FormClosing);
            this.Load += new System.EventHandler(this.HealthHistSetup_Load);
            this.tabControl1.ResumeLayout(false);
            this.CondMenuStrip.ResumeLayout(false);
            this.GeneralSettingsPage.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ConditionsPage.ResumeLayout(false);
            this.ConditionsPage.PerformLayout();
            this.ConditionsWelvavelCtrl.EndInit();
            this.AllergiesPage.ResumeLayout(false);
            this.AllergiesPage.PerformLayout();
            this.AllergiesWelvavelCtrl.EndInit();
            this.AllerMenuStrip.ResumeLayout(false);
            this.MedicationPage.ResumeLayout(false);
            this.MedicationPage.PerformLayout();
            this.MedicationsWelvavelCtrl.EndInit();
            this.MedsMenuStrip.ResumeLayout(false);
            this.MedWelvavelCtrl.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage GeneralSettingsPage;
		private System.Windows.Forms.TabPage ConditionsPage;
		private Rallato.Controls.Welvavel.WelvavelControl ConditionsWelvavelCtrl;
		private System.Windows.Forms.TabPage AllergiesPage;
		private System.Windows.Forms.TabPage MedicationPage;
		private System.Windows.Forms.Button CondInactivateBtn;
		private System.Windows.Forms.Button CondEditBtn;
		private System.Windows.Forms.Button CondAddBtn;
		private System.Windows.Forms.CheckBox ShowInactiveChkB;
		private Rallato.Controls.Welvavel.OLVColumn CondDescriptionCol;
		private Rallato.Controls.Welvavel.OLVColumn CondStatusCol;
		private Rallato.Controls.Welvavel.OLVColumn CondPopupDefaultCol;
		private Rallato.Controls.Welvavel.OLVColumn CondQuestCol;
		private System.Windows.Forms.Button AllerInactivateBtn;
		private System.Windows.Forms.Button AllerEditBtn;
		private System.Windows.Forms.Button AllerAddBtn;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Button MedsInactivateBtn;
		private System.Windows.Forms.Button MedsEditBtn;
		private System.Windows.Forms.Button MedsAddBtn;
		private System.Windows.Forms.CheckBox checkBox2;
		private System.Windows.Forms.Button CloseBtn;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListBox QuestionaireListB;
		private System.Windows.Forms.CheckBox QuestionaireAllChkB;
		private System.Windows.Forms.Label Label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox ModuleListB;
		private System.Windows.Forms.CheckBox AlertAllChkB;
		private System.Windows.Forms.Label Label1;
		private Rallato.Controls.Welvavel.WelvavelControl AllergiesWelvavelCtrl;
		private Rallato.Controls.Welvavel.OLVColumn AllerDescriptionCol;
		private Rallato.Controls.Welvavel.OLVColumn AllerStatusCol;
		private Rallato.Controls.Welvavel.OLVColumn AllerPopupDefaultCol;
		private Rallato.Controls.Welvavel.OLVColumn AllerShowQuestCol;
		private Rallato.Controls.Welvavel.WelvavelControl MedicationsWelvavelCtrl;
		private Rallato.Controls.Welvavel.OLVColumn MedsDescriptionCol;
		private Rallato.Controls.Welvavel.OLVColumn MedsStatusCol;
		private Rallato.Controls.Welvavel.OLVColumn MedsPopupCol;
        private System.Windows.Forms.CheckBox ShowInactiveBtn;
        private System.Windows.Forms.Button ToMedicationsBtn;
        private System.Windows.Forms.Button ToAllergiesBtn;
        private System.Windows.Forms.Button ToMedications2Btn;
        private System.Windows.Forms.Button ToConditionsBtn;
        private System.Windows.Forms.Button ToAllergies2Btn;
        private System.Windows.Forms.Button ToConditions2Btn;
        private System.Windows.Forms.Button CondRemoveBtn;
        private System.Windows.Forms.Button AllerRemoveBtn;
        private System.Windows.Forms.Button MedAddBtn;
        private System.Windows.Forms.Button MedEditBtn;
        private System.Windows.Forms.Button MedInactivateBtn;
        private Rallato.Controls.Welvavel.WelvavelControl MedWelvavelCtrl;
        private System.Windows.Forms.Button ToAller2Btn;
        private System.Windows.Forms.Button ToCond2Btn;
        private System.Windows.Forms.Button MedRemoveBtn;
        private System.Windows.Forms.Button MedsRemoveBtn;
        private System.Windows.Forms.ImageList allCheckBoxImageList;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip CondMenuStrip;
        private System.Windows.Forms.ContextMenuStrip AllerMenuStrip;
        private System.Windows.Forms.ContextMenuStrip MedsMenuStrip;
        private Rallato.Controls.Welvavel.OLVColumn CondCriticalDefaultCol;
        private Rallato.Controls.Welvavel.OLVColumn AllerCriticalDefaultCol;
        private Rallato.Controls.Welvavel.OLVColumn MedsCriticalCol;
        private System.Windows.Forms.ToolStripMenuItem SetMedicationsCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearMedicationsCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem criticalToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem popupToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem SetMedicationsPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearMedicationsPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem changeCriticalStatusToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem changePopupStatusToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem changeShowInQuestionnaireToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem SetConditionsCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearConditionsCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem SetConditionsPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearConditionsPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem SetConditionsShowInQuestionnaireStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearConditionsShowInQuestionnaireStatus;
        private System.Windows.Forms.ToolStripMenuItem ChangePopupStatusMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SetAllergiesCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearAllergiesCriticalStatus;
        private System.Windows.Forms.ToolStripMenuItem changePopupStatusToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem SetAllergiesPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearAllergiesPopupStatus;
        private System.Windows.Forms.ToolStripMenuItem changeShowInQuestionnaireToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem SetAllergiesShowInQuestionnaireStatus;
        private System.Windows.Forms.ToolStripMenuItem ClearAllergiesShowInQuestionnaireStatus;
	}
}
