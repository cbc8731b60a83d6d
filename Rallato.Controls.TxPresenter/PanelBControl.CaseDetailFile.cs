using System.IO;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.TxPresenter
{
	public partial class PanelBControl
	{
		/// <summary>
		/// Shows the case's detail page (the Presenter's Case Detail item); with a file path the page is
		/// also written there, for the show that plays it later. With newEstimates the insurance
		/// estimates are worked out afresh.
		/// </summary>
		public void CreateCaseDetailHTML(TxCase txCase, bool newEstimates, string filePath)
		{
			SetTxCase(txCase);
			if (newEstimates)
				ResetInsuranceEstimator();
			if (!string.IsNullOrEmpty(filePath))
				File.WriteAllText(filePath, CaseDetailHtml);
		}
	}
}
