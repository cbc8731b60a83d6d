using System;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.Questionnaire.Responses;
using Rallato.Common;
using Rallato.Common.Patient;
namespace Rallato.Questionnaire.Questions
{
    using Rallato.POAssist;
    using Rallato.PORep;
    using Rallato.PORep.Questionaire;
    using System.Runtime.Serialization;


    [DataContract()]
	public class QuestionEmployer : Question, ICloneable
    {
        #region Member Variables


        protected ResponseShort _HeadOfHouse;
        protected ResponseString _Name;
        protected ResponseString _Street1;
        protected ResponseString _Street2;
        protected ResponseString _City;
        protected ResponseString _State;
        protected ResponseString _Zip;
        public ResponseString _Phone;
 		private bool _HasChanged;
        /// <summary>
        /// These labels are read once, when the object is built, so a region change later on does
        /// not alter the headings on the State and Zip grid rows.
        /// </summary>
        private readonly string _zipLabel = RegionSpecificStringGetter.GetMailString();
        private readonly string _stateLabel = RegionSpecificStringGetter.GetLocationString();

        /// <summary>
        /// One BindingSource per question is reused on every load, so every caller gets the same
        /// instance back.
        /// </summary>
        private readonly BindingSource bindingSourceEmployer = new BindingSource();

		#endregion // Member Variables

		#region Enums
		/// <summary>
		/// These values are the response-type keys stored with each saved response. Each property
		/// setter and each Save call writes the same number, so any change here has to be made in
		/// all of those places.
		/// </summary>
		public enum ResponseType : short
		{
			HeadOfHouse = 78,
            Name = 79,
            Street1 = 80,
            Street2 = 81,
            City = 82,
            State = 83,
            Zip = 84,
            Phone = 85,
		}
		#endregion // Enums

		#region Constructors
			
		/// <summary>
		/// This constructor is to be used when adding a question to a questionnaire
		/// </summary>
		public QuestionEmployer()
		{
		}

		/// <summary>
		/// This constructor is for Persist to be able to load data from the database.
		/// </summary>
		public QuestionEmployer(QQuestionRecord record)
			: base(record)
		{
		}
		#endregion // Constructors

		#region Properties

