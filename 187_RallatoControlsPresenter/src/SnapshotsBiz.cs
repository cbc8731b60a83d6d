using System.Collections;
using Rallato.Common.Reports;
using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;
using Rallato.RptArchitect.TxPlanner;

namespace Rallato.RptArchitect.Snapshots
{
	/// <summary>
	/// Prints the Snapshots pane's snapshots. No part holds this report: the snapshots are printed
	/// with the case they were taken of, through the treatment case report (222's TreatmentCaseBiz,
	/// which takes a snapshot list for the presenter).
	/// </summary>
	public class SnapshotsBiz
	{
		public EPrintStatus RunReport(Patient patient, TxCase currentCase, ArrayList snapshotList)
		{
			return new TreatmentCaseBiz(Rallato.Common.EPelneroModule.Presenter).RunReport(patient, currentCase, snapshotList, null);
		}
	}
}
