/*
 * Models a questionnaire question that gathers a patient's insurance details: the relationship to
 * the insured, the insured ID, the subscriber's employer, and the carrier's name, group and
 * address. Each detail is a response carrying a fixed response type number, created lazily on
 * first read. Stored answers come in through AddResponse and go out through SaveResponses, and
 * MarkChanges compares them with another copy of the same question. Prefill comes from
 * AddDefaultPatientValues, which reads the plan slot chosen by the question Type, or from the
 * AddSpecificPatientValues overloads, which depend on the patient that AddDefaultPatientValues
 * stored. The LoadDataGridView methods refill reused binding sources with one display row per
 * response.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.PORep;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Questionnaire.Responses;
using Employer = Rallato.POAssist.Employer;
using InsCarrierRecord = Rallato.PORep.InsCarrierRecord;
using Rallato.Persist.Core;



using Connection = Rallato.Persist.Core.Connection;
using Patient = Rallato.POAssist.Patient;

namespace Rallato.Questionnaire.Questions
{
    /// <summary>
    /// Data-contract question for one insurance slot (primary or secondary, dental or medical, full
    /// or brief, as chosen by the inherited Type), extending the patient name and address responses
    /// of QuestionPatient with insured, employer and carrier responses.
    /// </summary>
    [DataContract()]
    public class QuestionInsurance : QuestionPatient
    {
        #region Constants

        #region Enums

        /// <summary>
        /// Response type numbers this question owns directly; AddResponse uses them to route
        /// incoming records, and the property setters and SaveResponses use the same numbers as
        /// literals. Employer responses use 79 through 84 instead and are routed through
        /// QuestionEmployer.ResponseType.
        /// </summary>
        public enum ResponseType : short { Id = 86, Group = 87, Relationship = 88, Name = 89, Street1 = 90, Street2 = 91, City = 92, State = 93, Zip = 94 }

        #endregion
        #endregion

        #region Members

        /// <summary>
        /// Patient the question is being filled for. It is set only by AddDefaultPatientValues and
        /// is compared with the subscriber in FillInsuredDataSpecific, so AddDefaultPatientValues
        /// must run before either AddSpecificPatientValues overload.
        /// </summary>
        private Patient selectedpatient;
        /// <summary>
        /// Region-specific column labels for postal code and state, read once per instance and used
        /// for the State and Zip rows of each grid.
        /// </summary>
        private readonly string _zipLabel = RegionSpecificStringGetter.GetMailString();
        private readonly string _stateLabel = RegionSpecificStringGetter.GetLocationString();
        /// <summary>
        /// Backing fields stay null until a property is read or assigned; SaveResponses tests these
        /// fields rather than the properties, so a response nobody touched is not saved.
        /// </summary>
        protected ResponseShort _Insured_Relationship;
        protected ResponseString _Insured_ID;
        protected ResponseString _Employer_Name;
        protected ResponseString _Employer_Street1;
        protected ResponseString _Employer_Street2;
        protected ResponseString _Employer_City;
        protected ResponseString _Employer_State;
        protected ResponseString _Employer_Zip;
        protected ResponseString _Insurance_Group;
        protected ResponseString _Insurance_Name;
        protected ResponseString _Insurance_Street1;
        protected ResponseString _Insurance_Street2;
        protected ResponseString _Insurance_City;
        protected ResponseString _Insurance_State;
        protected ResponseString _Insurance_Zip;
        /// <summary>
        /// One BindingSource per grid, cleared and refilled in place by its Load method, so a grid
        /// bound once keeps seeing the current rows.
        /// </summary>
        private readonly BindingSource bindingSourceInsSubscriberInfo = new BindingSource();
        private readonly BindingSource bindingSourceInsSubscriberEmployer = new BindingSource();
        private readonly BindingSource bindingSourceInsPlan = new BindingSource();
        private readonly BindingSource bindingSourceInsPlanBrief = new BindingSource();

        #endregion

        #region Contructors
        public QuestionInsurance()
        {
        }

        public QuestionInsurance(Rallato.PORep.Questionaire.QQuestionRecord record)
            : base(record)
        {

        }
        #endregion

        #region Properties

        #region Relationship

        /// <summary>
        /// ResponseType = 88
        /// </summary>
        [DataMember(Name = "patientRelationshipToInsured")]
        public ResponseShort Insured_Relationship
        {
            // The first read creates a response with value 0 and the fixed type 88, so callers
            // never get null; a value of 0 shows as an empty string in Insured_RelationshipString.
            // Because the serializer reads through this getter, serialized output always has this
            // member.
            get
            {
                if (_Insured_Relationship == null)
                    _Insured_Relationship = new ResponseShort(0,88) { isRequired = IsRequired };
                return _Insured_Relationship;
            }
            // Any assigned response, whether built from a record, a bare value or by
            // deserialization, is restamped with type 88 and the question's IsRequired flag;
            // assigning null stores null, and the next read recreates a default.
            set
            {
                _Insured_Relationship = value;
                if (_Insured_Relationship != null)
                {
                    _Insured_Relationship.ResponseType = 88;
                    _Insured_Relationship.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// Display text for the stored relationship code: 1 Self, 2 Spouse, 3 Child, 4 Other. Any
        /// other value, including the default 0, gives an empty string.
        /// </summary>
        public string Insured_RelationshipString
        {
            get
            {
                string retVal = string.Empty;
                // The cast reads the ResponseShort's numeric value; reading Insured_Relationship
                // here creates the response if it was still null.
                switch ((short)Insured_Relationship)
                {
                    case 1:
                        retVal = "Self";
                        break;
                    case 2:
                        retVal = "Spouse";
                        break;
                    case 3:
                        retVal = "Child";
                        break;
                    case 4:
                        retVal = "Other";
                        break;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Reverse of Insured_RelationshipString, turning display text back into
        /// ERelationToPatient. Matching is exact and case-sensitive, and any other text, empty or
        /// null, falls back to Self; for example "spouse" in lower case returns Self.
        /// </summary>
        public static Rallato.Common.Patient.ERelationToPatient Insured_RelationshipEnum(string relation)
        {
            Rallato.Common.Patient.ERelationToPatient retVal = ERelationToPatient.Self;

            switch (relation)
            {
                case "Self":
                    retVal = ERelationToPatient.Self;
                    break;
                case "Spouse":
                    retVal = ERelationToPatient.Spouse;
                    break;
                case "Child":
                    retVal = ERelationToPatient.Child;
                    break;
                case "Other":
                    retVal = ERelationToPatient.Other;
                    break;
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// ResponseType = 86
        /// </summary>
        [DataMember(Name = "insuredIDNumber")]
        public ResponseString Insured_ID
        {
            // Lazily created as a required response with type 86.
            get
            {
                if (_Insured_ID == null)
                    _Insured_ID = new ResponseString(86) { isRequired = IsRequired };
                return _Insured_ID;
            }
            // Restamps type 86 and IsRequired on assignment, as the other required responses do.
            set
            {
                _Insured_ID = value;
                if (_Insured_ID != null)
                {
                    _Insured_ID.ResponseType = 86;
                    _Insured_ID.isRequired = IsRequired;
                }
            }
        }

        #region Employer

        /// <summary>
        /// ResponseType = 79
        /// </summary>
        [DataMember(Name = "employerName")]
        public ResponseString Employer_Name
        {
            // Employer name is the only employer response marked with IsRequired; the address
            // parts below are not.
            get
            {
                if (_Employer_Name == null)
                    _Employer_Name = new ResponseString(79) { isRequired = IsRequired };
                return _Employer_Name;
            }
            set
            {
                _Employer_Name = value;
                if (_Employer_Name != null)
                {
                    _Employer_Name.ResponseType = 79;
                    _Employer_Name.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// ResponseType = 80
        /// </summary>
        [DataMember(Name = "employerStreet1")]
        public ResponseString Employer_Street1
        {
            // Optional response: only the type number 80 is applied, and isRequired keeps whatever
            // the ResponseString constructor gave it.
            get
            {
                if (_Employer_Street1 == null)
                    _Employer_Street1 = new ResponseString(80);
                return _Employer_Street1;
            }
            set
            {
                _Employer_Street1 = value;
                if (_Employer_Street1 != null)
                {
                    _Employer_Street1.ResponseType = 80;
                }
            }
        }

        /// <summary>
        /// ResponseType = 81
        /// </summary>
        [DataMember(Name = "employerStreet2")]
        public ResponseString Employer_Street2
        {
            get
            {
                if (_Employer_Street2 == null)
                    _Employer_Street2 = new ResponseString(81);
                return _Employer_Street2;
            }
            set
            {
                _Employer_Street2 = value;
                if (_Employer_Street2 != null)
                {
                    _Employer_Street2.ResponseType = 81;
                }
            }
        }

        /// <summary>
        /// ResponseType = 82
        /// </summary>
        [DataMember(Name = "employerCity")]
        public ResponseString Employer_City
        {
            get
            {
                if (_Employer_City == null)
                    _Employer_City = new ResponseString(82);
                return _Employer_City;
            }
            set
            {
                _Employer_City = value;
                if (_Employer_City != null)
                {
                    _Employer_City.ResponseType = 82;
                }
            }
        }

        /// <summary>
        /// ResponseType = 83
        /// </summary>
        [DataMember(Name = "employerState")]
        public ResponseString Employer_State
        {
            get
            {
                if (_Employer_State == null)
                    _Employer_State = new ResponseString(83);
                return _Employer_State;
            }
            set
            {
                _Employer_State = value;
                if (_Employer_State != null)
                {
                    _Employer_State.ResponseType = 83;
                }
            }
        }

        /// <summary>
        /// ResponseType = 84
        /// </summary>
        [DataMember(Name = "employerZip")]
        public ResponseString Employer_Zip
        {
            get
            {
                if (_Employer_Zip == null)
                    _Employer_Zip = new ResponseString(84);
                return _Employer_Zip;
            }
            // Postal codes pass through the inherited FormatZip before the type is stamped, so
            // stored records, prefilled values and string assignments are all formatted the same
            // way.
            set
            {
                _Employer_Zip = value;
                if (_Employer_Zip != null)
                {
                    FormatZip(_Employer_Zip);
                    _Employer_Zip.ResponseType = 84;
                }
            }
        }
        #endregion

        #region Insurance

        /// <summary>
        /// ResponseType = 87
        /// </summary>
        [DataMember(Name = "insuranceGroup")]
        public ResponseString Insurance_Group
        {
            // Group number is optional (type 87), unlike the carrier name.
            get
            {
                if (_Insurance_Group == null)
                    _Insurance_Group = new ResponseString(87);
                return _Insurance_Group;
            }
            set
            {
                _Insurance_Group = value;
                if (_Insurance_Group != null)
                {
                    _Insurance_Group.ResponseType = 87;
                }
            }
        }

        /// <summary>
        /// ResponseType = 89
        /// </summary>
        [DataMember(Name = "insuranceName")]
        public ResponseString Insurance_Name
        {
            // Carrier name is required (type 89); it is also the one carrier field filled for
            // Brief question types.
            get
            {
                if (_Insurance_Name == null)
                    _Insurance_Name = new ResponseString(89) { isRequired = IsRequired };
                return _Insurance_Name;
            }
            set
            {
                _Insurance_Name = value;
                if (_Insurance_Name != null)
                {
                    _Insurance_Name.ResponseType = 89;
                    _Insurance_Name.isRequired = IsRequired;
                }
            }
        }

        /// <summary>
        /// ResponseType = 90
        /// </summary>
        [DataMember(Name = "insuranceStreet1")]
        public ResponseString Insurance_Street1
        {
            get
            {
                if (_Insurance_Street1 == null)
                    _Insurance_Street1 = new ResponseString(90);
                return _Insurance_Street1;
            }
            set
            {
                _Insurance_Street1 = value;
                if (_Insurance_Street1 != null)
                {
                    _Insurance_Street1.ResponseType = 90;
                }
            }
        }

        /// <summary>
        /// ResponseType = 91
        /// </summary>
        [DataMember(Name = "insuranceStreet2")]
        public ResponseString Insurance_Street2
        {
            get
            {
                if (_Insurance_Street2 == null)
                    _Insurance_Street2 = new ResponseString(91);
                return _Insurance_Street2;
            }
            set
            {
                _Insurance_Street2 = value;
                if (_Insurance_Street2 != null)
                {
                    _Insurance_Street2.ResponseType = 91;
                }
            }
        }

        /// <summary>
        /// ResponseType = 92
        /// </summary>
        [DataMember(Name = "insuranceCity")]
        public ResponseString Insurance_City
        {
            get
            {
                if (_Insurance_City == null)
                    _Insurance_City = new ResponseString(92);
                return _Insurance_City;
            }
            set
            {
                _Insurance_City = value;
                if (_Insurance_City != null)
                {
                    _Insurance_City.ResponseType = 92;
                }
            }
        }

        /// <summary>
        /// ResponseType = 93
        /// </summary>
        [DataMember(Name = "insuranceState")]
        public ResponseString Insurance_State
        {
            get
            {
                if (_Insurance_State == null)
                    _Insurance_State = new ResponseString(93);
                return _Insurance_State;
            }
            set
            {
                _Insurance_State = value;
                if (_Insurance_State != null)
                {
                    _Insurance_State.ResponseType = 93;
                }
            }
        }

        /// <summary>
        /// ResponseType = 94
        /// </summary>
        [DataMember(Name = "insuranceZip")]
        public ResponseString Insurance_Zip
        {
            get
            {
                if (_Insurance_Zip == null)
                    _Insurance_Zip = new ResponseString(94);
                return _Insurance_Zip;
            }
            // Formatted through FormatZip on every assignment, as Employer_Zip is.
            set
            {
                _Insurance_Zip = value;
                if (_Insurance_Zip != null)
                {
                    FormatZip(_Insurance_Zip);
                    _Insurance_Zip.ResponseType = 94;
                }
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Handles saving all responses for this question
        /// </summary>
        /// <param name="responseSetUniqueId">unique is of the response set to save</param>
        /// <param name="con">connection for operations</param>
        /// <returns>boolean indicating success</returns>
        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            // Starts true and only ever flips to false, so every remaining response is still
            // attempted after a failure, and the result is false if the base save or any single
            // save failed.
            bool retVal = true;
            if (!base.SaveResponses(responseSetUniqueId, con))
                retVal = false;

            // Each check reads the backing field first, so a response that was never read or
            // assigned is skipped instead of being created empty and written; the literal type
            // number passed matches the one its setter stamps.
            if (_Insured_Relationship != null && !Insured_Relationship.Save(responseSetUniqueId, this.UniqueID, 88, con))
                retVal = false;
            if (_Insured_ID != null && !Insured_ID.Save(responseSetUniqueId, this.UniqueID, 86, con))
                retVal = false;

            if (_Employer_Name != null && !Employer_Name.Save(responseSetUniqueId, this.UniqueID, 79, con))
                retVal = false;
            if (_Employer_Street1 != null && !Employer_Street1.Save(responseSetUniqueId, this.UniqueID, 80, con))
                retVal = false;
            if (_Employer_Street2 != null && !Employer_Street2.Save(responseSetUniqueId, this.UniqueID, 81, con))
                retVal = false;
            if (_Employer_City != null && !Employer_City.Save(responseSetUniqueId, this.UniqueID, 82, con))
                retVal = false;
            if (_Employer_State != null && !Employer_State.Save(responseSetUniqueId, this.UniqueID, 83, con))
                retVal = false;
            if (_Employer_Zip != null && !Employer_Zip.Save(responseSetUniqueId, this.UniqueID, 84, con))
                retVal = false;

            if (_Insurance_Group != null && !Insurance_Group.Save(responseSetUniqueId, this.UniqueID, 87, con))
                retVal = false;
            if (_Insurance_Name != null && !Insurance_Name.Save(responseSetUniqueId, this.UniqueID, 89, con))
                retVal = false;
            if (_Insurance_Street1 != null && !Insurance_Street1.Save(responseSetUniqueId, this.UniqueID, 90, con))
                retVal = false;
            if (_Insurance_Street2 != null && !Insurance_Street2.Save(responseSetUniqueId, this.UniqueID, 91, con))
                retVal = false;
            if (_Insurance_City != null && !Insurance_City.Save(responseSetUniqueId, this.UniqueID, 92, con))
                retVal = false;
            if (_Insurance_State != null && !Insurance_State.Save(responseSetUniqueId, this.UniqueID, 93, con))
                retVal = false;
            if (_Insurance_Zip != null && !Insurance_Zip.Save(responseSetUniqueId, this.UniqueID, 94, con))
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Sets the HasChanged property3 based on whether or not responses have changed
        /// </summary>
        /// <param name="other">other question to compare against</param>
        /// <returns></returns>
        public override bool MarkChanges(Question other)
        {
            // The flag is reset first, so a question with a different UniqueID always reports no
            // change.
            _HasChanged = false;
            if (this.UniqueID == other.UniqueID)
            {
                // This cast assumes that a question with the same UniqueID is also a
                // QuestionInsurance; any other type throws InvalidCastException.
                QuestionInsurance iother = (QuestionInsurance)other;
                // Base name and address responses are compared first; each later comparison runs
                // whether or not an earlier one found a change, so every field gets processed.
                if (base.MarkChanges(other))
                    _HasChanged = true;

                // The local field is passed by ref, so the static helper may assign it even when
                // it is still null; reading the other question's property creates that response on
                // the other side if it was null.
                if (ResponseShort.MarkChanges(ref this._Insured_Relationship, iother.Insured_Relationship))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insured_ID, iother.Insured_ID))
                    _HasChanged = true;

                if (ResponseString.MarkChanges(ref this._Employer_Name, iother.Employer_Name))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Employer_Street1, iother.Employer_Street1))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Employer_Street2, iother.Employer_Street2))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Employer_City, iother.Employer_City))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Employer_State, iother.Employer_State))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Employer_Zip, iother.Employer_Zip))
                    _HasChanged = true;

                if (ResponseString.MarkChanges(ref this._Insurance_Group, iother.Insurance_Group))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_Name, iother.Insurance_Name))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_Street1, iother.Insurance_Street1))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_Street2, iother.Insurance_Street2))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_City, iother.Insurance_City))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_State, iother.Insurance_State))
                    _HasChanged = true;
                if (ResponseString.MarkChanges(ref this._Insurance_Zip, iother.Insurance_Zip))
                    _HasChanged = true;
            }

            return _HasChanged;
        }

        public override bool AddResponse(Rallato.PORep.Questionaire.QResponseRecord record)
        {
            // The base class gets the first chance at the record (name, birth date, address); only
            // records it declines are routed here.
            if (!base.AddResponse(record))
            {
                // Employer types are checked before this question's own enum, so a type number
                // defined in both would go to the employer fields.
                if (Enum.IsDefined(typeof(QuestionEmployer.ResponseType), (short)record.ResponseType))
                {
                    switch ((QuestionEmployer.ResponseType)record.ResponseType)
                    {
                        case QuestionEmployer.ResponseType.Name:
                            // Assigning through the setter, rather than the backing field,
                            // restamps the type number and required flag and formats postal codes.
                            Employer_Name = new ResponseString(record);
                            break;
                        case QuestionEmployer.ResponseType.Street1:
                            Employer_Street1 = new ResponseString(record);
                            break;
                        case QuestionEmployer.ResponseType.Street2:
                            Employer_Street2 = new ResponseString(record);
                            break;
                        case QuestionEmployer.ResponseType.City:
                            Employer_City = new ResponseString(record);
                            break;
                        case QuestionEmployer.ResponseType.State:
                            Employer_State = new ResponseString(record);
                            break;
                        case QuestionEmployer.ResponseType.Zip:
                            Employer_Zip = new ResponseString(record);
                            break;
                    }
                }
                else if (Enum.IsDefined(typeof(ResponseType), (short)record.ResponseType))
                {
                    switch ((ResponseType)record.ResponseType)
                    {
                        case ResponseType.Relationship:
                            Insured_Relationship = new ResponseShort(record);
                            break;
                        case ResponseType.Id:
                            Insured_ID = new ResponseString(record);
                            break;
                        case ResponseType.Group:
                            Insurance_Group = new ResponseString(record);
                            break;
                        case ResponseType.Name:
                            Insurance_Name = new ResponseString(record);
                            break;
                        case ResponseType.Street1:
                            Insurance_Street1 = new ResponseString(record);
                            break;
                        case ResponseType.Street2:
                            Insurance_Street2 = new ResponseString(record);
                            break;
                        case ResponseType.City:
                            Insurance_City = new ResponseString(record);
                            break;
                        case ResponseType.State:
                            Insurance_State = new ResponseString(record);
                            break;
                        case ResponseType.Zip:
                            Insurance_Zip = new ResponseString(record);
                            break;
                    }
                }
            }

            // Always returns true, even for a record type that no branch handles and that is
            // silently dropped.
            return true;
        }
        public override void AddDefaultPatientValues(Patient patient)
        {
            // Stored for FillInsuredDataSpecific, even when the Type matches no insurance slot and
            // nothing else is filled.
            selectedpatient = patient;

            // Type picks the coverage slot, and the All and Brief variants share a branch; the
            // fill methods then decide how much to fill based on whether Type is an All variant.
            // Each branch fills subscriber, then plan, then the subscriber's employer, and a
            // patient without that coverage leaves every response unchanged.
            if (this.Type == EQResponseType.PriDentInsAll
                || this.Type == EQResponseType.PriDentInsBrief)
            {
                if (patient.HasPrimaryDentalIns)
                {
                    // Relationship and insured ID come from the patient's own record for that
                    // slot, while name, birth date and address come from the subscriber.
                    FillInsuredData(patient, patient.PrimaryDentalInsuranceSubscriber);

                    FillInsuredPlanData(patient.PrimaryDentalInsurance);

                    FillInsuredEmployerData(patient.PrimaryDentalInsuranceSubscriber.PatientEmployer);
                }
            }
            else if (this.Type == EQResponseType.SecDentInsAll
                || this.Type == EQResponseType.SecDentInsBrief)
            {
                if (patient.HasSecondaryDentalIns)
                {
                    FillInsuredData(patient, patient.SecondaryDentalInsuranceSubscriber);

                    FillInsuredPlanData(patient.SecondaryDentalInsurance);

                    FillInsuredEmployerData(patient.SecondaryDentalInsuranceSubscriber.PatientEmployer);
                }
            }
            else if (this.Type == EQResponseType.PriMedInsAll
                || this.Type == EQResponseType.PriMedInsBrief)
            {
                if (patient.HasPrimaryMedicalInsurance)
                {
                    FillInsuredData(patient, patient.PrimaryMedicalInsuranceSubscriber);

                    FillInsuredPlanData(patient.PrimaryMedicalInsurance);

                    FillInsuredEmployerData(patient.PrimaryMedicalInsuranceSubscriber.PatientEmployer);
                }
            }
            else if (this.Type == EQResponseType.SecMedInsAll
                || this.Type == EQResponseType.SecMedInsBrief)
            {
                if (patient.HasSecondaryMedicalInsurance)
                {
                    FillInsuredData(patient, patient.SecondaryMedicalInsuranceSubscriber);

                    FillInsuredPlanData(patient.SecondaryMedicalInsurance);

                    FillInsuredEmployerData(patient.SecondaryMedicalInsuranceSubscriber.PatientEmployer);
                }
            }
        }

        public void AddSpecificPatientValues(SubscriberInfo subscriberInfo)
        {
            // Loads the subscriber as a Patient and follows the insured record to its carrier;
            // each constructor is given only an identifier and loads from the data layer.
            var insSubscriber = new Patient(subscriberInfo.PatID);
            var carrier = new InsCarrierRecord(new InsuredRecord(subscriberInfo.InsuredID).CarrierId);

            // This sets the relationship by comparing the subscriber with selectedpatient, so
            // AddDefaultPatientValues must have run first.
            FillInsuredDataSpecific(insSubscriber);

            // Overwrites any ID that FillInsuredDataSpecific took from the subscriber, for All and
            // Brief types alike, with the ID carried by subscriberInfo; the setter stamps type 86
            // whatever constructor is used.
            this.Insured_ID = new ResponseString(subscriberInfo.Idnum);

            FillInsuredPlanDataSpecific(carrier);

            // An employer ID greater than 0 loads that employer, but FillInsuredEmployerData
            // changes nothing for Brief types, so earlier employer values remain there.
            if (insSubscriber.GetEmployerId() > 0)
            {
                var empr = new Employer(insSubscriber.GetEmployerId());
                FillInsuredEmployerData(empr);
            }
            else
            {
                // With no employer on file, every employer response is cleared; the
                // string-to-response assignments still go through the setters, so type numbers are
                // stamped and the empty postal code is passed through FormatZip.
                this.Employer_Name = string.Empty;
                this.Employer_Street1 = string.Empty;
                this.Employer_Street2 = string.Empty;
                this.Employer_City = string.Empty;
                this.Employer_State = string.Empty;
                this.Employer_Zip = string.Empty;
            }
        }

        /// <summary>
        /// Treats the given patient as the subscriber, with no plan record: carrier fields are
        /// blanked rather than loaded.
        /// </summary>
        public void AddSpecificPatientValues(Patient patient)
        {
            FillInsuredDataSpecific(patient);

            // Clears the insured ID even when FillInsuredDataSpecific just set it from the
            // patient.
            this.Insured_ID = string.Empty;

            if (patient.GetEmployerId() > 0)
            {
                var empr = new Employer(patient.GetEmployerId());
                FillInsuredEmployerData(empr);
            }
            else
            {
                this.Employer_Name = string.Empty;
                this.Employer_Street1 = string.Empty;
                this.Employer_Street2 = string.Empty;
                this.Employer_City = string.Empty;
                this.Employer_State = string.Empty;
                this.Employer_Zip = string.Empty;
            }
            

            // Every carrier response is blanked except Insurance_Name, which keeps whatever value
            // it already held.
            this.Insurance_Group = string.Empty;
            this.Insurance_Street1 = string.Empty;
            this.Insurance_Street2 = string.Empty;
            this.Insurance_City = string.Empty;
            this.Insurance_State = string.Empty;
            this.Insurance_Zip = string.Empty;
        }

        private void FillInsuredDataSpecific(Patient insSubscriber)
        {
            #region Set relationship
            // Derives the relationship code from family positions, with the first matching rule
            // winning. The same patient gives 1 (Self), Senior with Senior gives 2 (Spouse), and a
            // Child patient under a Senior, Junior or Other subscriber gives 3 (Child). Every
            // other pairing gives 4 (Other). For example, a Senior subscriber with a Junior
            // patient gives 4, and a Child subscriber always gives 4.
            if (insSubscriber.PatientId == this.selectedpatient.PatientId)
                Insured_Relationship = new ResponseShort(1);
            else if (insSubscriber.FamPos == EFamilyPosition.Senior && this.selectedpatient.FamPos == EFamilyPosition.Senior)
                Insured_Relationship = new ResponseShort(2);
            else if (insSubscriber.FamPos == EFamilyPosition.Senior && (this.selectedpatient.FamPos == EFamilyPosition.Junior || this.selectedpatient.FamPos == EFamilyPosition.Other))
                Insured_Relationship = new ResponseShort(4);
            else if (insSubscriber.FamPos == EFamilyPosition.Senior && this.selectedpatient.FamPos == EFamilyPosition.Child)
                Insured_Relationship = new ResponseShort(3);
            else if ((insSubscriber.FamPos == EFamilyPosition.Junior || insSubscriber.FamPos == EFamilyPosition.Other) && (this.selectedpatient.FamPos == EFamilyPosition.Senior || this.selectedpatient.FamPos == EFamilyPosition.Junior || this.selectedpatient.FamPos == EFamilyPosition.Other))
                Insured_Relationship = new ResponseShort(4);
            else if ((insSubscriber.FamPos == EFamilyPosition.Junior || insSubscriber.FamPos == EFamilyPosition.Other) && this.selectedpatient.FamPos == EFamilyPosition.Child)
                Insured_Relationship = new ResponseShort(3);
            else if (insSubscriber.FamPos == EFamilyPosition.Child && (this.selectedpatient.FamPos == EFamilyPosition.Senior || this.selectedpatient.FamPos == EFamilyPosition.Child || this.selectedpatient.FamPos == EFamilyPosition.Junior || this.selectedpatient.FamPos == EFamilyPosition.Other))
                Insured_Relationship = new ResponseShort(4);
            else
                Insured_Relationship = new ResponseShort(4);
            #endregion

            #region Set insurance id
            // The ID is copied only for All types and only when non-null; Brief types leave
            // Insured_ID unchanged.
            if (this.Type == EQResponseType.PriDentInsAll || this.Type == EQResponseType.PriDentInsBrief)
            {
                if (this.Type == EQResponseType.PriDentInsAll)
                    if (insSubscriber.PrimaryDentalInsuranceIDNum != null)
                        Insured_ID = new ResponseString(insSubscriber.PrimaryDentalInsuranceIDNum, 86);
            }
            else if (this.Type == EQResponseType.SecDentInsAll || this.Type == EQResponseType.SecDentInsBrief)
            {
                if (this.Type == EQResponseType.SecDentInsAll && insSubscriber.SecondaryDentalInsuranceIDNum != null)
                    Insured_ID = new ResponseString(insSubscriber.SecondaryDentalInsuranceIDNum, 86);
            }
            else if (this.Type == EQResponseType.PriMedInsAll || this.Type == EQResponseType.PriMedInsBrief)
            {
                if (this.Type == EQResponseType.PriMedInsAll)
                    if (insSubscriber.PrimaryMedicalInsuranceIDNum != null)
                        Insured_ID = new ResponseString(insSubscriber.PrimaryMedicalInsuranceIDNum, 86);
            }
            else if (this.Type == EQResponseType.SecMedInsAll || this.Type == EQResponseType.SecMedInsBrief)
            {
                if (this.Type == EQResponseType.SecMedInsAll)
                    if (insSubscriber.SecondaryMedicalInsuranceIDNum != null)
                        Insured_ID = new ResponseString(insSubscriber.SecondaryMedicalInsuranceIDNum, 86);
            }
            #endregion

            // Name parts are filled for every type; the numbers are the base class response types
            // for last (51), first (52) and middle (53) name.
            FirstName = new ResponseString(insSubscriber.FirstName, 52);
            LastName = new ResponseString(insSubscriber.LastName, 51);
            MI = new ResponseString(insSubscriber.MiddleName, 53);

            // Birth date and address are filled only for All types. A DateTime.MinValue birth date
            // is treated as unknown and leaves BDay as it was, and an invalid address leaves all
            // five address responses untouched.
            if (this.Type == EQResponseType.PriDentInsAll ||
                this.Type == EQResponseType.SecDentInsAll ||
                this.Type == EQResponseType.PriMedInsAll ||
                this.Type == EQResponseType.SecMedInsAll)
            {
                if (insSubscriber.BirthDate != DateTime.MinValue)
                    BDay = new ResponseDate(insSubscriber.BirthDate, 59);
                if (insSubscriber.Address.IsValid)
                {
                    Street1 = new ResponseString(insSubscriber.Address.Street, 64);
                    Street2 = new ResponseString(insSubscriber.Address.Street2, 65);
                    City = new ResponseString(insSubscriber.Address.City, 66);
                    State = new ResponseString(insSubscriber.Address.State, 67);
                    Zip = new ResponseString(insSubscriber.Address.Zip, 68);
                }
            }
        }

        /// <summary>
        /// Fills carrier responses from a carrier record. A null record or a CarrierId of 0 changes
        /// nothing, and Brief types get only the company name.
        /// </summary>
        public void FillInsuredPlanDataSpecific(InsCarrierRecord insCarrier)
        {
            if (insCarrier != null && insCarrier.CarrierId != 0)
            {
                Insurance_Name = new ResponseString(insCarrier.CompanyName, 89);

                if (this.Type == EQResponseType.PriDentInsAll ||
                    this.Type == EQResponseType.SecDentInsAll ||
                    this.Type == EQResponseType.PriMedInsAll ||
                    this.Type == EQResponseType.SecMedInsAll)
                {

                    Insurance_Group = new ResponseString(insCarrier.GroupNum, 87);
                    Insurance_Street1 = new ResponseString(insCarrier.Street, 90);
                    Insurance_Street2 = new ResponseString(insCarrier.Street2, 91);
                    Insurance_City = new ResponseString(insCarrier.City, 92);
                    Insurance_State = new ResponseString(insCarrier.State, 93);
                    Insurance_Zip = new ResponseString(insCarrier.Zipcode, 94);
                }
            }
        }

        private void FillInsuredData(Patient patient, Patient insSubscriber)
        {
            // A null or invalid subscriber leaves every response unchanged, including the
            // relationship and ID stored on the patient.
            if (insSubscriber != null && insSubscriber.IsValid)
            {
                if (this.Type == EQResponseType.PriDentInsAll || this.Type == EQResponseType.PriDentInsBrief)
                {
                    // The stored relationship is cast straight to its numeric value;
                    // Insured_RelationshipString can display only the values 1 through 4.
                    Insured_Relationship = new ResponseShort((short)patient.PriInsRelationship);
                    if (this.Type == EQResponseType.PriDentInsAll)
                        if (patient.PrimaryDentalInsuranceIDNum != null)
                            Insured_ID = new ResponseString(patient.PrimaryDentalInsuranceIDNum, 86);
                }
                else if (this.Type == EQResponseType.SecDentInsAll || this.Type == EQResponseType.SecDentInsBrief)
                {
                    Insured_Relationship = new ResponseShort((short)patient.SecInsRelationship);
                    if (this.Type == EQResponseType.SecDentInsAll)
                        if (patient.SecondaryDentalInsuranceIDNum != null)
                            Insured_ID = new ResponseString(patient.SecondaryDentalInsuranceIDNum, 86);
                }
                else if (this.Type == EQResponseType.PriMedInsAll || this.Type == EQResponseType.PriMedInsBrief)
                {
                    Insured_Relationship = new ResponseShort((short)patient.PriMedInsRelationship);
                    if (this.Type == EQResponseType.PriMedInsAll)
                        if (patient.PrimaryMedicalInsuranceIDNum != null)
                            Insured_ID = new ResponseString(patient.PrimaryMedicalInsuranceIDNum, 86);
                }
                else if (this.Type == EQResponseType.SecMedInsAll || this.Type == EQResponseType.SecMedInsBrief)
                {
                    Insured_Relationship = new ResponseShort((short)patient.SecMedInsRelationship, 88);
                    if (this.Type == EQResponseType.SecMedInsAll)
                        if (patient.SecondaryMedicalInsuranceIDNum != null)
                            Insured_ID = new ResponseString(patient.SecondaryMedicalInsuranceIDNum, 86);
                }
                // The same name, birth date and address rules apply as in FillInsuredDataSpecific,
                // here taken from the subscriber while the relationship and ID above came from the
                // patient.
                FirstName = new ResponseString(insSubscriber.FirstName, 52);
                LastName = new ResponseString(insSubscriber.LastName, 51);
                MI = new ResponseString(insSubscriber.MiddleName, 53);

                if (this.Type == EQResponseType.PriDentInsAll ||
                    this.Type == EQResponseType.SecDentInsAll ||
                    this.Type == EQResponseType.PriMedInsAll ||
                    this.Type == EQResponseType.SecMedInsAll)
                {
                    if (insSubscriber.BirthDate != DateTime.MinValue)
                        BDay = new ResponseDate(insSubscriber.BirthDate, 59);
                    if (insSubscriber.Address.IsValid)
                    {
                        Street1 = new ResponseString(insSubscriber.Address.Street, 64);
                        Street2 = new ResponseString(insSubscriber.Address.Street2, 65);
                        City = new ResponseString(insSubscriber.Address.City, 66);
                        State = new ResponseString(insSubscriber.Address.State, 67);
                        Zip = new ResponseString(insSubscriber.Address.Zip, 68);
                    }
                }
            }
        }

        /// <summary>
        /// Employer responses are filled only for All types and only from a valid employer;
        /// otherwise current values, including any set earlier, stay as they are.
        /// </summary>
        public void FillInsuredEmployerData(Employer employer)
        {
            if (this.Type == EQResponseType.PriDentInsAll || this.Type == EQResponseType.SecDentInsAll ||
                this.Type == EQResponseType.PriMedInsAll || this.Type == EQResponseType.SecMedInsAll)
            {
                if (employer != null && employer.IsValid)
                {
                    Employer_Name = new ResponseString(employer.Name, 79);
                    Employer_Street1 = new ResponseString(employer.Street, 80);
                    Employer_Street2 = new ResponseString(employer.Street2, 81);
                    Employer_City = new ResponseString(employer.City, 82);
                    Employer_State = new ResponseString(employer.State, 83);
                    Employer_Zip = new ResponseString(employer.Zip, 84);
                }
            }
        }

        /// <summary>
        /// Counterpart of FillInsuredPlanDataSpecific for a loaded insurance plan, reading its
        /// Company fields and requiring IsValid instead of a nonzero carrier ID.
        /// </summary>
        public void FillInsuredPlanData(Rallato.POAssist.InsurancePlan insCarrier)
        {
            if (insCarrier != null && insCarrier.IsValid)
            {
                Insurance_Name = new ResponseString(insCarrier.CompanyName, 89);
                if (this.Type == EQResponseType.PriDentInsAll || this.Type == EQResponseType.SecDentInsAll ||
                    this.Type == EQResponseType.PriMedInsAll || this.Type == EQResponseType.SecMedInsAll)
                {

                    Insurance_Group = new ResponseString(insCarrier.GroupNum, 87);
                    Insurance_Street1 = new ResponseString(insCarrier.CompanyStreet, 90);
                    Insurance_Street2 = new ResponseString(insCarrier.CompanyStreet2, 91);
                    Insurance_City = new ResponseString(insCarrier.CompanyCity, 92);
                    Insurance_State = new ResponseString(insCarrier.CompanyState, 93);
                    Insurance_Zip = new ResponseString(insCarrier.CompanyZip, 94);
                }
            }
        }

        /// <summary>
        /// Repopulates the subscriber grid from the given patient acting as the subscriber, so
        /// relationship, name, ID, birth date and address reflect that patient before the rows are
        /// built.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsuranceSubscriberInfo(Patient patient)
        {
            bindingSourceInsSubscriberInfo.Clear();
            AddSpecificPatientValues(patient);

            // Eleven rows in a fixed order, each holding a response type number, its hasChanged
            // flag, a label and its display value. The relationship row shows the text form
            // instead of the code, and the birth date row uses ValueStr.
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(88, Insured_Relationship.hasChanged, "Patient's Rel. to Subscriber", Insured_RelationshipString));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(51, LastName.hasChanged, "Last Name", LastName));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(52, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(53, MI.hasChanged, "Middle Initial", MI));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(86, Insured_ID.hasChanged, "Subscriber ID", Insured_ID));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(59, BDay.hasChanged, "Birth Date", BDay.ValueStr));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(64, Street1.hasChanged, "Street 1", Street1));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(65, Street2.hasChanged, "Street 2", Street2));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(66, City.hasChanged, "City", City));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(67, State.hasChanged, _stateLabel, State));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(68, Zip.hasChanged, _zipLabel, Zip));

            return bindingSourceInsSubscriberInfo;
        }

        

        /// <summary>
        /// With null, the rows show the current responses as they are; with a subscriberInfo, the
        /// responses are first refilled from that subscriber, its insured record and its carrier.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsuranceSubscriberInfo(SubscriberInfo subscriberInfo = null)
        {
            bindingSourceInsSubscriberInfo.Clear();
            if (subscriberInfo != null)
            {
                AddSpecificPatientValues(subscriberInfo);
            }
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(88, Insured_Relationship.hasChanged, "Patient's Rel. to Subscriber", Insured_RelationshipString));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(51, LastName.hasChanged, "Last Name", LastName));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(52, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(53, MI.hasChanged, "Middle Initial", MI));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(86, Insured_ID.hasChanged, "Subscriber ID", Insured_ID));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(59, BDay.hasChanged, "Birth Date", BDay.ValueStr));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(64, Street1.hasChanged, "Street 1", Street1));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(65, Street2.hasChanged, "Street 2", Street2));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(66, City.hasChanged, "City", City));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(67, State.hasChanged, _stateLabel, State));
            bindingSourceInsSubscriberInfo.Add(new UpdatePatientInfoData(68, Zip.hasChanged, _zipLabel, Zip));
            return bindingSourceInsSubscriberInfo;
        }
        /// <summary>
        /// ResponseType = 79
        /// </summary>
        public string EmployerName => Employer_Name;

        /// <summary>
        /// The employer grid lists only the five address rows (80 to 84); the name is exposed
        /// separately through EmployerName. A non-null subscriberInfo reruns the full refill, which
        /// also overwrites subscriber and carrier responses.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsuranceSubscriberEmployer(SubscriberInfo subscriberInfo = null)
        {
            bindingSourceInsSubscriberEmployer.Clear();
            if (subscriberInfo != null)
            {
                AddSpecificPatientValues(subscriberInfo);
            }
            bindingSourceInsSubscriberEmployer.Add(new UpdatePatientInfoData(80, Employer_Street1.hasChanged, "Street 1", Employer_Street1));
            bindingSourceInsSubscriberEmployer.Add(new UpdatePatientInfoData(81, Employer_Street2.hasChanged, "Street 2", Employer_Street2));
            bindingSourceInsSubscriberEmployer.Add(new UpdatePatientInfoData(82, Employer_City.hasChanged, "City", Employer_City));
            bindingSourceInsSubscriberEmployer.Add(new UpdatePatientInfoData(83, Employer_State.hasChanged, _stateLabel, Employer_State));
            bindingSourceInsSubscriberEmployer.Add(new UpdatePatientInfoData(84, Employer_Zip.hasChanged, _zipLabel, Employer_Zip));
            return bindingSourceInsSubscriberEmployer;
        }

        /// <summary>
        /// ResponseType = 89
        /// </summary>
        public string InsuranceName => Insurance_Name;

        /// <summary>
        /// The plan grid lists group and address rows (87, 90 to 94), while the carrier name is
        /// exposed through InsuranceName; as with the other grids, passing a subscriberInfo refills
        /// every response first.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsurancePlan(SubscriberInfo subscriberInfo = null)
        {
            bindingSourceInsPlan.Clear();
            if (subscriberInfo != null)
            {
                AddSpecificPatientValues(subscriberInfo);
            }
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(87, Insurance_Group.hasChanged, "Group #", Insurance_Group));
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(90, Insurance_Street1.hasChanged, "Street 1", Insurance_Street1));
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(91, Insurance_Street2.hasChanged, "Street 2", Insurance_Street2));
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(92, Insurance_City.hasChanged, "City", Insurance_City));
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(93, Insurance_State.hasChanged, _stateLabel, Insurance_State));
            bindingSourceInsPlan.Add(new UpdatePatientInfoData(94, Insurance_Zip.hasChanged, _zipLabel, Insurance_Zip));
            return bindingSourceInsPlan;
        }

        /// <summary>
        /// The brief grid shows only relationship and the three name parts, matching what Brief
        /// types fill.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsurancePlanBrief(SubscriberInfo subscriberInfo = null)
        {
            bindingSourceInsPlanBrief.Clear();
            if (subscriberInfo != null)
            {
                AddSpecificPatientValues(subscriberInfo);
            }
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(88, Insured_Relationship.hasChanged, "Patient's Rel. to Subscriber", Insured_RelationshipString));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(51, LastName.hasChanged, "Last Name", LastName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(52, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(53, MI.hasChanged, "Middle Initial", MI));
            return bindingSourceInsPlanBrief;
        }

        /// <summary>
        /// Same four brief rows after treating the given patient as the subscriber, which also
        /// blanks the ID, employer and carrier fields other than the name.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsurancePlanBrief(Patient patient)
        {
            bindingSourceInsPlanBrief.Clear();
            AddSpecificPatientValues(patient);

            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(88, Insured_Relationship.hasChanged, "Patient's Rel. to Subscriber", Insured_RelationshipString));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(51, LastName.hasChanged, "Last Name", LastName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(52, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(53, MI.hasChanged, "Middle Initial", MI));
            return bindingSourceInsPlanBrief;
        }

        /// <summary>
        /// Rebuilds the brief rows from current values without refilling anything.
        /// </summary>
        public BindingSource LoadDataGridViewBindingSourceInsurancePlanBrief()
        {
            bindingSourceInsPlanBrief.Clear();
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(88, Insured_Relationship.hasChanged, "Patient's Rel. to Subscriber", Insured_RelationshipString));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(51, LastName.hasChanged, "Last Name", LastName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(52, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceInsPlanBrief.Add(new UpdatePatientInfoData(53, MI.hasChanged, "Middle Initial", MI));
            return bindingSourceInsPlanBrief;
        }

        #endregion

    }
}
