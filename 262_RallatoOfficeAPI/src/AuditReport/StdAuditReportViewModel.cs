/*
 * View model for the standard audit report, built on the shared audit report base. It keeps its
 * own reference to the record generator and passes the category filter and the all-categories flag
 * straight through to it. The generator therefore holds this state, and the view model keeps no
 * copy.
 */
using Rallato.Common.Forms;
using Rallato.LegacyReports.Audit;
using Rallato.LegacyReports.Data;
using Rallato.Office.API.AuditReport.Data;
using Rallato.Office.API.AuditReport.ViewModels;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;

namespace Rallato.Office.API.AuditReport
{
	public class StdAuditReportViewModel : BaseAuditReportViewModel, IStandardAuditReportViewModel
	{
		public StdAuditReportViewModel(IInvoker invoker, IAuditReportDao dao, AuditReportRecordGenerator reportRecordGenerator,
			IMessageProvider messageProvider) : base(invoker, dao, reportRecordGenerator, messageProvider)
		{
			// Kept here as well as passed to the base, so the category properties below can
			// forward to it.
			ReportRecordGenerator = reportRecordGenerator;
		}

		private AuditReportRecordGenerator ReportRecordGenerator { get; }
		/// <summary>
		/// Supplies the items for the form's audit category list.
		/// </summary>
		public Rallato.Common.Controls.Core.ISimpleListDataProvider AuditSourceProvider { get; } = new AuditSourceDataProvider();

		public List<EAuditCategory> SelectedAuditCategories
		{
			get { return ReportRecordGenerator.SelectedAuditCategories; }
			set { ReportRecordGenerator.SelectedAuditCategories = value; }
		}

		public bool AllCategoriesChecked
		{
			get { return ReportRecordGenerator.AllCategoriesChecked; }
			set { ReportRecordGenerator.AllCategoriesChecked = value; }
		}
	}
}
