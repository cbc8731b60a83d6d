/*
 * Shows coverage records in an editable grid and passes user actions to an
 * ICoverageTableViewModel. Bind must run before any handler that uses the view model without a
 * null check. It loads the one-time lists, sets visibility and enabling from the view model's
 * modes, fills the grid and subscribes to property changes. Command handlers ask the view model to
 * change its records, add or remove the models it returns in the grid, then call Update and redraw
 * only the objects Update returns. Cell editing swaps in a custom editor for each column and
 * writes the parsed value back through that column's PutValue.
 */
using Rallato.Common.Insurance;
using Rallato.Controls;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.Misc;
using Rallato.Controls.Welvavel;
using static Rallato.Controls.Welvavel.ObjectListView;
using Rallato.Controls.Selection;
using Brivino.Gui.Mvvm.WinForms;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ToolTipControl = Rallato.Controls.Welvavel.ToolTipControl;

namespace InsuranceCoverage.Views
{
    public partial class CoverageTableControl : UserControl
    {
        private ICoverageTableViewModel _viewModel;
        /// <summary>
        /// Both procedure columns share this one editor instance; it is created once and never
        /// disposed by the grid.
        /// </summary>
        private DropMenuSelectionTreeControl _dropMenuSelectionTree;
        /// <summary>
        /// These flags stop later Bind calls from adding the procedure list or the standard table
        /// names a second time.
        /// </summary>
        private bool _proceduresAssigned;
        private bool _standardTableAssigned;
        public CoverageTableControl()
        {
            InitializeComponent();
            CreateNewDropMenu();
            welvavelControl.UseTempTextBoxForCellEditting = false;
            // Rows are ordered by the hidden SortValue column rather than by any visible column.
            welvavelControl.PrimarySortColumn = SortCol;
            // A co-pay strictly between 0 and 1 is shown as a whole percent, so 0.25 shows as 25%.
            // Any other value, including exactly 1, is shown as currency, so 15 shows as $15.00 in
            // a US culture.
            CoPayCol.AspectToStringConverter = x =>
            {
                var value = (decimal)x;
                if (value > 0 && value < 1)
                {
                    return $"{value:P0}";
                }
                return $"{value:c}";
            };

            // Toggling the pre-auth checkbox counts as a cell edit for the view model.
            PreAuthCol.ValueChanged += PreAuthColOnValueChanged;
            // The SelectedIndexChanged handler ignores this because no view model is bound yet.
            ComboBoxCopaymentCalculationOption.SelectedIndex = 0;
        }

        private void PreAuthColOnValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The null check covers checkbox changes made before Bind has been called.
            _viewModel?.EditCell();
        }

