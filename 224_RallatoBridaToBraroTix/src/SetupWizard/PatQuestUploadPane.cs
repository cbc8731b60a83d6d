/*
 * Runs one page of a setup wizard where the user picks patient questionnaire forms for existing
 * and for new patients, billing types, primary and appointment providers, an appointment range and
 * two messages, all kept in a shared WizardSettings object. The constructor fills the lists from
 * stored records and then SetUIDefaults either applies first-run defaults or restores earlier
 * choices from the settings. When the form is deactivated and Cancel was not clicked, the choices
 * are written back as comma-separated strings, with "ALL" standing in for a whole list whose All
 * box is ticked. Back and Next reach the parent's handlers only when VerifyData passes.
 */
#region usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
using Rallato.PORep.Questionaire;
#endregion

namespace Rallato.BridaTo.BraroTix.SetupWizard
{
	/// <summary>
	/// The page reports itself to the hosting SetupWizardMain as Child.QuestUp when asking it to
	/// move back or forward.
	/// </summary>
	public class PatQuestUploadPane : Rallato.Controls.RallatoForm
    {
		#region CTors
		//*************************************************************************
		//	Constructor: PatQuestUploadPane()
		//
		///	<summary>
		///		Constructor
		///	</summary>
		//*************************************************************************
		public PatQuestUploadPane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			//
			// required for Windows form designer support
			//
			InitializeComponent();
			//
			// populate data object and set parent;
			//
			m_parent	= myParent;
			m_wSettings	= settings;

			m_parent.TitleModifier("WebSync Wizard - Questionnaire Upload");

			// Starts as true; each time the page is deactivated without cancelling, it is
			// overwritten with the result of VerifyData.
			m_parent.noErrorFlag = true;

			// Lists must be filled before SetUIDefaults runs, because restoring a saved selection
			// looks up items that are already in the list boxes and list views.
			PopulateBillingTypesListBox();

			PopulateProviderListBox();

			PopulateQuestionnaireBoxes();

			// Both lists start sorted by column 0, the form name; the ColumnClick handlers swap in
			// a comparer for whichever column is clicked.
			lvNewPatQuests.ListViewItemSorter = new ListViewItemCompare(0);
			lvExistPatQuests.ListViewItemSorter = new ListViewItemCompare(0);

			SetUIDefaults();
		}
		#endregion

		#region Private Variables
		private WizardSettings		m_wSettings;
		private SetupWizardMain		m_parent;
		/// <summary>
		/// Set by the Cancel button so that the Deactivate handler stops copying control values
		/// into the settings.
		/// </summary>
		private bool				m_cancelled;
		private IContainer			components;
		private Label				label2;
		private Label				label7;
		private CheckBox			cbBTAll;
		private ListBox				lbBillingTypes;
		private LinkLabel			llHelp;
		private PictureBox			pictureBox1;
		private Rallato.CustomControl.PinkieControls.ButtonXP		bttnBack;
		private Rallato.CustomControl.PinkieControls.ButtonXP		bttnNext;
		private Rallato.CustomControl.PinkieControls.ButtonXP		bttnCancel;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox4;
		private ListView			lvExistPatQuests;
		private TextBox				tbQuestMsg;
		private Label				label4;
		private CheckBox			cbUploadPrevResp;
		private Label				label3;
		private Label				label5;
		private Label				label1;
		private ListView			lvNewPatQuests;
		private TextBox				tbNewPatQuestMsg;
		private CheckBox			cbPPAll;
		private ListBox				lbPrimaryProv;
		private Label				label6;
		private CheckBox			cbAPAll;
		private Label				label9;
		private ListBox				lbApptProv;
		private Label				label8;
		private ComboBox			cmbApptToUnits;
		private ComboBox			cmbApptFromUnits;
		private NumericUpDown		nudApptTo;
		private NumericUpDown		nudApptFrom;
		/// <summary>
		/// True when nothing has been saved yet; the Load handler then preselects the first form in
		/// each list.
		/// </summary>
		private bool	m_firstTime	= true;
		#endregion

		#region Implementation

