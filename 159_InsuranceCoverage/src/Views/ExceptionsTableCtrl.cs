/*
 * Shows an insurance plan's exception rows in a Welvavel list and lets the user add, split, copy,
 * delete and edit them in place. Bind connects a view model: it loads the procedure codes into the
 * drop menu once, binds button states to view-model flags, fills the list and reloads it whenever
 * the view model raises a change to "Exceptions". Each cell edit passes through CellEditStarting,
 * which picks an editor control by the column's AspectName, and then CellEditFinishing, which
 * writes the edited value back onto the InsException row and calls EditCell. The list's selection
 * is copied into the view model's Selected list, and FormatCell and CellToolTipShowing colour and
 * explain overlapped or invalid rows. Bind must run before any handler that reads _viewModel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Insurance;
using Rallato.Controls.Core.Buttons;
using Rallato.Controls.Core.Text;
using Rallato.Controls.Welvavel;
using Rallato.Controls.Selection;
using Brivino.Gui.Mvvm.WinForms;
using Insurance.Controls;
using InsuranceCoverage.Controls;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Views
{
	/// <summary>
	/// Control to display an exception table.
	/// </summary>
	public partial class ExceptionsTableCtrl : UserControl
	{
		/// <summary>
		/// Set by Bind; every handler dereferences it without a null check, so they assume Bind has
		/// already run.
		/// </summary>
		private InsuranceExceptionsViewModel _viewModel;
		/// <summary>
		/// A single editor instance shared by the BeginningProc, EndingProc and DowngradeProc
		/// columns; those edits set AutoDispose to false so the list does not dispose it after one
		/// use.
		/// </summary>
		private DropMenuSelectionTreeControl _dropMenuSelectionTree;
		/// <summary>
		/// Guards SetDataSource so the procedure list is loaded into the shared drop menu only on
		/// the first Bind.
		/// </summary>
		private bool _proceduresAssigned;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionsTableCtrl"/> class.
		/// </summary>
		public ExceptionsTableCtrl()
		{
			this.InitializeComponent();
			this.CreateNewDropMenu();
			this.welvavelControl.UseTempTextBoxForCellEditting = false;
			// Both sort keys point at the hidden SortValue column, so rows are ordered by
			// SortValue rather than by any visible text.
			welvavelControl.PrimarySortColumn = InvisibleSortCol;
			welvavelControl.SecondarySortColumn = InvisibleSortCol;
			InvisibleSortCol.IsVisible = false;
			// Runs after InitializeComponent because the designer turns
			// ShowCommandMenuOnRightClick on; this turns it off again.
			this.TurnOffColumnHeaderMenuOnRightClick();
		}

		private void TurnOffColumnHeaderMenuOnRightClick()
		{
			welvavelControl.ShowFilterMenuOnRightClick = false; 
			welvavelControl.ShowCommandMenuOnRightClick = false;
			welvavelControl.SelectColumnsOnRightClick = false;
			welvavelControl.SelectColumnsOnRightClickBehaviour = Rallato.Controls.Welvavel.ObjectListView.ColumnSelectBehaviour.None;
		}

		private void CreateNewDropMenu()
		{
			// Created once in the constructor and reused for every procedure-code cell edit.
			_dropMenuSelectionTree = new DropMenuSelectionTreeControl
			{
				DropMinimumSize = new System.Drawing.Size(250, 21),
				MaxLength = 9, // PosteriorMandibularRight = 9
				CloseMenuOnDoubleClick = true,
			};
		}

		public void Bind(IInsuranceExceptionsViewModel insuranceExceptionsModel)
		{
			// This is a direct cast, so an IInsuranceExceptionsViewModel of any other concrete
			// type throws InvalidCastException.
			_viewModel = (InsuranceExceptionsViewModel) insuranceExceptionsModel;

			if (!this._proceduresAssigned)
			{
				this._dropMenuSelectionTree.SetDataSource(_viewModel.ProcedureCodes.Cast<object>().ToList(), "ADACode", "Category", "DisplayDescription", null);
				this._proceduresAssigned = true;
			}

			BindingHelper.CreateBinding(AddButton.DataBindings, "Enabled", _viewModel, "AddEnabled");
			BindingHelper.CreateBinding(DeleteButton.DataBindings, "Enabled", _viewModel, "DeleteEnabled");
			BindingHelper.CreateBinding(Split3WayButton.DataBindings, "Enabled", _viewModel, "Split3WayEnabled");
			BindingHelper.CreateBinding(CopySelectedExceptionButton.DataBindings, "Enabled", _viewModel, "CopySelectedExceptionEnabled");
			BindingHelper.CreateBinding(EditButton.DataBindings, "Enabled", _viewModel, "EditEnabled");
			BindingHelper.CreateBinding(CopyFromTemplateButton.DataBindings, "Enabled", _viewModel, "CopyTemplateExceptionsEnabled");
			BindingHelper.CreateBinding(CopyFromTemplateButton.DataBindings, "Visible", _viewModel, nameof(_viewModel.CopyTemplateExceptionsVisible));

			// The list is filled before the PropertyChanged subscription, so this first load does
			// not depend on the view model raising "Exceptions".
			RefreshLoadedExceptions();
			this._viewModel.PropertyChanged += viewModel_PropertyChanged;

			// These two handlers work as a pair: clicking the Beg Proc header actually sorts by
			// the hidden SortValue column, and afterwards the control records BeginProcCol as the
			// last sort column.
			welvavelControl.BeforeSorting += SetCorrectSortingCol;
			welvavelControl.AfterSorting += SetCorrectAfterSortCol;

			// Only the columns in Columns are touched, which excludes InvisibleSortCol because it
			// was only added to AllColumns.
			foreach (var column in welvavelControl.Columns)
			{
				((OLVColumn)column).IsEditable = _viewModel.IsEditMode;
			}

			// Each label and button pair shares a screen position with the other pair. In-network
			// mode shows the carrier pair, out-of-network mode shows the in-network pair, and both
			// pairs are hidden when CopyFromCarrierEnabled is false. Both buttons run
			// CopyFromInsuranceBtn_Click.
			labelCopyFromCarrier.Visible = !_viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;
			buttonCopySelectCarrier.Visible = !_viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;
			buttonCopySelectCarrier.Enabled = !_viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;

			labelCopyFromInNetwork.Visible = _viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;
			copyFromInsuranceBtn.Visible = _viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;
			copyFromInsuranceBtn.Enabled = _viewModel.IsOutOfNetworkMode && _viewModel.CopyFromCarrierEnabled;
		}

		private void SetCorrectAfterSortCol(object sender, AfterSortingEventArgs e)
		{
			if (e.ColumnToSort == InvisibleSortCol)
			{
				// Keeps the sort order that was just applied, but names the visible Beg Proc
				// column as the sorted one.
				welvavelControl.LastSortOrder = e.SortOrder;
				welvavelControl.LastSortColumn = BeginProcCol;
			}
		}

		private void SetCorrectSortingCol(object sender, BeforeSortingEventArgs e)
		{
			if (e.ColumnToSort == BeginProcCol)
			{
				// Redirects a Beg Proc header sort to the SortValue column.
				e.ColumnToSort = InvisibleSortCol;
			}
		}

		private void viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Null event args are ignored; only an "Exceptions" change causes a reload, and other
			// property names are dropped.
			if (e == null)
			{ 
				return;
			}

			if (e.PropertyName == "Exceptions")
			{
				RefreshLoadedExceptions();
			}
		}

		public void RefreshLoadedExceptions()
		{
			// Clears the rows and re-adds them from the view model's collection, then pushes the
			// list's current selection to the view model so the two agree after the reload.
			this.welvavelControl.ClearObjects();
			this.welvavelControl.AddObjects(_viewModel.Exceptions);
			_viewModel.Selected = welvavelControl.SelectedObjects?.Cast<object>().ToList();
		}

		/// <summary>
		/// Adjusts the bounds of a provided Rectangle to ensure it fits within the bounds of the WelvavelControl.
		/// </summary>
		/// <param name="cellBounds">The initial bounds of the cell to be adjusted.</param>
		/// <param name="controlBounds">The bounds of the control that needs to fit inside the WelvavelControl.</param>
		/// <returns>
		/// A Rectangle representing the cell bounds adjusted so that the provided control fits inside the boundaries of the WelvavelControl.
		/// </returns>
		private Rectangle setBoundsInsideWelvavelControl(Rectangle cellBounds, Rectangle controlBounds)
		{
			// Calculate new location so it is in bounds of the WelvavelControl.
			Rectangle newRectangle = new Rectangle(cellBounds.X, cellBounds.Y, controlBounds.Width, controlBounds.Height);

			// Fix if it goes out of boundaries.
			if (newRectangle.Bottom > this.welvavelControl.Bounds.Bottom)
			{
				// Example: the list's bottom is 340 and the editor spans Y 300 with height 100, so
				// its bottom is 400; Y drops by 400 - 340 + 5 = 65 to 235, leaving a 5-pixel
				// margin. An editor taller than the list ends up with a negative Y.
				newRectangle.Y -= newRectangle.Bottom - this.welvavelControl.Bounds.Bottom + 5;
			}

			if (newRectangle.Right > this.welvavelControl.Bounds.Right)
			{
				newRectangle.X -= newRectangle.Right - this.welvavelControl.Bounds.Right + 5;
			}

			return newRectangle;
		}

		#region Welvavel Control Events

		/// <summary>
		/// showTooltip actually marks editors that keep their own size and are moved inside the
		/// list with setBoundsInsideWelvavelControl; any other editor is stretched to the cell. Any
		/// exception is written to the console and e.Control is left unset.
		/// </summary>
		private void welvavelControl_CellEditStarting(object sender, CellEditEventArgs e)
		{
			try
			{
				var cellEditArgs = e;

				var showTooltip = false;
				Control cell;
				switch (cellEditArgs.Column.AspectName)
				{
					case "AgeMax":
					case "AgeMin":
						// ShortcutsEnabled false blocks clipboard shortcuts such as Ctrl+V, so
						// Numeric_KeyPress is the only way text gets in, limited to two digits.
						var textAge = new TextBox
						{
							ShortcutsEnabled = false,
							MaxLength = 2
						};
						textAge.KeyPress += Numeric_KeyPress;
						// A blank value shows "0", and "12" shows "12"; a value that is not a
						// string or does not parse throws, and the catch at the end handles it.
						textAge.Text = string.IsNullOrWhiteSpace((string) cellEditArgs.Value) ? "0" : Convert.ToInt32(cellEditArgs.Value).ToString();
						cell = textAge;
						break;
					case "ServiceDescription":
						cellEditArgs.AutoDispose = false;
						cell = new TextBox();
						((TextBox) cell).MaxLength = 15;
						cell.Text = cellEditArgs.Value != null ? cellEditArgs.Value.ToString() : string.Empty;
						break;

					case "BeginningProc":
					case "EndingProc":
					case "DowngradeProc":
					
						// Validation colouring is suppressed while the previous row's
						// SelectedValue is cleared and this cell's text is loaded, and then it is
						// re-enabled.
						_dropMenuSelectionTree.IgnoreUpdateValidateColor = true;
						_dropMenuSelectionTree.SelectedValue = null;
						_dropMenuSelectionTree.Text = cellEditArgs.Value as string;
						cell = _dropMenuSelectionTree;
						cellEditArgs.AutoDispose = false;
						_dropMenuSelectionTree.IgnoreUpdateValidateColor = false;
						break;

					// Start the cell editors.
					case "DowngradeTypes":
						showTooltip = true;
						cell = new DowngradeCtrl((InsException) cellEditArgs.RowObject);
						cell.Bounds = setBoundsInsideWelvavelControl(cellEditArgs.CellBounds, cell.Bounds);
						break;
					case "CoversOnlyStr":
						showTooltip = true;
						cell = new CoversOnlyCtrl((InsException) cellEditArgs.RowObject);
						cell.Bounds = setBoundsInsideWelvavelControl(cellEditArgs.CellBounds, cell.Bounds);
						break;
					case "WaitingPeriodStr":
					// Both the column's aspect name and the alternate "...String" name reach the
					// same editor, here and in CellEditFinishing.
					case "WaitingPeriodString":
						showTooltip = true;
						cell = new WaitingPeriodCtrl((InsException) cellEditArgs.RowObject);
						cell.Bounds = setBoundsInsideWelvavelControl(cellEditArgs.CellBounds, cell.Bounds);
						break;
					case "FrequencyStr":
					case "FreqPeriodString":
						showTooltip = true;
						var exception = (InsException) cellEditArgs.RowObject;
						cell = new FrequencyCtrl(exception.FrequencyVal, exception.FrequencyType, exception.FrequencyPerVal, exception.FrequencyPerType);
						cell.Bounds = setBoundsInsideWelvavelControl(cellEditArgs.CellBounds, cell.Bounds);
						break;
					case "SharesFreqStr":
						// The items are blank, "No" and "Yes"; SelectedItem is the row's current
						// string, and CellEditFinishing maps the combo text back to 0, 2 and 1.
						var sharesyesnocombo = new ComboBox
						{
							Items =
							{
								string.Empty,
								"No",
								"Yes"
							},
							SelectedItem = ((InsException) cellEditArgs.RowObject).SharesFreqStr,
						};
						cell = sharesyesnocombo;
						break;
					case "SameDayStr":
						var yesnocombo = new ComboBox
						{
							Items =
							{
								string.Empty,
								"No",
								"Yes",
							},
							SelectedItem = ((InsException) cellEditArgs.RowObject).SameDayStr,
						};
						cell = yesnocombo;
						break;
					case "Note":
						showTooltip = true;
						// The note editor is three quarters of the list's height, for example 255
						// pixels for a 340-pixel list, and is then moved inside the list.
						cell = new RichTextEditor
						{
							Height = (int) (welvavelControl.Height * 0.75),
							Text = ((InsException) cellEditArgs.RowObject).Note,
							BorderStyle = BorderStyle.FixedSingle
						};
						cell.Bounds = setBoundsInsideWelvavelControl(cellEditArgs.CellBounds, cell.Bounds);
						break;
					default:
						cell = new TextBox();
						break;
				}

				// Inline editors such as the age, service, procedure and yes/no controls take
				// exactly the cell's bounds.
				if (!showTooltip)
				{
					cell.Bounds = cellEditArgs.CellBounds;
				}

				cellEditArgs.Control = cell;
			}
			catch (Exception exception)
			{
				Console.WriteLine($@"Exception: {exception.Message}");
			}
		}

		private void welvavelControl_CellEditFinishing(object sender, CellEditEventArgs e)
		{
			// A cancelled edit returns before any write, so EditCell is not called.
			if (e.Cancel)
			{
				return;
			}
			var cellEditArgs = e;
			var exception = (InsException) e.RowObject;

			switch (cellEditArgs.Column.AspectName)
			{
				case "AgeMax":
					if (!string.IsNullOrWhiteSpace(cellEditArgs.NewValue.ToString()))
					{
						// "0" is stored as an empty string, meaning no limit, while "7" is stored
						// as "7"; a blank entry also clears AgeMax.
						exception.AgeMax = Convert.ToInt16(cellEditArgs.NewValue) > 0 ? cellEditArgs.NewValue.ToString() : string.Empty;
					}
					else
					{
						exception.AgeMax = string.Empty;
					}

					break;
				case "AgeMin":
					// Unlike AgeMax, a blank AgeMin entry leaves the existing value unchanged;
					// only "0" or a positive number is written.
					if (!string.IsNullOrWhiteSpace(cellEditArgs.NewValue.ToString()))
					{
						exception.AgeMin = Convert.ToInt16(cellEditArgs.NewValue) > 0 ? cellEditArgs.NewValue.ToString() : string.Empty;
					}

					break;
				case "BeginningProc":
					// NewValue is replaced with the drop menu's typed text so the cell shows what
					// the user entered, not the value the list captured.
					cellEditArgs.NewValue = ((DropMenuSelectionTreeControl) cellEditArgs.Control).ComboText;
					exception.BeginningProc = cellEditArgs.NewValue.ToString(); // must fire that UpdateData -> NotifyPropertyChange has occurred
					// Only the begin and end procedure edits refresh the rows the view model
					// reports as changed; a downgrade procedure edit does not.
					this.DrawInvalidExceptions(); // let part of the code know there is an issue.
					break;
				case "EndingProc":
					cellEditArgs.NewValue = ((DropMenuSelectionTreeControl) cellEditArgs.Control).ComboText;
					exception.EndingProc = cellEditArgs.NewValue.ToString(); // must fire that UpdateData -> NotifyPropertyChange has occurred
					this.DrawInvalidExceptions(); // let part of the code know there is an issue.
					break;
				case "DowngradeProc":
					cellEditArgs.NewValue = ((DropMenuSelectionTreeControl) cellEditArgs.Control).ComboText;
					exception.DowngradeProc = cellEditArgs.NewValue.ToString(); // must fire that UpdateData -> NotifyPropertyChange has occurred
					break;
				case "ServiceDescription":
					// A blank entry or an unchanged description is ignored, so a service
					// description cannot be cleared through the grid.
					if (!string.IsNullOrWhiteSpace((string) cellEditArgs.NewValue) &&
					    string.Compare(exception.ServiceDescription, (string) cellEditArgs.NewValue) != 0)
					{
						exception.ServiceDescription = (string) cellEditArgs.NewValue;
					}

					break;
				case "DowngradeTypes":
					// All ten flags are cleared first so any tooth type unticked in the editor is
					// removed; then only the returned types are set back to true.
					ClearDowngrades(exception);
					foreach (var type in ((DowngradeCtrl)e.Control).DowngradeTypes)
					{
						switch (type)
						{
							case ToothType.Primary:
								exception.DowngradePrimary = true;
								break;
							case ToothType.Permanent:
								exception.DowngradePermanent = true;
								break;
							case ToothType.Maxillary:
								exception.DowngradeMaxillary = true;
								break;
							case ToothType.Mandibular:
								exception.DowngradeMandibular = true;
								break;
							case ToothType.Anterior:
								exception.DowngradeAnterior = true;
								break;
							case ToothType.Posterior:
								exception.DowngradePosterior = true;
								break;
							case ToothType.Incisors:
								exception.DowngradeIncisors = true;
								break;
							case ToothType.Canines:
								exception.DowngradeCanines = true;
								break;
							case ToothType.Premolars:
								exception.DowngradePremolars = true;
								break;
							case ToothType.Molars:
								exception.DowngradeMolars = true;
								break;
						}
					}

					break;
				case "CoversOnlyStr":
					var coversflags = ((CoversOnlyCtrl)e.Control).GetCoversFlag();
					exception.SetCoversOnlyFields(coversflags);
					break;
				case "WaitingPeriodStr":
				case "WaitingPeriodString":
					// Either part being zero clears both. For example, ValuePortion 6 with
					// Interval 2 stores 6 and 2, while ValuePortion 6 with Interval 0 stores 0 and
					// 0.
					exception.WaitingPeriodValue = ((WaitingPeriodCtrl)e.Control).Interval != 0 ? ((WaitingPeriodCtrl)e.Control).ValuePortion : (byte)0;
					exception.WaitingPeriodType = ((WaitingPeriodCtrl)e.Control).ValuePortion != 0 ? ((WaitingPeriodCtrl)e.Control).Interval : (byte)0;

					cellEditArgs.NewValue = exception.WaitingPeriodStr; //refresh
					break;
				case "FrequencyStr":
				case "FreqPeriodString":
					var val = ((FrequencyCtrl) e.Control).TypeVal;
					var sel = (FreqTypeOptions) ((FrequencyCtrl) e.Control).TypeSel;
					var timeVal = ((FrequencyCtrl) e.Control).TimeVal;
					var timeSel = (FreqTimeOptions) ((FrequencyCtrl) e.Control).TimeSel;

					// A count above zero, or UnlimitedService, plus nonzero type, period count and
					// period unit saves all four values. For example, 2 per 1 with both selections
					// set is kept, while a period count of 0 resets all four fields to 0.
					if ((val > 0 || sel == FreqTypeOptions.UnlimitedService) && ((int) sel > 0 && timeVal > 0 && (int) timeSel > 0))
					{
						exception.FrequencyVal = ((FrequencyCtrl)e.Control).TypeVal;
						exception.FrequencyType = ((FrequencyCtrl)e.Control).TypeSel;
						exception.FrequencyPerVal = ((FrequencyCtrl)e.Control).TimeVal;
						exception.FrequencyPerType = ((FrequencyCtrl)e.Control).TimeSel;
					}
					else
					{
						exception.FrequencyVal = default(byte);
						exception.FrequencyType = default(byte);
						exception.FrequencyPerVal = default(byte);
						exception.FrequencyPerType = default(byte);
					}

					break;
				case "SharesFreqStr":
					// "Yes" is stored as 1, "No" as 2, and anything else as 0; NewValue is then
					// refreshed from the row's string form.
					if (string.Compare(cellEditArgs.Control.Text, "Yes") == 0)
					{
						exception.SharesFreqVal = 1;
					}
					else if (string.Compare(cellEditArgs.Control.Text, "No") == 0)
					{
						exception.SharesFreqVal = 2;
					}
					else
					{
						exception.SharesFreqVal = 0;
					}

					cellEditArgs.NewValue = exception.SharesFreqStr; //refresh
					break;
				case "SameDayStr":
					if (string.Compare(cellEditArgs.Control.Text, "Yes") == 0)
					{
						exception.SameDayVal = 1;
					}
					else if (string.Compare(cellEditArgs.Control.Text, "No") == 0)
					{
						exception.SameDayVal = 2;
					}
					else
					{
						exception.SameDayVal = 0;
					}

					cellEditArgs.NewValue = exception.SameDayStr; //refresh
					break;
				case "Note":
					// A null editor text keeps the existing note.
					exception.Note = ((RichTextEditor) e.Control).Text ?? exception.Note;
					cellEditArgs.NewValue = exception.Note;
					break;
			}

			// Runs after every edit that was not cancelled, including aspect names that no case
			// above handles.
			_viewModel.EditCell();
		}

		/// <summary>
		/// This function will only accept integers when keys are entered.
		/// </summary>
		private void Numeric_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only digits and control characters such as Backspace get through; any other key is
			// marked handled and discarded.
			e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
		}

		// I needed to add this method so CellEditFinishing is called after the context menu is closed from an edit of procedure code.
		private void Popup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			//  necessary to call CellEditFinishing for the Beginning and Ending Proc columns really odd behavior but just adding this line does it
			this.welvavelControl.FinishCellEdit(canceled: true);
		}

		public bool DrawInvalidExceptions()
		{
			// Only rows whose object is in the view model's changed set are refreshed, which
			// reruns FormatCell on them. The method returns true when that set is empty.
			var changed = _viewModel.GetChangedExceptions();
			for (var i = 0; i < welvavelControl.GetItemCount(); i++)
			{
				var row = (OLVListItem)welvavelControl.GetItemAt(i);
				if (changed.Contains((InsException)row.RowObject))
				{
					welvavelControl.RefreshItem(row);
				}
			}

			return changed.Count() == 0;
		}

		/// <summary>
		/// Clears all downgrades associated with the specified insurance exception.
		/// </summary>
		/// <param name="insException">The insurance exception to clear downgrades for.</param>
		private void ClearDowngrades(InsException insException)
		{
			// Resets every downgrade flag so the caller can set just the types the editor
			// returned.
			insException.DowngradePrimary = false;
			insException.DowngradePermanent = false;
			insException.DowngradeMaxillary = false;
			insException.DowngradeMandibular = false;
			insException.DowngradeAnterior = false;
			insException.DowngradePosterior = false;
			insException.DowngradeIncisors = false;
			insException.DowngradeCanines = false;
			insException.DowngradePremolars = false;
			insException.DowngradeMolars = false;
		}

		private void welvavelControl_SelectionChanged(object sender, EventArgs e)
		{
			// Copies the selection into the view model each time it changes; a null
			// SelectedObjects leaves Selected null.
			_viewModel.Selected = welvavelControl.SelectedObjects?.Cast<object>().ToList();
		}

		/// <summary>
		/// Colors the cell depending on if it is overlapped or just invalid.
		/// </summary>
		private void welvavelControl_FormatCell(object sender, FormatCellEventArgs e)
		{
			// An overlapped row is shaded LightCoral in every cell. An invalid row shades its
			// offending cells DarkRed and the rest LightCoral. Any other row is reset to White
			// when it is not already White.
			var exception = (InsException)e.Model;
			if (exception.IsOverlapped)
			{
				e.SubItem.BackColor = System.Drawing.Color.LightCoral;
			}
			else if (!exception.IsExceptionValid)
			{
				string msg;
				e.SubItem.BackColor = exception.IsCellBad(e.ColumnIndex, out msg)
					? System.Drawing.Color.DarkRed
					: System.Drawing.Color.LightCoral;
			}
			else if (e.SubItem.BackColor != System.Drawing.Color.White)
			{
				e.SubItem.BackColor = System.Drawing.Color.White;
			}
		}

		#endregion

		#region Button events

		private void AddButton_Click(object sender, EventArgs e)
		{
			// The new row's SortValue is based on the selected row, or else the last displayed
			// row, or else a fresh InsException when the list is empty.
			InsException lastException;

			// get sort value(s)
			if (welvavelControl.SelectedItem?.RowObject != null)
			{
				lastException = (InsException) welvavelControl.SelectedItem.RowObject;
			}
			else if (welvavelControl.GetObjectCount() == 0)
			{
				lastException = new InsException();
			}
			else
			{
				lastException = (InsException) welvavelControl.GetLastItemInDisplayOrder().RowObject;
			}

			// Appending "a" gives a SortValue that sorts just after the base row in string order;
			// for example, base "10" gives "10a".
			var newException = new InsException() { SortValue = lastException.SortValue + "a" };
			_viewModel.Add(newException);
			welvavelControl.AddObject(newException);

			// The new row is scrolled into view and selected, and editing opens on column 0, the
			// Beg Proc column.
			var index = welvavelControl.IndexOfObject(newException);
			welvavelControl.EnsureModelVisible(newException);
			welvavelControl.SelectedIndex = index;
			welvavelControl.EditSubItem(welvavelControl.SelectedItem, 0);
		}

		private void EditButton_Click(object sender, EventArgs e)
		{
			welvavelControl.EditSubItem(welvavelControl.SelectedItem, 0);
		}

		private void Split3WayButton_Click(object sender, EventArgs e)
		{
			// Passing true asks the view model for the three-way split; the rows it returns are
			// appended, and editing opens on End Proc of the row that is still selected.
			var newExceptions = _viewModel.SplitSelectedException(true);
			foreach (var index in newExceptions)
			{
				welvavelControl.AddObject(index);
			}

			welvavelControl.EditSubItem(welvavelControl.SelectedItem, EndProcCol.Index);
		}

		private void split2WayButton_Click(object sender, EventArgs e)
		{
			// Run by the copy-selected button; it uses the view model's default split, appends the
			// rows returned and opens End Proc for editing.
			var newExceptions = _viewModel.SplitSelectedException();

			foreach (var index in newExceptions)
			{
				welvavelControl.AddObject(index);
			}

			welvavelControl.EditSubItem(welvavelControl.SelectedItem, EndProcCol.Index);
		}

		private void DeleteButton_Click(object sender, EventArgs e)
		{
			DeleteExceptions();
		}


		private void DeleteExceptions()
		{
			// With no selection there is nothing to do; otherwise the rows leave the list only if
			// the view model reports that it removed them.
			if (welvavelControl.SelectedObjects.Count < 1)
			{ 
				return;
			}

			var list = new System.Collections.Generic.List<InsException>();
			foreach (var selected in welvavelControl.SelectedObjects)
			{
				list.Add((InsException)selected);
			}
			if (_viewModel.RemoveExceptions(list))
			{
				welvavelControl.RemoveObjects(welvavelControl.SelectedObjects);
			}
		}

		#endregion

		private void welvavelControl_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
		{
			var exception = (InsException)e.Model;
			// Overlap takes priority; otherwise the tooltip shows the cell text, replaced by the
			// cell's error message with a warning icon when the row is invalid and that cell is
			// bad.
			if (exception.IsOverlapped)
			{
				e.Text = "Ranges cannot overlap";
				e.Title = "Warning";
				e.StandardIcon = ToolTipControl.StandardIcons.Warning;
			}
			else
			{
				e.Text = exception.GetCellText(e.ColumnIndex);
				string msg;
				if (!exception.IsExceptionValid && exception.IsCellBad(e.ColumnIndex, out msg))
				{
					e.Text = msg;
					e.Title = "Warning";
					e.StandardIcon = ToolTipControl.StandardIcons.Warning;
				}
			}
		}

		private void CopyFromInsuranceBtn_Click(object sender, EventArgs e)
		{
			// Shared by both copy buttons; which one is visible depends on the network mode set in
			// Bind.
			_viewModel.CopyFromCarrier();
		}

		/// <summary>
		///     Copies exceptions from the template to the current carrier version's exception list.
		/// </summary>
		private void CopyFromTemplateButton_Click(object sender, EventArgs e)
		{
			// Delegates the copy to the view model.
			_viewModel.CopyTemplateExceptions();
		}
	}
}
