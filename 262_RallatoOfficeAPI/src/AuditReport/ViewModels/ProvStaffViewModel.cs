/*
 * View model for the provider/staff audit report, built on the base audit view model. Its two
 * report options, ReportByInactivatedProvider and IncludeDetails, are stored directly in the
 * AuditUsersReportRecordGenerator it receives, so whatever the form sets is what that generator
 * holds.
 */
namespace Rallato.Office.API.AuditReport.ViewModels
{
    using System.Media;
    using System.Windows.Forms;
    using Rallato.Common.Forms;
    using Rallato.LegacyReports.Audit;
    using Brivino.Gui.Mvvm;

    public class ProvStaffViewModel : BaseAuditReportViewModel, IProvStaffAuditReportViewModel
    {
        private readonly AuditUsersReportRecordGenerator _reportRecordGenerator;

        #region Constructors and Destructor

        public ProvStaffViewModel(IInvoker invoker, IAuditReportDao dao, AuditUsersReportRecordGenerator reportRecordGenerator, IMessageProvider messageProvider)
        : base(invoker, dao, reportRecordGenerator, messageProvider)
        {
            // The same generator is also passed to the base constructor; keeping the concrete type
            // here gives access to its option properties.
            this._reportRecordGenerator = reportRecordGenerator;
        }

        #endregion Constructors and Destructor      

        public bool ReportByInactivatedProvider
        {
            get { return this._reportRecordGenerator.ByInactivatedProvider; }
            set { this._reportRecordGenerator.ByInactivatedProvider = value; }
        }

        public bool IncludeDetails
        {
            get { return this._reportRecordGenerator.IncludeDetails; }
            set { this._reportRecordGenerator.IncludeDetails = value; }
        }
    }
}
