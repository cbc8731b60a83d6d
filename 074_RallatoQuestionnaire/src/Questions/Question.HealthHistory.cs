/*
 * Health history questions hold a list of alert items that come from the DefaultResponse text,
 * where each entry is written as name[id]. GetMedAlertsFromDb builds that text from the database,
 * leaving out medication items. SetAlerts parses it into HealthHistoryListItem objects, and
 * SetDefaultResponse writes it back before each save. Which alerts are selected comes from a
 * stored response record, from a patient's active health history links, or from the UI.
 * SaveResponses stores the ids of the selected alerts, and MarkChanges flags alerts whose
 * selection differs from another copy of the same question.
 */
using Rallato.Common.Misc;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionHealthHistory : Question
    {
        /// <summary>
        /// Null until first read; the Alerts getter then fills it from DefaultResponse.
        /// </summary>
        private List<HealthHistoryListItem> _alerts = null;
        /// <summary>
        /// One binding source is reused for the life of the question, so a grid bound to it follows
        /// each reload.
        /// </summary>
        private readonly BindingSource _bindingSourceAlerts = new BindingSource();
        /// <summary>
        /// Holds the response list loaded by AddResponse, or the one SaveResponses creates;
        /// SaveResponses refills it from the current selection.
        /// </summary>
        private ResponseList _responses = null;

        public QuestionHealthHistory()
        {
        }

        public QuestionHealthHistory(string alerts)
        {
            SetAlerts(alerts);
        }

        public QuestionHealthHistory(QQuestionRecord record) : base(record)
        {
            // HealthHistoryYesNo questions are always required. Any other record type leaves
            // IsRequired as the base constructor set it.
            if (record.QuestionType == EQResponseType.HealthHistoryYesNo)
            {
                this.YesNo = true;
                this.IsRequired = true;
            }
            else
            {
                this.YesNo = false;
            }
        }

        [DataMember(Name = "yesNo")]
        public bool YesNo { get; set; }

        /// <summary>
        /// Lower-case serialized alias that reads and writes the base IsRequired flag.
        /// </summary>
        [DataMember(Name = "isRequired")]
        public bool isRequired
        {
            get
            {
                return base.IsRequired;
            }
            set
            {
                base.IsRequired = value;
            }
        }
        [DataMember(Name = "alerts")]
        public List<HealthHistoryListItem> Alerts
        {
            get 
            {
                // The list is built only once from DefaultResponse. Later changes to
                // DefaultResponse have no effect unless SetAlerts is called again.
                if (_alerts == null)
                {
                    SetAlerts(DefaultResponse);
                }
                return _alerts;
            }
        }

        public BindingSource LoadDataGridViewBindingSource()
        {
            // Cleared first so repeated calls show only the alerts that are selected now; alerts
            // whose IsSelected is null count as not selected.
            _bindingSourceAlerts.Clear();
            foreach (HealthHistoryListItem listItem in this.Alerts)
            {
                if (listItem.IsSelected.GetValueOrDefault(false))
                {
                    _bindingSourceAlerts.Add(listItem);
                }
            }
            return _bindingSourceAlerts;
        }

        public void SetAlerts(string alerts)
        {
            // Always replaces the list, so any selections made before are lost; a null or empty
            // string leaves an empty list.
            _alerts = new List<HealthHistoryListItem>();

            if (!string.IsNullOrEmpty(alerts))
            {
                // Parse the defaultResponse string.
                string[] alertsArray = alerts.Split(QuestionChoice.QUESTION_LIST_SEPERATOR, StringSplitOptions.RemoveEmptyEntries);
                foreach(string alertString in alertsArray)
                {
                    try
                    {
                        int openIndex = alertString.IndexOf('[');
                        if (openIndex > -1)
                        {
                            // Looks for the closing bracket only after the opening one, so a stray
                            // ']' in the name is ignored. Text after ']' is dropped.
                            int closeingIndex = alertString.IndexOf(']', openIndex);
                            if (closeingIndex > -1)
                            {
                                string name = alertString.Substring(0, openIndex);
                                int num;
                                // Example: "Asthma[12]" gives name "Asthma" and id 12. "Asthma[x]"
                                // and "Asthma" without brackets add nothing and are skipped
                                // without error.
                                if (int.TryParse(alertString.Substring(openIndex + 1, closeingIndex - openIndex - 1), out num))
                                {
                                    _alerts.Add(new HealthHistoryListItem(name, num));
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine("QuestionnaireData: Error getting Medical Alerts: " + ex.Message);
                    }
                }
            }
        }

        public HealthHistoryListItem GetAlert(int id)
        {
            // Returns the first alert with a matching id, or null when none matches.
            HealthHistoryListItem alert = null;
            int maxAlerts = Alerts.Count;
            for (int i = 0; i < maxAlerts; ++i)
            {
                if (Alerts[i].Id == id)
                {
                    alert = Alerts[i];
                    break;
                }
            }
            return alert;
        }

        /// <summary>
        /// Selects the first alert with the given id and reports whether one was found. Ids not
        /// present in the list are ignored and return false.
        /// </summary>
        public bool AddSelectedAlert(int id)
        {
            int maxAlerts = Alerts.Count;
            for (int i = 0; i < maxAlerts; ++i)
            {
                if (Alerts[i].Id == id)
                {
                    Alerts[i].IsSelected = true;
                    return true;
                }
            }
            return false;
        }

        public override bool Save()
        {
            return Save(null);
        }

        public override bool Save(Connection con)
        {
            // Rewrites DefaultResponse from the current Alerts before the base save, so the stored
            // text matches the list, including any alerts added through Alerts.
            this.SetDefaultResponse();
            if (this.YesNo)
            {
                // The Type must be set to YesNo for it to save to the database correctly.
                Type = EQResponseType.HealthHistoryYesNo;
            }
            return base.Save(con);
        }

        /// <summary>
        /// Writes every alert as name[id] followed by CR LF, so "Asthma" with id 12 becomes
        /// "Asthma[12]\r\n"; SetAlerts can read this back.
        /// </summary>
        private void SetDefaultResponse()
        {
            StringBuilder sb = new StringBuilder(String.Empty);
            foreach (HealthHistoryListItem hhli in this.Alerts)
            {
                sb.Append(hhli.Name);
                sb.Append("[" + hhli.Id.ToString() + "]"); // This is obviously a bit of a hack to store the Id.
                sb.Append("\r\n");
            }
            DefaultResponse = sb.ToString();
        }
        public override bool AddResponse(QResponseRecord record)
        {
            // Replaces any earlier response list, then sets each alert's selection from whether
            // that list contains its id, so alerts not in the record become unselected.
            _responses = new ResponseList(record);
            foreach (HealthHistoryListItem hhli in this.Alerts)
            {
                hhli.IsSelected = _responses.Contains(hhli.Id);
            }
            return true;
        }

        public static string GetMedAlertsFromDb()
        {
            return GetMedAlertsFromDb(null);
        }

        public static string GetMedAlertsFromDb(Connection con)
        {
            // Stays null when no records remain, so callers get null rather than an empty string.
            string sDefaultResponse = null;
            List<HealthHistItemRecord> records = (List<HealthHistItemRecord>)HealthHistItemRecord.LoadByShowInQuestionaire(con, true);

            // exclude medication records, they are asked for in their own question
            Predicate<HealthHistItemRecord> exclusionPred = (HealthHistItemRecord p) => { return p.Hhtype == HHTYPE.Medication; };
            records.RemoveAll(exclusionPred);

            // Sorted by description, so the alert list shows in that order.
            records.Sort(HealthHistItemRecord.CompareByDescription);

            int count = records.Count;
            foreach (HealthHistItemRecord record in records)
            {
                // The count check leaves no separator after the last entry: records "Asthma" 3 and
                // "Diabetes" 7 give "Asthma[3]\r\nDiabetes[7]".
                sDefaultResponse = sDefaultResponse + record.Description + "[" + record.Itemid + "]";
                --count;
                if (count > 0)
                {
                    sDefaultResponse = sDefaultResponse + "\r\n";
                }
            }
            return sDefaultResponse;
        }

        public override bool SaveResponses(int responseSetUniqueId)
        {
            return SaveResponses(responseSetUniqueId, null);
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con)
        {
            // With no loaded response, a new list of type MedicalAlerts is created so the current
            // selection can still be saved.
            if (_responses == null)
            {
                _responses = new ResponseList((short)EQResponseType.MedicalAlerts);
            }
            // Rebuilt from scratch so the saved ids are exactly the alerts selected now.
            _responses.Clear();
            foreach (HealthHistoryListItem alert in Alerts)
            {
                if (alert.IsSelected.GetValueOrDefault(false))
                {
                    _responses.Add(alert.Id);
                }
            }
            // Uses the Type getter, which reports MedicalAlerts for yes/no questions.
            return _responses.Save(responseSetUniqueId, this.UniqueID, (short)Type, con);
        }

        public override bool MarkChanges(Question other)
        {
            bool hasChange = false;
            if (this.UniqueID == other.UniqueID)
            {
                // Assumes the other question has the same concrete type; a question of another
                // type with the same UniqueID would fail this cast.
                QuestionHealthHistory otherHistory = (QuestionHealthHistory)other;
                for (int i = 0; i < Alerts.Count; i++)
                {
                    HealthHistoryListItem alert = Alerts[i];
                    // Alerts are matched by id, not by position. Alerts missing from the other
                    // question keep their earlier HasChanged value.
                    HealthHistoryListItem otherItem = otherHistory.Alerts.FirstOrDefault(a => a.Id == alert.Id);
                    if(otherItem != null)
                    {
                        alert.HasChanged = (alert.IsSelected.GetValueOrDefault(false) != otherItem.IsSelected.GetValueOrDefault(false));
                        if (alert.HasChanged)
                        {
                            hasChange = true;
                        }
                    }
                }
            }
            return hasChange;
        }

        public override Common.Questionaire.EQResponseType Type 
        {
            get
            {
                // Yes/no questions report MedicalAlerts whatever value is stored in the base, and
                // their responses are saved under that type.
                if (this.YesNo)
                {
                    return EQResponseType.MedicalAlerts;
                }
                return base.Type;
            }
            set
            {
                base.Type = value;
            }
        }
        public override bool HasChanged
        {
            get
            {
                // True if any alert was flagged by MarkChanges.
                foreach (HealthHistoryListItem alert in Alerts)
                {
                    if (alert.HasChanged) return true;
                }
                return false;
            }
        }
        public override string QuestionTypeText
        {
            get
            {
                if (this.YesNo)
                {
                    // Yes/no questions show the HealthHistoryYesNo label even though Type reports
                    // MedicalAlerts.
                    return QuestionaireExtHelper.StringValue(EQResponseType.HealthHistoryYesNo);
                }
                return QuestionaireExtHelper.StringValue(Type);
            }
        }

        public override void AddDefaultPatientValues(POAssist.Patient patient)
        {
            List<HealthHistLinkRecord> records = (List<HealthHistLinkRecord>)HealthHistLinkRecord.LoadByPat(patient.PatientId);
            foreach(HealthHistLinkRecord record in records)
            {
                // Only active links that are not medications are used; medications belong to
                // QuestionMedications. Links whose item id is not in Alerts are skipped.
                if(record.Status && record.Type != HHTYPE.Medication)
                {
                    AddSelectedAlert(record.Hhitemid);
                }
            }
        }
    }

    public class HealthHistoryListItem : ListItem
    {
        /// <summary>
        /// Ignored by the question's own parsing and saving.
        /// </summary>
        public bool ShouldInactivate { get; set; } // this is used by Setup for inactive health history items
        public int OldDefID { get; set; } // this is used by Setup for moving between medtypes
        public HealthHistoryListItem()
        {}
        public HealthHistoryListItem(string name, int id)
            : base(name, id)
        {
            // Zero is used when the item has no earlier definition id.
            OldDefID = 0;
        }
        public HealthHistoryListItem(string name, int id, int oldfdefid)
            : base(name, id)
        {
            OldDefID = oldfdefid;
        }
    }
}
