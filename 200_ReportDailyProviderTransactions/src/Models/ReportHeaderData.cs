/*
 * XML-serializable header holding the selected providers and billing types as strings, each under
 * a fixed element name.
 */
using System;
using System.Xml.Serialization;

namespace Report.DailyProviderTransactions.Models
{
    [Serializable]
    public class ReportHeaderData
    {
        [XmlElement(ElementName = "SelectedProviders")]
        public string SelectedProviders { get; set; }

        [XmlElement(ElementName = "SelectedBillingTypes")]
        public string SelectedBillingTypes { get; set; }
        }
}
