using System.Net;
using System.Text;
using System.Windows.Forms;
using InsEstimator;
using Rallato.Common.Insurance;
using Rallato.PORep.Finance;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>
	/// The Treatment Planner's case detail pane: a page with the selected case's procedures in the columns
	/// that the pane's settings (<see cref="TxCaseHelper.PaneBSettingOptions"/>) turn on, with their
	/// insurance estimates, and the case totals.
	/// </summary>
	public partial class PanelBControl : WebBrowser
	{
		private TxCase _case;
		private IInsuranceEstimator _estimator;
		private string _otherFeeScheduleName = string.Empty;

		/// <summary>The heading of the Other Fee column.</summary>
		public string OtherFeeScheduleName
		{
			get { return _otherFeeScheduleName; }
			set { _otherFeeScheduleName = value ?? string.Empty; }
		}

		/// <summary>The page last shown.</summary>
		internal string CaseDetailHtml { get; private set; }

		public void SetTxCase(TxCase txCase)
		{
			if (!ReferenceEquals(txCase, _case))
				_estimator = null;
			_case = txCase;
			RefreshCaseDetail();
		}

		/// <summary>The estimates are worked out again at the next refresh (after the patient's insurance or fees changed).</summary>
		public void ResetInsuranceEstimator()
		{
			_estimator = null;
			if (_case != null)
				RefreshCaseDetail();
		}

		public void RefreshCaseDetail()
		{
			CaseDetailHtml = BuildHtml();
			DocumentText = CaseDetailHtml;
		}

		internal string BuildHtml()
		{
			PaneBSettings options = TxCaseHelper.PaneBSettingOptions;
			StringBuilder html = new StringBuilder("<html><body style=\"font-family:Arial;font-size:9pt\">");
			if (_case == null)
				return html.Append("No case selected.</body></html>").ToString();
			html.Append("<h3>").Append(Encode(_case.Description)).Append("</h3>");
			html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"><tr>");
			Head(html, options.View_ProcedureInformation_DateEntered, "Date Entered");
			Head(html, options.View_ProcedureInformation_ProcedureDate, "Date");
			Head(html, options.View_ProcedureInformation_ProcedureCode, "Code");
			Head(html, options.View_ProcedureInformation_Tooth, "Tooth");
			Head(html, options.View_ProcedureInformation_Surface, "Surface");
			Head(html, options.View_ProcedureInformation_Description, "Description");
			Head(html, options.View_ProcedureInformation_ProcedureNotes, "Notes");
			Head(html, options.View_ProcedureInformation_Fee, "Fee");
			Head(html, options.View_ProcedureInformation_OtherFee, OtherFeeScheduleName);
			Head(html, options.View_ProcedureInformation_PrimaryDentalInsuranceEstimate, "Prim. Ins.");
			Head(html, options.View_ProcedureInformation_SecondaryDentalInsuranceEstimate, "Sec. Ins.");
			Head(html, options.View_ProcedureInformation_PatientPortion, "Pat. Portion");
			Head(html, options.View_ProcedureInformation_PreEst, "Pre-Est");
			html.Append("</tr>");

			decimal fee = 0, otherFee = 0, primary = 0, secondary = 0, patient = 0;
			foreach (IProgressItemContainer item in _case.FilteredProcedures)
			{
				ProcedureContainer proc = item as ProcedureContainer;
				if (proc == null)
					continue;
				ProcedureEstData est = Estimator.GetProcedureEstData(proc.ProcedureId);
				decimal pri = est.GetInsuranceEstimate(EInsurancePosition.Primary);
				decimal sec = est.GetInsuranceEstimate(EInsurancePosition.Secondary);
				decimal other = OtherFee(proc.ProcedureCodeId, options.FeeScheduleId);
				html.Append("<tr>");
				Cell(html, options.View_ProcedureInformation_DateEntered, proc.CreateDate.ToShortDateString());
				Cell(html, options.View_ProcedureInformation_ProcedureDate, proc.Date.ToShortDateString());
				Cell(html, options.View_ProcedureInformation_ProcedureCode, proc.AdaCode);
				Cell(html, options.View_ProcedureInformation_Tooth, proc.ToothString);
				Cell(html, options.View_ProcedureInformation_Surface, proc.Surface);
				Cell(html, options.View_ProcedureInformation_Description, proc.Description);
				Cell(html, options.View_ProcedureInformation_ProcedureNotes, proc.Note);
				Cell(html, options.View_ProcedureInformation_Fee, proc.Amount.ToString("C"));
				Cell(html, options.View_ProcedureInformation_OtherFee, other.ToString("C"));
				Cell(html, options.View_ProcedureInformation_PrimaryDentalInsuranceEstimate, pri.ToString("C"));
				Cell(html, options.View_ProcedureInformation_SecondaryDentalInsuranceEstimate, sec.ToString("C"));
				Cell(html, options.View_ProcedureInformation_PatientPortion, est.PatPortion.ToString("C"));
				Cell(html, options.View_ProcedureInformation_PreEst, proc.PreAuthStatus.ToString());
				html.Append("</tr>");
				fee += proc.Amount; otherFee += other; primary += pri; secondary += sec; patient += est.PatPortion;
			}
			html.Append("</table>");
			if (options.View_ViewTreatmentPlanCaseTotals_Element.Value)
				html.Append("<p>Case total: ").Append(fee.ToString("C"))
					.Append(options.View_ProcedureInformation_OtherFee ? "; " + Encode(OtherFeeScheduleName) + ": " + otherFee.ToString("C") : string.Empty).Append("</p>");
			if (options.View_ViewTreatmentPlanCaseEstimatedTotals_Element.Value)
				html.Append("<p>Estimated primary insurance: ").Append(primary.ToString("C"))
					.Append("; secondary insurance: ").Append(secondary.ToString("C"))
					.Append("; patient portion: ").Append(patient.ToString("C")).Append("</p>");
			return html.Append("</body></html>").ToString();
		}

		private IInsuranceEstimator Estimator
		{
			get
			{
				if (_estimator == null)
					_estimator = new EstimateHelper(_case.TxCaseRecord.PatientId, _case.CaseId, 0);
				return _estimator;
			}
		}

		private static decimal OtherFee(int procCodeId, int feeScheduleId)
		{
			if (feeScheduleId == 0)
				return 0;
			foreach (FeeschedRecord record in FeeschedRecord.LoadByCodeIdAndSchedId(procCodeId, feeScheduleId))
				return record.Amount;
			return 0;
		}

		private static void Head(StringBuilder html, bool shown, string text)
		{
			if (shown)
				html.Append("<th>").Append(Encode(text)).Append("</th>");
		}

		private static void Cell(StringBuilder html, bool shown, string text)
		{
			if (shown)
				html.Append("<td>").Append(Encode(text)).Append("</td>");
		}

		private static string Encode(string text)
		{
			return WebUtility.HtmlEncode(text ?? string.Empty);
		}
	}
}