		private void SetUIDefaults()
		{
			// A saved apptFrom is never 0, since nudApptFrom has a minimum of 1, so 0 means the
			// settings were never stored by this page.
			if(0 == m_wSettings.PatQuestUploadSettings.apptFrom)
			{
				m_firstTime = true;

				// ConvertToDays counts "Today" as 0 days, so with nudApptTo at its designer value
				// of 1 the default range runs from today to 30 days ahead.
				cmbApptFromUnits.Text = "Today";
				cmbApptToUnits.Text = "Month(s)";

				// Each SetSelected call raises the list's SelectedIndexChanged handler, which
				// ticks the matching All box once every item is selected.
				SelectAll(lbBillingTypes, true);
				SelectAll(lbApptProv, true);
				SelectAll(lbPrimaryProv, true);
				cbUploadPrevResp.Checked = true;

				tbQuestMsg.Text = "We have made it easier for you to fill out forms for our office.  To fill out a patient form, please click on the name of the form below.";
				tbNewPatQuestMsg.Text = "We are delighted to welcome you to our practice and are pleased that you chose us to serve your dental needs.";
			}
			else
			{
				m_firstTime = false;

				cbUploadPrevResp.Checked = m_wSettings.PatQuestUploadSettings.uploadPrevResp;
				SetSelectedExistQuests();
				tbQuestMsg.Text			= m_wSettings.PatQuestUploadSettings.existQuestMsg;

				SetSelectedBillingTypes();
				SetSelectedPrimaryProviders();

				// NumericUpDown throws ArgumentOutOfRangeException for values outside 1..99; saved
				// values come from these same controls, so they stay in that range.
				nudApptFrom.Value		= m_wSettings.PatQuestUploadSettings.apptFrom;
				cmbApptFromUnits.Text	= m_wSettings.PatQuestUploadSettings.apptFromUnits;
				nudApptTo.Value			= m_wSettings.PatQuestUploadSettings.apptTo;
				cmbApptToUnits.Text		= m_wSettings.PatQuestUploadSettings.apptToUnits;
				SetSelectedApptProviders();

				SetSelectedNewQuests();
				tbNewPatQuestMsg.Text	= m_wSettings.PatQuestUploadSettings.newQuestMsg;
			}
		}

		private void PopulateQuestionnaireBoxes()
		{
			lvExistPatQuests.Items.Clear();
			lvExistPatQuests.Columns.Add("Form Name", 200);
			lvExistPatQuests.Columns.Add("Category", 140);

			lvNewPatQuests.Items.Clear();
			lvNewPatQuests.Columns.Add("Form Name", 200);
			lvNewPatQuests.Columns.Add("Category", 140);

			// Only forms whose respondent type is Patient are listed. Each one gets a separate
			// ListViewItem in each list, because an item can belong to only one ListView. The
			// third sub-item holds the form id: it has no column, so it is not shown, and it is
			// what selections are saved and matched by.
			List<QFormRecord> activeForms = QFormRecord.LoadActiveForms(null);
			foreach (QFormRecord record in activeForms)
			{
				if(Rallato.Common.Questionaire.EQFormRespondentTypes.Patient == record.FormRespondentType)
				{
					ListViewItem li = new ListViewItem(record.FormName);

					DefQuestCatRecord cat = new DefQuestCatRecord(record.CategoryId);
						
					string formName		= record.FormName;
					string category		= cat.Description;
					string formId		= record.FormId.ToString();

					li.SubItems.Add(category);
					li.SubItems.Add(formId);

					lvExistPatQuests.Items.Add(li);

					ListViewItem li1 = new ListViewItem(formName);
					li1.SubItems.Add(category);
					li1.SubItems.Add(formId);

					lvNewPatQuests.Items.Add(li1);
				}
			}
		}

		private void PopulateBillingTypesListBox()
		{
			List<DefBillingTypeRecord> records = Rallato.Persist.EntityCollection<DefBillingTypeRecord>.LoadAll();
			foreach (DefBillingTypeRecord record in records)
			{
				// Entries read "DefId. Description", but the saved selection records list
				// positions rather than DefIds, so restoring it relies on the records loading in
				// the same order.
				lbBillingTypes.Items.Add(string.Format("{0}. {1}", record.DefId, record.Description));
			}
		}

		private void PopulateProviderListBox()
		{
			List<ProviderRecord> records = ProviderRecord.LoadByType(Rallato.Common.Progress.EResourceType.Provider);
			foreach (ProviderRecord record in records)
			{
				// Inactive providers are skipped. Primary-class providers go into both lists and
				// all others only into the appointment list; both lists are sorted.
				if(!record.Inactive)
				{
					if(record.Class == Rallato.Common.Progress.ProviderClass.Primary)
						lbPrimaryProv.Items.Add(record.ProviderId);
					lbApptProv.Items.Add(record.ProviderId);
				}
			}
		}

		/// <summary>
		/// Returns "ALL" when the box is ticked, otherwise the selected items each followed by a
		/// comma, e.g. "DR1,DR2,", or an empty string when nothing is selected.
		/// </summary>
		private string GetSelectedItems(ListBox lb, CheckBox cb)
		{
			string selectedItems = string.Empty;
			if(cb.Checked)
				selectedItems = "ALL";
			else
			{
				foreach (string prov in lb.SelectedItems)
				{
					selectedItems += prov + ",";
				}
			}
			return selectedItems;
		}

