/*
 * Contract for a coverage table editor's view model. It covers a carrier's coverage table, in
 * network or out of network, and also default coverage tables identified by
 * DefaultCoverageTableID. It adds an enable flag for each editing action, the selected rows,
 * in-network and out-of-network copay calculation options, and operations that add, split, delete,
 * clear and copy coverage records.
 */
using System.Collections.Generic;
using Rallato.Common.Insurance;
using Pelnero.Common.Entities;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
	public interface ICoverageTableViewModel : IDirtySupportViewModel
	{
		bool AddEnabled { get; }
		bool EditEnabled { get; }
		bool CopyRecordEnabled { get; }
		bool Split3WayEnabled { get; }
		bool DeleteEnabled { get; }
		bool ClearEnabled { get; }
		bool CopyFromCarrierEnabled { get; }
		bool CopayOptionComboBoxEnabled { get; }
		bool IsEditMode { get; set; }
		bool IsOutOfNetwork { get; }
		bool CoPayAmountsExistWithoutCalculations { get; }

		string HeaderText { get; }
		
		List<CoverageModel> CoverageRecords { get; }
		List<ProcedureCode> ProcedureCodes { get; }
		List<string> DefaultCoverageTableNames { get; }
		
		/// <summary>
		/// The selection is an untyped object list, so implementers must cast to CoverageModel.
		/// </summary>
		List<object> Selected { get; set; }
		CoPayCalcOptions SelectedCopayOptionIndex { get; set; }
		CoPayCalcOptions SelectedOONCopayOptionIndex { get; set; }
		
		string ErrorMessage { get; }

		bool IsDefaultCoverageTableEditor { get; }
		bool NonDefaultCoverageTableControlsAreHidden { get; }
		int DefaultCoverageTableID { get; }
		string CurrentCoverageTableName { get; set; }
		string DefaultCoverageTableNameToSave { get; }
		
		void EditCell();
		bool Validate();
		CoverageModel AddCoverageRecord(string oldSortedValue);
		/// <summary>
		/// into3 chooses a three-way split, which matches the separate Split3WayEnabled flag.
		/// </summary>
		List<CoverageModel> SplitSelectedCoverageRecord(bool into3);
		List<CoverageModel> DeleteSelectedCoverageRecords();
		bool ClearCoverageRecords();
		void CopyFromCarrier();
		void CopyFromStandardCoverageTable(int id);
		/// <summary>
		/// Update takes and returns untyped objects, just like Selected.
		/// </summary>
		List<object> Update(object updateMe);
		void CopyFromInNetwork();
		bool CanClose();
		/// <summary>
		/// SaveWithUI sits beside the inherited Save and CanClose, for saves that may involve the
		/// user.
		/// </summary>
		bool SaveWithUI();
	}
}
