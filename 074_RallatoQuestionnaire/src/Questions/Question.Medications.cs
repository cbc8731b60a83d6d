/*
 * A medications question keeps the patient's answer as one free-text ResponseString and always
 * uses a fixed prompt as its question text. The response is created lazily from DefaultResponse,
 * and AddDefaultPatientValues can fill that text first from the patient's active medication links.
 * GetMedicationList splits the text into separate medication names. MarkChanges uses it to compare
 * two answers as sets of names, and LoadDataGridViewBindingSource uses it to show the names as
 * grid rows.
 */
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionMedications : Question
    {
        // Constants
        private const string HEADER_TEXT = "Please list any medications you are currently taking, one medication per line:";

        // Data Members
        private ResponseString _medicationsResponse = null;
        private BindingSource bindingSourceMedications = new BindingSource();
        private bool _headerIncluded = true;
        #region Constructor
        /// <summary>
        /// Both constructors overwrite QuestionText with the fixed prompt, so any text from the
        /// record is replaced.
        /// </summary>
        public QuestionMedications()
        {
            QuestionText = HEADER_TEXT;
        }

        public QuestionMedications(QQuestionRecord record)
            : base(record)
        {
            QuestionText = HEADER_TEXT;
        }
        #endregion Constructor

        [DataMember(Name = "headerIncluded")]
        public bool HeaderIncluded
        {
            get
            {
                return _headerIncluded;
            }
            set
            {
                _headerIncluded = value;
            }
        }
        [DataMember(Name = "response")]
        public ResponseString MedicationResponse
        {
            get
            {
                // Built from DefaultResponse only on first access. Default patient values added
                // after this point do not reach the response.
                if (_medicationsResponse == null)
                {
                    _medicationsResponse = new ResponseString(DefaultResponse);
                    _medicationsResponse.isRequired = IsRequired;
                }
                return _medicationsResponse;
            }
            // Stamps the question's type and required flag onto any response assigned here,
            // including the one AddResponse creates.
            set
            {
                _medicationsResponse = value;
                if (_medicationsResponse != null)
                {
                    _medicationsResponse.ResponseType = (short)Type;
                    _medicationsResponse.isRequired = IsRequired;
                }
            }
        }

        public override void AddDefaultPatientValues(Patient patient)
        {
            List<HealthHistLinkRecord> records = (List<HealthHistLinkRecord>)HealthHistLinkRecord.LoadByPat(patient.PatientId);
            foreach (HealthHistLinkRecord record in records)
            {
                if (record.Status && record.Type == HHTYPE.Medication)
                {
                    // Appends, so each call adds the patient's active medications again, one per
                    // line after any text already there.
                    DefaultResponse += record.Description + "\n";
                }
            }
        }
        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool retval = true;
            // Nothing is saved until a response exists, either created by reading
            // MedicationResponse or loaded by AddResponse.
            if (_medicationsResponse != null)
            {
                retval = _medicationsResponse.Save(responseSetUniqueId, this.UniqueID, (short)Type, con);
            }
            return retval;
        }
        public override bool Save(Connection con = null)
        {
            bool retVal = base.Save(con);
            return retVal;
        }

        public override bool MarkChanges(Question other)
        {
            if (other.UniqueID == this.UniqueID)
            {
                QuestionMedications otherResponse = (QuestionMedications)other;
                // Reads the field directly: if this copy never built a response, its list is empty
                // rather than built from the default text.
                List<String> originalMedications = GetMedicationList(this._medicationsResponse);
                List<String> newMedications = GetMedicationList(otherResponse.MedicationResponse);
                // Compares both ways, ignoring case, order and duplicates. Example: "Aspirin;
                // ibuprofen" against "IBUPROFEN\nASPIRIN" is not a change, while adding "Tylenol"
                // to either side is.
                MedicationResponse.hasChanged = 
                    (originalMedications
                       .Except(newMedications, StringComparer.OrdinalIgnoreCase))
                       .ToList()
                       .Any() ||
                    (newMedications
                      .Except(originalMedications, StringComparer.OrdinalIgnoreCase))
                      .ToList()
                      .Any();

                return MedicationResponse.hasChanged;
            }
            return false;
        }

        public override bool AddResponse(QResponseRecord record)
        {
            MedicationResponse = new ResponseString(record);
            return true;
        }

        public override bool HasChanged
        {
            get
            {
                return MedicationResponse.hasChanged;
            }
            set
            {
                MedicationResponse.hasChanged = value;
            }
        }

        private List<string> GetMedicationList(ResponseString medicationRespose)
        {
            // Semicolons, commas, CR and LF all separate entries. " Aspirin , , Tylenol" gives
            // "Aspirin" and "Tylenol" once blank entries are removed and the rest trimmed.
            char[] splitChars = new char[] { ';', '\n', '\r', ',' };
            if (medicationRespose != null)
            {
                List<string> meds = medicationRespose.Value.Split(splitChars, StringSplitOptions.RemoveEmptyEntries).ToList();
                meds.RemoveAll(p => String.IsNullOrWhiteSpace(p));
                return meds.ConvertAll(p => p = p.Trim());
            }
            // A missing response counts as no medications.
            return new List<string>();
        }
        public BindingSource LoadDataGridViewBindingSource()
        {
            // Rows are added to the same binding source on every call without clearing it first.
            // Each row has id 0 because free-text medications have no item id.
            this.GetMedicationList(_medicationsResponse).ForEach(p =>
            {
                bindingSourceMedications.Add(new HealthHistoryListItem(p, 0));
            });
            return bindingSourceMedications;
        }
    }
}