		/// <summary>
		/// Saves positions, not ids: selecting the first and third types gives "0,2,".
		/// </summary>
		private string GetSelectedBillingTypes() 
		{
			string billingTypes = string.Empty;
			if(cbBTAll.Checked)
				billingTypes = "ALL";
			else
			{
				foreach (int index in lbBillingTypes.SelectedIndices)
				{
					billingTypes += index.ToString();
					billingTypes += ",";
				}
			}

			return billingTypes;
		}

		/// <summary>
		/// Joins the hidden form ids of the selected rows, e.g. "12,40,"; an empty selection gives
		/// an empty string.
		/// </summary>
		private string GetSelectedQuestForms(ListView listview)
		{
			string selectedForms = string.Empty;

			foreach (ListViewItem item in listview.SelectedItems)
			{
				selectedForms += item.SubItems[2].Text + ",";
			}

			return selectedForms;
		}

		private void SelectAll(ListBox lb, bool b)
		{
			for (int i = 0; i < lb.Items.Count; i++)
			{
				// Selects or clears one index at a time, so the list's SelectedIndexChanged
				// handler runs once per item.
				lb.SetSelected(i, b);	
			}
			lb.Refresh();
		}

		private void SetSelectedPrimaryProviders()
		{
			if("ALL" == m_wSettings.PatQuestUploadSettings.primaryProv)
			{
				cbPPAll.Checked = true;
				SelectAll(lbPrimaryProv, true);
			}
			else
			{
				cbPPAll.Checked = false;
				// The trailing comma leaves an empty last piece, which the length check skips; in
				// a MultiSimple list, assigning SelectedItem adds to the selection, so every
				// listed provider ends up selected.
				string [] providers = m_wSettings.PatQuestUploadSettings.primaryProv.Split(',');
				for (int i = 0; i < providers.Length; i++)
				{
					if(providers[i].Length > 0)
						lbPrimaryProv.SelectedItem = providers[i];
				}
			}
		}

		private void SetSelectedApptProviders()
		{
			if("ALL" == m_wSettings.PatQuestUploadSettings.apptProv)
			{
				cbAPAll.Checked = true;
				SelectAll(lbApptProv, true);
			}
			else
			{
				cbAPAll.Checked = false;
				string [] providers = m_wSettings.PatQuestUploadSettings.apptProv.Split(',');
				for (int i = 0; i < providers.Length; i++)
				{
					if(providers[i].Length > 0)
						lbApptProv.SelectedItem = providers[i];
				}
			}
		}

		private void SetSelectedBillingTypes()
		{
			if("ALL" == m_wSettings.PatQuestUploadSettings.billingTypes)
			{
				cbBTAll.Checked = true;
				SelectAll(lbBillingTypes, true);
			}
			else
			{
				cbBTAll.Checked = false;
				// Convert.ToInt32 throws on a piece that is not a number. Positions past the
				// current list length are skipped: with five types, "0,7," selects only position
				// 0.
				string [] types = m_wSettings.PatQuestUploadSettings.billingTypes.Split(',');
				for (int i = 0; i < types.Length; i++)
				{
					if(types[i].Length > 0 
						&& Convert.ToInt32(types[i]) < lbBillingTypes.Items.Count)
						lbBillingTypes.SelectedIndex = Convert.ToInt32(types[i]);
				}
			}
		}

		private void SetSelectedExistQuests()
		{
			// A row is selected only on an exact text match with its form id, so ids of forms no
			// longer listed are ignored.
			string [] forms = m_wSettings.PatQuestUploadSettings.existQuestForms.Split(',');

			foreach (ListViewItem item in lvExistPatQuests.Items)
			{
				for (int i = 0; i < forms.Length; i++)
				{
					if(item.SubItems[2].Text == forms[i])
						item.Selected = true;
				}
			}
		}

		private void SetSelectedNewQuests()
		{
			string [] forms = m_wSettings.PatQuestUploadSettings.newQuestForms.Split(',');

			foreach (ListViewItem item in lvNewPatQuests.Items)
			{
				for (int i = 0; i < forms.Length; i++)
				{
					if(item.SubItems[2].Text == forms[i])
						item.Selected = true;
				}
			}
		}

