/*
 * Data-contract page model that adds required page and procedure numbers to the From and Till
 * range.
 */
using System.Runtime.Serialization;

namespace HtmlReportsViewer.ReportProcessors
{
    [DataContract]
    public class NotesModel : BasePageModel
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int ProcedureNumber { get; set; }
    }
}
