/*
 * Data-contract page model combining two flags with optional nested models; AlternateCase uses the
 * base type, while both note entries use NotesModel.
 */
using System.Runtime.Serialization;

namespace HtmlReportsViewer.ReportProcessors
{
    [DataContract]
    public class PageInfoModel : BasePageModel
    {
        [DataMember]
        public bool InsuranceProvider { get; set; }
        [DataMember]
        public bool Summary { get; set; }
        [DataMember]
        public BasePageModel AlternateCase { get; set; }
        [DataMember]
        public NotesModel Notes { get; set; }
        [DataMember]
        public NotesModel NoteFromPreviousProcedure { get; set; }
    }
}
