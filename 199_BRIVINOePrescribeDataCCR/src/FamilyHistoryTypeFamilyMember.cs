namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    public partial class FamilyHistoryTypeFamilyMember : ActorReferenceType
    {

        private CurrentHealthStatusType healthStatusField;

        private SourceType[] sourceField;

        private InternalCCRLink[] internalCCRLinkField;

        private string[] referenceIDField;

        private string[] commentIDField;

        private IDTypeSignature[] signatureField;

        public CurrentHealthStatusType HealthStatus
        {
            get
            {
                return this.healthStatusField;
            }
            set
            {
                this.healthStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public SourceType[] Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("InternalCCRLink")]
        public InternalCCRLink[] InternalCCRLink
        {
            get
            {
                return this.internalCCRLinkField;
            }
            set
            {
                this.internalCCRLinkField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ReferenceID")]
        public string[] ReferenceID
        {
            get
            {
                return this.referenceIDField;
            }
            set
            {
                this.referenceIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CommentID")]
        public string[] CommentID
        {
            get
            {
                return this.commentIDField;
            }
            set
            {
                this.commentIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public IDTypeSignature[] Signature
        {
            get
            {
                return this.signatureField;
            }
            set
            {
                this.signatureField = value;
            }
        }
    }
}
