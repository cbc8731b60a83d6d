/*
 * Shows the current year's deductible rows in a grid, with Add, Edit and Delete buttons, and keeps
 * the grid in step with an IInsuranceMaxAndDedViewModel. Bind must run before any button or cell
 * event, because almost every handler reads _viewModel. An edit runs through the grid's events in
 * order: CellEditStarting picks an editor or sends focus to another cell, CellEditValidating asks
 * the view model, CellEditFinishing writes the parsed value into the row and passes it to AddItem,
 * and CellEditFinished clears the edit-in-progress flag and raises EditFinished. Maximum rows are
 * handled along the same selection, add and delete paths, told apart by which cast succeeds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Welvavel;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Controls
{
    public partial class DeductiblesCurrentYearCtrl : UserControl, IMaxDedControl
    {
        #region Private Variables
        /// <summary>
        /// One ToolTip instance serves all three buttons. The constructor sets its timings and
        /// texts, and the mouse-move handler shows and hides it by hand.
        /// </summary>
        protected readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Button whose tooltip is on screen now, or null. It lets the mouse-move handler show a
        /// tooltip once when the pointer enters a button, not on every move inside it.
        /// </summary>
        protected Control _currentToolTipControl = null;
        protected IInsuranceMaxAndDedViewModel _viewModel;
        /// <summary>
        /// Row most recently created by AddRow. CellEditFinishing uses it to remove that row again
        /// when its description edit is cancelled while the description is still blank.
        /// </summary>
        private InsPlanCoverageDeductibleAmounts _deductibleToAdd;
        private InsPlanCoverageMaximumAmounts _maximumToAdd;
        /// <summary>
        /// Set by Escape in the description editor and read once by CellEditValidating, which then
        /// hands the cancel to the view model and skips validation.
        /// </summary>
        protected bool _cancelKeyWasPressed = false;
        #endregion

        /// <summary>
        /// Raised after each finished cell edit, with the grid's CellEditEventArgs as the
        /// arguments.
        /// </summary>
        public event EventHandler<EventArgs> EditFinished;

        #region Bind
        /// <summary>
        /// Assigns viewmodel to window.
        /// </summary>
        /// <param name="viewModel">a deduxtible view model for window</param>
        public virtual void Bind(IInsuranceMaxAndDedViewModel viewModel)
        {
            // The steps below depend on this order: every following call reads _viewModel, and the
            // columns must be made read-only or hidden before rows are shown.
            _viewModel = viewModel;
            SetUpViewMode();
            HideMetColumnsIfInCarrierMode();
            UpdateColumnHeaderTextIfInformationOnly();

            currentYearWelvavelControl.ClearObjects();
            // The grid is filled from the carrier-filtered deductible list, and the same list is
            // reloaded whenever the view model reports a change to CurrentYearDeductibles.
            currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearDeductiblesForCarrier);

            // From here on, view-model changes reach the grid through ViewModel_PropertyChanged.
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            SetEditButtonEnabledState();
        }

        /// <summary>
        /// Used when accessing the window through the claim windows
        /// </summary>
        internal void EnableClaimDedMode()
        {
            // In claim mode every visible column starts read-only, then only the three Met columns
            // are made editable again. Users can record amounts met but cannot change required
            // amounts or descriptions.
            foreach (OLVColumn item in currentYearWelvavelControl.Columns)
            {
                item.IsEditable = false;
            }
            individualAnnualMetColumn.IsEditable = true;
            individualLifetimeMetColumn.IsEditable = true;
            familyAnnualMetColumn.IsEditable = true;

            // Hiding the buttons also turns off AddRow and DeleteRow, because both return at once
            // when their button is not Visible.
            AddDeductiblesBtn.Visible = false;
            AddDeductiblesBtn.Enabled = false;

            DeleteDeductiblesBtn.Visible = false;
            DeleteDeductiblesBtn.Enabled = false;
        }

        protected void UpdateColumnHeaderTextIfInformationOnly()
        {
            // Each header is passed through the view model, which decides whether to add an
            // asterisk, so the result depends on the view model and not on this control.
            individualAnnualMetColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualAnnualMetColumn.Text);
            individualAnnualRequiredColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualAnnualRequiredColumn.Text);
            individualLifetimeMetColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualLifetimeMetColumn.Text);
            individualLifetimeRequiredColumn.Text = _viewModel.AddColumnHeaderAsterisk(individualLifetimeRequiredColumn.Text);
            familyAnnualMetColumn.Text = _viewModel.AddColumnHeaderAsterisk(familyAnnualMetColumn.Text);
            familyAnnualRequiredColumn.Text = _viewModel.AddColumnHeaderAsterisk(familyAnnualRequiredColumn.Text);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two property names are handled; any other change is ignored here.
            switch (e.PropertyName)
            {
                case "CurrentYearDeductibleEditInProgress":
                    // Re-reads the edit and delete flags so the buttons follow the view model's
                    // edit state.
                    SetEditButtonEnabledState();
                    break;

                case "CurrentYearDeductibles":
                    // The grid is cleared and refilled rather than updated in place, so the
                    // current selection is lost.
                    currentYearWelvavelControl.ClearObjects();
                    currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearDeductiblesForCarrier);
                    break;
            }
        }

        /// <summary>
        /// Disables cell editing when the view model is not in edit mode.
        /// </summary>
        protected void SetUpViewMode()
        {
            // In read-only mode the four cell-edit handlers are detached and every visible column
            // is made non-editable, so double-clicking a cell does nothing.
            if (!_viewModel.IsEditMode)
            {
                currentYearWelvavelControl.CellEditStarting -= CurrentYearWelvavelControl_CellEditStarting;
                currentYearWelvavelControl.CellEditValidating -= currentYearWelvavelControl_CellEditValidating;
                currentYearWelvavelControl.CellEditFinishing -= currentYearWelvavelControl_CellEditFinishing;
                currentYearWelvavelControl.CellEditFinished -= currentYearWelvavelControl_CellEditFinished;

                foreach (OLVColumn item in currentYearWelvavelControl.Columns)
                {
                    item.IsEditable = false;
                }
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// class constructor
        /// </summary>
        public DeductiblesCurrentYearCtrl()
        {
            // Turning off the grid's temporary text box must happen after InitializeComponent has
            // created the grid. CellEditStarting supplies its own editors.
            InitializeComponent();
            currentYearWelvavelControl.UseTempTextBoxForCellEditting = false;
            ConstructorFollowOn();
        }

        private void ConstructorFollowOn()
        {
            InitTooltips();
            // This overrides the designer, which had ShowCommandMenuOnRightClick set to true.
            TurnOffColumnHeaderMenuOnRightClick(currentYearWelvavelControl);
        }

        protected void HideMetColumnsIfInCarrierMode()
        {
            // When ViewByPatient is false, the required columns move to display positions 2 and 3
            // and the three Met columns are hidden. RebuildColumns then applies the new visibility
            // to the grid.
            if (!_viewModel.ViewByPatient)
            {
                individualAnnualMetColumn.DisplayIndex = 4;
                individualLifetimeMetColumn.DisplayIndex = 5;
                familyAnnualMetColumn.DisplayIndex = 6;
                individualLifetimeRequiredColumn.DisplayIndex = 2;
                familyAnnualRequiredColumn.DisplayIndex = 3;
                individualAnnualMetColumn.IsVisible = false;
                individualLifetimeMetColumn.IsVisible = false;
                familyAnnualMetColumn.IsVisible = false;
                currentYearWelvavelControl.RebuildColumns();
            }
        }

        protected virtual void InitTooltips()
        {
            // Timings are set first so they apply to the texts assigned below.
            InitTooltipSettings();
            _toolTip.SetToolTip(AddDeductiblesBtn, "Add new Deductible type (Alt + A)");
            _toolTip.SetToolTip(EditDeductiblesBtn, "Edit Deductible (Alt + E)");
            _toolTip.SetToolTip(DeleteDeductiblesBtn, "Delete selected Deductible type and all amounts (Alt + D)");
            descriptionColumn.ToolTipText = "Deductibles (Alt + L)";
        }

        protected void InitTooltipSettings()
        {
            // Values are milliseconds: a tooltip appears after 1 s, stays 5 s, and takes 0.5 s to
            // reappear when moving between controls. ShowAlways lets it show even when the form is
            // not active.
            _toolTip.AutoPopDelay = 5000;
            _toolTip.InitialDelay = 1000;
            _toolTip.ReshowDelay = 500;
            _toolTip.ShowAlways = true;
        }


        protected void InitColumnSort(WelvavelControl davControl)
        {
            // Sorts ascending on the invisible HiddenSort column, the key that AddRow builds for
            // new rows.
            davControl.PrimarySortColumn = hiddenSortColumn;
            davControl.PrimarySortOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        protected virtual void TurnOffColumnHeaderMenuOnRightClick(WelvavelControl davControl)
        {
            // All four right-click menu and column-chooser behaviours are switched off on the
            // given grid.
            davControl.ShowFilterMenuOnRightClick = false;
            davControl.ShowCommandMenuOnRightClick = false;
            davControl.SelectColumnsOnRightClick = false;
            davControl.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.None;
        }

        /// <summary>
        /// Event handler to populate the tooltips
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentYearDeductiblesWelvavelControl_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            ShowFullTextToolTip(sender, e);
        }

        /// <summary>
        /// This function displays a full text tooltip whenever the cell text becomes truncated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowFullTextToolTip(object sender, ToolTipShowingEventArgs e)
        {
            // The sender is cast to ObjectListView, so this handler only works on grids derived
            // from it. The Graphics object is disposed at the end of the using block.
            using (Graphics graphics = ((ObjectListView)sender).CreateGraphics())
            {
                // Compares the rendered text width with the column width. For example, text that
                // measures 90 pixels in a 60-pixel column counts as truncated.
                bool truncated = graphics.MeasureString(e.SubItem.Text, e.SubItem.Font).Width > e.Column.Width;

                if (truncated)
                {
                    // For text that fits, e.Text is left as the grid set it.
                    e.Text = e.SubItem.Text;
                }
            }
        }

        protected virtual void SetEditButtonEnabledState()
        {
            // Every button needs IsEditMode. Edit and Delete also need their own view-model flag,
            // so in read-only mode all three are disabled.
            EditDeductiblesBtn.Enabled = _viewModel.CurrentYearDeductibleTabEditButtonEnabled && _viewModel.IsEditMode;
            DeleteDeductiblesBtn.Enabled = _viewModel.CurrentYearDeductibleTabDeleteButtonEnabled && _viewModel.IsEditMode;
            AddDeductiblesBtn.Enabled = _viewModel.IsEditMode;
        }
        #endregion

        #region Events
        #region Control Event Handler - SelectedIndex
        private void currentYearDeductiblesWelvavelControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // GetDeductibleFromWelvavelControl returns null when the selected row is not a
            // deductible (its cast fails) or the grid is empty. The selection is then offered to
            // the view model as a maximum, and the as-cast gives null if it is neither.
            if (GetDeductibleFromWelvavelControl() == null)
            {
                _viewModel.SelectedCurrentYearMaximum = currentYearWelvavelControl.SelectedObject as InsPlanCoverageMaximumAmounts;
            }
            else
            {
                _viewModel.SelectedCurrentYearDeductible = currentYearWelvavelControl.SelectedObject as InsPlanCoverageDeductibleAmounts;
            }

            // Refreshed after the view model has the new selection, because the edit and delete
            // flags may depend on it.
            SetEditButtonEnabledState();
        }
        #endregion

        #region Control Event Handler - Delete
        private void DeleteDeductiblesBtn_Click(object sender, EventArgs e)
        {
            DeleteRow();
        }

        /// <summary>
        /// This method is invoked by the delete button click event and when the user
        /// is in edit mode invokes the DeleteValidation method for the selected deductible
        /// </summary>
        public void DeleteRow()
        {
            // In claim mode the Delete button is hidden, so this entry point, the button click
            // included, does nothing.
            if (!DeleteDeductiblesBtn.Visible)
            {
                return;
            }

            // Each lookup falls back to the last row in display order when nothing is selected,
            // and yields null when the row is of the other type.
            InsPlanCoverageDeductibleAmounts deduct = GetDeductibleFromWelvavelControl();
            InsPlanCoverageMaximumAmounts max = GetMaximumFromWelvavelControl();

            // A maximum row is deleted only when the maximum delete flag is set. The grid is then
            // refilled with the maximum list, not the deductible list.
            if (max != null && _viewModel.CurrentYearMaximumTabDeleteButtonEnabled)
            {
                _viewModel.DeleteValidation(max);
                currentYearWelvavelControl.ClearObjects();
                currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearMaximumsForCarrier);
            }
            else if (_viewModel.CurrentYearDeductibleTabDeleteButtonEnabled)
            {
                // The deductible list is reloaded even when no deductible could be read, so the
                // grid always matches the view model afterwards.
                if (deduct != null)
                {
                    _viewModel.DeleteValidation(deduct);
                }

                currentYearWelvavelControl.ClearObjects();
                currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearDeductiblesForCarrier);
            }

            // Selects the first row after the reload. This runs even when neither branch above
            // ran.
            currentYearWelvavelControl.SelectedIndex = 0;
        }
        #endregion
        #region Control Event Handler - Add
        private void AddDeductiblesBtn_Click(object sender, EventArgs e)
        {
            AddRow();
        }

        /// <summary>
        /// This event handler method will be invoked when the Add Deductibles button is clicked.
        /// A new deductible or maximum object is created using the viewmodel's properties.
        /// This object is added to the current year welvavel control and after the INotifyPropertyChanged
        /// event is fired, the grid will become updated automatically. The logic in setting the selected
        /// index is to eventually invoke the editor cell for the new editable cell
        /// </summary>
        public void AddRow()
        {
            // In claim mode the Add button is hidden, so adding rows is turned off there as well.
            if (!AddDeductiblesBtn.Visible) { return; }

            // Gets the deductible or maximum based on the user's currently selected index.
            InsPlanCoverageDeductibleAmounts deduct = GetDeductibleFromWelvavelControl();
            // Only one of the two lookups can return a row, because the same object cannot cast to
            // both types. Both are null for an empty grid, which creates a deductible.
            InsPlanCoverageMaximumAmounts max = GetMaximumFromWelvavelControl();

            // If the max is not null then make sure to insert a new max and not a dedductible.
            bool maxTabIsSelected = max != null;

            // Insert our item after current position
            int index = currentYearWelvavelControl.SelectedIndex + 1;

            ///Logic to determine if the current selection is "locked" at the bottom
            if (index == 0 && currentYearWelvavelControl.GetObjectCount() != 0)
            {
                // An empty grid is skipped, because GetLastItemInDisplayOrder has no row to
                // return.
                index = currentYearWelvavelControl.IndexOfObject(currentYearWelvavelControl.GetLastItemInDisplayOrder().RowObject) + 1;
            }

            // Add the new item at the desired position.
            if (maxTabIsSelected)
            {
                // Create a new Max object.
                _maximumToAdd = new InsPlanCoverageMaximumAmounts
                {
                    HiddenSort = max?.HiddenSort + "a",
                    IsCurrentYear = true,
                    PlanId = _viewModel.CarrierId,
                    InsuredId = _viewModel.InsuredId,
                    PatientId = _viewModel.PatientId
                };

                // Inserted into the grid only. The view model sees the new row when
                // CellEditFinishing calls AddItem, unless that edit is cancelled.
                currentYearWelvavelControl.InsertObjectsAt(index, new[] { _maximumToAdd });

                // Positions the newly added row after this
                index = currentYearWelvavelControl.IndexOfObject(_maximumToAdd);

                // Ensures the new row is visible
                currentYearWelvavelControl.EnsureModelVisible(_maximumToAdd);
            }
            else
            {
                // Create a new Deductible object.
                _deductibleToAdd = new InsPlanCoverageDeductibleAmounts
                {
                    HiddenSort = deduct?.HiddenSort + "a",
                    IsCurrentYear = true,
                    PlanId = _viewModel.CarrierId,
                    InsuredId = _viewModel.InsuredId,
                    PatientId = _viewModel.PatientId
                };

                // With nothing selected, SelectedIndex is -1, so index starts at 0. With rows
                // present, the code above moves it after the last displayed row. The HiddenSort
                // key is the anchor row's key with "a" appended, so "3" becomes "3a". When there
                // is no anchor row, null plus "a" gives "a".
                currentYearWelvavelControl.InsertObjectsAt(index, new[] { _deductibleToAdd });

                // Positions the newly added row after this
                index = currentYearWelvavelControl.IndexOfObject(_deductibleToAdd);

                // Ensures the new row is visible
                currentYearWelvavelControl.EnsureModelVisible(_deductibleToAdd);
            }

            // Sets the index in the welvavel control so we automatically go into edit mode.
            currentYearWelvavelControl.SelectedIndex = index;
            // Starts editing the description cell (subitem 0) of the new row, which runs
            // CurrentYearWelvavelControl_CellEditStarting.
            currentYearWelvavelControl.EditSubItem(currentYearWelvavelControl.SelectedItem, 0);
        }
        #endregion
        #region Control Event Handler - Tooltip
        /// <summary>
        /// The event handlers and logic to make the buttons' tooltip show if the cursor
        /// is sitting over the button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void currentYearTabPage_MouseMove(object sender, MouseEventArgs e)
        {
            // The pointer location is tested against each button's Bounds.
            Control control = IsButtonForTooltip(e.Location);

            if (control != null)
            {
                // A tooltip is shown only on entering a button. Moving inside a button that
                // already has its tooltip showing does nothing.
                if (_currentToolTipControl == null)
                {
                    string Name = _toolTip.GetToolTip(control);
                    // Pauses the calling thread for 750 ms before showing. The tooltip then
                    // appears at the button's bottom-right offset for 4 seconds.
                    System.Threading.Thread.Sleep(750);
                    _toolTip.Show(Name, control, control.Width, control.Height, 4000);
                    _currentToolTipControl = control;
                }
            }
            else
            {
                if (_currentToolTipControl != null)
                {
                    // The current tooltip is hidden when the pointer leaves all three buttons, and
                    // the tracker is reset so the next entry shows again.
                    _toolTip.Hide(_currentToolTipControl);
                }

                _currentToolTipControl = null;
            }
        }

        protected virtual Control IsButtonForTooltip(Point location)
        {
            // Checked in the order Add, Edit, Delete, and the first match wins. Null means the
            // point is over no button.
            if (AddDeductiblesBtn.Bounds.Contains(location))
            {
                return AddDeductiblesBtn;
            }

            if (EditDeductiblesBtn.Bounds.Contains(location))
            {
                return EditDeductiblesBtn;
            }

            if (DeleteDeductiblesBtn.Bounds.Contains(location))
            {
                return DeleteDeductiblesBtn;
            }

            return null;
        }
        #endregion
        #region Control Event Handler - CellEdit
        /// <summary>
        /// Event handler when the user starts editing a cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void CurrentYearWelvavelControl_CellEditStarting(object sender, EventArgs e)
        {
            //Prevent dte-33154
            _cancelKeyWasPressed = false;
            // Raising this flag before the editor opens lets the view model change button states
            // while the edit runs.
            _viewModel.CurrentYearDeductibleEditInProgress = true;
            ((e as CellEditEventArgs).Control as TextBox).MaxLength = 14; //This doesn't seem to work in the constructor.

            // Any exception in choosing the editor, such as the deductible cast below failing on a
            // maximum row, is caught and only written to the console. The grid then keeps its
            // default editor.
            try
            {
                CellEditEventArgs cell = e as CellEditEventArgs;

                if (cell != null)
                {
                    Control editControl;

                    switch (cell.Column.AspectName)
                    {
                        case "Description":
                            // Subitem number used for Shift navigation back to the previous row.
                            // It is 6 when the Met columns are shown and 5 when they are hidden,
                            // so it follows the column count.
                            int lifetimeMetColNum = _viewModel.ViewByPatient ? 6 : 5;
                            int lifetimeReqColNum = 1;
                            InsPlanCoverageDeductibleAmounts rowItem = (InsPlanCoverageDeductibleAmounts)cell.RowObject;
                            // Permanent and legacy rows cannot have their description edited. With
                            // Shift held the edit moves backward: from the first row to subitem 1
                            // of the same row, otherwise to the previous row's subitem given
                            // above.
                            if (rowItem.IsPermanent || rowItem.IsLegacy)
                            {
                                if (ModifierKeys == Keys.Shift)
                                {
                                    if (cell.ListViewItem.Index == 0)
                                    {
                                        currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum);
                                    }
                                    else
                                    {
                                        OLVListItem prevItem = currentYearWelvavelControl.GetPreviousItem(cell.ListViewItem);
                                        currentYearWelvavelControl.EditSubItem(prevItem, lifetimeMetColNum);
                                    }
                                    return;
                                }
                            }

                            // Without Shift, editing a permanent or legacy description jumps
                            // forward to subitem 1 of the same row.
                            if (rowItem.IsPermanent || rowItem.IsLegacy)
                            {
                                currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum);
                                return;
                            }

                            //this needs to bedone sometime before the Control assignment below

                            cell.AutoDispose = false;
                            editControl = new TextBox();
                            // The description editor blocks four special characters, and it is the
                            // only editor that records Escape for CellEditValidating.
                            editControl.KeyPress += SpecialCharacter_KeyPress;
                            editControl.PreviewKeyDown += Control_PreviewKeyDown;
                            (editControl as TextBox).MaxLength = 14;
                            // A null description starts as an empty box rather than the text of
                            // null.
                            editControl.Text = cell.Value != null ? cell.Value.ToString() : string.Empty;
                            break;

                        case "FamilyAnnualMet":
                        case "IndividualAnnualMet":
                            // When ViewByPatient is false the Met columns are hidden, so an edit
                            // reaching them is sent to subitem 1 of this row, or with Shift to
                            // subitem 3 of the previous row.
                            if (!_viewModel.ViewByPatient)
                            {
                                int lifetimeReqColNum1 = 1;
                                int annualReqColNum = 3;
                                if (ModifierKeys == Keys.Shift)
                                {
                                    if (cell.ListViewItem.Index == 0)
                                    {
                                        currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum1);
                                    }
                                    else
                                    {
                                        OLVListItem prevItem = currentYearWelvavelControl.GetPreviousItem(cell.ListViewItem);
                                        currentYearWelvavelControl.EditSubItem(prevItem, annualReqColNum);
                                    }
                                    return;
                                }

                                currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum1);
                                return;
                            }
                            else
                            {
                                // When viewing by patient, the Met cells get the same numeric
                                // editor as the required amounts.
                                editControl = SetupEditControlForCell(cell);
                                break;
                            }

                        case "IndividualLifetimeMet":
                            if (!_viewModel.ViewByPatient)
                            {
                                // Same redirect as above for the lifetime Met column, using
                                // subitem 3 forward and subitem 5 on the previous row.
                                int lifetimeReqColNum2 = 3;
                                int annualReqColNum2 = 5;
                                if (ModifierKeys == Keys.Shift)
                                {
                                    if (cell.ListViewItem.Index == 0)
                                    {
                                        currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum2);
                                    }
                                    else
                                    {
                                        OLVListItem prevItem = currentYearWelvavelControl.GetPreviousItem(cell.ListViewItem);
                                        currentYearWelvavelControl.EditSubItem(prevItem, annualReqColNum2);
                                    }
                                    return;
                                }
                                currentYearWelvavelControl.EditSubItem(cell.ListViewItem, lifetimeReqColNum2);
                                return;
                            }
                            else
                            {
                                editControl = SetupEditControlForCell(cell);
                                break;
                            }

                        case "IndividualAnnualRequired":
                        case "IndividualLifetimeRequired":
                        case "FamilyAnnualRequired":
                            // All required-amount cells share the numeric editor: at most 9
                            // characters, digits and one decimal point.
                            editControl = SetupEditControlForCell(cell);
                            break;

                        default:
                            // Any other column gets a plain text box with no key filtering.
                            editControl = new TextBox();
                            break;
                    }

                    // The custom editor takes the cell's bounds and replaces the grid's default
                    // editor for this edit.
                    editControl.Bounds = cell.CellBounds;
                    cell.Control = editControl;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message);
            }
        }

        private Control SetupEditControlForCell(CellEditEventArgs cell)
        {
            // Shortcuts are turned off so pasting cannot get past the key filter in
            // Numeric_KeyPress.
            TextBox control = new TextBox();
            control.ShortcutsEnabled = false;
            control.MaxLength = 9;
            control.KeyPress += Numeric_KeyPress;
            //Fix Broken 13302
            if (string.IsNullOrWhiteSpace(Convert.ToDecimal(cell.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)))
            {
                control.Text = "0.00";
            }
            else
            {
                // The current value is shown with two decimals, so 12.5 appears as "12.50".
                control.Text = string.Format("{0:0.00}", cell.Value);
            }

            return control;
        }

        protected void Control_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Only Escape sets the flag. It is cleared at the start of the next edit or once
                // CellEditValidating has handled it.
                _cancelKeyWasPressed = true;
            }
        }

        protected void SpecialCharacter_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The four characters are blocked from typing; every other key passes.
            if (e.KeyChar == '*' || e.KeyChar == '!' || e.KeyChar == '@' || e.KeyChar == '#')
            {
                e.Handled = true;
            }
        }

        protected void Numeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allow only one decimal point.
            if (!char.IsControl(e.KeyChar) &&   // no restrictions on control char keys
                !char.IsDigit(e.KeyChar) &&     // decimal
                e.KeyChar != '.')               // allow only one decimal point
            {
                // Control characters such as Backspace still get through. Letters and symbols
                // other than '.' are dropped.
                e.Handled = true;
            }

            // A second '.' is refused when the box already holds one, so "12.5" cannot become
            // "12.5.".
            if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
            {
                e.Handled = true;
            }
        }

        protected virtual void currentYearWelvavelControl_CellEditValidating(object sender, EventArgs e)
        {
            //Prevent dte-33154
            if (_cancelKeyWasPressed)
            {
                // On Escape, the cancel is handed to the view model and no validation runs. The
                // flag is cleared so the next edit is validated.
                _viewModel.HandleViewCancel();
                _cancelKeyWasPressed = false;
                return;
            }

            CellEditEventArgs cell = e as CellEditEventArgs;
            // A true result from ValidateCellEntry stops the edit from finishing, and focus goes
            // back to the editor so the user can correct the entry.
            if (cell != null && _viewModel.ValidateCellEntry(cell.Column.AspectName, cell.Value, cell.NewValue, true))
            {
                cell.Cancel = true;
                cell.Control.Focus();
            }
        }

        protected virtual void currentYearWelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e != null)
            {
                CellEditEventArgs cell = e;
                // The row is cast to a deductible, so this handler assumes deductible rows. A
                // maximum row would throw here.
                InsPlanCoverageDeductibleAmounts dedAmounts = (InsPlanCoverageDeductibleAmounts)e.RowObject;

                switch (cell.Column.AspectName)
                {
                    case "IndividualAnnualRequired":
                        // The parsed amount goes to both the row and the grid's NewValue, so the
                        // cell shows the cleaned value, such as 0 for a negative entry.
                        e.NewValue = dedAmounts.IndividualAnnualRequired = FormatDecimalValue(cell);
                        break;

                    case "IndividualAnnualMet":
                        // Changing the annual Met amount also moves the lifetime and family Met
                        // amounts by the same difference.
                        UpdateIndividualAnnualMet(cell, dedAmounts);
                        e.NewValue = dedAmounts.IndividualAnnualMet;
                        break;

                    case "IndividualLifetimeRequired":
                        e.NewValue = dedAmounts.IndividualLifetimeRequired = FormatDecimalValue(cell);
                        break;

                    case "IndividualLifetimeMet":
                        e.NewValue = dedAmounts.IndividualLifetimeMet = FormatDecimalValue(cell);
                        break;

                    case "FamilyAnnualRequired":
                        e.NewValue = dedAmounts.FamilyAnnualRequired = FormatDecimalValue(cell);
                        break;

                    case "FamilyAnnualMet":
                        e.NewValue = dedAmounts.FamilyAnnualMet = FormatDecimalValue(cell);
                        break;

                    case "Description":
                        // Legacy descriptions are never saved. The edit is cancelled, which also
                        // skips AddItem below.
                        if (dedAmounts.IsLegacy)
                        {
                            cell.Cancel = true;
                            break;
                        }

                        if (cell.Cancel)
                        {
                            //if no data was entered before escape, remove deduct with empty description
                            if (string.IsNullOrWhiteSpace((string)cell.Value))
                            {
                                // Escape on a description that was blank before the edit removes
                                // the row AddRow created, reloads the grid, clears the edit flag
                                // and selects the first row.
                                _viewModel.CancelItem(_deductibleToAdd);
                                currentYearWelvavelControl.ClearObjects();
                                currentYearWelvavelControl.AddObjects(_viewModel.CurrentYearDeductiblesForCarrier);
                                _viewModel.CurrentYearDeductibleEditInProgress = false;
                                currentYearWelvavelControl.SelectedIndex = 0;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace((string)cell.NewValue)
                                    && string.CompareOrdinal(dedAmounts.Description, (string)cell.NewValue) != 0)
                        {
                            // We're dealing with a new or changed value. Mark it for sending to the server.
                            dedAmounts.Description = (string)cell.NewValue;
                        }
                        // A blank new description, or one equal to the stored text by ordinal
                        // comparison, leaves the row unchanged. AddItem below still runs unless
                        // the edit was cancelled.
                        break;
                }

                if (!cell.Cancel)
                {
                    // Every edit that was not cancelled hands the whole row to the view model,
                    // whether it is new or already known.
                    _viewModel.AddItem(dedAmounts);
                }
            }
        }

        private static void UpdateIndividualAnnualMet(CellEditEventArgs cell, InsPlanCoverageDeductibleAmounts dedAmounts)
        {
            // Worked example: annual met 100, lifetime met 300, family met 250; entering 40 gives
            // a difference of -60, so lifetime becomes 240 and family 190.
            decimal newDed = FormatDecimalValue(cell);
            decimal diff = newDed - dedAmounts.IndividualAnnualMet;
            dedAmounts.IndividualAnnualMet = newDed;
            dedAmounts.IndividualLifetimeMet += diff;
            dedAmounts.FamilyAnnualMet += diff;

            // Each total is clamped so it never goes below 0. For example, lifetime met 30 with a
            // difference of -60 becomes 0, not -30.
            if (dedAmounts.IndividualLifetimeMet < 0)
            {
                dedAmounts.IndividualLifetimeMet = 0;
            }

            if (dedAmounts.FamilyAnnualMet < 0)
            {
                dedAmounts.FamilyAnnualMet = 0;
            }
        }


        protected static decimal FormatDecimalValue(CellEditEventArgs cell)
        {
            // On cancel, NewValue is cleared and the old value is returned. Convert.ToDecimal
            // turns a null old value into 0.
            if (cell.Cancel)
            {
                cell.NewValue = null;
                return Convert.ToDecimal(cell.Value);
            }

            // A negative entry is stored as 0. A blank entry, or text that is not a number such
            // as a lone ".", becomes 0, not null.
            decimal newVal;
            if (!decimal.TryParse(cell.NewValue.ToString(), out newVal))
                newVal = 0;
            // The result is never below 0, so -5 gives 0. Values are not rounded: 12.345 stays
            // 12.345 and only the display shows two decimals.
            return newVal > 0 ? newVal : 0;
        }

        protected virtual void currentYearWelvavelControl_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (sender == null || e == null)
            {
                return;
            }

            // Clearing the flag lets the view model re-enable buttons. Subscribers to EditFinished
            // are notified after that.
            _viewModel.CurrentYearDeductibleEditInProgress = false;
            EditFinished?.Invoke(this, e);
        }
        #endregion
        #region WelvavelControl - EditRow
        private void EditDeductiblesBtn_Click(object sender, EventArgs e)
        {
            EditRow();
        }

        /// <summary>
        /// For a given deductible in the welvavel control, initiate the editing mode for a single, selected cell.
        /// </summary>
        public void EditRow()
        {
            if (currentYearWelvavelControl.SelectedItem != null)
            {
                // In normal mode editing starts at the individual annual required cell. In claim
                // mode, where Add is hidden, it starts at the individual annual Met cell, one of
                // the three cells left editable.
                currentYearWelvavelControl.EditSubItem(
                    currentYearWelvavelControl.SelectedItem,
                    AddDeductiblesBtn.Visible
                        ? individualAnnualRequiredColumn.Index
                        : individualAnnualMetColumn.Index);
            }
        }
        #endregion
        #endregion
        #region Utility Methods
        private InsPlanCoverageDeductibleAmounts GetDeductibleFromWelvavelControl()
        {
            try
            {
                // The cast throws when the row is a maximum, and the empty catch turns that into
                // null.
                if (currentYearWelvavelControl.SelectedObject != null)
                {
                    return (InsPlanCoverageDeductibleAmounts)currentYearWelvavelControl.SelectedObject;
                }

                if (currentYearWelvavelControl.GetObjectCount() != 0)
                {
                    // With no selection, the last row in display order is used. AddRow relies on
                    // this to add after the bottom row.
                    return (InsPlanCoverageDeductibleAmounts)currentYearWelvavelControl.GetLastItemInDisplayOrder().RowObject;
                }
            }
            catch { }

            return null;
        }

        private InsPlanCoverageMaximumAmounts GetMaximumFromWelvavelControl()
        {
            try
            {
                // Mirror of the deductible lookup: null when the selected or last row is not a
                // maximum, or the grid is empty.
                if (currentYearWelvavelControl.SelectedObject != null)
                {
                    return (InsPlanCoverageMaximumAmounts)currentYearWelvavelControl.SelectedObject;
                }

                if (currentYearWelvavelControl.GetObjectCount() != 0)
                {
                    return (InsPlanCoverageMaximumAmounts)currentYearWelvavelControl.GetLastItemInDisplayOrder().RowObject;
                }
            }
            catch { }

            return null;
        }

        public override void Refresh()
        {
            // Each row is redrawn from its model object first, so amounts changed in code show
            // before the control itself repaints.
            foreach (var obj in currentYearWelvavelControl.ListViewItems)
            {
                currentYearWelvavelControl.RefreshItem(obj);
            }

            base.Refresh();
        }
        #endregion
    }
}
