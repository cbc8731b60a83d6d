/*
 * Holds one free-text referral-name answer for a question. The answer can come from a stored
 * response record or from a patient's most recent referral. It is saved under a response-set id,
 * compared with another copy to mark changes, and shown as a single grid row. Every path goes
 * through ReferralName, which creates an empty response on first read and stamps the referral-name
 * type and IsRequired on each assignment.
 */
using Rallato.PORep.Questionaire;
using Rallato.POAssist;
using Rallato.Questionnaire.Responses;
using System.Runtime.Serialization;
using Rallato.Persist.Core;
using System.Windows.Forms;
using Rallato.Common.Questionaire;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionReferral : Question
    {
        /// <summary>
        /// Kept as a field rather than only a property because MarkChanges passes it by ref.
        /// </summary>
        protected ResponseString _ReferralName = null;
        private BindingSource bindingSourceReferral = new BindingSource();
        public QuestionReferral() : base()
        {

        }

        public QuestionReferral(QQuestionRecord record) : base(record)
        {

        }

        public override bool AddResponse(QResponseRecord record)
        {
            bool result = true;

            // Every record becomes the referral name whatever its response type, because the
            // setter overwrites the type with ReferralName.
            ReferralName = new ResponseString(record);

            return result;
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool result = true;
            // The getter never yields null, so Save is always called, even for a freshly created
            // empty response.
            if (ReferralName != null)
                if (!ReferralName.Save(responseSetUniqueId, UniqueID, (short)EQNewPatientInfoTypes.ReferralName, con)) result = false;

            return result;
        }

        public override void AddDefaultPatientValues(Patient patient)
        {
            // With no recent referral the answer already held is kept.
            if (patient.ByReferralMostRecent != null)
            {
                ReferralName = new ResponseString(patient.ByReferralMostRecent.Name_TLFM, (short)EQNewPatientInfoTypes.ReferralName);
            }
        }

        [DataMember(Name = "referralName", EmitDefaultValue = false)]
        public ResponseString ReferralName
        {
            get
            {
                if (_ReferralName == null)
                {
                    _ReferralName = new ResponseString((short)EQNewPatientInfoTypes.ReferralName);
                    _ReferralName.isRequired = IsRequired;
                }
                return _ReferralName;
            }
            set
            {
                _ReferralName = value;
                if (_ReferralName != null)
                {
                    _ReferralName.ResponseType = (short)EQNewPatientInfoTypes.ReferralName;
                    _ReferralName.isRequired = IsRequired;
                }
            }
        }

        public override bool MarkChanges(Question other)
        {
            if (other.UniqueID == this.UniqueID)
            {
                QuestionReferral otherSimple = (QuestionReferral)other;
                ResponseString.MarkChanges(ref _ReferralName, otherSimple.ReferralName);
            }

            // Returns false whatever the comparison found.
            return false;
        }

        public override bool HasChanged
        {
            get
            {
                return ((ReferralName != null) && ReferralName.hasChanged);
            }
            set
            {
                ReferralName.hasChanged = true;
            }
        }

        public BindingSource LoadDataGridViewBindingSourceReferral()
        {
            // Clearing first lets the same BindingSource be rebuilt on each call, so a grid bound
            // to it sees one current row.
            bindingSourceReferral.Clear();
            bindingSourceReferral.Add(new UpdatePatientInfoData((short)EQNewPatientInfoTypes.ReferralName, ReferralName.hasChanged, "Referral Name", ReferralName));
            return bindingSourceReferral;
        }
    }
}
