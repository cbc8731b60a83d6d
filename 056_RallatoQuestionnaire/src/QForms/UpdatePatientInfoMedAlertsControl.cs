/*
 * Lets a user compare health-history items from a questionnaire (left grid) with the patient's
 * current alerts (right grid), copy items to the right, and inactivate or edit current alerts. Row
 * colour is the shared state. The RowPrePaint handlers paint a row yellow when its item is missing
 * from the other grid, and paint right-hand rows green when they were added here; the selection,
 * move and IsRequireInactivation code then reads those colours back. LoadDataGridView must run
 * first, because later steps cast each grid's DataSource to a BindingSource holding a
 * BindingList<HealthHistoryListItem>. Adding items sets UnsavedChanges, which raises
 * PropertyChanged, and rebinding the left grid clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.PORep.HealthHistory;
using Rallato.Questionnaire.Questions;
using Rallato.Shared.Forms;

namespace Rallato.Questionnaire.QForms.TabControls {
    public partial class UpdatePatientInfoMedAlertsControl : UserControl, INotifyPropertyChanged {
        /// <summary>
        /// Raised after the alerts viewer returns, passing through the Edit click's sender and
        /// args, so the host can refresh.
        /// </summary>
        public event EventHandler EditButtonEvent;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires PropertyChanged with the given property name and does nothing when no handler is
        /// attached.
        /// </summary>
        private void NotifyPropertyChanged(String info) {
            if(PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public const int MIN_PANEL_HEIGHT = 315;

        /// <summary>
        /// Must be set before Edit or Inactivate is clicked, since both read it.
        /// </summary>
        public Patient patient{get; set;}

        private bool _unsavedChanges;

        /// <summary>
        /// These colours double as state markers and are compared by exact ARGB equality. Yellow
        /// means the item is missing from the other grid, and green marks an item added to the
        /// current alerts here.
        /// </summary>
        private Color LIGHTGREEN = Color.FromArgb(192, 255, 192);
        private Color LIGHTYELLOW = Color.FromArgb(255, 255, 192);
        private Color LIGHTRED = Color.FromArgb(248, 217, 217);

        public DataGridView DataGridViewQuestionnaire {
            get { return dataGridViewQuestionnaire; }
        }

        /// <summary>
        /// Exposes the right-hand current-alerts grid.
        /// </summary>
        public DataGridView DataGridViewFamFile {
            get { return CurrentAlertsDataGridView; }
        }

        public bool UnsavedChanges {
            get {
                return _unsavedChanges;
            }
            // Always raises PropertyChanged, even when the value does not change.
            set {
                _unsavedChanges = value;
                NotifyPropertyChanged("UnsavedChanges");
            }
        }

        public UpdatePatientInfoMedAlertsControl() {
            InitializeComponent();
        }

        /// <summary>
        /// bindingSource feeds the left questionnaire grid and bindingSource2 the right
        /// current-alerts grid, and each is sorted by name first. Columns bind through the
        /// designer's "name" DataPropertyName because auto-generation is off. Exceptions are shown
        /// in a message box rather than rethrown.
        /// </summary>
        public void LoadDataGridView(BindingSource bindingSource, BindingSource bindingSource2) {
            try {
                SortListItemBindingSource(bindingSource);
                dataGridViewQuestionnaire.AutoGenerateColumns = false;
                dataGridViewQuestionnaire.DataSource = bindingSource;
                // The column's own MiddleLeft style set in the designer takes precedence over this
                // grid-level default.
                dataGridViewQuestionnaire.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewQuestionnaire.ClearSelection();   // To make sure first item is not highlighted until user clicks a cell


                LoadFamFileDataGridView(bindingSource2);
            }
            catch(Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Same steps as for the left grid; it can also be called alone to rebind only the current
        /// alerts.
        /// </summary>
        public void LoadFamFileDataGridView(BindingSource bindingSource) {
            try {
                SortListItemBindingSource(bindingSource);
                CurrentAlertsDataGridView.AutoGenerateColumns = false;
                CurrentAlertsDataGridView.DataSource = bindingSource;
                CurrentAlertsDataGridView.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                CurrentAlertsDataGridView.ClearSelection();   // To make sure first item is not highlighted until user clicks a cell
            }
            catch(Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        public void OnlyShowDifferences(Boolean onlyShowDifferences) {
        }


        // From: http://stackoverflow.com/questions/5884557/datagridview-is-getting-height-without-considering-the-scrollbar
        private int GetDataGridViewHeight(DataGridView dataGridView) {
            return (dataGridView.ColumnHeadersVisible ? dataGridView.ColumnHeadersHeight : 0)
                    + dataGridView.Rows.OfType<DataGridViewRow>().Where(r => r.Visible).Sum(r => r.Height);
        }

        /// <summary>
        /// Every rebind of the left grid counts as fresh data, so the pending unsaved flag is reset
        /// here.
        /// </summary>
        private void dataGridViewQuestionnaire_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            dataGridViewQuestionnaire.ClearSelection();
            UnsavedChanges = false;
        }

        /// <summary>
        /// With unsaved moves pending, only a Yes answer continues, and any other answer abandons
        /// the edit.
        /// </summary>
        private void EditButton_Click(object sender, EventArgs e) {
            if(_unsavedChanges) {
                DialogResult result = MessageBox.Show("Changes to this patient's Health History have not been updated. If you continue, your changes will be lost.\n\nContinue?",
                "Questionnaires", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);

                if(result != DialogResult.Yes)
                    return;
            }

            // launch menu item
            MedAlertsViewer.LaunchAndWait(patient);

            // request parent window be refreshed, update historyLabel, reload medical alerts panel
            EditButtonEvent?.Invoke(sender, e);
            // Repainting reruns RowPrePaint, so the yellow markers are recomputed against the
            // right grid's current contents.
            DataGridViewQuestionnaire.Refresh();
        }

        /// <summary>
        /// Sorts a binding list in alphabetical order
        /// </summary>
        /// <param name="src"></param>
        private void SortListItemBindingSource(BindingSource src) {
            // Empty lists are left alone. Otherwise the list is cast to
            // BindingList<HealthHistoryListItem> and replaced by a new name-ordered copy, so bound
            // grids rebind. For example, "Diabetes","Asthma" becomes "Asthma","Diabetes".
            if(src.List.Count > 0) {
                BindingList<HealthHistoryListItem> lst = (BindingList<HealthHistoryListItem>)src.List;
                src.DataSource = new BindingList<HealthHistoryListItem>(lst.OrderBy(x => x.Name).ToList());
            }
        }
        /// <summary>
        /// Inactivate is enabled only for a single selected row that is yellow or uncoloured, so
        /// green rows just added here cannot be inactivated. Selecting on the right clears the left
        /// selection.
        /// </summary>
        private void CurrentMedAlertsDataGridView_SelectionChanged(object sender, EventArgs e) {
            if(CurrentAlertsDataGridView.SelectedRows.Count == 1) {
                foreach(DataGridViewRow row in CurrentAlertsDataGridView.SelectedRows) {
                    InactivateBtn.Enabled = row.DefaultCellStyle.BackColor == LIGHTYELLOW || row.DefaultCellStyle.BackColor == default(Color);
                }
                dataGridViewQuestionnaire.ClearSelection();
            }
            else
                InactivateBtn.Enabled = false;
        }
        /// <summary>
        /// Only yellow left rows, whose items are absent on the right, are copied. Each copy keeps
        /// Name, Id and OldDefID, and HasChanged makes it paint green. For example, selecting a
        /// yellow "Asthma" and a plain "Diabetes" adds only "Asthma".
        /// </summary>
        private void moveSelectedButton_Click(object sender, EventArgs e) {
            BindingSource bindingSource;
            foreach(DataGridViewRow row in dataGridViewQuestionnaire.SelectedRows) {
                if(row.DefaultCellStyle.BackColor == LIGHTYELLOW) {
                    HealthHistoryListItem model = new HealthHistoryListItem((row.DataBoundItem as HealthHistoryListItem).Name, (row.DataBoundItem as HealthHistoryListItem).Id, ((HealthHistoryListItem)(row.DataBoundItem as HealthHistoryListItem)).OldDefID);
                    model.HasChanged = true;
                    bindingSource = CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource;
                    if(bindingSource != null)
                        bindingSource.Add(model);
                    row.DefaultCellStyle.BackColor = default(Color);
                    UnsavedChanges = true;
                }
            }
            // Re-sorting puts the new items in alphabetical place and rebinds the right grid.
            SortListItemBindingSource(CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource);
            dataGridViewQuestionnaire.ClearSelection();
            CurrentAlertsDataGridView.ClearSelection();
        }

        private void moveAllButton_Click(object sender, EventArgs e) {
            BindingSource bindingSource;
            bool unSaved = false;

            // Before copying, each right row's ShouldInactivate records whether it was painted
            // yellow, that is, absent from the questionnaire.
            foreach(DataGridViewRow row in CurrentAlertsDataGridView.Rows) {
                HealthHistoryListItem model = row.DataBoundItem as HealthHistoryListItem;
                if(model != null)
                    model.ShouldInactivate = row.DefaultCellStyle.BackColor == LIGHTYELLOW;
            }

            // A left row is copied when it is yellow or the helper does not find it in the right
            // source. These copies carry Name and Id but no OldDefID.
            foreach(DataGridViewRow row in dataGridViewQuestionnaire.Rows) {
                HealthHistoryListItem model = new HealthHistoryListItem((row.DataBoundItem as HealthHistoryListItem).Name, (row.DataBoundItem as HealthHistoryListItem).Id);
                if(row.DefaultCellStyle.BackColor == LIGHTYELLOW || !UpdatePatInfoHelper.FindIdInBindingSource(CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource, model.Name)) {
                    model.HasChanged = true;
                    bindingSource = CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource;
                    if(bindingSource != null)
                        bindingSource.Add(model);
                    row.DefaultCellStyle.BackColor = default(Color);
                    unSaved = true;
                }
            }
            // Uses OR so that a click which moves nothing keeps an existing unsaved state. The
            // setter still runs and raises PropertyChanged.
            UnsavedChanges |= unSaved;
            SortListItemBindingSource(CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource);
            dataGridViewQuestionnaire.ClearSelection();
            CurrentAlertsDataGridView.ClearSelection();
        }

        /// <summary>
        /// The single-move button is enabled only while something on the left is selected. Clearing
        /// the right selection and disabling Inactivate keeps only one grid selected at a time.
        /// </summary>
        private void dataGridViewQuestionnaire_SelectionChanged(object sender, EventArgs e) {
            if(DataGridViewQuestionnaire.SelectedRows.Count > 0) {
                moveSelectedButton.Enabled = true;
                CurrentAlertsDataGridView.ClearSelection();
                InactivateBtn.Enabled = false;
            }
            else
                moveSelectedButton.Enabled = false;
        }

        /// <summary>
        /// Returns the right source's items in their current order, including newly added green
        /// ones. The list is empty when the grid has no BindingSource.
        /// </summary>
        public List<HealthHistoryListItem> CurrentlyAssignedMedAlerts() {
            List<HealthHistoryListItem> MedAlerts = new List<HealthHistoryListItem>(5);
            BindingSource bindingSource = CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource;
            if(bindingSource != null) {
                foreach(HealthHistoryListItem item in bindingSource.List) {
                    MedAlerts.Add(item);
                }
            }
            return MedAlerts;
        }

        /// <summary>
        /// Proceeds only when the selected item has exactly one active link record for this
        /// patient. With no active link it returns silently, and with more than one active link
        /// SingleOrDefault throws.
        /// </summary>
        private void InactivateButton_Click(object sender, EventArgs e) {
            if(CurrentAlertsDataGridView.SelectedRows.Count == 1) {
                foreach(DataGridViewRow row in CurrentAlertsDataGridView.SelectedRows) {
                    HealthHistoryListItem item = row.DataBoundItem as HealthHistoryListItem;
                    EntityCollection<HealthHistLinkRecord> links = HealthHistLinkRecord.LoadByPat_HHItem(patient.PatientId, item.Id);
                    HealthHistLinkRecord link = links.Where(p => p.Status == true).SingleOrDefault();
                    if(link == null)
                        return;
                    // 063's AddItemForm: HealthHistory.dll references this assembly, so the form is bound by name at run time.
                    var f = (Form)Activator.CreateInstance(Type.GetType("HealthHistory.AddItemForm, HealthHistory", true), link.Type, patient, HealthHistItemRecord.LoadByOriginalId(item.Id), false, link, true, links, false);
                    if(DialogResult.OK == f.ShowDialog(this)) {
                        if(link.Enddate.Date <= DateTime.Now.Date) { // we only want to remove the item from the view if it will be inactive'ing the same day
                            CurrentAlertsDataGridView.Rows.Remove(row);
                            CurrentAlertsDataGridView.Refresh();
                            DataGridViewQuestionnaire.Refresh();
                            CurrentAlertsDataGridView.ClearSelection();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Green takes priority: an item added here stays green. Otherwise the row is yellow when
        /// the helper does not find its Id in the left source, and uncoloured when it does. The
        /// colour is written into the row style, where the other handlers read it.
        /// </summary>
        private void CurrentAlertsDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e) {
            DataGridViewRow row = CurrentAlertsDataGridView.Rows[e.RowIndex];
            if((row.DataBoundItem as HealthHistoryListItem) != null && ((HealthHistoryListItem)(row.DataBoundItem as HealthHistoryListItem)).HasChanged) {
                row.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                row.DefaultCellStyle.BackColor = LIGHTGREEN;
                return;
            }
            if((row.DataBoundItem as HealthHistoryListItem) != null && !UpdatePatInfoHelper.FindIdInBindingSource(DataGridViewQuestionnaire.DataSource as System.Windows.Forms.BindingSource, (row.DataBoundItem as HealthHistoryListItem).Id)) {
                row.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                row.DefaultCellStyle.BackColor = LIGHTYELLOW;
                return;
            }
            row.DefaultCellStyle.ForeColor = default(Color);
            row.DefaultCellStyle.BackColor = default(Color);
        }

        /// <summary>
        /// Left rows are only ever yellow or uncoloured, and there is no green state on this side.
        /// </summary>
        private void dataGridViewQuestionnaire_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e) {
            DataGridViewRow row = dataGridViewQuestionnaire.Rows[e.RowIndex];

            if((row.DataBoundItem as HealthHistoryListItem) != null && !UpdatePatInfoHelper.FindIdInBindingSource(CurrentAlertsDataGridView.DataSource as System.Windows.Forms.BindingSource, (row.DataBoundItem as HealthHistoryListItem).Id)) {
                row.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                row.DefaultCellStyle.BackColor = LIGHTYELLOW;
                return;
            }
            row.DefaultCellStyle.ForeColor = default(Color);
            row.DefaultCellStyle.BackColor = default(Color);
        }

        /// <summary>
        /// Also runs after each re-sort of the right list, because replacing its DataSource rebinds
        /// the grid, so no stale selection is left behind.
        /// </summary>
        private void CurrentAlertsDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
            CurrentAlertsDataGridView.ClearSelection();
        }

        /// <summary>
        /// True when any row in the collection was last painted yellow, and false for an empty
        /// collection. For example, one yellow row on the right grid means one current alert is
        /// missing from the questionnaire.
        /// </summary>
        public bool IsRequireInactivation(DataGridViewRowCollection rowsCollection) {
            bool required = false;
            foreach(DataGridViewRow row in rowsCollection) {
                required |= row.DefaultCellStyle.BackColor == LIGHTYELLOW;
            }
            return required;
        }

    }
}
