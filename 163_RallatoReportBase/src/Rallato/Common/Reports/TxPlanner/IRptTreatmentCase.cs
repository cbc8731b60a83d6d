/*
 * Gives treatment case reports the current patient, the case record, the snapshot and
 * education-topic lists and the practice name, on top of IForTxCaseDlg.
 */
using Rallato.ReportBase;
using System.Collections;

namespace Rallato.Common.Reports.TxPlanner
{
	public interface IRptTreatmentCase : IForTxCaseDlg
	{		
		object CurrentPatient { get; }		
		object CurrentCaseRecord { get; }

		ArrayList SnapshotArray { get; }
		ArrayList PatEdTopicArray { get; }
		string PracticeName { get; }
	}
}
