using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FeeSchedule
{
    /// <summary>
    /// Shows a fee schedule's fees before and after a change (view/edit, copy, import or automatic
    /// change) one procedure a row; the new fees and the office fee flags can be edited, the schedule
    /// renamed, its fees cleared, and the result saved or exported. Closing asks to save unsaved
    /// changes.
    /// </summary>
    public class FeeScheduleChangeResultsForm : Form
    {
        private const string Caption = "Fee Schedule Maintenance";
        private readonly TextBox textBoxName = new TextBox { Name = "textBoxName", Location = new Point(110, 10), Width = 260 };
        private readonly DataGridView gridFees = new DataGridView { Name = "gridFees", AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        private readonly Button buttonSave = new Button { Name = "buttonSave", Text = "&Save" };
        private ICompareFeeScheduleViewModel viewModel;

        public FeeScheduleChangeResultsForm(FeeScheduleChangeResultsFormStyles style)
        {
            Style = style;
            Text = style == FeeScheduleChangeResultsFormStyles.AutoChanges ? "Fee Schedule Change Results" : "View/Edit Fee Schedule";
            ClientSize = new Size(760, 520);
            Controls.Add(new Label { Text = "Fee schedule name:", Location = new Point(8, 13), AutoSize = true });
            Controls.Add(textBoxName);
            gridFees.Location = new Point(8, 40);
            gridFees.Size = new Size(744, 440);
            gridFees.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            AddColumn(new DataGridViewTextBoxColumn(), "AdaCode", "Code", 70, true);
            AddColumn(new DataGridViewTextBoxColumn(), "Description", "Description", 250, true);
            AddColumn(new DataGridViewTextBoxColumn(), "OriginalFee", "Before", 90, true).DefaultCellStyle.Format = "N2";
            AddColumn(new DataGridViewTextBoxColumn(), "NewFee", "After", 90, false).DefaultCellStyle.Format = "N2";
            AddColumn(new DataGridViewTextBoxColumn(), "Difference", "Difference", 90, true).DefaultCellStyle.Format = "N2";
            AddColumn(new DataGridViewCheckBoxColumn(), "UseOfficeFee", "Use Office Fee", 90, false);
            gridFees.ColumnHeaderMouseClick += (sender, e) => Sort(gridFees.Columns[e.ColumnIndex]);
            gridFees.DataError += (sender, e) => e.Cancel = true;
            Controls.Add(gridFees);
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var buttonClose = new Button { Name = "buttonClose", Text = "Close" };
            buttonClose.Click += (sender, e) => Close();
            var buttonExport = new Button { Name = "buttonExport", Text = "&Export..." };
            buttonExport.Click += (sender, e) => ImporterExporter.ExportFSCompare(viewModel, ExportType.File);
            var buttonClear = new Button { Name = "buttonClear", Text = "C&lear Fees" };
            buttonClear.Click += (sender, e) => { viewModel.ClearFees(); gridFees.Refresh(); };
            buttonSave.Click += (sender, e) => Save();
            panelButtons.Controls.AddRange(new Control[] { buttonClose, buttonSave, buttonExport, buttonClear });
            Controls.Add(panelButtons);
            textBoxName.Validated += (sender, e) => viewModel.ChangeName(textBoxName.Text);
            FormClosing += (sender, e) =>
            {
                textBoxName.Focus();
                viewModel.ChangeName(textBoxName.Text);
                // IsValid asks to save unsaved changes; Cancel there keeps the window open.
                e.Cancel = !viewModel.IsValid();
            };
        }

        public FeeScheduleChangeResultsFormStyles Style { get; }

        public ICompareFeeScheduleViewModel ViewModel
        {
            get { return viewModel; }
            set
            {
                viewModel = value;
                textBoxName.Text = viewModel.NewFeeName;
                gridFees.Columns["OriginalFee"].HeaderText = viewModel.OriginalFeeColumnName;
                gridFees.Columns["NewFee"].HeaderText = viewModel.NewFeeColumnName;
                gridFees.DataSource = new BindingList<CompareFeeScheduleRow>(viewModel.FeeData);
            }
        }

        private DataGridViewColumn AddColumn(DataGridViewColumn column, string property, string header, int width, bool readOnly)
        {
            column.Name = property;
            column.DataPropertyName = property;
            column.HeaderText = header;
            column.Width = width;
            column.ReadOnly = readOnly;
            column.SortMode = DataGridViewColumnSortMode.Programmatic;
            gridFees.Columns.Add(column);
            return column;
        }

        private void Sort(DataGridViewColumn column)
        {
            ListSortDirection direction = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            viewModel.SortBy(column.DataPropertyName, direction);
            gridFees.DataSource = new BindingList<CompareFeeScheduleRow>(viewModel.FeeData);
            column.HeaderCell.SortGlyphDirection = direction == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
        }

        private void Save()
        {
            gridFees.EndEdit();
            viewModel.ChangeName(textBoxName.Text);
            if (!viewModel.FeeNameIsValid)
            {
                MessageBox.Show("Fee schedule name must be entered", Caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (viewModel.SaveNewFees())
            {
                gridFees.DataSource = new BindingList<CompareFeeScheduleRow>(viewModel.FeeData);
            }
        }
    }
}
