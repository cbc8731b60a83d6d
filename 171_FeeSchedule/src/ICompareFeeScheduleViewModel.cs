/*
 * Defines what a view model offers for comparing an original and a new fee schedule: names and ids
 * of both, validity and dirty flags, the compared rows, sorting, a delimited report, renaming,
 * loading or reloading with optional auto-change settings, clearing, deleting and saving.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace FeeSchedule
{
	public interface ICompareFeeScheduleViewModel
	{
		bool FeeNameIsValid { get; }
		bool Dirty { get; }
		string OriginalFeeName { get; }
		string OriginalFeeColumnName { get; }
		short OriginalFeeScheduleId { get; }
		string NewFeeName { get; }
		string NewFeeColumnName { get; }
		short NewFeeScheduleId { get; }
		string OfficeFeeName { get; }
		bool CopyEnabled { get; }
		bool OfficeFeeEdit { get; }
		List<CompareFeeScheduleRow> FeeData { get; }
		void SortBy(string property, ListSortDirection direction);
		string FeeScheduleCompareReport(string delimiter);
		bool ChangeName(string newName);
		void Reload(AutoFeeChangeSettings settings = null);
		void Load(int origFeeId, int newFeeId, AutoFeeChangeSettings settings = null);
		void ClearFees();
		void DeleteNewFeeSchedule();
		bool SaveNewFees();
		bool IsValid();
	}
}
