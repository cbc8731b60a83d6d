/*
 * Hosts the medication list tab of the patient-info update screen and keeps its Undo, Update and
 * Skip buttons in step with the embedded medications control. The constructor wires the control's
 * change and edit events to this tab. Whenever the control's UnsavedChanges flag changes, the
 * buttons and the tab's own flag follow it. Loading builds a fresh BindingSource of the patient's
 * active medication records and hands it to the control's grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.Questionnaire.Questions;
using Infragistics.Win.UltraWinGrid;
using Rallato.PORep.HealthHistory;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Questionnaire.QForms.TabControls
{
    public partial class UpdatePatientInfoMedications : UpdatePatientInfoTabBase
    {
        #region Properties

        public UpdatePatientInfoMedicationsControl UpdatePatientInfoMedicationsControl
        {
            get { return updatePatientInfoMedicationsControl; }
            set { updatePatientInfoMedicationsControl = value; }
        }

        #endregion

        #region Constructor

        public UpdatePatientInfoMedications()
        {
            InitializeComponent();

            // Both buttons stay off until the control first reports unsaved changes.
            undoButton.Enabled = false;
            updateButton.Enabled = false;
            updatePatientInfoMedicationsControl.PropertyChanged += new PropertyChangedEventHandler(MedicationUnsavedChanges_PropertyChanged);
            UndoButtonEvent += new EventHandler(UpdatePatientInfoMedications_UndoButtonEvent);

            updatePatientInfoMedicationsControl.EditButtonEvent += new EventHandler(updatePatientInfoMedicationControl_EditButtonEvent);
        }

        #endregion

        private void updatePatientInfoMedicationControl_EditButtonEvent(object sender, EventArgs e)
        {
            // After an edit, the grids are rebuilt from the stored records and the unsaved flag is
            // cleared.
            ReloadDataGridView();
        }

        private void UpdatePatientInfoMedications_UndoButtonEvent(object sender, EventArgs e)
        {
            // Only Update is turned off here; Undo and Skip keep whatever state the last change
            // event gave them.
            updateButton.Enabled = false;
        }

        private void MedicationUnsavedChanges_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // One flag drives Skip, Undo and Update together. For example, true enables all three
            // and false disables them.
            bool status = ((UpdatePatientInfoMedicationsControl)sender).UnsavedChanges;
            skipButtonEnabledToggle(status);
            System.Console.WriteLine("PropertyChanged:" + e.PropertyName);
            undoButton.Enabled = status;
            updateButton.Enabled = status;

            this.UnsavedChanges = ((UpdatePatientInfoMedicationsControl)sender).UnsavedChanges;
        }

        private void LoadPatientMedicationBindingSource(BindingSource patientMedicationBindingSource)
        {
            Patient patient = updatePatientInfoMedicationsControl.patient;

            // Clearing first stops repeated loads from duplicating rows. With no patient, the
            // source stays empty.
            patientMedicationBindingSource.Clear();

            if(patient != null)
            {
                List<HealthHistLinkRecord> listHealthHistUnfiltered = HealthHistLinkRecord.LoadByPat(patient.PatientId);

                // Only active medication records are kept. For example, an active medication, an
                // inactive medication and an active record of another type yield one row.
                foreach(HealthHistLinkRecord record in listHealthHistUnfiltered)
                    if(record.Status == true && record.Type == Rallato.PORep.HealthHistory.HHTYPE.Medication)
                        patientMedicationBindingSource.Add(new HealthHistoryListItem(record.Description, record.Hhitemid));
            }
		}

        public override void ClearDataGridView()
        {
            updatePatientInfoMedicationsControl.RefreshDataGridViews();
        }

        public void ReloadDataGridView()
        {
            BindingSource responsesBindingSource = new BindingSource();
            LoadPatientMedicationBindingSource(responsesBindingSource);
            updatePatientInfoMedicationsControl.LoadPatientGrid(responsesBindingSource);
            updatePatientInfoMedicationsControl.LoadMedicationsGrid();
            updatePatientInfoMedicationsControl.UnsavedChanges = false;
        }

        /// <summary>
        /// Unlike ReloadDataGridView, this also fills the responses grid and leaves UnsavedChanges
        /// untouched.
        /// </summary>
        public override void LoadDataGridView(params BindingSource[] bindingSource)
        {
            BindingSource responsesBindingSource = new BindingSource();
            LoadPatientMedicationBindingSource(responsesBindingSource);
            // Only the first source is used, so calling with none throws IndexOutOfRangeException.
            updatePatientInfoMedicationsControl.LoadResponsesGrid(bindingSource[0]);
            updatePatientInfoMedicationsControl.LoadPatientGrid(responsesBindingSource);
            updatePatientInfoMedicationsControl.LoadMedicationsGrid();
        }
    }
}
