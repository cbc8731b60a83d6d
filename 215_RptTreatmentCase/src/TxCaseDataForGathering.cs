using Rallato.Common;
using Rallato.Common.Reports.TxPlanner;

namespace RptTreatmentCase
{
	/// <summary>
	/// TxCaseDataForGathering class holds the report and dialog interfaces
	/// used while gathering the treatment case data.
	/// </summary>
	public class TxCaseDataForGathering
	{
		/// <summary>
		/// Both references are stored as passed; the constructor does no null check, so either
		/// getter may return null.
		/// </summary>
		private IRptTreatmentCase m_iRptTreatmentCase;
		private ITxCaseDialog m_iTxCaseDialog;

		/// <summary>
		/// Constructor for TxCaseDataForGathering
		/// </summary>
		public TxCaseDataForGathering(IRptTreatmentCase iRptTreatmentCase, ITxCaseDialog iTxCaseDialog)
		{
			// The holder only carries the pair together; it neither copies nor disposes the report
			// or the dialog.
			m_iRptTreatmentCase = iRptTreatmentCase;
			m_iTxCaseDialog = iTxCaseDialog;
		}

		/// <summary>
		/// Gets the IRptTreatmentCase interface
		/// </summary>
		public IRptTreatmentCase iRptTreatmentCase
		{
			get
			{
				return m_iRptTreatmentCase;
			}
		}

		/// <summary>
		/// Gets the TxCase dialog interface
		/// </summary>
		public ITxCaseDialog iTxCaseDialog
		{
			get
			{
				return m_iTxCaseDialog;
			}
		}
	}
}
