/*
 * Serves as the root of the serialized report: XmlRoot names the root element Report, and each
 * property becomes a named child element. Because XmlElement sits on the two lists, each group and
 * each chart is written as its own repeated Groups or Charts element, with no wrapping container.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Report.Common.Models;
using Report.Common.Models.Charts;

namespace Report.NewPatientSummary.Models;

[Serializable]
[XmlRoot("Report")]
public class ReportData : ReportDataBase
{
    [XmlElement("Options")]
    public ReportOptionsData Options { get; set; }

    [XmlElement("Header")]
    public HeaderData Header { get; set; }

    [XmlElement("Groups")]
    public List<GroupData> Groups { get; set; }

    [XmlElement("GrandTotals")]
    public TotalsData GrandTotals { get; set; }

    [XmlElement("Charts")]
    public List<ChartData> Charts { get; set; }
}
