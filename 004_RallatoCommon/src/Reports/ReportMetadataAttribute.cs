using System;

namespace Rallato.Common.Reports
{
    /// <summary>
    /// Names the report template class of a report plug-in assembly (185's ProviderAging.ReportMain).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ReportMetadataAttribute : Attribute
    {
        public ReportMetadataAttribute(Type reportType)
        {
            ReportType = reportType;
        }

        public Type ReportType { get; }
    }
}
