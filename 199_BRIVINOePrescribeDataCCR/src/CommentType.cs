namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class CommentType
    {

        private string commentObjectIDField;

        private DateTimeType dateTimeField;

        private CodedDescriptionType typeField;

        private CodedDescriptionType descriptionField;

        private ActorReferenceType[] sourceField;

        private string[] referenceIDField;

        public string CommentObjectID
        {
            get
            {
                return this.commentObjectIDField;
            }
            set
            {
                this.commentObjectIDField = value;
            }
        }

        public DateTimeType DateTime
        {
            get
            {
                return this.dateTimeField;
            }
            set
            {
                this.dateTimeField = value;
            }
        }

        public CodedDescriptionType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public CodedDescriptionType Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Source")]
        public ActorReferenceType[] Source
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
    }
}
