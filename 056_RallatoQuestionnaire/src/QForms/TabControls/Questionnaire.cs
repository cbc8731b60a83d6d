/*
 * Two WinForms user controls and an event-args type used to reconcile questionnaire answers with
 * stored patient data. The employer control extends a search control. Its select button opens an
 * employer picker, which either starts a new employer from the questionnaire's name or copies an
 * existing employer into the family-file grid. It then compares the grids and colours the
 * differences, and UpdateEmployer later validates that grid and writes it into the current
 * employer. The host learns which of undo, skip and update to enable through EnableButtons. The
 * subscriber control fills a multi-column combo with the family's insurance records read from the
 * database, plus one entry for attaching a new plan.
 */
namespace Rallato.Questionnaire.QForms.TabControls {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using Rallato.Common.Patient;
    using Rallato.Common.Questionaire;
    using Rallato.Controls.Selection;
    using Rallato.Persist.Core;
    using Rallato.POAssist;
    using Rallato.Questionnaire.Questions;
    using Rallato.Shared.Forms;
    using Rallato.Shared.Legacy;

    /// <summary>
    /// Employer row of the update screen. State shared between the search handler and
    /// UpdateEmployer lives in _currentEmployer, _searchEmployer and bdifferentEmployerSelected, so
    /// UpdateEmployer reflects whatever the last search or clear left behind.
    /// </summary>
    public class UpdatePatientInfoControlEmployer : UpdatePatientInfoControlSearch, INotifyPropertyChanged {

        public delegate void EnableUndoSkipUpdateEventHandler(object sender, EnableUndoSkipUpdate args);

        /// <summary>
        /// Raised at the end of a completed search and after a clear; the EnableUndoSkipUpdate
        /// flags say which host buttons should be enabled.
        /// </summary>
        public event EnableUndoSkipUpdateEventHandler EnableButtons;

        public event PropertyChangedEventHandler PropertyChanged;

        private IContainer components;

        /// <summary>
        /// Only the UnsavedChanges setter calls this, so it is the single property that notifies
        /// bindings.
        /// </summary>
        private void NotifyPropertyChanged(String info) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Employer Methods

        private bool _createNewEmployer;

        /// <summary>
        /// The setter rewrites the right label in place, so a label reading "Select Employer"
        /// becomes "New Employer" and back again. The right textbox becomes editable only in new
        /// mode. Nothing changes while RightLabel is null.
        /// </summary>
        public bool CreateNewEmployer {
            get { return this._createNewEmployer; }
            set {
                this._createNewEmployer = value;
                if (this.RightLabel != null) {
                    if (this._createNewEmployer) {
                        this.RightLabel = this.RightLabel.Replace("Select", "New");
                        this.RightTextbox.ReadOnly = false;
                    }
                    else {
                        this.RightLabel = this.RightLabel.Replace("New", "Select");
                        this.RightTextbox.ReadOnly = true;
                    }
                }
            }
        }

        private bool unsavedChanges = false;

        /// <summary>
        /// Setting this always raises PropertyChanged, even when the value is the same.
        /// </summary>
        public bool UnsavedChanges {
            get { return unsavedChanges; }
            set { unsavedChanges = value; NotifyPropertyChanged("UnsavedChanges"); }
        }

        /// <summary>
        /// Rebuilt as a fresh Employer on every search so the picker fills a clean object.
        /// </summary>
        private Employer _searchEmployer;

        public Employer SearchEmployer {
            get { return this._searchEmployer; }
            set { this._searchEmployer = value; }
        }

        private Button buttonClearEmployer;

        public Button ClearEmployerButton {
            get { return this.buttonClearEmployer; }
            set { this.buttonClearEmployer = value; }
        }

        /// <summary>
        /// The employer that UpdateEmployer writes the grid values into; a successful
        /// existing-employer search makes it the same object as _searchEmployer.
        /// </summary>
        private Employer _currentEmployer;

        public Employer Employer {
            get { return this._currentEmployer; }
            set { this._currentEmployer = value; }
        }

        /// <summary>
        /// True only after an existing employer with a nonzero id and a non-null name is picked and
        /// its id differs from the previous one; every search resets it first. UpdateEmployer uses
        /// it to adopt _searchEmployer.
        /// </summary>
        private bool bdifferentEmployerSelected = false;
        public bool DifferentEmployerSelected {
            get { return this.bdifferentEmployerSelected; }
            set { this.bdifferentEmployerSelected = value; }
        }

