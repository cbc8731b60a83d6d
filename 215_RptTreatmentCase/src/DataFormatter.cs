using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace RptTreatmentCase
{
	/// <summary>
	/// Turns the gathered treatment case data into the report XML that the HTML report viewer's
	/// treatment planner processor (221) pages and renders: a TxCaseReport section (print options,
	/// header, procedures, case note, totals, insurance benefits) and the patient education, signed
	/// consent and snapshot sections, each with its RecCount.
	/// </summary>
	public class DataFormatter
	{
		private IGatheredData m_gatheredData;
		private XDocument m_xml;

		public DataFormatter(object data)
		{
			m_gatheredData = (IGatheredData)data;
		}

		/// <summary>Whether the report is previewed before printing (the dialog's choice).</summary>
		public bool PreviewReport
		{
			get { return m_gatheredData != null && m_gatheredData.GetReportOptions().printPreview; }
		}

		public void FormatData()
		{
			ReportInfo info = m_gatheredData.GetReportInfo();
			ReportOptions options = m_gatheredData.GetReportOptions();
			AppearanceOptions appearance = m_gatheredData.GetAppearanceOptions();
			ProcedureDisplayOptions columns = m_gatheredData.GetProcedureDisplayOptions();
			TxCaseData caseData = m_gatheredData.GetTxCaseData();

			XElement printOptions = new XElement("PrintOptions",
				Flag("UseCoverPage", appearance.useCoverPage),
				Flag("ShowTxPlanTotal", options.ShowTxPlanTotal),
				Flag("ShowFeeExpirationDate", options.ShowFeeExpirationDate),
				Flag("ShowFinanceStatus", options.showFinanceStatus),
				Flag("ShowPatBalance", options.showPatBalance),
				Flag("ShowFamilyBalance", options.showFamilyBalance),
				Flag("ShowCaseNote", options.showCaseNote),
				Flag("PrintSubtotals", options.printSubtotals),
				Flag("ShowGraphicChart", options.showGraphicChart),
				Flag("ShowPatEducation", options.showPatEd),
				Flag("ShowSignedConsent", options.showSignedConsent),
				Flag("ShowSnapshots", options.showSnapshots),
				Flag("ShowProcNotes", options.showProcNotes),
				Flag("ShowFamilyBenefits", options.showFamilyBenefits),
				Flag("ShowDentalInsBenefits", options.showDentalInsBenefits),
				Flag("ShowInsEstimates", options.showInsEstimates),
				new XElement("ReportStyle", appearance.ReportStyle),
				new XElement("HeaderStyle", appearance.HeaderStyle),
				new XElement("TopMargin", appearance.topMargin.ToString(CultureInfo.InvariantCulture)),
				new XElement("BottomMargin", appearance.bottomMargin.ToString(CultureInfo.InvariantCulture)),
				new XElement("HeaderColor1", Color(appearance.headerColor1)),
				new XElement("HeaderColor2", Color(appearance.headerColor2)),
				new XElement("SubHeaderColor", Color(appearance.subHeaderColor)),
				new XElement("FontColor", Color(appearance.fontColor)),
				new XElement("HeaderFontColor", Color(appearance.headerFontColor)),
				new XElement("LogoImage", appearance.logoImageFileName ?? string.Empty));

			XElement txCase = new XElement("TxCaseReport",
				printOptions,
				new XElement("ReportDate", info.reportDate.ToShortDateString()),
				new XElement("PracticeName", info.practiceName ?? string.Empty),
				new XElement("ProviderName", info.provName ?? string.Empty),
				new XElement("ProviderPhone", info.provPhone ?? string.Empty),
				new XElement("ProviderAddress1", info.provAddress1 ?? string.Empty),
				new XElement("ProviderAddress2", info.provAddress2 ?? string.Empty),
				new XElement("ProviderCity", info.provCity ?? string.Empty),
				new XElement("ProviderState", info.provState ?? string.Empty),
				new XElement("ProviderZip", info.provZip ?? string.Empty),
				new XElement("WebAddress", info.provWebAddress ?? string.Empty),
				new XElement("EmailAddress", info.provEMailAddress ?? string.Empty),
				new XElement("PatientName", info.patName ?? string.Empty),
				new XElement("PatientBirthdate", options.showBirthday ? info.patBirthdate ?? string.Empty : string.Empty),
				new XElement("PatientChartNum", options.showChartNum ? info.patChartNum ?? string.Empty : string.Empty),
				new XElement("PatientSSN", options.showSSNum ? info.patSSN ?? string.Empty : string.Empty),
				new XElement("CaseName", caseData.CaseName ?? info.caseName ?? string.Empty),
				new XElement("Priority", caseData.Priority ?? string.Empty),
				new XElement("AlternateCases", caseData.AlternateCases ?? string.Empty),
				new XElement("TeethImage", options.showGraphicChart ? caseData.TeethImage ?? string.Empty : string.Empty),
				FormatProcedures(columns, options),
				new XElement("CaseNote", new XElement("Paragraph", options.showCaseNote ? caseData.CaseNote ?? string.Empty : string.Empty)),
				FormatTotals(m_gatheredData.GetTxCaseTotals(), m_gatheredData.GetProcedureTotals()),
				FormatBenefits("PrimaryInsurance", m_gatheredData.GetPrimInsuranceBenefits()),
				FormatBenefits("SecondaryInsurance", m_gatheredData.GetSecInsuranceBenefits()));

			XElement education = new XElement("PatientEducationReport");
			foreach (PatientEducation topic in Items(m_gatheredData.GetPatientEducationArray()))
			{
				education.Add(new XElement("PatEducationData",
					new XElement("Title", topic.patEdTopicTitle ?? string.Empty),
					new XElement("Image", topic.patEdImagePath ?? string.Empty),
					new XElement("PatEdText", new XElement("Paragraph", topic.patEdText ?? string.Empty))));
			}
			education.SetAttributeValue("RecCount", education.Elements().Count());

			XElement consents = new XElement("SignedConsentReport");
			foreach (SignedConsent consent in Items(m_gatheredData.GetSignedConsentArray()))
			{
				consents.Add(new XElement("SignedConsent",
					new XElement("ReportTitle", consent.reportTitle ?? string.Empty),
					new XElement("consentText", consent.consentText ?? string.Empty),
					new XElement("PatientName", consent.patientName ?? string.Empty),
					new XElement("PatientSignature", consent.patSignaturePath ?? string.Empty),
					new XElement("PatientDate", consent.patDate.ToShortDateString()),
					new XElement("ProviderName", consent.provName ?? string.Empty),
					new XElement("ProviderSignature", consent.provSignaturePath ?? string.Empty),
					new XElement("ProviderDate", consent.provDate.ToShortDateString())));
			}
			consents.SetAttributeValue("RecCount", consents.Elements().Count());

			XElement snapshots = new XElement("SnapshotReport");
			Snapshot[] snapshotArray = m_gatheredData.GetSnapshotArray();
			if (snapshotArray != null)
			{
				foreach (Snapshot snapshot in snapshotArray)
				{
					if (snapshot != null)
						snapshots.Add(new XElement("Snapshot", new XElement("Path", snapshot.snapshotPath ?? string.Empty)));
				}
			}
			snapshots.SetAttributeValue("RecCount", snapshots.Elements().Count());

			m_xml = new XDocument(new XElement("Report", txCase, education, consents, snapshots));
		}

		/// <summary>The report XML; empty before FormatData.</summary>
		public string GetXMLString()
		{
			return m_xml == null ? string.Empty : m_xml.ToString(SaveOptions.DisableFormatting);
		}

		public void ClearMemory()
		{
			m_gatheredData = null;
			m_xml = null;
		}

		private XElement FormatProcedures(ProcedureDisplayOptions columns, ReportOptions options)
		{
			XElement procedures = new XElement("Procedures");
			ProcedureData[] rows = m_gatheredData.GetProcedureDataArray();
			if (rows == null)
				return procedures;
			foreach (ProcedureData row in rows)
			{
				if (row == null)
					continue;
				XElement rec = new XElement("ProcRec");
				if (columns.showDate) rec.Add(new XElement("Date", row.procDate.ToShortDateString()));
				if (columns.showVisit) rec.Add(new XElement("Visit", row.visit));
				if (columns.showTooth) rec.Add(new XElement("Tooth", row.tooth ?? string.Empty));
				if (columns.showSurface) rec.Add(new XElement("Surface", row.surface ?? string.Empty));
				if (columns.showProcCode) rec.Add(new XElement("ProcCode", row.procCode ?? string.Empty));
				if (columns.showProvider) rec.Add(new XElement("Provider", row.provider ?? string.Empty));
				if (columns.showDescription) rec.Add(new XElement("Description", row.description ?? string.Empty));
				if (columns.showProcAmount) rec.Add(new XElement("Fee", Money(row.procAmount)));
				if (columns.showFeeSchedule) rec.Add(new XElement("FeeSchedule", Money(row.feeSched)));
				if (options.showInsEstimates)
				{
					if (columns.showPatPortion) rec.Add(new XElement("PatPortion", Money(row.patPortion)));
					if (columns.showPrimInsPortion) rec.Add(new XElement("PrimInsPortion", Money(row.primIns)));
					if (columns.showSecInsPortion) rec.Add(new XElement("SecInsPortion", Money(row.secIns)));
				}
				rec.Add(new XElement("Completed", row.completed));
				rec.Add(new XElement("Note", options.showProcNotes ? row.note ?? string.Empty : string.Empty));
				if (options.printSubtotals && row.visitTotals != null)
				{
					rec.Add(new XElement("VisitTotal",
						new XElement("Visit", row.visitTotals.VisitNumber),
						new XElement("Fee", Money(row.visitTotals.ProcAmount)),
						new XElement("PatPortion", Money(row.visitTotals.PatPortion)),
						new XElement("PrimIns", Money(row.visitTotals.PrimIns)),
						new XElement("SecIns", Money(row.visitTotals.SecIns))));
				}
				procedures.Add(rec);
			}
			return procedures;
		}

		private static XElement FormatTotals(TxCaseTotals totals, ProcedureTotals procedureTotals)
		{
			XElement element = new XElement("Totals");
			if (procedureTotals != null)
			{
				element.Add(new XElement("Fee", Money(procedureTotals.ProcAmount)),
					new XElement("PatPortion", Money(procedureTotals.PatPortion)),
					new XElement("PrimIns", Money(procedureTotals.PrimIns)),
					new XElement("SecIns", Money(procedureTotals.SecIns)),
					new XElement("FeeSchedule", Money(procedureTotals.FeeSched)));
			}
			if (totals != null)
			{
				element.Add(new XElement("TreatmentPlanTotal", Money(totals.treatmentPlanTotal)),
					new XElement("EstDeductApplied", Money(totals.estDeductApplied)),
					new XElement("EstInsPayment", Money(totals.estInsPayment)),
					new XElement("EstPatPortion", Money(totals.estPatPortion)),
					new XElement("FinanceStatus", totals.financeStatus ?? string.Empty),
					new XElement("PatBalance", Money(totals.patBalance)),
					new XElement("FamilyBalance", Money(totals.familyBalance)),
					new XElement("FeeExpirationDate", totals.feeExpirationDate == DateTime.MinValue ? string.Empty : totals.feeExpirationDate.ToShortDateString()));
			}
			return element;
		}

		private static XElement FormatBenefits(string name, InsuranceBenefits benefits)
		{
			XElement element = new XElement(name);
			if (benefits == null)
				return element;
			element.Add(new XElement("InsuranceName", benefits.insuranceName ?? string.Empty),
				new XElement("AnnualPlanBenefits", Money(benefits.annualPlanBenefits)),
				new XElement("PaidBenefitsYTD", Money(benefits.paidBenefitsYTD)),
				new XElement("PendingInsEstYTD", Money(benefits.pendingInsEstYTD)),
				new XElement("EstBenefitsRemaining", Money(benefits.estBenefitsRemaining)),
				new XElement("FamAnnualBenefits", Money(benefits.famAnnualBenefits)),
				new XElement("FamPaidBenefitsYTD", Money(benefits.famPaidBenefitsYTD)),
				new XElement("FamPendingInsEstYTD", Money(benefits.famPendingInsEstYTD)),
				new XElement("FamEstBenefitsRemaining", Money(benefits.famEstBenefitsRemaining)));
			return element;
		}

		private static IEnumerable Items(ArrayList list)
		{
			return list ?? new ArrayList();
		}

		private static XElement Flag(string name, bool value)
		{
			return new XElement(name, value ? "True" : "False");
		}

		private static string Money(decimal amount)
		{
			return amount.ToString("0.00", CultureInfo.InvariantCulture);
		}

		private static string Color(System.Drawing.Color color)
		{
			return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
		}
	}
}
