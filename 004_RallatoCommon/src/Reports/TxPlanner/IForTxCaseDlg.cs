using System.Collections.Generic;

namespace Rallato.Common.Reports.TxPlanner
{
	/// <summary>
	/// Snapshot checkbox state and the visit numbers for the case shown.
	/// </summary>
	public interface IForTxCaseDlg
	{
		bool ShowSnapshotCheckbox {get;}
		bool EnableSnapshotCheckbox {get;}

		List<int> GetCaseVisitNumArray();	// Assigns value to CaseVisitNumArray - only for user's data shown - not the whole insPlan list.
	}
}
