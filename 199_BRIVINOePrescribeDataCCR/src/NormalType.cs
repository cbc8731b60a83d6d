namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class NormalType
    {

        private CodedDescriptionType descriptionField;

        private CodedDescriptionType typeField;

        private string valueField;

        private RateTypeUnits unitsField;

        private CodeType[] codeField;

        private string valueSequencePositionField;

        private CodedDescriptionType variableNormalModifierField;

        private SourceType[] sourceField;

        private InternalCCRLink[] internalCCRLinkField;

        private string[] referenceIDField;

        private string[] commentIDField;

        private IDTypeSignature[] signatureField;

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

        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        public RateTypeUnits Units
        {
            get
            {
                return this.unitsField;
            }
            set
            {
                this.unitsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Code")]
        public CodeType[] Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ValueSequencePosition
        {
            get
            {
                return this.valueSequencePositionField;
            }
            set
            {
                this.valueSequencePositionField = value;
            }
        }

        public CodedDescriptionType VariableNormalModifier
        {
            get
            {
                return this.variableNormalModifierField;
            }
            set
            {
                this.variableNormalModifierField = value;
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