		/// <summary>
		/// Runs every check and shows a message for each one that fails instead of stopping at the
		/// first, then returns false if any failed.
		/// </summary>
		private bool VerifyData()
		{
			bool status = true;

			if(lvExistPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			if(lvNewPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", 
				"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			if(lbBillingTypes.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Billing Type.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			if(lbPrimaryProv.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Primary Provider.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			if(lbApptProv.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Appointment Provider.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			// Both ends are compared in approximate days: From 2 Week(s) (14) to 1 Month(s) (30)
			// passes, while From 2 Month(s) (60) to 6 Week(s) (42) fails; "Today" is 0, so it
			// passes against any To value.
			int apptFrom = ConvertToDays(cmbApptFromUnits.Text, nudApptFrom.Value);
			int apptTo = ConvertToDays(cmbApptToUnits.Text, nudApptTo.Value);

			if(apptFrom > apptTo)
			{
				MessageBox.Show("'From' date must come before 'To' date.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				status = false;
			}

			return status;
		}

		/// <summary>
		/// A month counts as 30 days and a year as 365. Unit text that matches none of the five
		/// entries yields 0, the same as "Today".
		/// </summary>
		private int ConvertToDays(string units, decimal value)
		{
			int days = Convert.ToInt32(value);
			int nConvert = 0;

			if(units == "Today")
				nConvert = 0;
			else if(units == "Day(s)")
				nConvert = days;
			else if(units == "Week(s)")
				nConvert = days*7;
			else if(units == "Month(s)")
				nConvert = days*30;
			else if(units == "Year(s)")
				nConvert = days*365;

			return nConvert;
		}
		#endregion

		#region Event Handlers

		private void bttnBack_Click(object sender, EventArgs e)
		{
			// Going back is blocked by invalid choices, just like going forward.
			if(VerifyData())
				m_parent.BackHandler(Child.QuestUp);
		}

		private void bttnNext_Click(object sender, EventArgs e)
		{
			if(VerifyData())
				m_parent.NextHandler(Child.QuestUp);
		}

		private void bttnCancel_Click(object sender, EventArgs e)
		{
			// The flag is set before the parent is told, so a later Deactivate cannot save the
			// abandoned choices.
			m_cancelled = true;
			m_parent.CancelHandler();	
		}

		private void PatientUploadPane_Deactivate(object sender, EventArgs e)
		{
			if(!m_cancelled)
			{
				// Settings are saved even when they are invalid; the parent learns of the failure
				// only through noErrorFlag, set after the save.
				m_wSettings.PatQuestUploadSettings.uploadPrevResp		= cbUploadPrevResp.Checked;
				m_wSettings.PatQuestUploadSettings.existQuestForms		= GetSelectedQuestForms(lvExistPatQuests);
				m_wSettings.PatQuestUploadSettings.existQuestMsg		= tbQuestMsg.Text;

				m_wSettings.PatQuestUploadSettings.billingTypes			= GetSelectedBillingTypes();
				m_wSettings.PatQuestUploadSettings.primaryProv			= GetSelectedItems(lbPrimaryProv, cbPPAll);

				m_wSettings.PatQuestUploadSettings.apptFrom				= (int)nudApptFrom.Value;
				m_wSettings.PatQuestUploadSettings.apptFromUnits		= cmbApptFromUnits.Text;
				m_wSettings.PatQuestUploadSettings.apptTo				= (int)nudApptTo.Value;
				m_wSettings.PatQuestUploadSettings.apptToUnits			= cmbApptToUnits.Text;
				m_wSettings.PatQuestUploadSettings.apptProv				= GetSelectedItems(lbApptProv, cbAPAll);

				m_wSettings.PatQuestUploadSettings.newQuestForms		= GetSelectedQuestForms(lvNewPatQuests);
				m_wSettings.PatQuestUploadSettings.newQuestMsg			= tbNewPatQuestMsg.Text;

				m_parent.noErrorFlag	= VerifyData();
			}
		}
		private void llHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The help page address is built from the configured web server, with the page to open
			// passed in a separate go statement.
			string url = "https://" + m_wSettings.webServer + "/outside_login.jsp";
			string goStatement = "goto=ecentral_help" + 
				"&help_url=help/WebSync_Setup_Wizard/WebSync/" + "Questionnaire_Upload.htm";

			BridaToLegacyLink.OpenWebPage(url, goStatement);
		}

		private void lbBillingTypes_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the All box in step with the list: deselecting any item unticks it, and
			// selecting the last unselected item ticks it.
			cbBTAll.Checked = (lbBillingTypes.Items.Count == lbBillingTypes.SelectedItems.Count);
		}

		private void cmbApptFromUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			// With "Today" the count has no effect on ConvertToDays, so the number box is
			// disabled.
			nudApptFrom.Enabled = (cmbApptFromUnits.Text != "Today");
		}

		private void cmbApptToUnits_SelectedIndexChanged(object sender, EventArgs e)
		{
			nudApptTo.Enabled = (cmbApptToUnits.Text != "Today");
		}

