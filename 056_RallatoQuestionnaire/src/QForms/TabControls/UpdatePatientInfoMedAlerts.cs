/*
 * Shows the medical alerts given in a questionnaire beside the patient's active non-dental
 * health-history alerts on file, so the user can copy or edit them. The family-file side is always
 * rebuilt from the database through LoadPatientMedicalAlertsBindingSource, both on load and after
 * the inner control's edit button. A single UnsavedChanges flag on the inner control drives the
 * skip, undo and update buttons and the tab's own UnsavedChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.PORep.HealthHistory;
using Rallato.Persist;
using Rallato.Questionnaire.Questions;

namespace Rallato.Questionnaire.QForms.TabControls {
    public class UpdatePatientInfoMedAlerts : UpdatePatientInfoTabBase {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UpdatePatientInfoMedAlertsControl updatePatientInfoMedAlertsControl;

        public UpdatePatientInfoMedAlertsControl UpdatePatientInfoMedAlertsControl {
            get { return updatePatientInfoMedAlertsControl; }
            set { updatePatientInfoMedAlertsControl = value; }
        }

        /// <summary>
        /// Undo and update start disabled and are enabled only when the inner control reports
        /// unsaved changes.
        /// </summary>
        public UpdatePatientInfoMedAlerts() {
            InitializeComponent();

            undoButton.Enabled = false;
            updateButton.Enabled = false;

            updatePatientInfoMedAlertsControl.PropertyChanged += MedAlertsUnsavedChanges_PropertyChanged;
            UndoButtonEvent += UpdatePatientInfoMedAlerts_UndoButtonEvent;
            updatePatientInfoMedAlertsControl.EditButtonEvent += updatePatientInfoMedAlertsControl_EditButtonEvent;
        }

        private void updatePatientInfoMedAlertsControl_EditButtonEvent(object sender, EventArgs e) {
            ReloadFamFileDataGridView();
        }

        /// <summary>
        /// Rebuilds the family-file list from the database after an edit and then clears the
        /// control's dirty flag, because the edit has already been stored and must not count as
        /// pending.
        /// </summary>
        public void ReloadFamFileDataGridView() {
            BindingSource familyFileAlerts = new BindingSource();
            LoadPatientMedicalAlertsBindingSource(familyFileAlerts);
            this.UpdatePatientInfoMedAlertsControl.LoadFamFileDataGridView(familyFileAlerts);
            this.UpdatePatientInfoMedAlertsControl.UnsavedChanges = false;
        }
        private void UpdatePatientInfoMedAlerts_UndoButtonEvent(object sender, EventArgs e) {
            updateButton.Enabled = false;
        }

        /// <summary>
        /// All three buttons and the tab's UnsavedChanges mirror the control's one flag; the cast
        /// throws for any other sender type.
        /// </summary>
        private void MedAlertsUnsavedChanges_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            bool ischanged = ((UpdatePatientInfoMedAlertsControl)sender).UnsavedChanges;
            skipButtonEnabledToggle(ischanged);
            Console.WriteLine(@"PropertyChanged:" + e.PropertyName);
            undoButton.Enabled = ischanged;
            updateButton.Enabled = ischanged;

            UnsavedChanges = ((UpdatePatientInfoMedAlertsControl)sender).UnsavedChanges;
        }
        /// <summary>
        /// EndEdit runs first so an open cell edit is committed or closed before the rows are
        /// removed and the data source is detached.
        /// </summary>
        public override void ClearDataGridView() {
            updatePatientInfoMedAlertsControl.DataGridViewQuestionnaire.EndEdit();
            updatePatientInfoMedAlertsControl.DataGridViewQuestionnaire.Rows.Clear();
            updatePatientInfoMedAlertsControl.DataGridViewQuestionnaire.DataSource = null;
            RefreshDataGridViews();
        }
        public override void RefreshDataGridViews() {
            updatePatientInfoMedAlertsControl.DataGridViewQuestionnaire.Refresh();
        }
        /// <summary>
        /// Uses only the first binding source for the questionnaire side; the family-file side is
        /// loaded fresh each time.
        /// </summary>
        public override void LoadDataGridView(params BindingSource[] bindingSource) {
            BindingSource familyFileAlerts = new BindingSource();
            LoadPatientMedicalAlertsBindingSource(familyFileAlerts);
            updatePatientInfoMedAlertsControl.LoadDataGridView(bindingSource[0], familyFileAlerts);
        }

        /// <summary>
        /// Scrolls back to the top because hiding or showing rows changes the content height.
        /// </summary>
        public override void OnlyShowDifferences(bool onlyShowDifferences) {
            updatePatientInfoMedAlertsControl.OnlyShowDifferences(onlyShowDifferences);
            tableLayoutPanel1.AutoScrollPosition = new System.Drawing.Point(0,tableLayoutPanel1.VerticalScroll.Minimum);
        }
        /// <summary>
        /// A null patient leaves the list empty. Only records with Status true and a type other
        /// than Dental are added. The cast assumes LoadByPat returns a List of HealthHistLinkRecord
        /// and throws otherwise.
        /// </summary>
        private void LoadPatientMedicalAlertsBindingSource(BindingSource patientMedAlertsBindingSource) {
            var selectedPatient = updatePatientInfoMedAlertsControl.patient;
            patientMedAlertsBindingSource.Clear();

            //medical alerts only (exclude dental records)
            if (selectedPatient != null) {
                var hhlrlist = HealthHistLinkRecord.LoadByPat(selectedPatient.PatientId);
                foreach (var hhrl in (List<HealthHistLinkRecord>) hhlrlist) {
                    if (hhrl.Status && hhrl.Type != Rallato.PORep.HealthHistory.HHTYPE.Dental) {
                        patientMedAlertsBindingSource.Add(new HealthHistoryListItem(hhrl.Description, hhrl.Hhitemid, hhrl.Item.Olddefid));
                    }
                }
            }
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
        /// Designer layout that places the alerts control inside a single-cell table panel within
        /// panel1 and sets the sub-header texts.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new TableLayoutPanelNoAutoScroll();
            this.updatePatientInfoMedAlertsControl = new Rallato.Questionnaire.QForms.TabControls.UpdatePatientInfoMedAlertsControl();
            this.HeaderPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Size = new System.Drawing.Size(254, 17);
            this.label4.Text = "Click \"Edit\" or \"Inactivate\" if needed";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(487, 2);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(182, 23);
            this.label2.Text = "Select items to copy to Family File";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(181, 2);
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
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.updatePatientInfoMedAlertsControl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(743, 547);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // updatePatientInfoMedAlertsControl
            // 
            this.updatePatientInfoMedAlertsControl.BackColor = System.Drawing.SystemColors.Control;
            this.updatePatientInfoMedAlertsControl.Location = new System.Drawing.Point(3, 3);
            this.updatePatientInfoMedAlertsControl.Name = "updatePatientInfoMedAlertsControl";
            this.updatePatientInfoMedAlertsControl.patient = null;
            this.updatePatientInfoMedAlertsControl.Size = new System.Drawing.Size(708, 436);
            this.updatePatientInfoMedAlertsControl.TabIndex = 0;
            this.updatePatientInfoMedAlertsControl.UnsavedChanges = false;
            // 
            // UpdatePatientInfoMedAlerts
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.LabelLeftSubHeader = "Select items to copy to Family File";
            this.LabelRightSubHeader = "Click \"Edit\" or \"Inactivate\" if needed";
            this.Name = "UpdatePatientInfoMedAlerts";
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
            this.ResumeLayout(false);

        }
        #endregion
    }
}
