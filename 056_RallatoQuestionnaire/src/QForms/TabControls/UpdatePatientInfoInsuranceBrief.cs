/*
 * Shows one insurance question of a questionnaire beside the patient's insurance on file, lets the
 * user pick a carrier and subscriber, and writes the result back. LoadDataGridView fills the grids
 * and text boxes and sets the update button, and SetCurrentPatient records the carrier on file.
 * The search button runs HandleInsuranceSearchButtonEvent, and the update path calls
 * UpdateInsuranceBrief, which validates, saves both patients, then attaches the carrier. Two dirty
 * flags, one for subscriber rows and one for the chosen plan, are ORed into UnsavedChanges, which
 * drives the undo, skip and update buttons. Undo and update clear both flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;
using InsuranceCarrier = Rallato.POAssist.Insurance.InsuranceCarrier;
using Rallato.Questionnaire.Questions;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Brivino.Logging;

namespace Rallato.Questionnaire.QForms.TabControls {
    public class UpdatePatientInfoInsuranceBrief : UpdatePatientInfoTabBase {
        private bool _patHasInsSetup; //used to see whether we need a new insurance plan setup
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(UpdatePatientInfoInsuranceBrief));
        /// <summary>
        /// Replaced by a fresh carrier object on every search click, so after a cancelled search it
        /// holds whatever Launch left in that new object rather than an earlier pick.
        /// </summary>
        private InsuranceCarrier _selectedInsurance;
        private EInsuranceFindFlavor _insFlavor;
        /// <summary>
        /// Carrier on file for the question type, taken in SetCurrentPatient; in this class it only
        /// decides whether a "different plan" line is logged.
        /// </summary>
        private int _originalInsuranceId = 0;
        /// <summary>
        /// Dirty flag for the subscriber grid, copied from the inner control's PropertyChanged;
        /// ORed with the plan flag in SetUnsavedChanges.
        /// </summary>
        private bool unsavedChangesSubscriber = false;
        /// <summary>
        /// Set once a valid carrier is picked, so the tab counts as changed even when no grid row
        /// differs.
        /// </summary>
        private bool unsavedChangesInsPlan = false;
        private System.ComponentModel.IContainer components;
        private UpdatePatientInfoControlInsuranceBrief updatePatientInfoControlInsuranceBrief;
        private UpdatePatientInfoControlSubscriber updatePatientInfoControlSubscriber1;

        public TextBox RightTextbox {
            get { return updatePatientInfoControlInsuranceBrief.RightTextbox; }
            set { updatePatientInfoControlInsuranceBrief.RightTextbox = value; }
        }

        public string RightTextboxText {
            get { return updatePatientInfoControlInsuranceBrief.RightTextboxText; }
            set { updatePatientInfoControlInsuranceBrief.RightTextboxText = value; }
        }

        public override UpdatePatientInfoControlSubscriber UpdatePatientInfoControlSubscriber {
            get { return updatePatientInfoControlSubscriber1; }
            set { updatePatientInfoControlSubscriber1 = value; }
        }

        /// <summary>
        /// Writes the first name into the left box and the second into the right one; colors are
        /// not touched here, so call MarkChangesInsurance or MarkChangesYellow to re-highlight.
        /// </summary>
        public void UpdateTextboxes(string respInsName, string patInsName) {
            updatePatientInfoControlInsuranceBrief.LeftTextboxText = respInsName;
            updatePatientInfoControlInsuranceBrief.RightTextboxText = patInsName;
        }

        public override bool UpdateButtonEnabled { get { return updateButton.Enabled; } set { updateButton.Enabled = value; } }

        public InsuranceCarrier SearchInsuranceCarrier {
            get { return _selectedInsurance; }
            set { _selectedInsurance = value; }
        }

        /// <summary>
        /// The Tag string set below is what the PropertyChanged handler checks, so it must stay
        /// equal to the literal tested there or subscriber changes will no longer be tracked. Undo
        /// starts disabled until a change arrives.
        /// </summary>
        public UpdatePatientInfoInsuranceBrief() {
            InitializeComponent();
            updatePatientInfoControlInsuranceBrief.SelectButtonEvent += HandleInsuranceSearchButtonEvent;

            updatePatientInfoControlInsuranceBrief.UpdatePatientInfoControl.PropertyChanged += UpdatePatientInfoInsuranceBrief_UnsavedChanges_PropertyChanged;
            updatePatientInfoControlInsuranceBrief.UpdatePatientInfoControl.Tag = "unsavedChangesSubscriber";

            undoButton.Enabled = false;
        }

        /// <summary>
        /// Only a sender tagged "unsavedChangesSubscriber" updates the subscriber flag; a sender
        /// with any other tag still recomputes the combined state from the existing flags. The cast
        /// throws if the sender is not an UpdatePatientInfoControl.
        /// </summary>
        private void UpdatePatientInfoInsuranceBrief_UnsavedChanges_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesSubscriber") {
                this.unsavedChangesSubscriber = ((UpdatePatientInfoControl)sender).UnsavedChanges;
            }
            SetUnsavedChanges();
        }

        /// <summary>
        /// Single place where the two flags become the tab's state: for example subscriber false
        /// and plan true give UnsavedChanges true, so skip, undo and update all follow that value.
        /// </summary>
        private void SetUnsavedChanges() {
            this.UnsavedChanges = this.unsavedChangesSubscriber || this.unsavedChangesInsPlan;
            skipButtonEnabledToggle(this.UnsavedChanges);
            undoButton.Enabled = this.UnsavedChanges;
            updateButton.Enabled = this.UnsavedChanges;
        }


        public void SetInsuranceFindFlavor(EInsuranceFindFlavor insFlavor) {
            this._insFlavor = insFlavor;
        }

        public UpdatePatientInfoControlInsuranceBrief UpdatePatientInfoControlSearchInsuranceBrief {
            get { return updatePatientInfoControlInsuranceBrief; }
            set { updatePatientInfoControlInsuranceBrief = value; }
        }

        /// <summary>
        /// Needs at least two binding sources, which are passed in order to the inner control.
        /// After loading it highlights the carrier names, then enables update only if the right box
        /// has text. For example, an empty right box gives _patHasInsSetup false and a disabled
        /// update button.
        /// </summary>
        public override void LoadDataGridView(params BindingSource[] bindingSource) {
            UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.LoadDataGridView(bindingSource[0], bindingSource[1]);
            MarkChangesInsurance();
            if (UpdatePatientInfoControlSearchInsuranceBrief.RightTextboxText.Length > 0) {
                _patHasInsSetup = true;
            } else {
                _patHasInsSetup = false;
            }
            UpdatePatHasInsuranceUI();
        }

        /// <summary>
        /// Reads the carrier id from the insurance that matches the question type; any other type
        /// leaves the stored id unchanged. A failure while reading it, such as a missing insurance
        /// object, is logged and reported as false rather than thrown.
        /// </summary>
        public bool SetCurrentPatient(EQResponseType selectedQuestionType, POAssist.Patient currentPatient) {
            try {
                log.Info($"Current patient: {currentPatient}");
                if (selectedQuestionType == EQResponseType.PriDentInsBrief) {
                    _originalInsuranceId = currentPatient.PrimaryDentalInsurance.CarrierId;
                } else if (selectedQuestionType == EQResponseType.SecDentInsBrief) {
                    _originalInsuranceId = currentPatient.SecondaryDentalInsurance.CarrierId;
                } else if (selectedQuestionType == EQResponseType.PriMedInsBrief) {
                    _originalInsuranceId = currentPatient.PrimaryMedicalInsurance.CarrierId;
                } else if (selectedQuestionType == EQResponseType.SecMedInsBrief) {
                    _originalInsuranceId = currentPatient.SecondaryMedicalInsurance.CarrierId;
                }
                return true;
            } catch (Exception ex) {
                log.Error("Insurance not set up.", ex);
                return false;
            }
        }

        /// <summary>
        /// The flavor set by SetInsuranceFindFlavor picks a dental or medical carrier object, and
        /// the left box's name seeds the search dialog. A result that is not IsValid returns before
        /// any color or flag changes. A valid pick fills the right box, turns it light green, marks
        /// the plan dirty and enables the action buttons.
        /// </summary>
        public void HandleInsuranceSearchButtonEvent(object sender, EventArgs e) {
            if(_insFlavor == EInsuranceFindFlavor.DentalCarrier) {
                _selectedInsurance = new DentalCarrier();
            } else {
                _selectedInsurance = new MedicalCarrier();
            }
            string name = UpdatePatientInfoControlSearchInsuranceBrief.LeftTextboxText;
            SelectInsuranceCarrier.Launch(ref _selectedInsurance, _insFlavor, name);
            if (_selectedInsurance.IsValid) {
                log.Info($"Selected Carrier ID: {_selectedInsurance.CarrierId}");
                UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.Text = _selectedInsurance.CompanyName;
                if (_originalInsuranceId != _selectedInsurance.CarrierId ) {
                    log.Info("A different insurance plan is selected");
                }
            } else {
                return;
            }

            UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.LIGHTGREEN;
            UpdatePatientInfoControlSearchInsuranceBrief.LeftTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;

            unsavedChangesInsPlan = true;
            this.SetUnsavedChanges();
            //enable undo, skip and update buttons
            undoButton.Enabled = true;
            skipButton.Enabled = true;
            updateButton.Enabled = true;
        }

        /// <summary>
        /// Compares with ordinal, case-sensitive equality. When the names differ the left box turns
        /// light yellow and the right one default; equal names leave both colors as they were,
        /// unlike MarkChangesYellow, which resets them.
        /// </summary>
        public void MarkChangesInsurance() {
            if (!String.Equals(UpdatePatientInfoControlSearchInsuranceBrief.LeftTextboxText, UpdatePatientInfoControlSearchInsuranceBrief.RightTextboxText)) {
                UpdatePatientInfoControlSearchInsuranceBrief.LeftTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.LIGHTYELLOW;
                UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
            }
        }

        /// <summary>
        /// The base handler runs first, then both dirty flags are cleared directly without calling
        /// SetUnsavedChanges, so the button states remain as the base handler leaves them. The
        /// right box loses its green pick color before the yellow difference mark is reapplied.
        /// </summary>
        public override void undoButton_Click(object sender, EventArgs e) {
            base.undoButton_Click(sender, e);
            unsavedChangesSubscriber = false;
            unsavedChangesInsPlan = false;
            UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
            MarkChangesInsurance();
        }

        /// <summary>
        /// After the base save, both flags are cleared so the next change starts from a clean
        /// state.
        /// </summary>
        public override void updateButton_Click(object sender, EventArgs e) {
            base.updateButton_Click(sender, e);
            unsavedChangesSubscriber = false;
            unsavedChangesInsPlan = false;
        }

        /// <summary>
        /// Walks the family-file grid's row count and indexes the questionnaire grid with the same
        /// i, so the questionnaire grid needs at least that many rows. Rows are compared by the
        /// text in column 3. A difference turns the questionnaire cell yellow and sets column 1 to
        /// true; a match clears both colors and sets it to false. A null value in column 3 throws.
        /// </summary>
        public void MarkChangesSubscriber() {
            for (var i = 0; i < UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++) {
                if (!String.Equals(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(),
                        UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString())) {
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor =
                        UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.LIGHTYELLOW;
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor =
                        UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                } else {
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor =
                        UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor =
                        UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
                    UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                }
            }
        }

        /// <summary>
        /// Marks the subscriber rows first, then the carrier names. Equal names reset both boxes to
        /// the default color, so this also clears any earlier highlight.
        /// </summary>
        public override void MarkChangesYellow() {
            MarkChangesSubscriber();
            if (!String.Equals(UpdatePatientInfoControlSearchInsuranceBrief.LeftTextboxText, UpdatePatientInfoControlSearchInsuranceBrief.RightTextboxText)) {
                UpdatePatientInfoControlSearchInsuranceBrief.LeftTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.LIGHTYELLOW;
                UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
            } else {
                UpdatePatientInfoControlSearchInsuranceBrief.LeftTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
                UpdatePatientInfoControlSearchInsuranceBrief.RightTextbox.BackColor = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DEFAULTCOLOR;
            }
        }

        public override void OnlyShowDifferences(bool onlyShowDifferences) {
            UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.OnlyShowDifferences(onlyShowDifferences);
        }

        /// <summary>
        /// Reads family-file rows by fixed position: row 0 is the relationship and rows 1 to 3 are
        /// last, first and middle name, all from column 3. Null names become empty strings, but a
        /// null relationship throws and is caught as false. The subscriber is saved before the
        /// patient and both must return Success or NoAction. If the patient save fails, the
        /// subscriber save has already gone through.
        /// </summary>
        public bool UpdateSubscriberInfo(EQResponseType insType, ref Patient subscriber, ref Patient selectedPatient) {
            try {                
                // subscriber
                subscriber.LastName = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value != null
                    ? UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString()
                    : string.Empty;
                subscriber.FirstName = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value != null
                    ? UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString()
                    : string.Empty;
                subscriber.MiddleName = UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value != null
                    ? UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString()
                    : string.Empty;

                // patient
                if (insType == EQResponseType.PriDentInsBrief) {
                    selectedPatient.PriInsRelationship = QuestionInsurance.Insured_RelationshipEnum(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString());
                } else if (insType == EQResponseType.SecDentInsBrief) {
                    selectedPatient.SecInsRelationship = QuestionInsurance.Insured_RelationshipEnum(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString()); ;
                } else if (insType == EQResponseType.PriMedInsBrief) {
                    selectedPatient.PriMedInsRelationship = QuestionInsurance.Insured_RelationshipEnum(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString()); ;
                } else if (insType == EQResponseType.SecMedInsBrief) {
                    selectedPatient.SecMedInsRelationship = QuestionInsurance.Insured_RelationshipEnum(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString()); ;
                }

                // NoAction counts as success, so a record with nothing to change does not stop the
                // patient save.
                DBOpResult updateResult = subscriber.DbUpdate();
                if (!(updateResult.Result == EDBResult.Success || updateResult.Result == EDBResult.NoAction)) {
                    MessageBox.Show($@"Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.", @"Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    log.Warn($@"Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.");
                    return false;
                }
                updateResult = selectedPatient.DbUpdate();
                if (!(updateResult.Result == EDBResult.Success || updateResult.Result == EDBResult.NoAction)) {
                    MessageBox.Show($@"Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.", @"Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    log.Warn($@"Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.");
                    return false;
                }
            } catch (Exception ex) {
                log.Error(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refuses "Self" as the relationship when the subscriber and the patient have different
        /// ids. For example, subscriber 12 and patient 40 show a warning and return false before
        /// anything is saved. The carrier is attached only after both saves succeed and only when a
        /// combobox entry and a valid carrier are present; if either is missing the method still
        /// returns true.
        /// </summary>
        public bool UpdateInsuranceBrief(EQResponseType insType, ref Patient insSubscriber, InsuranceCarrier insCarrier, ref Patient selectedPatient) {
            if (QuestionInsurance.Insured_RelationshipEnum(UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString()) == Common.Patient.ERelationToPatient.Self && insSubscriber.PatientId != selectedPatient.PatientId) {
                MessageBox.Show(@"""Patient's Relationship to Subscriber"" on the Family File side cannot be set to ""Self"", because the current patient and the insurance subscriber are different.", @"Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!UpdateSubscriberInfo(insType, ref insSubscriber, ref selectedPatient)) return false;
            // The carrier picked through the search becomes the plan of the chosen subscriber's
            // insured (a new plan's insured is attached with it already).
            SubscriberInfo subscriberInfo = UpdatePatientInfoControlSubscriber.GetSelectedPatientFromCombobox();
            if (subscriberInfo != null && insCarrier != null && insCarrier.IsValid)
                UpdatePatInfoHelper.SetCarrier(subscriberInfo.InsuredID, insCarrier.CarrierId);
            return true;
        }

        /// <summary>
        /// Locks or unlocks every way of editing the family-file side together: both move buttons,
        /// the grid and the carrier search.
        /// </summary>
        public override void EnableFamFileGrid(bool shouldEnable) {
            UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.MoveAllButton.Enabled = shouldEnable;
            UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.MoveSelectedButton.Enabled = shouldEnable;
            UpdatePatientInfoControlSearchInsuranceBrief.UpdatePatientInfoControl.DataGridViewFamFile.Enabled = shouldEnable;
            UpdatePatientInfoControlSearchInsuranceBrief.SearchButton.Enabled = shouldEnable;
        }

        /// <summary>
        /// Returns the same value it applies to the update button, so callers can tell whether the
        /// patient already has insurance text loaded.
        /// </summary>
        public bool UpdatePatHasInsuranceUI() {
            if(_patHasInsSetup) {
                updateButton.Enabled = true;
                return true;
            }
            updateButton.Enabled = false;
            return false;
        }

        public void ClearFamFileDataGrids() {
            updatePatientInfoControlInsuranceBrief.ClearFamFileDataGrids();

        }

        #region Designer

        /// <summary>
        /// Standard disposal of designer components, followed by the base class cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each SetChildIndex(…, 0) call moves that control to the front in turn,
        /// so the subscriber control, set last, ends up frontmost above the insurance control and
        /// the inherited header and buttons.
        /// </summary>
        private void InitializeComponent() {
            this.updatePatientInfoControlInsuranceBrief = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoControlInsuranceBrief();
            this.updatePatientInfoControlSubscriber1 = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoControlSubscriber();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // updatePatientInfoControlInsuranceBrief
            // 
            this.updatePatientInfoControlInsuranceBrief.LeftTextboxText = "";
            this.updatePatientInfoControlInsuranceBrief.Location = new System.Drawing.Point(8, 107);
            this.updatePatientInfoControlInsuranceBrief.Name = "updatePatientInfoControlInsuranceBrief";
            this.updatePatientInfoControlInsuranceBrief.RightTextboxText = "";
            this.updatePatientInfoControlInsuranceBrief.Size = new System.Drawing.Size(735, 195);
            this.updatePatientInfoControlInsuranceBrief.TabIndex = 8;
            // 
            // updatePatientInfoControlSubscriber1
            // 
            this.updatePatientInfoControlSubscriber1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.updatePatientInfoControlSubscriber1.Location = new System.Drawing.Point(9, 53);
            this.updatePatientInfoControlSubscriber1.Margin = new System.Windows.Forms.Padding(4);
            this.updatePatientInfoControlSubscriber1.Name = "updatePatientInfoControlSubscriber1";
            this.updatePatientInfoControlSubscriber1.Size = new System.Drawing.Size(708, 50);
            this.updatePatientInfoControlSubscriber1.TabIndex = 9;
            // 
            // UpdatePatientInfoInsuranceBrief
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.updatePatientInfoControlSubscriber1);
            this.Controls.Add(this.updatePatientInfoControlInsuranceBrief);
            this.Name = "UpdatePatientInfoInsuranceBrief";
            this.UndoButtonEnabled = true;
            this.Controls.SetChildIndex(this.HeaderPanel, 0);
            this.Controls.SetChildIndex(this.undoButton, 0);
            this.Controls.SetChildIndex(this.skipButton, 0);
            this.Controls.SetChildIndex(this.updateButton, 0);
            this.Controls.SetChildIndex(this.updatePatientInfoControlInsuranceBrief, 0);
            this.Controls.SetChildIndex(this.updatePatientInfoControlSubscriber1, 0);
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
