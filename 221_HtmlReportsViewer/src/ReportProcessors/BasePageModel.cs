/*
 * Data-contract base carrying the optional From and Till integers shared by the page models.
 */
using System.Runtime.Serialization;

namespace HtmlReportsViewer.ReportProcessors
{
    [DataContract]
    public class BasePageModel
    {
        [DataMember]
        public int? From { get; set; }
        [DataMember]
        public int? Till { get; set; }
    }
}
