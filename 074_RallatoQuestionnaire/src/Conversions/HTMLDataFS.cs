/*
 * Supplies the HTML fragments for a questionnaire page, reading each one from a file under a base
 * directory given to the constructor. Every property follows one pattern: if its static field is
 * still null, it calls File.ReadAllText on the base path plus "/" plus a fixed file name and
 * stores the text, so later reads return the stored string. GetHTMLDocument and GetHeader hand out
 * the page shell and the header. GetQuestion picks the question fragment for an EQResponseType
 * through a switch over the private properties. The fields are static and never reset, so edits to
 * the files on disk after a successful load are not seen until the process restarts.
 */
using System.IO;
using Rallato.Common.Questionaire;
using Rallato.Common;

namespace Rallato.Questionnaire.Conversions
{
    public class HTMLDataFS : IHTMLData
    {
        /// <summary>
        /// Directory prefix for every template, joined to the file name by plain concatenation:
        /// "templates" gives "templates/index.html", and a trailing slash gives a double one.
        /// </summary>
        string _BasePath;

        /// <summary>
        /// Only stores the path and reads nothing. A wrong directory therefore shows up later, as
        /// an exception from File.ReadAllText on the first property that needs a file not yet
        /// cached.
        /// </summary>
        public HTMLDataFS(string basepath)
        {
            _BasePath = basepath;
        }

        /// <summary>
        /// Static, like every cache in this class, so all instances share it. Once any instance
        /// fills it, an instance built with a different base path still returns this same text.
        /// </summary>
        static string _HTMLDocument;
        public string HTMLDocument
        {
            get
            {
                // Null means not loaded yet. If ReadAllText throws, the field stays null and the
                // next read tries the file again. An empty file stores "", which is not null, so
                // that file is not read again.
                if (_HTMLDocument == null)
                {
                    _HTMLDocument = File.ReadAllText(_BasePath + "/index.html");
                }
                return _HTMLDocument;
            }
        }

        static string _HeaderHTML;
        /// <summary>
        /// Public like HTMLDocument and returned by GetHeader. It reads header.html, which is a
        /// different file from formElement_header.html.
        /// </summary>
        public string HeaderHTML
        {
            get
            {
                if (_HeaderHTML == null)
                {
                    _HeaderHTML = File.ReadAllText(_BasePath + "/header.html");
                }
                return _HeaderHTML;
            }
        }

        /// <summary>
        /// The question templates from here on are private and are reached only through
        /// GetQuestion; this one answers EQResponseType.Amount.
        /// </summary>
        static string _AmoutHTML;
        private string AmountHTML
        {
            get
            {
                if (_AmoutHTML == null)
                {
                    _AmoutHTML = File.ReadAllText(_BasePath + "/formElement_amount.html");
                }
                return _AmoutHTML;
            }
        }

        /// <summary>
        /// Returned by GetQuestion for BodyText, exactly as read from the file, with nothing
        /// substituted in this class.
        /// </summary>
        static string _BodyTextHTML;
        private string BodyTextHTML
        {
            get
            {
                if (_BodyTextHTML == null)
                {
                    _BodyTextHTML = File.ReadAllText(_BasePath + "/formElement_bodyText.html");
                }
                return _BodyTextHTML;
            }
        }

        /// <summary>
        /// Backs the CheckboxList response type. The property name and the file name
        /// formElement_checkboxes.html both differ from the enum member, so find its use through
        /// the GetQuestion case.
        /// </summary>
        static string _CheckBoxesHTML;
        private string CheckBoxesHTML
        {
            get
            {
                if (_CheckBoxesHTML == null)
                {
                    _CheckBoxesHTML = File.ReadAllText(_BasePath + "/formElement_checkboxes.html");
                }
                return _CheckBoxesHTML;
            }
        }