		#region ResponseShort HeadOfHouse 
	    [DataMember(Name = "headOfHouse")]
        public ResponseShort HeadOfHouse
		{
			get
			{
				if (this._HeadOfHouse == null)
				{
				    // Created on first read, so the getter never returns null. The type is fixed
				    // at 78 (HeadOfHouse), and isRequired is copied from the question.
				    this._HeadOfHouse = new ResponseShort(0, (short)78) {isRequired = this.IsRequired};

				}
				return this._HeadOfHouse;
			}
			set
			{
				// A response that is assigned or loaded is re-stamped as type 78 and given this
				// question's IsRequired, whatever it carried before.
				this._HeadOfHouse = value;
				if (this._HeadOfHouse != null)
				{
					this._HeadOfHouse.ResponseType = 78;
					this._HeadOfHouse.isRequired = this.IsRequired;
				}
			}
		}
		#endregion // ResponseShort HeadOfHouse
		#region ResponseString Name
	    [DataMember(Name = "name")]
        public ResponseString Name
		{
			get
			{
				if (this._Name == null)
				{
				    this._Name = new ResponseString(79) {isRequired = this.IsRequired};

				}
				return this._Name;
			}
			set
			{
				// Only HeadOfHouse and Name take isRequired from the question; the address and
				// phone responses keep their own setting.
				this._Name = value;
				if (this._Name != null)
				{
					this._Name.ResponseType = 79;
					this._Name.isRequired = this.IsRequired;
				}
			}
		}
		#endregion // ResponseString Name
		#region ResponseString Street1
	    [DataMember(Name = "street1")]
        public ResponseString Street1
		{
			get
			{
				if (this._Street1 == null)
				{
					this._Street1 = new ResponseString(80);
				}
				return this._Street1;
			}
			set
			{
				this._Street1 = value;
				if (this._Street1 != null)
				{
					this._Street1.ResponseType = 80;
				}
			}
		}
		#endregion // ResponseString Street1
		#region ResponseString Street2
	    [DataMember(Name = "street2")]
        public ResponseString Street2
		{
			get
			{
				if (this._Street2 == null)
				{
					this._Street2 = new ResponseString(81);
				}
				return this._Street2;
			}
			set
			{
				this._Street2 = value;
				if (this._Street2 != null)
				{
					this._Street2.ResponseType = 81;
				}
			}
		}
		#endregion // ResponseString Street2
		#region ResponseString City
	    [DataMember(Name = "city")]
        public ResponseString City
		{
			get
			{
				if (this._City == null)
				{
					this._City = new ResponseString(82);
				}
				return this._City;
			}
			set
			{
				this._City = value;
				if (this._City != null)
				{
					this._City.ResponseType = 82;
				}
			}
		}
		#endregion // ResponseString City
		#region ResponseString State
	    [DataMember(Name = "state")]
        public ResponseString State
		{
			get
			{
				if (this._State == null)
				{
					this._State = new ResponseString(83);
				}
				return this._State;
			}
			set
			{
				this._State = value;
				if (this._State != null)
				{
					this._State.ResponseType = 83;
				}
			}
		}
		#endregion // ResponseString State
		#region ResponseString Zip
	    [DataMember(Name = "zip")]
        public ResponseString Zip
		{
			get
			{
				if (this._Zip == null)
				{
					this._Zip = new ResponseString(84);
				}
				return this._Zip;
			}
			set
			{
			    // Zip is formatted before its type is stamped, so the stored value is the
			    // formatted one.
			    this._Zip = value;
                if (this._Zip != null)
                {
                    FormatZip(this._Zip);
					this._Zip.ResponseType = 84;
				}
			}
		}
		#endregion // ResponseString Zip
		#region ResponseString Phone
	    [DataMember(Name = "phone")]
        public ResponseString Phone
		{
			get
			{
				if (this._Phone == null)
				{
					this._Phone = new ResponseString(85);
				}
				return this._Phone;
			}
			set
			{
			    // Phone is formatted on every assignment, including one loaded from a record.
			    this._Phone = value;
                FormatPhone(this._Phone);
            }
		}
		#endregion // ResponseString Phone
		#endregion // Properties

		#region Methods


		// SaveResponses is redundant in the inherited class,
		// but included for reader clarity.
		public override bool SaveResponses(int responseSetUniqueId)
		{
			// A null connection is passed on to the overload below.
			return this.SaveResponses(responseSetUniqueId, (Connection)null);
		}


		/// <overloads>This function saves the responses of this question object</overloads>
		/// <summary>
		/// This function saves the responses of this question object
		/// </summary>
		/// <param name="responseSetUniqueId">
		/// The response set unique id, which is the unique identifier of the
		/// encapsulating questionnaire to which this question belongs.  Provided
		/// so that we can quickly retrieve any questionnaire's question's
		/// responses.
		/// </param>
		/// <param name="con">The Persist connection to be used</param>
		/// <returns> True, if the saving of this record succeeded, otherwise False</returns>
		public override bool SaveResponses(int responseSetUniqueId, Connection con)
        {
			bool flag = true;

			// The backing field is tested instead of the property so that a save never creates and
			// stores an empty response that was never read or set. Every field is still tried
			// after one fails, and the result is false if any save failed.
			if (this._HeadOfHouse != null &&
				this.HeadOfHouse.Save(responseSetUniqueId, this.UniqueID,
				(short)78, con) == false)
			{
				flag = false;
			}
            if (this._Name != null &&
                this.Name.Save(responseSetUniqueId, this.UniqueID,
                (short)79, con) == false)
            {
                flag = false;
            }
            if (this._Street1 != null &&
                this.Street1.Save(responseSetUniqueId, this.UniqueID,
                (short)80, con) == false)
            {
                flag = false;
            }
            if (this._Street2 != null &&
                this.Street2.Save(responseSetUniqueId, this.UniqueID,
                (short)81, con) == false)
            {
                flag = false;
            }
            if (this._City != null &&
                this.City.Save(responseSetUniqueId, this.UniqueID,
                (short)82, con) == false)
            {
                flag = false;
            }
            if (this._State != null &&
                this.State.Save(responseSetUniqueId, this.UniqueID,
                (short)83, con) == false)
            {
                flag = false;
            }
            if (this._Zip != null &&
                this.Zip.Save(responseSetUniqueId, this.UniqueID,
                (short)84, con) == false)
            {
                flag = false;
            }
            if (this._Phone != null &&
                this.Phone.Save(responseSetUniqueId, this.UniqueID,
                (short)85, con) == false)
            {
                flag = false;
            }

            return (flag);
        }


