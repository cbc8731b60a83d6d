using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.Common.Insurance;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.Presenters;

namespace InsuranceCoverage.ViewModels
{
	/// <summary>
	/// View model for the Coverage Table control.
	/// </summary>
	public class CoverageViewModel : BaseViewModel, ICoverageTableViewModel, IDirtySupportViewModel
	{
		private readonly IInsuranceService _service;
		private readonly int _carrierId;

		private List<string> _defaultCoverageTableNames;
		private InsuranceCarrier _carrier;
		private List<CoverageModel> _coverageRecords;
		private List<object> _selected = new();
		private string _currentCoverageTableName;

		/// <summary>
		/// Starts true but Refresh in the constructor sets it to false once records are loaded.
		/// </summary>
		private bool _isDirty = true;
		private string _errorMessage = string.Empty;
		private bool _isValid = true;

		/// <summary>
		/// IsDirty indicates whether or not there are unsaved changes to the coverage table.
		/// </summary>
		public bool IsDirty
		{
			get => _isDirty;
			set
			{
				if (_isDirty == value)
				{
					return;
				}

				_isDirty = value;
				NotifyPropertyChanged(nameof(IsDirty));
			}
		}

		/// <summary>
		/// ErrorMessage indicates whether or not an error has occurred during an edit or save operation.
		/// </summary>
		public string ErrorMessage
		{
			get => _errorMessage;
			private set
			{
				if (_errorMessage == value)
				{
					return;
				}

				_errorMessage = value;
				NotifyPropertyChanged(nameof(ErrorMessage));
			}
		}

		/// <summary>
		/// Indicates whether or not any coverage records are in an invalid state.
		/// </summary>
		public bool IsValid
		{
			get => _isValid;
			private set
			{
				if (_isValid == value)
				{
					return;
				}

				_isValid = value;
				NotifyPropertyChanged(nameof(IsValid));
			}
		}

		private string headerText = $"Coverage &Table";

		/// <summary>
		/// Coverage table header
		/// </summary>
		public string HeaderText
		{
			// An asterisk marks the header when the out-of-network table is shown.
			get => IsOutOfNetwork ? $"{headerText}*" : headerText;
		}

		/// <summary>
		/// Coverage records
		/// </summary>
		public List<CoverageModel> CoverageRecords
		{
			get => _coverageRecords;
			private set
			{
				_coverageRecords = value;
				NotifyPropertyChanged(nameof(CoverageRecords));
			}
		}

		/// <summary>
		/// Max AutoModified time of coverage records as of when they are loaded,
		/// to determine if any changed since then at save time.
		/// </summary>
		public DateTime OrigMaxAutomodified { get; private set; }

		/// <summary>
		/// IList of objects that are Selected by the user
		/// </summary>
		public List<object> Selected
		{
			// A copy is returned, so callers adding to or clearing the result never change the
			// stored selection.
			get => _selected.ToList();
			set
			{
				// Only objects that are current coverage records are kept, so stale rows from a
				// replaced list drop out; null clears the selection.
				_selected = value != null ? value.Intersect(CoverageRecords).ToList() : new List<object>();
				NotifyPropertyChanged(nameof(DeleteEnabled));
				NotifyPropertyChanged(nameof(Split3WayEnabled));
				NotifyPropertyChanged(nameof(CopyRecordEnabled));
				NotifyPropertyChanged(nameof(EditEnabled));
			}
		}

		/// <summary>
		/// Performs specific edit operations.
		/// </summary>
		/// <remarks>Should be set to True to work.</remarks>
		public bool IsEditMode { get; set; } = true;

		/// <summary>
		/// Index of selected copay calc option.
		/// </summary>
		public CoPayCalcOptions SelectedCopayOptionIndex
		{
			get => _carrier.CoPayCalulationOption;
			set
			{
				if (value != _carrier.CoPayCalulationOption)
				{
					IsDirty = true;
					_carrier.CoPayCalulationOption = value;
					NotifyPropertyChanged(nameof(SelectedCopayOptionIndex));
					UpdateErrorMessage();
				}
			}
		}

		/// <summary>
		/// Index of out of network selected copay calc option
		/// </summary>
		public CoPayCalcOptions SelectedOONCopayOptionIndex
		{
			get => _carrier.OONCoPayCalulationOption;
			set
			{
				if (value != _carrier.OONCoPayCalulationOption)
				{
					IsDirty = true;
					_carrier.OONCoPayCalulationOption = value;
					NotifyPropertyChanged(nameof(SelectedOONCopayOptionIndex));
					UpdateErrorMessage();
				}
			}
		}

