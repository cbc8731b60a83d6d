namespace Rallato.LegacyReports.Audit
{
    /// <summary>
    /// The provider/staff audit trail report: changes to the chosen providers and staff, or (by inactivated
    /// provider) the changes that inactivating them made, with or without the details.
    /// </summary>
    public class AuditUsersReportRecordGenerator : AuditReportBaseGenerator
    {
        private const byte ByInactivatedProviderFlag = 8;
        private const byte IncludeDetailsFlag = 16;

        public bool ByInactivatedProvider { get; set; }
        public bool IncludeDetails { get; set; }

        protected override string ReportName => "Prov Staff Audit";
        protected override string ReportDescription => "Provider/Staff Audit Trail Report";

        protected override void FillOptions(RptRecordBuilder builder)
        {
            builder._dodaRec.flag1 |= (byte)((ByInactivatedProvider ? ByInactivatedProviderFlag : 0) | (IncludeDetails ? IncludeDetailsFlag : 0));
        }
    }
}
