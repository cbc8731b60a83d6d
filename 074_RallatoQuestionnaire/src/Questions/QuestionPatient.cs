/*
 * Holds one patient-demographics question as a set of separate typed responses (text, integer and
 * date), each tagged with a numeric code from ResponseType. Responses come in through AddResponse
 * from stored records, or through AddDefaultPatientValues from a Patient. Both go through the
 * property setters, which stamp the code, copy the required flag and pass zip, phone and SSN
 * values to their formatters. Getters create empty responses on demand, so reading a property
 * makes that response non-null and therefore saved by SaveResponses. MarkChanges compares this
 * question with another copy and sets the flag that HasChanged reports. The LoadDataGridView
 * methods refill per-instance BindingSources with labelled rows.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.POAssist;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using Rallato.Persist.Core;


namespace Rallato.Questionnaire.Questions
{
    /// <summary>
    /// Serialization goes through the DataMember properties, not the protected fields, so
    /// deserialized values pass through the same setters that tag and format responses.
    /// DataContractSerializer builds objects without running constructors or field initializers, so
    /// the readonly label fields and the BindingSource fields are set by their initializers only
    /// for instances made with new.
    /// </summary>
    [DataContract]
    public class QuestionPatient : Question
    {
        #region enums

        /// <summary>
        /// Codes that tag each response and are passed to Save; the values match the type numbers
        /// in the field summaries. They are stored as short, the form in which every code here is
        /// cast before it goes to response constructors, to the ResponseType setters and to Save.
        /// </summary>
        public enum ResponseType : short
        {
            /// <summary>
            /// LastName is 51 and FirstName 52, so the numbering does not follow the property
            /// order. The codes run 51 to 75, skip 76 and 77, then end at 78.
            /// </summary>
            LastName = 51,
            FirstName = 52,
            MI = 53,
            Preferred = 54,
            Title = 55,
            Gender = 56,
            Status = 57,
            Chart = 58,
            BDay = 59,
            SSN = 60,
            License = 61,
            Prevvisit = 62,
            Email = 63,
            Street1 = 64,
            Street2 = 65,
            City = 66,
            State = 67,
            Zip = 68,
            HomePhone = 69,
            WorkPhone = 70,
            WorkExt = 71,
            BestTimeToCall = 72,
            Fax = 73,
            Mobile = 74,
            Other = 75,
            /// <summary>
            /// HeadOfHouse has no backing field, property or AddResponse case here, so AddResponse
            /// rejects a record carrying 78 and nothing in this class saves that code.
            /// </summary>
            HeadOfHouse = 78
        }
 
        #endregion

        #region Fields

        /// <summary>
        /// type=52
        /// required=true
        ///  </summary>
        protected ResponseString _FirstName;
        /// <summary>
        /// type=51
        /// required=true
        ///  </summary>
        protected ResponseString _LastName;
        /// <summary>
        /// type=53
        ///  </summary>
        protected ResponseString _MI;
        /// <summary>
        /// type=54
        ///  </summary>
        protected ResponseString _PrefName;
        /// <summary>
        /// type=55
        ///  </summary>
        protected ResponseString _Title;
        /// <summary>
        /// type=56
        /// required=true
        ///  </summary>
        protected ResponseInt _Gender;
        /// <summary>
        /// type=57
        /// required=true
        ///  </summary>
        protected ResponseInt _Status;
        /// <summary>
        /// type=58
        ///  </summary>
        protected ResponseString _ChartNum;
        /// <summary>
        /// type=59
        /// required=true        
        ///  </summary>
        protected ResponseDate _BDay;
        /// <summary>
        /// type=60
        ///  </summary>
        protected ResponseString _SSN;
        /// <summary>
        /// type=61
        ///  </summary>
        protected ResponseString _License;
        /// <summary>
        /// type=62
        ///  </summary>
        protected ResponseDate _PrevVisit;
        /// <summary>
        /// type=63
        ///  </summary>
        protected ResponseString _EMail;
        /// <summary>
        /// type=64
        /// required=true
        ///  </summary>
        protected ResponseString _Street1;
        /// <summary>
        /// type=65
        ///  </summary>
        protected ResponseString _Street2;
        /// <summary>
        /// type=66
        /// required=true
        ///  </summary>
        protected ResponseString _City;
        /// <summary>
        /// type=67
        /// required=true
        ///  </summary>
        protected ResponseString _State;
        /// <summary>
        /// type=68
        /// required=true
        ///  </summary>
        protected ResponseString _Zip;
        /// <summary>
        /// type=69
        /// required=true
        ///  </summary>
        protected ResponseString _HomePhone;
        /// <summary>
        /// type=70
        ///  </summary>
        protected ResponseString _WorkPhone;
        /// <summary>
        /// type=71
        ///  </summary>
        protected ResponseString _WorkExt;
        /// <summary>
        /// type=74
        ///  </summary>
        protected ResponseString _Mobile;
        /// <summary>
        /// type=73
        ///  </summary>
        protected ResponseString _Fax;
        /// <summary>
        /// type=75
        ///  </summary>
        protected ResponseString _OtherPhone;
        /// <summary>
        /// type=72
        ///  </summary>
        protected ResponseString _BestTimeToCall;

        /// <summary>
        /// Result of the last MarkChanges call, read by HasChanged. Nothing else in this class sets
        /// it, so it stays false until MarkChanges runs.
        /// </summary>
        protected bool _HasChanged;

        /// <summary>
        /// Row labels for the zip, state and SSN grid rows. They are fetched once per instance from
        /// RegionSpecificStringGetter when the object is constructed and stay fixed for its
        /// lifetime; every other row uses a literal label.
        /// </summary>
        private readonly string _zipLabel = RegionSpecificStringGetter.GetMailString();
        private readonly string _stateLabel = RegionSpecificStringGetter.GetLocationString();
        private readonly string _ssnLabel = RegionSpecificStringGetter.GetTINString(false);

        #endregion

        #region constructor
        /// <summary>
        /// Both constructors only defer to the base. No response is created here: every response
        /// field starts null and is filled lazily by a getter or by a setter.
        /// </summary>
        public QuestionPatient() : base() { }
        public QuestionPatient(QQuestionRecord record)
            : base(record)                
        { }

        #endregion

        #region Properties
        /// <summary>
        /// type=52
        /// required=true
        ///  </summary>
        [DataMember(Name="first", EmitDefaultValue=false)]
        public ResponseString FirstName {
            // Lazily creates an empty response tagged as FirstName and copies the question's
            // IsRequired onto it, so the getter never returns null. This code does not re-apply a
            // later change of IsRequired to a response already created.
            get 
            {
                if (_FirstName == null)
                {
                    _FirstName = new ResponseString((short)QuestionPatient.ResponseType.FirstName);
                    _FirstName.isRequired = IsRequired;
                }
                return _FirstName; 
            }
            // Accepts any response object and re-tags it with the FirstName code and the current
            // required flag, so a response built with another code ends up stored as FirstName.
            // Setting null leaves the field null; SaveResponses then skips it until the next get
            // creates a fresh empty one.
            set 
            { 
                _FirstName = value; 
                if (_FirstName != null)
                {
                    _FirstName.ResponseType = ((short)QuestionPatient.ResponseType.FirstName);
                    _FirstName.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// type=51
        /// required=true
        ///  </summary>
        [DataMember(Name="last", EmitDefaultValue=false)]
        public ResponseString LastName 
        { 
            // LastName mirrors FirstName: it is required and created lazily with the question's
            // IsRequired copied in. Its code, 51, is lower than FirstName's, yet it is the first
            // row in every name grid.
            get 
            {
                if (_LastName == null)
                {
                    _LastName = new ResponseString((short)QuestionPatient.ResponseType.LastName);
                    _LastName.isRequired = IsRequired;
                }
                return _LastName;
            } 
            set 
            { 
                _LastName = value; 
                if (_LastName != null)
                {
                    _LastName.ResponseType = ((short)QuestionPatient.ResponseType.LastName);
                    _LastName.isRequired = IsRequired;
                }
            } 
        }

        /// <summary>
        /// type=53
        ///  </summary>
        [DataMember(Name="mi", EmitDefaultValue=false)]
        public ResponseString MI 
        { 
            // Optional fields such as MI follow the same lazy pattern but never set isRequired,
            // leaving whatever default the response has.
            get 
            {
                if (_MI == null)
                    _MI = new ResponseString((short)QuestionPatient.ResponseType.MI);
                return _MI;
            } 
            set 
            { 
                _MI = value;
                if (_MI != null)
                {
                    _MI.ResponseType = ((short)QuestionPatient.ResponseType.MI);
                }
            } 
        }

        /// <summary>
        /// type=54
        ///  </summary>
        [DataMember(Name="preferred", EmitDefaultValue=false)]
        public ResponseString PrefName
        {
            get
            {
                if (_PrefName == null)
                    _PrefName = new ResponseString((short)QuestionPatient.ResponseType.Preferred);
                return _PrefName;
            }
            set
            {
                _PrefName = value;
                if (_PrefName != null)
                    _PrefName.ResponseType = ((short)QuestionPatient.ResponseType.Preferred);
            }
        }

        /// <summary>
        /// type=55
        ///  </summary>
        [DataMember(Name="title", EmitDefaultValue=false)]
        public ResponseString Title 
        {
            get
            {
                if (_Title == null)
                    _Title = new ResponseString((short)QuestionPatient.ResponseType.Title);
                return _Title;
            }
            set 
            {
                _Title = value;
                if (_Title != null)
                    _Title.ResponseType = ((short)QuestionPatient.ResponseType.Title);
            } 
        }

        /// <summary>
        /// type=56
        /// required=true
        ///  </summary>
        [DataMember(Name="gender", EmitDefaultValue=false)]
        public ResponseInt Gender 
        {
            // Gender stores a numeric code as a ResponseInt; GenderString and GenderInt translate
            // it to and from display text.
            get
            {
                if (_Gender == null)
                {
                    _Gender = new ResponseInt((short)QuestionPatient.ResponseType.Gender);
                    _Gender.isRequired = IsRequired;
                }
                return _Gender;
            }
            set
            {
                _Gender = value;
                if (_Gender != null)
                {
                    _Gender.ResponseType = ((short)QuestionPatient.ResponseType.Gender);
                    _Gender.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// Maps the stored gender code to display text: 1 to Male, 2 to Female, 3 to Other, and
        /// anything else to an empty string. It reads Gender through the property, so a missing
        /// response is created first.
        /// </summary>
        public string GenderString
        {
            //0 - unset, 1 - male, 2 - female, 3 - other
            get
            {
                if ((int)Gender == 1)
                    return "Male";
                else if ((int)Gender == 2)
                    return "Female";
                else if ((int)Gender == 3)
                    return "Other";
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Inverse of GenderString, using ordinal, case-sensitive comparison: "Female" gives 2,
        /// while "female", null or any other text gives 0. It reads no instance state even though
        /// it is an instance method.
        /// </summary>
        public int GenderInt(string gender)
        {
            if (gender == "Male")
                return 1;
            else if (gender == "Female")
                return 2;
            else if (gender == "Other")
                return 3;
            else
                return 0;
        }

        /// <summary>
        /// type=57
        /// required=true
        ///  </summary>
        [DataMember(Name="status", EmitDefaultValue=false)]
        public ResponseInt Status 
        {
            // Status holds the family-status code; GetStatusString and StatusInt convert it to and
            // from the four labels.
            get
            {
                if (_Status == null)
                {
                    _Status = new ResponseInt((short)QuestionPatient.ResponseType.Status);
                    _Status.isRequired = IsRequired;
                }
                return _Status;
            }
            set
            {
                _Status = value;
                if (_Status != null)
                {
                    _Status.ResponseType = ((short)QuestionPatient.ResponseType.Status);
                    _Status.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// Turns a family-status code into text: 1 Single, 2 Married, 3 Child, 4 Other. Any other
        /// value, including 0, returns the empty string it starts with.
        /// </summary>
        public static string GetStatusString(int famStatus)
        {
            string retString = string.Empty;
            switch (famStatus)
            {
                case 1: retString = "Single"; break;
                case 2: retString = "Married"; break;
                case 3: retString = "Child"; break;
                case 4: retString = "Other"; break;
            }

            return retString;
        }

        /// <summary>
        /// Reads the _Status field directly rather than the Status property, so unlike GenderString
        /// it does not create a response when none exists.
        /// </summary>
        public string StatusString { get { return GetStatusString((int)_Status); } }


        /// <summary>
        /// Inverse of GetStatusString, matched case-sensitively. Unknown text or null falls through
        /// the switch and returns 0, so StatusInt(GetStatusString(0)) is 0 and
        /// StatusInt(GetStatusString(3)) is 3.
        /// </summary>
        public static int StatusInt(string status)
        {
            //get status
            int retInt = 0;
            switch (status)
            {
                case "Single": retInt = 1; break;
                case "Married": retInt = 2; break;
                case "Child": retInt = 3; break;
                case "Other": retInt = 4; break;
            }
            return retInt;
        }


        

        /// <summary>
        /// type=59
        /// required=true        
        ///  </summary>
        [DataMember(Name="bday", EmitDefaultValue=false)]
        public ResponseDate BDay 
        { 
            // Birth date uses ResponseDate but otherwise follows the required-field pattern of
            // FirstName; the grids show it through ValueStr.
            get 
            {
                if (_BDay == null)
                {
                    _BDay = new ResponseDate((short)QuestionPatient.ResponseType.BDay);
                    _BDay.isRequired = IsRequired;
                }
                return _BDay;
            } 
            set 
            { 
                _BDay = value;
                if (_BDay != null)
                {
                    _BDay.ResponseType = ((short)QuestionPatient.ResponseType.BDay);
                    _BDay.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=62
        ///  </summary>
        [DataMember(Name = "prevVisit", EmitDefaultValue = false)]
        public ResponseDate PrevVisit
        {
            // PrevVisit is the only optional date response; its code is the Prevvisit member of
            // ResponseType.
            get
            {
                if (_PrevVisit == null)
                    _PrevVisit = new ResponseDate((short)QuestionPatient.ResponseType.Prevvisit);
                return _PrevVisit;
            }
            set
            {
                _PrevVisit = value;
                if (_PrevVisit != null)
                {
                    _PrevVisit.ResponseType = ((short)QuestionPatient.ResponseType.Prevvisit);
                }
            }
        }
        /// <summary>
        /// type=63
        ///  </summary>
        [DataMember(Name="email", EmitDefaultValue=false)]
        public ResponseString EMail
        {
            // EMail is optional and its setter calls no formatter. AddDefaultPatientValues fills
            // it from Email_Address, and it appears in the All2 and Brief2 grids.
            get
            {
                if (_EMail == null)
                    _EMail = new ResponseString((short)QuestionPatient.ResponseType.Email);
                return _EMail;
            }
            set
            {
                _EMail = value;
                if (_EMail != null)
                {
                    _EMail.ResponseType = ((short)QuestionPatient.ResponseType.Email);
                }
            }
        }
        /// <summary>
        /// type=64
        /// required=true
        ///  </summary>
        [DataMember(Name="street1", EmitDefaultValue=false)]
        public ResponseString Street1 
        { 
            get 
            {
                if (_Street1 == null)
                {
                    _Street1 = new ResponseString((short)QuestionPatient.ResponseType.Street1);

                    // The comparison is on the exact runtime type, so only an object whose type is
                    // exactly QuestionInsurance skips copying the required flag; a class derived
                    // from QuestionInsurance still copies it. The same check guards City, State,
                    // Zip and HomePhone, in both getter and setter.
                    if (GetType() != typeof(QuestionInsurance))
                        _Street1.isRequired = IsRequired;
                }
                return _Street1;


            } 
            set 
            { 
                _Street1 = value;
                if (_Street1 != null)
                {
                    _Street1.ResponseType = ((short)QuestionPatient.ResponseType.Street1);

                    if (GetType() != typeof(QuestionInsurance))
                        _Street1.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=65
        ///  </summary>
        [DataMember(Name="street2", EmitDefaultValue=false)]
        public ResponseString Street2 
        { 
            // Street2 is optional for every question type, unlike Street1, so it has no
            // QuestionInsurance check.
            get 
            {
                if (_Street2 == null)
                    _Street2 = new ResponseString((short)QuestionPatient.ResponseType.Street2);
                return _Street2;
            } 
            set 
            { 
                _Street2 = value;
                if (_Street2 != null)
                    _Street2.ResponseType = ((short)QuestionPatient.ResponseType.Street2);
            } 
        }
        /// <summary>
        /// type=66
        /// required=true
        ///  </summary>
        [DataMember(Name="city", EmitDefaultValue=false)]
        public ResponseString City 
        { 
            get 
            {
                if (_City == null)
                {
                    _City = new ResponseString((short)QuestionPatient.ResponseType.City);

                    if (GetType() != typeof(QuestionInsurance))
                        _City.isRequired = IsRequired;
                }
                return _City;
            } 
            set 
            { 
                _City = value;
                if (_City != null)
                {
                    _City.ResponseType = ((short)QuestionPatient.ResponseType.City);

                    if (GetType() != typeof(QuestionInsurance))
                        _City.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=67
        /// required=true
        ///  </summary>
        [DataMember(Name="state", EmitDefaultValue=false)]
        public ResponseString State 
        { 
            get 
            {
                if (_State == null)
                {
                    _State = new ResponseString((short)QuestionPatient.ResponseType.State);

                    if (GetType() != typeof(QuestionInsurance))
                        _State.isRequired = IsRequired;
                }
                return _State;
            } 
            set 
            { 
                _State = value;
                if (_State != null)
                {
                    _State.ResponseType = ((short)QuestionPatient.ResponseType.State);

                    if (GetType() != typeof(QuestionInsurance))
                        _State.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=68
        /// required=true
        ///  </summary>
        [DataMember(Name="zip", EmitDefaultValue=false)]
        public ResponseString Zip 
        { 
            get 
            {
                if (_Zip == null)
                {
                    _Zip = new ResponseString((short)QuestionPatient.ResponseType.Zip);

                    if (GetType() != typeof(QuestionInsurance))
                        _Zip.isRequired = IsRequired;
                }
                return _Zip;
            } 
            set 
            { 
                _Zip = value;
                if (_Zip != null)
                {
                    // FormatZip receives the response before its code and required flag are set.
                    // Only responses arriving through this setter are passed to it; the getter
                    // creates its empty response without calling it.
                    FormatZip(_Zip);
                    _Zip.ResponseType = ((short)QuestionPatient.ResponseType.Zip);

                    if (GetType() != typeof(QuestionInsurance))
                        _Zip.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=69
        /// required=true
        ///  </summary>
        [DataMember(Name="homePhone", EmitDefaultValue=false)]
        public ResponseString HomePhone 
        { 
            get 
            {
                if (_HomePhone == null)
                {
                    _HomePhone = new ResponseString((short)QuestionPatient.ResponseType.HomePhone);

                    if (GetType() != typeof(QuestionInsurance))
                        _HomePhone.isRequired = IsRequired;
                }
                return _HomePhone;
            } 
            set 
            { 
                _HomePhone = value;
                if (_HomePhone != null)
                {
                    // HomePhone is the only phone that is both formatted and, outside
                    // QuestionInsurance, required. WorkPhone, Mobile, Fax and OtherPhone are
                    // formatted but optional.
                    FormatPhone(_HomePhone);
                    _HomePhone.ResponseType = ((short)QuestionPatient.ResponseType.HomePhone);

                    if (GetType() != typeof(QuestionInsurance))
                        _HomePhone.isRequired = IsRequired;
                }
            } 
        }
        /// <summary>
        /// type=70
        ///  </summary>
        [DataMember(Name="workPhone", EmitDefaultValue=false)]
        public ResponseString WorkPhone 
        { 
            get 
            {
                if (_WorkPhone == null)
                    _WorkPhone = new ResponseString((short)QuestionPatient.ResponseType.WorkPhone);
                return _WorkPhone;
            } 
            set 
            { 
                _WorkPhone = value;
                if (_WorkPhone != null)
                {
                    FormatPhone(_WorkPhone);
                    _WorkPhone.ResponseType = ((short)QuestionPatient.ResponseType.WorkPhone);
                }
            } 
        }
        /// <summary>
        /// type=71
        ///  </summary>
        [DataMember(Name="workExt", EmitDefaultValue=false)]
        public ResponseString WorkExt 
        { 
            get 
            {
                if (_WorkExt == null)
                    _WorkExt = new ResponseString((short)QuestionPatient.ResponseType.WorkExt);
                return _WorkExt;
            } 
            set 
            { 
                _WorkExt = value;
                // Unlike the phone numbers around it, WorkExt is not passed to FormatPhone; this
                // setter only re-tags it.
                if (_WorkExt != null)
                    _WorkExt.ResponseType = ((short)QuestionPatient.ResponseType.WorkExt);
            } 
        }
        /// <summary>
        /// type=74
        ///  </summary>
        [DataMember(Name="mobile", EmitDefaultValue=false)]
        public ResponseString Mobile 
        { 
            get 
            {
                if (_Mobile == null)
                    _Mobile = new ResponseString((short)QuestionPatient.ResponseType.Mobile);
                return _Mobile;
            } 
            set 
            { 
                _Mobile = value;
                if (_Mobile != null)
                {
                    FormatPhone(_Mobile);
                    _Mobile.ResponseType = ((short)QuestionPatient.ResponseType.Mobile);
                }
            } 
        }
        /// <summary>
        /// type=73
        ///  </summary>
        [DataMember(Name="fax", EmitDefaultValue=false)]
        public ResponseString Fax 
        {
            get
            {
                if (_Fax == null)
                    _Fax = new ResponseString((short)QuestionPatient.ResponseType.Fax);
                return _Fax;
            }
            set
            {
                _Fax = value;
                if (_Fax != null)
                {
                    FormatPhone(_Fax);
                    _Fax.ResponseType = ((short)QuestionPatient.ResponseType.Fax);
                }
            }
         }
        /// <summary>
        /// type=75
        ///  </summary>
        [DataMember(Name="otherPhone", EmitDefaultValue=false)]
        public ResponseString OtherPhone 
        { 
            get 
            {
                if (_OtherPhone == null)
                    _OtherPhone = new ResponseString((short)QuestionPatient.ResponseType.Other);
                return _OtherPhone;
            } 
            set 
            { 
                _OtherPhone = value;
                if (_OtherPhone != null)
                {
                    FormatPhone(_OtherPhone);
                    _OtherPhone.ResponseType = ((short)QuestionPatient.ResponseType.Other);
                }
            } 
        }
        /// <summary>
        /// type=72
        ///  </summary>
        [DataMember(Name="bestTimeToCall", EmitDefaultValue=false)]
        public ResponseString BestTimeToCall 
        { 
            get 
            {
                if (_BestTimeToCall == null)
                    _BestTimeToCall = new ResponseString((short)QuestionPatient.ResponseType.BestTimeToCall);
                return _BestTimeToCall;
            } 
            set 
            { 
                // BestTimeToCall is free text and, like WorkExt, its setter calls no formatter.
                _BestTimeToCall = value;
                if (_BestTimeToCall != null)
                    _BestTimeToCall.ResponseType = ((short)QuestionPatient.ResponseType.BestTimeToCall);
            } 
        }

        /// <summary>
        /// type=60
        ///  </summary>
        [DataMember(Name = "ssn", EmitDefaultValue = false)]
        public ResponseString SSN
        {
            get
            {
                if (_SSN == null)
                    _SSN = new ResponseString((short)QuestionPatient.ResponseType.SSN);
                return _SSN;
            }
            set
            {
                _SSN = value;
                if (_SSN != null)
                {
                    // This setter is the only caller of FormatSSN in the class. The SSN grid row
                    // formats again, separately, from Value with StripSSN and FormatSSN.
                    FormatSSN(_SSN);
                    _SSN.ResponseType = ((short)QuestionPatient.ResponseType.SSN);
                }
            }
        }
        /// <summary>
        /// type=58
        ///  </summary>
        [DataMember(Name = "chartNum", EmitDefaultValue = false)]
        public ResponseString ChartNum
        {
            get
            {
                if (_ChartNum == null)
                    _ChartNum = new ResponseString((short)QuestionPatient.ResponseType.Chart);
                return _ChartNum;
            }
            set
            {
                _ChartNum = value;
                // ChartNum and License are filled and saved like the others but appear in none of
                // the LoadDataGridView row sets.
                if (_ChartNum != null)
                {
                    _ChartNum.ResponseType = ((short)QuestionPatient.ResponseType.Chart);
                }
            }
        }
        /// <summary>
        /// type=61
        ///  </summary>
        [DataMember(Name = "license", EmitDefaultValue = false)]
        public ResponseString License
        {
            get
            {
                if (_License == null)
                    _License = new ResponseString((short)QuestionPatient.ResponseType.License);
                return _License;
            }
            set
            {
                _License = value;
                if (_License != null)
                {
                    _License.ResponseType = ((short)QuestionPatient.ResponseType.License);
                }
            }
        }

        #endregion

        #region Methods

        #region Response Related Methods

        /// <summary>
        /// Writes every response that exists, under this question's UniqueID and an explicit
        /// ResponseType code, using the given connection. A null field is skipped, but a field
        /// becomes non-null once its getter is read, including by the grid loaders, so such empty
        /// responses are saved too. A failed Save does not stop the rest. The result is false if
        /// any Save returned false, and true if all succeeded or none existed.
        /// </summary>
        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool goodStuff = true;
            // Saves run in this fixed order, which is not ResponseType order: FirstName (52) is
            // written before LastName (51), and ChartNum (58) comes near the end.
            if (_FirstName != null && !_FirstName.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.FirstName, con))
                goodStuff = false;
            if (_LastName != null && !_LastName.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.LastName, con))
                goodStuff = false;
            if (_MI != null && !_MI.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.MI, con))
                goodStuff = false;
            if (_PrefName != null && !_PrefName.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.Preferred, con))
                goodStuff = false;
            if (_Title != null && !_Title.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.Title, con))
                goodStuff = false;
            if (_Gender != null && !_Gender.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.Gender, con))
                goodStuff = false;
            if (_Status != null && !_Status.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.Status, con))
                goodStuff = false;
            if (_BDay != null && !_BDay.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.BDay, con))
                goodStuff = false;
            if (_PrevVisit != null && !_PrevVisit.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Prevvisit, con))
                goodStuff = false;
            if (_EMail != null && !_EMail.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Email, con))
                goodStuff = false;
            if (_Street1 != null && !_Street1.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Street1, con))
                goodStuff = false;
            if (_Street2 != null && !_Street2.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Street2, con))
                goodStuff = false;
            if (_City != null && !_City.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.City, con))
                goodStuff = false;
            if (_State != null && !_State.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.State, con))
                goodStuff = false;
            if (_Zip != null && !_Zip.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Zip, con))
                goodStuff = false;
            if (_HomePhone != null && !_HomePhone.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.HomePhone, con))
                goodStuff = false;
            if (_WorkPhone != null && !_WorkPhone.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.WorkPhone, con))
                goodStuff = false;
            if (_WorkExt != null && !_WorkExt.Save(responseSetUniqueId, this.UniqueID,(short)QuestionPatient.ResponseType.WorkExt, con))
                goodStuff = false;
            if (_Mobile != null && !_Mobile.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Mobile, con))
                goodStuff = false;
            if (_Fax != null && !_Fax.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Fax, con))
                goodStuff = false;
            if (_OtherPhone != null && !_OtherPhone.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Other, con))
                goodStuff = false;
            if (_BestTimeToCall != null && !_BestTimeToCall.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.BestTimeToCall, con))
                goodStuff = false;
            if (_SSN != null && !_SSN.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.SSN, con))
                goodStuff = false;
            if (_ChartNum != null && !_ChartNum.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.Chart, con))
                goodStuff = false;
            if (_License != null && !_License.Save(responseSetUniqueId, this.UniqueID, (short)QuestionPatient.ResponseType.License, con))
                goodStuff = false;
            return goodStuff;
        }

        /// <summary>
        /// Compares each response with the matching one in another question and returns whether any
        /// differs. The flag is reset first, so with a different UniqueID the method returns false
        /// without comparing anything. When the ids match, other must be a QuestionPatient or a
        /// derived type, or the cast throws InvalidCastException; a null other throws at the
        /// UniqueID read.
        /// </summary>
        public override bool MarkChanges(Question other)
        {
            this._HasChanged = false;
            if (this.UniqueID == other.UniqueID)
            {
                QuestionPatient otherRps = (QuestionPatient)other;
                // Fields on this side go by ref, so the helper may replace them, and they may be
                // null. The other side is read through its properties, which create empty
                // responses on other for any that were missing. Every pair is compared with no
                // early exit, so all fields are processed even after a first difference.
                if (Responses.ResponseString.MarkChanges(ref this._FirstName, otherRps.FirstName))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._LastName, otherRps.LastName))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._MI, otherRps.MI))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._PrefName, otherRps.PrefName))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Title, otherRps.Title))
                    this._HasChanged = true;
                // Gender and Status use the ResponseInt helper, and the two dates below use the
                // ResponseDate helper; all other fields use the ResponseString one.
                if (Responses.ResponseInt.MarkChanges(ref this._Gender, otherRps.Gender))
                    this._HasChanged = true;
                if (Responses.ResponseInt.MarkChanges(ref this._Status, otherRps.Status))
                    this._HasChanged = true;
                if (Responses.ResponseDate.MarkChanges(ref this._BDay, otherRps.BDay))
                    this._HasChanged = true;
                if (Responses.ResponseDate.MarkChanges(ref this._PrevVisit, otherRps.PrevVisit))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._EMail, otherRps.EMail))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Street1, otherRps.Street1))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Street2, otherRps.Street2))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._City, otherRps.City))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._State, otherRps.State))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Zip, otherRps.Zip))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._HomePhone, otherRps.HomePhone))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._WorkPhone, otherRps.WorkPhone))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._WorkExt, otherRps.WorkExt))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Mobile, otherRps.Mobile))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._Fax, otherRps.Fax))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._OtherPhone, otherRps.OtherPhone))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._BestTimeToCall, otherRps.BestTimeToCall))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._SSN, otherRps.SSN))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._ChartNum, otherRps.ChartNum))
                    this._HasChanged = true;
                if (Responses.ResponseString.MarkChanges(ref this._License, otherRps.License))
                    this._HasChanged = true;
            }
            return this._HasChanged;
        }

        /// <summary>
        /// Reports only what the last MarkChanges found; nothing else in this class updates the
        /// flag, so edits made afterwards are not reflected until MarkChanges runs again.
        /// </summary>
        public override bool HasChanged { get { return this._HasChanged; } }

        /// <summary>
        /// Routes one stored record to the property matching its response-type code, building a
        /// response of the matching kind from the record. Assignment goes through the setter, so
        /// the response is re-tagged and given the required flag, and for zip, phone and SSN it is
        /// passed to the formatter. A second record with the same code replaces the first.
        /// </summary>
        public override bool AddResponse(QResponseRecord record)
        {
            bool goodStuff = true;
            // The cast to the enum does no range check, so any code outside the listed cases
            // reaches default.
            switch ((QuestionPatient.ResponseType)record.ResponseType)
            {                        
                case QuestionPatient.ResponseType.LastName: this.LastName = new ResponseString(record); break;
                case QuestionPatient.ResponseType.FirstName: this.FirstName = new ResponseString(record); break;
                case QuestionPatient.ResponseType.MI: this.MI = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Preferred: this.PrefName = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Title: this.Title = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Gender: this.Gender = new ResponseInt(record); break;
                case QuestionPatient.ResponseType.Status: this.Status = new ResponseInt(record); break;
                case QuestionPatient.ResponseType.Chart: this.ChartNum = new ResponseString(record); break;
                case QuestionPatient.ResponseType.BDay: this.BDay = new ResponseDate(record); break;
                case QuestionPatient.ResponseType.SSN: this.SSN = new ResponseString(record); break;
                case QuestionPatient.ResponseType.License: this.License = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Prevvisit: this.PrevVisit = new ResponseDate(record); break;
                case QuestionPatient.ResponseType.Email: this.EMail = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Street1: this.Street1 = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Street2: this.Street2 = new ResponseString(record); break;
                case QuestionPatient.ResponseType.City: this.City = new ResponseString(record); break;
                case QuestionPatient.ResponseType.State: this.State = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Zip: this.Zip = new ResponseString(record); break;
                case QuestionPatient.ResponseType.HomePhone: this.HomePhone = new ResponseString(record); break;
                case QuestionPatient.ResponseType.WorkPhone: this.WorkPhone = new ResponseString(record); break;
                case QuestionPatient.ResponseType.WorkExt: this.WorkExt = new ResponseString(record); break;
                case QuestionPatient.ResponseType.BestTimeToCall: this.BestTimeToCall = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Fax: this.Fax = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Mobile: this.Mobile = new ResponseString(record); break;
                case QuestionPatient.ResponseType.Other: this.OtherPhone = new ResponseString(record); break;
                // Unknown codes, including 78 HeadOfHouse and the unused 76 and 77, return false
                // and leave every response unchanged.
                default: goodStuff = false; break;
            }
            return goodStuff;
        }
        /// <summary>
        /// Pre-fills responses from a Patient, choosing groups of fields by this question's Type.
        /// Each group is tested on its own, so one type may fill several groups, and fields outside
        /// the chosen groups keep their current responses. Any exception stops the remaining
        /// assignments, is written to the console and swallowed. Groups already assigned stay
        /// filled, and the caller sees no failure.
        /// </summary>
        public override void AddDefaultPatientValues(Patient patient)
        {
            try
            {
                // Names are filled only for the four Type values PatientAll, PatientBrief,
                // PatientAllOtherGender and PatientBriefOtherGender.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender)
                {
                    // Each line builds a new response from the patient's value and the field's
                    // code and assigns it through the setter, replacing whatever response the
                    // field held before, such as one loaded by AddResponse.
                    this.LastName = new ResponseString(patient.LastName, (short)QuestionPatient.ResponseType.LastName);
                    this.FirstName = new ResponseString(patient.FirstName, (short)QuestionPatient.ResponseType.FirstName);
                    this.MI = new ResponseString(patient.MiddleName, (short)QuestionPatient.ResponseType.MI);
                    this.PrefName = new ResponseString(patient.PreferredName, (short)QuestionPatient.ResponseType.Preferred);
                }

                // Title, gender, family status, birth date and email use the same four types.
                // Gender and family position are cast to int and stored as ResponseInt codes,
                // which GenderString and StatusString read back as text.
                if (this.Type == EQResponseType.PatientAll ||
                   this.Type == EQResponseType.PatientBrief ||
                   this.Type == EQResponseType.PatientAll ||
                   this.Type == EQResponseType.PatientBrief ||
                   this.Type == EQResponseType.PatientAllOtherGender ||
                   this.Type == EQResponseType.PatientBriefOtherGender ||
                   this.Type == EQResponseType.PatientAllOtherGender ||
                   this.Type == EQResponseType.PatientBriefOtherGender)
                {
                    this.Title = new ResponseString(patient.Title, (short)QuestionPatient.ResponseType.Title);
                    this.Gender = new ResponseInt((int)patient.Gender, (short)QuestionPatient.ResponseType.Gender);  //0 - Unknown, 1 - Male, 2 - Female
                    this.Status = new ResponseInt((int)patient.FamPos, (short)QuestionPatient.ResponseType.Status);  //1 - S, 2 - M, 3 - Child, 4 - Other
                    this.BDay = new ResponseDate(patient.BirthDate, (short)QuestionPatient.ResponseType.BDay);
                    this.EMail = new ResponseString(patient.Email_Address, (short)QuestionPatient.ResponseType.Email);
                }

                // Address fields also fill for PatientAddress; a PatientAddress question fills
                // only this group.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAddress ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender)
                {
                    // When the patient has no Address, the five address responses keep whatever
                    // they held rather than being cleared.
                    if (patient.Address != null)
                    {
                        Address add = patient.Address;
                        this.Street1 = new ResponseString(add.Street, (short)QuestionPatient.ResponseType.Street1);
                        this.Street2 = new ResponseString(add.Street2, (short)QuestionPatient.ResponseType.Street2);
                        this.City = new ResponseString(add.City, (short)QuestionPatient.ResponseType.City);
                        this.State = new ResponseString(add.State, (short)QuestionPatient.ResponseType.State);
                        this.Zip = new ResponseString(add.Zip, (short)QuestionPatient.ResponseType.Zip);
                    }
                }

                // Phone fields also fill for PatientPhone, which fills only this group: home,
                // work, extension, best time and mobile. Fax and other phone are set only for the
                // All types below.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientPhone ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientBriefOtherGender)
                {
                    // Home, work and mobile pass through FormatPhone in their setters; WorkExt and
                    // BestTimeToCall are stored without it.
                    this.HomePhone = new ResponseString(patient.HomePhone, (short)QuestionPatient.ResponseType.HomePhone);
                    this.WorkPhone = new ResponseString(patient.WorkPhone, (short)QuestionPatient.ResponseType.WorkPhone);
                    this.WorkExt = new ResponseString(patient.WorkExt, (short)QuestionPatient.ResponseType.WorkExt);
                    this.BestTimeToCall = new ResponseString(patient.BestTime, (short)QuestionPatient.ResponseType.BestTimeToCall);
                    this.Mobile = new ResponseString(patient.MobilePhone, (short)QuestionPatient.ResponseType.Mobile);
                }

                // SSN, fax and other phone fill only for PatientAll and PatientAllOtherGender. The
                // SSN is read from ActualSSN and passes through FormatSSN in the setter.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientAllOtherGender)
                {
                    //don't note ssn for spouse
                    this.SSN = new ResponseString(patient.ActualSSN, (short)QuestionPatient.ResponseType.SSN);
                    this.Fax = new ResponseString(patient.Fax, (short)QuestionPatient.ResponseType.Fax);
                    this.OtherPhone = new ResponseString(patient.OtherPhone, (short)QuestionPatient.ResponseType.Other);
                }

                // Chart number and last visit fill for PatientAll, PatientBrief and
                // PatientAllOtherGender, but not for PatientBriefOtherGender. For example, a
                // PatientBrief question gets names, demographics, address, phones, chart number
                // and previous visit, but no SSN, fax, other phone or license.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientBrief ||
                    this.Type == EQResponseType.PatientAllOtherGender ||
                    this.Type == EQResponseType.PatientAllOtherGender)
                {
                    this.ChartNum = new ResponseString(patient.ChartNum, (short)QuestionPatient.ResponseType.Chart);
                    this.PrevVisit = new ResponseDate(patient.LastVisit, (short)QuestionPatient.ResponseType.Prevvisit);
                }

                // License is the narrowest group, filled only for the two All types.
                if (this.Type == EQResponseType.PatientAll ||
                    this.Type == EQResponseType.PatientAllOtherGender)
                {
                    this.License = new ResponseString(patient.DriversLicense, (short)QuestionPatient.ResponseType.License);
                }
            }
            catch (Exception)
            {
                // The exception details are discarded; only this fixed line reaches the console.
                Console.WriteLine("[E] unable to set default patient questions");
            }
        }

        /// <summary>
        /// 为bindingSourceAll1赋值
        /// 用于更新患者信息的表格内
        /// </summary>
        /// <returns></returns>
        public virtual BindingSource LoadDataGridViewBindingSourceAll1()
        {
            // Clears and refills the same BindingSource instance and returns it, so a grid already
            // bound to it sees the new rows without rebinding. Each row is read through a property
            // getter, which creates any missing response; that response is then non-null and will
            // be written by the next SaveResponses.
            bindingSourceAll1.Clear();

            // Each row carries the response code, that response's hasChanged flag, a label and a
            // value. The name rows pass the response object itself as the value.
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.LastName, this.LastName.hasChanged, "Last Name", this.LastName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.FirstName, this.FirstName.hasChanged, "First Name", this.FirstName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.MI, this.MI.hasChanged, "Middle Initial", this.MI));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Preferred, this.PrefName.hasChanged, "Preferred", this.PrefName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Title, this.Title.hasChanged, "Title", this.Title));
            // The gender and family status rows show text from GenderString and StatusString
            // rather than the stored code, and the date rows show ValueStr.
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Gender, this.Gender.hasChanged, "Gender", this.GenderString));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Status, this.Status.hasChanged, "Family Status", this.StatusString));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.BDay, this.BDay.hasChanged, "Birth Date", this.BDay.ValueStr));
            // The SSN row is the only one here that the Brief1 set leaves out. Its label comes
            // from the region-specific string, and its value is the raw Value stripped and
            // reformatted for display, apart from any formatting done in the setter.
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.SSN, this.SSN.hasChanged, _ssnLabel, this.SSN.Value.StripSSN().FormatSSN()));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Prevvisit, this.PrevVisit.hasChanged, "Previous Visit", this.PrevVisit.ValueStr));
            return bindingSourceAll1;
        }

        /// <summary>
        /// 为bindingSourceAll2赋值
        /// 用于更新患者信息的表格内
        /// </summary>
        /// <returns></returns>
        public virtual BindingSource LoadDataGridViewBindingSourceAll2()
        {
            // Contact and address rows for the All layout, thirteen in all. The brief layout drops
            // the fax and other-phone rows and moves best time to call after mobile.
            bindingSourceAll2.Clear();

            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Email, this.EMail.hasChanged, "Email", this.EMail));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.BestTimeToCall, this.BestTimeToCall.hasChanged, "Best Time To Call", this.BestTimeToCall));
            // Home, work, mobile and other phone numbers are displayed by stripping and
            // reformatting Value, while the extension and fax rows pass the response object
            // unchanged.
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.HomePhone, this.HomePhone.hasChanged, "Home Phone", this.HomePhone.Value.StripPhone().FormatPhone()));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkPhone, this.WorkPhone.hasChanged, "Work Phone", this.WorkPhone.Value.StripPhone().FormatPhone()));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkExt, this.WorkExt.hasChanged, "Work Ext", this.WorkExt));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Mobile, this.Mobile.hasChanged, "Mobile", this.Mobile.Value.StripPhone().FormatPhone()));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Fax, this.Fax.hasChanged, "Fax", this.Fax));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Other, this.OtherPhone.hasChanged, "Other Phone", this.OtherPhone.Value.StripPhone().FormatPhone()));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street1, this.Street1.hasChanged, "Street 1", this.Street1));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street2, this.Street2.hasChanged, "Street 2", this.Street2));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.City, this.City.hasChanged, "City", this.City));
            // The state and zip labels come from the region-specific strings read in the field
            // initializers.
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.State, this.State.hasChanged, _stateLabel, this.State));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Zip, this.Zip.hasChanged, _zipLabel, this.Zip));
            return bindingSourceAll2;
        }

        /// <summary>
        /// 为bindingSourceAddress赋值
        /// 用于更新患者信息的表格内
        /// </summary>
        /// <returns></returns>
        public virtual BindingSource LoadDataGridViewBindingSourceAddress()
        {
            // Address-only layout with the same five rows, labels and order as the tail of the
            // All2 and Brief2 sets.
            bindingSourceAddress.Clear();
            bindingSourceAddress.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street1, this.Street1.hasChanged, "Street 1", this.Street1));
            bindingSourceAddress.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street2, this.Street2.hasChanged, "Street 2", this.Street2));
            bindingSourceAddress.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.City, this.City.hasChanged, "City", this.City));
            bindingSourceAddress.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.State, this.State.hasChanged, _stateLabel, this.State));
            bindingSourceAddress.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Zip, this.Zip.hasChanged, _zipLabel, this.Zip));
            return bindingSourceAddress;
        }

        /// <summary>
        /// 为bindingSourcePhone赋值
        /// </summary>
        /// <returns></returns>
        public virtual BindingSource LoadDataGridViewBindingSourcePhone()
        {
            // Phone-only layout with five rows, the same fields AddDefaultPatientValues fills for
            // PatientPhone; home, work and mobile are reformatted for display.
            bindingSourcePhone.Clear();
            bindingSourcePhone.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.HomePhone, this.HomePhone.hasChanged, "Home Phone", this.HomePhone.Value.StripPhone().FormatPhone()));
            bindingSourcePhone.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkPhone, this.WorkPhone.hasChanged, "Work Phone", this.WorkPhone.Value.StripPhone().FormatPhone()));
            bindingSourcePhone.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkExt, this.WorkExt.hasChanged, "Work Ext", this.WorkExt));
            bindingSourcePhone.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Mobile, this.Mobile.hasChanged, "Mobile", this.Mobile.Value.StripPhone().FormatPhone()));
            bindingSourcePhone.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.BestTimeToCall, this.BestTimeToCall.hasChanged, "Best Time To Call", this.BestTimeToCall));
            return bindingSourcePhone;
        }

        /// <summary>
        /// Name-only layout: the first four rows of the All1 and Brief1 sets, the same fields as
        /// the name group AddDefaultPatientValues fills.
        /// </summary>
        public virtual BindingSource LoadDataGridViewBindingSourceName()
        {
            bindingSourceName.Clear();
            bindingSourceName.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.LastName, this.LastName.hasChanged, "Last Name", this.LastName));
            bindingSourceName.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.FirstName, this.FirstName.hasChanged, "First Name", this.FirstName));
            bindingSourceName.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.MI, this.MI.hasChanged, "Middle Initial", this.MI));
            bindingSourceName.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Preferred, this.PrefName.hasChanged, "Preferred", this.PrefName));
            return bindingSourceName;
        }

        /// <summary>
        /// Brief personal layout: the All1 rows without the SSN row, nine in all, in the same
        /// order.
        /// </summary>
        public virtual BindingSource LoadDataGridViewBindingSourceBrief1()
        {
            bindingSourceBrief1.Clear();

            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.LastName, this.LastName.hasChanged, "Last Name", this.LastName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.FirstName, this.FirstName.hasChanged, "First Name", this.FirstName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.MI, this.MI.hasChanged, "Middle Initial", this.MI));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Preferred, this.PrefName.hasChanged, "Preferred", this.PrefName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Title, this.Title.hasChanged, "Title", this.Title));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Gender, this.Gender.hasChanged, "Gender", this.GenderString));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Status, this.Status.hasChanged, "Family Status", this.StatusString));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.BDay, this.BDay.hasChanged, "Birth Date", this.BDay.ValueStr));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Prevvisit, this.PrevVisit.hasChanged, "Previous Visit", this.PrevVisit.ValueStr));
            return bindingSourceBrief1;
        }

        /// <summary>
        /// Brief contact layout: eleven rows, the All2 rows without fax and other phone, with best
        /// time to call moved after mobile.
        /// </summary>
        public virtual BindingSource LoadDataGridViewBindingSourceBrief2()
        {
            bindingSourceBrief2.Clear();
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Email, this.EMail.hasChanged, "Email", this.EMail));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.HomePhone, this.HomePhone.hasChanged, "Home Phone", this.HomePhone.Value.StripPhone().FormatPhone()));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkPhone, this.WorkPhone.hasChanged, "Work Phone", this.WorkPhone.Value.StripPhone().FormatPhone()));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.WorkExt, this.WorkExt.hasChanged, "Work Ext", this.WorkExt));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Mobile, this.Mobile.hasChanged, "Mobile", this.Mobile.Value.StripPhone().FormatPhone()));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.BestTimeToCall, this.BestTimeToCall.hasChanged, "Best Time To Call", this.BestTimeToCall));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street1, this.Street1.hasChanged, "Street 1", this.Street1));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Street2, this.Street2.hasChanged, "Street 2", this.Street2));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.City, this.City.hasChanged, "City", this.City));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.State, this.State.hasChanged, _stateLabel, this.State));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)QuestionPatient.ResponseType.Zip, this.Zip.hasChanged, _zipLabel, this.Zip));
            return bindingSourceBrief2;
        }

        /// <summary>
        /// One BindingSource per loader, created once per instance and reused across calls. Each
        /// loader clears and refills only its own source. The fields are protected and the loaders
        /// virtual, so a derived question can supply other rows.
        /// </summary>
        protected BindingSource bindingSourceAll1 = new BindingSource();
        protected BindingSource bindingSourceAll2 = new BindingSource();
        protected BindingSource bindingSourceAddress = new BindingSource();
        protected BindingSource bindingSourcePhone = new BindingSource();
        protected BindingSource bindingSourceName = new BindingSource();
        protected BindingSource bindingSourceBrief1 = new BindingSource();
        protected BindingSource bindingSourceBrief2 = new BindingSource();

        #endregion

        #endregion

    }
}
