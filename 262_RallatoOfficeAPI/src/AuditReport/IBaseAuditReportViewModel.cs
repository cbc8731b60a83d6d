/*
 * Declares the view model shared by the audit report dialogs. It covers date range data, provider
 * selection flags and ids, the print-to-file choice and file name validation, the OK button state
 * and error text, and the command that generates the report record.
 */
namespace Rallato.Office.API.AuditReport
{
    using System.Collections.Generic;
    using Rallato.Common.RecurringTasks;
    using Rallato.LegacyReports.Data;
    using Rallato.Common.Controls.Core;

    /// <summary>
    /// Callback the view model invokes to close its view; the provider/staff form assigns its Close
    /// method here.
    /// </summary>
    public delegate void CloseView();
    public delegate void LaunchDxPrint();
    public interface IBaseAuditReportViewModel :
        ISpecificDateOrRangeData {

        IReportsRecord GenerateReportRecord();
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        bool ShowExternalStaffMembers {get;}
        bool PrintToFile { get; set; }
        string FileName { get; set; }

        int ReportId { get; }
        IProviderDataProvider ProviderControlProvider { get; }
        List<string> ProviderIds { get; set; }
        bool AllProviderChecked { get; set; }
        bool InactiveIncludedChecked { get; set; }
        bool ExternalUsersIncludedChecked { get; set; }
        bool OK_ButtonEnabled { get; }
        string ProviderSelectionErrorProviderText { get; }
        bool DxPrintShouldBeLaunched { get; }
        /// <summary>
        /// These delegate properties let the view hand its own methods to the view model rather
        /// than the view model knowing the form.
        /// </summary>
        LaunchDxPrint LaunchDxPrintFunction { get; set; }
        CloseView CloseViewFunction { get; set; }

        void ProcessReportGenerateCommand();

        string ValidateFileName(string value);
    }
}
