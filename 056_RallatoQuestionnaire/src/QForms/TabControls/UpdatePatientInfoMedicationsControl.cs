using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Questionnaire.Questions;
using Rallato.Shared.Forms;

namespace Rallato.Questionnaire.QForms.TabControls
{
    /// <summary>
    /// The medications section of the Update Patient Information form: the medications the
    /// questionnaire lists (left) and the patient's current medications from the health history
    /// (right). A listed medication the patient does not have shows yellow; Copy Selected / Copy All
    /// add such medications to the right side (green, unsaved) for the form to write; Edit opens the
    /// patient's health history and then asks for a reload.
    /// </summary>
    public class UpdatePatientInfoMedicationsControl : UserControl, INotifyPropertyChanged
    {
        private static readonly Color LIGHTGREEN = Color.FromArgb(192, 255, 192);
        private static readonly Color LIGHTYELLOW = Color.FromArgb(255, 255, 192);
        private readonly DataGridView _responsesGrid = NewGrid();
        private readonly DataGridView _patientGrid = NewGrid();
        private readonly Button _moveSelected = new Button { Text = "Copy Selected >", Width = 110 };
        private readonly Button _moveAll = new Button { Text = "Copy All >>", Width = 110 };
        private readonly Button _edit = new Button { Text = "Edit...", Width = 110 };
        private bool _unsavedChanges;

        public event EventHandler EditButtonEvent;
        public event PropertyChangedEventHandler PropertyChanged;

        public UpdatePatientInfoMedicationsControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(4, 40, 4, 4) };
            buttons.Controls.AddRange(new Control[] { _moveSelected, _moveAll, _edit });
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 124));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.Controls.Add(_responsesGrid, 0, 0);
            table.Controls.Add(buttons, 1, 0);
            table.Controls.Add(_patientGrid, 2, 0);
            Controls.Add(table);
            _moveSelected.Click += (s, e) => Copy(_responsesGrid.SelectedRows.Cast<DataGridViewRow>());
            _moveAll.Click += (s, e) => Copy(_responsesGrid.Rows.Cast<DataGridViewRow>());
            _edit.Click += Edit_Click;
        }

        private static DataGridView NewGrid()
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Medication" });
            return grid;
        }

        public Patient patient { get; set; }

        public bool UnsavedChanges
        {
            get { return _unsavedChanges; }
            set
            {
                _unsavedChanges = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(UnsavedChanges)));
            }
        }

        public DataGridView DataGridViewQuestionnaire => _responsesGrid;

        public DataGridView DataGridViewFamFile => _patientGrid;

        /// <summary>The medications the questionnaire lists.</summary>
        public void LoadResponsesGrid(BindingSource bindingSource)
        {
            _responsesGrid.DataSource = bindingSource;
        }

        /// <summary>The patient's current medications.</summary>
        public void LoadPatientGrid(BindingSource bindingSource)
        {
            _patientGrid.DataSource = bindingSource;
        }

        /// <summary>Colours both sides: a listed medication the patient lacks yellow, one copied in this session green.</summary>
        public void LoadMedicationsGrid()
        {
            HashSet<string> current = new HashSet<string>(CurrentItems().Select(i => i.Name.Trim()), StringComparer.OrdinalIgnoreCase);
            foreach (DataGridViewRow row in _responsesGrid.Rows)
            {
                var item = row.DataBoundItem as HealthHistoryListItem;
                row.DefaultCellStyle.BackColor = item != null && !current.Contains(item.Name.Trim()) ? LIGHTYELLOW : Color.Empty;
            }
            foreach (DataGridViewRow row in _patientGrid.Rows)
            {
                var item = row.DataBoundItem as HealthHistoryListItem;
                row.DefaultCellStyle.BackColor = item != null && item.HasChanged ? LIGHTGREEN : Color.Empty;
            }
            _responsesGrid.ClearSelection();
            _patientGrid.ClearSelection();
        }

        public void RefreshDataGridViews()
        {
            _responsesGrid.Refresh();
            _patientGrid.Refresh();
        }

        /// <summary>The medications on the right side, those copied in this session (HasChanged) included.</summary>
        public List<HealthHistoryListItem> CurrentItems()
        {
            var source = _patientGrid.DataSource as BindingSource;
            return source == null ? new List<HealthHistoryListItem>() : source.List.OfType<HealthHistoryListItem>().ToList();
        }

        private void Copy(IEnumerable<DataGridViewRow> rows)
        {
            var target = _patientGrid.DataSource as BindingSource;
            if (target == null)
                return;
            bool copied = false;
            foreach (DataGridViewRow row in rows.ToList())
            {
                var item = row.DataBoundItem as HealthHistoryListItem;
                if (item == null || row.DefaultCellStyle.BackColor != LIGHTYELLOW)
                    continue;
                target.Add(new HealthHistoryListItem(item.Name, item.Id) { HasChanged = true });
                copied = true;
            }
            LoadMedicationsGrid();
            if (copied)
                UnsavedChanges = true;
        }

        private void Edit_Click(object sender, EventArgs e)
        {
            if (_unsavedChanges && MessageBox.Show("Changes to this patient's Health History have not been updated. If you continue, your changes will be lost.\n\nContinue?",
                    "Questionnaires", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes)
                return;
            MedAlertsViewer.LaunchAndWait(patient);
            EditButtonEvent?.Invoke(sender, e);
        }
    }
}
