/*
 * Data-contract page model adding one signature flag to the range.
 */
using System.Runtime.Serialization;

namespace HtmlReportsViewer.ReportProcessors
{
    [DataContract]
    public class SignPageModel : BasePageModel
    {
        [DataMember]
        public bool ShowSignature { get; set; }
    }
}
