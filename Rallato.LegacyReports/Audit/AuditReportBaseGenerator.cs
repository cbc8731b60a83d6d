using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.RecurringTasks;
using Rallato.LegacyReports.Data;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace Rallato.LegacyReports.Audit
{
    /// <summary>
    /// Builds an audit report request of the batch: its date range (a fixed range, or one relative to the
    /// report date), the providers it is limited to, whether inactive and external users count, and
    /// whether it goes to a file. The derived generators name the report and add their own options.
    /// </summary>
    public abstract class AuditReportBaseGenerator : ISpecificDateOrRangeData
    {
        private const byte InactiveIncludedFlag = 1;
        private const byte ExternalUsersIncludedFlag = 2;
        private const byte PrintToFileFlag = 4;

        protected AuditReportBaseGenerator()
        {
            AllProviders = true;
            ProviderIds = new List<string>();
            ReportDate = DateTime.Today;
            FromAbsoluteDate = ToAbsoluteDate = DateTime.Today;
        }

        public DateTime ReportDate { get; set; }
        public bool AllProviders { get; set; }
        public List<string> ProviderIds { get; set; }
        public bool InactiveIncluded { get; set; }
        public bool ExternalUsersIncluded { get; set; }
        public bool PrintToFile { get; set; }
        public string FileName { get; set; }

        public bool UseAbsoluteRange { get; set; }
        public DateTime ToAbsoluteDate { get; set; }
        public DateTime FromAbsoluteDate { get; set; }
        public int ToUnitValue { get; set; }
        public EDateOption ToDateOption { get; set; }
        public ERelativeDateOffset ToRelativeDateOffset { get; set; }
        public int FromUnitValue { get; set; }
        public EDateOption FromDateOption { get; set; }
        public ERelativeDateOffset FromRelativeDateOffset { get; set; }

        protected abstract string ReportName { get; }
        protected abstract string ReportDescription { get; }

        /// <summary>The derived report's own options, written into the request.</summary>
        protected virtual void FillOptions(RptRecordBuilder builder)
        {
        }

        public bool CreateReportRecord(out IReportsRecord record, IConnection connection)
        {
            return CreateReportRecord(out record, false, connection);
        }

        /// <summary>
        /// Saves the request; toFile (a valid file name was given) sends the report to FileName, for the print
        /// queue that the caller then starts. The stored record comes back in record.
        /// </summary>
        public bool CreateReportRecord(out IReportsRecord record, bool toFile, IConnection connection)
        {
            record = null;
            var builder = new RptRecordBuilder(ReportName, ReportDescription);
            var range = this.CalculateDateRange(ReportDate);
            builder._dodaRec.Report_Date = RALLATODateConverter.ToRallatoDate(ReportDate);
            builder._dodaRec.Date_Start = RALLATODateConverter.ToRallatoDate(range.Item1);
            builder._dodaRec.Date_End = RALLATODateConverter.ToRallatoDate(range.Item2);
            var providers = AllProviders ? new List<string>() : (ProviderIds ?? new List<string>()).Where(id => !string.IsNullOrWhiteSpace(id)).ToList();
            builder._dodaRec.SetPatient_Start(string.Join(",", providers));
            builder._dodaRec.flag1 = (byte)((InactiveIncluded ? InactiveIncludedFlag : 0)
                | (ExternalUsersIncluded ? ExternalUsersIncludedFlag : 0)
                | (toFile ? PrintToFileFlag : 0));
            builder._dodaRec.SetEmployer_Start(toFile ? FileName : string.Empty);
            FillOptions(builder);
            if (!builder.SaveReportRecord(connection))
                return false;
            var stored = new ReportsRecord();
            if (!stored.Load(builder._reportRec.Rptid, connection))
                return false;
            record = stored;
            return true;
        }
    }
}
