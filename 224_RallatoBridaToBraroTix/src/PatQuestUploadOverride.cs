/*
 * Shows a fixed dialog that collects upload filters and then starts a patient questionnaire
 * download followed by an upload. The filters are a patient name range, an appointment date range,
 * primary and appointment providers, billing types, forms for existing and new patients, and two
 * messages. The constructor fills the lists from stored records, selects everything, and sets
 * default dates and messages. Paired handlers keep each "All" check box in step with its list box.
 * On Upload, Verify gates the run, the selections are flattened into strings, and the download
 * result and upload result together decide the final message.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.BridaTo.BraroTix
{
	/// <summary>
	/// Summary description for PatQuestsUploadOverride.
	/// </summary>
	public class PatQuestUploadOverride : System.Windows.Forms.Form
	{
		/// <summary>
		/// Dispose releases this container only when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Rallato.CustomControl.PinkieControls.ButtonXP btnCancel;
		private Rallato.CustomControl.PinkieControls.ButtonXP btnUpload;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tbPatTo;
		private System.Windows.Forms.Label label2;
		private Rallato.CustomControl.PinkieControls.ButtonXP btnPatTo;
		private System.Windows.Forms.TextBox tbPatFrom;
		private Rallato.CustomControl.PinkieControls.ButtonXP btnPatFrom;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox cbUploadPrevResp;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbQuestMsg;
		private System.Windows.Forms.CheckBox cbBTAll;
		private System.Windows.Forms.ListBox lbBillingTypes;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ListBox lbPrimaryProv;
		private System.Windows.Forms.CheckBox cbPPAll;
		private System.Windows.Forms.DateTimePicker dtpTo;
		private System.Windows.Forms.DateTimePicker dtpFrom;
		private System.Windows.Forms.CheckBox cbAPAll;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListBox lbApptProv;
		private System.Windows.Forms.TextBox tbNewPatQuestMsg;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Each row in either list view carries a third subitem holding the form's FormId text.
		/// Only two columns are added, so that subitem is not displayed, but btnUpload_Click reads
		/// it back through SubItems[2].
		/// </summary>
		private System.Windows.Forms.ListView lvExistPatQuests;
		private System.Windows.Forms.ListView lvNewPatQuests;

		/// <summary>
		/// Constructor
		/// </summary>
		public PatQuestUploadOverride()
		{
			// Must run first, because every control used below is created here.
			InitializeComponent();

			// The lists have to be filled before the SelectAll calls further down, since SelectAll
			// only walks the items that are already present.
			PopulateBillingTypesListBox();

			PopulateProviderListBox();



			// Populates the dialog's list views
			PopulateQuestionnaireBoxes();

			// The column-click handlers later replace this comparer with one built from the
			// clicked column index.
			lvNewPatQuests.ListViewItemSorter = new ListViewItemCompare(0);
			lvExistPatQuests.ListViewItemSorter = new ListViewItemCompare(0);

			//set them all checked by default
			cbAPAll.Checked = true;
			// Setting Checked from code does not raise Click, so the handlers wired to Click do
			// not run here; the SelectAll calls below do the highlighting instead.
			cbBTAll.Checked = true;
			cbPPAll.Checked = true;

			//now highlight all rows for each list
			SelectAll(lbBillingTypes, true);
			SelectAll(lbApptProv, true);
			SelectAll(lbPrimaryProv, true);

			//Set some defaults for the appt. date range selection
			dtpFrom.Text = System.DateTime.Now.AddDays(1).ToShortDateString();
			dtpTo.Text = System.DateTime.Now.AddDays(21).ToShortDateString();

			//default the check box
			cbUploadPrevResp.Checked = true;

            // Both default messages can be edited and are passed unchanged to PatQuestUpload.
            tbQuestMsg.Text = "We have made it easier for you to fill out forms for our office.  To fill out a patient form, please click on the name of the form below";

            tbNewPatQuestMsg.Text = "We are delighted to welcome you to our practice and are pleased that you chose us to serve your dental needs.";
		}
		#region Questionnaire support
		/// <summary>
		/// The MVP is to get the questionnaire names and GUIDs & store in our listbox
		/// </summary>
		private void PopulateQuestionnaireBoxes()
		{
			//Clear all items from list views
			lvExistPatQuests.Items.Clear();
			// Items.Clear leaves existing columns in place, so each call to this method adds two
			// more columns.
			lvExistPatQuests.Columns.Add("Form Name",200);
			lvExistPatQuests.Columns.Add("Category",140);

			//Clear all items from list views
			lvNewPatQuests.Items.Clear();
			lvNewPatQuests.Columns.Add("Form Name",200);
			lvNewPatQuests.Columns.Add("Category",140);

			System.Collections.Generic.List<Rallato.PORep.Questionaire.QFormRecord> alActiveFormsList = Rallato.PORep.Questionaire.QFormRecord.LoadActiveForms(null);

			string tmpString;
			foreach (Rallato.PORep.Questionaire.QFormRecord frm in alActiveFormsList)
			{
				// Only patient-respondent forms are listed. Each one is added to both list views
				// as a separate ListViewItem, because a single item cannot belong to two list
				// views.
				if (frm.FormRespondentType==Rallato.Common.Questionaire.EQFormRespondentTypes.Patient)
				{
					ListViewItem lvi = new ListViewItem(frm.FormName);

					// One category record is constructed for every listed form, and its
					// Description fills the Category column.
					Rallato.PORep.Misc.DefQuestCatRecord defCatRec = new Rallato.PORep.Misc.DefQuestCatRecord(frm.CategoryId);
					tmpString = defCatRec.Description;


					string formName = frm.FormName;
					string catDesc =  tmpString;
					string guid = frm.FormId.ToString();
					lvi.SubItems.Add(catDesc);
					lvi.SubItems.Add(guid);
					lvExistPatQuests.Items.Add(lvi);
					ListViewItem lvNewPatI = new ListViewItem(formName);
					lvNewPatI.SubItems.Add(catDesc);
					lvNewPatI.SubItems.Add(guid);
					lvNewPatQuests.Items.Add(lvNewPatI);
				}
			}
		}
		#endregion
		#region Private Methods
		private void PopulateBillingTypesListBox()
		{
			Array billTypeRcdArray;
			string tmpString;

			// Each entry reads "DefId. Description". The list box is not sorted, so positions
			// follow the order LoadAll returned, and those positions are what
			// GetSelectedBillingTypes sends.
			billTypeRcdArray = Rallato.Persist.EntityCollection<Rallato.PORep.Misc.DefBillingTypeRecord>.LoadAll().ToArray();

			foreach(Rallato.PORep.Misc.DefBillingTypeRecord currBillTypeRcd in billTypeRcdArray )
			{
				tmpString = String.Format("{0}. {1}",currBillTypeRcd.DefId, currBillTypeRcd.Description);
				lbBillingTypes.Items.Add(tmpString);
			}//	foreach
		}

		private void PopulateProviderListBox()
		{
			Array provRcdArray;

			// A primary provider goes into both list boxes, and every other provider goes only
			// into the appointment list. Both boxes are Sorted, and GetSelectedItems reads their
			// entries back as strings.
			provRcdArray = Rallato.Persist.EntityCollection<Rallato.PORep.Practice.ProviderRecord>.LoadAll().ToArray();

			foreach(Rallato.PORep.Practice.ProviderRecord provRcd in provRcdArray )
			{
				if(provRcd.ProviderType == Rallato.Common.Progress.EProviderType.PrimaryProvider)
				{
					//Populate primary provider list box
					lbPrimaryProv.Items.Add(provRcd.ProviderId);
				}
				//every provider goes into the appt provider list box
				lbApptProv.Items.Add(provRcd.ProviderId);
				
			}//	foreach

			return;
		}




		#endregion
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Builds the upload parameters only after Verify passes. It then runs the download,
		/// constructs PatQuestUpload from the current control values, and runs the upload.
		/// </summary>
		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			string primProvs;
			string apptProvs;
			string billTypes;
			string existQuestGUIDs;
			string newQuestGUIDs;

			//verify that all has been well done.
			if(Verify() == false)
			{
				//bail out
				return;
			}//	if

			// Each value is "<ALL>" when the matching All box is checked; otherwise it is a
			// comma-terminated list such as "P1,P3,".
			primProvs = GetSelectedItems(lbPrimaryProv, cbPPAll);
			apptProvs = GetSelectedItems(lbApptProv, cbAPAll);
			billTypes = GetSelectedBillingTypes();

			// Collects the hidden FormId of each selected row with a trailing comma, for example
			// "id1,id2,". The result stays empty when nothing is selected, because Verify does not
			// require a form.
			existQuestGUIDs = String.Empty;
			foreach (System.Windows.Forms.ListViewItem lvi in lvExistPatQuests.SelectedItems)
				existQuestGUIDs += lvi.SubItems[2].Text + ",";

			newQuestGUIDs = String.Empty;
			foreach (System.Windows.Forms.ListViewItem lvi in lvNewPatQuests.SelectedItems)
				newQuestGUIDs += lvi.SubItems[2].Text + ",";

			// The download runs before the upload object is built, and its result is held until
			// the combined check below.
			Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestDownload q = new Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestDownload();
			bool bDLSuccess = true;
			bDLSuccess = q.DownloadQuests();

			//instantiate the observer class
			//give it the date range, from-to patient id's
			Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestUpload uq = new Rallato.BridaTo.BraroTix.UploadFuncs.PatQuestUpload(tbPatFrom.Text,
                tbPatTo.Text,dtpFrom.Text,dtpTo.Text,primProvs,apptProvs,billTypes,newQuestGUIDs,existQuestGUIDs,cbUploadPrevResp.Checked,tbQuestMsg.Text,tbNewPatQuestMsg.Text);


			// The non-short-circuit & makes UploadQuests run whatever bDLSuccess holds.
			if (uq.UploadQuests() & bDLSuccess)
			{
				// The success message appears only when both the download and the upload returned
				// true.
				MessageBox.Show("Questionnaire upload complete", "Pelnero Patient Questionnaire");
			}
			else
				MessageBox.Show("Questionnaire upload error", "Pelnero Patient Questionnaire",
					MessageBoxButtons.OK,MessageBoxIcon.Error);

			// After any attempt the button reads Close. It still closes the dialog, both through
			// its handler and as the form's CancelButton.
			btnCancel.Text="Close";
		}

		/// <summary>
		/// A checked box wins over the actual selection. With the box cleared, each selected entry
		/// is appended with a trailing comma, so two selections produce "A,B,".
		/// </summary>
		private string GetSelectedItems(ListBox lb, CheckBox cb)
		{
			//what items were selected?
			//populate return string with constructed string
			string selItems = String.Empty;
			if (cb.Checked)
			{
				selItems = "<ALL>";
			}
			else
			{
				foreach(string s in lb.SelectedItems)
				{
					selItems += (s+ ",");
				}
			}

			return(selItems);
		}
		/// <summary>
		/// Sends list positions, not DefId values. For example, selecting the first and third
		/// entries gives "0,2,".
		/// </summary>
		private string GetSelectedBillingTypes()
		{
			//what items were selected?
			//populate return string with constructed string
			string selItems = String.Empty;
			if (this.cbBTAll.Checked)
			{
				selItems = "<ALL>";
			}
			else
			{
				foreach(int i in this.lbBillingTypes.SelectedIndices)
				{
					selItems += i.ToString();
					selItems += ",";
				}
			}

			return(selItems);
		}

		/// <summary>
		/// A chosen patient is written as "Last, First Middle". Cancelling the picker resets the
		/// field to "&lt;ALL&gt;", and the text box also accepts typed names.
		/// </summary>
		private void btnPatFrom_Click(object sender, System.EventArgs e)
		{
			Rallato.POAssist.Patient p=null;
			bool isSelect = false;

			// Launch the common select patient form
			Rallato.Shared.Forms.SelectPatientForm.Launch(out p,out isSelect,
				Rallato.Shared.Legacy.Password.GetLoggedUserId());

			// If patient was selected, update the patient name		
			if(isSelect == true)
			{
				this.tbPatFrom.Text = p.LastName + ", " + p.FirstName + " " + p.MiddleName;
			}
			else
			{
				this.tbPatFrom.Text = "<ALL>";
			}
		}

		/// <summary>
		/// Fills the To field the same way, then compares it with From using culture-aware
		/// CompareTo. An out-of-order pair only raises a notice here; the values stay and Verify
		/// blocks the upload later.
		/// </summary>
		private void btnPatTo_Click(object sender, System.EventArgs e)
		{
			Rallato.POAssist.Patient p=null;
			bool isSelect = false;

			// Launch the common select patient form
			Rallato.Shared.Forms.SelectPatientForm.Launch(out p,out isSelect,
				Rallato.Shared.Legacy.Password.GetLoggedUserId());

			
			// If patient was selected, update the patient name		
			if(isSelect == true)
			{
				this.tbPatTo.Text = p.LastName + ", " + p.FirstName + " " + p.MiddleName;
			}
			else
			{
				this.tbPatTo.Text = "<ALL>";
			}

			//check ptpLogTo VS ptpLogFrom
			if ((tbPatFrom.Text.CompareTo(tbPatTo.Text) > 0) &&
				(tbPatTo.Text != "<ALL>") && (tbPatFrom.Text != "<ALL>"))
			{
				MessageBox.Show("'From' name must come before 'To' name",
					"BridaTo",MessageBoxButtons.OK,MessageBoxIcon.Information);

			}
		}

		/// <summary>
		/// Each SetSelected call raises SelectedIndexChanged, so the matching All box is recomputed
		/// after every row and ends up reflecting the full selection.
		/// </summary>
		private void SelectAll(ListBox lb, bool bSelect)
		{
			int i;

			for(i=0; i < lb.Items.Count; i++)
			{
				lb.SetSelected(i, bSelect);
			}
			lb.Refresh();
		}

		/// <summary>
		/// Keeps the All box honest against manual selection: 4 items with 3 selected clears it,
		/// and 4 of 4 sets it. An empty list counts as all selected.
		/// </summary>
		private void lbBillingTypes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cbBTAll.Checked = (lbBillingTypes.Items.Count == lbBillingTypes.SelectedItems.Count);
		}

		private void lbPrimaryProv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cbPPAll.Checked = (lbPrimaryProv.Items.Count == lbPrimaryProv.SelectedItems.Count);
		}

		private void lbApptProv_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			cbAPAll.Checked = (lbApptProv.Items.Count == lbApptProv.SelectedItems.Count);
		}


		/// <summary>
		/// Click fires after the check box has toggled itself, so Checked already holds the new
		/// state to apply.
		/// </summary>
		private void cbBTAll_Click(object sender, System.EventArgs e)
		{
			SelectAll(lbBillingTypes, cbBTAll.Checked);
		}

		private void cbPPAll_Click(object sender, System.EventArgs e)
		{
			SelectAll(lbPrimaryProv, cbPPAll.Checked);
		}

		private void cbAPAll_Click(object sender, System.EventArgs e)
		{
			SelectAll(lbApptProv, cbAPAll.Checked);
		}

		private void lvNewPatQuests_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			lvNewPatQuests.ListViewItemSorter = new ListViewItemCompare(e.Column);
		}

		private void lvExistPatQuests_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			lvExistPatQuests.ListViewItemSorter = new ListViewItemCompare(e.Column);
		}

		/// <summary>
		/// Only warns; the extra selection stays, and Verify refuses the upload while more than
		/// five forms are selected.
		/// </summary>
		private void lvExistPatQuests_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvExistPatQuests.SelectedItems.Count > 5)
				MessageBox.Show("Only five questionnaires may be selected for upload.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		private void lvNewPatQuests_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvNewPatQuests.SelectedItems.Count > 5)
				MessageBox.Show("Only five questionnaires may be selected for upload.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
		}

		/// <summary>
		/// Runs every check without stopping at the first failure, so several notices can appear in
		/// a row, and returns false if any check failed. Dates that are equal pass, because only
		/// From later than To is rejected.
		/// </summary>
		private bool Verify()
		{
			bool verifySuccess = true;

			//given our current structure, we cannot select more than five to upload
			if (lvExistPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				verifySuccess = false;
			}

			//given our current structure, we cannot select more than five to upload
			if (lvNewPatQuests.SelectedItems.Count > 5)
			{
				MessageBox.Show("Only five questionnaires may be selected for upload.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				verifySuccess = false;
			}

			//now check if any items are selected from each listbox
			if(this.lbBillingTypes.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Billing Type.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				verifySuccess = false;
			}

			if(this.lbPrimaryProv.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Primary Provider.", "BridaTo",
					MessageBoxButtons.OK,MessageBoxIcon.Information);
				verifySuccess = false;
			}

			if(this.lbApptProv.SelectedItems.Count == 0)
			{
				MessageBox.Show("You must select at least one Appointment Provider.", "BridaTo",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
				verifySuccess = false;
			}

			//check ptpLogTo VS ptpLogFrom
			if ((tbPatFrom.Text.CompareTo(tbPatTo.Text) > 0) &&
				(tbPatTo.Text != "<ALL>") && (tbPatFrom.Text != "<ALL>"))
			{
				MessageBox.Show("'From' name must come before 'To' name.",
					"BridaTo",MessageBoxButtons.OK,MessageBoxIcon.Information);
				verifySuccess = false;
			}


			//Check TO Date is different from FROM Date
			if (Convert.ToDateTime(dtpFrom.Text) > Convert.ToDateTime(dtpTo.Text))
			{
				MessageBox.Show("'From' date must come before 'To' date.",
					"BridaTo",MessageBoxButtons.OK,MessageBoxIcon.Information);

				verifySuccess = false;
			}
			return(verifySuccess);
		}

		/// <summary>
		/// Runs when the form loads, after the constructor has filled the lists, and selects the
		/// item at index 0 in each list view so that one form per group is chosen by default.
		/// </summary>
		private void PatQuestUploadOverride_Load(object sender, System.EventArgs e)
		{
			if (lvNewPatQuests.Items.Count > 0)
				lvNewPatQuests.Items[0].Selected = true;
			if (lvExistPatQuests.Items.Count > 0)
				lvExistPatQuests.Items[0].Selected = true;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class handles
			// the rest in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.btnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.btnUpload = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbPatTo = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btnPatTo = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.tbPatFrom = new System.Windows.Forms.TextBox();
			this.btnPatFrom = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lvExistPatQuests = new System.Windows.Forms.ListView();
			this.cbPPAll = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.cbAPAll = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.lbApptProv = new System.Windows.Forms.ListBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.lbPrimaryProv = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbBTAll = new System.Windows.Forms.CheckBox();
			this.lbBillingTypes = new System.Windows.Forms.ListBox();
			this.tbQuestMsg = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cbUploadPrevResp = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvNewPatQuests = new System.Windows.Forms.ListView();
			this.tbNewPatQuestMsg = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.btnCancel.DefaultScheme = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Hint = "";
			this.btnCancel.Location = new System.Drawing.Point(515, 539);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.btnCancel.Size = new System.Drawing.Size(77, 27);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonXP.Alignments.Center;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnUpload
			// 
			this.btnUpload.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.btnUpload.DefaultScheme = true;
			this.btnUpload.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnUpload.Hint = "";
			this.btnUpload.Location = new System.Drawing.Point(414, 539);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.btnUpload.Size = new System.Drawing.Size(77, 27);
			this.btnUpload.TabIndex = 1;
			this.btnUpload.Text = "Upload";
			this.btnUpload.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonXP.Alignments.Center;
			this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbPatTo);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnPatTo);
			this.groupBox1.Controls.Add(this.tbPatFrom);
			this.groupBox1.Controls.Add(this.btnPatFrom);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(13, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(579, 54);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Patient";
			// 
			// tbPatTo
			// 
			this.tbPatTo.Location = new System.Drawing.Point(346, 20);
			this.tbPatTo.Name = "tbPatTo";
			this.tbPatTo.Size = new System.Drawing.Size(190, 20);
			this.tbPatTo.TabIndex = 6;
			this.tbPatTo.Text = "<ALL>";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(317, 23);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "To:";
			// 
			// btnPatTo
			// 
			this.btnPatTo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.btnPatTo.DefaultScheme = true;
			this.btnPatTo.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPatTo.Hint = "";
			this.btnPatTo.Location = new System.Drawing.Point(542, 20);
			this.btnPatTo.Name = "btnPatTo";
			this.btnPatTo.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.btnPatTo.Size = new System.Drawing.Size(31, 20);
			this.btnPatTo.TabIndex = 4;
			this.btnPatTo.Text = ">...";
			this.btnPatTo.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonXP.Alignments.Center;
			this.btnPatTo.Click += new System.EventHandler(this.btnPatTo_Click);
			// 
			// tbPatFrom
			// 
			this.tbPatFrom.Location = new System.Drawing.Point(56, 20);
			this.tbPatFrom.Name = "tbPatFrom";
			this.tbPatFrom.Size = new System.Drawing.Size(190, 20);
			this.tbPatFrom.TabIndex = 1;
			this.tbPatFrom.Text = "<ALL>";
			// 
			// btnPatFrom
			// 
			this.btnPatFrom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(236)), ((System.Byte)(233)), ((System.Byte)(216)));
			this.btnPatFrom.DefaultScheme = true;
			this.btnPatFrom.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnPatFrom.Hint = "";
			this.btnPatFrom.Location = new System.Drawing.Point(252, 20);
			this.btnPatFrom.Name = "btnPatFrom";
			this.btnPatFrom.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.btnPatFrom.Size = new System.Drawing.Size(31, 20);
			this.btnPatFrom.TabIndex = 3;
			this.btnPatFrom.Text = ">...";
			this.btnPatFrom.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonXP.Alignments.Center;
			this.btnPatFrom.Click += new System.EventHandler(this.btnPatFrom_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(17, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "From:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lvExistPatQuests);
			this.groupBox2.Controls.Add(this.cbPPAll);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Controls.Add(this.lbPrimaryProv);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.cbBTAll);
			this.groupBox2.Controls.Add(this.lbBillingTypes);
			this.groupBox2.Controls.Add(this.tbQuestMsg);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.cbUploadPrevResp);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Location = new System.Drawing.Point(13, 74);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(579, 281);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Questionnaire For Patients of Record";
			// 
			// lvExistPatQuests
			// 
			this.lvExistPatQuests.FullRowSelect = true;
			this.lvExistPatQuests.HideSelection = false;
			this.lvExistPatQuests.Location = new System.Drawing.Point(10, 37);
			this.lvExistPatQuests.Name = "lvExistPatQuests";
			this.lvExistPatQuests.Size = new System.Drawing.Size(363, 108);
			this.lvExistPatQuests.TabIndex = 12;
			this.lvExistPatQuests.UseCompatibleStateImageBehavior = false;
			this.lvExistPatQuests.View = System.Windows.Forms.View.Details;
			this.lvExistPatQuests.SelectedIndexChanged += new System.EventHandler(this.lvExistPatQuests_SelectedIndexChanged);
			this.lvExistPatQuests.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvExistPatQuests_ColumnClick);
			// 
			// cbPPAll
			// 
			this.cbPPAll.AutoSize = true;
			this.cbPPAll.Location = new System.Drawing.Point(243, 258);
			this.cbPPAll.Name = "cbPPAll";
			this.cbPPAll.Size = new System.Drawing.Size(37, 17);
			this.cbPPAll.TabIndex = 11;
			this.cbPPAll.Text = "All";
			this.cbPPAll.UseVisualStyleBackColor = true;
			this.cbPPAll.Click += new System.EventHandler(this.cbPPAll_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.dtpTo);
			this.groupBox4.Controls.Add(this.dtpFrom);
			this.groupBox4.Controls.Add(this.cbAPAll);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.lbApptProv);
			this.groupBox4.Controls.Add(this.label8);
			this.groupBox4.Controls.Add(this.label7);
			this.groupBox4.Location = new System.Drawing.Point(320, 154);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(253, 121);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Select Appointment Range";
			// 
			// dtpTo
			// 
			this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpTo.Location = new System.Drawing.Point(45, 54);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.Size = new System.Drawing.Size(113, 20);
			this.dtpTo.TabIndex = 12;
			// 
			// dtpFrom
			// 
			this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpFrom.Location = new System.Drawing.Point(45, 25);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.Size = new System.Drawing.Size(113, 20);
			this.dtpFrom.TabIndex = 11;
			// 
			// cbAPAll
			// 
			this.cbAPAll.AutoSize = true;
			this.cbAPAll.Location = new System.Drawing.Point(171, 100);
			this.cbAPAll.Name = "cbAPAll";
			this.cbAPAll.Size = new System.Drawing.Size(37, 17);
			this.cbAPAll.TabIndex = 10;
			this.cbAPAll.Text = "All";
			this.cbAPAll.UseVisualStyleBackColor = true;
			this.cbAPAll.Click += new System.EventHandler(this.cbAPAll_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(168, 9);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(57, 13);
			this.label9.TabIndex = 9;
			this.label9.Text = "Appt Prov:";
			// 
			// lbApptProv
			// 
			this.lbApptProv.FormattingEnabled = true;
			this.lbApptProv.Location = new System.Drawing.Point(171, 25);
			this.lbApptProv.Name = "lbApptProv";
			this.lbApptProv.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbApptProv.Size = new System.Drawing.Size(62, 69);
			this.lbApptProv.Sorted = true;
			this.lbApptProv.TabIndex = 7;
			this.lbApptProv.SelectedIndexChanged += new System.EventHandler(this.lbApptProv_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 54);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(23, 13);
			this.label8.TabIndex = 6;
			this.label8.Text = "To:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(33, 13);
			this.label7.TabIndex = 1;
			this.label7.Text = "From:";
			// 
			// lbPrimaryProv
			// 
			this.lbPrimaryProv.FormattingEnabled = true;
			this.lbPrimaryProv.Location = new System.Drawing.Point(243, 170);
			this.lbPrimaryProv.Name = "lbPrimaryProv";
			this.lbPrimaryProv.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbPrimaryProv.Size = new System.Drawing.Size(62, 82);
			this.lbPrimaryProv.Sorted = true;
			this.lbPrimaryProv.TabIndex = 9;
			this.lbPrimaryProv.SelectedIndexChanged += new System.EventHandler(this.lbPrimaryProv_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(242, 154);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(41, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Prov 1:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(7, 154);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(64, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Billing Type:";
			// 
			// cbBTAll
			// 
			this.cbBTAll.AutoSize = true;
			this.cbBTAll.Location = new System.Drawing.Point(10, 258);
			this.cbBTAll.Name = "cbBTAll";
			this.cbBTAll.Size = new System.Drawing.Size(37, 17);
			this.cbBTAll.TabIndex = 6;
			this.cbBTAll.Text = "All";
			this.cbBTAll.UseVisualStyleBackColor = true;
			this.cbBTAll.Click += new System.EventHandler(this.cbBTAll_Click);
			// 
			// lbBillingTypes
			// 
			this.lbBillingTypes.FormattingEnabled = true;
			this.lbBillingTypes.Location = new System.Drawing.Point(10, 170);
			this.lbBillingTypes.Name = "lbBillingTypes";
			this.lbBillingTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.lbBillingTypes.Size = new System.Drawing.Size(221, 82);
			this.lbBillingTypes.TabIndex = 5;
			this.lbBillingTypes.SelectedIndexChanged += new System.EventHandler(this.lbBillingTypes_SelectedIndexChanged);
			// 
			// tbQuestMsg
			// 
			this.tbQuestMsg.Location = new System.Drawing.Point(389, 37);
			this.tbQuestMsg.MaxLength = 1000;
			this.tbQuestMsg.Multiline = true;
			this.tbQuestMsg.Name = "tbQuestMsg";
			this.tbQuestMsg.Size = new System.Drawing.Size(174, 108);
			this.tbQuestMsg.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(386, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(121, 13);
			this.label4.TabIndex = 3;
			this.label4.Text = "Questionnaire Message:";
			// 
			// cbUploadPrevResp
			// 
			this.cbUploadPrevResp.AutoSize = true;
			this.cbUploadPrevResp.Location = new System.Drawing.Point(213, 16);
			this.cbUploadPrevResp.Name = "cbUploadPrevResp";
			this.cbUploadPrevResp.Size = new System.Drawing.Size(160, 17);
			this.cbUploadPrevResp.TabIndex = 1;
			this.cbUploadPrevResp.Text = "Upload Previous Responses";
			this.cbUploadPrevResp.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(134, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Select Questionnaire Form:";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lvNewPatQuests);
			this.groupBox3.Controls.Add(this.tbNewPatQuestMsg);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Location = new System.Drawing.Point(13, 372);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(579, 154);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Questionnaire Settings For New Patients";
			// 
			// lvNewPatQuests
			// 
			this.lvNewPatQuests.FullRowSelect = true;
			this.lvNewPatQuests.HideSelection = false;
			this.lvNewPatQuests.Location = new System.Drawing.Point(10, 32);
			this.lvNewPatQuests.Name = "lvNewPatQuests";
			this.lvNewPatQuests.Size = new System.Drawing.Size(363, 108);
			this.lvNewPatQuests.TabIndex = 13;
			this.lvNewPatQuests.UseCompatibleStateImageBehavior = false;
			this.lvNewPatQuests.View = System.Windows.Forms.View.Details;
			this.lvNewPatQuests.SelectedIndexChanged += new System.EventHandler(this.lvNewPatQuests_SelectedIndexChanged);
			this.lvNewPatQuests.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvNewPatQuests_ColumnClick);
			// 
			// tbNewPatQuestMsg
			// 
			this.tbNewPatQuestMsg.Location = new System.Drawing.Point(389, 32);
			this.tbNewPatQuestMsg.MaxLength = 1000;
			this.tbNewPatQuestMsg.Multiline = true;
			this.tbNewPatQuestMsg.Name = "tbNewPatQuestMsg";
			this.tbNewPatQuestMsg.Size = new System.Drawing.Size(174, 108);
			this.tbNewPatQuestMsg.TabIndex = 5;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(386, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(121, 13);
			this.label11.TabIndex = 4;
			this.label11.Text = "Questionnaire Message:";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(7, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(134, 13);
			this.label10.TabIndex = 1;
			this.label10.Text = "Select Questionnaire Form:";
			// 
			// PatQuestUploadOverride
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(604, 578);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PatQuestUploadOverride";
			this.Text = "Questionnaire Upload Override";
			this.Load += new System.EventHandler(this.PatQuestUploadOverride_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
