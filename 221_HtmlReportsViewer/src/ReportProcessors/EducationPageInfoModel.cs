/*
 * Data-contract page model that adds an optional id, an image flag and a link to another instance
 * of the same type.
 */
using System.Runtime.Serialization;
// ReSharper disable once CheckNamespace

namespace HtmlReportsViewer.ReportProcessors
{
    [DataContract]
    public class EducationPageInfoModel : BasePageModel
    {
        /// <summary>
        /// Self-referencing, so serialized instances nest, and a null value ends the chain.
        /// </summary>
        [DataMember]
        public EducationPageInfoModel PreviousEducationTopic { get; set; }
        [DataMember]
        public int? EducationPageId { get; set; }
        [DataMember]
        public bool NeedEducationImage { get; set; }

    }
}