        /// <summary>
        /// Used for CondensedText. Each loader touches the disk only on its own first use, so if no
        /// CondensedText question is ever requested, this file is never opened.
        /// </summary>
        static string _CondensedTextHTML;
        private string CondensedTextHTML
        {
            get
            {
                if (_CondensedTextHTML == null)
                {
                    _CondensedTextHTML = File.ReadAllText(_BasePath + "/formElement_condensedText.html");
                }
                return _CondensedTextHTML;
            }
        }

        /// <summary>
        /// Backs the Confirmation response type through formElement_confirmation.html.
        /// </summary>
        static string _ConfirmHTML;
        private string ConfirmHTML
        {
            get
            {
                if (_ConfirmHTML == null)
                {
                    _ConfirmHTML = File.ReadAllText(_BasePath + "/formElement_confirmation.html");
                }
                return _ConfirmHTML;
            }
        }

        /// <summary>
        /// Backs DateText; the file is formElement_date.html, which lacks the Text suffix the enum
        /// member has.
        /// </summary>
        static string _DateTextHTML;
        private string DateTextHTML
        {
            get
            {
                if (_DateTextHTML == null)
                {
                    _DateTextHTML = File.ReadAllText(_BasePath + "/formElement_date.html");
                }
                return _DateTextHTML;
            }
        }

        /// <summary>
        /// Employer reads a PI_* file rather than a formElement_* one, as do the medical-alert,
        /// patient, insurance, referral and responsible-party templates below.
        /// </summary>
        static string _EmployerHTML;
        private string EmployerHTML
        {
            get
            {
                if (_EmployerHTML == null)
                {
                    _EmployerHTML = File.ReadAllText(_BasePath + "/PI_employmentInformation.html");
                }
                return _EmployerHTML;
            }
        }

        /// <summary>
        /// HeaderText questions use formElement_header.html. HeaderHTML, which reads header.html
        /// and is returned by GetHeader, is a separate template.
        /// </summary>
        static string _HeaderTextHTML;
        private string HeaderTextHTML
        {
            get
            {
                if (_HeaderTextHTML == null)
                {
                    _HeaderTextHTML = File.ReadAllText(_BasePath + "/formElement_header.html");
                }
                return _HeaderTextHTML;
            }
        }

        /// <summary>
        /// Shared by two response types: GetQuestion returns it for both HealthHistoryYesNo and
        /// MedicalAlerts.
        /// </summary>
        static string _MedicalAlertsHTML;
        private string MedicalAlertsHTML
        {
            get
            {
                if (_MedicalAlertsHTML == null)
                {
                    _MedicalAlertsHTML = File.ReadAllText(_BasePath + "/PI_medicalAlerts.html");
                }
                return _MedicalAlertsHTML;
            }
        }

        /// <summary>
        /// Returned for NoteText from formElement_note.html.
        /// </summary>
        static string _NoteTextHTML;
        private string NoteTextHTML
        {
            get
            {
                if (_NoteTextHTML == null)
                {
                    _NoteTextHTML = File.ReadAllText(_BasePath + "/formElement_note.html");
                }
                return _NoteTextHTML;
            }
        }

        /// <summary>
        /// Returned for the Number response type; it is kept apart from Amount's template.
        /// </summary>
        static string _NumberHTML;
        private string NumberHTML
        {
            get
            {
                if (_NumberHTML == null)
                {
                    _NumberHTML = File.ReadAllText(_BasePath + "/formElement_number.html");
                }
                return _NumberHTML;
            }
        }

        /// <summary>
        /// Backs OneChoiceList, loaded from formElement_singleChoice.html.
        /// </summary>
        static string _OneChoiceListHTML;
        private string OneChoiceListHTML
        {
            get
            {
                if (_OneChoiceListHTML == null)
                {
                    _OneChoiceListHTML = File.ReadAllText(_BasePath + "/formElement_singleChoice.html");
                }
                return _OneChoiceListHTML;
            }
        }

