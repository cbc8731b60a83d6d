/*
 * Narrows a progress filter to one TxCase. With no case set, the base rules apply. Otherwise a
 * procedure passes when its date is in range and it either has the case's id, has one of the
 * import chart statuses, or has id 0 while the case is the default one.
 */
using System;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.RptArchitect
{
	public class ReportProgressFilter : Rallato.POAssist.Progress.ProgressFilter
	{
		private TxCase _caseRecord;

		public TxCase ViewByCase
		{
			get { return _caseRecord; }
			set
			{
				// Assigning the same case raises no event, while a change raises OnFilterModified
				// with the Filter reason.
				if (_caseRecord != value)
				{
					_caseRecord = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.Filter));
				}
			}
		}
		public ReportProgressFilter(ProgressItems progressItems) : base(progressItems)
		{
			// The base class's default charting state is applied as soon as the filter is built.
			base.SetToDefaultChartingState();
		}

		protected override bool IsValidProcedure(ProcedureContainer item)
		{
			if (null == _caseRecord)
				return base.IsValidProcedure(item);

			return base.DateIsInRange(item.Date) && ProcedureTiedToSelectedCase(item);
		}

		private bool ProcedureTiedToSelectedCase(ProcedureContainer item)
		{
			bool blnProChartRecord = false;

			if ((item.TxCaseId == _caseRecord.CaseId) ||
				(item.Procedure.ChartStatus == EChartStatus.Import) ||
				(item.Procedure.ChartStatus == EChartStatus.ImportLab) ||
				(item.Procedure.ChartStatus == EChartStatus.ImportRx) ||
				(item.Procedure.ChartStatus == EChartStatus.ImportX) ||
				(_caseRecord.IsDefaultCase == true && item.TxCaseId == 0))
			{
				blnProChartRecord = true;
			}

			return blnProChartRecord;
		}

	}
}
