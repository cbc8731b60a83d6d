/*
 * Formats an insurance carrier's display name as its name and group joined by a comma, for both
 * the repository carrier type and the report data carrier type.
 */
using Rallato.POAssist.Insurance;
using Report.Common.Data;

namespace Report.Common.ReportBase.Formatters
{
    public static class InsuranceCarrierFormatter
    {
        public static string FormatName(this Rallato.POAssist.Insurance.InsuranceCarrier carrier)
        {
            return FormatName(carrier.CompanyName, carrier.GroupName);
        }

        public static string FormatName(this Data.InsuranceCarrier carrier)
        {
            return FormatName(carrier.Name, carrier.Group);
        }

        public static string FormatName(string name, string group)
        {
            // Trimming spaces and commas drops the separator when either part is empty, so name
            // "Ace" with an empty group gives "Ace".
            return $"{name}, {group}".Trim(' ', ',');
        }
    }
}