        /// <summary>
        /// Patient demographics come in two files, an _all one and a _brief one; GetQuestion
        /// returns this one for PatientAll and the next one for PatientBrief.
        /// </summary>
        static string _PatientAllHTML;
        private string PatientAllHTML
        {
            get
            {
                if (_PatientAllHTML == null)
                {
                    _PatientAllHTML = File.ReadAllText(_BasePath + "/PI_patientDemographics_all.html");
                }
                return _PatientAllHTML;
            }
        }

        static string _PatientBriefHTML;
        private string PatientBriefHTML
        {
            get
            {
                if (_PatientBriefHTML == null)
                {
                    _PatientBriefHTML = File.ReadAllText(_BasePath + "/PI_patientDemographics_brief.html");
                }
                return _PatientBriefHTML;
            }
        }

        /// <summary>
        /// PatientName, PatientPhone and PatientAddress each map to their own
        /// PI_patient*Information.html file, through the three loaders that start here.
        /// </summary>
        static string _PatientNameHTML;
        private string PatientNameHTML
        {
            get
            {
                if (_PatientNameHTML == null)
                {
                    _PatientNameHTML = File.ReadAllText(_BasePath + "/PI_patientNameInformation.html");
                }
                return _PatientNameHTML;
            }
        }

        static string _PatientPhoneHTML;
        private string PatientPhoneHTML
        {
            get
            {
                if (_PatientPhoneHTML == null)
                {
                    _PatientPhoneHTML = File.ReadAllText(_BasePath + "/PI_patientPhoneInformation.html");
                }
                return _PatientPhoneHTML;
            }
        }

        static string _PatientAddressHTML;
        private string PatientAddressHTML
        {
            get
            {
                if (_PatientAddressHTML == null)
                {
                    _PatientAddressHTML = File.ReadAllText(_BasePath + "/PI_patientAddressInformation.html");
                }
                return _PatientAddressHTML;
            }
        }

        static string _PriDentalInsAllHTML;
        private string PriDentalInsAllHTML
        {
            get
            {
                if (_PriDentalInsAllHTML == null)
                {
                    _PriDentalInsAllHTML = File.ReadAllText(_BasePath + "/PI_primaryDentalInsuranceInformation.html");
                }
                return _PriDentalInsAllHTML;
            }
        }

        static string _PriDentalInsBriefHTML;
        private string PriDentalInsBriefHTML
        {
            get
            {
                if (_PriDentalInsBriefHTML == null)
                {
                    _PriDentalInsBriefHTML = File.ReadAllText(_BasePath + "/PI_primaryDentalInsuranceInformation_brief.html");
                }
                return _PriDentalInsBriefHTML;
            }
        }

        static string _PriMedInsAllHTML;
        private string PriMedInsAllHTML
        {
            get
            {
                if (_PriMedInsAllHTML == null)
                {
                    _PriMedInsAllHTML = File.ReadAllText(_BasePath + "/PI_primaryMedicalInsuranceInformation.html");
                }
                return _PriMedInsAllHTML;
            }
        }

        static string _PriMedInsBriefHTML;
        private string PriMedInsBriefHTML
        {
            get
            {
                if (_PriMedInsBriefHTML == null)
                {
                    _PriMedInsBriefHTML = File.ReadAllText(_BasePath + "/PI_primaryMedicalInsuranceInformation_breif.html");
                }
                return _PriMedInsBriefHTML;
            }
        }

        /// <summary>
        /// Returned for Referral, from PI_referralName.html.
        /// </summary>
        static string _ReferralHTML;
        private string ReferralHTML
        {
            get
            {
                if (_ReferralHTML == null)
                {
                    _ReferralHTML = File.ReadAllText(_BasePath + "/PI_referralName.html");
                }
                return _ReferralHTML;
            }
        }

