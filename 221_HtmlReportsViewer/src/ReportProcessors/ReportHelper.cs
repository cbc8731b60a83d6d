/*
 * Holds shared element, attribute, template and page-name strings, plus one helper that sets or
 * adds a child element in an XDocument. AddNodeToXml finds parent elements by name below the root.
 * It then overwrites the first matching child's value or appends a new child to the first parent.
 */
using System.Linq;
using System.Xml.Linq;

namespace HtmlReportsViewer.ReportProcessors
{
    /// <summary>
    /// No access modifier is given, so the class is internal to its assembly.
    /// </summary>
    class ReportHelper
    {
        #region Public Constant Fields

        /// <summary>
        /// These are capitalized, so a case-sensitive comparison against them will not match
        /// lowercase true.
        /// </summary>
        public const string TRUE_VALUE = "True";

        public const string FALSE_VALUE = "False";

        #endregion Public Constant Fields

        #region Public Constant Fields
        public const string PRINT_OPTIONS_XML_SECTION_NAME = "PrintOptions";
        /// <summary>
        /// Several names share a value with later constants, e.g. this one and
        /// INSURANSE_PROVIDERS_XML_NODE_NAME are both ShowInsuranceProvider, so either finds the
        /// same element.
        /// </summary>
        public const string SHOW_INSURANCE_PROVIDER_NODE_NAME = "ShowInsuranceProvider";
        public const string SHOW_SUMMARY_NODE_NAME = "ShowSummary";
        public const string SHOW_ALTERNATE_CASE_NODE_NAME = "ShowAlternateCase";
        public const string SHOW_CONTINUED_NODE_NAME = "ShowContinued";
        public const string PROCEDURE_RECORD_NODE_NAME = "ProcRec";
        public const string NOTE_NODE_NAME = "Note";
        public const string SHOW_PROCEDURE_NODE_NAME = "ShowProc";
        public const string PROCEDURES_XML_SECTION_NAME = "Procedures";
        public const string PAT_EDUCATION_DATA_XML_SECTION_NAME = "PatEducationData";
        public const string DISPLAY_IMAGE_NODE_NAME = "DisplayImage";
        public const string PARAGRAPH_NODE_NAME = "Paragraph";
        public const string PATIENT_EDUCATION_REPORT_NODE_NAME = "PatientEducationReport";
        public const string PAR_ED_TEXT_NODE_NAME = "PatEdText";
        public const string CASE_NOTE = "CaseNote";
        public const string TX_CASE_REPORT = "TxCaseReport";

        public const string SIGNED_CONSENT_DATA_XML_NODE_NAME = "SignedConsent";
        public const string SIGNED_CONSENT_REPORT_XML_NODE_NAME = "SignedConsentReport";
        public const string CONSENT_TEXT_ATTRIBUTE_NAME = "consentText";

        public const string COVER_PAGE_XSL_TEMPLATE_NAME = "CoverPage.xsl";
        public const string TREATMENT_CASE_XSL_TEMPLATE_NAME = "TreatmentCase.xsl";
        public const string PATIENT_EDUCATION_XSL_TEMPLATE_NAME = "PatientEducation.xsl";
        public const string SIGNED_CONSENT_XSL_TEMPLATE_NAME = "SignedConsent.xsl";
        public const string SNAPSHOTS_PAGE_XSL_TEMPLATE_NAME = "PresenterSnapshots.xsl";

        public const string COVER_PAGE_HTML_PAGE_NAME = "CoverPage.html";
        /// <summary>
        /// Names with {0} are format strings: string.Format with this name and 2 gives
        /// TreatmentCase2.html.
        /// </summary>
        public const string TREATMENT_CASE_HTML_PAGE_NAME = "TreatmentCase{0}.html";
        public const string PATIENT_EDUCATION_HTML_PAGE_NAME = "PatientEducation{0}.html";
        public const string SIGNED_CONSENT_PREPARE_HTML_PAGE_NAME = "SignedConsentPrepare{0}.html";
        /// <summary>
        /// Formats to the value followed by an underscore, e.g. 3 gives 3_.
        /// </summary>
        public const string SIGNED_CONSENT_TEMP_STRING = "{0}_";
        public const string SIGNED_CONSENT_HTML_PAGE_NAME = "SignedConsent{0}.html";
        public const string SNAPSHOTS_PAGE_HTML_PAGE_NAME = "PresenterSnapshots{0}.html";

        public const string TX_CASE_REPORTS_TEMP_XML_FILE_NAME = "TxCaseReport.xml";

        public const string COVER_PAGE_XML_NODE_NAME = "UseCoverPage";
        public const string PATIENT_EDUCATION_XML_NODE_NAME = "ShowPatEducation";
        public const string SIGNED_CONSENT_XML_NODE_NAME = "ShowSignedConsent";
        public const string SNAPSHOTS_XML_NODE_NAME = "ShowSnapshots";
        public const string NEED_JS_LIBRARIES_XML_NODE_NAME = "NeedJavaScriptLibraries";
        public const string INSURANSE_PROVIDERS_XML_NODE_NAME = "ShowInsuranceProvider";
        public const string SUMMARY_XML_NODE_NAME = "ShowSummary";
        public const string ALTERNATE_CASE_XML_NODE_NAME = "ShowAlternateCase";
        public const string PAGE_NUMBER_XML_NODE_NAME= "PageNumber";
        public const string SNAPSHOT_IMAGE_XML_NODE_NAME = "SnapshotImage";


        public const string COVER_PAGE_XML_SECTION_NAME = "AppearanceOptions";
        public const string PATIENT_EDUCATION_XML_SECTION_NAME = "PatientEducationReport";
        public const string SNAPSHOTS_XML_SECTION_NAME = "SnapshotReport";
        public const string RECORD_COUNT_ATTRIBUTE_NAME = "RecCount";

        public const string NEED_SIGN_PICTURE_NODE_NAME = "NeedSignPicture";

        #endregion Public Constant Fields
        public const string VISIT_TOTAL_NODE_NAME = "VisitTotal";
        #region Public Static Methods

        /// <summary>
        /// Parents are matched as children of some element via Descendants().Elements, so the
        /// document root itself can never be rootNode.
        /// </summary>
        public static void AddNodeToXml(XDocument xmlDoc, string rootNode, string nodeToAdd, string nodeValue)
        {
            // A child under any matching parent counts here, not only one under the first parent.
            if (xmlDoc.Descendants().Elements(rootNode).ToList().Elements(nodeToAdd).Any())
            {
                // Only the first match in document order is updated, and setting Value replaces
                // all of its content with the text.
                xmlDoc.Descendants().Elements(rootNode).ToList().Elements(nodeToAdd).First().Value = nodeValue;
            }
            else
            {
                // The new element goes under the first matching parent, and First throws
                // InvalidOperationException if none exists. E.g. AddNodeToXml(doc, "PrintOptions",
                // "ShowSummary", "True") adds <ShowSummary>True</ShowSummary> there.
                xmlDoc.Descendants().Elements(rootNode).ToList().First().Add(new XElement(nodeToAdd, nodeValue));    
            }         
        }

        #endregion Public Static Methods
    }
}