        /// <summary>
        /// Baseline for IsOriginalEmployer; compared by reference, not by field values.
        /// </summary>
        private Employer _originalEmployer;

        /// <summary>
        /// Hooks the base control's select button to the employer search. Forcing CreateNewEmployer
        /// to false starts in select mode when a right label exists.
        /// </summary>
        public UpdatePatientInfoControlEmployer() {
            InitializeComponent();
            this.SelectButtonEvent += HandleEmployerSearchButtonEvent;
            this.CreateNewEmployer = false;
        }


        /// <summary>
        /// Only a valid employer becomes the original; null or invalid input leaves the previous
        /// original in place. The current employer is seeded only when still null, so a later call
        /// never overwrites an employer the user already picked.
        /// </summary>
        public void SetOriginalEmployer(Employer employer) {
            if (employer?.IsValid == true) {
                this._originalEmployer = employer;
            }

            if (this._currentEmployer == null) {
                this._currentEmployer = employer;
            }
        }

        public bool IsCreateNewEmployer() {
            return this.CreateNewEmployer;
        }

        /// <summary>
        /// Returns the right textbox text, which holds either the chosen employer's name or the
        /// typed new name.
        /// </summary>
        public String GetSearchEmployerName() {
            return this.RightTextboxText;
        }

        /// <summary>
        /// A null current employer counts as original. Any other object, even one with identical
        /// data, counts as a change unless it is the same reference.
        /// </summary>
        public bool IsOriginalEmployer() {
            if ((this._currentEmployer == null) || (this._currentEmployer == this._originalEmployer)) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Keeps the move buttons and the family-file grid enabled or disabled together.
        /// </summary>
        public void EnableFamFileGrid(bool shouldEnable) {
            this.UpdatePatientInfoControl.MoveAllButton.Enabled = shouldEnable;
            this.UpdatePatientInfoControl.MoveSelectedButton.Enabled = shouldEnable;

            this.UpdatePatientInfoControl.DataGridViewFamFile.Enabled = shouldEnable;
        }

        /// <summary>
        /// Passes the first two sources to the inner control's loader, so at least two must be
        /// supplied. After colouring differences, the grid is enabled and true returned only for a
        /// valid current employer. An invalid employer disables the grid, while a null one leaves
        /// the grid state as it was and returns false.
        /// </summary>
        public bool LoadDataGridView(params BindingSource[] bindingSource) {
            this.UpdatePatientInfoControl.LoadDataGridView(bindingSource[0], bindingSource[1]);
            this.MarkChanges();
            if (this._currentEmployer != null) {
                if (this._currentEmployer.IsValid) {
                    this.EnableFamFileGrid(true);
                    return true;
                }
                else {
                    this.EnableFamFileGrid(false);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the family-file rows and compares column 3 of each with the same row of the
        /// questionnaire grid, so the questionnaire grid needs at least as many rows. The ordinal
        /// comparison is case-sensitive: "Main St" against "main st" counts as a change. A changed
        /// row turns the questionnaire cell yellow and sets its column 1 to true; an equal row
        /// restores both colours and clears column 1.
        /// </summary>
        public void MarkChanges() {
            for (int i = 0; i < this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++) {
                if (!String.Equals(
                    this.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(),
                    this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString())) {
                    this.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = base.UpdatePatientInfoControl.LIGHTYELLOW;
                    this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = base.UpdatePatientInfoControl.DEFAULTCOLOR;
                    this.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                }
                else {
                    this.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = base.UpdatePatientInfoControl.DEFAULTCOLOR;
                    this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = UpdatePatientInfoControl.DEFAULTCOLOR;
                    this.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                }
            }

            // Textbox colours are touched only when the names differ; equal names keep whatever
            // colours they already had.
            if (!String.Equals(this.LeftTextboxText, this.GetSearchEmployerName())) {
                this.LeftTextbox.BackColor = base.UpdatePatientInfoControl.LIGHTYELLOW;
                this.RightTextbox.BackColor = UpdatePatientInfoControl.DEFAULTCOLOR;
            }
        }

        /// <summary>
        /// Runs when the select button is pressed. The picker either chooses create-new or returns
        /// an existing employer, and the handler then marks changes and re-enables the host
        /// buttons.
        /// </summary>
        public void HandleEmployerSearchButtonEvent(object sender, EventArgs e) {
            // Remembered so the end of the handler can tell whether the pick actually changed the
            // employer id.
            int oldEmployerId = 0;
            if (this._currentEmployer != null) {
                oldEmployerId = this._currentEmployer.EmployerId;
            }
            this._searchEmployer = new Employer();

            if (this._currentEmployer == null) {
                this._currentEmployer = new Employer();
            }

            this.bdifferentEmployerSelected = false;
            String tempRightTextbox = this.LeftTextboxText;
            // The questionnaire's employer name is passed to the picker as its starting text.
            if (SelectEmployer.LaunchWithNew(ref this._searchEmployer, tempRightTextbox, true)) {
                #region This is the Create New Employer button
                // An empty questionnaire name stops creation before any state changes or
                // EnableButtons is raised.
                if (this.LeftTextboxText.Length == 0) {
                    MessageBox.Show("No Employer name has been entered in the questionnaire." + Environment.NewLine + "Cannot create new employer", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Copies all questionnaire values into the family-file grid first, then takes the
                // name from the questionnaire.
                this.UpdatePatientInfoControl.MoveAllButtonPress();
                this.RightTextbox.Text = this.LeftTextboxText;
                this.CreateNewEmployer = true;
                // A blank employer; UpdateEmployer fills its fields from the grid later.
                this._currentEmployer = new Employer();

                this.EnableFamFileGrid(true);
                #endregion
            }
            else {
                #region This is the Select Employer Button
                // An id of 0 means nothing was chosen, so the handler returns with no colours,
                // flags or buttons changed.
                if (this._searchEmployer.EmployerId != 0) {
                    if (this._searchEmployer.Name != null) {
                        this.RightTextbox.Text = this._searchEmployer.Name;
                        // The grid writes below sit between this call and the matching ADD call,
                        // so keep the two paired around any programmatic cell edits.
                        this.UpdatePatientInfoControl.dataGridViewFamFile_CellValueChangedREMOVE();
                        // Six rows means the layout starts with a phone row; the five-row layout
                        // has no phone. Any other row count leaves the grid values untouched.
                        if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count == 6) {
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value = this._searchEmployer.Phone;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value = this._searchEmployer.Street;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value = this._searchEmployer.Street2;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value = this._searchEmployer.City;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value = this._searchEmployer.State;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value = this._searchEmployer.Zip;
                        }

                        if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count == 5) {
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value = this._searchEmployer.Street;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value = this._searchEmployer.Street2;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value = this._searchEmployer.City;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value = this._searchEmployer.State;
                            this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value = this._searchEmployer.Zip;
                        }
                        this.UpdatePatientInfoControl.dataGridViewFamFile_CellValueChangedADD();
                        this.EnableFamFileGrid(true);

                        this.bdifferentEmployerSelected = true;
                        this.CreateNewEmployer = false;

                        // From here on, current and search refer to the same Employer object.
                        this._currentEmployer = this._searchEmployer;
                    }
                }
                else {
                    return;
                }
                #endregion
            }

            // Counts as a change when the id moved or create-new mode is on. For example, old id
            // 12 and picked id 12 is not a change, so the different-employer flag is cleared and
            // nothing is recoloured.
            if ((oldEmployerId != this._searchEmployer.EmployerId) || this.IsCreateNewEmployer()) {
                this.MarkChanges();
                this.RightTextbox.BackColor = this.UpdatePatientInfoControl.LIGHTGREEN;
                this.LeftTextbox.BackColor = this.UpdatePatientInfoControl.LIGHTYELLOW;
                this.UnsavedChanges = true;
            }
            else {
                this.bdifferentEmployerSelected = false;
            }
            // Every path that reaches this point enables undo, skip and update together.
            if (this.EnableButtons != null) {
                this.EnableButtons(this, new EnableUndoSkipUpdate(true, true, true));
            }
        }

        /// <summary>
        /// Lets the inner control colour the grids, then flags the left textbox if the two employer
        /// names differ.
        /// </summary>
        public void MarkChangesYellow() {
            this.UpdatePatientInfoControl.MarkChangesYellow();
            if (!String.Equals(this.LeftTextboxText, this.GetSearchEmployerName())) {
                this.LeftTextbox.BackColor = this.UpdatePatientInfoControl.LIGHTYELLOW;
            }
        }

        public void SetRightTextBoxBackColorNormal() {
            this.RightTextbox.BackColor = this.UpdatePatientInfoControl.DEFAULTCOLOR;
        }

        /// <summary>
        /// Decides which employer object to fill, validates every family-file row, and then copies
        /// the grid into that employer. On a validation failure errorText comes from ValidateField,
        /// the failing cell is focused in edit mode, and false is returned without touching the
        /// employer's fields.
        /// </summary>
        public bool UpdateEmployer(bool createNewEmployer, out string errorText) {
            errorText = string.Empty;
            try {
                // An existing employer chosen in the picker takes precedence over the
                // createNewEmployer argument.
                if (this.bdifferentEmployerSelected) {
                    this._currentEmployer = this._searchEmployer;
                }
                else if (createNewEmployer) {
                    this._currentEmployer = new Employer();
                    // This name is overwritten by the right textbox text whenever the grid has
                    // five or six rows.
                    this._currentEmployer.Name = this.LeftTextboxText;
                }

                for (int i = 0; i < this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++) {
                    DataGridViewRow r = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i];
                    string stringValue;
                    // Column 0 holds the field code, passed as a short, and column 3 holds the
                    // value being validated.
                    if (!Rallato.Questionnaire.QForms.UpdatePatientInfoControl.ValidateField((short)r.Cells[0].Value, r.Cells[3].Value.ToString(), out stringValue, out errorText)) {
                        this.UpdatePatientInfoControl.DataGridViewFamFile.CurrentCell = r.Cells[3];
                        this.UpdatePatientInfoControl.DataGridViewFamFile.BeginEdit(true);
                        return false;
                    }
                }

                // Six-row order is phone, street, street2, city, state, zip. Null cells become
                // empty strings.
                if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count == 6) {
                    this._currentEmployer.Name = this.RightTextboxText;
                    this._currentEmployer.Phone = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.Street = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.Street2 = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.City = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.State = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                    // Zip is cleared first and set only when the cell has text and FormatZip
                    // returns a non-empty result; otherwise it stays empty.
                    this._currentEmployer.Zip = string.Empty;
                    if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value != null && this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString().Length > 0) {

                        string newZipVal = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString();
                        newZipVal = newZipVal.FormatZip();
                        if (newZipVal.Length > 0) {
                            this._currentEmployer.Zip = newZipVal;
                        }

                    }
                }
                else if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count == 5) {

                    // The five-row layout has no phone row, so the employer's Phone keeps whatever
                    // value it already had.
                    this._currentEmployer.Name = this.RightTextboxText;

                    this._currentEmployer.Street = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.Street2 = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.City = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.State = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value != null ? this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString() : string.Empty;
                    this._currentEmployer.Zip = string.Empty;

                    if (this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value != null && this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString().Length > 0) {

                        string newZipVal = this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString();
                        newZipVal = newZipVal.FormatZip();
                        if (newZipVal.Length > 0) {
                            this._currentEmployer.Zip = newZipVal;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any exception is written to the console and reported as failure; fields assigned
                // before it stay assigned.
                Console.WriteLine(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Clears back to select mode and empties column 3 of every family-file row, then disables
        /// the grid and enables only skip. The current employer and the different-employer flag are
        /// left as they are.
        /// </summary>
        private void buttonClearEmployer_Click(object sender, EventArgs e) {
            this.CreateNewEmployer = false;
            this.RightTextboxText = string.Empty;
            this.RightTextbox.BackColor = this.UpdatePatientInfoControl.DEFAULTCOLOR;
            for (int i = 0; i < this.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++) {
                this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value = String.Empty;
                this.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = this.UpdatePatientInfoControl.DEFAULTCOLOR;
            }
            this.EnableFamFileGrid(false);
            if (this.EnableButtons != null) {
                this.EnableButtons(this, new EnableUndoSkipUpdate(false, true, false));
            }
        }


        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: adds the Clear Employer button and wires its click handler.
        /// </summary>
        private void InitializeComponent() {
            this.buttonClearEmployer = new Button();
            this.SuspendLayout();
            // 
            // buttonClearEmployer
            // 
            this.buttonClearEmployer.Location = new System.Drawing.Point(587, 199);
            this.buttonClearEmployer.Name = "buttonClearEmployer";
            this.buttonClearEmployer.Size = new System.Drawing.Size(118, 23);
            this.buttonClearEmployer.TabIndex = 26;
            this.buttonClearEmployer.Text = "Clear Employer";
            this.buttonClearEmployer.UseVisualStyleBackColor = true;
            this.buttonClearEmployer.Click += new EventHandler(this.buttonClearEmployer_Click);
            // 
            // UpdatePatientInfoControlEmployer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonClearEmployer);
            this.Name = "UpdatePatientInfoControlEmployer";
            this.Size = new System.Drawing.Size(708, 226);
            this.Controls.SetChildIndex(this.buttonClearEmployer, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Carries three read-only flags fixed at construction, telling the host which of undo, skip
    /// and update to enable.
    /// </summary>
    public class EnableUndoSkipUpdate : EventArgs {
        private bool _undo;
        private bool _skip;
        private bool _update;

        public EnableUndoSkipUpdate(bool undo, bool skip, bool update) {
            this._undo = undo;
            this._skip = skip;
            this._update = update;
        }

        public bool Undo {
            get { return this._undo; }
        }

        public bool Skip {
            get { return this._skip; }
        }

        public bool Update {
            get { return this._update; }
        }


    }

    /// <summary>
    /// Subscriber picker for an insurance question. It lists the family's insured records of one
    /// carrier kind in a three-column combo and maps patient insurance slots to combo selections.
    /// </summary>
    public class UpdatePatientInfoControlSubscriber : UserControl {

        private IContainer components;
        private Label label1;
        private PictureBox pictureBox1;
        private ToolTip toolTip1;
        private MultiColumnComboBox multiColumnComboBox;

        /// <summary>
        /// Forwarded from the combo's SelectedValueChanged only while the combo has a data source.
        /// </summary>
        public event EventHandler ComboBoxSubscriberEvent;

        public UpdatePatientInfoControlSubscriber() {
            InitializeComponent();
            // Replaces the designer's column count of 0; the tooltip set below likewise replaces
            // the designer's placeholder text.
            this.multiColumnComboBox.NumOfColumnsToDisplay = 3;
            //// Added Tooltip after InitializeComponet();
            this.toolTip1.SetToolTip(this.pictureBox1, "Select an existing subscriber" + "\n" +
                "from the family or choose to" + "\n" +
                "attach a new plan with the" + "\n" +
                "patient as the subscriber." + "\n" +
                "" + "\n" +
                "If the subscriber is someone" + "\n" +
                "other than the patient, and their" + "\n" +
                "insurance has not been setup" + "\n" +
                "already, it must be setup in the" + "\n" +
                "Family File first.");
        }

        public MultiColumnComboBox ComboBoxSubscriber {
            get { return this.multiColumnComboBox; }
            set { this.multiColumnComboBox = value; }
        }

        #region Subscriber Methods

        /// <summary>
        /// Clicking the icon shows the tooltip at once instead of waiting for hover.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e) {
            this.toolTip1.Show(this.toolTip1.GetToolTip(this.pictureBox1), this.pictureBox1);
        }

        private void comboBoxSubscriber_SelectedValueChanged(object sender, EventArgs e) {
            if (this.ComboBoxSubscriber.DataSource != null) {
                if (ComboBoxSubscriberEvent != null) {
                    ComboBoxSubscriberEvent(sender, e);
                }
            }
        }

        /// <summary>
        /// Appends one SubscriberInfo per insured family member, sorted by last then first name, to
        /// the caller's list and returns that same list. A trailing null marks where the "attach a
        /// new plan" entry goes. If the query or a conversion throws, a message is printed, rows
        /// already added remain, and the null marker is not appended.
        /// </summary>
        public List<SubscriberInfo> GetSubscriberData(int familyId, List<SubscriberInfo> _SubscriberInfoList) {
            using (Rallato.Persist.Core.Connection _Connection = new Rallato.Persist.Core.Manager().CreateConnection()) {
                try {
                    List<Object> result = _Connection.ExecuteSQLQuerySelect("SELECT insured.insuredid, insured.idnum, insured.ins, patient.patid, patient.famid, patient.lastname, patient.firstname, patient.mi, inscarrier.insconame, employer.name " +
                        "FROM admin.insured " +
                        "JOIN admin.patient ON patid=inspartyid " +
                        "JOIN admin.inscarrier on inscarrier.insid=insured.insplanid " +
                        "LEFT JOIN admin.employer on patient.empid=employer.empid " +
                        "WHERE patient.famid=" + familyId.ToString() +
                         " ORDER BY patient.lastname ASC, patient.firstname ASC");

                    SubscriberInfo subscriberInfo = null;
                    // Each row is a list of values in SELECT order: index 0 insuredid through
                    // index 9 employer name.
                    foreach (List<Object> line in result) {
                        subscriberInfo = new SubscriberInfo();

                        subscriberInfo.InsuredID = Convert.ToInt32(line[0]);
                        subscriberInfo.Idnum = line[1].ToString().Trim();
                        subscriberInfo.InsFlag = Convert.ToInt16(line[2]);
                        subscriberInfo.PatID = Convert.ToInt32(line[3]);
                        subscriberInfo.PatFamID = Convert.ToInt32(line[4]);
                        subscriberInfo.PatLastName = line[5].ToString().Trim();
                        subscriberInfo.PatFirstName = line[6].ToString().Trim();
                        subscriberInfo.PatMI = line[7].ToString().Trim();
                        subscriberInfo.InsCoName = line[8].ToString().Trim();
                        subscriberInfo.EmployerName = line[9].ToString().Trim();

                        _SubscriberInfoList.Add(subscriberInfo);
                    }

                    // Null marker that PopulateSubscriberCombobox turns into the "attach a new
                    // plan" entry.
                    subscriberInfo = null;

                    _SubscriberInfoList.Add(subscriberInfo);
                }
                catch {
                    Console.WriteLine("There was a problem executing the select command in UpdatePatientInfoInsuranceAll.GetSubscriberData");
                }
            }
            return _SubscriberInfoList;
        }

        /// <summary>
        /// Returns null when nothing is selected; the "attach a new plan" entry also yields null,
        /// because it carries no SubscriberInfo record.
        /// </summary>
        public SubscriberInfo GetSelectedPatientFromCombobox() {
            SubscriberDisplay item = (SubscriberDisplay)this.ComboBoxSubscriber.SelectedItem;
            if (item == null) { return null; }
            return item.SubscriberInfoRec;
        }
        
        /// <summary>
        /// Sets the Combobox button based on the current selection of the patient.
        /// </summary>
        public void SetSelectedPatientInCombobox(Patient patient, EQResponseType questionType) {
            // Chooses which of the patient's insured slots to match from the question type; the
            // All and Brief variants of each slot behave alike. Any other type leaves the id at 0.
            int insuredId = 0;

            if (questionType == EQResponseType.PriDentInsAll || questionType == EQResponseType.PriDentInsBrief) {
                insuredId = patient.PrimInsured.InsuredId;
            }
            else if (questionType == EQResponseType.SecDentInsAll || questionType == EQResponseType.SecDentInsBrief) {
                insuredId = patient.SecInsured.InsuredId;
            }
            else if (questionType == EQResponseType.PriMedInsAll || questionType == EQResponseType.PriMedInsBrief) {
                insuredId = patient.PrimMedInsured.InsuredId;
            }
            else if (questionType == EQResponseType.SecMedInsAll || questionType == EQResponseType.SecMedInsBrief) {
                insuredId = patient.SecMedInsured.InsuredId;
            }

            // Setting the combobox.
            MultiColumnComboBox comboBoxSubscriber = this.ComboBoxSubscriber;
            // A positive id selects the first item with that InsuredID, and no match leaves the
            // selection unchanged. An id of 0 selects index 0, and an empty combo is left alone.
            for (int i = 0; i < comboBoxSubscriber.Items.Count; i++) {
                if (insuredId > 0) {
                    if (((SubscriberDisplay)comboBoxSubscriber.Items[i]).InsuredID == insuredId) {
                        comboBoxSubscriber.SelectedIndex = i;
                        return;
                    }
                }
                else {
                    comboBoxSubscriber.SelectedIndex = 0;
                    return;
                }
            }
        }

        /// <summary>
        /// SelectedValue matches against the InsuredID value member; any exception falls back to
        /// the first item.
        /// </summary>
        public void SetSelectedInsuredIdInCombobox(int value) {
            try {
                this.ComboBoxSubscriber.SelectedValue = value;
            }
            catch {
                this.ComboBoxSubscriber.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns 0 when nothing is selected and for the "attach a new plan" entry.
        /// </summary>
        public int GetSelectedInsuredIdFromCombobox() {
            if ((SubscriberDisplay)this.ComboBoxSubscriber.SelectedItem != null) {
                return ((SubscriberDisplay)this.ComboBoxSubscriber.SelectedItem).InsuredID;
            }
            return 0;
        }

        /// <summary>
        /// Rebuilds the combo from scratch. It refreshes the patient, clears the old source, reads
        /// the family's insured rows, and keeps only those whose insurance flag matches the
        /// requested flavour.
        /// </summary>
        public void PopulateSubscriberCombobox(Patient currentPatient, EInsuranceFindFlavor insFlavor) {
            currentPatient.Refresh();

            List<SubscriberInfo> _SubscriberInfoList = new List<SubscriberInfo>();
            List<SubscriberDisplay> subList = new List<SubscriberDisplay>();
            this.ComboBoxSubscriber.DataSource = null;
            this.ComboBoxSubscriber.Items.Clear();

            Byte iFlag = 0;
            // Medical carrier searches keep rows whose flag is 1; every other flavour keeps rows
            // whose flag is 0.
            if (insFlavor == EInsuranceFindFlavor.MedicalCarrier) { iFlag = 1; }

            // Populate the lookup list with family members for this patient db
            this.GetSubscriberData(currentPatient.FamilyId, _SubscriberInfoList);
            foreach (SubscriberInfo si in _SubscriberInfoList) {
                if (si == null) {
                    // The null marker becomes an entry for the current patient with InsuredID 0
                    // and no SubscriberInfo record.
                    subList.Add(new SubscriberDisplay() { SubscriberName = currentPatient.Name_LFM, InsCoName = "<Attach a new plan>", EmployerName = "", InsuredID = 0, Patient = currentPatient, SubscriberInfoRec = si });
                }
                else {
                    if (si.InsFlag == iFlag) {
                        // A Patient object is built for each kept row so the display item carries
                        // the subscriber as a patient.
                        Patient pat = new Patient(si.PatID);
                        String name = String.Format("{0}, {1} {2}", si.PatLastName, si.PatFirstName, si.PatMI);
                        subList.Add(new SubscriberDisplay() { SubscriberName = name, InsCoName = si.InsCoName, EmployerName = si.EmployerName, InsuredID = si.InsuredID, Patient = pat, SubscriberInfoRec = si });
                    }
                }
            }

            // The display and value members name SubscriberDisplay properties; ValueMember
            // "InsuredID" is what SetSelectedInsuredIdInCombobox matches against.
            this.ComboBoxSubscriber.DataSource = subList;
            this.ComboBoxSubscriber.DisplayMember = "SubscriberName";
            this.ComboBoxSubscriber.ValueMember = "InsuredID";
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the label, help icon, tooltip timings and combo, including wiring
        /// the combo's SelectedValueChanged handler.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdatePatientInfoControlSubscriber));
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            this.toolTip1 = new ToolTip(this.components);
            this.multiColumnComboBox = new MultiColumnComboBox();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(459, 8);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(231, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select existing subscriber and plan:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(689, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, "Testing...1,2,3");
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 25000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // multiColumnComboBox
            // 
            this.multiColumnComboBox.ComboText = "";
            this.multiColumnComboBox.DrawMode = DrawMode.OwnerDrawVariable;
            this.multiColumnComboBox.FormattingEnabled = true;
            this.multiColumnComboBox.Location = new System.Drawing.Point(463, 26);
            this.multiColumnComboBox.Margin = new Padding(4);
            this.multiColumnComboBox.Name = "multiColumnComboBox";
            this.multiColumnComboBox.NumOfColumnsToDisplay = 0;
            this.multiColumnComboBox.ShowColumnLines = false;
            this.multiColumnComboBox.Size = new System.Drawing.Size(241, 24);
            this.multiColumnComboBox.TabIndex = 3;
            this.multiColumnComboBox.SelectedValueChanged += new EventHandler(this.comboBoxSubscriber_SelectedValueChanged);
            // 
            // UpdatePatientInfoControlSubscriber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.multiColumnComboBox);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.Margin = new Padding(4);
            this.Name = "UpdatePatientInfoControlSubscriber";
            this.Size = new System.Drawing.Size(708, 53);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