        public void Bind(ICoverageTableViewModel viewModel)
        {
            _viewModel = viewModel;

            //This list will only ever get loaded once, never after a carrier has been selected
            if (!_proceduresAssigned)
            {
                _dropMenuSelectionTree.SetDataSource(_viewModel.ProcedureCodes.Cast<object>().ToList(), "ADACode", "Category", "DisplayDescription");
                _proceduresAssigned = true;
            }

            // If the non-default controls are hidden at the first Bind, the names are not loaded;
            // a later Bind with them shown can still load them.
            if (!_standardTableAssigned && !_viewModel.NonDefaultCoverageTableControlsAreHidden)
            {
                StandardCoverageTableCB.Items.AddRange(_viewModel.DefaultCoverageTableNames.ToArray());
                _standardTableAssigned = true;
            }

            // Every column, including the hidden sort column, is editable only in edit mode.
            foreach (OLVColumn col in welvavelControl.AllColumns)
            {
                col.IsEditable = _viewModel.IsEditMode;
            }

            BindingHelper.CreateBinding(this.AddButton.DataBindings, nameof(this.AddButton.Enabled), _viewModel, nameof(_viewModel.AddEnabled));

            BindingHelper.CreateBinding(this.DeleteButton.DataBindings, nameof(this.DeleteButton.Enabled), _viewModel, nameof(_viewModel.DeleteEnabled));

            BindingHelper.CreateBinding(this.Split3WayButton.DataBindings, nameof(this.Split3WayButton.Enabled), _viewModel, nameof(_viewModel.Split3WayEnabled));

            BindingHelper.CreateBinding(this.CopyRecordButton.DataBindings, nameof(this.CopyRecordButton.Enabled), _viewModel, nameof(_viewModel.CopyRecordEnabled));

            BindingHelper.CreateBinding(this.EditButton.DataBindings, nameof(this.EditButton.Enabled), _viewModel, nameof(_viewModel.EditEnabled));

            BindingHelper.CreateBinding(this.ClearButton.DataBindings, nameof(this.ClearButton.Enabled), _viewModel, nameof(_viewModel.ClearEnabled));

            // The standard table combo's enabled state follows CopyFromCarrierEnabled and has no
            // separate flag.
            BindingHelper.CreateBinding(this.StandardCoverageTableCB.DataBindings, nameof(this.StandardCoverageTableCB.Enabled), _viewModel, nameof(_viewModel.CopyFromCarrierEnabled));

            labelCoverageTable.Visible = !_viewModel.IsDefaultCoverageTableEditor;
            labelCoverageTable.Text = _viewModel.HeaderText;
            StandardCoverageTableCB.Visible = !_viewModel.IsDefaultCoverageTableEditor;
            LabelSelectStandardCoverageTable.Visible = !_viewModel.IsDefaultCoverageTableEditor;
            // Out-of-network tables show the copy-from-in-network pair instead of the carrier copy
            // pair. The default table editor hides both.
            buttonCopySelectCarrier.Visible = !_viewModel.IsOutOfNetwork && !_viewModel.IsDefaultCoverageTableEditor;
            labelSelectInsuranceToCopyFrom.Visible = !_viewModel.IsOutOfNetwork && !_viewModel.IsDefaultCoverageTableEditor;
            CopyFromInNetworkBtn.Visible = _viewModel.IsOutOfNetwork && !_viewModel.IsDefaultCoverageTableEditor;
            CopyFromInNetworkLbl.Visible = _viewModel.IsOutOfNetwork && !_viewModel.IsDefaultCoverageTableEditor;
            ComboBoxCopaymentCalculationOption.Visible = !_viewModel.IsDefaultCoverageTableEditor;
            CopayCalcLbl.Visible = !_viewModel.IsDefaultCoverageTableEditor;

            buttonCopySelectCarrier.Enabled = !_viewModel.IsOutOfNetwork && !_viewModel.IsDefaultCoverageTableEditor && _viewModel.CopyFromCarrierEnabled;
            CopyFromInNetworkBtn.Enabled = (_viewModel.IsOutOfNetwork && _viewModel.IsEditMode) && !_viewModel.IsDefaultCoverageTableEditor;
            ComboBoxCopaymentCalculationOption.Enabled = _viewModel.IsEditMode;
            // Setting the index raises SelectedIndexChanged, which writes the same option back
            // into the matching view model property.
            ComboBoxCopaymentCalculationOption.SelectedIndex = (int)(_viewModel.IsOutOfNetwork
                ? _viewModel.SelectedOONCopayOptionIndex : _viewModel.SelectedCopayOptionIndex);

            // This also resets the standard table combo to -1, which the combo's handler ignores.
            RefreshLoadedCoverageRecords();
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            ResetError();
        }

        /// <summary>
        /// Only these two properties need manual handling here; the enable flags reach the buttons
        /// through the data bindings created in Bind.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e == null) return;

