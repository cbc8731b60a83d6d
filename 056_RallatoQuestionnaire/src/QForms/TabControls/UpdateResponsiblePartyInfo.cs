/*
 * A questionnaire tab that puts the responsible party's questionnaire answers beside the family
 * file, in a basic-info section and a contact-info section, for the user to review and apply. In
 * RespPartyName mode the contact section is hidden and every load, clear, refresh, mark and move
 * step skips it. Both sections report edits through PropertyChanged, and one handler ORs their
 * unsaved flags to drive the undo, update and skip buttons. Setting Patient rebuilds the family
 * combobox from the current HOHflag and recorded updated patient, so set those two first to affect
 * which entry is preselected. When the user commits a combobox choice,
 * ComboSelectedItemChangedEvent is raised with the chosen patient, or null for the create-new
 * entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.Questionnaire.Core;
using Rallato.Questionnaire.Questions;

using Patient = Rallato.POAssist.Patient;

namespace Rallato.Questionnaire.QForms.TabControls
{
	/// <summary>
	/// An updating patient info tab that allows for the updating of the basic, contact, and family info
	/// for the entire family. The user chooses which party (self, spouse, or both) is applicable.
	/// </summary>
	public class UpdateResponsiblePartyInfo : UpdatePatientInfoTabBase
	{
		/// <summary>
		/// Signature for ComboSelectedItemChangedEvent: the sender is the combobox, and the args
		/// carry the patient the user committed to.
		/// </summary>
		public delegate void PatientComboboxChangeEvent(object sender, PatientComboboxChangedEventArgs e);
		/// <summary>
		/// Container for the <see cref="PatientComboboxChangeEvent"/> event
		/// </summary>
		public event PatientComboboxChangeEvent ComboSelectedItemChangedEvent = null;

		/// <summary>
		/// Starts as Undefined, which matches none of the preselection branches in
		/// PopulatePatientComboBox, so until HOHflag is set only _updatedPatient can pick the
		/// initial selection.
		/// </summary>
		private QuestionaireHeadOfHouseStatus _hohFlag = QuestionaireHeadOfHouseStatus.Undefined;
		/// <summary>
		/// The patient whose FamilyList fills the combobox; it is assigned only through the Patient
		/// property, which repopulates the combobox.
		/// </summary>
		private Patient _patient;
		/// <summary>
		/// Recorded by UpdatedPatient. When the combobox is repopulated, a match on this patient
		/// outranks the flag-based choice, and the patient is appended as an extra entry if it is
		/// not listed.
		/// </summary>
		private Patient _updatedPatient;
		/// <summary>
		/// Per-section unsaved flags, copied from each section's UnsavedChanges when it raises
		/// PropertyChanged and ORed into this tab's UnsavedChanges.
		/// </summary>
		private bool unsavedChangesBasic = false;
		private bool unsavedChangesContact = false;

		/// <summary>
		/// Represents the <see cref="UpdatePatientInfoControl"/> that deals with updating the contact info for the questionnaire.
		/// </summary>
		public UpdatePatientInfoControl ContactDataUpdatePatientInfoControl
		{
			set { this.contactInfoUpdatePatientInfoControl = value; }
			get { return this.contactInfoUpdatePatientInfoControl; }
		}
        /// <summary>
        /// Represents the <see cref="UpdatePatientInfoControl"/> that deals with updating the basic info for the questionnaire.
        /// </summary>
        public UpdatePatientInfoControl BasicDataUpdatePatientInfoControl
		{
			set { this.basicUpdatePatientInfoControl = value; }
			get { return this.basicUpdatePatientInfoControl; }
		}
		/// <summary>
		/// Represents the combobox used to select from a family list of patients
		/// </summary>
		public ComboBox UpdatePatientCombobox
		{
			get { return updatePatientCombobox; }
		}

		/// <summary>
		/// Fixed at construction; RespPartyName disables the contact section for the life of the
		/// control.
		/// </summary>
		EQResponseType _controlType;
		/// <summary>
		/// Gets the EQResponse type of this instance's questionnaire
		/// </summary>
		public EQResponseType ControlType
		{
			get { return this._controlType; }
		}
		/// <summary>
		/// Only the basic section is always wired to the change handler. In RespPartyName mode the
		/// contact section is never wired, so unsavedChangesContact stays false.
		/// </summary>
		public UpdateResponsiblePartyInfo(EQResponseType type) : base()
		{
			InitializeComponent();
			this._controlType = type;
			BasicDataUpdatePatientInfoControl.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoControl_PropertyChanged);
			// Both buttons stay disabled until a section reports unsaved changes.
			undoButton.Enabled = false;
			updateButton.Enabled = false;



			// Get scrollbar size
			int vertScrollBarWidth = SystemInformation.VerticalScrollBarWidth;

			// Reserves the width of a vertical scrollbar on the right of the scrolling table.
			this.tableLayoutPanel1.Padding = new Padding(0, 0, vertScrollBarWidth, 0);

			if (type == EQResponseType.RespPartyName)
			{

				// In this mode the contact section is disabled, hidden and shrunk to a height of
				// 1.
				this.contactInfoUpdatePatientInfoControl.Enabled = false;
				this.contactInfoUpdatePatientInfoControl.Visible = false;
				this.contactInfoUpdatePatientInfoControl.Height = 1;
			}
			else
			{
				this.contactInfoUpdatePatientInfoControl.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoControl_PropertyChanged);
			}
			// The base class's undo event only disables the update button here; the undo button
			// state is left to the change handler.
			UndoButtonEvent += UpdateResponsiblePartyInfo_UndoButtonEvent;

		}
		/// <summary>
		/// This method is used for disabling the updateButton when the undoButton is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdateResponsiblePartyInfo_UndoButtonEvent(object sender, EventArgs e)
		{
			// Undone edits leave nothing to apply, so update is turned off.
			updateButton.Enabled = false;
		}

		/// <summary>
		/// Detect changes in the different tables (datagrids).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UpdatePatientInfoControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The Tag strings set in InitializeComponent identify which section raised the event.
			// A sender with any other Tag changes neither flag, but the buttons are still
			// recomputed below.
			if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesBasic")
			{
				unsavedChangesBasic = ((UpdatePatientInfoControl)sender).UnsavedChanges;
			}
			else if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesContact")
			{
				unsavedChangesContact = ((UpdatePatientInfoControl)sender).UnsavedChanges;
			}

			// Example: basic reports true and contact false, so undo and update are enabled, skip
			// is toggled with true, and UnsavedChanges becomes true. Once both are false again,
			// all of them revert.
			bool anyControlEditChanged = unsavedChangesBasic || unsavedChangesContact;

			skipButtonEnabledToggle(anyControlEditChanged);

			System.Console.WriteLine("PropertyChanged:" + e.PropertyName);
			undoButton.Enabled = anyControlEditChanged;
			updateButton.Enabled = anyControlEditChanged;
			UnsavedChanges = unsavedChangesBasic || unsavedChangesContact;
		}

		/// <summary>
		/// Gets and sets the patient to be updated
		/// </summary>
		public Patient Patient
		{
			get { return this._patient; }
			set
			{
				// Assigning the patient immediately rebuilds the combobox, using whatever _hohFlag
				// and _updatedPatient hold at that moment.
				this._patient = value;
				PopulatePatientComboBox();
			}
		}

		/// <summary>
		/// Populates the update patient combo box with the selected patient's family list
		/// </summary>
		public void PopulatePatientComboBox()
		{
			// The list is cleared even when _patient is null, which leaves an empty combobox with
			// no selection.
			updatePatientCombobox.Items.Clear();
			if (_patient != null)
			{
				int selectIndex = -1;
				int index;
				// Only head-of-house and spouse members get entries. Head of house is tested
				// first, so a member that is also a spouse appears once, as HoH.
				foreach (Patient pat in _patient.FamilyList)
				{
					if (pat.IsHeadOfHouse)
					{
						index = updatePatientCombobox.Items.Add(new PatComboBoxItem(pat));
						// A PatientId match with the recorded updated patient always wins, even
						// over an earlier flag-based pick. Flag-based preselection applies only
						// when no updated patient is recorded and nothing is chosen yet. Example:
						// with flag Both and the HoH listed before the spouse, the HoH is selected
						// because the spouse branch sees selectIndex is no longer -1.
						if (_updatedPatient != null && _updatedPatient.PatientId == pat.PatientId)
						{
							selectIndex = index;
						}
						else if((_hohFlag == QuestionaireHeadOfHouseStatus.Both || _hohFlag == QuestionaireHeadOfHouseStatus.ResponsiblePerson) && selectIndex == -1 && _updatedPatient == null)
						{
							selectIndex = index;
						}
					}
					else if (pat.FamPos == EFamilyPosition.Spouse)
					{
						index = updatePatientCombobox.Items.Add(new PatComboBoxItem(pat));
						if (_updatedPatient != null && _updatedPatient.PatientId == pat.PatientId)
						{
							selectIndex = index;
						}
						else if ((_hohFlag == QuestionaireHeadOfHouseStatus.Spouse || _hohFlag == QuestionaireHeadOfHouseStatus.Both) && selectIndex == -1 && _updatedPatient == null)
						{
							selectIndex = index;
						}
					}
				}

				// A recorded updated patient who is not listed as HoH or spouse, such as one newly
				// created, is appended so the user can still select them.
				if (selectIndex == -1 && _updatedPatient != null)
				{
					selectIndex = updatePatientCombobox.Items.Add(new PatComboBoxItem(_updatedPatient));
				}

				// The null-wrapping create-new entry is always added last.
				updatePatientCombobox.Items.Add(new PatComboBoxItem(null));

				if (selectIndex != -1)
				{
					// Setting SelectedIndex in code does not raise SelectionChangeCommitted, so
					// listeners are not notified of this preselection.
					updatePatientCombobox.SelectedIndex = selectIndex;
				}
				else
				{
					// When nothing is preselected, family-file functionality is turned off in both
					// sections, including the contact section in RespPartyName mode. A committed
					// user choice turns it back on.
					basicUpdatePatientInfoControl.EnableFamilyFileFunctionality(false);
					ContactDataUpdatePatientInfoControl.EnableFamilyFileFunctionality(false);
				}
			}
		}

		/// <summary>
		/// Encapsulates a patient used within the updateResponsiblePerson update patient combobox
		/// </summary>
		private class PatComboBoxItem
		{
			/// <summary>
			/// Wraps one family member, or null for the create-new entry. ToString provides the
			/// text the combobox shows.
			/// </summary>
			public PatComboBoxItem(Patient pat)
			{
				this.Patient = pat;
			}
			public Patient Patient { get; set; }
			public override string ToString()
			{
				// The display text depends on the entry: null shows the create-new text; HoH shows
				// the name, position string and "(HoH)"; spouse shows the name and the status
				// string for FamPos. Any other member shows only the name, which can happen only
				// for an appended updated patient.
				if (Patient == null)
				{
					return "<Create new patient in family>";
				}
				else if (Patient.IsHeadOfHouse)
				{
					return Patient.Name_LFM + " (" + Patient.FamilyPositionString + ") (HoH)";
				}
				else if (Patient.FamPos == EFamilyPosition.Spouse)
				{
					return Patient.Name_LFM + " (" + QuestionPatient.GetStatusString((int)Patient.FamPos) + ")";
				}
				else
				{
					return Patient.Name_LFM;
				}
			}
		}
		/// <summary>
		/// Gets and sets the head of house flag of the selected patient in the patient combobox
		/// </summary>
		public QuestionaireHeadOfHouseStatus HOHflag
		{
			// Setting the flag checks the matching radio button, and Undefined checks none. The
			// radio buttons have AutoCheck off, so user clicks do not check them. The setter does
			// not repopulate the combobox.
			get { return this._hohFlag; }
			set
			{
				this._hohFlag = value;
				switch (this._hohFlag)
				{
					case QuestionaireHeadOfHouseStatus.Spouse:
						SpouseRB.Checked = true;
						break;

					case QuestionaireHeadOfHouseStatus.ResponsiblePerson:
						ResponsibleRB.Checked = true;
						break;

					case QuestionaireHeadOfHouseStatus.Neither:
						NeitherRB.Checked = true;
						break;

					case QuestionaireHeadOfHouseStatus.Both:
						BothRB.Checked = true;
						break;

				}
			}
		}

		/// <summary>
		/// Marks to changed differences in the basic info data grid to yellow
		/// </summary>
        public void MarkChangesBasicRespParty()
        {
            // Compares column 3 of each row, as strings, between the questionnaire grid and the
            // family-file grid. A differing row gets its questionnaire cell highlighted and column
            // 1 set true; a matching row gets both colors reset and column 1 set false. The loop
            // runs over the family-file row count, so the questionnaire grid needs at least as
            // many rows and non-null column-3 values.
            for (int i = 0; i < basicUpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++)
            {
                if (!string.Equals(basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(),
                    basicUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString()))
                {
                    basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = basicUpdatePatientInfoControl.LIGHTYELLOW;
                    basicUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = basicUpdatePatientInfoControl.DEFAULTCOLOR;
                    basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                }
                else
                {
                    basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = basicUpdatePatientInfoControl.DEFAULTCOLOR;
                    basicUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = basicUpdatePatientInfoControl.DEFAULTCOLOR;
                    basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                }
            }
        }
		/// <summary>
		/// Marks changed differences in the contact info data grid to yellow
		/// </summary>
        public void MarkChangesContactInfo()
        {
            // Same row comparison as the basic section, applied to the contact grids; callers skip
            // it in RespPartyName mode.
            for (int i = 0; i < contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++)
            {
                if (!string.Equals(contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(),
                    contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString()))
                {
                    contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = this.contactInfoUpdatePatientInfoControl.LIGHTYELLOW;
                    contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = this.contactInfoUpdatePatientInfoControl.DEFAULTCOLOR;
                    contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                }
                else
                {
                    contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = this.contactInfoUpdatePatientInfoControl.DEFAULTCOLOR;
                    contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = this.contactInfoUpdatePatientInfoControl.DEFAULTCOLOR;
                    contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                }
            }
        }
        /// <summary>
        /// Gets called when UpdatePatientInfoTabBase is refreshed to mark changes yellow
        /// </summary>
        public override void MarkChangesYellow()
        {
            // Row-level marking comes first, then the section's own highlighting.
            MarkChangesBasicRespParty();
            basicUpdatePatientInfoControl.MarkChangesYellow();

            if (this._controlType != EQResponseType.RespPartyName)
            {
                MarkChangesContactInfo();
                contactInfoUpdatePatientInfoControl.MarkChangesYellow();
            }
        }
        /// <summary>
        /// For each grid, the pending edit is ended before columns, rows and the data source are
        /// removed, and then every grid is repainted.
        /// </summary>
        public override void ClearDataGridView()
        {
            basicUpdatePatientInfoControl.DataGridViewQuestionnaire.EndEdit();
            basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Columns.Clear();
            basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows.Clear();
            basicUpdatePatientInfoControl.DataGridViewQuestionnaire.DataSource = null;
            basicUpdatePatientInfoControl.DataGridViewFamFile.EndEdit();
            basicUpdatePatientInfoControl.DataGridViewFamFile.Columns.Clear();
            basicUpdatePatientInfoControl.DataGridViewFamFile.Rows.Clear();
            basicUpdatePatientInfoControl.DataGridViewFamFile.DataSource = null;

            if (this._controlType != EQResponseType.RespPartyName)
            {
                contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.EndEdit();
                contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Columns.Clear();
                contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Rows.Clear();
                contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.DataSource = null;

                contactInfoUpdatePatientInfoControl.DataGridViewFamFile.EndEdit();
                contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Columns.Clear();
                contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Rows.Clear();
                contactInfoUpdatePatientInfoControl.DataGridViewFamFile.DataSource = null;
    }

            RefreshDataGridViews();
        }
        public override void RefreshDataGridViews()
        {
            basicUpdatePatientInfoControl.DataGridViewQuestionnaire.Refresh();
            basicUpdatePatientInfoControl.DataGridViewFamFile.Refresh();

            if (this._controlType != EQResponseType.RespPartyName)
            {
                contactInfoUpdatePatientInfoControl.DataGridViewQuestionnaire.Refresh();
                contactInfoUpdatePatientInfoControl.DataGridViewFamFile.Refresh();
            }
        }
        /// <summary>
        /// The first two binding sources go to the basic section and the next two to the contact
        /// section. Callers must pass two sources, or four unless in RespPartyName mode.
        /// </summary>
        public override void LoadDataGridView(params BindingSource[] bindingSource)
        {
            basicUpdatePatientInfoControl.LoadDataGridView(bindingSource[0], bindingSource[1]);
            MarkChangesBasicRespParty();
            basicUpdatePatientInfoControl.MarkChangesYellow();

            if (this._controlType != EQResponseType.RespPartyName)
            {
                contactInfoUpdatePatientInfoControl.LoadDataGridView(bindingSource[2], bindingSource[3]);
                MarkChangesContactInfo();
                contactInfoUpdatePatientInfoControl.MarkChangesYellow();
            }
            // Freshly loaded data has no edits yet, so update starts disabled.
            updateButton.Enabled = false;
        }
        /// <summary>
        /// Filtering changes the height of each section, so the table is scrolled back to the top
        /// afterwards.
        /// </summary>
        public override void OnlyShowDifferences(bool onlyShowDifferences)
        {
            basicUpdatePatientInfoControl.OnlyShowDifferences(onlyShowDifferences);

            if (this._controlType != EQResponseType.RespPartyName)
            {
                this.contactInfoUpdatePatientInfoControl.OnlyShowDifferences(onlyShowDifferences);
            }
            this.tableLayoutPanel1.AutoScrollPosition = new Point(0, this.tableLayoutPanel1.VerticalScroll.Minimum);
        }
        /// <summary>
        /// Does nothing unless someone is subscribed. Otherwise it re-enables family-file
        /// functionality that an empty preselection may have turned off, then forwards the chosen
        /// patient.
        /// </summary>
        private void UpdatePatientComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {

                if (this.ComboSelectedItemChangedEvent != null)
                {

                    basicUpdatePatientInfoControl.EnableFamilyFileFunctionality(true);
                    if (this._controlType != EQResponseType.RespPartyName)
            {
                        this.ContactDataUpdatePatientInfoControl.EnableFamilyFileFunctionality(true);
                    }
                    PatientComboboxChangedEventArgs args = new PatientComboboxChangedEventArgs();
                    args.Patient = null;
                    try
                    {
						// If the selected item is not a PatComboBoxItem, the exception is
						// swallowed and Patient stays null, the same as choosing the create-new
						// entry.
						args.Patient = (this.UpdatePatientCombobox.SelectedItem as PatComboBoxItem).Patient;
                    }
                    catch { }
                    this.ComboSelectedItemChangedEvent(sender, args);
            }
        }
        /// <summary>
        /// Returns an updating patient based on the selected combobox index. If no patient can be returned, return null
        /// The user most likely selected another patient in a family list
        /// </summary>
        /// <returns></returns>
		public Patient GetUpdatePatient()
        {
            // Returns null both when nothing is selected and when the create-new entry is
            // selected.
            if (updatePatientCombobox.SelectedIndex >= 0)
            {
                return (UpdatePatientCombobox.SelectedItem as PatComboBoxItem).Patient;
            }
            return null;
        }
        /// <summary>
        /// Ensures a selected patient (via the combobox) that has been updated stays the same patient throughout the questionnaire process.
        /// Otherwise, if the patient is not updated and they update another patient, the previously selected patient will get selected.
        /// </summary>
        /// <param name="patient"></param>
        public void UpdatedPatient(Patient patient)
        {
            // Only records the patient; it affects the selection the next time
            // PopulatePatientComboBox runs, for example through the Patient setter.
            this._updatedPatient = patient;
        }
        public void MoveAllDifferencesToFamfileDataGrid()
        {
            // Runs the basic section's move-all action, and the contact section's too unless in
            // RespPartyName mode.
            this.basicUpdatePatientInfoControl.MoveAllButtonPress();
            if (this._controlType != EQResponseType.RespPartyName)
            {
                this.ContactDataUpdatePatientInfoControl.MoveAllButtonPress();
            }
        }
		/// <summary>Release resources.</summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components only on an explicit dispose, then lets the base class
			// release the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Contact-info section; its Tag "unsavedChangesContact" is what the change handler matches
		/// on.
		/// </summary>
		private UpdatePatientInfoControl contactInfoUpdatePatientInfoControl;
		private UpdatePatientInfoControl basicUpdatePatientInfoControl;
		private System.Windows.Forms.RadioButton NeitherRB;
		private System.Windows.Forms.RadioButton ResponsibleRB;
		private System.Windows.Forms.RadioButton BothRB;
		private System.Windows.Forms.RadioButton SpouseRB;
		/// <summary>
		/// Filled by PopulatePatientComboBox with PatComboBoxItem entries; its DropDownList style
		/// means only listed entries can be chosen.
		/// </summary>
		private System.Windows.Forms.ComboBox updatePatientCombobox;

		/// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1 = new TableLayoutPanelNoAutoScroll();
			this.basicUpdatePatientInfoControl = new UpdatePatientInfoControl();
			this.contactInfoUpdatePatientInfoControl = new UpdatePatientInfoControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.NeitherRB = new System.Windows.Forms.RadioButton();
			this.ResponsibleRB = new System.Windows.Forms.RadioButton();
			this.BothRB = new System.Windows.Forms.RadioButton();
			this.SpouseRB = new System.Windows.Forms.RadioButton();
			this.updatePatientCombobox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.HeaderPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Location = new System.Drawing.Point(3, 49);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(743, 547);
			this.panel1.TabIndex = 8;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoScroll = true;
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.basicUpdatePatientInfoControl, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.contactInfoUpdatePatientInfoControl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(743, 547);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// basicUpdatePatientInfoControl
			// 
			this.basicUpdatePatientInfoControl.BackColor = System.Drawing.SystemColors.Control;
			this.basicUpdatePatientInfoControl.Location = new System.Drawing.Point(3, 83);
			this.basicUpdatePatientInfoControl.Name = "basicUpdatePatientInfoControl";
			this.basicUpdatePatientInfoControl.SectionTitle = "Basic Information";
			this.basicUpdatePatientInfoControl.Size = new System.Drawing.Size(708, 131);
			this.basicUpdatePatientInfoControl.TabIndex = 1;
			this.basicUpdatePatientInfoControl.Tag = "unsavedChangesBasic";
			this.basicUpdatePatientInfoControl.UnsavedChanges = false;
			// 
			// contactInfoUpdatePatientInfoControl
			// 
			this.contactInfoUpdatePatientInfoControl.BackColor = System.Drawing.SystemColors.Control;
			this.contactInfoUpdatePatientInfoControl.Location = new System.Drawing.Point(3, 220);
			this.contactInfoUpdatePatientInfoControl.Name = "contactInfoUpdatePatientInfoControl";
			this.contactInfoUpdatePatientInfoControl.SectionTitle = "Contact Information";
			this.contactInfoUpdatePatientInfoControl.Size = new System.Drawing.Size(708, 116);
			this.contactInfoUpdatePatientInfoControl.TabIndex = 0;
			this.contactInfoUpdatePatientInfoControl.Tag = "unsavedChangesContact";
			this.contactInfoUpdatePatientInfoControl.UnsavedChanges = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.NeitherRB);
			this.panel2.Controls.Add(this.ResponsibleRB);
			this.panel2.Controls.Add(this.BothRB);
			this.panel2.Controls.Add(this.SpouseRB);
			this.panel2.Controls.Add(this.updatePatientCombobox);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Location = new System.Drawing.Point(3, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(708, 74);
			this.panel2.TabIndex = 2;
			// 
			// NeitherRB
			// 
			this.NeitherRB.AutoCheck = false;
			this.NeitherRB.AutoSize = true;
			this.NeitherRB.Location = new System.Drawing.Point(169, 50);
			this.NeitherRB.Name = "NeitherRB";
			this.NeitherRB.Size = new System.Drawing.Size(133, 17);
			this.NeitherRB.TabIndex = 6;
			this.NeitherRB.TabStop = true;
			this.NeitherRB.Text = "Neither/Not Applicable";
			this.NeitherRB.UseVisualStyleBackColor = true;
			// 
			// ResponsibleRB
			// 
			this.ResponsibleRB.AutoCheck = false;
			this.ResponsibleRB.AutoSize = true;
			this.ResponsibleRB.Location = new System.Drawing.Point(169, 27);
			this.ResponsibleRB.Name = "ResponsibleRB";
			this.ResponsibleRB.Size = new System.Drawing.Size(193, 17);
			this.ResponsibleRB.TabIndex = 7;
			this.ResponsibleRB.TabStop = true;
			this.ResponsibleRB.Text = "The person responsible for payment";
			this.ResponsibleRB.UseVisualStyleBackColor = true;
			// 
			// BothRB
			// 
			this.BothRB.AutoCheck = false;
			this.BothRB.AutoSize = true;
			this.BothRB.Location = new System.Drawing.Point(15, 50);
			this.BothRB.Name = "BothRB";
			this.BothRB.Size = new System.Drawing.Size(47, 17);
			this.BothRB.TabIndex = 8;
			this.BothRB.TabStop = true;
			this.BothRB.Text = "Both";
			this.BothRB.UseVisualStyleBackColor = true;
			// 
			// SpouseRB
			// 
			this.SpouseRB.AutoCheck = false;
			this.SpouseRB.AutoSize = true;
			this.SpouseRB.Location = new System.Drawing.Point(15, 27);
			this.SpouseRB.Name = "SpouseRB";
			this.SpouseRB.Size = new System.Drawing.Size(123, 17);
			this.SpouseRB.TabIndex = 9;
			this.SpouseRB.TabStop = true;
			this.SpouseRB.Text = "The patient\'s spouse";
			this.SpouseRB.UseVisualStyleBackColor = true;
			// 
			// updatePatientCombobox
			// 
			this.updatePatientCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.updatePatientCombobox.FormattingEnabled = true;
			this.updatePatientCombobox.Location = new System.Drawing.Point(465, 27);
			this.updatePatientCombobox.Name = "UpdatePatientComboBox";
			this.updatePatientCombobox.Size = new System.Drawing.Size(237, 21);
			this.updatePatientCombobox.TabIndex = 3;
			this.updatePatientCombobox.SelectionChangeCommitted += new System.EventHandler(this.UpdatePatientComboBox_SelectionChangeCommitted);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(462, 11);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(180, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Update patient information below for:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 11);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 13);
			this.label5.TabIndex = 0;
			this.label5.Text = "The following is for:";
			// 
			// UpdateResponsiblePartyInfo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panel1);
			this.Name = "UpdateResponsiblePartyInfo";
			this.UndoButtonEnabled = true;
			this.Controls.SetChildIndex(this.HeaderPanel, 0);
			this.Controls.SetChildIndex(this.undoButton, 0);
			this.Controls.SetChildIndex(this.skipButton, 0);
			this.Controls.SetChildIndex(this.updateButton, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.HeaderPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
    }

	/// <summary>
	/// Contains information generated by the <see cref="Rallato.Questionnaire.Core.Questionnaire"/> when the <see cref="UpdateResponsiblePartyInfo.ComboSelectedItemChangedEvent"/> event is fired.
	/// </summary>
	public class PatientComboboxChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Null when the create-new entry was chosen or the selection could not be read as a
		/// PatComboBoxItem.
		/// </summary>
		public Patient Patient;
	}
}
