/*
 * Shows previous-year deductible amounts from a view model in an editable list, with editing
 * limited to the met amounts. Bind stores the view model, applies edit and carrier view settings,
 * loads the rows and subscribes to PropertyChanged so the rows reload when the deductible
 * collections change. Each cell edit passes through four handlers. CellEditStarting redirects the
 * edit or supplies a numeric editor, CellEditValidating asks the view model, CellEditFinishing
 * normalises the amount and writes it into the row object, and CellEditFinished hands the selected
 * deductible to the view model and raises EditFinished. Selecting a row pushes it into the view
 * model and recomputes whether the edit button is enabled.
 */
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace InsuranceCoverage.Controls
{
    public partial class DeductiblesPreviousYearCtrl : UserControl, IMaxDedControl
    {
        /// <summary>
        /// One ToolTip serves the edit button, both through SetToolTip and through the manual Show
        /// in the mouse-move handler.
        /// </summary>
        protected readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// The control whose tooltip the mouse-move handler is currently showing, or null when none
        /// is shown. It keeps the tooltip from being shown again on every move.
        /// </summary>
        protected Control _currentToolTipControl;

        /// <summary>
        /// Set by Bind; the handlers that read it assume Bind has already run.
        /// </summary>
        protected IInsuranceMaxAndDedViewModel _viewModel;

		/// <summary>
		/// Raised after a cell edit completes without cancellation, with that edit's
		/// CellEditEventArgs as the argument.
		/// </summary>
		public event EventHandler<EventArgs> EditFinished;

		public DeductiblesPreviousYearCtrl()
        {
            InitializeComponent();
            previousYearWelvavelControl.UseTempTextBoxForCellEditting = false;
            ConstructorFollowOn();
        }

        /// <summary>
        /// Turns off the header right-click menus, which replaces the designer's
        /// ShowCommandMenuOnRightClick = true.
        /// </summary>
        private void ConstructorFollowOn()
        {
            InitTooltips();
            TurnOffColumnHeaderMenuOnRightClick(previousYearWelvavelControl);
        }

        // IMaxDedControl members
        public virtual void Bind(IInsuranceMaxAndDedViewModel viewModel)
        {
            _viewModel = viewModel;

            // Edit mode has to be applied before any rows are loaded, because in view mode the
            // edit handlers are detached and all columns become read-only.
            SetupViewMode();
            HideMetColumnsIfInCarrierMode();
            UpdateColumnHeaderTextIfInformationOnly();
            previousYearWelvavelControl.ClearObjects();
            previousYearWelvavelControl.AddObjects(_viewModel.PreviousYearDeductiblesForCarrier);
            SetEditButtonEnabledState();
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
        }

        /// <summary>
        /// The view model decides whether each header gets an asterisk; this control only passes it
        /// the current text.
        /// </summary>
        protected void UpdateColumnHeaderTextIfInformationOnly()
        {
            individualAnnualMetColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualAnnualMetColumn.Text);
            individualAnnualRequiredColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualAnnualRequiredColumn.Text);
            familyAnnualMetColumn.Text = _viewModel.AddColumnHeaderAsterisk(familyAnnualMetColumn.Text);
            familyAnnualRequiredColumn.Text = _viewModel.AddColumnHeaderAsterisk(familyAnnualRequiredColumn.Text);
        }

        /// <summary>
        /// Leaves only the two met columns editable.
        /// </summary>
        internal void EnableClaimDedMode()
        {
            foreach (OLVColumn column in previousYearWelvavelControl.Columns)
            {
                column.IsEditable = false;
            }
            familyAnnualMetColumn.IsEditable = true;
            individualAnnualMetColumn.IsEditable = true;
        }

        /// <summary>
        /// In carrier view (ViewByPatient false), the met columns are hidden. Family Required is
        /// moved to display index 2, so the visible order becomes Description, Individual Required,
        /// Family Required. RebuildColumns applies these changes to the list.
        /// </summary>
        protected void HideMetColumnsIfInCarrierMode()
        {
            if (!_viewModel.ViewByPatient)
            {
                familyAnnualRequiredColumn.DisplayIndex = 2;
                individualAnnualMetColumn.DisplayIndex = 3;
                individualAnnualMetColumn.IsVisible = false;
                familyAnnualMetColumn.IsVisible = false;
                previousYearWelvavelControl.RebuildColumns();
            }
        }

        /// <summary>
        /// When the view model is not in edit mode, this detaches all four cell-edit handlers and
        /// makes every column read-only, so no cell edit can start.
        /// </summary>
        protected virtual void SetupViewMode()
        {
            if (!_viewModel.IsEditMode)
            {
                previousYearWelvavelControl.CellEditStarting -= previousYearDeductiblesWelvavelControl_CellEditStarting;
                previousYearWelvavelControl.CellEditValidating -= previousYearDeductiblesWelvavelControl_CellEditValidating;
                previousYearWelvavelControl.CellEditFinishing -= previousYearDeductiblesWelvavelControl_CellEditFinishing;
                previousYearWelvavelControl.CellEditFinished -= previousYearDeductiblesWelvavelControl_CellEditFinished;
                foreach (OLVColumn column in previousYearWelvavelControl.Columns)
                {
                    column.IsEditable = false;
                }
            }
        }

        /// <summary>
        /// Either collection change reloads the rows from PreviousYearDeductiblesForCarrier; all
        /// other property names are ignored.
        /// </summary>
        protected virtual void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PreviousYearDeductibles":
                case "CurrentYearDeductibles":
                    previousYearWelvavelControl.ClearObjects();
                    previousYearWelvavelControl.AddObjects(_viewModel.PreviousYearDeductiblesForCarrier);
                    break;
            }
        }

        protected virtual void InitTooltips()
        {
            InitTooltipSettings();

            _toolTip.SetToolTip(EditBtn, "Edit Deductible (Alt + E)");
            
            descriptionColumn.ToolTipText = "Deductibles (Alt + L)";
        }

        protected void InitTooltipSettings()
        {
            // Delays are in milliseconds: the tooltip stays 5 s, appears after 1 s and reappears
            // after 0.5 s.
            _toolTip.AutoPopDelay = 5000;
            _toolTip.InitialDelay = 1000;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;
        }

        /// <summary>
        /// Sorts ascending on the hidden column, which is bound to the HiddenSort property.
        /// </summary>
        protected void InitColumnSort(WelvavelControl davControl)
        {
            davControl.PrimarySortColumn = hiddenSortColumn;
            davControl.PrimarySortOrder = SortOrder.Ascending;
        }

        protected void TurnOffColumnHeaderMenuOnRightClick(WelvavelControl davControl)
        {
            davControl.ShowFilterMenuOnRightClick = false;
            davControl.ShowCommandMenuOnRightClick = false;
            davControl.SelectColumnsOnRightClick = false;
            davControl.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
        }

        protected void previousYearDeductiblesWelvavelControl_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            ShowFullTextToolTip(sender, e);
        }

        /// <summary>
        /// Measures the cell text in the cell's font. The tooltip gets the full text only when that
        /// text is wider than the column; otherwise e.Text is left as it was.
        /// </summary>
        private void ShowFullTextToolTip(object sender, ToolTipShowingEventArgs e)
        {
            using (Graphics graphics = ((ObjectListView)sender).CreateGraphics())
            {
                if (graphics.MeasureString(e.SubItem.Text, e.SubItem.Font).Width > (int)e.Column.Width)
                {
                    e.Text = e.SubItem.Text;
                }
            }
        }

        protected virtual void SetEditButtonEnabledState()
        {
            // Both the view model's tab flag and edit mode must be true.
            EditBtn.Enabled = _viewModel.PreviousYearDeductibleTabEditButtonEnabled && _viewModel.IsEditMode;
        }

        protected virtual void previousYearDeductiblesWelvavelControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The as-cast gives null when there is no selection or the selected object is not a
            // deductible row.
            _viewModel.SelectedPreviousYearDeductible = previousYearWelvavelControl.SelectedObject as InsPlanCoverageDeductibleAmounts;
            SetEditButtonEnabledState();
        }

        private void previousYearTabPage_MouseMove(object sender, MouseEventArgs e)
        {
            // Tests EditBtn.Bounds against the mouse location received by this control.
            Control control = IsButtonForTooltip(e.Location);

            if (control != null)
            {
                // The tooltip is shown once per hover. The first move over the button waits 750 ms
                // and then shows the tip for 4 s at the button's bottom-right corner. Later moves
                // over the button do nothing until the mouse leaves it.
                if (_currentToolTipControl == null)
                {
                    string text = _toolTip.GetToolTip(control);
                    System.Threading.Thread.Sleep(750);
                    _toolTip.Show(text, control, control.Width, control.Height, 4000);
                    _currentToolTipControl = control;
                    return;
                }
            }
            else
            {
                //Hide current tooltip
                if (_currentToolTipControl != null)
                {
                    _toolTip.Hide(_currentToolTipControl);
                }
                _currentToolTipControl = null;
            }
        }

        protected Control IsButtonForTooltip(Point location)
        {
            if (EditBtn.Bounds.Contains(location))
            {
                return EditBtn;
            }

            return null;
        }

        /// <summary>
        /// In carrier view every edit is cancelled. In patient view, landing on a Description or
        /// Required cell starts the edit on a met cell instead. Subitem 2 is Individual Met and
        /// subitem 4 is Family Met.
        /// </summary>
        protected virtual void previousYearDeductiblesWelvavelControl_CellEditStarting(object sender, EventArgs e)
        {
            try
            {
                var cell = e as CellEditEventArgs;

                if (cell != null)
                {
                    if (!_viewModel.ViewByPatient)
                    {
                        cell.Cancel = true;
                        return;
                    }

                    Control control;
                    switch (cell.Column.AspectName)
                    {
                        case "Description":
                            previousYearWelvavelControl.EditSubItem(cell.ListViewItem, 2);
                            return;
                        case "IndividualAnnualRequired":
                            // With Shift held, as during Shift+Tab, the edit moves back to the
                            // previous row's Family Met cell. On the first row there is no
                            // previous row, so it stays on this row's Individual Met cell.
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                if (cell.ListViewItem.Index == 0)
                                {
                                    previousYearWelvavelControl.EditSubItem(cell.ListViewItem, 2);
                                    return;
                                }
                                previousYearWelvavelControl.EditSubItem(previousYearWelvavelControl.GetPreviousItem(cell.ListViewItem), 4);
                                return;
                            }
                            previousYearWelvavelControl.EditSubItem(cell.ListViewItem, 2);
                            return;
                        case "FamilyAnnualRequired":
                            if (Control.ModifierKeys == Keys.Shift)
                            {
                                previousYearWelvavelControl.EditSubItem(cell.ListViewItem, 2);
                                return;
                            }
                            previousYearWelvavelControl.EditSubItem(cell.ListViewItem, 4);
                            return;
                        case "IndividualAnnualMet":
                        case "FamilyAnnualMet":
                            // The met editor accepts at most 9 characters. Shortcuts are off, so
                            // text cannot be pasted past the key filter. For example, a value of
                            // 12.5 opens as "12.50".
                            var indMetTextBox = new TextBox();
                            indMetTextBox.ShortcutsEnabled = false;
                            indMetTextBox.MaxLength = 9;
                            indMetTextBox.KeyPress += Numeric_KeyPress;
                            if (string.IsNullOrWhiteSpace(Convert.ToDecimal(cell.Value).ToString(CultureInfo.InvariantCulture)))
                            {
                                indMetTextBox.Text = "0.00";
                            }
                            else
                            {
                                indMetTextBox.Text = string.Format("{0:0.00}", cell.Value);
                            }
                            control = indMetTextBox;
                            break;
                        default:
                            control = new TextBox();
                            break;
                    }

                    // The editor is sized to the cell; the redirect cases above return before
                    // reaching this point and supply no control.
                    control.Bounds = cell.CellBounds;
                    cell.Control = (Control)control;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the console, not rethrown.
                Console.WriteLine("Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Lets through control keys, digits and '.', and blocks every other key. A '.' is also
        /// blocked when the text already contains one, checked against the whole text.
        /// </summary>
        protected void Numeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar)
                && !char.IsDigit(e.KeyChar)
                && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

            // only allow one decimal point
            if (e.KeyChar == '.'
                && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        private void previousYearDeductiblesWelvavelControl_CellEditValidating(object sender, EventArgs e)
        {
            var cell = e as CellEditEventArgs;

            // A true result from the view model cancels the commit and returns focus to the
            // editor, so the user stays in the cell.
            if (cell != null
                && _viewModel.ValidateCellEntry(cell.Column.AspectName, cell.Value, cell.NewValue, true))
            {
                cell.Cancel = true;
                cell.Control.Focus();
            }
        }

        protected virtual void previousYearDeductiblesWelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e != null)
            {
                var cell = e;
                // The row object is cast directly, so each row must be an
                // InsPlanCoverageDeductibleAmounts.
                var ded = (InsPlanCoverageDeductibleAmounts)cell.RowObject;

                switch (cell.Column.AspectName)
                {
                    case "Deductibles":
                        if (ded.IsLegacy)
                        {
                            e.Cancel = true;
                            return;
                        }
                        break;
                    case "IndividualAnnualMet":
                        UpdateIndividualAnnualMet(cell, ded);
                        // NewValue is replaced with the stored, normalised amount, so the grid
                        // shows what the row now holds.
                        e.NewValue = ded.IndividualAnnualMet;
                        break;
                    case "FamilyAnnualMet":
                        e.NewValue = ded.FamilyAnnualMet = FormatDecimalValue(cell);
                        break;
                }
            }
        }

        /// <summary>
        /// Family Met is shifted by the same amount as Individual Met and floored at 0. For
        /// example, individual 100 and family 300 with a new value of 150 gives a difference of 50,
        /// so family becomes 350. Individual 100 and family 60 with a new value of 0 gives a
        /// difference of -100, so family becomes -40 and is clamped to 0.
        /// </summary>
        private static void UpdateIndividualAnnualMet(CellEditEventArgs cell, InsPlanCoverageDeductibleAmounts dedAmounts)
        {
            var newMetVal = FormatDecimalValue(cell);
            var difference = newMetVal - dedAmounts.IndividualAnnualMet;

            dedAmounts.IndividualAnnualMet = newMetVal;
            dedAmounts.FamilyAnnualMet += difference;
            if (dedAmounts.FamilyAnnualMet < 0)
                dedAmounts.FamilyAnnualMet = 0;
        }

        /// <summary>
        /// On a cancelled edit, NewValue is cleared and the old value is returned; a null old value
        /// converts to 0. Otherwise NewValue, which must be non-null, is parsed in the current
        /// culture. Unparseable or non-positive input becomes 0, so "abc" gives 0, "-5" gives 0 and
        /// "12.345" gives 12.345 with no rounding.
        /// </summary>
        protected static decimal FormatDecimalValue(CellEditEventArgs cell)
        {
            if (cell.Cancel)
            {
                cell.NewValue = null;
                return Convert.ToDecimal(cell.Value);
            }
            decimal newVal;
            if (!decimal.TryParse(cell.NewValue.ToString(), out newVal))
                newVal = 0;
            return newVal > 0 ? newVal : 0;
        }

        protected virtual void previousYearDeductiblesWelvavelControl_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (sender == null || e == null || e.Cancel)
                return;

            // This passes the view model's selected deductible, set on selection change, rather
            // than e.RowObject.
            _viewModel.AddItem(_viewModel.SelectedPreviousYearDeductible);
			EditFinished?.Invoke(this, e);
		}
        
        private void EditDeductiblesBtn_Click(object sender, EventArgs e)
        {
            EditRow();
        }

        /// <summary>
        /// Starts editing the selected row's Individual Met cell and does nothing when no row is
        /// selected. The edit still goes through CellEditStarting, which cancels it in carrier
        /// view.
        /// </summary>
        public void EditRow()
        {
            if (previousYearWelvavelControl.SelectedItem != null)
            {
                previousYearWelvavelControl.EditSubItem(previousYearWelvavelControl.SelectedItem, individualAnnualMetColumn.Index); 
            }
        }

        public void AddRow()
        {
        }

        public void DeleteRow()
        {
        }

        /// <summary>
        /// Redraws each row from its object before the base refresh, so values written directly
        /// into row objects show up.
        /// </summary>
        public override void Refresh()
        {
            foreach (var item in previousYearWelvavelControl.ListViewItems)
            {
                previousYearWelvavelControl.RefreshItem(item);
            }
            base.Refresh();
        }
    }
}