        /// <summary>
        /// The three RespParty loaders read the PI_spouse_* files. GetQuestion returns them for
        /// RespPartyAll, RespPartyBrief and RespPartyName.
        /// </summary>
        static string _RespPartyAllHTML;
        private string RespPartyAllHTML
        {
            get
            {
                if (_RespPartyAllHTML == null)
                {
                    _RespPartyAllHTML = File.ReadAllText(_BasePath + "/PI_spouse_all.html");
                }
                return _RespPartyAllHTML;
            }
        }

        static string _RespPartyBriefHTML;
        private string RespPartyBriefHTML
        {
            get
            {
                if (_RespPartyBriefHTML == null)
                {
                    _RespPartyBriefHTML = File.ReadAllText(_BasePath + "/PI_spouse_brief.html");
                }
                return _RespPartyBriefHTML;
            }
        }

        static string _RespPartyNameHTML;
        private string RespPartyNameHTML
        {
            get
            {
                if (_RespPartyNameHTML == null)
                {
                    _RespPartyNameHTML = File.ReadAllText(_BasePath + "/PI_spouse_nameInfomation.html");
                }
                return _RespPartyNameHTML;
            }
        }

        static string _SecDentInsAllHTML;
        private string SecDentInsAllHTML
        {
            get
            {
                if (_SecDentInsAllHTML == null)
                {
                    _SecDentInsAllHTML = File.ReadAllText(_BasePath + "/PI_secondaryDentalInsuranceInformation.html");
                }
                return _SecDentInsAllHTML;
            }
        }

        static string _SecDentInsBriefHTML;
        private string SecDentInsBriefHTML
        {
            get
            {
                if (_SecDentInsBriefHTML == null)
                {
                    _SecDentInsBriefHTML = File.ReadAllText(_BasePath + "/PI_secondaryDentalInsuranceInformation_breif.html");
                }
                return _SecDentInsBriefHTML;
            }
        }

        static string _SecMedInsAllHTML;
        private string SecMedInsAllHTML
        {
            get
            {
                if (_SecMedInsAllHTML == null)
                {
                    _SecMedInsAllHTML = File.ReadAllText(_BasePath + "/PI_secondaryMedicalInsuranceInformation.html");
                }
                return _SecMedInsAllHTML;
            }
        }

        static string _SecMedInsBriefHTML;
        private string SecMedInsBriefHTML
        {
            get
            {
                if (_SecMedInsBriefHTML == null)
                {
                    _SecMedInsBriefHTML = File.ReadAllText(_BasePath + "/PI_secondaryMedicalInsuranceInformation_breif.html");
                }
                return _SecMedInsBriefHTML;
            }
        }

        /// <summary>
        /// Backs ShortText, from formElement_shortText.html.
        /// </summary>
        static string _ShortTextHTML;
        private string ShortTextHTML
        {
            get
            {
                if (_ShortTextHTML == null)
                {
                    _ShortTextHTML = File.ReadAllText(_BasePath + "/formElement_shortText.html");
                }
                return _ShortTextHTML;
            }
        }

        /// <summary>
        /// Returned for SignatureAndDate, from a single file.
        /// </summary>
        static string _SignatureAndDateHTML;
        private string SignatureAndDateHTML
        {
            get
            {
                if (_SignatureAndDateHTML == null)
                {
                    _SignatureAndDateHTML = File.ReadAllText(_BasePath + "/formElement_signatureAndDate.html");
                }
                return _SignatureAndDateHTML;
            }
        }

        /// <summary>
        /// Backs SubHeaderText; HeaderText has its own template.
        /// </summary>
        static string _SubHeaderTextHTML;
        private string SubHeaderTextHTML
        {
            get
            {
                if (_SubHeaderTextHTML == null)
                {
                    _SubHeaderTextHTML = File.ReadAllText(_BasePath + "/formElement_subHeader.html");
                }
                return _SubHeaderTextHTML;
            }
        }

        /// <summary>
        /// Plain YesNo questions use this file, while HealthHistoryYesNo goes to the medical-alerts
        /// template instead.
        /// </summary>
        static string _YesNoHTML;
        private string YesNoHTML
        {
            get
            {
                if (_YesNoHTML == null)
                {
                    _YesNoHTML = File.ReadAllText(_BasePath + "/formElement_yesOrNo.html");
                }
                return _YesNoHTML;
            }
        }