            switch (e.PropertyName)
            {
                case nameof(_viewModel.CoverageRecords):
                    RefreshLoadedCoverageRecords();
                    break;
                case nameof(_viewModel.ErrorMessage):
                    ResetError();
                    break;
            }
        }

        public void RefreshLoadedCoverageRecords()
        {
            // Rebuilds the grid from the full collection instead of merging changes.
            welvavelControl.ClearObjects();
            welvavelControl.AddObjects(_viewModel.CoverageRecords);
            // Clearing the selection lets the user pick the same standard table again and still
            // raise SelectedIndexChanged.
            StandardCoverageTableCB.SelectedIndex = -1;
        }

        private void CreateNewDropMenu()
        {
            _dropMenuSelectionTree = new DropMenuSelectionTreeControl()
            {
                DropMinimumSize = new System.Drawing.Size(250, 21),
                MaxLength = 9,
                CloseMenuOnDoubleClick = true
            };
        }

        /// <summary>
        /// Chooses an editor by the column's AspectName. Columns not handled here keep the grid's
        /// own editor and are only resized to the cell.
        /// </summary>
        private void WelvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
        {
            try
            {
                var cellEditArgs = e;
                Control control = null;
                switch (cellEditArgs.Column.AspectName)
                {
                    case "BeginProc":
                    case "EndProc":
                        {
                            // The flag stays set only while the text is replaced, so this reset
                            // does not trigger validation coloring.
                            _dropMenuSelectionTree.IgnoreUpdateValidateColor = true; // this prevents a preceeding tooltip from popping up if going from valid to invalid
                            // Clearing SelectedValue first makes the field start from the cell's
                            // current code text instead of the previous edit.
                            _dropMenuSelectionTree.SelectedValue = null;
                            _dropMenuSelectionTree.Text = cellEditArgs.Value as string;
                            control = _dropMenuSelectionTree;
                            // The grid must not dispose this editor because the same instance is
                            // reused for every procedure edit.
                            cellEditArgs.AutoDispose = false;
                            _dropMenuSelectionTree.IgnoreUpdateValidateColor = false;
                            break;
                        }
                    case "Category":
                        {
                            var customCategoryCtrl = new TextBox
                            {
                                ShortcutsEnabled = false,
                                MaxLength = 15,
                                Text = cellEditArgs.Value?.ToString() ?? string.Empty
                            };
                            control = customCategoryCtrl;
                            break;
                        }
                    case "CoveragePercent":
                        {
                            // Limits coverage to whole numbers from 0 to 100.
                            var textBoxCoveragePercent = new NumericUpDown
                            {
                                Maximum = 100,
                                Minimum = 0,
                                Text = cellEditArgs.Value.ToString(),
                                DecimalPlaces = 0
                            };

                            ((TextBox)textBoxCoveragePercent.Controls[1]).MaxLength = 3;
                            ((TextBox)textBoxCoveragePercent.Controls[1]).KeyPress += HandleNUDKeypress;
                            control = textBoxCoveragePercent;
                            break;
                        }
                    case "CoPay":
                        {
                            var text = cellEditArgs.Value.ToString();
                            if (string.IsNullOrWhiteSpace(text))
                            {
                                // A blank co-pay opens as "0.00" so the editor never starts empty.
                                text = "0.00";
                            }

                            var textBoxCoPay = new TextBox
                            {
                                ShortcutsEnabled = false,
                                MaxLength = 9,
                                Text = text
                            };

                            textBoxCoPay.KeyPress += Numeric_KeyPress;
                            control = textBoxCoPay;
                            break;
                        }
                }

                if (control != null)
                {
                    control.Bounds = cellEditArgs.CellBounds;
                    cellEditArgs.Control = control;
                }
                else
                {
                    cellEditArgs.Control.Bounds = cellEditArgs.CellBounds;
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console and not rethrown.
                System.Console.WriteLine("CoverageRecord: " + ex.Message);
            }
        }

        private void HandleNUDKeypress(object sender, KeyPressEventArgs e)
        {
            // Only digits and control keys such as Backspace are accepted.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        private void WelvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            // A cancelled edit writes nothing and triggers no refresh.
            if (e.Cancel) return;
            var cellEditArgs = e;
            switch (cellEditArgs.Column.AspectName)
            {
                case "BeginProc":
                    // Procedure cells take the drop menu's typed or chosen text rather than the
                    // value the grid proposes.
                    cellEditArgs.NewValue = ((DropMenuSelectionTreeControl)cellEditArgs.Control).ComboText;
                    BegProcCol.PutValue(e.RowObject, cellEditArgs.NewValue);
                    break;
                case "EndProc":
                    cellEditArgs.NewValue = ((DropMenuSelectionTreeControl)cellEditArgs.Control).ComboText;
                    EndProcCol.PutValue(e.RowObject, cellEditArgs.NewValue);
                    break;
                case "CoveragePercent":

                    // Blank or non-integer input stores 0, so "85" stores 85 and "abc" stores 0.
                    if (string.IsNullOrWhiteSpace(cellEditArgs.Control.Text))
                    {
                        cellEditArgs.NewValue = 0;
                    }
                    if (!string.IsNullOrWhiteSpace(cellEditArgs.NewValue.ToString()))
                    {
                        cellEditArgs.NewValue = int.TryParse(cellEditArgs.NewValue.ToString(), out var cellEditArgsValue)
                            ? cellEditArgsValue
                            : 0;
                    }
                    else
                    {
                        cellEditArgs.NewValue = 0;
                    }

                    CoveragePercentCol.PutValue(e.RowObject, cellEditArgs.NewValue);
                    break;
                case "CoPay":
                    // Text such as "$12.50" or "20%" is turned into the co-pay value by
                    // CoverageModel.CoPayFromString.
                    cellEditArgs.NewValue = CoverageModel.CoPayFromString(cellEditArgs.NewValue.ToString());
                    CoPayCol.PutValue(e.RowObject, cellEditArgs.NewValue);
                    break;
            }
            // The edited row is passed to Update, and every object it returns is redrawn, not just
            // the edited row.
            RefreshUpdatedObjects(e.RowObject);
        }

        private void WelvavelControl_SelectionChanged(object sender, EventArgs e)
        {
            _viewModel.Selected = welvavelControl.SelectedObjects?.Cast<object>().ToList();
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // The new record's sort value comes from the selected row, else from the last row
            // shown, else from a fresh CoverageModel's default, and becomes empty if that is null.
            var sortvalue = GetSortValueOfSelectedRow();
            //This adds the item to the View Model
            var cm = _viewModel.AddCoverageRecord(sortvalue);
            welvavelControl.AddObject(cm);
            welvavelControl.EnsureModelVisible(cm);
            // The new row opens straight into editing on its first column.
            welvavelControl.EditSubItem(welvavelControl.GetItemFromObject(cm), 0);
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            welvavelControl.EditSubItem(welvavelControl.SelectedItem, 0);
        }

        private void Split3WayButton_Click(object sender, EventArgs e)
        {
            // The returned records are added to the grid, then the still-selected row opens on its
            // End Proc cell so the range can be narrowed.
            var records = _viewModel.SplitSelectedCoverageRecord(true);
            foreach (var r in records)
            {
                welvavelControl.AddObject(r);
            }

            welvavelControl.EditSubItem(welvavelControl.SelectedItem, EndProcCol.Index);
        }

        private void CopyRecordButton_Click(object sender, EventArgs e)
        {
            // Copying uses the same path as splitting, with the flag set to false.
            var records = _viewModel.SplitSelectedCoverageRecord(false);
            foreach (var r in records)
            {
                welvavelControl.AddObject(r);
            }

            welvavelControl.EditSubItem(welvavelControl.SelectedItem, EndProcCol.Index);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            var deleted = _viewModel?.DeleteSelectedCoverageRecords();
            // Only the records the view model reports as deleted are taken out of the grid.
            welvavelControl.RemoveObjects(deleted);
            RefreshUpdatedObjects(null);
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {

            // The grid is emptied only when the view model reports that the clear happened; the
            // refresh runs either way.
            if (_viewModel.ClearCoverageRecords())
            {
                welvavelControl.ClearObjects();
            }

            RefreshUpdatedObjects(null);
        }

        private void buttonCopySelectCarrier_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromCarrier();
            RefreshUpdatedObjects(null);
        }

        private void StandardCoverageTableCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel != null && StandardCoverageTableCB.SelectedIndex >= 0)
            {
                // The view model's index is one more than the combo position, so picking the
                // second entry passes 2.
                _viewModel.CopyFromStandardCoverageTable(StandardCoverageTableCB.SelectedIndex + 1);
                RefreshUpdatedObjects(null);
            }
        }

        private void ComboBoxCoPaymentCalculationOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel != null)
            {
                if (_viewModel.IsOutOfNetwork)
                {
                    // The selected index is cast straight to the enum, so item order must match
                    // the enum values: None, Fee x Coverage %, and so on.
                    _viewModel.SelectedOONCopayOptionIndex = (CoPayCalcOptions)ComboBoxCopaymentCalculationOption.SelectedIndex;
                }
                else
                {
                    _viewModel.SelectedCopayOptionIndex = (CoPayCalcOptions)ComboBoxCopaymentCalculationOption.SelectedIndex;
                }
            }
        }

        private string GetSortValueOfSelectedRow()
        {
            CoverageModel cm;
            if (welvavelControl.SelectedItem?.RowObject != null)
            {
                // a row is currently selected, get its sortvalue
                cm = (CoverageModel)welvavelControl.SelectedItem.RowObject;
            }
            else if (welvavelControl.GetObjectCount() == 0)
            {
                // no rows found, create a new one
                cm = new CoverageModel();
            }
            else
            {
                // no row currently selected, use the last row in the list
                cm = (CoverageModel)welvavelControl.GetLastItemInDisplayOrder().RowObject;
            }
            return cm?.SortValue ?? string.Empty;
        }

        private void RefreshUpdatedObjects(object updateMe)
        {
            var updatedObjects = _viewModel.Update(updateMe);
            foreach (var o in updatedObjects)
            {
                welvavelControl.RefreshItem(o);
            }
        }

        private void ResetError()
        {
            // The view model's message is shown as an error icon next to the copay combo.
            rallatoErrorProvider1.SetError(ComboBoxCopaymentCalculationOption, _viewModel.ErrorMessage);
        }

        private void Numeric_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, '%', '$', '.' and control keys, so co-pays can be typed as amounts or
            // percents.
            e.Handled = !char.IsDigit(e.KeyChar) && e.KeyChar != '%' && e.KeyChar != '$' && e.KeyChar != '.' && !char.IsControl(e.KeyChar);
        }

        private void welvavelControl_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            var coverageRecord = (CoverageModel)e.Model;
            // An overlap warning applies to the whole row and takes priority over per-cell
            // validation messages.
            if (coverageRecord.IsOverlapped)
            {
                e.Text = "Ranges cannot overlap";
                e.Title = "Warning";
                e.StandardIcon = ToolTipControl.StandardIcons.Warning;
            }
            else
            {
                // A valid cell shows its own text; an invalid cell's message replaces that text.
                e.Text = coverageRecord.GetCellText(e.ColumnIndex);
                if (!coverageRecord.IsValid && coverageRecord.IsCellBad(e.ColumnIndex, out var invalidMessage))
                {
                    e.Text = invalidMessage;
                    e.Title = "Warning";
                    e.StandardIcon = ToolTipControl.StandardIcons.Warning;
                }
            }
        }

        private void welvavelControl_FormatCell(object sender, FormatCellEventArgs e)
        {
            var coverageRecord = (CoverageModel)e.Model;
            // Overlapped rows are fully LightCoral. In invalid rows the bad cells are DarkRed and
            // the rest LightCoral.
            if (coverageRecord.IsOverlapped)
            {
                e.SubItem.BackColor = System.Drawing.Color.LightCoral;
            }
            else if(!coverageRecord.IsValid)
            {
                e.SubItem.BackColor = coverageRecord.IsCellBad(e.ColumnIndex, out _)
                ? System.Drawing.Color.DarkRed
                : System.Drawing.Color.LightCoral;
            }
            else
            {
                // Valid cells are set back to White because a sub-item can keep the color from an
                // earlier invalid state.
                if(e.SubItem.BackColor != System.Drawing.Color.White)
                {
                    e.SubItem.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private void CopyFromInNetworkBtn_Click(object sender, EventArgs e)
        {
            _viewModel.CopyFromInNetwork();
            RefreshUpdatedObjects(null);
        }
    }
}
