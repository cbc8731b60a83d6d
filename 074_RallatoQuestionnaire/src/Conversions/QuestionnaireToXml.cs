/*
 * Turns a response set, or a single question, into an XML string. Each BuildXml overload creates
 * an XmlWriter over a StringBuilder. A header opens the root Questionnaire element and writes its
 * Properties and GeneralInfo. WriteQuestion then routes each question to a writer for its response
 * type, and each of those brackets its output with WriteQuestionStart and WriteQuestionEnd. A
 * footer writes the response date, the signature flags and any signatures, and closes the root.
 * The isBlank flag travels through every writer and drops answers, leaving only defaults.
 * Practice, Style, IgnoreRequiredFields and the SSN flag are read during writing, so changing them
 * between calls changes the next document.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

using System.Drawing.Imaging;
using System.IO;
using System.Globalization;
using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.Responses;

namespace Rallato.Questionnaire.Conversions
{
    public class QuestionnaireToXml
    {
        /// <summary>
        /// Set only by the parameterised constructor, where it defaults to true. When true,
        /// WriteResponseSSN passes SSN values through FormatSSN before writing them. The
        /// parameterless constructor leaves it at the bool default of false, so SSN values are then
        /// written as stored.
        /// </summary>
        private readonly bool _mastSSN;

        /// <summary>
        /// Holds carriage return and line feed as a split set for question lists.
        /// </summary>
        public static readonly char[] QUESTION_LIST_SEPERATOR = {'\r', '\n'};

        /// <summary>
        /// Element names for the typed date and phone elements, plus the attribute that carries
        /// their type. For example, a birthday becomes a "date" element whose "type" attribute is
        /// "bday".
        /// </summary>
        public static readonly string DATE_TYPE_TEXT = "date";
        public static readonly string PHONE_TYPE_TEXT = "phone";
        public static readonly string TYPE_ATTRIB_TEXT = "type";
        public static readonly string ZIP_TYPE_TEXT = "zip";
        public static readonly string SSN_TYPE_TEXT = "ssn";

        /// <summary>
        /// Attributes stamped on every question element by WriteQuestionStart.
        /// </summary>
        public static readonly string QUESTION_ID_ATTRIB_TEXT = "qId";
        public static readonly string QUESTION_REQUIRED_ATTRIB_TEXT = "required";

        /// <summary>
        /// Element names for the root and its Properties block, which WriteHeader and
        /// WriteBlankHeader fill in.
        /// </summary>
        public static readonly string QUESTIONNAIRE_ELEMENT_TEXT = "Questionnaire";
        public static readonly string QUESTIONNAIRE_PROPERTIES_ELEMENT = "Properties";
        public static readonly string QUESTIONNAIRE_RESPONSEDATE_TEXT = "ResponseDate";
        public static readonly string QUESTIONNAIRE_EXPERATION_TIMESPAN_TEXT = "ExpTimeSpan";
        public static readonly string QUESTIONNAIRE_FORM_UNIQUE_ID_TEXT = "FormId";
        public static readonly string QUESTIONNAIRE_FORM_NAME_TEXT = "formname";
        public static readonly string QUESTIONNAIRE_FORM_GUID_ID_TEXT = "formguid";
        public static readonly string QUESTIONNAIRE_RESPSET_UNIQUE_ID_TEXT = "rsetid";
        public static readonly string QUESTIONNAIRE_PATIENT_ID_TEXT = "patientid";
        public static readonly string QUESTIONNAIRE_PATIENT_GUID_TEXT = "patguid";
        public static readonly string QUESTIONNAIRE_PROVIDER_ID_TEXT = "providerid";
        public static readonly string QUESTIONNAIRE_REGION_TEXT = "region";

        /// <summary>
        /// Element names for the Questions container, the text and response children of each
        /// question, and the "lines" attribute that note questions carry.
        /// </summary>
        public static readonly string QUESTIONS_ELEMENT_TEXT = "Questions";
        public static readonly string QUESTION_ELEMENT_TEXT = "Question";
        public static readonly string GENERALINFO_ELEMENT_TEXT = "GeneralInfo";
        public static readonly string RESPONSE_LIST_ELEMENT_TEXT = "responses";
        public static readonly string RESPONSE_ELEMENT_TEXT = "response";
        public static readonly string TEXT_ELEMENT_TEXT = "text";
        public static readonly string LINES_ATTRIBUTE = "lines";

        /// <summary>
        /// Attribute names for choice items and for the required and changed flags that
        /// WriteString, WriteResponseDate and WriteResponsePhone add.
        /// </summary>
        public static readonly string ATTRIB_SELECTED_TEXT = "selected";
        public static readonly string ATTRIB_CHANGED_TEXT  = "changed";
        public static readonly string ATTRIB_ITEM_ID_TEXT = "itemId";
        public static readonly string ATTRIB_REQUIRED_TEXT = "required";

        /// <summary>
        /// Flag attributes and boolean responses use "1" and "0". The question-level required
        /// attribute differs: it uses bool.ToString, which gives "True" or "False", or the literal
        /// "false".
        /// </summary>
        public static readonly string ATTRIB_TRUE_TEXT = "1";
        public static readonly string ATTRIB_FALSE_TEXT = "0";

        /// <summary>
        /// Insurance questions always get three child groups with these names, even on a blank
        /// form.
        /// </summary>
        public static readonly string ELEMENT_INSURED_LIST = "insured";
        public static readonly string ELEMENT_EMPLOYER_LIST = "employer";
        public static readonly string ELEMENT_PLAN_LIST = "plan";

        /// <summary>
        /// Extra attribute added only by the QuestionHealthHistory overload of WriteQuestionStart.
        /// </summary>
        public static readonly string ATTRIB_HEALTHHIST_YESNO = "yesNo";

        /// <summary>
        /// Names for the signature block. WriteFooter and WriteSignature write the same text as
        /// literals.
        /// </summary>
        public static readonly string SIGNATURES_ELEMENT_TEXT = "Signatures";
        public static readonly string SIGNATURE_ELEMENT_TEXT = "signature";
        public static readonly string NAME_ELEMENT_TEXT = "name";
        public static readonly string DATE_ELEMENT_TEXT = "date";
        public static readonly string IMAGE_ELEMENT_TEXT = "image";
        public static readonly string RELATION_ELEMENT_TEXT = "relation";

        #region Constructors

        /// <summary>
        /// Starts from a new PracticeInfo and copies its Style through the Style setter.
        /// IgnoreRequiredFields and the SSN flag keep their false defaults.
        /// </summary>
        public QuestionnaireToXml()
        {
            Practice = new PracticeInfo();
            Style = Practice.Style;
        }

        /// <summary>
        /// The style passes through the Style setter, so it is matched before it is stored.
        /// practiceInfo is stored without a null check, and WritePracticeInfo tolerates a null
        /// Practice.
        /// </summary>
        public QuestionnaireToXml(PracticeInfo practiceInfo, string style = "NoHeader",
            bool ignoreRequiredFields = false, bool maskSSN = true)
        {
            Practice = practiceInfo;
            Style = style;
            IgnoreRequiredFields = ignoreRequiredFields;
            _mastSSN = maskSSN;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Renders an empty form. A blank response set is built from the questionnaire, then
        /// written with isBlank true and signatures off, so only defaults appear as answers.
        /// </summary>
        public string BuildXml(Rallato.Questionnaire.Questionnaire questionnaire)
        {
            ResponseSet blankResponseSet = ResponseSet.CreateBlankResponseSet(questionnaire);
            return BuildXml(blankResponseSet, false, true);
        }

        /// <summary>
        /// The call order sets the nesting. WriteHeader leaves the root Questionnaire element open,
        /// the Questions element is opened and closed here, and WriteFooter's final WriteEndElement
        /// closes the root. If the footer were skipped, the root would be left for Close to end.
        /// </summary>
        public string BuildXml(ResponseSet responseSet, bool includeSignatures, bool isBlank)
        {
            StringBuilder xmlBuilder = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8,
                NewLineHandling = NewLineHandling.None
            };

            // Writing into a StringBuilder keeps the whole document in memory. The text only
            // appears in the builder once the writer is flushed.
            XmlWriter xmlWriter = XmlWriter.Create(xmlBuilder, xmlWriterSettings);

            // Questions are written in the order the response set enumerates them. Question types
            // that WriteQuestion does not list add nothing between the Questions tags.
            WriteHeader(xmlWriter, responseSet);
            xmlWriter.WriteStartElement(QUESTIONS_ELEMENT_TEXT);
            foreach (Rallato.Questionnaire.Questions.Question question in responseSet.Questions)
                WriteQuestion(xmlWriter, question, isBlank);
            xmlWriter.WriteEndElement();
            WriteFooter(xmlWriter, responseSet, includeSignatures, isBlank);

            // Close flushes any buffered output into xmlBuilder. Reading the builder before this
            // could return a partial document.
            xmlWriter.Close();
            return (xmlBuilder.ToString());
        }

        /// <summary>
        /// Renders one question inside a placeholder envelope. The header carries zero ids, the
        /// name TEMP and a fixed NoHeader style, and ignores the Style property. isBlank is false,
        /// so the question's own responses are written. The blank footer only closes the root, so
        /// no ResponseDate, signature flag or Signatures elements appear.
        /// </summary>
        public string BuildXml(Rallato.Questionnaire.Questions.Question question)
        {
            StringBuilder xmlBuilder = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings
            {
                OmitXmlDeclaration = false,
                Encoding = Encoding.UTF8,
                NewLineHandling = NewLineHandling.None
            };

            XmlWriter xmlWriter = XmlWriter.Create(xmlBuilder, xmlWriterSettings);

            WriteBlankHeader(xmlWriter);
            xmlWriter.WriteStartElement(QUESTIONS_ELEMENT_TEXT);
            WriteQuestion(xmlWriter, question, false);
            xmlWriter.WriteEndElement();
            WriteBlankFooter(xmlWriter);

            xmlWriter.Close();
            return (xmlBuilder.ToString());
        }

        /// <summary>
        /// Opens the root and writes fixed placeholder properties and a GeneralInfo holding only a
        /// style. It writes no includePracticeInfo or practice address, unlike WritePracticeInfo.
        /// The root stays open for WriteBlankFooter.
        /// </summary>
        private static void WriteBlankHeader(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(QUESTIONNAIRE_ELEMENT_TEXT);
            xmlWriter.WriteStartElement(QUESTIONNAIRE_PROPERTIES_ELEMENT);
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_UNIQUE_ID_TEXT, (0).ToString());
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_NAME_TEXT, "TEMP");
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_GUID_ID_TEXT, (0).ToString());
            xmlWriter.WriteElementString(QUESTIONNAIRE_RESPSET_UNIQUE_ID_TEXT, (0).ToString());
            xmlWriter.WriteElementString(QUESTIONNAIRE_PATIENT_ID_TEXT, (0).ToString());
            // The region comes from the machine's current regional settings, not from the response
            // set. The same code therefore yields different values on hosts set to different
            // regions.
            xmlWriter.WriteElementString(QUESTIONNAIRE_REGION_TEXT, RegionInfo.CurrentRegion.ThreeLetterISORegionName);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("GeneralInfo");
            xmlWriter.WriteElementString("style", "NoHeader");
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Closes the root Questionnaire element left open by WriteBlankHeader. It relies on the
        /// Questions element already being closed by the caller.
        /// </summary>
        private static void WriteBlankFooter(XmlWriter xmlWriter)
        {
            xmlWriter.WriteEndElement();
        }

        

        /// <summary>
        /// Opens the root Questionnaire element and leaves it open for WriteFooter to close. It
        /// writes the Properties block, then hands off to WritePracticeInfo for GeneralInfo.
        /// </summary>
        private void WriteHeader(XmlWriter xmlWriter, ResponseSet responseSet)
        {
            xmlWriter.WriteStartElement(QUESTIONNAIRE_ELEMENT_TEXT);
            xmlWriter.WriteStartElement(QUESTIONNAIRE_PROPERTIES_ELEMENT);
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_UNIQUE_ID_TEXT, responseSet.QuestionnaireUniqueId.ToString());
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_NAME_TEXT, responseSet.QuestionnaireName);
            xmlWriter.WriteElementString(QUESTIONNAIRE_FORM_GUID_ID_TEXT, responseSet.QuestionnaireGuid);
            xmlWriter.WriteElementString(QUESTIONNAIRE_RESPSET_UNIQUE_ID_TEXT, responseSet.UniqueId.ToString());

            // A UniqueId of 0 marks a response set that has no stored identity, as with the blank
            // set made by BuildXml(Questionnaire). In that case neither the modified date nor the
            // expiration span is written.
            if (responseSet.UniqueId != 0)
            {
                // In a custom format "/" is the current culture's date separator, so the month and
                // day are zero-padded but the separator can vary. For example, month 3, day 5
                // gives "03/05/…" under a culture that uses a slash.
                xmlWriter.WriteElementString(QUESTIONNAIRE_RESPONSEDATE_TEXT, responseSet.ModifiedDate.ToString("MM/dd/yyyy"));

                if (responseSet.ExpirationTimeSpan != 0)
                    xmlWriter.WriteElementString(QUESTIONNAIRE_EXPERATION_TIMESPAN_TEXT, responseSet.ExpirationTimeSpan.ToString());
            }

            // A provider or staff respondent gets a providerid element in place of patientid and
            // patguid. Every other respondent type always gets patientid, even when it is 0.
            if (responseSet.RespondentType == EQFormRespondentTypes.Provider_Staff)
            {
                xmlWriter.WriteElementString(QUESTIONNAIRE_PROVIDER_ID_TEXT, responseSet.ProviderId);
            }
            else
            {
                xmlWriter.WriteElementString(QUESTIONNAIRE_PATIENT_ID_TEXT, responseSet.PatientId.ToString());

                // The patient GUID is added only for a positive id. Ids of zero or below write
                // patientid alone.
                if (responseSet.PatientId > 0)
                    xmlWriter.WriteElementString(QUESTIONNAIRE_PATIENT_GUID_TEXT, responseSet.PatientGuid);
            }

            xmlWriter.WriteElementString(QUESTIONNAIRE_REGION_TEXT, RegionInfo.CurrentRegion.ThreeLetterISORegionName);

            xmlWriter.WriteEndElement();

            WritePracticeInfo(xmlWriter);
        }

        /// <summary>
        /// Writes the GeneralInfo block from Style and Practice. Each address or contact field is
        /// written only when it is non-null, so an empty string still produces an empty element
        /// while null omits it.
        /// </summary>
        private void WritePracticeInfo(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("GeneralInfo");
            xmlWriter.WriteElementString("style", Style);
            // When Practice is null, the null-conditional yields a null string and the element is
            // still written, with no text. Otherwise the bool is written as "True" or "False".
            xmlWriter.WriteElementString("includePracticeInfo", Practice?.IncludePracticeInfo.ToString());
            if (Practice != null)
            {
                if (Practice.Doctor != null)
                    xmlWriter.WriteElementString("doctor", Practice.Doctor);

                if (Practice.Website != null)
                    xmlWriter.WriteElementString("website", Practice.Website);

                if (Practice.Email != null)
                    xmlWriter.WriteElementString("email", Practice.Email);

                if (Practice.Phone != null)
                    xmlWriter.WriteElementString("phone", Practice.Phone);

                if (Practice.Street1 != null)
                    xmlWriter.WriteElementString("street1", Practice.Street1);

                if (Practice.Street2 != null)
                    xmlWriter.WriteElementString("street2", Practice.Street2);

                if (Practice.City != null)
                    xmlWriter.WriteElementString("city", Practice.City);

                if (Practice.State != null)
                    xmlWriter.WriteElementString("state", Practice.State);

                if (Practice.Zip != null)
                    xmlWriter.WriteElementString("zip", Practice.Zip);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the trailing elements and then closes the root opened by WriteHeader. It must run
        /// after the Questions element has been closed, or its elements would nest inside
        /// Questions.
        /// </summary>
        private void WriteFooter(XmlWriter xmlWriter, ResponseSet responseSet, bool includeSignatures, bool isBlank)
        {
            // The ResponseDate element is always present. On a blank form it is left empty.
            xmlWriter.WriteStartElement(QUESTIONNAIRE_RESPONSEDATE_TEXT);
            if (!isBlank)
            {
                // DateTime.MinValue marks a response date that was never set. In that case today's
                // date is written, in the current culture's short date pattern rather than
                // MM/dd/yyyy.
                if (responseSet.ResponseDate == DateTime.MinValue)
                    xmlWriter.WriteString(DateTime.Now.ToShortDateString());
                else
                    xmlWriter.WriteString(responseSet.ResponseDate.ToString("MM/dd/yyyy"));
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RequirePatientSignature");
            // The three signature requirement flags come from bool.ToString, so they read "True"
            // or "False". They are written whether or not signatures are included.
            xmlWriter.WriteString(responseSet.RequirePatientSignature.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RequireProviderSignature");
            xmlWriter.WriteString(responseSet.RequireProviderSignature.ToString());
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("RequireWitnessSignature");
            xmlWriter.WriteString(responseSet.RequireWitnessSignature.ToString());
            xmlWriter.WriteEndElement();

            if (includeSignatures)
            {
                // The Signatures container opens when any id is non-zero, but each signature is
                // added only for an id above zero. A set whose only non-zero id is negative
                // therefore gets an empty Signatures element.
                if (responseSet.PatientSignatureId != 0 || responseSet.ProviderSignatureId != 0 || responseSet.WitnessSignatureId != 0)
                {
                    xmlWriter.WriteStartElement("Signatures");

                    if (responseSet.PatientSignatureId > 0)
                        WriteSignature(xmlWriter, responseSet.PatientSignature, "patient", responseSet.SignatureRelationToPatient);

                    if (responseSet.ProviderSignatureId > 0)
                        WriteSignature(xmlWriter, responseSet.ProviderSignature, "provider", null);

                    if (responseSet.WitnessSignatureId > 0)
                        WriteSignature(xmlWriter, responseSet.WitnessSignature, "witness", null);

                    xmlWriter.WriteEndElement();
                }
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one signature element with a type attribute, the signer's name, and the signed
        /// date in the current culture's short date pattern. The image is the signature rendered as
        /// JPEG and embedded as Base64. The relation element is added only when a relation string
        /// is supplied.
        /// </summary>
        private void WriteSignature(XmlWriter xmlWriter, Signature signature, string type, string relation)
        {
            xmlWriter.WriteStartElement("signature");
            xmlWriter.WriteAttributeString("type", type);
            xmlWriter.WriteElementString("name", signature.SignerName);
            xmlWriter.WriteElementString("date", signature.SignedDate.ToShortDateString());
            xmlWriter.WriteStartElement("image");
            byte[] bytes = signature.GetSignatureBinaryData(ImageFormat.Jpeg);
            // WriteBase64 encodes the raw JPEG bytes inline, so the image element's text is the
            // whole picture. Large signatures make the XML string grow by about a third more than
            // the byte count.
            xmlWriter.WriteBase64(bytes, 0, bytes.Length);
            xmlWriter.WriteEndElement();
            if (relation != null)
                xmlWriter.WriteElementString("relation", relation);
            xmlWriter.WriteEndElement();
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Picks a writer by question.Type and casts the question to the matching class. A question
        /// whose runtime class does not fit its Type throws InvalidCastException. Types not listed
        /// in a case produce no element at all.
        /// </summary>
        private void WriteQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.Question question, bool isBlank)
        {
            switch (question.Type)
            {
                case EQResponseType.Amount:
                    WriteAmountQuestion(xmlWriter, (QuestionAmount)question, isBlank);
                    break;

                case EQResponseType.Number:
                    WriteNumberQuestion(xmlWriter, (QuestionNumber)question, isBlank);
                    break;

                // These types carry display text but take no answer. Their element holds only the
                // optional text child.
                case EQResponseType.SignatureAndDate:
                case EQResponseType.BodyText:
                case EQResponseType.HeaderText:
                case EQResponseType.SubHeaderText:
                case EQResponseType.CondensedText:
                    WriteNoResponseQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionNoResponse)question);
                    break;

                // Layout types are written as a bare element with the common attributes and no
                // children.
                case EQResponseType.BlankLine:
                case EQResponseType.PageBreak:
                case EQResponseType.Separator:
                    WriteEmptyQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionNoResponse)question);
                    break;

                case EQResponseType.NoteText:
                    WriteNoteQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionNote)question, isBlank);
                    break;

                case EQResponseType.ShortText:
                    WriteSimpleQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionSimple)question, isBlank);
                    break;

                case EQResponseType.Confirmation:
                    WriteConfirmQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionConfirm)question, isBlank);
                    break;

                case EQResponseType.YesNo:
                    WriteYesNoQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionYesNo)question, isBlank);
                    break;

                case EQResponseType.DateText:
                    WriteDateQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionDate)question, isBlank);
                    break;

                case EQResponseType.CheckboxList:
                case EQResponseType.OneChoiceList:
                    WriteChoiceQuestion(xmlWriter, (QuestionChoice)question, isBlank);
                    break;

                // Health history questions cast to QuestionHealthHistory. This selects the
                // WriteQuestionStart overload that also writes the yesNo attribute.
                case EQResponseType.MedicalAlerts:
                case EQResponseType.HealthHistoryYesNo:
                    WriteMedicalAlertsQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionHealthHistory)question, isBlank);
                    break;

                case EQResponseType.Medications:
                    WriteMedicationsQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionMedications)question, isBlank);
                    break;

                // All five patient and responsible-party variants share one writer, which decides
                // from the Type which fields to emit.
                case EQResponseType.PatientAll:
                case EQResponseType.PatientBrief:
                case EQResponseType.RespPartyAll:
                case EQResponseType.RespPartyBrief:
                case EQResponseType.RespPartyAllOtherGender:
                    WritePatientQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionPatient)question, isBlank);
                    break;

                case EQResponseType.Referral:
                    WriteReferralQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionReferral)question, isBlank);
                    break;

                case EQResponseType.Employer:
                    WriteEmploymentQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionEmployer)question, isBlank);
                    break;

                // Primary and secondary dental and medical insurance, in full or brief form, share
                // one writer with the same three-group layout.
                case EQResponseType.PriDentInsAll:
                case EQResponseType.PriDentInsBrief:
                case EQResponseType.SecDentInsAll:
                case EQResponseType.SecDentInsBrief:
                case EQResponseType.PriMedInsAll:
                case EQResponseType.PriMedInsBrief:
                case EQResponseType.SecMedInsAll:
                case EQResponseType.SecMedInsBrief:
                    WriteInsuranceQuestion(xmlWriter, (Rallato.Questionnaire.Questions.QuestionInsurance)question, isBlank);
                    break;
            }
        }

        /// <summary>
        /// Writes just the opening tag and its attributes, then closes it.
        /// </summary>
        private void WriteEmptyQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionNoResponse question)
        {
            WriteQuestionStart(xmlWriter, question);
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// The element name is the enum member name from format "G", and the type attribute is its
        /// underlying integer from format "D". For example, a YesNo question opens a YesNo element
        /// whose type is that member's numeric value. The element is left open so callers can add
        /// attributes and children before WriteQuestionEnd.
        /// </summary>
        private void WriteQuestionStart(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.Question question)
        {
            xmlWriter.WriteStartElement(question.Type.ToString("G"));
            xmlWriter.WriteAttributeString(TYPE_ATTRIB_TEXT, question.Type.ToString("D"));
            xmlWriter.WriteAttributeString(QUESTION_ID_ATTRIB_TEXT, question.UniqueID.ToString());

            // IgnoreRequiredFields forces the lowercase literal "false". Otherwise IsRequired
            // gives "True" or "False", so readers of the attribute see two spellings of false.
            if (IgnoreRequiredFields)
                xmlWriter.WriteAttributeString(QUESTION_REQUIRED_ATTRIB_TEXT, "false");
            else
                xmlWriter.WriteAttributeString(QUESTION_REQUIRED_ATTRIB_TEXT, question.IsRequired.ToString());
        }

        /// <summary>
        /// The argument is cast to Question so the call binds to the general overload. Without the
        /// cast, this method would call itself.
        /// </summary>
        private void WriteQuestionStart(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionHealthHistory question)
        {
            WriteQuestionStart(xmlWriter, (Rallato.Questionnaire.Questions.Question)question);
            xmlWriter.WriteAttributeString(ATTRIB_HEALTHHIST_YESNO, question.YesNo.ToString());
        }

        private void WriteQuestionEnd(XmlWriter xmlWriter)
        {
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes nothing when value is null or empty, so optional fields simply vanish from the
        /// output. The required and changed attributes are written as "1" only when their flag is
        /// set and are otherwise absent. For example, a value of "Smith" with only hasChanged set
        /// gives a name element with changed="1" and text Smith.
        /// </summary>
        private void WriteString(XmlWriter xmlWriter, string name, string value, bool isRequired = false, bool hasChanged = false)
        {
            if (!string.IsNullOrEmpty(value))
            {
                xmlWriter.WriteStartElement(name);
                if (isRequired) xmlWriter.WriteAttributeString(ATTRIB_REQUIRED_TEXT, ATTRIB_TRUE_TEXT);
                if (hasChanged) xmlWriter.WriteAttributeString(ATTRIB_CHANGED_TEXT, ATTRIB_TRUE_TEXT);
                xmlWriter.WriteString(value);
                xmlWriter.WriteEndElement();
            }
        }

        private void WriteResponseString(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseString response)
        {
            if (response != null)
                WriteString(xmlWriter, name, response.Value, response.isRequired, response.hasChanged);
        }

        /// <summary>
        /// Integers always produce text, so a non-null response is always written, even when its
        /// value is 0.
        /// </summary>
        private void WriteResponseInt(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseInt response)
        {
            if (response != null)
                WriteString(xmlWriter, name, response.Value.ToString(), response.isRequired, response.hasChanged);
        }

        /// <summary>
        /// Format "N2" uses the current culture's group and decimal separators with two decimals.
        /// For example, 1234.5 becomes "1,234.50" under a culture like en-US.
        /// </summary>
        private void WriteResponseDecimal(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseDecimal response)
        {
            if (response != null)
                WriteString(xmlWriter, name, response.Value.ToString("N2"), response.isRequired, response.hasChanged);
        }

        /// <summary>
        /// Unlike the other helpers, this writes a fixed "date" element and puts the field name in
        /// its type attribute. It writes ValueStr even when that is empty, so a non-null response
        /// always yields the element.
        /// </summary>
        private void WriteResponseDate(XmlWriter xmlWriter, string type, Rallato.Questionnaire.Responses.ResponseDate response)
        {
            if (response != null)
            {
                xmlWriter.WriteStartElement(DATE_TYPE_TEXT);
                xmlWriter.WriteAttributeString(TYPE_ATTRIB_TEXT, type);
                if (response.isRequired) xmlWriter.WriteAttributeString(ATTRIB_REQUIRED_TEXT, ATTRIB_TRUE_TEXT);
                if (response.hasChanged) xmlWriter.WriteAttributeString(ATTRIB_CHANGED_TEXT, ATTRIB_TRUE_TEXT);
                xmlWriter.WriteString(response.ValueStr);
                xmlWriter.WriteEndElement();
            }
        }

        private void WriteResponseShort(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseShort response)
        {
            if (response != null)
                WriteString(xmlWriter, name, response.Value.ToString(), response.isRequired, response.hasChanged);
        }

        /// <summary>
        /// The boolean becomes "1" or "0", both non-empty, so a non-null response always produces
        /// the element.
        /// </summary>
        private void WriteResponseBoolean(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseBool response)
        {
            if (response != null)
                WriteString(xmlWriter, name, response.Value ? ATTRIB_TRUE_TEXT : ATTRIB_FALSE_TEXT, response.isRequired, response.hasChanged);
        }

        /// <summary>
        /// The stored value is passed through FormatZip, and the result then goes through the same
        /// empty check as any string.
        /// </summary>
        private void WriteResponseZip(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseString zip)
        {
            if (zip != null)
                WriteString(xmlWriter, name, zip.Value.FormatZip(), zip.isRequired, zip.hasChanged);
        }

        /// <summary>
        /// Uses the fixed "phone" element with the field name as its type attribute. Null or empty
        /// numbers are skipped, the same as in WriteString.
        /// </summary>
        private void WriteResponsePhone(XmlWriter xmlWriter, string type, Rallato.Questionnaire.Responses.ResponseString phone)
        {
            if (phone?.Value != null && phone.Value.Length > 0)
            {
                xmlWriter.WriteStartElement(PHONE_TYPE_TEXT);
                xmlWriter.WriteAttributeString(TYPE_ATTRIB_TEXT, type);
                if (phone.isRequired) xmlWriter.WriteAttributeString(ATTRIB_REQUIRED_TEXT, ATTRIB_TRUE_TEXT);
                if (phone.hasChanged) xmlWriter.WriteAttributeString(ATTRIB_CHANGED_TEXT, ATTRIB_TRUE_TEXT);
                xmlWriter.WriteString(phone.Value);
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// The SSN flag decides whether the value goes through FormatSSN or is written as stored.
        /// Either way, WriteString drops an empty result.
        /// </summary>
        private void WriteResponseSSN(XmlWriter xmlWriter, string name, Rallato.Questionnaire.Responses.ResponseString ssn)
        {
            if (ssn != null)
            {
                if (_mastSSN)
                    WriteString(xmlWriter, name, ssn.Value.FormatSSN(), ssn.isRequired, ssn.hasChanged);
                else
                    WriteString(xmlWriter, name, ssn.Value, ssn.isRequired, ssn.hasChanged);
            }
        }

        /// <summary>
        /// Writes the optional question text, then one response. A filled form uses
        /// ResponseOrDefault. A blank form writes only DefaultResponse, and nothing when it is
        /// null.
        /// </summary>
        private void WriteAmountQuestion(XmlWriter xmlWriter, QuestionAmount question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);
            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                WriteResponseDecimal(xmlWriter, RESPONSE_ELEMENT_TEXT, question.ResponseOrDefault);
            }
            else
            {
                if (question.DefaultResponse != null)
                    WriteResponseDecimal(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Same layout as amount questions, but the response is written as an integer.
        /// </summary>
        private void WriteNumberQuestion(XmlWriter xmlWriter, QuestionNumber question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);
            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                WriteResponseInt(xmlWriter, RESPONSE_ELEMENT_TEXT, question.ResponseOrDefault);
            }
            else
            {
                if (question.DefaultResponse != null)
                    WriteResponseInt(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Used for header, body, sub-header, condensed and signature-and-date items. Only the text
        /// child is written, and only when it is non-empty.
        /// </summary>
        private void WriteNoResponseQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionNoResponse question)
        {
            WriteQuestionStart(xmlWriter, question);
            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// A note with a null Response falls back to its default text on a filled form, the same as
        /// on a blank one.
        /// </summary>
        private void WriteNoteQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionNote question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            // The lines attribute must be written before any child element. XmlWriter rejects
            // attributes once element content has started.
            xmlWriter.WriteAttributeString(LINES_ATTRIBUTE, question.NumberOfLines.ToString());

            // This uses WriteElementString directly, so an empty text is still emitted as an empty
            // element. The WriteString helper would drop it.
            if (question.QuestionText != null)
                xmlWriter.WriteElementString(TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                if (question.Response != null)
                    WriteResponseString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.Response);
                else if (question.DefaultResponse != null)
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            else if (question.DefaultResponse != null)
            {
                WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Short-text questions follow the same rule as notes. On a filled form, the answer wins
        /// over the default. On a blank form, only the default is written.
        /// </summary>
        private void WriteSimpleQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionSimple question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                if (question.Response != null)
                    WriteResponseString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.Response);
                else if (question.DefaultResponse != null)
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            else if (question.DefaultResponse != null)
            {
                WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse);
            }
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Confirmation questions never write a default. A blank form, or a filled form with no
        /// response, carries only the text.
        /// </summary>
        private void WriteConfirmQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionConfirm question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);
            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank && question.Response != null)
                WriteResponseBoolean(xmlWriter, RESPONSE_ELEMENT_TEXT, question.Response);
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// On a filled form with no response, the default value is still written as the response.
        /// </summary>
        private void WriteYesNoQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionYesNo question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                if (question.Response != null)
                    WriteResponseShort(xmlWriter, RESPONSE_ELEMENT_TEXT, question.Response);
                else
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse.ToString());
            }
            else
            {
                // A default of 2 writes no response on a blank form. Any other default value is
                // written.
                if (question.DefaultResponse != 2)
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultResponse.ToString());
            }

            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Filled forms use this order: the stored answer first; then, if UseTodaysDate is set,
        /// today's date with type="today"; then DefaultDate unless it is MinValue; otherwise
        /// nothing. "d" is the current culture's short date pattern, and today's date is taken when
        /// the XML is built.
        /// </summary>
        private void WriteDateQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionDate question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            if (!isBlank)
            {
                if (question.Response != null)
                {
                    // The answer's own date string is written as is, together with its required
                    // and changed flags.
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.Response.ValueStr, question.Response.isRequired, question.Response.hasChanged);
                }
                else if (question.UseTodaysDate)
                {
                    xmlWriter.WriteStartElement(RESPONSE_ELEMENT_TEXT);
                    xmlWriter.WriteAttributeString(TYPE_ATTRIB_TEXT, "today");
                    xmlWriter.WriteString(DateTime.Now.ToString("d"));
                    xmlWriter.WriteEndElement();
                }
                else if (question.DefaultDate != DateTime.MinValue)
                {
                    WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultDate.ToString("d"));
                }
            }
            else
            {
                // On a blank form a default date is considered only when DefaultResponse is
                // non-null. UseTodaysDate and DefaultDate then choose the value, with the same
                // precedence as on a filled form.
                if (question.DefaultResponse != null)
                {
                    if (question.UseTodaysDate)
                    {
                        xmlWriter.WriteStartElement(RESPONSE_ELEMENT_TEXT);
                        xmlWriter.WriteAttributeString(TYPE_ATTRIB_TEXT, "today");
                        xmlWriter.WriteString(DateTime.Now.ToString("d"));
                        xmlWriter.WriteEndElement();
                    }
                    else if (question.DefaultDate != DateTime.MinValue)
                    {
                        WriteString(xmlWriter, RESPONSE_ELEMENT_TEXT, question.DefaultDate.ToString("d"));
                    }
                }
            }

            WriteQuestionEnd(xmlWriter);
        }

      

        /// <summary>
        /// Every choice is written, so a blank form still lists all options. The selected="1"
        /// attribute appears only when IsSelected is true and the form is not blank. Null or false
        /// leaves the attribute off.
        /// </summary>
        private void WriteChoiceQuestion(XmlWriter xmlWriter, QuestionChoice question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (question.QuestionText != null)
                WriteString(xmlWriter, TEXT_ELEMENT_TEXT, question.QuestionText);

            xmlWriter.WriteStartElement(RESPONSE_LIST_ELEMENT_TEXT);

            foreach (ListItem choice in question.Choices)
            {
                xmlWriter.WriteStartElement(RESPONSE_ELEMENT_TEXT);
                if (choice.IsSelected != null){
                    if (choice.IsSelected.Value == true && !isBlank)
                        xmlWriter.WriteAttributeString(ATTRIB_SELECTED_TEXT, ATTRIB_TRUE_TEXT);
                }
                // itemId always follows the optional selected attribute, and the choice name
                // becomes the element's text.
                xmlWriter.WriteAttributeString(ATTRIB_ITEM_ID_TEXT, choice.Id.ToString());
                xmlWriter.WriteString(choice.Name);
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Mirrors WriteChoiceQuestion over the Alerts list. It writes no question text, and the
        /// health history overload adds the yesNo attribute to the question element.
        /// </summary>
        private void WriteMedicalAlertsQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionHealthHistory question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            xmlWriter.WriteStartElement(RESPONSE_LIST_ELEMENT_TEXT);
            foreach (HealthHistoryListItem healthHistoryListItem in question.Alerts)
            {
                xmlWriter.WriteStartElement(RESPONSE_ELEMENT_TEXT);
                if (healthHistoryListItem.IsSelected != null){
                    if (healthHistoryListItem.IsSelected.Value == true && !isBlank)
                        xmlWriter.WriteAttributeString(ATTRIB_SELECTED_TEXT, ATTRIB_TRUE_TEXT);
                }
                xmlWriter.WriteAttributeString(ATTRIB_ITEM_ID_TEXT, healthHistoryListItem.Id.ToString());
                xmlWriter.WriteString(healthHistoryListItem.Name);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// The response element is always present. On a blank form it is empty. On a filled form it
        /// holds MedicationResponse.Value.
        /// </summary>
        private void WriteMedicationsQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionMedications question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            xmlWriter.WriteStartElement(RESPONSE_ELEMENT_TEXT);
            if (!isBlank)
                xmlWriter.WriteString(question.MedicationResponse.Value);
            xmlWriter.WriteEndElement();

            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Which fields are written depends on Type. Names go to all five variants. Title, gender,
        /// status, birthday, email, address and phones go to the four variants other than
        /// RespPartyAllOtherGender. SSN, fax and other phone go only to the two All variants. For
        /// example, PatientBrief gets names, personal details, address, phones, chart and previous
        /// visit, but no SSN, fax, other phone, head of house or license.
        /// </summary>
        private void WritePatientQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionPatient question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (!isBlank)
            {
                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief ||
                    question.Type == EQResponseType.RespPartyAllOtherGender ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief)
                {
                    WriteResponseString(xmlWriter, "first", question.FirstName);
                    WriteResponseString(xmlWriter, "mi", question.MI);
                    WriteResponseString(xmlWriter, "last", question.LastName);
                    WriteResponseString(xmlWriter, "preferred", question.PrefName);
                }

                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief)
                {
                    WriteResponseString(xmlWriter, "title", question.Title);
                    WriteResponseInt(xmlWriter, "gender", question.Gender);
                    WriteResponseInt(xmlWriter, "status", question.Status);
                    // The birthday is written as a date element with type="bday", not as a bday
                    // element.
                    WriteResponseDate(xmlWriter, "bday", question.BDay);
                    WriteResponseString(xmlWriter, "email", question.EMail);
                }

                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief ||
                    question.Type == EQResponseType.RespPartyBrief)
                {
                    WriteResponseString(xmlWriter, "street1", question.Street1);
                    WriteResponseString(xmlWriter, "street2", question.Street2);
                    WriteResponseString(xmlWriter, "city", question.City);
                    WriteResponseString(xmlWriter, "state", question.State);
                    WriteResponseZip(xmlWriter, "zip", question.Zip);
                }

                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief ||
                    question.Type == EQResponseType.RespPartyBrief)
                {
                    WriteResponsePhone(xmlWriter, "home", question.HomePhone);
                    WriteResponsePhone(xmlWriter, "work", question.WorkPhone);
                    WriteResponsePhone(xmlWriter, "ext", question.WorkExt);
                    WriteResponsePhone(xmlWriter, "mobile", question.Mobile);
                    // The best time to call is a plain string element, not a typed phone element.
                    WriteResponseString(xmlWriter, "call", question.BestTimeToCall);
                }

                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.RespPartyAll)
                {
                    WriteResponseSSN(xmlWriter, "ssn", question.SSN);
                    WriteResponsePhone(xmlWriter, "fax", question.Fax);
                    WriteResponsePhone(xmlWriter, "other", question.OtherPhone);
                }

                if (question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientAll ||
                    question.Type == EQResponseType.PatientBrief ||
                    question.Type == EQResponseType.PatientBrief)
                {
                    // Chart number and previous visit are written only for the two patient
                    // variants.
                    WriteResponseString(xmlWriter, "chart", question.ChartNum);
                    WriteResponseDate(xmlWriter, "prevvisit", question.PrevVisit);
                }

                if (question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief ||
                    question.Type == EQResponseType.RespPartyAllOtherGender ||
                    question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyBrief)
                {
                    // Only the three responsible-party variants reach this line, and the cast
                    // requires the question to be a QuestionResponsibleParty.
                    WriteResponseShort(xmlWriter, "headofhouse", ((QuestionResponsibleParty)question).HeadOfHouse);
                }

                if (question.Type == EQResponseType.RespPartyAll ||
                    question.Type == EQResponseType.RespPartyAll)
                {
                    // The license is written only for RespPartyAll.
                    WriteResponseString(xmlWriter, "license", question.License);
                }
            }

            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// Passing null on a blank form makes WriteResponseString skip the response, leaving an
        /// empty question element.
        /// </summary>
        private void WriteReferralQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionReferral question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            WriteResponseString(xmlWriter, "response", isBlank ? null : question.ReferralName);

            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// On a blank form nothing but the question element is written. The phone here is a plain
        /// phone element without a type attribute.
        /// </summary>
        private void WriteEmploymentQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionEmployer question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            if (!isBlank)
            {
                WriteResponseShort(xmlWriter, "headofhouse", question.HeadOfHouse);
                WriteResponseString(xmlWriter, "name", question.Name);
                WriteResponseString(xmlWriter, "street1", question.Street1);
                WriteResponseString(xmlWriter, "street2", question.Street2);
                WriteResponseString(xmlWriter, "city", question.City);
                WriteResponseString(xmlWriter, "state", question.State);
                WriteResponseZip(xmlWriter, "zip", question.Zip);
                WriteResponseString(xmlWriter, "phone", question.Phone);
            }
            WriteQuestionEnd(xmlWriter);
        }

        /// <summary>
        /// The insured, employer and plan groups are always opened and closed in that order. A
        /// blank form therefore keeps all three empty groups, and each WriteEndElement closes the
        /// group opened just before it.
        /// </summary>
        private void WriteInsuranceQuestion(XmlWriter xmlWriter, Rallato.Questionnaire.Questions.QuestionInsurance question, bool isBlank)
        {
            WriteQuestionStart(xmlWriter, question);

            xmlWriter.WriteStartElement(ELEMENT_INSURED_LIST);

            if (!isBlank)
            {
                WriteResponseString(xmlWriter, "last", question.LastName);
                WriteResponseString(xmlWriter, "first", question.FirstName);
                WriteResponseString(xmlWriter, "mi", question.MI);
                WriteResponseString(xmlWriter, "street1", question.Street1);
                WriteResponseString(xmlWriter, "street2", question.Street2);
                WriteResponseString(xmlWriter, "city", question.City);
                WriteResponseString(xmlWriter, "state", question.State);
                WriteResponseZip(xmlWriter, "zip", question.Zip);
                // The insured person's birthday becomes a date element with type="bday" inside the
                // insured group.
                WriteResponseDate(xmlWriter, "bday", question.BDay);
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(ELEMENT_EMPLOYER_LIST);

            if (!isBlank)
            {
                WriteResponseString(xmlWriter, "name", question.Employer_Name);
                WriteResponseString(xmlWriter, "street1", question.Employer_Street1);
                WriteResponseString(xmlWriter, "street2", question.Employer_Street2);
                WriteResponseString(xmlWriter, "city", question.Employer_City);
                WriteResponseString(xmlWriter, "state", question.Employer_State);
                WriteResponseZip(xmlWriter, "zip", question.Employer_Zip);
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement(ELEMENT_PLAN_LIST);

            if (!isBlank)
            {
                WriteResponseString(xmlWriter, "id", question.Insured_ID);
                WriteResponseString(xmlWriter, "group", question.Insurance_Group);
                // The relationship is written as a number through WriteResponseShort, so a
                // non-null response always produces the element.
                WriteResponseShort(xmlWriter, "relationship", question.Insured_Relationship);
                WriteResponseString(xmlWriter, "name", question.Insurance_Name);
                WriteResponseString(xmlWriter, "street1", question.Insurance_Street1);
                WriteResponseString(xmlWriter, "street2", question.Insurance_Street2);
                WriteResponseString(xmlWriter, "city", question.Insurance_City);
                WriteResponseString(xmlWriter, "state", question.Insurance_State);
                WriteResponseZip(xmlWriter, "zip", question.Insurance_Zip);
            }

            xmlWriter.WriteEndElement();

            WriteQuestionEnd(xmlWriter);
        }

        #endregion Private Methods

        #region Properties

        /// <summary>
        /// Read by WritePracticeInfo for each full document. It may be null.
        /// </summary>
        public PracticeInfo Practice { get; set; }

        private string _style;

        /// <summary>
        /// Every assignment passes through PracticeInfo.MatchStyleOrDefault before being stored,
        /// including the one made in each constructor. The getter returns the matched value, not
        /// necessarily the string that was assigned.
        /// </summary>
        public string Style
        {
            get => _style;

            set => _style = PracticeInfo.MatchStyleOrDefault(value);
        }

        /// <summary>
        /// When true, every question's required attribute is written as "false", whatever
        /// IsRequired holds. Per-field required flags on responses are still written.
        /// </summary>
        public bool IgnoreRequiredFields { get; set; }

        #endregion Properties


    }
}
