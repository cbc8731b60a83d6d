/*
 * Shows patient details in two grids side by side and lets answers be copied from the left one
 * into the right one. The left grid is read-only and bound to the first BindingSource passed to
 * LoadDataGridView. The right grid is filled cell by cell from the second source, keeping a hidden
 * copy of each original value. Rows in the two grids are matched only by index. When values
 * differ, the left cell turns light yellow; when the right cell differs from its original, it
 * turns light green and is flagged as changed, and that flag drives UnsavedChanges. Editing on the
 * right is limited per response type by key filtering, maximum lengths and ValidateField, and
 * LoadDataGridView must run before the other grid methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Questionnaire.Questions;
using FeatuerFlipperHelper;

namespace Rallato.Questionnaire.QForms
{
    /// <summary>
    /// User control pairing a questionnaire grid with an editable grid; it raises PropertyChanged
    /// when UnsavedChanges is assigned and MoveAllButtonEvent after a move-all click.
    /// </summary>
    public class UpdatePatientInfoControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing value for SectionTitle; it starts equal to the label text set in
        /// InitializeComponent.
        /// </summary>
        private string sectionTitleString = "Basic Information";

        /// <summary>
        /// Lower bound applied by ResizeDataGridViews to panelBase, so a section with few or no
        /// visible rows keeps this height.
        /// </summary>
        public const int MIN_PANEL_HEIGHT = 95;
        /// <summary>
        /// Marks a right-grid cell whose value differs from its loaded original; MarkChangesYellow
        /// and OnlyShowDifferences test for exactly this color.
        /// </summary>
        public Color LIGHTGREEN = Color.FromArgb(192, 255, 192);
        /// <summary>
        /// Marks a left-grid cell whose answer differs from the right grid's value and has not been
        /// copied across.
        /// </summary>
        public Color LIGHTYELLOW = Color.FromArgb(255, 255, 192);
        public Color DEFAULTCOLOR = Color.FromArgb(255, 255, 255);

        /// <summary>
        /// Backing field for UnsavedChanges; it is written only through the property, so every
        /// change raises PropertyChanged.
        /// </summary>
        private bool unsavedChanges;
        /// <summary>
        /// Set in dataGridViewFamFile_EditingControlShowing for the cell being edited and read by
        /// Control_KeyPress; one instance is shared by all cells, so it reflects the most recent
        /// edit that set it.
        /// </summary>
        private FORMAT_TYPES _Formatting;

        #region ...Properties...

        /// <summary>
        /// Raised by MoveAllButton_Click after the rows have been moved, with the button's own
        /// sender and event args.
        /// </summary>
        public event EventHandler MoveAllButtonEvent;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; with no subscribers the null-conditional
        /// call does nothing.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Exposes the left grid; every method here reads the field, so a grid assigned through the
        /// setter is the one they work on.
        /// </summary>
        public DataGridView DataGridViewQuestionnaire
        {
            get
            {
                return dataGridViewQuestionnaire;
            }
            set
            {
                dataGridViewQuestionnaire = value;
            }
        }
        public DataGridView DataGridViewFamFile
        {
            get
            {
                return dataGridViewFamFile;
            }
            set
            {
                dataGridViewFamFile = value;
            }
        }
        public Button MoveSelectedButton
        {
            get
            {
                return moveSelectedButton;
            }
            set
            {
                moveSelectedButton = value;
            }
        }
        public Button MoveAllButton
        {
            get
            {
                return moveAllButton;
            }
            set
            {
                moveAllButton = value;
            }
        }
        /// <summary>
        /// Set to true by moves and combo changes, and recomputed from the change flags by
        /// dataGridViewFamFile_CellValueChanged; the setter notifies even when the value is
        /// unchanged.
        /// </summary>
        public bool UnsavedChanges
        {
            get
            {
                return unsavedChanges;
            }
            set
            {
                unsavedChanges = value;
                NotifyPropertyChanged("UnsavedChanges");
            }
        }

        /// <summary>
        /// Stores the text and copies it into the sectionTitle label at once, so the getter and the
        /// label stay equal.
        /// </summary>
        public string SectionTitle
        {
            get
            {
                return sectionTitleString;
            }
            set
            {
                sectionTitleString = value;
                sectionTitle.Text = sectionTitleString;
            }

        }

        /// <summary>
        /// LoadDataGridView reads the gender entries by position 0, 1 and 2, so the order of these
        /// lists matters.
        /// </summary>
        List<string> GenderList = new List<string> { "Male", "Female", "Other" };
        List<string> StatusList = new List<string> { "Married", "Single", "Child", "Other" };
        List<string> RelationshipList = new List<string> { "Self", "Spouse", "Child", "Other" };
        #endregion
        /// <summary>
        /// Builds the child controls; cellEditCB is created by InitializeComponent and hidden
        /// straight away.
        /// </summary>
        public UpdatePatientInfoControl()
        {
            InitializeComponent();
            cellEditCB.Hide();      // Required for Cell Editing
        }

        /// <summary>
        /// Stops at design time; at run time there is no further work on load.
        /// </summary>
        private void UpdatePatientInfoControl_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;
        }

        /// <summary>
        /// Populates the DataGridViews from the passed-in data sources.  The FamFile DataGridView will be read-only
        /// and the Questionnaire DataGridView will be editable.
        /// </summary>
        public void LoadDataGridView(BindingSource bindingSource, BindingSource bindingSource2)
        {
            // Any exception, including an item in bindingSource2 that is not
            // UpdatePatientInfoData, is shown in a message box and not rethrown.
            try
            {
                // The handlers are detached first so that filling cells below does not run change,
                // formatting or validation logic. They are attached again near the end, which also
                // keeps repeated loads from attaching them twice.
                dataGridViewFamFile.CellValueChanged -= new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
                dataGridViewFamFile.CellFormatting -= new DataGridViewCellFormattingEventHandler(dataGridViewFamFile_CellFormatting);
                dataGridViewFamFile.CellValidating -= new DataGridViewCellValidatingEventHandler(dataGridViewFamFile_CellValidating);
               
                dataGridViewQuestionnaire.DataSource = bindingSource;

                // The right grid has no data source, so its five columns are created on the first
                // load only: response type, changed flag, title, editable value and a hidden copy
                // of the original value. Later loads just clear the rows.
                if (dataGridViewFamFile.Columns.Count == 0)
                {
                    dataGridViewFamFile.Columns.Add(new DataGridViewTextBoxColumn());
                    dataGridViewFamFile.Columns.Add(new DataGridViewCheckBoxColumn());
                    dataGridViewFamFile.Columns.Add(new DataGridViewTextBoxColumn());
                    dataGridViewFamFile.Columns.Add(new DataGridViewTextBoxColumn());
                    dataGridViewFamFile.Columns.Add(new DataGridViewTextBoxColumn());
                }
                else
                {
                    dataGridViewFamFile.Rows.Clear();
                }

                // Each item becomes one right-grid row in source order, which must match the left
                // grid's row order because the two grids are matched by index.
                foreach (UpdatePatientInfoData row in bindingSource2)
                {
                    int idx = dataGridViewFamFile.Rows.Add();
                    dataGridViewFamFile.Rows[idx].Cells[0].Value = row.RespTypeID;
                    dataGridViewFamFile.Rows[idx].Cells[1].Value = row.HasChanges;
                    dataGridViewFamFile.Rows[idx].Cells[2].Value = row.Title;

                    // Response types 56, 57 and 88 get a flat drop-down cell in the value column,
                    // holding the gender, status and relationship lists respectively. The value is
                    // assigned after the cell is swapped in so it lands in the new combo cell.
                    if (row.RespTypeID == 56)
                    {
                        DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                        comboCell.FlatStyle = FlatStyle.Flat;
                        comboCell.Items.Add(GenderList[0]);
                        comboCell.Items.Add(GenderList[1]);
                        // "Other" is offered while the IgnoreOtherGender feature is off, or when
                        // it is the stored value assigned below.
                        if (!FeatureFlipperHelper.IsFeatureEnabled("IgnoreOtherGender") || Equals(row.Data, GenderList[2]))
                        {
                            comboCell.Items.Add(GenderList[2]);
                        }
                        dataGridViewFamFile.Rows[idx].Cells[3] = comboCell;
                        dataGridViewFamFile.Rows[idx].Cells[3].Value = row.Data;
                    }
                    else if (row.RespTypeID == 57)
                    {
                        DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                        comboCell.FlatStyle = FlatStyle.Flat;
                        comboCell.Items.AddRange(StatusList.ToArray());
                        dataGridViewFamFile.Rows[idx].Cells[3] = comboCell;
                        dataGridViewFamFile.Rows[idx].Cells[3].Value = row.Data;
                    }
                    else if (row.RespTypeID == 88)
                    {
                        DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
                        comboCell.FlatStyle = FlatStyle.Flat;
                        comboCell.Items.AddRange(RelationshipList.ToArray());
                        dataGridViewFamFile.Rows[idx].Cells[3] = comboCell;
                        dataGridViewFamFile.Rows[idx].Cells[3].Value = row.Data;
                    }
                    else
                    {
                        dataGridViewFamFile.Rows[idx].Cells[3].Value = row.Data;
                        // A row of response type 58 keeps a plain text cell but cannot be edited.
                        if (row.RespTypeID == 58)
                        {
                            dataGridViewFamFile.Rows[idx].Cells[3].ReadOnly = true;
                        }
                    }
                    // Column 4 holds the loaded value unchanged;
                    // dataGridViewFamFile_CellValueChanged compares the edited value with it to
                    // tell a real change from a value put back.
                    dataGridViewFamFile.Rows[idx].Cells[4].Value = row.Data;
                    // Clears any earlier green so MarkChangesYellow, called below, does not treat
                    // a freshly loaded row as already moved.
                    dataGridViewFamFile.Rows[idx].Cells[3].Style.BackColor = DEFAULTCOLOR;
                }
                dataGridViewQuestionnaire.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewQuestionnaire.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                // The left grid shows only title and data. The DisplayIndex settings below move
                // the two hidden columns after them so title comes first.
                dataGridViewQuestionnaire.Columns[0].Visible = false; //questionUID
                dataGridViewQuestionnaire.Columns[1].Visible = false; //hasChanges
                dataGridViewQuestionnaire.Columns[2].DefaultCellStyle.BackColor = Color.LightGray;
                dataGridViewQuestionnaire.Columns[2].FillWeight = 300; //title
                dataGridViewQuestionnaire.Columns[3].FillWeight = 400; //data

                dataGridViewFamFile.Columns[0].Visible = false; //questionUID
                dataGridViewFamFile.Columns[1].Visible = false; //hasChanges
                dataGridViewFamFile.Columns[2].Visible = false; //title
                dataGridViewFamFile.Columns[3].Visible = true; //data
                dataGridViewFamFile.Columns[4].Visible = false;
                dataGridViewFamFile.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
                dataGridViewFamFile.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridViewFamFile_CellFormatting);
                dataGridViewFamFile.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewFamFile_CellValidating);

                dataGridViewQuestionnaire.Columns[0].DisplayIndex = 2;
                dataGridViewQuestionnaire.Columns[1].DisplayIndex = 3;
                dataGridViewQuestionnaire.Columns[2].DisplayIndex = 0;
                dataGridViewQuestionnaire.Columns[3].DisplayIndex = 1;
                // Sizing runs after the rows are filled, because the height comes from the rows
                // currently visible.
                ResizeDataGridViews();
                MarkChangesYellow();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Makes every row visible in both grids, then colors a left data cell yellow when its
        /// row's flag in column 1 is true and the right cell is not green, or resets it to white
        /// when the right cell is green. Column 1 must hold a bool, and the right grid needs at
        /// least as many rows as the left one.
        /// </summary>
        public void MarkChangesYellow()
        {
            foreach (DataGridViewRow row in dataGridViewQuestionnaire.Rows)
            {
                row.Visible = true;
                dataGridViewFamFile.Rows[row.Index].Visible = true;
                if ((bool)row.Cells[1].Value == true)
                {
                    if (dataGridViewFamFile.Rows[row.Index].Cells[3].Style.BackColor != LIGHTGREEN)
                    {
                        row.Cells[3].Style.BackColor = LIGHTYELLOW;
                    }
                    else
                    {
                        row.Cells[3].Style.BackColor = DEFAULTCOLOR;
                    }
                }
            }
        }
        /// <summary>
        /// With the flag set, hides each row pair whose left flag in column 1 is false and counts
        /// them. Without it, makes the control visible and shows every row again through
        /// MarkChangesYellow; the height is recomputed afterwards in both cases.
        /// </summary>
        public void OnlyShowDifferences(bool onlyShowDifferences)
        {
            if (dataGridViewQuestionnaire.DataSource == null)
            {
                return; // No data sources bound, so no additional work required
            }

            // The datagridviews can't be bound to each other for sorting, so each time it needs
            // to re-sort (like in this case), you need to resort each datagridview individually.
            int blankRows = 0;
            if (onlyShowDifferences)
            {
                // Binding is suspended while rows are hidden, because a bound DataGridView refuses
                // to hide the row at the currency manager's current position.
                CurrencyManager cm = (CurrencyManager)BindingContext[dataGridViewQuestionnaire.DataSource];
                cm.SuspendBinding();
                // LoadDataGridView fills the right grid without a DataSource, so in that path cm2
                // is null and only the left binding is suspended.
                CurrencyManager cm2 = dataGridViewFamFile.DataSource != null ? (CurrencyManager)BindingContext[dataGridViewFamFile.DataSource] : null;
                cm2?.SuspendBinding();
                foreach (DataGridViewRow row in dataGridViewQuestionnaire.Rows)
                {
                    if ((bool)row.Cells[1].Value == true)
                    {
                        if (dataGridViewFamFile.Rows[row.Index].Cells[3].Style.BackColor != LIGHTGREEN)
                        {
                            row.Cells[3].Style.BackColor = LIGHTYELLOW;
                        } 
                    }
                    else
                    {
                       
                        dataGridViewFamFile.Rows[row.Index].Visible = false;
                        row.Visible = false;
                        blankRows++;
                    }
                }
                cm.ResumeBinding();
                cm2?.ResumeBinding();
            }
            else
            {
                Visible = true;
                MarkChangesYellow();
            }

            // This sets the Visible property of the whole control. blankRows stays 0 when all rows
            // are shown, so the control hides only if the left grid has no rows; for example, 4
            // hidden out of 4 rows hides it, while 3 out of 4 does not.
            if (blankRows >= dataGridViewQuestionnaire.Rows.Count)
            {
                Visible = false; // hide the datagridview if no rows are found and only showing differences
            }

            ResizeDataGridViews();
        }

        /// <summary>
        /// Resizes the panel and both datagridviews to fit the current amount of data
        /// </summary>
        private void ResizeDataGridViews()
        {
            // Both grids get the left grid's height plus 3 so they line up. For example, three
            // visible 22-pixel rows with hidden headers give 66 and grids of 69. With a 17-pixel
            // title the panel becomes 69+17+10 = 96, which is above the 95 minimum, and the
            // control becomes 106.
            int controlHeight = GetDataGridViewHeight(dataGridViewQuestionnaire);
            dataGridViewQuestionnaire.Height = controlHeight + 3;
            dataGridViewFamFile.Height = controlHeight + 3;
            panelBase.Height = dataGridViewQuestionnaire.Height + sectionTitle.Height + 10;
            if (panelBase.Height < MIN_PANEL_HEIGHT)
            {
                panelBase.Height = MIN_PANEL_HEIGHT;
            }
            Height = panelBase.Height + 10;
        }

        /// <summary>
        /// Sums up the height of visible rows in the passed in datagridview for height sizing
        /// </summary>
        /// <param name="dataGridView"></param>
        /// <returns></returns>
        private int GetDataGridViewHeight(DataGridView dataGridView)
        {
            // Column headers count only when shown; the designer hides them on both grids, so
            // normally only visible rows add height.
            return (dataGridView.ColumnHeadersVisible ? dataGridView.ColumnHeadersHeight : 0) +
                dataGridView.Rows.OfType<DataGridViewRow>().Where(r => r.Visible).Sum(r => r.Height);
        }

        /// <summary>
        /// Copies each selected left row into its matching right row, then clears the selection so
        /// the rows no longer look highlighted.
        /// </summary>
        private void MoveSelectedButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow questionnaireDataRow in dataGridViewQuestionnaire.SelectedRows)
            {
                MoveQuestionnaireToFamfile(questionnaireDataRow);
            }
            dataGridViewQuestionnaire.ClearSelection();
        }

        /// <summary>
        /// Virtual so a subclass can change the click; it moves every row first and only then
        /// notifies MoveAllButtonEvent subscribers.
        /// </summary>
        public virtual void MoveAllButton_Click(object sender, EventArgs e)
        {
            MoveAllButtonPress();
            if (MoveAllButtonEvent != null)
            {
                MoveAllButtonEvent(sender, e);
            }
        }

        /// <summary>
        /// Copies every left row across, visible or not, since it walks Rows rather than only
        /// visible ones.
        /// </summary>
        public void MoveAllButtonPress()
        {
            foreach (DataGridViewRow questionnaireDataRow in dataGridViewQuestionnaire.Rows)
            {
                MoveQuestionnaireToFamfile(questionnaireDataRow);
            }
            dataGridViewQuestionnaire.ClearSelection();
        }

        /// <summary>
        /// Transfers the specified datagridview row from the dataGridViewQuestionnaire to dataGridViewFamFile
        /// </summary>
        /// <param name="row"></param>
        private void MoveQuestionnaireToFamfile(DataGridViewRow row)
        {
            // Both value cells must be non-null because ToString is called on them. Rows whose
            // text already matches are left alone, so they are not flagged or colored.
            if (!String.Equals(dataGridViewFamFile.Rows[row.Index].Cells[3].Value.ToString(), row.Cells[3].Value.ToString()))
            {
                // The flag is set before the value. Writing the value fires
                // dataGridViewFamFile_CellValueChanged while that handler is attached, and the
                // color and UnsavedChanges lines after it then force the green moved state
                // whatever the handler set.
                dataGridViewFamFile.Rows[row.Index].Cells[1].Value = true;
                dataGridViewFamFile.Rows[row.Index].Cells[3].Value = row.Cells[3].Value;
                row.Cells[3].Style.BackColor = Color.White;
                dataGridViewFamFile.Rows[row.Index].Cells[3].Style.BackColor = LIGHTGREEN;
                UnsavedChanges = true;
            }
        }

        /// <summary>
        /// Public pair for attaching and detaching the change handler from outside, so callers can
        /// write right-grid values without triggering recoloring.
        /// </summary>
        public void dataGridViewFamFile_CellValueChangedADD()
        {
            dataGridViewFamFile.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
        }

        public void dataGridViewFamFile_CellValueChangedREMOVE()
        {
            dataGridViewFamFile.CellValueChanged -= new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
        }

        /// <summary>
        /// Sets the property "UnsavedChanges" to true when values are changed in the dataGridViewFamFile (source) dataGridViewQuestionnaire(target)
        /// </summary>
        private void dataGridViewFamFile_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the editable value column matters. The result is one of three states, based on
            // the new value, the left answer and the hidden original in column 4.
            if (e.ColumnIndex == 3)
            {

                // A cleared cell becomes an empty string so the ToString comparisons below do not
                // fail. The handler is detached around the write because setting Value would
                // re-enter this method.
                if (dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value == null)
                {
                    dataGridViewFamFile.CellValueChanged -= new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value = string.Empty;
                    dataGridViewFamFile.CellValueChanged += new DataGridViewCellEventHandler(dataGridViewFamFile_CellValueChanged);
                }
               
                // The value equals both the left answer and the original, so there is nothing to
                // show: both cells go white and the changed flag is cleared.
                if (String.Equals(dataGridViewQuestionnaire.Rows[e.RowIndex].Cells[3].Value.ToString(), dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value.ToString())
                                 && String.Equals(dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value.ToString(), dataGridViewFamFile.Rows[e.RowIndex].Cells[4].Value.ToString()))
                {
                    dataGridViewQuestionnaire.Rows[e.RowIndex].Cells[3].Style.BackColor = DEFAULTCOLOR;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Style.BackColor = DEFAULTCOLOR;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[1].Value = false;
                }
                else if (!String.Equals(dataGridViewQuestionnaire.Rows[e.RowIndex].Cells[3].Value.ToString(), dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value.ToString())
                        && String.Equals(dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Value.ToString(), dataGridViewFamFile.Rows[e.RowIndex].Cells[4].Value.ToString()))
                {
                    dataGridViewQuestionnaire.Rows[e.RowIndex].Cells[3].Style.BackColor = LIGHTYELLOW;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Style.BackColor = DEFAULTCOLOR;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[1].Value = false;
                    HandleWarningMessage(dataGridViewFamFile.Rows[e.RowIndex].Cells[3], false);
                }
                else
                {
                    dataGridViewQuestionnaire.Rows[e.RowIndex].Cells[3].Style.BackColor = DEFAULTCOLOR;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[3].Style.BackColor = LIGHTGREEN;
                    dataGridViewFamFile.Rows[e.RowIndex].Cells[1].Value = true;
                    HandleWarningMessage(dataGridViewFamFile.Rows[e.RowIndex].Cells[3], false);
                }
                // Recomputed from every row's flag rather than just set to true, so reverting the
                // last changed row clears UnsavedChanges.
                UnsavedChanges = GetUnsavedChanges();
            }
        }

        /// <summary>
        /// Cycles through dataGridViewFamFile and returns true if it finds any rows with the HasChange property set to true
        /// </summary>
        /// <returns></returns>
        private bool GetUnsavedChanges()
        {
            // Stops at the first right-grid row whose column 1 is true; an empty grid returns
            // false. Each flag must be a bool for the cast.
            bool hasUnsavedChanges = false;
            foreach (DataGridViewRow dataRow in dataGridViewFamFile.Rows)
            {
                if ((bool)dataRow.Cells[1].Value == true)
                {
                    hasUnsavedChanges = true;
                    break;
                }
            }
            return hasUnsavedChanges;
        }

        /// <summary>
        /// Clears the selection that binding puts on the first row, so the left grid does not start
        /// with a highlighted row.
        /// </summary>
        private void dataGridViewQuestionnaire_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Stops the first cell of the dataGridViewQuestionnaire from automatically being selected
            if (dataGridViewQuestionnaire.Rows.Count > 0)
            {
                dataGridViewQuestionnaire.Rows[0].Selected = false;
            }
        }

        /// <summary>
        /// A left click on a cell starts editing at once, so one click opens the text box or
        /// drop-down. A click elsewhere in the grid commits the edit in progress.
        /// </summary>
        private void dataGridViewFamFile_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (dataGridViewFamFile.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.Cell)
                {
                    dataGridViewFamFile.BeginEdit(true);
                }
                else
                {
                    dataGridViewFamFile.EndEdit();
                }
            }
        }

        /// <summary>
        /// Keeps the right grid from ever showing a selection highlight; CurrentCell still tracks
        /// the cell being edited.
        /// </summary>
        private void dataGridViewFamFile_SelectionChanged(object sender, EventArgs e)
        {
            dataGridViewFamFile.ClearSelection();
        }

        /// <summary>
        /// Turns off the move buttons and the whole right grid together, so no value can be copied
        /// or typed while disabled.
        /// </summary>
        public void EnableFamilyFileFunctionality(bool bEnable)
        {
            this.moveAllButton.Enabled = bEnable;
            this.moveSelectedButton.Enabled = bEnable;
            this.dataGridViewFamFile.Enabled = bEnable;
        }

        /// <summary>
        /// Hooks into the key press of a textbox
        /// </summary>
        private void dataGridViewFamFile_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The grid reuses one TextBox for editing. KeyPress is detached first and attached
            // again only for types that filter keys, so other types accept any key and the handler
            // is never attached twice.
            if (e.Control is TextBox)
            {
                //First, detatch the event handler in case it has been previously attached.
                e.Control.KeyPress -= new KeyPressEventHandler(Control_KeyPress);

                var intCurCellRow = dataGridViewFamFile.CurrentCell.RowIndex;
                var intMaxLength = 500;

                // The cast unboxes the response type stored in column 0 at load, so that value
                // must be a boxed short. Unlisted types keep the 500-character limit and no key
                // filter.
                switch ((short)dataGridViewFamFile.Rows[intCurCellRow].Cells[0].Value)
                {
                    case 58:
                        intMaxLength = 6;
                        break;

                    case 51:
                        intMaxLength = 20;
                        break;

                    case 52:
                    case 54:
                        intMaxLength = 15;
                        break;

                    case 53:
                        intMaxLength = 1;
                        break;

                    case 55:
                        intMaxLength = 9;
                        break;

                    case 59: // RspBirthdate
                    case 62: // RspResponsibleBirthdate
                        intMaxLength = 10;
                        _Formatting = FORMAT_TYPES.NUMERIC | FORMAT_TYPES.SLASH;
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;

                    case 69:
                    case 70:
                    case 73:
                    case 74:
                    case 75:
                    case 85:
                        intMaxLength = 13;
                        _Formatting = FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH | FORMAT_TYPES.PARENS;
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;

                    case 61:
                        intMaxLength = 24;
                        break;
                    case 71:
                        intMaxLength = 4;
                        _Formatting = FORMAT_TYPES.NUMERIC;
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;
                    case 60: // RspSSN
                        intMaxLength = 11;
                        // The allowed characters follow the business region from
                        // BussinessRegionGetter; the length limit of 11 is the same for every
                        // region.
                        _Formatting = GetSsnFormatting(BussinessRegionGetter.BusinessRuleRegion);
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;
                    case 63: // Email
                        intMaxLength = 59;
                        break;
                    case 72:
                        intMaxLength = 10;
                        break;

                    case 64:
                    case 65:
                    case 80:
                    case 81:
                    case 90:
                    case 91:
                        intMaxLength = 30;
                        break;

                    case 66:
                    case 82:
                    case 92:
                        intMaxLength = 25;
                        break;

                    case 67: // RspState
                    case 83: // RspProv
                    case 93: // RspICEState
                        intMaxLength = 2;
                        _Formatting = FORMAT_TYPES.LETTER;
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;

                    case 68: // RspZIP
                    case 84: // RspProvZIP
                    case 94: // RspICEZIP
                        intMaxLength = 10;
                        // The allowed characters follow the business region, and the limit stays
                        // 10 characters.
                        _Formatting = GetZipFormatting(BussinessRegionGetter.BusinessRuleRegion);
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;

                    case 87:
                        intMaxLength = 14;
                        break;
                    case 86:
                        intMaxLength = 24;
                        _Formatting = FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH | FORMAT_TYPES.LETTER;
                        e.Control.KeyPress += new KeyPressEventHandler(Control_KeyPress);
                        break;
                }

                ((TextBox)e.Control).MaxLength = intMaxLength;
            }
            else if (e.Control is ComboBox)
            {
                (e.Control as ComboBox).SelectedIndexChanged += LastColumnComboSelectionChanged;
            }
        }

        /// <summary>
        /// Canada adds letters to digits and dashes; the USA and any other region allow only digits
        /// and dashes.
        /// </summary>
        private FORMAT_TYPES GetZipFormatting(EBusinessRuleRegion nation)
        {
            switch (nation)
            {
                case Common.EBusinessRuleRegion.USA:
                    return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH;
                case Common.EBusinessRuleRegion.Canada:
                    return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH | FORMAT_TYPES.LETTER;
            }

            return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH;
        }

        /// <summary>
        /// Gives the same character sets per region as GetZipFormatting.
        /// </summary>
        private FORMAT_TYPES GetSsnFormatting(EBusinessRuleRegion nation)
        {
            switch (nation)
            {
                case Common.EBusinessRuleRegion.USA:
                    return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH;
                case Common.EBusinessRuleRegion.Canada:
                    return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH | FORMAT_TYPES.LETTER;
            }

            return FORMAT_TYPES.NUMERIC | FORMAT_TYPES.DASH;
        }

        /// <summary>
        /// Sets UnsavedChanges on every selection change, before checking whether the value
        /// actually changed.
        /// </summary>
        private void LastColumnComboSelectionChanged(object sender, EventArgs e)
        {
            UnsavedChanges = true;

            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                // The combo editing control sits inside the grid's editing panel, so its
                // grandparent is the DataGridView; any other parent chain is ignored.
                var control = combo.Parent.Parent as DataGridView;
                if (control != null)
                {
                    DataGridViewCell currentCell = control.CurrentCell;
                    // The compare ignores case and the cell is written only on a real difference.
                    // Writing it commits the choice at once, which fires
                    // dataGridViewFamFile_CellValueChanged, and the gender warning then gets the
                    // focus-cycling redraw.
                    if (string.Compare((string)currentCell.Value, combo.Text, true) != 0)
                    {
                        currentCell.Value = combo.Text;

                        HandleWarningMessage(currentCell, true);
                    }
                }
            }
        }

        /// <summary>
        /// Lets a key through when any flag in _Formatting allows it; control characters such as
        /// backspace are always allowed. For example, with NUMERIC | SLASH, typing '5' or '/' is
        /// accepted and 'a' is dropped by setting Handled.
        /// </summary>
        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (this._Formatting.HasFlag(FORMAT_TYPES.NUMERIC) && char.IsDigit(e.KeyChar))
            {
                return; // We know it's a digit, and we're looking for a digit, so we're done here.
            }
            else if (this._Formatting.HasFlag(FORMAT_TYPES.DASH) && e.KeyChar == '-')
            {
                return;
            }
            else if (this._Formatting.HasFlag(FORMAT_TYPES.PARENS) && (e.KeyChar == '(' || e.KeyChar == ')'))
            {
                return;
            }
            else if (this._Formatting.HasFlag(FORMAT_TYPES.LETTER) && char.IsLetter(e.KeyChar))
            {
                return;
            }
            else if (this._Formatting.HasFlag(FORMAT_TYPES.SLASH) && e.KeyChar == '/')
            {
                return;
            }
            else if (char.IsControl(e.KeyChar))
            {
                return; // The control keys don't equal anything, but they should always be allowed.
            }

            e.Handled = true; // Nothing returned? Then we haven't caught what we're looking for, ignore the stroke.
        }

        /// <summary>
        /// Takes the passed in fieldType and validates/formats the field according (i.e. reformatts what needs to be reformatted)
        /// The errorText string will be returned with text if there was a validation issue with the field provided
        /// </summary>
        /// <param name="fieldType"></param>
        /// <param name="field"></param>
        /// <param name="formattedField"></param>
        /// <param name="errorText"></param>
        public static bool ValidateField(short fieldType, string field, out string formattedField, out string errorText)
        {
            // formattedField starts as the input and errorText as empty, so response types with no
            // case here pass through unchanged and valid. Except for type 53, the cases read
            // field.Length, so they need a non-null string.
            bool fieldIsValid = true;
            formattedField = field;
            errorText = string.Empty;
            switch (fieldType)
            {
                case 53: // init

                    // Type 53 also accepts null, which becomes an empty string before uppercasing;
                    // it is never invalid.
                    formattedField = field ?? String.Empty;
                    formattedField = formattedField.ToUpper();
                    break;

                case 59: // RspBirthdate
                case 62: // RspResponsibleBirthdate
                    if (field.Length > 0)
                    {
                        // FormatDate signals failure by returning DateTime.MinValue. A parsed date
                        // is written back with ToShortDateString, which follows the current
                        // culture. An empty field is valid.
                        DateTime formattedDate = field.FormatDate();
                        if (formattedDate != DateTime.MinValue)
                        {
                            formattedField = formattedDate.ToShortDateString();
                            fieldIsValid = true;
                        }
                        else
                        {
                            errorText = "Invalid date format";
                            fieldIsValid = false;
                        }
                    }
                    else
                    {
                        fieldIsValid = true;
                    }
                    break;

                case 60: // RspSSN
                    if (field.Length > 0)
                    {
                        // The value must be exactly 9 characters after StripSSN; 8 or 10 fails.
                        // The error wording comes from RegionSpecificStringGetter.
                        formattedField = field.StripSSN();
                        if (formattedField.Length == 9)
                        {
                            formattedField = formattedField.FormatSSN();
                            fieldIsValid = true;
                        }
                        else
                        {
                            string tinDesc = RegionSpecificStringGetter.GetTINString(false);
                            errorText = "Invalid " + tinDesc;
                            fieldIsValid = false;
                        }
                    }
                    else
                    {
                        fieldIsValid = true;
                    }
                    break;

                case 69: // RspICEMobilePhone
                case 70: // RspPrefCall1
                case 73: // RspPrefCall2
                case 74: // RspPrefCall3
                case 75: // RspICEPhone
                case 85: // RspWorkPhone
                    if (field.Length > 0)
                    {
                        // The value is stripped and reformatted, and the result must be exactly 13
                        // characters, which also matches the editor's 13-character limit for these
                        // types.
                        formattedField = field.StripPhone().FormatPhone();
                        if (formattedField.Length == 13)
                        {
                            fieldIsValid = true;
                        }
                        else
                        {
                            errorText = "Invalid phone number";
                            fieldIsValid = false;
                        }
                    }
                    else
                    {
                        fieldIsValid = true;
                    }
                    break;

                case 67: // RspState
                case 83: // RspProv
                case 93: // RspICEState
                    // Accepts exactly two characters, uppercased, so "ny" becomes "NY", or an
                    // empty field. Any other length fails with a region-specific location word in
                    // lower case.
                    if (field.Length == 2)
                    {
                        formattedField = field.ToUpper();
                        fieldIsValid = true;
                    }
                    else if (field.Length == 0)
                    {
                        fieldIsValid = true;
                    }
                    else
                    {
                        string stateString = RegionSpecificStringGetter.GetLocationString();
                        errorText = "Invalid " + stateString.ToLower();
                        fieldIsValid = false;
                    }
                    break;

                case 68: //RspZIP
                case 84: // RspProvZIP
                case 94: // RspICEZIP
                    if (field.Length > 0)
                    {
                        // The formatted value is returned even when IsValidZip rejects it; callers
                        // receive both it and the error text.
                        formattedField = field.StripZip().FormatZip();

                        if (formattedField.IsValidZip())
                        {
                            fieldIsValid = true;
                        }
                        else
                        {
                            string mailString = RegionSpecificStringGetter.GetMailString();
                            errorText = "Invalid " + mailString;
                            fieldIsValid = false;
                        }
                    }
                    else
                    {
                        fieldIsValid = true;
                    }
                    break;
                case 63: // Email
                    // Returns early, leaving formattedField as the raw input. The editor already
                    // stops typing at 59 characters, so this mainly affects other callers of this
                    // public method.
                    if (field.Length > 59)
                    {
                        errorText = "Email address cannot be longer than 59 characters";
                        return false;
                    }
                    break;
            }

            return fieldIsValid;
        }

        private void dataGridViewFamFile_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string formattedField;
            string errorText;
            // Only the value column is validated, using the text as typed and the response type
            // from column 0. Cancelling keeps focus in the cell until the text passes.
            if (e.ColumnIndex == 3 && !ValidateField((short)dataGridViewFamFile.Rows[e.RowIndex].Cells[0].Value, (string)e.FormattedValue, out formattedField, out errorText))
            {
                MessageBox.Show(errorText, "Pelnero Dental Systems");
                e.Cancel = true; // Somehow, the grid still takes the formatted value even if they're not allowed to move on.
            }
            // Runs for every validated column, but always refreshes the warning on the value cell
            // of the same row.
            HandleWarningMessage(dataGridViewFamFile.Rows[e.RowIndex].Cells[3], false);
        }

        private void dataGridViewFamFile_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            string formattedField;
            string errorText;
            // The display text is replaced only when validation passes; invalid text is shown as
            // stored. This runs on every paint of a cell, so it must stay cheap.
            if (e.ColumnIndex == 3 && ValidateField((short)dataGridViewFamFile.Rows[e.RowIndex].Cells[0].Value, (string)e.Value, out formattedField, out errorText))
            {
                e.Value = formattedField;
                e.FormattingApplied = true;
            }
            HandleWarningMessage(dataGridViewFamFile.Rows[e.RowIndex].Cells[3], false);
        }

        /// <summary>
        /// Applies only to rows whose response type is Gender. Any other value sets an empty
        /// ErrorText, which removes a warning left from an earlier "Other". Non-gender rows are not
        /// touched at all.
        /// </summary>
        private void HandleWarningMessage(DataGridViewCell theCell, bool useTabs)
        {
            // For the Gender response type, if an insurance comany has the Gender transaction configured as required
            // If a user selects Other and tries to send a claim, a message will appear to the user saying to use one of the other selections.
            // Due to the message length, we use the cell's tooltip for display, because that will expand if necessary.
            //but, because of the timing of when the code redraws the items in the cell, we need to actually use Tabbing as well.

            if ((Rallato.Questionnaire.Questions.QuestionPatient.ResponseType)dataGridViewFamFile.Rows[theCell.RowIndex].Cells[0].Value == Rallato.Questionnaire.Questions.QuestionPatient.ResponseType.Gender)
            {
                string errorMessage = string.Empty;
                // The compare ignores case and also matches a null cell value only as a non-match,
                // so null clears the warning.
                if (string.Compare((string)theCell.Value, "Other", true) == 0)
                { // Gender control with Other selected.
                    errorMessage = "Selected gender may impact insurance claims.\n\nSelected gender must be registered with the insurance company to ensure a payment on claims.\n\nEnsure that you are using a 2018 or newer claim form. Send claims electronically to ensure that claims are sent correctly.\n\nMedical claims may not print correctly.";
                    if (useTabs)
                    {
                        // Tab then Shift+Tab moves focus off the cell and back, so the new error
                        // icon is drawn while the drop-down edit is still active.
                        SendKeys.Send("{TAB}");
                        SendKeys.Send("+{TAB}");
                    }
                }

                theCell.ErrorText = errorMessage;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Holds designer-created components so Dispose can release them with the control.
        /// </summary>
        private IContainer components = null;
        private Panel panelBase;
        private DataGridView dataGridViewFamFile;
        private Button moveSelectedButton;
        private Button moveAllButton;
        private DataGridView dataGridViewQuestionnaire;
        private Label sectionTitle;
        private Panel panel2;
        private ComboBox cellEditCB;

        /// <summary>
        /// Disposes designer components only on an explicit dispose, then lets the base class
        /// release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the title, the read-only full-row-select left grid, the &gt;&gt; and &gt;
        /// button panel and the right grid. Both grids hide headers and scrollbars, so
        /// ResizeDataGridViews must size them to show every row. Only the click, editing, selection
        /// and mouse handlers are wired here; the right grid's value-change, formatting and
        /// validation handlers are wired in LoadDataGridView.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.panelBase = new Panel();
            this.panel2 = new Panel();
            this.moveAllButton = new Button();
            this.moveSelectedButton = new Button();
            this.dataGridViewFamFile = new DataGridView();
            this.cellEditCB = new ComboBox();
            this.dataGridViewQuestionnaire = new DataGridView();
            this.sectionTitle = new Label();
            this.panelBase.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewFamFile)).BeginInit();
            ((ISupportInitialize)(this.dataGridViewQuestionnaire)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBase
            // 
            this.panelBase.BackColor = SystemColors.Control;
            this.panelBase.Controls.Add(this.panel2);
            this.panelBase.Controls.Add(this.dataGridViewFamFile);
            this.panelBase.Controls.Add(this.cellEditCB);
            this.panelBase.Controls.Add(this.dataGridViewQuestionnaire);
            this.panelBase.Controls.Add(this.sectionTitle);
            this.panelBase.Location = new Point(0, 0);
            this.panelBase.Name = "panelBase";
            this.panelBase.Size = new Size(708, 89);
            this.panelBase.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Anchor = AnchorStyles.None;
            this.panel2.BackColor = SystemColors.Control;
            this.panel2.Controls.Add(this.moveAllButton);
            this.panel2.Controls.Add(this.moveSelectedButton);
            this.panel2.Location = new Point(415, 22);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(47, 61);
            this.panel2.TabIndex = 6;
            // 
            // moveAllButton
            // 
            this.moveAllButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.moveAllButton.Location = new Point(5, 5);
            this.moveAllButton.Name = "moveAllButton";
            this.moveAllButton.Size = new Size(41, 22);
            this.moveAllButton.TabIndex = 3;
            this.moveAllButton.Text = ">>";
            this.moveAllButton.UseVisualStyleBackColor = true;
            this.moveAllButton.Click += new EventHandler(this.MoveAllButton_Click);
            // 
            // moveSelectedButton
            // 
            this.moveSelectedButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.moveSelectedButton.Location = new Point(5, 31);
            this.moveSelectedButton.Name = "moveSelectedButton";
            this.moveSelectedButton.Size = new Size(41, 22);
            this.moveSelectedButton.TabIndex = 4;
            this.moveSelectedButton.Text = ">";
            this.moveSelectedButton.UseVisualStyleBackColor = true;
            this.moveSelectedButton.Click += new EventHandler(this.MoveSelectedButton_Click);
            // 
            // dataGridViewFamFile
            // 
            this.dataGridViewFamFile.AllowUserToAddRows = false;
            this.dataGridViewFamFile.AllowUserToDeleteRows = false;
            this.dataGridViewFamFile.AllowUserToResizeColumns = false;
            this.dataGridViewFamFile.AllowUserToResizeRows = false;
            this.dataGridViewFamFile.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewFamFile.BackgroundColor = Color.White;
            this.dataGridViewFamFile.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewFamFile.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridViewFamFile.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewFamFile.Location = new Point(465, 22);
            this.dataGridViewFamFile.MultiSelect = false;
            this.dataGridViewFamFile.Name = "dataGridViewFamFile";
            this.dataGridViewFamFile.RowHeadersVisible = false;
            this.dataGridViewFamFile.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewFamFile.ScrollBars = ScrollBars.None;
            this.dataGridViewFamFile.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dataGridViewFamFile.Size = new Size(239, 61);
            this.dataGridViewFamFile.TabIndex = 5;
            this.dataGridViewFamFile.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewFamFile_EditingControlShowing);
            this.dataGridViewFamFile.SelectionChanged += new EventHandler(this.dataGridViewFamFile_SelectionChanged);
            this.dataGridViewFamFile.MouseUp += new MouseEventHandler(this.dataGridViewFamFile_MouseUp);
            // 
            // cellEditCB
            // 
            this.cellEditCB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cellEditCB.FormattingEnabled = true;
            this.cellEditCB.Location = new Point(584, 3);
            this.cellEditCB.Name = "cellEditCB";
            this.cellEditCB.Size = new Size(121, 21);
            this.cellEditCB.TabIndex = 7;
            // 
            // dataGridViewQuestionnaire
            // 
            this.dataGridViewQuestionnaire.AllowUserToAddRows = false;
            this.dataGridViewQuestionnaire.AllowUserToDeleteRows = false;
            this.dataGridViewQuestionnaire.AllowUserToOrderColumns = true;
            this.dataGridViewQuestionnaire.AllowUserToResizeColumns = false;
            this.dataGridViewQuestionnaire.AllowUserToResizeRows = false;
            this.dataGridViewQuestionnaire.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewQuestionnaire.BackgroundColor = SystemColors.Control;
            this.dataGridViewQuestionnaire.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewQuestionnaire.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridViewQuestionnaire.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewQuestionnaire.Location = new Point(7, 22);
            this.dataGridViewQuestionnaire.Name = "dataGridViewQuestionnaire";
            this.dataGridViewQuestionnaire.ReadOnly = true;
            this.dataGridViewQuestionnaire.RowHeadersVisible = false;
            this.dataGridViewQuestionnaire.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewQuestionnaire.ScrollBars = ScrollBars.None;
            this.dataGridViewQuestionnaire.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewQuestionnaire.Size = new Size(405, 61);
            this.dataGridViewQuestionnaire.TabIndex = 0;
            this.dataGridViewQuestionnaire.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridViewQuestionnaire_DataBindingComplete);
            // 
            // sectionTitle
            // 
            this.sectionTitle.AutoSize = true;
            this.sectionTitle.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.sectionTitle.Location = new Point(4, 3);
            this.sectionTitle.Name = "sectionTitle";
            this.sectionTitle.Size = new Size(116, 17);
            this.sectionTitle.TabIndex = 0;
            this.sectionTitle.Text = "Basic Information";
            // 
            // UpdatePatientInfoControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.panelBase);
            this.Name = "UpdatePatientInfoControl";
            this.Size = new Size(708, 92);
            this.Load += new EventHandler(this.UpdatePatientInfoControl_Load);
            this.panelBase.ResumeLayout(false);
            this.panelBase.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewFamFile)).EndInit();
            ((ISupportInitialize)(this.dataGridViewQuestionnaire)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The values are distinct bits so they can be combined with | and tested one by one with
        /// HasFlag; for example, NUMERIC | DASH is 3.
        /// </summary>
        [Flags]
        enum FORMAT_TYPES { NUMERIC = 1, DASH = 2, PARENS = 4, LETTER = 8, SLASH = 16 };
    }
}