		/// <summary>
		/// Compares the responses of this question with those of another
		/// question with the same unique id and marks the ones that differ.
		/// </summary>
		/// <param name="other">The question to compare with</param>
		/// <returns>True, if any response has changed, otherwise False</returns>
		public override bool MarkChanges(Question other)
        {
            // The flag is reset first, so a call that compares questions with different ids
            // reports no change.
            this._HasChanged = false;
			if (this.UniqueID == other.UniqueID)
			{
                // A question with the same UniqueID must be a QuestionEmployer, or this cast
                // throws InvalidCastException.
                QuestionEmployer qOther =
                    (QuestionEmployer)other;
				// Reading qOther's properties creates empty responses on the other question where
				// it had none. Passing by ref lets MarkChanges replace this question's field.
				if (ResponseShort.MarkChanges(
						ref this._HeadOfHouse,
						qOther.HeadOfHouse))
				{
					this._HasChanged = true;
				}
                if (ResponseString.MarkChanges(
                        ref this._Name,
                        qOther.Name))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._Street1,
                        qOther.Street1))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._Street2,
                        qOther.Street2))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._City,
                        qOther.City))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._State,
                        qOther.State))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._Zip,
                        qOther.Zip))
                {
                    this._HasChanged = true;
                }
                if (ResponseString.MarkChanges(
                        ref this._Phone,
                        qOther.Phone))
                {
                    this._HasChanged = true;
                }
			}
            return (this._HasChanged);
        }

        public override bool HasChanged => this._HasChanged;


		/// <summary>
		/// This function tries to add the question's response to the question.
		/// It's used by Persist when loading a question set from a database.
		/// </summary>
		/// <param name="record">The Persist record representing the data</param>
		/// <returns>True, if the record was added successfully, otherwise False</returns>
		public override bool AddResponse(QResponseRecord record)
		{
			bool flag = true;
			// An unknown type does not throw: it falls to the default branch and returns false.
			// The property setters below re-stamp the type and apply any formatting.
			ResponseType t_type = (ResponseType)record.ResponseType;

			switch (t_type)
			{
				#region HeadOfHouse
				case ResponseType.HeadOfHouse:
					this.HeadOfHouse = new ResponseShort(record);
					break;
				#endregion // HeadOfHouse
				#region Name
				case ResponseType.Name:
					this.Name = new ResponseString(record);
					break;
				#endregion // Name
				#region Street1
				case ResponseType.Street1:
					this.Street1 = new ResponseString(record);
					break;
				#endregion // Street1
				#region Street2
				case ResponseType.Street2:
					this.Street2 = new ResponseString(record);
					break;
				#endregion // Street2
				#region City
				case ResponseType.City:
					this.City = new ResponseString(record);
					break;
				#endregion // City
				#region State
				case ResponseType.State:
					this.State = new ResponseString(record);
					break;
				#endregion // State
				#region Zip
				case ResponseType.Zip:
					this.Zip = new ResponseString(record);
					break;
				#endregion // Zip
				#region Phone
				case ResponseType.Phone:
					this.Phone = new ResponseString(record);
					break;
				#endregion // Phone
				default:
					flag = false;
					break;
					// Treat it like a key-not-found
			}
			return (flag);
		}


        //override AddDefaultPatientValues for this question
        public override void AddDefaultPatientValues(Patient patient)
        {

            Employer e;
            short HOHFlag;

            // If the patient is the head of the household use the
            // patient employer info.
            if (patient.IsHeadOfHouse)
            {
                if (patient.PatientEmployer.IsValid)
                {
                    e = patient.PatientEmployer;
                    HOHFlag = 3; //Patient is Head of Household  3 HOH
                }
                else
                {
                    HOHFlag = 0;  //No Employer              0  NONE
                    e = null;
                }
            }
            else
            {
                Patient position1 = patient.Guarantor;
                if (position1 != null && position1.PatientEmployer.IsValid)   // If the patient is not the head of a household use the guarantor
                {
                    e = position1.PatientEmployer;
                    HOHFlag = 2; //Guarantor is Head of Household 2 Match HOH
                }
                else if (patient.PatientEmployer.IsValid)
                {
                    e = patient.PatientEmployer;
                    HOHFlag = 1;   //             1 None of the Above Flag
                }
                else
                {
                    HOHFlag = 0;    // No employer          0 None
                    e = null;
                }
            }

            //Adding the QHeadOfHouse to this method saved us from duplicating
            //the logic above for QEmployer and QHeadofHouse. 
            //This method was copied to QHeadOfHouse as well.
            if (e != null && e.IsValid)
            {
                AddDefaultEmployerValues(employer: e, HOHFlag: HOHFlag);
            }
        }

        /// <summary>
        /// The flag is worked out the same way as in AddDefaultPatientValues. The employer values,
        /// however, always come from the patient's own record, even when the flag is 2. An invalid
        /// employer clears the address fields, but HeadOfHouse is then left unchanged.
        /// </summary>
        public void AddSpecificPatientValues(Patient patient)
        {
            short HOHFlag;
            // If the patient is the head of the household use the
            // patient employer info.
            if (patient.IsHeadOfHouse)
            {
                if (patient.PatientEmployer.IsValid)
                {
                    HOHFlag = 3; //Patient is Head of Household  3 HOH
                }
                else
                {
                    HOHFlag = 0;  //No Employer              0  NONE
                }
            }
            else
            {
                // If the patient is not the head of a household use the guarantor
                Patient position = patient.Guarantor;
                if (position != null && position.PatientEmployer.IsValid)   
                {
                    HOHFlag = 2; //Guarantor is Head of Household 2 Match HOH
                }
                else if (patient.PatientEmployer.IsValid)
                {
                    HOHFlag = 1;   //             1 None of the Above Flag
                }
                else
                {
                    HOHFlag = 0;    // No employer          0 None
                }
            }

            var e = patient.PatientEmployer;

            //Adding the QHeadOfHouse to this method saved us from duplicating
            //the logic above for QEmployer and QHeadofHouse. 
            //This method was copied to QHeadOfHouse as well.
            if (e != null && e.IsValid)
            {
                AddDefaultEmployerValues(employer: e, HOHFlag: HOHFlag);
                return;
            }
            ClearEmployer();
        }

        /// <summary>
        /// This method was implemented to create a default patient setup in 
        /// the Employer area for both QEmployer and QHeadOfHouse.
        /// If the patient is the HOH, display employer.
        /// If there patient is the HOH and doesn't have an employer, do nothing.
        /// </summary>
        /// <param name="employer">The employer of the head of house.</param>
        /// <param name="HOHFlag">The head of household flag.</param>
        public void AddDefaultEmployerValues(Employer employer, short HOHFlag)
        {
            // HeadOfHouse is set before any field, so it keeps the new flag even if a later step
            // throws. Exceptions are only written to the console and never reach the caller.
            try
            {
                HeadOfHouse.Value = HOHFlag;
                // A null employer field is skipped, so the response already held for it is kept,
                // not blanked.
                if (employer.Name != null)
                {
                    this.Name = new ResponseString(employer.Name, 79);
                }
                if (employer.Street != null)
                {
                    this.Street1 = new ResponseString(employer.Street, 80);
                }
                if (employer.Street2 != null)
                {
                    this.Street2 = new ResponseString(employer.Street2, 81);
                }
                if (employer.City != null)
                {
                    this.City = new ResponseString(employer.City, 82);
                }
                if (employer.State != null)
                {
                    this.State = new ResponseString(employer.State, 83);
                }
                if (employer.Zip != null)
                {
                    this.Zip = new ResponseString(employer.Zip, 84);
                }
                if (employer.Phone != null)
                {
                    this.Phone = new ResponseString(employer.Phone, 85);
                }
			}
            catch (Exception ex)
            {
                Console.WriteLine(@"[E] Exception thrown while adding default employer values. Exception: " + ex.Message);
            }
        }

        #region Questionnaire


        // No new question types.

		#endregion // Questionnaire

		#region ICloneable Members

		public object Clone()
		{
			// This is a shallow copy: the clone shares the same response objects and BindingSource
			// with the original.
			var copy = MemberwiseClone();
			return copy;
		}

		#endregion

        #region Clearer methods
        /// <summary>
        /// HeadOfHouse is not cleared here. Each field is replaced with a new response built from
        /// an empty string.
        /// </summary>
        public void ClearEmployer()
        {
            Name = string.Empty;
            Phone = string.Empty;
            Street1 = string.Empty;
            Street2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
        }
        #endregion //Clearer methods

        #region For Printing
        //Used by Dispatch to pass  the info to a third party program.
        //Has to be called by name only with no casting.
        public string EmployerNameByPateint(Patient patient)
        {
            // With a patient, this call rewrites the responses of this question before the name is
            // returned. Without one, the name already held is returned unchanged.
            if (patient != null)
            {
                AddSpecificPatientValues(patient);
            }
            return Name;
        }

        public string EmployerName => Name;

        #endregion //For Printing
        #region QuestionEmployerGridViewBinding
        /// <summary>
        /// Creates a BindingSource that is used by the QuestionnairePO and the QuestionnaireRep
        /// to bind to a <see cref="DataGridView"/> representing the Employer area.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceEmployer()
        {
            return LoadDataGridViewBindingSourceEmployer(null);
        }

        /// <summary>
        /// Creates a BindingSource that is used by the QuestionnairePO and the QuestionnaireRep
        /// to bind to a <see cref="DataGridView"/> representing the Employer Patient area.
        /// </summary>
        /// <param name="patient"></param>
        public BindingSource LoadDataGridViewBindingSourceEmployer(Patient patient)
        {
            // The list is cleared first so that repeated loads do not add duplicate rows.
            bindingSourceEmployer.Clear();
            if (patient != null)
            {
                AddSpecificPatientValues(patient);
            }
            // The rows are added in display order. Each row carries its ResponseType key so that
            // an edit can be mapped back to the right response. Name and HeadOfHouse do not get a
            // row.
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.Phone,
                                                   isChanged: Phone.hasChanged,
                                                   heading: "Phone",
                                                   value: PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(Phone.Value))));
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.Street1,
                                                   isChanged: Street1.hasChanged,
                                                   heading: "Street 1",
                                                   value: Street1));
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.Street2,
                                                   isChanged: Street2.hasChanged,
                                                   heading: "Street 2",
                                                   value: Street2));
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.City,
                                                   isChanged: City.hasChanged,
                                                   heading: "City",
                                                   value: City));
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.State,
                                                   isChanged: State.hasChanged,
                                                   heading: _stateLabel,
                                                   value: State));
            bindingSourceEmployer.Add(new UpdatePatientInfoData(type: (short)ResponseType.Zip,
                                                   isChanged: Zip.hasChanged,
                                                   heading: _zipLabel,
                                                   value: Zip));
            return bindingSourceEmployer;
        }
        #endregion // QuestionEmployerGridViewBinding
        #endregion // Methods
    }
}