		/// <summary>
		/// IList of codes to display in dropdown
		/// </summary>
		public List<ProcedureCode> ProcedureCodes { get; private set; }

		/// <summary>
		/// List of names for the default coverage tables.
		/// </summary>
		public List<string> DefaultCoverageTableNames
		{
			get
			{
				if (_defaultCoverageTableNames == null)
				{
					_defaultCoverageTableNames = _service.LoadDefaultCoverageTableNamesFromDef();
				}

				return _defaultCoverageTableNames;
			}
		}

		/// <summary>
		/// IfTrue show the out of network coverage table.
		/// </summary>
		public bool IsOutOfNetwork { get; }

		/// <summary>
		/// Wether or not this instance is a default Coverage table.
		/// </summary>
		public bool IsDefaultCoverageTableEditor
		{
			get
			{
				// Carrier ids 10000000 through 50000000 in steps of 10000000 are the default
				// tables; any other id is a real carrier.
				var nums = new List<int>()
				{
					10000000,
					20000000,
					30000000,
					40000000,
					50000000
				};

				return nums.Contains(_carrierId);
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="invoker">invoker of view model</param>
		/// <param name="insuranceService">The insurance service to use</param>
		/// <param name="carrierId">id of carrier being edited</param>
		/// <param name="isEditMode">is in edit mode?</param>
		/// <param name="outOfNetwork">true if in network context already (via parameter) or inNetwork attribute of carrier tag in CPAF is non-zero.</param>
		public CoverageViewModel(IInvoker invoker, IInsuranceService insuranceService, int carrierId, bool isEditMode, bool outOfNetwork)
			: base(invoker)
		{
			// Zero is refused outright; any other id, including negatives, is accepted here.
			if (carrierId == 0)
			{
				throw new ArgumentException("Invalid Carrier Id");
			}
			_service = insuranceService ?? throw new ArgumentNullException(nameof(insuranceService));
			_carrierId = carrierId;
			IsEditMode = isEditMode;
			IsOutOfNetwork = outOfNetwork;

			ProcedureCodes = insuranceService.GetProcedureCodes()
				.Where(pc => !pc.IsDiagCode && !pc.IsMultiCode)
				.OrderBy(pc => pc.CategoryId)
				.ThenBy(pc => pc.ADACode)
				.ToList();

			// Refresh must run last, since it needs the service and carrier id set and it loads
			// the carrier that the copay option properties read.
			Refresh();
		}

		/// <summary>
		/// IfTrue clear the coverage table.
		/// </summary>
		public bool ClearEnabled => IsEditMode;

		/// <summary>
		/// IfTrue delete selected coverage table entries.
		/// </summary>
		public bool DeleteEnabled => IsEditMode && Selected?.Count > 0;

		/// <summary>
		/// If split in 3 is enabled.
		/// </summary>
		public bool Split3WayEnabled => IsEditMode && Selected?.Count == 1 && ((CoverageModel)Selected[0]).IsValid;

		/// <summary>
		/// If copy record is enabled.
		/// </summary>
		public bool CopyRecordEnabled => IsEditMode && Selected?.Count == 1 && ((CoverageModel)Selected[0]).IsValid;

		/// <summary>
		/// If edit is enabled.
		/// </summary>
		public bool EditEnabled => IsEditMode && Selected?.Count == 1;

		/// <summary>
		/// IfTrue show add/edit button.
		/// </summary>
		public bool AddEnabled => IsEditMode;
		/// <summary>
		/// IfTrue show copy button.
		/// </summary>
		public bool CopyFromCarrierEnabled => IsEditMode;
		/// <summary>
		/// IfTrue show copay dropdown.
		/// </summary>
		public bool CopayOptionComboBoxEnabled => IsEditMode;

		/// <summary>
		/// Ifture show current coverage table controls.
		/// </summary>
		public bool NonDefaultCoverageTableControlsAreHidden => IsDefaultCoverageTableEditor;

		/// <summary>
		/// Id of the default coverage table the user is currently editing.
		/// </summary>
		public int DefaultCoverageTableID => IsDefaultCoverageTableEditor ? _carrierId / 10000000 : 0;

		/// <summary>
		/// The name of the default coverage table as it currently exists in the Patient Defaults table
		/// </summary>
		public string CurrentCoverageTableName
		{
			get
			{
				if (!IsDefaultCoverageTableEditor)
				{
					return string.Empty;
				}

				if (_currentCoverageTableName == null)
				{
					GetCurrentCoverageTableNameFromService();
				}

				return _currentCoverageTableName ?? string.Empty;
			}
			set
			{
				if ((_currentCoverageTableName ?? string.Empty) != value)
				{
					// Names are cut to 30 characters; null stays null, and the getter then reloads
					// from the service.
					_currentCoverageTableName = value?.Substring(0, Math.Min(value.Length, 30));
					NotifyPropertyChanged(nameof(CurrentCoverageTableName));
				}
			}
		}

		private void GetCurrentCoverageTableNameFromService()
		{
			// The stored name carries a three-character "N: " prefix, which is removed here; names
			// of three characters or fewer are kept as they are.
			_currentCoverageTableName = _service.GetCoverageTableNameByID(DefaultCoverageTableID);

			// Name needs to start with ID: ( ie: _currentCoverageTableName  = "1: NAME")
			if (_currentCoverageTableName != null && _currentCoverageTableName.Length > 3)
			{
				_currentCoverageTableName = _currentCoverageTableName.Substring(3);
			}
		}

		/// <summary>
		/// The name of the default coverage table as it should be upon saving.
		/// </summary>
		public string DefaultCoverageTableNameToSave => $"{DefaultCoverageTableID}: {CurrentCoverageTableName}";

		/// <summary>
		/// Determines if there are any co-pay amounts in the Coverage Table
		/// that will not be able to be used for estimates, as there is no corresponding co-payment calculation option
		/// selected; in which case Pelnero breaks or matches insurance estimate to the patient.
		///
		/// This is determined by if there are any copays and the dropdown value in the coverage table is
		/// <see cref="CoPayCalcOptions.NoCopayCalculation"/> for either network co-pays or non-network co-pays.
		/// </summary>
		/// <returns><see langword="true"/> if there are copay amounts but no valid copy calcs selected; otherwise, <see langword="false"/>.</returns>
		public bool CoPayAmountsExistWithoutCalculations
		{
			get
			{
				if (IsOutOfNetwork)
				{
					// The check looks only at the copay option for the network being shown.
					return CoverageRecords.Any(rec => rec.CoPay > 0m && SelectedOONCopayOptionIndex ==
						CoPayCalcOptions.NoCopayCalculation);
				}

				return CoverageRecords.Any(rec => rec.CoPay > 0m && SelectedCopayOptionIndex ==
					CoPayCalcOptions.NoCopayCalculation);
			}
		}

		/// <summary>
		/// Asks whether to continue without co-pay amounts when no co-payment calculation is selected,
		/// clearing the co-pay amounts if the user continues.
		/// </summary>
		private bool AreCoPayAmountsValid()
		{
			const string message =
				"Co-Pay amounts will not be used and will not be saved unless a \"Co-Payment Calculations for Ins. Portion\" option is selected." +
				"\r\n\r\n" +
				"Continue without saving co-payment amounts?";

			const string title = "Coverage Table Co-Payments";

			if (CoPayAmountsExistWithoutCalculations)
			{
				var result = DisplayMessageBoxPresenter.Factory.Make()
					.Display(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

				// set all copay amounts for the coverage table to 0 if we don't have a valid calc:
				if (result == DialogResult.OK)
				{
					// Copays are cleared in memory before saving, so OK results in a save with
					// zero copays rather than a discarded change.
					CoverageRecords.ForEach(rec => rec.CoPay = 0m);
					return true;
				}
				return false;
			}

			return true;
		}
		/// <summary>
		/// Save record retains user selections
		/// </summary>
		/// <returns>IfTrue successful save</returns>
		public bool Save()
		{
			bool success = false;

			// Default tables skip the copay prompt; cancelling throws instead of returning false,
			// so callers must handle the exception.
			if (!IsDefaultCoverageTableEditor && !AreCoPayAmountsValid())
			{
				throw new System.Exception("User Cancelled");
			}

			try
			{
				if (IsDefaultCoverageTableEditor)
				{
					// For Default Coverage Tables only!
					_service.StartTransaction();
					_service.SaveDefaultCoverageTableName(DefaultCoverageTableID, DefaultCoverageTableNameToSave);
				}
				else
				{
					// Not applicable here for Default Coverage Tables
					_service.SaveCarrier(_carrier);
				}
				// The max modified time from load is passed so that the service can detect records
				// changed by others since then.
				_service.SaveCoverageTableEntries(_carrierId, CoverageRecords, OrigMaxAutomodified, IsOutOfNetwork);

				if (IsDefaultCoverageTableEditor)
				{
					_service.CommitTransaction();
				}
				IsDirty = false;
				success = true;
			}
			catch (System.Exception ex)
			{
				if (IsDefaultCoverageTableEditor)
				{
					_service.AbortTransaction();
				}
				Console.WriteLine("[E]" + ex.Message + Environment.NewLine + ex.StackTrace);
				// Any failure returns false and leaves IsDirty true, so the user can retry.
				return false;
			}

			return success;
		}

		/// <summary>
		/// Attempts to save the data, and displays an error message if something goes wrong.
		/// </summary>
		/// <returns>If <see langword="true" />, data was saved successfully.</returns>
		public bool SaveWithUI()
		{
			bool isSaved;
			try
			{
				isSaved = Save();
			}
			catch (System.Exception)
			{
				return false;
			}

			const string errorMessage =
				"An error occurred while saving the Insurance Coverage table. Try to save the changes again.";

			if (!isSaved)
			{
				DisplayMessageBoxPresenter.Factory.Make()
					.Display(errorMessage, "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return isSaved;
		}

		/// <summary>
		/// Adds a fake coverage record (eg: nothing saved to db)
		/// </summary>
		/// <param name="oldSortedValue">The old sorted value.</param>
		/// <returns>added coverage record</returns>
		public CoverageModel AddCoverageRecord(string oldSortedValue)
		{
			var add = new CoverageModel()
			{
				SortValue = oldSortedValue + "a"
			};
			CoverageRecords.Add(add);
			Validate();
			IsDirty = true;
			return add;
		}

		/// <summary>
		/// Called after cell editing operation is complete.
		/// </summary>
		public void EditCell()
		{
			IsDirty = true;
			Validate();
		}

		/// <summary>
		/// Deletes all selected coverage records from UI.
		/// </summary>
		/// <returns>List of the removed coverage models.</returns>
		public List<CoverageModel> DeleteSelectedCoverageRecords()
		{
			List<CoverageModel> _removedCoverageRecords = new();

			string message = "Delete the selected Coverage Table entr" +
							 (Selected.Count > 1 ? "ies" : "y") + "?";

			// user cancel
			if (DisplayMessageBoxPresenter.Factory.Make()
					.Display(message, "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) !=
				DialogResult.OK)
			{
				return _removedCoverageRecords;
			}

			// Removals are reported only for records that were actually in the list.
			foreach (var record in Selected)
			{
				if (CoverageRecords.Remove((CoverageModel)record))
				{
					_removedCoverageRecords.Add((CoverageModel)record);
				}
			}
			_selected.Clear();

			IsDirty = true;
			Validate();

			return _removedCoverageRecords;
		}

		/// <summary>
		/// Clears all coverage table records
		/// </summary>
		/// <returns>success</returns>
		public bool ClearCoverageRecords()
		{
			var message = "Delete all Coverage Table entries?";

			var result = DisplayMessageBoxPresenter.Factory.Make().Display(message, "Clear All",
				MessageBoxButtons.OKCancel,
				MessageBoxIcon.Question);

			if (result != DialogResult.OK)
			{
				return false;
			}
			CoverageRecords.Clear();
			IsDirty = true;
			// An empty table has no invalid or overlapping rows, so validation can be skipped.
			IsValid = true;
			return true;
		}

		/// <summary>
		/// Copies the in network coverage table from another plan.
		/// </summary>
		public void CopyFromCarrier()
		{
			InsuranceCarrier selection = SharedSelectionController.Factory.Make().SelectCarrier();

			if (selection == null)
			{
				return;
			}

			var duplicatePresenter = DisplayMessageBoxPresenter.Factory.Make();

			var message =
				"The current Coverage Table entries will be replaced with the Coverage Table from the selected plan.\r\n\r\nContinue?";
			var result = duplicatePresenter.Display(message, "Copy Insurance Coverage Table", MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation);

			if (result != DialogResult.Yes)
			{
				return;
			}
			CoverageRecords.Clear();
			// The in-network table of the chosen carrier is always copied, even when an
			// out-of-network table is being edited.
			CoverageRecords = _service.GetCoverageTableEntries(selection.CarrierId, false);
			IsDirty = true;
			NotifyPropertyChanged(nameof(IsDirty));
			NotifyPropertyChanged(nameof(CoverageRecords));
		}

		/// <summary>
		/// Copies the in-network coverage table to an out of network table.
		/// </summary>
		public void CopyFromInNetwork()
		{
			var duplicatePresenter = DisplayMessageBoxPresenter.Factory.Make();

			var message =
				"The current Coverage Table entries will be replaced with the In-Network Coverage Table.\r\n\r\nContinue?";
			var result = duplicatePresenter.Display(message, "Copy Insurance Coverage Table", MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation);

			if (result != DialogResult.Yes)
			{
				return;
			}
			CoverageRecords.Clear();
			// The false flag loads this carrier's own in-network entries to replace the current
			// list.
			CoverageRecords = _service.GetCoverageTableEntries(_carrierId, false);
			IsDirty = true;
			NotifyPropertyChanged(nameof(IsDirty));
			NotifyPropertyChanged(nameof(CoverageRecords));
		}

		/// <summary>
		/// Copies the Selected Coverage Record
		/// </summary>
		/// <param name="into3">wether or not to split into 3.</param>
		/// <returns>results from copy</returns>
		public List<CoverageModel> SplitSelectedCoverageRecord(bool into3)
		{
			// Split depends on exactly one selected record, as Split3WayEnabled and
			// CopyRecordEnabled require; with no selection this indexing throws.
			var results = new List<CoverageModel>() { ((CoverageModel)Selected[0]).Clone() };
			if (into3)
			{
				// In a three-way split the procedure range of the first piece is blanked, leaving
				// it for the user to fill.
				results[0].BeginProc = string.Empty;
				results[0].EndProc = string.Empty;
			}
			// The "-" and "+" suffixes place the new pieces just before and after the source row
			// in sort order.
			results[0].SortValue = ((CoverageModel)Selected[0]).SortValue + "-";
			results[0].PartOfSplit = true;

			var result2 = ((CoverageModel)Selected[0]).Clone();

			if (into3)
			{
				results.Add(result2);
				results[1].BeginProc = string.Empty;
				results[1].SortValue = ((CoverageModel)Selected[0]).SortValue + "+";
				results[1].PartOfSplit = true;
			}

			AddRangeOfCoverageRecords(results);
			return results;
		}
		/// <summary>
		/// Copies from a chosen CoverageTable that are markedStandard.
		/// </summary>
		/// <param name="id">id of which table to use</param>
		public void CopyFromStandardCoverageTable(int id)
		{
			var duplicatePresenter = DisplayMessageBoxPresenter.Factory.Make();

			var message =
				"The Current Coverage Table entries will be replaced with the selected Standard Coverage Table. \r\n\r\nContinue?";
			var result = duplicatePresenter.Display(message, "Copy Insurance Coverage Table", MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation);

			if (result != DialogResult.Yes)
			{
				return;
			}
			CoverageRecords.Clear();
			// Standard tables are stored under carrier id = table id × 10000000, for example 2 →
			// 20000000.
			CoverageRecords = _service.GetCoverageTableEntries(id * 10000000, false);
			IsDirty = true;
			NotifyPropertyChanged(nameof(IsDirty));
			NotifyPropertyChanged(nameof(CoverageRecords));
		}

		/// <summary>
		/// Reloads all coverage records
		/// </summary>
		public void Refresh()
		{
			_carrier = _service.LoadCarrier(_carrierId);
			CoverageRecords = _service.GetCoverageTableEntries(_carrierId, IsOutOfNetwork);

			if (CoverageRecords.Count > 0)
			{
				OrigMaxAutomodified = CoverageRecords.Select(x => x.OrigModifiedTime).Max();
			}
			else
			{
				// An empty table uses MaxValue as the baseline timestamp.
				OrigMaxAutomodified = DateTime.MaxValue;
			}

			NotifyPropertyChanged(nameof(CoverageRecords));
			NotifyPropertyChanged(nameof(SelectedCopayOptionIndex));
			// Loading from the service is not a user change, so the dirty flag is cleared after
			// the property notifications.
			IsDirty = false;

			UpdateErrorMessage();

			Validate();
		}

		/// <summary>
		/// Validates CoverageRecords
		/// </summary>
		/// <returns>success</returns>
		public bool Validate()
		{
			IsValid = true;
			// Overlap flags must be recomputed before the loop reads IsOverlapped.
			CheckForOverlapping();

			foreach (CoverageModel cov in CoverageRecords)
			{
				if (!cov.IsValid || cov.IsOverlapped)
				{
					IsValid = false;
					break;
				}
			}

			return IsValid;
		}

		/// <summary>
		/// checks for overlapping coverage ids
		/// </summary>
		private void CheckForOverlapping()
		{
			var temp = new List<IRangedProcedureObject>();
			temp.AddRange(CoverageRecords);
			RangedHelper.CheckForOverlaps(temp);
		}

		/// <summary>
		/// Adds a range of coverage records
		/// </summary>
		/// <param name="getResults">records to add</param>
		public void AddRangeOfCoverageRecords(List<CoverageModel> getResults)
		{
			CoverageRecords.AddRange(getResults);
			IsDirty = true;
			Validate();
		}

		/// <summary>
		/// Updates all coverage tables as needed.
		/// </summary>
		/// <param name="updateMe">object to update</param>
		/// <returns>all records to update</returns>
		public List<object> Update(object updateMe)
		{
			List<object> toUpdate = new();
			List<CoverageModel> wasOverlapped = new();
			List<CoverageModel> wasntOverlapped = new();

			//find first pass of overlaps
			foreach (var eCm in CoverageRecords)
			{
				if (eCm.IsOverlapped)
				{
					wasOverlapped.Add(eCm);
				}
				else
				{
					wasntOverlapped.Add(eCm);
				}
			}

			CheckForOverlapping();

			//update the first egde and any other end that changed
			foreach (var eCm in CoverageRecords)
			{
				bool isValid = eCm.IsValid;
				eCm.ValidateRecord();

				//find overlapping validation changes
				bool hasOverlapChange =
					(eCm.IsOverlapped && wasntOverlapped.Contains(eCm) ||
					 !eCm.IsOverlapped && wasOverlapped.Contains(eCm));

				// Only rows whose validity or overlap state changed are returned, plus the edited
				// row, so the view can redraw only those.
				if (isValid != eCm.IsValid || hasOverlapChange)
				{
					toUpdate.Add(eCm);
				}
			}

			if (updateMe != null && !toUpdate.Contains(updateMe))
			{
				toUpdate.Add(updateMe);
			}

			// Overlaps do not count toward validity here, unlike Validate.
			IsValid = CoverageRecords.All(e => e.IsValid);
			IsDirty = true;

			UpdateErrorMessage();

			return toUpdate;
		}

		/// <summary>
		/// Set the error message if maximums an be used.
		/// </summary>
		private void UpdateErrorMessage()
		{
			// No message when the table is empty, when the network's copay option is set, or when
			// no row has a positive copay.
			ErrorMessage =
				CoverageRecords.Count == 0 || (!IsOutOfNetwork &&
						SelectedCopayOptionIndex != CoPayCalcOptions.NoCopayCalculation || IsOutOfNetwork &&
						SelectedOONCopayOptionIndex != CoPayCalcOptions.NoCopayCalculation ||
						CoverageRecords.Max(x => x.CoPay) <= 0m)
					? string.Empty
					: "A Co-payment calculation needs to be selected for the Co-Pay amounts to be used for estimates.";
		}
		/// <summary>
		/// Presenter logic for discarding invalid entries.
		/// </summary>
		/// <returns>If <see langword="true"/> invalid changes were discarded.</returns>
		private bool discardInvalidEntries()
		{
			return DisplayMessageBoxPresenter.Factory.Make()
						.Display("You currently have invalid entries. Continue without saving?", "Invalid Entries", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK;
		}

		private bool discardUnsavedChanges()
		{
			var result = DisplayMessageBoxPresenter.Factory.Make()
						.Display("You have unsaved changes. Do you want to save changes before continuing?\nSelecting 'No' will discard your unsaved changes.",
						"Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				return SaveWithUI();
			}
			else if (result == DialogResult.No)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Determines if the table can close cleanly.
		/// </summary>
		public bool CanClose()
		{
			if (IsDirty && IsValid)
			{
				return discardUnsavedChanges();
			}

			// Clean state closes; a dirty but invalid table cannot be saved, so the user may only
			// discard it.
			return !IsDirty || IsValid || discardInvalidEntries();
		}
	}
}
