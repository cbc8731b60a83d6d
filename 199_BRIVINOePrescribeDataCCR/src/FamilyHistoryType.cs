namespace BRIVINO.ePrescribe.Data.CCR
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:astm-org:CCR")]
    public partial class FamilyHistoryType : CCRCodedDataObjectType
    {

        private FamilyHistoryTypeFamilyMember[] familyMemberField;

        private FamilyHistoryTypeProblem[] problemField;

        [System.Xml.Serialization.XmlElementAttribute("FamilyMember")]
        public FamilyHistoryTypeFamilyMember[] FamilyMember
        {
            get
            {
                return this.familyMemberField;
            }
            set
            {
                this.familyMemberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Problem")]
        public FamilyHistoryTypeProblem[] Problem
        {
            get
            {
                return this.problemField;
            }
            set
            {
                this.problemField = value;
            }
        }
    }
}