        /// <summary>
        /// Gives the same text as the HTMLDocument property. Whichever is called first reads
        /// index.html, and any exception from File.ReadAllText reaches the caller.
        /// </summary>
        public string GetHTMLDocument()
        {
            return HTMLDocument;
        }

        /// <summary>
        /// Gives the same text as HeaderHTML, loading header.html on first use.
        /// </summary>
        public string GetHeader()
        {
            return HeaderHTML;
        }

        /// <summary>
        /// Reads at most the one file tied to the requested type, and only while that file's cache
        /// is empty. Types that are never requested never touch the disk.
        /// </summary>
        public string GetQuestion(Rallato.Common.Questionaire.EQResponseType type)
        {
            switch (type)
            {
                case EQResponseType.Amount:
                    return AmountHTML;
                case EQResponseType.BodyText:
                    return BodyTextHTML;
                case EQResponseType.CheckboxList:
                    return CheckBoxesHTML;
                case EQResponseType.CondensedText:
                    return CondensedTextHTML;
                case EQResponseType.Confirmation:
                    return ConfirmHTML;
                case EQResponseType.DateText:
                    return DateTextHTML;
                case EQResponseType.Employer:
                    return EmployerHTML;
                case EQResponseType.HeaderText:
                    return HeaderTextHTML;
                // There is no return between these labels, so HealthHistoryYesNo falls through to
                // MedicalAlerts and gets the same template.
                case EQResponseType.HealthHistoryYesNo:
                case EQResponseType.MedicalAlerts:
                    return MedicalAlertsHTML;
                case EQResponseType.NoteText:
                    return NoteTextHTML;
                case EQResponseType.Number:
                    return NumberHTML;
                case EQResponseType.OneChoiceList:
                    return OneChoiceListHTML;
                case EQResponseType.PatientAll:
                    return PatientAllHTML;
                case EQResponseType.PatientBrief:
                    return PatientBriefHTML;
                case EQResponseType.PatientName:
                    return PatientNameHTML;
                case EQResponseType.PatientPhone:
                    return PatientPhoneHTML;
                case EQResponseType.PatientAddress:
                    return PatientAddressHTML;
                case EQResponseType.PriDentInsAll:
                    return PriDentalInsAllHTML;
                case EQResponseType.PriDentInsBrief:
                    return PriDentalInsBriefHTML;
                case EQResponseType.PriMedInsAll:
                    return PriMedInsAllHTML;
                case EQResponseType.PriMedInsBrief:
                    return PriMedInsBriefHTML;
                case EQResponseType.Referral:
                    return ReferralHTML;
                case EQResponseType.RespPartyAll:
                    return RespPartyAllHTML;
                case EQResponseType.RespPartyBrief:
                    return RespPartyBriefHTML;
                case EQResponseType.RespPartyName:
                    return RespPartyNameHTML;
                case EQResponseType.SecDentInsAll:
                    return SecDentInsAllHTML;
                case EQResponseType.SecDentInsBrief:
                    return SecDentInsBriefHTML;
                case EQResponseType.SecMedInsAll:
                    return SecMedInsAllHTML;
                case EQResponseType.SecMedInsBrief:
                    return SecMedInsBriefHTML;
                case EQResponseType.ShortText:
                    return ShortTextHTML;
                case EQResponseType.SignatureAndDate:
                    return SignatureAndDateHTML;
                case EQResponseType.SubHeaderText:
                    return SubHeaderTextHTML;
                case EQResponseType.YesNo:
                    return YesNoHTML;
                // Any other value, including an undefined number cast to the enum, gets an empty
                // string without file access. A caller cannot tell this apart from a template file
                // that is empty.
                default:
                    return string.Empty;
            }
        }
    }
}
