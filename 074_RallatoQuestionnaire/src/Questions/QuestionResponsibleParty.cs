/*
 * Adds a head-of-household answer to the patient-details question and fills both from patient
 * records. AddResponse and SaveResponses handle the head-of-household value here and pass every
 * other response to QuestionPatient. MarkChanges compares both parts and stores the combined
 * result in _HasChanged. AddDefaultPatientValues chooses whose details to copy: the given patient,
 * that patient's spouse or the guarantor. It derives the head-of-household status from family
 * position. The grid functions rebuild the inherited binding sources as display rows, formatting
 * phone and tax-id values and using region-specific labels.
 */
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using System.Runtime.Serialization;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.Common.Questionaire;
using Rallato.Common.Patient;
using System;
using System.Windows.Forms;
using Rallato.Common;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionResponsibleParty : QuestionPatient
    {

        /// <summary>
        /// Public field because MarkChanges passes it by ref, which a property cannot be.
        /// </summary>
        public ResponseShort _HeadOfHouse = null;

        /// <summary>
        /// Read once when the instance is constructed, so an existing question keeps the label it
        /// got then.
        /// </summary>
        private readonly string _zipLabel = RegionSpecificStringGetter.GetMailString();
        private readonly string _stateLabel = RegionSpecificStringGetter.GetLocationString();
        private readonly string _ssnLabel = RegionSpecificStringGetter.GetTINString(false);

        public QuestionResponsibleParty() : base()
        {

        }

        public QuestionResponsibleParty(QQuestionRecord record) : base(record)
        {

        }

        [DataMember(Name = "headOfHouse")]
        public ResponseShort HeadOfHouse
        {
            get
            {
                // Created lazily with value 0, so reading the property never returns null.
                if (_HeadOfHouse == null)
                {
                    _HeadOfHouse = new ResponseShort(0, (short)EQNewPatientInfoTypes.HeadOfHouse);
                    _HeadOfHouse.isRequired = IsRequired;
                }
                return _HeadOfHouse;
            }
            set
            {
                // Assigning null clears the field; the next read recreates the default of 0.
                _HeadOfHouse = value;
                if (_HeadOfHouse != null)
                {
                    _HeadOfHouse.ResponseType = (short)EQNewPatientInfoTypes.HeadOfHouse;
                    _HeadOfHouse.isRequired = IsRequired;
                }
            }
        }

        public override bool AddResponse(QResponseRecord record)
        {
            bool result = true;

            // Only the head-of-household record is handled here; every other type goes to
            // QuestionPatient, and its result is returned.
            if (record.ResponseType == EQNewPatientInfoTypes.HeadOfHouse)
            {
                HeadOfHouse = new ResponseShort(record);
            }
            else
            {
                result = base.AddResponse(record);
            }
            return result;
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool result = true;
            // The getter never returns null, so a head-of-household value, 0 by default, is always
            // passed to Save. The base save still runs when that save fails.
            if (HeadOfHouse != null)
                if (!HeadOfHouse.Save(responseSetUniqueId, UniqueID, (short)EQNewPatientInfoTypes.HeadOfHouse, con)) result = false;

            bool baseresult = base.SaveResponses(responseSetUniqueId, con);

            // Returns true only when both parts saved. For example, a failed head-of-household save
            // with a successful base save reports false.
            return (result && baseresult);
        }

        public override bool MarkChanges(Question other)
        {
            bool rv1 = false;
            bool rv2 = false;
            // Needs matching ids. The cast throws if a question with the same id is not a
            // QuestionResponsibleParty.
            if (UniqueID == other.UniqueID)
            {
                QuestionResponsibleParty otherSimple = (QuestionResponsibleParty)other;

                // Both comparisons run, so base fields are still marked when the head-of-household
                // value already differs.
                if (ResponseShort.MarkChanges(ref _HeadOfHouse, otherSimple.HeadOfHouse))
                {
                    rv2 = true;
                }
                rv1 = base.MarkChanges(otherSimple);
            }
            // Written even when the ids differ, in which case the flag is reset to false.
            _HasChanged = (rv1 || rv2);
            return _HasChanged;
        }

        /// <summary>
        /// Resets the inherited name, contact, address and identity fields to empty strings, null
        /// or DateTime.MinValue. HeadOfHouse is not touched.
        /// </summary>
        public void Clear()
        {
            FirstName = string.Empty;
            LastName = string.Empty;
            MI = string.Empty;
            PrefName = string.Empty;
            Title = string.Empty;
            Gender = null;
            Status = null;
            BDay = DateTime.MinValue;
            PrevVisit = DateTime.MinValue;
            EMail = string.Empty;
            Street1 = string.Empty;
            Street2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            HomePhone = string.Empty;
            WorkPhone = string.Empty;
            WorkExt = string.Empty;
            Mobile = string.Empty;
            Fax = string.Empty;
            OtherPhone = string.Empty;
            BestTimeToCall = string.Empty;
            SSN = string.Empty;
            ChartNum = string.Empty;
            License = string.Empty;
        }

        public override void AddDefaultPatientValues(Patient patient)
        {
            // The one-argument override takes the path that picks a relative, not the
            // specific-patient path.
            AddDefaultPatientValues(patient, false);
        }

        public void AddDefaultPatientValues(Patient patient, bool bUseSpecificPatient)
        {
            try
            {
                // With bUseSpecificPatient the given patient is copied directly, and a null
                // patient clears the fields instead.
                if (bUseSpecificPatient)
                {
                    if (patient == null)
                    {
                        // No exception is raised for a null patient here; the question is emptied.
                        this.Clear();
                    }
                    else
                    {
                        base.AddDefaultPatientValues(patient);
                    }
                }
                else
                {
                    //This is from Spouse's page
                    if (this.Type == EQResponseType.RespPartyAll || this.Type == EQResponseType.RespPartyAll || this.Type == EQResponseType.RespPartyBrief || this.Type == EQResponseType.RespPartyAllOtherGender || this.Type == EQResponseType.RespPartyBriefOtherGender)
                    {
                        // Starts at Neither. Cast to short, the chosen status becomes the stored
                        // head-of-household value.
                        QuestionaireHeadOfHouseStatus hohStatus = QuestionaireHeadOfHouseStatus.Neither;
                        Patient tempPatient = null;

                        // A head of house in the spouse position takes the spouse's details and
                        // the Spouse status. In any other position, or with no spouse on record,
                        // tempPatient stays null and the status stays Neither.
                        if (patient.IsHeadOfHouse) //If patient is HOH, check Spouse
                        {
                            if (patient.FamPos == EFamilyPosition.Spouse)
                            {
                                tempPatient = patient.Spouse;
                                if (tempPatient != null)
                                {
                                    hohStatus = QuestionaireHeadOfHouseStatus.Spouse;
                                }
                            }

                            if (tempPatient == null) //if no spouse, then neither
                            {
                                hohStatus = QuestionaireHeadOfHouseStatus.Neither;
                            }
                        }
                        else //if not HOH, check RespParty
                        {
                            // The guarantor supplies the details here. A patient in the spouse
                            // position gets Both, and anyone else gets ResponsiblePerson.
                            if (patient.FamPos == EFamilyPosition.Spouse)
                            {
                                hohStatus = QuestionaireHeadOfHouseStatus.Both;
                            }
                            else
                            {
                                hohStatus = QuestionaireHeadOfHouseStatus.ResponsiblePerson;
                            }
                            tempPatient = patient.Guarantor;
                        }

                        // The status is written unless the chosen relative is inactive. Example: a
                        // non-head patient with an inactive guarantor copies the guarantor's
                        // details but keeps the earlier HeadOfHouse. A non-head, non-spouse
                        // patient with no guarantor gets ResponsiblePerson, and no details are
                        // copied.
                        if ((tempPatient == null) || (tempPatient.Status != EPatientStatus.Inactive))
                        {
                            HeadOfHouse = new ResponseShort((short)hohStatus, (short)EQNewPatientInfoTypes.HeadOfHouse);
                        }

                        // With no relative found nothing is copied, so the values already on the
                        // question remain.
                        if (tempPatient != null)
                        {
                            base.AddDefaultPatientValues(tempPatient);
                        }
                    }
                    else
                    {
                        // Question types other than the responsible-party ones copy the given
                        // patient directly, with no head-of-household status.
                        base.AddDefaultPatientValues(patient);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a null patient on this path, is written to the console
                // and swallowed. Values set before it stay in place.
                Console.WriteLine("[E]There was an error in Adding default patient values : " + e.Message);
            }
        }
        #region Gridview Functions

        public override BindingSource LoadDataGridViewBindingSourceAll1()
        {
            // Each call clears and refills the same inherited BindingSource, so grids bound to it
            // show current values and change flags.
            bindingSourceAll1.Clear();
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.last, LastName.hasChanged, "Last Name", LastName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.first, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.mi, MI.hasChanged, "Middle Initial", MI));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.PrefName, PrefName.hasChanged, "Preferred", PrefName));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Title, Title.hasChanged, "Title", Title));
            // Gender and family status are shown through their string forms and the birth date
            // through ValueStr, not as response objects.
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Gender, Gender.hasChanged, "Gender", GenderString));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Status, Status.hasChanged, "Family Status", StatusString));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.BDay, BDay.hasChanged, "Birth Date", BDay.ValueStr));
            // The stored SSN value is stripped and then reformatted for display, under the
            // region-specific tax-id label.
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.SSN, SSN.hasChanged, _ssnLabel, PatientEnumExtensionHelper.FormatSSN(PatientEnumExtensionHelper.StripSSN(SSN.Value))));
            bindingSourceAll1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.License, License.hasChanged, "Driver License", License));
            return bindingSourceAll1;
        }

        public override BindingSource LoadDataGridViewBindingSourceAll2()
        {
            // Phone numbers are stripped and then reformatted. Email, extension, best time and
            // address rows pass the response objects as they are.
            bindingSourceAll2.Clear();
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Email, EMail.hasChanged, "Email", EMail));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Bestcalltime, BestTimeToCall.hasChanged, "Best Time To Call", BestTimeToCall));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_H, HomePhone.hasChanged, "Home Phone", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(HomePhone.Value))));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_W, WorkPhone.hasChanged, "Work Phone", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(WorkPhone.Value))));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ext, WorkExt.hasChanged, "Work Ext", WorkExt));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_C, Mobile.hasChanged, "Mobile", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(Mobile.Value))));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_F, Fax.hasChanged, "Fax", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(Fax.Value))));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_O, OtherPhone.hasChanged, "Other Phone", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(OtherPhone.Value))));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Street1, Street1.hasChanged, "Street 1", Street1));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Street2, Street2.hasChanged, "Street 2", Street2));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.City, City.hasChanged, "City", City));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.State_prov, State.hasChanged, _stateLabel, State));
            bindingSourceAll2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Zip, Zip.hasChanged, _zipLabel, Zip));
            return bindingSourceAll2;
        }

        /// <summary>
        /// Same rows as the first full list, without the tax id and driver license.
        /// </summary>
        public override BindingSource LoadDataGridViewBindingSourceBrief1()
        {
            bindingSourceBrief1.Clear();
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.last, LastName.hasChanged, "Last Name", LastName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.first, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.mi, MI.hasChanged, "Middle Initial", MI));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.PrefName, PrefName.hasChanged, "Preferred", PrefName));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Title, Title.hasChanged, "Title", Title));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Gender, Gender.hasChanged, "Gender", GenderString));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Status, Status.hasChanged, "Family Status", StatusString));
            bindingSourceBrief1.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.BDay, BDay.hasChanged, "Birth Date", BDay.ValueStr));
            return bindingSourceBrief1;
        }

        /// <summary>
        /// Like the second full list but without fax and other phone, and with Best Time To Call
        /// placed after Mobile.
        /// </summary>
        public override BindingSource LoadDataGridViewBindingSourceBrief2()
        {
            bindingSourceBrief2.Clear();
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Email, EMail.hasChanged, "Email", EMail));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_H, HomePhone.hasChanged, "Home Phone", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(HomePhone.Value))));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_W, WorkPhone.hasChanged, "Work Phone", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(WorkPhone.Value))));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ext, WorkExt.hasChanged, "Work Ext", WorkExt));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Ph_C, Mobile.hasChanged, "Mobile", PatientEnumExtensionHelper.FormatPhone(PatientEnumExtensionHelper.StripPhone(Mobile.Value))));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Bestcalltime, BestTimeToCall.hasChanged, "Best Time To Call", BestTimeToCall));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Street1, Street1.hasChanged, "Street 1", Street1));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Street2, Street2.hasChanged, "Street 2", Street2));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.City, City.hasChanged, "City", City));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.State_prov, State.hasChanged, _stateLabel, State));
            bindingSourceBrief2.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.Zip, Zip.hasChanged, _zipLabel, Zip));
            return bindingSourceBrief2;
        }

        public override BindingSource LoadDataGridViewBindingSourceName()
        {
            // Only the four name rows.
            bindingSourceName.Clear();
            bindingSourceName.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.last, LastName.hasChanged, "Last Name", LastName));
            bindingSourceName.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.first, FirstName.hasChanged, "First Name", FirstName));
            bindingSourceName.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.mi, MI.hasChanged, "Middle Initial", MI));
            bindingSourceName.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.PrefName, PrefName.hasChanged, "Preferred", PrefName));
            return bindingSourceName;
        }

        #endregion
    }
}
