    /*
     * Implements the insurance tab of the patient-info update screen. The tab compares
     * questionnaire answers with family-file data in three sections: the subscriber grid, the
     * employer control and the insurance-plan search control. The constructor routes each
     * section's PropertyChanged into handlers that keep four per-section unsaved flags, and
     * SetUnsavedChanges folds them into UnsavedChanges and the button states. SetCurrentPatient
     * records the original employer and carrier, LoadDataGridView binds and highlights the grids,
     * and the search button can swap in another carrier. UpdateInsuranceAll confirms the detected
     * changes with the user, saves subscriber, employer and carrier data in turn, links a newly
     * chosen carrier and then runs the claim-estimate and eligibility step in PF_ProcessDental.
     */
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Rallato.Common;
    using Rallato.Common.Patient;
    using Rallato.Common.Questionaire;
    using Rallato.Persist.Common;
    using Rallato.POAssist;
    using Rallato.POAssist.Insurance;
    using InsuranceCarrier = Rallato.POAssist.Insurance.InsuranceCarrier;
    using Rallato.PORep.FamilyFile;
    using Rallato.PORep.Misc.Guestimate;
    using Rallato.PORep.Progress;
    using Rallato.Questionnaire.Questions;
    using Rallato.Shared.Legacy;
    using Rallato.Shared.Forms;

    namespace Rallato.Questionnaire.QForms.TabControls
    {
        /// <summary>
        /// Extends UpdatePatientInfoTabBase, which supplies the undo, skip and update buttons, the
        /// header panel and the base click handlers that the overrides below call before or after
        /// their own work.
        /// </summary>
        public class UpdatePatientInfoInsuranceAll : UpdatePatientInfoTabBase
        {
            private readonly Brivino.Logging.ILog log = Brivino.Logging.Logging.MakeLogger(typeof(UpdatePatientInfoInsuranceAll));
            /// <summary>
            /// True when the insurance section's right text box held text after the last
            /// LoadDataGridView; UpdatePatHasInsuranceUI turns that into the update button's
            /// enabled state and its return value.
            /// </summary>
            private bool _patHasInsSetup;

            /// <summary>
            /// Replaced by a new medical or dental carrier on every search click and filled by the
            /// selection dialog through a ref argument; after a valid pick the same object is also
            /// exposed as SearchInsuranceCarrier.
            /// </summary>
            private InsuranceCarrier insurance;
            /// <summary>
            /// Decides the carrier type and search kind for the dialog: MedicalCarrier builds a
            /// MedicalCarrier and every other value a DentalCarrier. It must be set with
            /// SetInsuranceFindFlavor before a search, or the enum's default value is used.
            /// </summary>
            private EInsuranceFindFlavor _insFlavor;
            /// <summary>
            /// Carrier id of the chosen insurance slot when SetCurrentPatient ran, or 0 when the
            /// patient had no insurance object there; a search result with any other id is treated
            /// as a different plan.
            /// </summary>
            private int _originalInsuranceId;
            /// <summary>
            /// Set by a search that returns a carrier other than the original one, or forced on by
            /// UpdateInsuranceAll when the right insurance box is light green. It decides whether
            /// SetCarrier links the new plan and whether MessageLogic lists a plan change, and it
            /// is cleared after a confirmed save.
            /// </summary>
            private bool bDifferentInsPlanSelected = false;

            /// <summary>
            /// One flag per watched section. The handlers pick which flag to set by the sender's
            /// Tag string, SetUnsavedChanges ORs all four, and undo and update clear all four
            /// together.
            /// </summary>
            private bool unsavedChangesSubscriber = false;
            private bool unsavedChangesEmployer = false;
            private bool unsavedChangesEmployerText = false;
            private bool unsavedChangesInsurance = false;

            /// <summary>
            /// The Tag strings assigned here replace the designer's values from
            /// InitializeComponent, so the tags in effect are the ones set in this constructor plus
            /// the subscriber grid's tag from the designer.
            /// </summary>
            public UpdatePatientInfoInsuranceAll()
            {
                InitializeComponent();

                // The subscriber grid and the inner grids of the employer and insurance controls
                // share one handler, which tells them apart only by Tag, so each subscribed grid
                // needs a distinct tag.
                updatePatientInfoControl1.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoInsuranceAll_UnsavedChanges_PropertyChanged);
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoInsuranceAll_UnsavedChanges_PropertyChanged);
                // This string has to match the literal the handler compares against exactly; with
                // a different spelling, changes in the employer grid would update no flag at all.
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.Tag = "unsavedChangesEmployer";

                // The outer employer control gets its own handler and tag, which replaces the
                // designer's "unsavedChangesEmployer" on it, so its changes set
                // unsavedChangesEmployerText and not the flag fed by its inner grid.
                updatePatientInfoControlSearchEmployer.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoInsuranceAllEmployer_UnsavedChanges_PropertyChanged);
                updatePatientInfoControlSearchEmployer.Tag = "unsavedChangesEmployerText";

                // A click on the insurance search button opens the carrier dialog through
                // HandleInsuranceSearchButtonEvent; the outer insurance control itself is not
                // watched for property changes.
                updatePatientInfoControlSearchInsurance.SelectButtonEvent += new EventHandler(HandleInsuranceSearchButtonEvent);
                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.PropertyChanged += new PropertyChangedEventHandler(UpdatePatientInfoInsuranceAll_UnsavedChanges_PropertyChanged);
                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.Tag = "unsavedChangesInsurance";

                // Both buttons start disabled; they are turned on by SetUnsavedChanges, by a
                // successful search, or through UpdateButtonEnabled and LoadDataGridView.
                undoButton.Enabled = false;
                updateButton.Enabled = false;
            }
            /// <summary>
            /// Casts the sender to UpdatePatientInfoControl, so any other sender type throws
            /// InvalidCastException. A tag that matches none of the three strings changes no flag,
            /// but the combined state is still recomputed.
            /// </summary>
            private void UpdatePatientInfoInsuranceAll_UnsavedChanges_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                // After the cast both operands are typed string, so == compares the text rather
                // than object identity. A Tag that is not a string throws, and a null Tag simply
                // matches nothing.
                if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesSubscriber")
                {
                    unsavedChangesSubscriber = ((UpdatePatientInfoControl)sender).UnsavedChanges;
                }
                else if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesEmployer")
                {
                    unsavedChangesEmployer = ((UpdatePatientInfoControl)sender).UnsavedChanges;
                }
                else if ((string)((UpdatePatientInfoControl)sender).Tag == "unsavedChangesInsurance")
                {
                    unsavedChangesInsurance = ((UpdatePatientInfoControl)sender).UnsavedChanges;
                }

                SetUnsavedChanges();
            }

            /// <summary>
            /// Only the outer employer control is subscribed here. Its own UnsavedChanges value
            /// feeds unsavedChangesEmployerText, which is kept apart from the flag that its inner
            /// grid raises through the other handler.
            /// </summary>
            private void UpdatePatientInfoInsuranceAllEmployer_UnsavedChanges_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if ((string)((UpdatePatientInfoControlEmployer)sender).Tag == "unsavedChangesEmployerText")
                {
                    unsavedChangesEmployerText = ((UpdatePatientInfoControlEmployer)sender).UnsavedChanges;
                }
                SetUnsavedChanges();
            }

            /// <summary>
            /// Any single dirty section makes the whole tab dirty. For example, a clean subscriber
            /// grid, a clean employer and an edited insurance grid give UnsavedChanges true and
            /// enable undo and update; once every flag is false again, both buttons turn off.
            /// </summary>
            private void SetUnsavedChanges()
            {
                this.UnsavedChanges = unsavedChangesSubscriber || unsavedChangesEmployer || unsavedChangesInsurance || unsavedChangesEmployerText;
                // Hands the combined flag to the base class's skip-button toggle before the undo
                // and update buttons are set from the same value.
                skipButtonEnabledToggle(this.UnsavedChanges);

                undoButton.Enabled = this.UnsavedChanges;
                updateButton.Enabled = this.UnsavedChanges;
            }
            /// <summary>
            /// Only stores the carrier kind for the next search; grids and boxes that are already
            /// loaded are not changed by this call.
            /// </summary>
            public void SetInsuranceFindFlavor(EInsuranceFindFlavor insFlavor)
            {
                _insFlavor = insFlavor;
            }

            /// <summary>
            /// Set property to return the employer control
            /// </summary>
            public UpdatePatientInfoControlEmployer UpdatePatientInfoControlSearchEmployer
            {
                set { updatePatientInfoControlSearchEmployer = value; }
                get { return updatePatientInfoControlSearchEmployer; }
            }
            /// <summary>
            /// Set/get controll to return the insurance control
            /// </summary>
            public UpdatePatientInfoControlSearch UpdatePatientInfoControlSearchInsurance
            {
                set { updatePatientInfoControlSearchInsurance = value; }
                get { return updatePatientInfoControlSearchInsurance; }
            }
            /// <summary>
            /// holds the subscriber information
            /// </summary>
            public override UpdatePatientInfoControlSubscriber UpdatePatientInfoControlSubscriber
            {
                // DifferentInsuranceSubscriberSelected and CreateNewPlanSelected read the
                // subscriber combobox choice through this property.
                get { return updatePatientInfoControlSubscriber1; }
                set { updatePatientInfoControlSubscriber1 = value; }
            }
            /// <summary>
            /// sets whether or not the update button is enabled
            /// </summary>
            public override bool UpdateButtonEnabled
            {
                // InitializeComponent also goes through this setter to start the tab with the
                // update button disabled.
                get { return updateButton.Enabled; }
                set { updateButton.Enabled = value; }

            }

            /// <summary>
            /// Stores the Insurance Carrier after the insurance search button is selected
            /// </summary>
            public InsuranceCarrier SearchInsuranceCarrier { set; get; }
            /// <summary>
            /// Contains the insurance id number that was passed in
            /// </summary>
            public string InsuredIdnum { set; get; }

            /// <summary>
            /// Sets the current patient that is selected in the grid in the Patient Selection Tab.
            /// Sets the original employer and insurance id.
            /// </summary>
            /// <param name="selectedQuestionType">EQResponseType of insurance type</param>
            /// <param name="currentPatient">Patient object</param>
            /// <returns>boolean</returns>
            public bool SetCurrentPatient(
                EQResponseType selectedQuestionType,
                Patient currentPatient)
            {
                // Only the four "All" insurance types are handled; any other type leaves the
                // original employer and carrier id untouched and still returns true. Missing
                // subscriber or insurance objects pass through the ?. chain, so the original
                // employer may be null and the carrier id becomes 0.
                try
                {
                    log.Info(string.Format("Current patient: {0}", currentPatient));

                    if (selectedQuestionType == EQResponseType.PriDentInsAll)
                    {
                        updatePatientInfoControlSearchEmployer.SetOriginalEmployer(currentPatient.PrimaryDentalInsuranceSubscriber?.PatientEmployer);
                        // With ?? 0, a patient without this insurance compares as id 0, so any
                        // chosen carrier whose id is not 0 will count as a different plan in the
                        // search handler.
                        _originalInsuranceId = currentPatient.PrimaryDentalInsurance?.CarrierId??0;
                    }
                    else if (selectedQuestionType == EQResponseType.SecDentInsAll)
                    {
                        updatePatientInfoControlSearchEmployer.SetOriginalEmployer(currentPatient.SecondaryDentalInsuranceSubscriber?.PatientEmployer);
                        _originalInsuranceId = currentPatient.SecondaryDentalInsurance?.CarrierId??0;
                    }
                    else if (selectedQuestionType == EQResponseType.PriMedInsAll)
                    {
                        updatePatientInfoControlSearchEmployer.SetOriginalEmployer(currentPatient.PrimaryMedicalInsuranceSubscriber?.PatientEmployer);
                        _originalInsuranceId = currentPatient.PrimaryMedicalInsurance?.CarrierId??0;
                    }
                    else if (selectedQuestionType == EQResponseType.SecMedInsAll)
                    {
                        updatePatientInfoControlSearchEmployer.SetOriginalEmployer(currentPatient.SecondaryMedicalInsuranceSubscriber?.PatientEmployer);
                        _originalInsuranceId = currentPatient.SecondaryMedicalInsurance?.CarrierId??0;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // A failure here, such as a null currentPatient, is written to the console
                    // rather than the log and reaches the caller only as false.
                    Console.WriteLine(ex.Message);
                    return false;
                }
            }

            /// <summary>
            /// Loads the controls on the Insurance Tab.
            /// </summary>
            /// <param name="bindingSource">array of BindingSources</param>
            public override void LoadDataGridView(params BindingSource[] bindingSource)
            {
                // Expects at least six binding sources, in three pairs with one pair per section:
                // 0-1 subscriber, 2-3 employer, 4-5 insurance plan. Passing fewer than six throws
                // IndexOutOfRangeException.
                updatePatientInfoControl1.LoadDataGridView(bindingSource[0], bindingSource[1]); // subscriber

                // The employer control's load result sets the update button for now, but
                // UpdatePatHasInsuranceUI at the end of this method sets the button again from
                // _patHasInsSetup.
                updateButton.Enabled = updatePatientInfoControlSearchEmployer.LoadDataGridView(new BindingSource[] { bindingSource[2], bindingSource[3] }); // employer

                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LoadDataGridView(bindingSource[4], bindingSource[5]); //Insurance Plan

                // Highlighting has to run after the grids are bound, because it compares the
                // loaded questionnaire and family-file cells row by row.
                MarkChangesSubscriber();
                MarkChangesInsurance();

                // A non-empty right insurance box means the patient already has this insurance set
                // up. For example, an empty box leaves _patHasInsSetup false and the update button
                // disabled, whatever the employer load returned.
                if (updatePatientInfoControlSearchInsurance.RightTextboxText.Length > 0)
                {
                    _patHasInsSetup = true;
                }
                else
                {
                    _patHasInsSetup = false;
                }
                UpdatePatHasInsuranceUI();
            }

            /// <summary>
            /// Open the insurance search window.
            /// </summary>
            /// <param name="sender">sending object</param>
            /// <param name="e">event</param>
            public void HandleInsuranceSearchButtonEvent(object sender, EventArgs e)
            {
                // A new carrier object is built on every click, so IsValid below reflects only
                // this dialog's result and not an earlier pick.
                if (_insFlavor == EInsuranceFindFlavor.MedicalCarrier)
                {
                    insurance = new MedicalCarrier();
                }
                else
                {
                    insurance = new DentalCarrier();
                }
                // Cleared before the dialog opens, so a cancelled search leaves the flag false as
                // well as leaving the boxes and grids unchanged.
                bDifferentInsPlanSelected = false;

                // The left box text is passed to the dialog as its starting search text.
                string txtSearch = updatePatientInfoControlSearchInsurance.LeftTextboxText;
                SelectInsuranceCarrier.Launch(ref insurance, _insFlavor, txtSearch);

                if (insurance.IsValid)
                {
                    log.Info(string.Format("CarrierId: {0}", insurance.CarrierId));

                    // The chosen carrier's name goes into the right box, and the six grid writes
                    // below are bracketed by the grid control's ...CellValueChangedREMOVE and
                    // ...ADD calls, so whatever those two switch is off while the carrier values
                    // are written.
                    updatePatientInfoControlSearchInsurance.RightTextbox.Text = insurance.CompanyName;
                    SearchInsuranceCarrier = insurance; // Store the insurance information
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.dataGridViewFamFile_CellValueChangedREMOVE();
                    // Column 3 of rows 0 to 5 is taken to hold group number, street, street 2,
                    // city, state and zip in that order. UpdateSubscriberInsurance reads the rows
                    // back in the same order, and a grid with fewer than six rows throws here.
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value = insurance.GroupNum;
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value = insurance.CompanyStreet;
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value = insurance.CompanyStreet2;
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value = insurance.CompanyCity;
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value = insurance.CompanyState;
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value = insurance.CompanyZip.FormatZip();
                    updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.dataGridViewFamFile_CellValueChangedADD();
                    // Once a carrier has been picked, editing is switched on in all three
                    // sections, including both search buttons and the employer clear button.
                    EnableFamFileGrid(true);

                    // Example: an original id of 0 and a chosen carrier with id 412 paint the
                    // right box light green and set the flag; picking the same id as the original
                    // restores default colours on both boxes and leaves the flag false.
                    if (_originalInsuranceId != insurance.CarrierId)
                    {
                        // The light green right box also acts as a marker: UpdateInsuranceAll
                        // forces bDifferentInsPlanSelected on when it finds this colour, even if
                        // the flag was cleared in the meantime.
                        updatePatientInfoControlSearchInsurance.RightTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTGREEN;
                        updatePatientInfoControlSearchInsurance.LeftTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        bDifferentInsPlanSelected = true;
                    }
                    else
                    {
                        updatePatientInfoControlSearchInsurance.RightTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        updatePatientInfoControlSearchInsurance.LeftTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        bDifferentInsPlanSelected = false;
                    }
                }
                else
                {
                    // individual does not selected a carrier and selects cancel
                    return;
                }

                // After a valid pick every section is re-highlighted, and undo, skip and update
                // are enabled directly without going through the unsaved-change flags.
                MarkChangesYellow();

                undoButton.Enabled = true;
                skipButton.Enabled = true;
                updateButton.Enabled = true;
            }

            /// <summary>
            /// Enables/Disables the controls on the Insurance Tab.
            /// </summary>
            /// <param name="shouldEnable">boolean to disable or enable the editing of the controls</param>
            public override void EnableFamFileGrid(bool shouldEnable)
            {
                // Covers the move buttons and family-file grid of each section, plus the insurance
                // and employer search buttons and the employer clear button; the subscriber
                // combobox control is not touched.
                updatePatientInfoControl1.MoveAllButton.Enabled = shouldEnable;
                updatePatientInfoControl1.MoveSelectedButton.Enabled = shouldEnable;
                updatePatientInfoControl1.DataGridViewFamFile.Enabled = shouldEnable;

                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.MoveAllButton.Enabled = shouldEnable;
                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.MoveSelectedButton.Enabled = shouldEnable;
                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Enabled = shouldEnable;
                updatePatientInfoControlSearchInsurance.SearchButton.Enabled = shouldEnable;

                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.MoveAllButton.Enabled = shouldEnable;
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.MoveSelectedButton.Enabled = shouldEnable;
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.DataGridViewFamFile.Enabled = shouldEnable;
                updatePatientInfoControlSearchEmployer.SearchButton.Enabled = shouldEnable;
                updatePatientInfoControlSearchEmployer.ClearEmployerButton.Enabled = shouldEnable;
            }

            /// <summary>
            /// Returns the same value it gives the update button, so callers can use it both to
            /// refresh the button and to ask whether insurance is set up.
            /// </summary>
            public bool UpdatePatHasInsuranceUI()
            {
                if (_patHasInsSetup)
                {
                    updateButton.Enabled = true;
                    return true;
                }
                else
                {
                    updateButton.Enabled = false;
                    return false;
                }
            }
            /// <summary>
            /// Marks changes for the insurance.
            /// </summary>
            public void MarkChangesInsurance()
            {

                // Walks both grids by the family-file row count, so the questionnaire grid must
                // have at least as many rows, and every compared cell must be non-null, or
                // ToString throws. Column 3 holds the value, and column 1 of the questionnaire row
                // is set true for each difference; for example, differing zip values give a yellow
                // questionnaire cell and a true flag.
                for (int i = 0; i < updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Count; i++)
                {
                    if (!String.Equals(updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(),
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString()))
                    {
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTYELLOW;
                        // The family-file cell is set to the default colour in both branches, so
                        // any colour it had before this call, including light green, is replaced.
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                    }
                    else
                    {
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                        updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                    }
                }

                // String.Equals on two strings compares ordinally and case-sensitively, so "Acme"
                // and "ACME" count as different. When the names match, both box colours are left
                // exactly as they were.
                if (!String.Equals(updatePatientInfoControlSearchInsurance.LeftTextboxText, updatePatientInfoControlSearchInsurance.RightTextboxText))
                {
                    // Mark changes when a left question is checked that does not have an answer
                    updatePatientInfoControlSearchInsurance.LeftTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTYELLOW;
                    updatePatientInfoControlSearchInsurance.RightTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                }
            }
            /// <summary>
            /// Setup which objects need reset to their default when undo is clicked
            /// </summary>
            /// <param name="sender">sending object</param>
            /// <param name="e">event</param>
            public override void undoButton_Click(object sender, EventArgs e)
            {
                // The base handling runs first, and then all four flags are cleared without
                // calling SetUnsavedChanges, so UnsavedChanges and the buttons are not recomputed
                // here.
                base.undoButton_Click(sender, e);

                unsavedChangesSubscriber = false;
                unsavedChangesEmployer = false;
                unsavedChangesEmployerText = false;
                unsavedChangesInsurance = false;

                MarkChangesSubscriber(); //subscriber
                // The employer's right box goes back to default before the employer control
                // re-marks its own section.
                updatePatientInfoControlSearchEmployer.RightTextbox.BackColor = updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.DEFAULTCOLOR;
                updatePatientInfoControlSearchEmployer.MarkChanges(); //employer
                // Reset first, because MarkChangesInsurance recolours the boxes only when the
                // names differ, so a green left by a search would otherwise stay after undo.
                updatePatientInfoControlSearchInsurance.RightTextbox.BackColor = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DEFAULTCOLOR;
                MarkChangesInsurance(); //Insurance Plan
            }
            /// <summary>
            /// Calls update for all controls
            /// </summary>
            /// <param name="sender">sending object</param>
            /// <param name="e">event</param>
            public override void updateButton_Click(object sender, EventArgs e)
            {
                // Row 4 of the subscriber grid holds the insurance id number, the same cell
                // UpdateSubscriberInfo stores into the patient's slot. It is captured before the
                // base handler runs, and a null cell gives an empty string.
                InsuredIdnum = (updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                base.updateButton_Click(sender, e);

                // The flags are cleared after the base handler returns, whatever it did, and the
                // combined UnsavedChanges is not recomputed here.
                unsavedChangesSubscriber = false;
                unsavedChangesEmployer = false;
                unsavedChangesEmployerText = false;
                unsavedChangesInsurance = false;
            }

            /// <summary>
            /// Mark Changes on subscriber grid
            /// </summary>
            public void MarkChangesSubscriber()
            {
                // Applies the same row-by-row rule as MarkChangesInsurance to the subscriber
                // grids: the family-file row count bounds the loop, null cells throw, and every
                // difference yields a yellow questionnaire cell with column 1 set true.
                for (int i = 0; i < updatePatientInfoControl1.DataGridViewFamFile.Rows.Count; i++)
                {
                    if (!String.Equals(updatePatientInfoControl1.DataGridViewQuestionnaire.Rows[i].Cells[3].Value.ToString(), updatePatientInfoControl1.DataGridViewFamFile.Rows[i].Cells[3].Value.ToString()))
                    {
                        updatePatientInfoControl1.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControl1.LIGHTYELLOW;
                        updatePatientInfoControl1.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControl1.DEFAULTCOLOR;
                        updatePatientInfoControl1.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = true;
                    }
                    else
                    {
                        updatePatientInfoControl1.DataGridViewQuestionnaire.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControl1.DEFAULTCOLOR;
                        updatePatientInfoControl1.DataGridViewFamFile.Rows[i].Cells[3].Style.BackColor = updatePatientInfoControl1.DEFAULTCOLOR;
                        updatePatientInfoControl1.DataGridViewQuestionnaire.Rows[i].Cells[1].Value = false;
                    }
                }
            }
            /// <summary>
            /// Mark Changes on all
            /// </summary>
            public override void MarkChangesYellow()
            {
                // The employer section is re-marked by its inner grid's own MarkChangesYellow,
                // while the subscriber and insurance sections use this class's comparison loops.
                MarkChangesSubscriber();  //subscriber
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.MarkChangesYellow(); //employer
                MarkChangesInsurance(); //Insurance Plan
            }
            /// <summary>
            /// Updates textboxes with passed in text values
            /// </summary>
            /// <param name="respInsName"></param>
            /// <param name="patInsName"></param>
            /// <param name="respEmpName"></param>
            /// <param name="patEmpName"></param>
            public void UpdateTextboxes(string respInsName, string patInsName, string respEmpName, string patEmpName)
            {
                // Only sets text; highlight colours and unsaved flags are left for the marking
                // methods and handlers to update.
                UpdatePatientInfoControlSearchInsurance.LeftTextboxText = respInsName;
                UpdatePatientInfoControlSearchInsurance.RightTextboxText = patInsName;
                UpdatePatientInfoControlSearchEmployer.LeftTextboxText = respEmpName;
                UpdatePatientInfoControlSearchEmployer.RightTextboxText = patEmpName;
            }
            /// <summary>
            /// Toggle to show only differences or all rows
            /// </summary>
            /// <param name="onlyShowDifferences">boolean toggle</param>
            public override void OnlyShowDifferences(bool onlyShowDifferences)
            {
                // Each section filters its own grids, and afterwards the table panel is scrolled
                // back to the top of its vertical range.
                updatePatientInfoControl1.OnlyShowDifferences(onlyShowDifferences);
                updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.OnlyShowDifferences(onlyShowDifferences);
                updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.OnlyShowDifferences(onlyShowDifferences);

                tableLayoutPanel1.AutoScrollPosition = new System.Drawing.Point(0, tableLayoutPanel1.VerticalScroll.Minimum);
            }

            /// <summary>
            /// Scroll to the bottom
            /// </summary>
            public void ScrollToBottom()
            {
                // Moves the vertical scroll value to its maximum and then runs a layout pass on
                // the panel.
                tableLayoutPanel1.VerticalScroll.Value = tableLayoutPanel1.VerticalScroll.Maximum;
                tableLayoutPanel1.PerformLayout();
            }

            /// <summary>
            /// Updates the employer's subscriber to the new employer
            /// </summary>
            /// <param name="subscriber">subscriber (patient object)</param>
            /// <param name="errorText">error text if database insert error</param>
            /// <returns>boolean</returns>
            public bool UpdateSubscriberEmployer(ref Patient subscriber, out string errorText)
            {
                // The employer control saves or creates the employer first, creating a new one
                // when IsCreateNewEmployer returns true. Only on success is its Employer attached
                // to the subscriber and the subscriber written; a RecordDeleted result is accepted
                // the same as Success.
                Employer employer = new Employer();
                errorText = string.Empty;
                try
                {
                    // When the employer control fails, its errorText is passed back unchanged and
                    // the subscriber is not touched.
                    if (updatePatientInfoControlSearchEmployer.UpdateEmployer(updatePatientInfoControlSearchEmployer.IsCreateNewEmployer(), out errorText))
                    {
                        employer = updatePatientInfoControlSearchEmployer.Employer;
                        subscriber.PatientEmployer = employer;
                        DBOpResult result = subscriber.DbUpdate();
                        if (result.Result != EDBResult.Success && result.Result != EDBResult.RecordDeleted) //from Employer.DbInsert
                        {
                            errorText = "Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.";
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and returns false with errorText possibly empty, and
                    // UpdateInsuranceAll shows a message only when errorText is non-empty.
                    log.Error(ex.Message);
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Update Patient Info
            /// </summary>
            /// <param name="questionType">EQResponseType insType</param>
            /// <param name="subscriber">Patient subscriber</param>
            /// <param name="selectedPatient">Patient selectedPatient</param>
            /// <param name="errorText">string error text</param>
            /// <returns>boolean</returns>
            public bool UpdateSubscriberInfo(
                EQResponseType questionType,
                ref Patient subscriber,
                ref Patient selectedPatient,
                out string errorText)
            {
                // Validates every subscriber row, copies the relationship and id number into the
                // patient's slot for questionType, writes name and birth date to whichever record
                // is the subscriber, saves, and then applies any address change. An exception
                // anywhere returns false after logging, with earlier saves already done.
                errorText = string.Empty;
                try
                {
                    // Column 0 is unboxed as a short field id for validation, so any other type or
                    // a null throws into the catch. The first invalid row gets focus with editing
                    // started, and false is returned with the validator's message.
                    foreach (DataGridViewRow row in updatePatientInfoControl1.DataGridViewFamFile.Rows)
                    {
                        string ValidatedString;
                        if (!UpdatePatientInfoControl.ValidateField((short)row.Cells[0].Value, row.Cells[3].Value.ToString(), out ValidatedString, out errorText))
                        {
                            updatePatientInfoControl1.DataGridViewFamFile.CurrentCell = row.Cells[3];
                            updatePatientInfoControl1.DataGridViewFamFile.BeginEdit(true);
                            return false;
                        }
                    }

                    // If type is primary dental
                    if (questionType == EQResponseType.PriDentInsAll)
                    {
                        // Row 0 holds the relationship text and row 4 the insurance id number;
                        // question types other than the four handled here set neither field.
                        selectedPatient.PriInsRelationship = QuestionInsurance.Insured_RelationshipEnum(updatePatientInfoControl1.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString());
                        selectedPatient.PrimaryDentalInsuranceIDNum = (updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                    }
                    else if (questionType == EQResponseType.SecDentInsAll)
                    {
                        selectedPatient.SecInsRelationship = QuestionInsurance.Insured_RelationshipEnum(updatePatientInfoControl1.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString());
                        selectedPatient.SecondaryDentalInsuranceIDNum = (updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                    }
                    else if (questionType == EQResponseType.PriMedInsAll)
                    {
                        selectedPatient.PriMedInsRelationship = QuestionInsurance.Insured_RelationshipEnum(updatePatientInfoControl1.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString());
                        selectedPatient.PrimaryMedicalInsuranceIDNum = (updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                    }
                    else if (questionType == EQResponseType.SecMedInsAll)
                    {
                        selectedPatient.SecMedInsRelationship = QuestionInsurance.Insured_RelationshipEnum(updatePatientInfoControl1.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString());
                        selectedPatient.SecondaryMedicalInsuranceIDNum = (updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;
                    }

                    // When the patient is their own subscriber, name and birth date go onto
                    // selectedPatient, and otherwise onto the subscriber. Rows 1, 2 and 3 hold
                    // last, first and middle name.
                    if (subscriber.PatientId == selectedPatient.PatientId)
                    {
                        selectedPatient.LastName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[1].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString() : string.Empty;
                        selectedPatient.FirstName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[2].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString() : string.Empty;
                        selectedPatient.MiddleName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[3].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString() : string.Empty;
                    }
                    else
                    {
                        subscriber.LastName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[1].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString() : string.Empty;
                        subscriber.FirstName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[2].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString() : string.Empty;
                        subscriber.MiddleName = (updatePatientInfoControl1.DataGridViewFamFile.Rows[3].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString() : string.Empty;
                    }

                    // An empty birth-date cell stores DateTime.MinValue. Otherwise DateTime.Parse
                    // uses the current culture, and text it cannot parse throws into the catch, so
                    // the method returns false.
                    if (updatePatientInfoControl1.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString().Length == 0)
                    {
                        if (subscriber.PatientId == selectedPatient.PatientId)
                        {
                            selectedPatient.BirthDate = System.DateTime.MinValue;
                        }
                        else
                        {
                            subscriber.BirthDate = System.DateTime.MinValue;
                        }
                    }
                    else
                    {
                        if (subscriber.PatientId == selectedPatient.PatientId)
                        {
                            selectedPatient.BirthDate = (updatePatientInfoControl1.DataGridViewFamFile.Rows[5].Cells[3].Value != null) ? DateTime.Parse(updatePatientInfoControl1.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString()) : System.DateTime.MinValue;
                        }
                        else
                        {
                            subscriber.BirthDate = (updatePatientInfoControl1.DataGridViewFamFile.Rows[5].Cells[3].Value != null) ? DateTime.Parse(updatePatientInfoControl1.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString()) : System.DateTime.MinValue;
                        }
                    }

                    // A separate subscriber is saved first, and the selected patient is saved in
                    // every case, so a failure on the subscriber stops before the patient is
                    // written.
                    if (subscriber.PatientId != selectedPatient.PatientId)
                    {
                        if (!UpdatePatientObject(subscriber, out errorText))
                        {
                            log.Warn(errorText);
                            return false;
                        }
                    }

                    //Always call the selected patient update
                    if (!UpdatePatientObject(selectedPatient, out errorText))
                    {
                        log.Warn(errorText);
                        return false;
                    }

                    // Address rows are copied only when a questionnaire address row is flagged.
                    // When another family member shares the patient's address, the dialog is
                    // shown, and Cancel returns false after both records have already been saved
                    // above.
                    if (DidPatientAddressChange())
                    {
                        bool bfam = UpdatePatInfoHelper.FamilyMemberWithSameAddress(selectedPatient);
                        // The dialog object is created even when it is not shown, so
                        // AddAsNewAddress below then reads the value it has without ever having
                        // been displayed.
                        AddressChanged addressChanged = new AddressChanged();
                        if (bfam)
                        {
                            if (addressChanged.ShowDialog() == DialogResult.Cancel)
                            {
                                return false;
                            }

                        }

                        // Rows 6 to 10 hold street, street 2, city, state and zip. Zip is emptied
                        // first and set only when FormatZip returns a non-empty string, so a zip
                        // that formats to nothing is stored as empty.
                        if (subscriber.PatientId == selectedPatient.PatientId)
                        {
                            selectedPatient.Address.Street = (updatePatientInfoControl1.DataGridViewFamFile.Rows[6].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[6].Cells[3].Value.ToString() : string.Empty;
                            selectedPatient.Address.Street2 = (updatePatientInfoControl1.DataGridViewFamFile.Rows[7].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[7].Cells[3].Value.ToString() : string.Empty;
                            selectedPatient.Address.City = (updatePatientInfoControl1.DataGridViewFamFile.Rows[8].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[8].Cells[3].Value.ToString() : string.Empty;
                            selectedPatient.Address.State = (updatePatientInfoControl1.DataGridViewFamFile.Rows[9].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[9].Cells[3].Value.ToString() : string.Empty;
                            selectedPatient.Address.Zip = string.Empty;
                            if (updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value != null && updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value.ToString().Length > 0)
                            {
                                string valZipString = updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value.ToString().FormatZip();
                                if (valZipString.Length > 0)
                                {
                                    //Set Address zip
                                    selectedPatient.Address.Zip = valZipString;
                                }
                            }

                            // Runs after the address fields are set and before the record is saved
                            // again.
                            if (addressChanged.AddAsNewAddress)
                            {
                                UpdatePatInfoHelper.AddAsNewAddressToPatient(selectedPatient);
                            }

                            // A second save of a record already saved above, so a conflict here
                            // still leaves the first save in place.
                            if (!UpdatePatientObject(selectedPatient, out errorText))
                            {
                                log.Warn(errorText);
                                return false;
                            }
                        }
                        else
                        {
                            subscriber.Address.Street = (updatePatientInfoControl1.DataGridViewFamFile.Rows[6].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[6].Cells[3].Value.ToString() : string.Empty;
                            subscriber.Address.Street2 = (updatePatientInfoControl1.DataGridViewFamFile.Rows[7].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[7].Cells[3].Value.ToString() : string.Empty;
                            subscriber.Address.City = (updatePatientInfoControl1.DataGridViewFamFile.Rows[8].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[8].Cells[3].Value.ToString() : string.Empty;
                            subscriber.Address.State = (updatePatientInfoControl1.DataGridViewFamFile.Rows[9].Cells[3].Value != null) ? updatePatientInfoControl1.DataGridViewFamFile.Rows[9].Cells[3].Value.ToString() : string.Empty;
                            subscriber.Address.Zip = string.Empty;
                            if (updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value != null && updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value.ToString().Length > 0)
                            {
                                string valZipString = updatePatientInfoControl1.DataGridViewFamFile.Rows[10].Cells[3].Value.ToString().FormatZip();
                                if (valZipString.Length > 0)
                                {
                                    //Set Address zip
                                    subscriber.Address.Zip = valZipString;
                                }
                            }

                            if (addressChanged.AddAsNewAddress)
                            {
                                UpdatePatInfoHelper.AddAsNewAddressToPatient(subscriber);
                            }

                            if (!UpdatePatientObject(subscriber, out errorText))
                            {
                                log.Warn(errorText);
                                return false;
                            }
                        }
                    }
                }
                catch (Exception connectError)
                {
                    log.Error("Error encountered updating subscriber.", connectError);
                    return false;
                }
                return true;
            }
            /// <summary>
            /// Updates the Patient Object
            /// </summary>
            /// <param name="PatientToUpdate">patient object</param>
            /// <param name="errorText">string error text</param>
            /// <returns>boolean</returns>
            public bool UpdatePatientObject(Patient PatientToUpdate, out string errorText)
            {
                // Success and RecordDeleted both count as success; any other result sets the fixed
                // concurrency message and returns false. Exceptions from DbUpdate are not caught
                // here, so they reach the caller's try block.
                errorText = string.Empty;
                DBOpResult result = PatientToUpdate.DbUpdate();
                if (result.Result != EDBResult.Success && result.Result != EDBResult.RecordDeleted)
                {
                    errorText = "Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.";
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Checks to see if the patient's address changed in the inputed data from the guestimate
            /// </summary>
            /// <returns>boolean</returns>
            public bool DidPatientAddressChange()
            {
                // Checks only family-file rows whose field id in column 0 lies between 64 and 68
                // inclusive, and returns true at the first one whose column 1 is true. For
                // example, rows with ids 63 and 65 where only 65 is set give true. A null in
                // either cell throws.
                foreach (DataGridViewRow row in updatePatientInfoControl1.DataGridViewFamFile.Rows)
                {
                    if ((short)row.Cells[0].Value >= 64 &&
                        (short)row.Cells[0].Value <= 68)
                    {
                        if ((bool)row.Cells[1].Value)
                        {
                            return true;  //Address changed in questionnaire
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Updates a given subscriber's insurance information.
            /// </summary>
            /// <param name="subscriber">patient object insurance.subscriber</param>
            /// <param name="insCarrier">insurance carrier settings</param>
            /// <param name="errorText">string error text</param>
            /// <returns>boolean</returns>
            public bool UpdateSubscriberInsurance(EQResponseType questionType,
                Patient insSubscriber,
                ref InsuranceCarrier insCarrier,
                out string errorText)
            {
                // Validates the insurance grid the same way as the subscriber grid, then copies
                // rows 0 to 5 back onto the carrier in the order the search handler wrote them,
                // and finally saves the carrier.
                errorText = string.Empty;
                try
                {
                    DBOpResult result;

                    foreach (DataGridViewRow row in updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows)
                    {
                        string ValidatedString;
                        if (!UpdatePatientInfoControl.ValidateField((short)row.Cells[0].Value, row.Cells[3].Value.ToString(), out ValidatedString, out errorText))
                        {
                            updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.CurrentCell = row.Cells[3];
                            updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.BeginEdit(true);
                            return false;
                        }
                    }


                    insCarrier.GroupNum = (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value != null) ? updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString() : string.Empty;
                    insCarrier.CompanyStreet = (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value != null) ? updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[1].Cells[3].Value.ToString() : string.Empty;
                    insCarrier.CompanyStreet2 = (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value != null) ? updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[2].Cells[3].Value.ToString() : string.Empty;
                    insCarrier.CompanyCity = (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value != null) ? updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[3].Cells[3].Value.ToString() : string.Empty;
                    insCarrier.CompanyState = (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value != null) ? updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[4].Cells[3].Value.ToString() : string.Empty;

                    // Zip is emptied first and set only when FormatZip returns a non-empty string,
                    // as with the patient addresses.
                    insCarrier.CompanyZip = string.Empty;
                    if (updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value != null && updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString().Length > 0)
                    {
                        string valZipString = updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows[5].Cells[3].Value.ToString().FormatZip();
                        if (valZipString.Length > 0)
                        {
                            insCarrier.CompanyZip = valZipString;
                        }
                    }

                    // On a failed save the fixed message is logged and shown in a box right here,
                    // and not passed back through errorText.
                    result = insCarrier.DbUpdate();
                    if (result.Result != EDBResult.Success && result.Result != EDBResult.RecordDeleted) //from Employer.DbInsert
                    {
                        log.Warn(
                            "Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.");
                        MessageBox.Show("Cannot update the patient's Family File information.  This is probably because the patient's information is being updated at another workstation.  Check this workstation and the other workstations and then try again.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions go to the console rather than the log and reach the caller only
                    // as false.
                    Console.WriteLine(ex.Message);
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Determines if the relationship of patient ot subscriber has changed
            /// </summary>
            /// <param name="gridView"></param>
            /// <returns></returns>
            private bool DidRelationshipToSubscriberChange(DataGridView gridView)
            {
                // Only an 11-row grid qualifies, which matches the subscriber layout whose row 0
                // is the relationship; it returns true when that cell's background is light green.
                if (gridView.Rows.Count == 11 && gridView.Rows[0].Cells[3].Style.BackColor == updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTGREEN)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Determines if the insurance grid information has changed
            /// </summary>
            /// <param name="gridView"></param>
            /// <returns></returns>
            private bool DidGridInfoChange(DataGridView gridView)
            {
                // Change detection is by colour: any column-3 cell painted light green counts. For
                // an 11-row grid, row 0 is skipped because DidRelationshipToSubscriberChange
                // reports it on its own; for example, a six-row insurance grid checks rows 0 to 5
                // and an 11-row subscriber grid checks rows 1 to 10.
                int nStart = 0;
                if (gridView.Rows.Count == 11)
                {
                    nStart = 1;
                }

                for (int i = nStart; i < gridView.Rows.Count; i++)
                {
                    if (gridView.Rows[i].Cells[3].Style.BackColor == updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTGREEN)
                    {
                        return true;
                    }
                }

                return false;
            }

            public void ClearFamFileDataGrids()
            {
                // The DataSource is detached before Rows.Clear, because the rows of a data-bound
                // DataGridView cannot be cleared directly. Only the employer and insurance
                // sections are cleared; the subscriber grid keeps its rows.
                UpdatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.DataSource = null;
                UpdatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Clear();
                UpdatePatientInfoControlSearchInsurance.RightTextboxText = "";
                UpdatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.DataGridViewFamFile.DataSource = null;
                UpdatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.DataGridViewFamFile.Rows.Clear();
                UpdatePatientInfoControlSearchEmployer.RightTextboxText = "";
            }

            /// <summary>
            /// Determines if a different insurance subscriber was selected
            /// </summary>
            public bool DifferentInsuranceSubscriberSelected(
                EQResponseType insType,
                Patient selectedPatient)
            {
                // Reads the insured id for the matching slot from a fresh PatientRecord and
                // compares it with the combobox choice. For example, a stored PrimInsuredId of 7
                // and an entry with InsuredID 7 give false, while 9 gives true. A null choice
                // counts as different, and an unhandled insType compares against 0.
                int insuredId = 0;

                SubscriberInfo dropdownSubscriberInfo = this.UpdatePatientInfoControlSubscriber.GetSelectedPatientFromCombobox();
                PatientRecord pr = new PatientRecord(selectedPatient.PatientId);

                if (insType == EQResponseType.PriDentInsAll)
                {
                    insuredId = pr.PrimInsuredId;
                }
                else if (insType == EQResponseType.SecDentInsAll)
                {
                    insuredId = pr.SecInsuredId;
                }
                else if (insType == EQResponseType.PriMedInsAll)
                {
                    insuredId = pr.PrimMedInsuredId;
                }
                else if (insType == EQResponseType.SecMedInsAll)
                {
                    insuredId = pr.SecMedInsuredId;
                }

                if (dropdownSubscriberInfo == null)
                {
                    return true;
                }
                else if (dropdownSubscriberInfo.InsuredID != insuredId)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Determines if the create new plan was selected for the old insurance policy.
            /// </summary>
            public bool CreateNewPlanSelected()
            {
                // A null combobox selection is read as the create-new-plan choice.
                // DifferentInsuranceSubscriberSelected returns true on the same null, so in
                // UpdateInsuranceAll the new-plan branch is reached only through that path.
                if (this.UpdatePatientInfoControlSubscriber.GetSelectedPatientFromCombobox() == null)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Runs in this order: birth-month warning, change detection, confirmation text, then
            /// on Yes a relationship check, subscriber save, optional employer save, optional
            /// carrier save, carrier link and PF_ProcessDental. Only a successful PF_ProcessDental
            /// returns true; a No answer or any failing step returns false.
            /// </summary>
            public bool UpdateInsuranceAll(
                EQResponseType insType,
                ref Patient insSubscriber,
                ref InsuranceCarrier insCarrier,
                Patient selectedPatientFromCombo,
                ref Patient selectedPatient,
                int insuredId,
                bool bCreateNewSubscriber = false)
            {
                string msgString = string.Empty;

                // This is only a warning: answering Yes continues even when the primary
                // subscriber's birth month is later than the secondary's.
                if (!IsSubscriberBirthMonthRuleObeyed(selectedPatient))
                {
                    if (MessageBox.Show("The Primary Subscriber's birth month is not" + "\n" +
                                        "earlier than the Secondary Subscriber's" + "\n" +
                                        "birth month.  Do you want to continue?", "Questionnaires", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return false;
                }

                // All change flags are captured before anything is saved, and the same values
                // decide both the lines in the confirmation text and which saves run.
                bool bSubscriberInfoChanged = DidGridInfoChange(updatePatientInfoControl1.DataGridViewFamFile); //ALL
                bool bRelationShipToSubscriberChanged = DidRelationshipToSubscriberChange(updatePatientInfoControl1.DataGridViewFamFile);
                bool bnewEmployerCreated = updatePatientInfoControlSearchEmployer.IsCreateNewEmployer();
                bool bdifferentEmployerSelected = updatePatientInfoControlSearchEmployer.DifferentEmployerSelected;
                bool bEmployerInfoChanged = DidGridInfoChange(updatePatientInfoControlSearchEmployer.UpdatePatientInfoControl.DataGridViewFamFile);
                bool bInsPlanInfoChanged = DidGridInfoChange(updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.DataGridViewFamFile);

                //Catch all to detect changes
                if (bDifferentInsPlanSelected == false && this.updatePatientInfoControlSearchInsurance.RightTextbox.BackColor == updatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTGREEN)
                    bDifferentInsPlanSelected = true;

                // If the subscriber on file is still selected, the message lists updates for that
                // subscriber. Otherwise the new-plan branch names the current patient as
                // subscriber and the other branch names insSubscriber, and either one adds the
                // change list only when a change flag other than the relationship flag is set.
                if (!DifferentInsuranceSubscriberSelected(insType, selectedPatient))
                {
                    msgString = "Based on what has been changed, the following will be updated for the insurance subscriber, " + insSubscriber.Name_FML.ToUpper() + ":\n\n";
                    // MessageLogic extends msgString through its ref parameter; the string it
                    // returns is not used here.
                    MessageLogic(ref msgString, bSubscriberInfoChanged, bnewEmployerCreated, bdifferentEmployerSelected, bEmployerInfoChanged, bInsPlanInfoChanged, bRelationShipToSubscriberChanged, bCreateNewSubscriber);
                }
                else
                {
                    // If a new subscriber or plan was selected from the combobox. So no subscribers will be changed.
                    if (CreateNewPlanSelected())
                    {
                        if (!bSubscriberInfoChanged && !bnewEmployerCreated && !bdifferentEmployerSelected && !bEmployerInfoChanged && !bInsPlanInfoChanged)
                        {
                            msgString = "The current patient, " + selectedPatient.Name_FML.ToUpper() + ", will be assigned as the subscriber to the plan: " + insCarrier.CompanyName + "\n";
                        }
                        else
                        {
                            msgString = "The current patient, " + selectedPatient.Name_FML.ToUpper() + ", will be assigned as the subscriber to the plan: " + insCarrier.CompanyName + ". The following information has also changed and will be updated for the patient, " + selectedPatient.Name_FML.ToUpper() + ":\n\n";
                            MessageLogic(ref msgString, bSubscriberInfoChanged, bnewEmployerCreated, bdifferentEmployerSelected, bEmployerInfoChanged, bInsPlanInfoChanged, bRelationShipToSubscriberChanged, bCreateNewSubscriber);
                        }
                    }
                    else
                    {
                        if (!bSubscriberInfoChanged && !bnewEmployerCreated && !bdifferentEmployerSelected && !bEmployerInfoChanged && !bInsPlanInfoChanged)
                        {
                            msgString = "The insurance subscriber will be changed to " + insSubscriber.Name_FML.ToUpper() + " with " + insCarrier.CompanyName + "\n";
                        }
                        else
                        {
                            msgString = "The insurance subscriber will be changed to " + insSubscriber.Name_FML.ToUpper() + " with " + insCarrier.CompanyName + ". The following information has also changed and will be updated for the insurance subscriber, " + insSubscriber.Name_FML.ToUpper() + ":\n\n";
                            MessageLogic(ref msgString, bSubscriberInfoChanged, bnewEmployerCreated, bdifferentEmployerSelected, bEmployerInfoChanged, bInsPlanInfoChanged, bRelationShipToSubscriberChanged, bCreateNewSubscriber);
                        }
                    }
                }

                // Every message variant ends with this question, and only a Yes answer leads to
                // the saves.
                msgString += "\nContinue?";

                if (MessageBox.Show(msgString, "Questionnaires", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // If relationship to the subscriber has changed to self
                    if (QuestionInsurance.Insured_RelationshipEnum(updatePatientInfoControl1.DataGridViewFamFile.Rows[0].Cells[3].Value.ToString()) == Rallato.Common.Patient.ERelationToPatient.Self &&
                        insSubscriber.PatientId != selectedPatientFromCombo.PatientId)
                    {
                        // Setting the relationship to Self is refused when insSubscriber and the
                        // combobox patient differ; the check runs after confirmation but before
                        // anything is saved.
                        log.Warn("\"Patient's Relationship to Subscriber\" on the Family File side cannot be set to \"Self\", because the current patient and the insurance subscriber are different.");
                        MessageBox.Show("\"Patient's Relationship to Subscriber\" on the Family File side cannot be set to \"Self\", because the current patient and the insurance subscriber are different.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    string errorText;
                    // The subscriber and patient are written here, so if a later employer or
                    // carrier step fails, false is returned after these writes have already been
                    // made.
                    if (!UpdateSubscriberInfo(insType, ref insSubscriber, ref selectedPatient, out errorText))
                    {
                        if (errorText.Length > 0)
                        {
                            log.Warn(errorText);
                            MessageBox.Show(errorText, "Questionnaire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        return false;
                    }

                    // Any employer change, whether edited fields, a different pick or a new
                    // employer, leads to the employer save, after insSubscriber is refreshed.
                    if (bEmployerInfoChanged || bdifferentEmployerSelected || bnewEmployerCreated)
                    {
                        insSubscriber.Refresh();
                        if (!UpdateSubscriberEmployer(ref insSubscriber, out errorText))
                        {
                            if (errorText.Length > 0)
                            {
                                log.Warn(errorText);
                                MessageBox.Show(errorText, "Questionnaire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return false;
                        }
                        // Once the employer is saved, its right box goes back to the normal
                        // colour.
                        updatePatientInfoControlSearchEmployer.SetRightTextBoxBackColorNormal();
                    }

                    // The shared carrier record is saved only when the insurance grid has a light
                    // green cell.
                    if (bInsPlanInfoChanged)
                    {
                        if (!UpdateSubscriberInsurance(insType, selectedPatientFromCombo, ref insCarrier, out errorText))
                        {
                            if (errorText.Length > 0)
                            {
                                log.Warn(errorText);
                                MessageBox.Show(errorText, "Questionnaire", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            return false;
                        }
                    }

                    // A different carrier picked through the search becomes the plan of the
                    // subscriber's insured (a new subscriber's insured is attached with it already).
                    if (bDifferentInsPlanSelected && !bCreateNewSubscriber)
                        UpdatePatInfoHelper.SetCarrier(insuredId, insCarrier.CarrierId);

                    // Both selection flags are reset after the saves and before PF_ProcessDental,
                    // so they stay cleared even if that step returns false.
                    this.UpdatePatientInfoControlSearchEmployer.DifferentEmployerSelected = false;
                    this.bDifferentInsPlanSelected = false;

                    //Process Dental answers
                    if (PF_ProcessDental(selectedPatient, insType, selectedPatientFromCombo, insuredId))
                    {
                        // When PF_ProcessDental fails, the saves above remain in place and the
                        // method falls through to return false.
                        return true;
                    }
                }
                else
                {
                    // If a new subscriber was just created through common fields, then delete the new insured that was created.
                    if (bCreateNewSubscriber)
                    {
                        // On a No answer, an insured record created for a new subscriber before
                        // this call is deleted by insuredId, passing a null connection.
                        InsuredRecord insRecord = new InsuredRecord(insuredId);
                        insRecord.Delete((IConnection)null);
                    }
                }

                return false;
            }

            /// <summary>
            /// Appends the list of changes to the message.
            /// </summary>
            private string MessageLogic(ref string msgString,
                bool bSubscriberInfoChanged,
                bool bnewEmployerCreated,
                bool bdifferentEmployerSelected,
                bool bEmployerInfoChanged,
                bool bInsPlanInfoChanged,
                bool bRelationshipToSubscriberChanged,
                bool bCreateNewSubscriber)
            {
                // Each true flag appends one tab-indented line; employer-information edits are
                // listed only when no new employer is being created. The plan line reads the field
                // bDifferentInsPlanSelected rather than a parameter. For example, with only
                // bInsPlanInfoChanged true, just the two-part plan-information line is added.
                if (bRelationshipToSubscriberChanged)
                    msgString = msgString + "\t- The patient’s relationship to the subscriber" + "\n";


                if (bSubscriberInfoChanged)
                    msgString = msgString + "\t- Patient Information" + "\n";

                if (bdifferentEmployerSelected)
                    msgString = msgString + "\t- Employer" + "\n";

                if (bnewEmployerCreated)
                    msgString = msgString + "\t- Create New Employer" + "\n";

                if (bEmployerInfoChanged && !bnewEmployerCreated)
                    msgString = msgString + "\t- Change employer information" + "\n" + "\t  (Will be updated for ALL PATIENTS to which the" + "\n" + "\t  employer is assigned)" + "\n";

                if (bDifferentInsPlanSelected && bCreateNewSubscriber == false)
                    msgString = msgString + "\t- Select a different insurance plan" + "\n";

                if (bInsPlanInfoChanged)
                    msgString = msgString + "\t- Change insurance plan information" + "\n" + "\t  (Will be updated for ALL PATIENTS to which the" + "\n" + "\t  insurance plan is assigned)" + "\n";

                return msgString;
            }

            /// <summary>
            /// Maps both the All and Brief variants of each slot to the patient's current carrier
            /// id and returns 0 for any other type. If that slot's object is null, the property
            /// access throws NullReferenceException.
            /// </summary>
            private int GetInsurancePlanId(EQResponseType questionType, Patient selectedPatient)
            {
                if (questionType == EQResponseType.PriDentInsAll ||
                    questionType == EQResponseType.PriDentInsBrief)
                {
                    return selectedPatient.PrimInsured.CarrierId;
                }
                else if (questionType == EQResponseType.SecDentInsAll ||
                    questionType == EQResponseType.SecDentInsBrief)
                {
                    return selectedPatient.SecondaryDentalInsurance.CarrierId;
                }
                else if (questionType == EQResponseType.PriMedInsAll ||
                    questionType == EQResponseType.PriMedInsBrief)
                {
                    return selectedPatient.PrimMedInsured.CarrierId;
                }
                else if (questionType == EQResponseType.SecMedInsAll ||
                    questionType == EQResponseType.SecMedInsBrief)
                {
                    return selectedPatient.SecMedInsured.CarrierId;
                }

                return 0;
            }

            /// <summary>
            /// Only the secondary dental types clear secondary amounts; every other type, medical
            /// ones included, is handled as primary. For example, PriMedInsAll leaves clearPrimary
            /// true, so primary estimates may move and eligibilities are cleared.
            /// </summary>
            private bool PF_ProcessDental(Patient selectedPatient, EQResponseType insType, Patient selectedPatientFromCombo, int insuredId)
            {
                bool clearPrimary = true;
                if (insType == EQResponseType.SecDentInsAll ||
                    insType == EQResponseType.SecDentInsBrief)
                {
                    clearPrimary = false;
                }

                int insPlanId = 0;

                // Fails, and UpdateInsuranceAll then returns false, when the insured's plan id
                // cannot be read or is not above 0.
                if (!PF_VerfInsd(insType, selectedPatientFromCombo, out insPlanId, insuredId))
                    return false;

                int carrierId = GetInsurancePlanId(insType, selectedPatient);

                // Estimates are moved only when the patient's stored carrier id differs from the
                // plan id read for the insured.
                if (carrierId != insPlanId)
                {
                    MoveEstFromClaimToProcForInsClearing(selectedPatient.PatientId, clearPrimary);
                }

                // Eligibilities are cleared through the native export whenever clearPrimary is
                // true, and its bool result is ignored.
                if (clearPrimary == true)
                {
                    //Ported logic from PQ5 to clear dental eligibilities
                    //Delete existing eligibility, if any
                    RALLATO_ClearEligibilities(selectedPatient.PatientId);

                }

                return true;
            }

            /// <summary>
            /// Passes when either insured id is 0 or when the patient is their own primary insured;
            /// otherwise only birth months are compared, not years or days. For example, a primary
            /// born in March and a secondary in July passes, while November against February fails.
            /// </summary>
            private bool IsSubscriberBirthMonthRuleObeyed(Patient selectedPatient)
            {
                //Check if secondary subscriber is older than primary subscriber
                PatientRecord pr = new PatientRecord(selectedPatient.PatientId);
                if (pr.PrimInsuredId == 0 || pr.SecInsuredId == 0)
                    return true;

                if (pr.PatientId == selectedPatient.PrimInsured.InsPartyId)
                    return true;

                PatientRecord priInsured = new PatientRecord(selectedPatient.PrimInsured.InsPartyId);
                PatientRecord secInsured = new PatientRecord(selectedPatient.SecInsured.InsPartyId);

                if (priInsured.BirthDate.Month <= secInsured.BirthDate.Month)
                    return true;

                return false;
            }

            /// <summary>
            /// The integer insuredId is appended to the query text. When several rows come back the
            /// last one wins, and no rows leave insPlanId at 0 so the method returns false;
            /// exceptions are logged and also return false.
            /// </summary>
            private bool PF_VerfInsd(EQResponseType questionType, Patient selectedPatientFromCombo, out int insPlanId, int insuredId)
            {
                insPlanId = 0;
                const string GETINSDSTR = @"SELECT insured.insPlanId FROM admin.insured WHERE insured.insuredid = ";

                // The using block disposes the connection on every path, including the early
                // return inside the try.
                using (Persist.Core.Connection connection = new Persist.Core.Manager().CreateConnection())
                {
                    try
                    {
                        foreach (var result in connection.ExecuteSQLQuerySelect(GETINSDSTR + insuredId))
                        {
                            insPlanId = Convert.ToInt32(result);
                        }

                        if (insPlanId <= 0)
                            return false;
                    }
                    catch (Exception ex)
                    {
                        log.Error("There was a problem executing the select command in UpdatePatientInfoInsuranceAll.PF_VerfInsd", ex);
                        return false;
                    }
                }

                return true;
            }

            /// <summary>
            /// For each procedure id returned for the patient's claims that match the fixed type,
            /// history and status filters, the estimator's current amount is stored as the orphan
            /// primary or secondary amount. Zero amounts leave the procedure untouched. An
            /// exception stops the loop, only logged, and procedures updated before it stay
            /// updated.
            /// </summary>
            private void MoveEstFromClaimToProcForInsClearing(int patientId, bool clearPrimary)
            {
                using (Persist.Core.Connection connection = new Persist.Core.Manager().CreateConnection())
                {
                    try
                    {
                        foreach (var result in connection.ExecuteSQLQuerySelect(
                            @"SELECT procid FROM admin.claim JOIN admin.fullproclog on claim.claimid=fullproclog.claimid WHERE claim.patid=" + patientId + " AND claim.claimtype=2 AND claim.history=0 AND claim.status != 2"))
                        {
                            // progressId holds the procid value returned by the query and is used
                            // as the procedure record id.
                            int progressId = Convert.ToInt32(result);

                            ProcedureRecord pr = new ProcedureRecord(progressId);

                            long insEst = GetInsEstForProc(patientId, progressId, clearPrimary);

                            if (insEst != 0)
                            {
                                if (clearPrimary == true)
                                    pr.OrphanPrimInsAmt = insEst;
                                else
                                    pr.OrphanSecInsAmt = insEst;

                                pr.Update();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("There was a problem executing the select command in UpdatePatientInfoInsuranceAll.MoveEstFromClaimToProcForInsClearing", ex);
                        return;
                    }
                }
            }

            /// <summary>
            /// Resets the estimator singleton for this patient on every call, then asks for one
            /// data item of the procedure, chosen by flag 5 when primaryInsFlag is true and 6
            /// otherwise.
            /// </summary>
            private long GetInsEstForProc(int PatientId, int ProcedureId, bool primaryInsFlag)
            {
                int insFlag;
                if (primaryInsFlag == true)
                {
                    insFlag = 5;
                }
                else
                {
                    insFlag = 6;
                }

                InsEstimator.EstimatorSingleton.SetInsEstimator(
                    PatientId, 0, 0, false);

                long newInsEst =
                    InsEstimator.EstimatorSingleton.GetProcedureDataItem(
                        ProcedureId, insFlag);

                return newInsEst;
            }

            #region Dispose

            /// <summary>
            /// Standard designer dispose: the components container is disposed only on an explicit
            /// dispose, before the base class releases its own resources.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            #endregion

            #region Component Designer generated code

            private IContainer components = null;
            private Panel panel1;
            /// <summary>
            /// The subscriber section's grid control; its "unsavedChangesSubscriber" tag comes only
            /// from InitializeComponent.
            /// </summary>
            private UpdatePatientInfoControl updatePatientInfoControl1;
            private UpdatePatientInfoControlEmployer updatePatientInfoControlSearchEmployer;
            private UpdatePatientInfoControlSearch updatePatientInfoControlSearchInsurance;
            private UpdatePatientInfoControlSubscriber updatePatientInfoControlSubscriber1;

            /// <summary>
            /// Clears the dental eligibilities of the given patient.
            /// </summary>
            [DllImportAttribute("Rallato32.DLL", EntryPoint = "RALLATO_ClearEligibilities", CharSet = CharSet.Ansi,
                CallingConvention = CallingConvention.StdCall), ]
            public static extern bool RALLATO_ClearEligibilities(int lPatId);
            private TableLayoutPanelNoAutoScroll tableLayoutPanel1;

            /// <summary>
            /// Required method for Designer support - do not modify
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.panel1 = new System.Windows.Forms.Panel();
                this.tableLayoutPanel1 = new Rallato.Questionnaire.QForms.TabControls.TableLayoutPanelNoAutoScroll();
                this.updatePatientInfoControlSubscriber1 = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoControlSubscriber();
                this.updatePatientInfoControl1 = new Rallato.Questionnaire.QForms.UpdatePatientInfoControl();
                this.updatePatientInfoControlSearchEmployer = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoControlEmployer();
                this.updatePatientInfoControlSearchInsurance = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoControlSearch();
                this.HeaderPanel.SuspendLayout();
                this.panel1.SuspendLayout();
                this.tableLayoutPanel1.SuspendLayout();
                this.SuspendLayout();
                // 
                // label4
                // 
                this.label4.Size = new System.Drawing.Size(220, 74);
                // 
                // panel1
                // 
                this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.panel1.Controls.Add(this.tableLayoutPanel1);
                this.panel1.Location = new System.Drawing.Point(5, 49);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(743, 547);
                this.panel1.TabIndex = 19;
                // 
                // tableLayoutPanel1
                // 
                this.tableLayoutPanel1.AutoScroll = true;
                this.tableLayoutPanel1.AutoSize = true;
                this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
                this.tableLayoutPanel1.ColumnCount = 1;
                this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.tableLayoutPanel1.Controls.Add(this.updatePatientInfoControlSubscriber1, 0, 0);
                this.tableLayoutPanel1.Controls.Add(this.updatePatientInfoControl1, 0, 1);
                this.tableLayoutPanel1.Controls.Add(this.updatePatientInfoControlSearchEmployer, 0, 2);
                this.tableLayoutPanel1.Controls.Add(this.updatePatientInfoControlSearchInsurance, 0, 3);
                this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
                this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
                this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
                this.tableLayoutPanel1.Name = "tableLayoutPanel1";
                this.tableLayoutPanel1.RowCount = 4;
                this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
                this.tableLayoutPanel1.Size = new System.Drawing.Size(743, 547);
                this.tableLayoutPanel1.TabIndex = 0;
                // 
                // updatePatientInfoControlSubscriber1
                // 
                this.updatePatientInfoControlSubscriber1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
                this.updatePatientInfoControlSubscriber1.Location = new System.Drawing.Point(4, 4);
                this.updatePatientInfoControlSubscriber1.Margin = new System.Windows.Forms.Padding(4);
                this.updatePatientInfoControlSubscriber1.Name = "updatePatientInfoControlSubscriber1";
                this.updatePatientInfoControlSubscriber1.Size = new System.Drawing.Size(708, 50);
                this.updatePatientInfoControlSubscriber1.TabIndex = 3;
                // 
                // updatePatientInfoControl1
                // 
                this.updatePatientInfoControl1.BackColor = System.Drawing.SystemColors.Control;
                this.updatePatientInfoControl1.Location = new System.Drawing.Point(3, 61);
                this.updatePatientInfoControl1.Name = "updatePatientInfoControl1";
                this.updatePatientInfoControl1.SectionTitle = "Subscriber Information";
                this.updatePatientInfoControl1.Size = new System.Drawing.Size(708, 116);
                this.updatePatientInfoControl1.TabIndex = 0;
                this.updatePatientInfoControl1.Tag = "unsavedChangesSubscriber";
                this.updatePatientInfoControl1.UnsavedChanges = false;
                // 
                // updatePatientInfoControlSearchEmployer
                // 
                this.updatePatientInfoControlSearchEmployer.AutoSize = true;
                this.updatePatientInfoControlSearchEmployer.BackColor = System.Drawing.SystemColors.Control;
                this.updatePatientInfoControlSearchEmployer.DifferentEmployerSelected = false;
                this.updatePatientInfoControlSearchEmployer.Employer = null;
                this.updatePatientInfoControlSearchEmployer.LeftLabel = "Subscriber\'s Employer:";
                this.updatePatientInfoControlSearchEmployer.LeftTextboxText = "";
                this.updatePatientInfoControlSearchEmployer.Location = new System.Drawing.Point(3, 183);
                this.updatePatientInfoControlSearchEmployer.Name = "updatePatientInfoControlSearchEmployer";
                this.updatePatientInfoControlSearchEmployer.RightLabel = "Select Subscriber\'s Employer:";
                this.updatePatientInfoControlSearchEmployer.RightTextboxText = "";
                this.updatePatientInfoControlSearchEmployer.SearchEmployer = null;
                this.updatePatientInfoControlSearchEmployer.Size = new System.Drawing.Size(711, 225);
                this.updatePatientInfoControlSearchEmployer.TabIndex = 1;
                this.updatePatientInfoControlSearchEmployer.Tag = "unsavedChangesEmployer";
                this.updatePatientInfoControlSearchEmployer.UnsavedChanges = false;
                // 
                // updatePatientInfoControlSearchInsurance
                // 
                this.updatePatientInfoControlSearchInsurance.AutoSize = true;
                this.updatePatientInfoControlSearchInsurance.BackColor = System.Drawing.SystemColors.Control;
                this.updatePatientInfoControlSearchInsurance.LeftLabel = "Insurance Plan:";
                this.updatePatientInfoControlSearchInsurance.LeftTextboxText = "";
                this.updatePatientInfoControlSearchInsurance.Location = new System.Drawing.Point(3, 414);
                this.updatePatientInfoControlSearchInsurance.Name = "updatePatientInfoControlSearchInsurance";
                this.updatePatientInfoControlSearchInsurance.RightLabel = "Select Insurance Carrier:";
                this.updatePatientInfoControlSearchInsurance.RightTextboxText = "";
                this.updatePatientInfoControlSearchInsurance.Size = new System.Drawing.Size(711, 191);
                this.updatePatientInfoControlSearchInsurance.TabIndex = 2;
                this.updatePatientInfoControlSearchInsurance.Tag = "unsavedChangesInsurance";
                // 
                // UpdatePatientInfoInsuranceAll
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.panel1);
                this.Name = "UpdatePatientInfoInsuranceAll";
                this.UndoButtonEnabled = false;
                this.UpdateButtonEnabled = false;
                this.Controls.SetChildIndex(this.panel1, 0);
                this.Controls.SetChildIndex(this.HeaderPanel, 0);
                this.Controls.SetChildIndex(this.undoButton, 0);
                this.Controls.SetChildIndex(this.skipButton, 0);
                this.Controls.SetChildIndex(this.updateButton, 0);
                this.HeaderPanel.ResumeLayout(false);
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                this.tableLayoutPanel1.ResumeLayout(false);
                this.tableLayoutPanel1.PerformLayout();
                this.ResumeLayout(false);

            }

            #endregion
        }
    }
