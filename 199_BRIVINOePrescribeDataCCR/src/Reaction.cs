namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:astm-org:CCR")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "urn:astm-org:CCR", IsNullable = false)]
    public partial class Reaction
    {

        private CodedDescriptionType descriptionField;

        private CodedDescriptionType statusField;

        private CodedDescriptionType severityField;

        private ReactionIntervention[] interventionsField;

        private string reactionSequencePositionField;

        private CodedDescriptionType multipleReactionModifierField;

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

        public CodedDescriptionType Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        public CodedDescriptionType Severity
        {
            get
            {
                return this.severityField;
            }
            set
            {
                this.severityField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Intervention", IsNullable = false)]
        public ReactionIntervention[] Interventions
        {
            get
            {
                return this.interventionsField;
            }
            set
            {
                this.interventionsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ReactionSequencePosition
        {
            get
            {
                return this.reactionSequencePositionField;
            }
            set
            {
                this.reactionSequencePositionField = value;
            }
        }

        public CodedDescriptionType MultipleReactionModifier
        {
            get
            {
                return this.multipleReactionModifierField;
            }
            set
            {
                this.multipleReactionModifierField = value;
            }
        }
    }
}