		private void PatQuestUploadPane_Load(object sender, EventArgs e)
		{
			// Only on a first run, where no saved selection was restored, is the first row of each
			// list preselected; the rows are already sorted by name.
			if(m_firstTime)
			{
				if(lvNewPatQuests.Items.Count > 0)
					lvNewPatQuests.Items[0].Selected = true;
				if(lvExistPatQuests.Items.Count > 0)
					lvExistPatQuests.Items[0].Selected = true;
			}
		}

		private void lvExistPatQuests_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			lvExistPatQuests.ListViewItemSorter = new ListViewItemCompare(e.Column);
		}

		private void lvExistPatQuests_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only warns and leaves the sixth selection in place; VerifyData is what blocks
			// navigation while more than five are selected.
			if(lvExistPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void lvNewPatQuests_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(lvNewPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", 
					"BridaTo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void lvNewPatQuests_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			lvNewPatQuests.ListViewItemSorter = new ListViewItemCompare(e.Column);
		}

		private void cbAPAll_Click(object sender, EventArgs e)
		{
			// Click fires after the box has toggled, so Checked already holds the new state:
			// ticking selects every provider and unticking clears them all.
			SelectAll(lbApptProv, cbAPAll.Checked);
		}

		private void cbPPAll_Click(object sender, EventArgs e)
		{
			SelectAll(lbPrimaryProv, cbPPAll.Checked);
		}

		private void cbBTAll_Click(object sender, EventArgs e)
		{
			SelectAll(lbBillingTypes, cbBTAll.Checked);
		}

		private void lbPrimaryProv_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbPPAll.Checked = (lbPrimaryProv.Items.Count == lbPrimaryProv.SelectedItems.Count);
		}

		private void lbApptProv_SelectedIndexChanged(object sender, EventArgs e)
		{
			cbAPAll.Checked = (lbApptProv.Items.Count == lbApptProv.SelectedItems.Count);
		}
		#endregion

		#region Windows Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call frees the designer's components container; the base class then
			// disposes the form itself.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label2 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.cbBTAll = new System.Windows.Forms.CheckBox();
			this.lbBillingTypes = new System.Windows.Forms.ListBox();
			this.llHelp = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.cbPPAll = new System.Windows.Forms.CheckBox();
			this.lbPrimaryProv = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lvExistPatQuests = new System.Windows.Forms.ListView();
			this.tbQuestMsg = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbUploadPrevResp = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.rallatoGroupBox4 = new Rallato.Controls.RallatoGroupBox();
			this.cmbApptToUnits = new System.Windows.Forms.ComboBox();
			this.cmbApptFromUnits = new System.Windows.Forms.ComboBox();
			this.nudApptTo = new System.Windows.Forms.NumericUpDown();
			this.nudApptFrom = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.cbAPAll = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.lbApptProv = new System.Windows.Forms.ListBox();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lvNewPatQuests = new System.Windows.Forms.ListView();
			this.tbNewPatQuestMsg = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.rallatoGroupBox1.SuspendLayout();
			this.rallatoGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudApptTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudApptFrom)).BeginInit();
			this.rallatoGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(1, 35);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "From:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Location = new System.Drawing.Point(11, 117);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 13);
			this.label7.TabIndex = 20;
			this.label7.Text = "Billing Type:";
			// 
			// cbBTAll
			// 
			this.cbBTAll.AutoSize = true;
			this.cbBTAll.BackColor = System.Drawing.Color.Transparent;
			this.cbBTAll.Location = new System.Drawing.Point(12, 208);
			this.cbBTAll.Name = "cbBTAll";
			this.cbBTAll.Size = new System.Drawing.Size(37, 17);
			this.cbBTAll.TabIndex = 4;
			this.cbBTAll.Text = "All";
			this.cbBTAll.UseVisualStyleBackColor = false;
			this.cbBTAll.Click += new System.EventHandler(this.cbBTAll_Click);
			// 
			// lbBillingTypes
			// 
			this.lbBillingTypes.FormattingEnabled = true;
			this.lbBillingTypes.Location = new System.Drawing.Point(12, 133);
			this.lbBillingTypes.Name = "lbBillingTypes";
			this.lbBillingTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbBillingTypes.Size = new System.Drawing.Size(230, 69);
			this.lbBillingTypes.TabIndex = 3;
			this.lbBillingTypes.SelectedIndexChanged += new System.EventHandler(this.lbBillingTypes_SelectedIndexChanged);
			// 
			// llHelp
			// 
			this.llHelp.AutoSize = true;
			this.llHelp.BackColor = System.Drawing.Color.Transparent;
			this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llHelp.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.icon_help_with_circle22;
			this.llHelp.Location = new System.Drawing.Point(565, 13);
			this.llHelp.Name = "llHelp";
			this.llHelp.Size = new System.Drawing.Size(30, 24);
			this.llHelp.TabIndex = 2;
			this.llHelp.TabStop = true;
			this.llHelp.Text = "    ";
			this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::Rallato.BridaTo.BraroTix.Properties.Resources.questionnaireTitles;
			this.pictureBox1.Location = new System.Drawing.Point(15, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(231, 71);
			this.pictureBox1.TabIndex = 23;
			this.pictureBox1.TabStop = false;
			// 
			// bttnBack
			// 
			this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnBack.DefaultScheme = true;
			this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnBack.Hint = "";
			this.bttnBack.Location = new System.Drawing.Point(332, 454);
			this.bttnBack.Name = "bttnBack";
			this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnBack.Size = new System.Drawing.Size(76, 23);
			this.bttnBack.TabIndex = 5;
			this.bttnBack.Text = "Back";
			this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
			// 
			// bttnNext
			// 
			this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnNext.DefaultScheme = true;
			this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnNext.Hint = "";
			this.bttnNext.Location = new System.Drawing.Point(414, 454);
			this.bttnNext.Name = "bttnNext";
			this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnNext.Size = new System.Drawing.Size(76, 23);
			this.bttnNext.TabIndex = 0;
			this.bttnNext.Text = "Next";
			this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
			// 
			// bttnCancel
			// 
			this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnCancel.DefaultScheme = true;
			this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnCancel.Hint = "";
			this.bttnCancel.Location = new System.Drawing.Point(514, 454);
			this.bttnCancel.Name = "bttnCancel";
			this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnCancel.Size = new System.Drawing.Size(76, 23);
			this.bttnCancel.TabIndex = 1;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.MiddleCenter;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add(this.cbPPAll);
			this.rallatoGroupBox1.Controls.Add(this.lbPrimaryProv);
			this.rallatoGroupBox1.Controls.Add(this.label6);
			this.rallatoGroupBox1.Controls.Add(this.lvExistPatQuests);
			this.rallatoGroupBox1.Controls.Add(this.tbQuestMsg);
			this.rallatoGroupBox1.Controls.Add(this.label4);
			this.rallatoGroupBox1.Controls.Add(this.cbUploadPrevResp);
			this.rallatoGroupBox1.Controls.Add(this.label3);
			this.rallatoGroupBox1.Controls.Add(this.rallatoGroupBox4);
			this.rallatoGroupBox1.Controls.Add(this.lbBillingTypes);
			this.rallatoGroupBox1.Controls.Add(this.label7);
			this.rallatoGroupBox1.Controls.Add(this.cbBTAll);
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(15, 84);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(572, 230);
			this.rallatoGroupBox1.TabIndex = 3;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Questionnaire Settings For Patients of Record";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.TopLeft;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// cbPPAll
			// 
			this.cbPPAll.AutoSize = true;
			this.cbPPAll.Location = new System.Drawing.Point(256, 209);
			this.cbPPAll.Name = "cbPPAll";
			this.cbPPAll.Size = new System.Drawing.Size(37, 17);
			this.cbPPAll.TabIndex = 6;
			this.cbPPAll.Text = "All";
			this.cbPPAll.UseVisualStyleBackColor = true;
			this.cbPPAll.Click += new System.EventHandler(this.cbPPAll_Click);
			// 
			// lbPrimaryProv
			// 
			this.lbPrimaryProv.FormattingEnabled = true;
			this.lbPrimaryProv.Location = new System.Drawing.Point(256, 133);
			this.lbPrimaryProv.Name = "lbPrimaryProv";
			this.lbPrimaryProv.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbPrimaryProv.Size = new System.Drawing.Size(62, 69);
			this.lbPrimaryProv.Sorted = true;
			this.lbPrimaryProv.TabIndex = 5;
			this.lbPrimaryProv.SelectedIndexChanged += new System.EventHandler(this.lbPrimaryProv_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(253, 117);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 13);
			this.label6.TabIndex = 26;
			this.label6.Text = "Prov 1:";
			// 
			// lvExistPatQuests
			// 
			this.lvExistPatQuests.FullRowSelect = true;
			this.lvExistPatQuests.HideSelection = false;
			this.lvExistPatQuests.Location = new System.Drawing.Point(12, 37);
			this.lvExistPatQuests.Name = "lvExistPatQuests";
			this.lvExistPatQuests.Size = new System.Drawing.Size(363, 75);
			this.lvExistPatQuests.TabIndex = 1;
			this.lvExistPatQuests.UseCompatibleStateImageBehavior = false;
			this.lvExistPatQuests.View = System.Windows.Forms.View.Details;
			this.lvExistPatQuests.SelectedIndexChanged += new System.EventHandler(this.lvExistPatQuests_SelectedIndexChanged);
			this.lvExistPatQuests.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvExistPatQuests_ColumnClick);
			// 
			// tbQuestMsg
			// 
			this.tbQuestMsg.Location = new System.Drawing.Point(385, 37);
			this.tbQuestMsg.MaxLength = 1000;
			this.tbQuestMsg.Multiline = true;
			this.tbQuestMsg.Name = "tbQuestMsg";
			this.tbQuestMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbQuestMsg.Size = new System.Drawing.Size(174, 75);
			this.tbQuestMsg.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(382, 21);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(121, 13);
			this.label4.TabIndex = 23;
			this.label4.Text = "Questionnaire Message:";
			// 
			// cbUploadPrevResp
			// 
			this.cbUploadPrevResp.AutoSize = true;
			this.cbUploadPrevResp.Location = new System.Drawing.Point(209, 20);
			this.cbUploadPrevResp.Name = "cbUploadPrevResp";
			this.cbUploadPrevResp.Size = new System.Drawing.Size(160, 17);
			this.cbUploadPrevResp.TabIndex = 0;
			this.cbUploadPrevResp.Text = "Upload Previous Responses";
			this.cbUploadPrevResp.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(139, 13);
			this.label3.TabIndex = 21;
			this.label3.Text = "Select Questionnaire Forms:";
			// 
			// rallatoGroupBox4
			// 
			this.rallatoGroupBox4.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox4.Controls.Add(this.cmbApptToUnits);
			this.rallatoGroupBox4.Controls.Add(this.cmbApptFromUnits);
			this.rallatoGroupBox4.Controls.Add(this.nudApptTo);
			this.rallatoGroupBox4.Controls.Add(this.nudApptFrom);
			this.rallatoGroupBox4.Controls.Add(this.label8);
			this.rallatoGroupBox4.Controls.Add(this.cbAPAll);
			this.rallatoGroupBox4.Controls.Add(this.label9);
			this.rallatoGroupBox4.Controls.Add(this.lbApptProv);
			this.rallatoGroupBox4.Controls.Add(this.label2);
			this.rallatoGroupBox4.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox4.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox4.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox4.Location = new System.Drawing.Point(329, 118);
			this.rallatoGroupBox4.Name = "rallatoGroupBox4";
			this.rallatoGroupBox4.Size = new System.Drawing.Size(230, 108);
			this.rallatoGroupBox4.TabIndex = 7;
			this.rallatoGroupBox4.TabStop = false;
			this.rallatoGroupBox4.Text = "Select Appointment Range";
			this.rallatoGroupBox4.TextOrientation = Rallato.Controls.ETextOrientation.TopLeft;
			this.rallatoGroupBox4.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox4.UseBackgroundGradientInTitle = false;
			// 
			// cmbApptToUnits
			// 
			this.cmbApptToUnits.FormattingEnabled = true;
			this.cmbApptToUnits.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)",
            "Month(s)",
            "Year(s)",
            "Today"});
			this.cmbApptToUnits.Location = new System.Drawing.Point(81, 55);
			this.cmbApptToUnits.Name = "cmbApptToUnits";
			this.cmbApptToUnits.Size = new System.Drawing.Size(73, 21);
			this.cmbApptToUnits.TabIndex = 3;
			this.cmbApptToUnits.SelectedIndexChanged += new System.EventHandler(this.cmbApptToUnits_SelectedIndexChanged);
			// 
			// cmbApptFromUnits
			// 
			this.cmbApptFromUnits.FormattingEnabled = true;
			this.cmbApptFromUnits.Items.AddRange(new object[] {
            "Day(s)",
            "Week(s)",
            "Month(s)",
            "Year(s)",
            "Today"});
			this.cmbApptFromUnits.Location = new System.Drawing.Point(81, 32);
			this.cmbApptFromUnits.Name = "cmbApptFromUnits";
			this.cmbApptFromUnits.Size = new System.Drawing.Size(73, 21);
			this.cmbApptFromUnits.TabIndex = 1;
			this.cmbApptFromUnits.SelectedIndexChanged += new System.EventHandler(this.cmbApptFromUnits_SelectedIndexChanged);
			// 
			// nudApptTo
			// 
			this.nudApptTo.Location = new System.Drawing.Point(35, 55);
			this.nudApptTo.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nudApptTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudApptTo.Name = "nudApptTo";
			this.nudApptTo.Size = new System.Drawing.Size(40, 20);
			this.nudApptTo.TabIndex = 2;
			this.nudApptTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// nudApptFrom
			// 
			this.nudApptFrom.Location = new System.Drawing.Point(35, 32);
			this.nudApptFrom.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nudApptFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudApptFrom.Name = "nudApptFrom";
			this.nudApptFrom.Size = new System.Drawing.Size(40, 20);
			this.nudApptFrom.TabIndex = 0;
			this.nudApptFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.BackColor = System.Drawing.Color.Transparent;
			this.label8.Location = new System.Drawing.Point(11, 58);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(23, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "To:";
			// 
			// cbAPAll
			// 
			this.cbAPAll.AutoSize = true;
			this.cbAPAll.Location = new System.Drawing.Point(162, 90);
			this.cbAPAll.Name = "cbAPAll";
			this.cbAPAll.Size = new System.Drawing.Size(37, 17);
			this.cbAPAll.TabIndex = 5;
			this.cbAPAll.Text = "All";
			this.cbAPAll.UseVisualStyleBackColor = true;
			this.cbAPAll.Click += new System.EventHandler(this.cbAPAll_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(161, 17);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(63, 13);
			this.label9.TabIndex = 12;
			this.label9.Text = "Appt Prov:  ";
			// 
			// lbApptProv
			// 
			this.lbApptProv.FormattingEnabled = true;
			this.lbApptProv.Location = new System.Drawing.Point(162, 32);
			this.lbApptProv.Name = "lbApptProv";
			this.lbApptProv.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbApptProv.Size = new System.Drawing.Size(62, 56);
			this.lbApptProv.Sorted = true;
			this.lbApptProv.TabIndex = 4;
			this.lbApptProv.SelectedIndexChanged += new System.EventHandler(this.lbApptProv_SelectedIndexChanged);
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add(this.label5);
			this.rallatoGroupBox2.Controls.Add(this.label1);
			this.rallatoGroupBox2.Controls.Add(this.lvNewPatQuests);
			this.rallatoGroupBox2.Controls.Add(this.tbNewPatQuestMsg);
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Gradient;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(15, 320);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(572, 125);
			this.rallatoGroupBox2.TabIndex = 4;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Questionnaire Settings For New Patients";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.TopLeft;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(11, 17);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(139, 13);
			this.label5.TabIndex = 25;
			this.label5.Text = "Select Questionnaire Forms:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(382, 17);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 13);
			this.label1.TabIndex = 24;
			this.label1.Text = "Questionnaire Message:";
			// 
			// lvNewPatQuests
			// 
			this.lvNewPatQuests.FullRowSelect = true;
			this.lvNewPatQuests.HideSelection = false;
			this.lvNewPatQuests.Location = new System.Drawing.Point(12, 33);
			this.lvNewPatQuests.Name = "lvNewPatQuests";
			this.lvNewPatQuests.Size = new System.Drawing.Size(363, 77);
			this.lvNewPatQuests.TabIndex = 0;
			this.lvNewPatQuests.UseCompatibleStateImageBehavior = false;
			this.lvNewPatQuests.View = System.Windows.Forms.View.Details;
			this.lvNewPatQuests.SelectedIndexChanged += new System.EventHandler(this.lvNewPatQuests_SelectedIndexChanged);
			this.lvNewPatQuests.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvNewPatQuests_ColumnClick);
			// 
			// tbNewPatQuestMsg
			// 
			this.tbNewPatQuestMsg.Location = new System.Drawing.Point(385, 33);
			this.tbNewPatQuestMsg.MaxLength = 1000;
			this.tbNewPatQuestMsg.Multiline = true;
			this.tbNewPatQuestMsg.Name = "tbNewPatQuestMsg";
			this.tbNewPatQuestMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbNewPatQuestMsg.Size = new System.Drawing.Size(174, 77);
			this.tbNewPatQuestMsg.TabIndex = 1;
			// 
			// PatQuestUploadPane
			// 
			this.AcceptButton = this.bttnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.BackgroundImage = global::Rallato.BridaTo.BraroTix.Properties.Resources.WizBkgWtrMrk;
			this.CancelButton = this.bttnCancel;
			this.ClientSize = new System.Drawing.Size(620, 487);
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.bttnBack);
			this.Controls.Add(this.bttnNext);
			this.Controls.Add(this.bttnCancel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.llHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PatQuestUploadPane";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Deactivate += new System.EventHandler(this.PatientUploadPane_Deactivate);
			this.Load += new System.EventHandler(this.PatQuestUploadPane_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.rallatoGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox1.PerformLayout();
			this.rallatoGroupBox4.ResumeLayout(false);
			this.rallatoGroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudApptTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudApptFrom)).EndInit();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
