using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Patient;
using Rallato.Common.Questionaire;
using Rallato.POAssist;
using Rallato.PORep.HealthHistory;
using Rallato.Questionnaire.QForms;
using Rallato.Questionnaire.QForms.TabControls;
using Rallato.Questionnaire.Questions;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Update Patient Information: one tab for each patient-information question of a response set
    /// (the types from PatientAll on) that has one here. A patient or responsible-party question shows its
    /// answers beside the chosen family member's Family File values (the same question filled from
    /// the record); the values moved or typed into the Family File grid are written to that patient
    /// on Update. A medications question lists the medications answered beside the patient's
    /// current ones; those copied over are added to the health history on Update. An insurance
    /// question gets the insurance tabs (UpdatePatientInfoFormEx.Insurance.cs). When every tab
    /// has been updated or skipped, the response set is marked as having updated the patient.
    /// Medical-alert questions have no tab here (README).
    /// </summary>
    public partial class UpdatePatientInfoFormEx : Form
    {
        private readonly Patient _patient;
        private readonly ResponseSet _responseSet;
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<UpdatePatientInfoTabData> _tabData = new List<UpdatePatientInfoTabData>();

        public UpdatePatientInfoFormEx(Patient patient, ResponseSet responseSet)
        {
            _patient = patient;
            _responseSet = responseSet;
            Text = "Update Patient Information - " + patient.Name_LFM;
            Size = new Size(1000, 720);
            StartPosition = FormStartPosition.CenterParent;
            var onlyDifferences = new CheckBox { Text = "Only show differences", AutoSize = true, Dock = DockStyle.Left };
            var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bottom.Controls.Add(onlyDifferences);
            bottom.Controls.Add(close);
            Controls.Add(_tabs);
            Controls.Add(bottom);
            CancelButton = close;
            onlyDifferences.CheckedChanged += (s, e) =>
            {
                foreach (TabPage page in _tabs.TabPages)
                    ((UpdatePatientInfoTabBase)page.Controls[0]).OnlyShowDifferences(onlyDifferences.Checked);
            };

            for (int i = 0; i < responseSet.Questions.Count; i++)
            {
                Question question = responseSet.Questions[i];
                // Patient information as the questionnaire counts it (Questionnaire.HasPatientInformation).
                if (question.Type < EQResponseType.PatientAll)
                    continue;
                UpdatePatientInfoTabBase tab = CreateTab(question);
                if (tab == null)
                    continue;
                var data = new UpdatePatientInfoTabData(question.QuestionText, true, i, question.Type);
                _tabData.Add(data);
                tab.Dock = DockStyle.Fill;
                tab.UpdateButtonEvent += (s, e) => TabDone(data, WriteTab(question, tab));
                tab.SkipButtonEvent += (s, e) => TabDone(data, data.Skipped = true);
                var page = new TabPage(string.IsNullOrEmpty(question.QuestionText) ? question.Type.ToString() : question.QuestionText);
                page.Controls.Add(tab);
                _tabs.TabPages.Add(page);
            }
        }

        /// <summary>The number of tabs, one for each question that can update the Family File.</summary>
        public int TabCount => _tabs.TabPages.Count;

        private static bool IsSingleSection(EQResponseType type)
        {
            return type == EQResponseType.PatientName || type == EQResponseType.PatientAddress || type == EQResponseType.PatientPhone || type == EQResponseType.RespPartyName;
        }

        private static bool IsBrief(EQResponseType type)
        {
            return type == EQResponseType.PatientBrief || type == EQResponseType.PatientBriefOtherGender || type == EQResponseType.RespPartyBrief || type == EQResponseType.RespPartyBriefOtherGender;
        }

        private UpdatePatientInfoTabBase CreateTab(Question question)
        {
            if (question is QuestionInsurance insurance && IsInsurance(insurance.Type))
                return CreateInsuranceTab(insurance);
            if (question is QuestionPatient answers)
            {
                var tab = new UpdateResponsiblePartyInfo(IsSingleSection(answers.Type) ? EQResponseType.RespPartyName : answers.Type);
                tab.UpdatedPatient(_patient);
                tab.Patient = _patient;
                LoadFamilyMember(tab, answers, _patient);
                tab.ComboSelectedItemChangedEvent += (s, e) => LoadFamilyMember(tab, answers, e.Patient);
                return tab;
            }
            if (question is QuestionHealthHistory alerts)
            {
                var tab = new UpdatePatientInfoMedAlerts();
                tab.UpdatePatientInfoMedAlertsControl.patient = _patient;
                tab.LoadDataGridView(alerts.LoadDataGridViewBindingSource());
                return tab;
            }
            if (question is QuestionMedications medications)
            {
                var tab = new UpdatePatientInfoMedications();
                tab.UpdatePatientInfoMedicationsControl.patient = _patient;
                tab.LoadDataGridView(medications.LoadDataGridViewBindingSource());
                return tab;
            }
            return null;
        }

        /// <summary>Loads the question's answers beside the same question filled from the family member's record.</summary>
        private static void LoadFamilyMember(UpdateResponsiblePartyInfo tab, QuestionPatient answers, Patient member)
        {
            var record = (QuestionPatient)Question.CreateQuestion(answers.Type);
            if (record is QuestionResponsibleParty party)
                party.AddDefaultPatientValues(member, true);
            else if (member != null)
                record.AddDefaultPatientValues(member);
            if (IsSingleSection(answers.Type))
            {
                switch (answers.Type)
                {
                    case EQResponseType.PatientAddress:
                        tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceAddress(), record.LoadDataGridViewBindingSourceAddress());
                        break;
                    case EQResponseType.PatientPhone:
                        tab.LoadDataGridView(answers.LoadDataGridViewBindingSourcePhone(), record.LoadDataGridViewBindingSourcePhone());
                        break;
                    default:
                        tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceName(), record.LoadDataGridViewBindingSourceName());
                        break;
                }
            }
            else if (IsBrief(answers.Type))
                tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceBrief1(), record.LoadDataGridViewBindingSourceBrief1(),
                    answers.LoadDataGridViewBindingSourceBrief2(), record.LoadDataGridViewBindingSourceBrief2());
            else
                tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceAll1(), record.LoadDataGridViewBindingSourceAll1(),
                    answers.LoadDataGridViewBindingSourceAll2(), record.LoadDataGridViewBindingSourceAll2());
        }

        private bool WriteTab(Question question, UpdatePatientInfoTabBase tab)
        {
            string errorText;
            bool written;
            if (tab is UpdateResponsiblePartyInfo party)
                written = WritePatient(party, out errorText);
            else if (IsInsurance(question.Type))
                written = WriteInsurance(question.Type, tab, out errorText);
            else if (tab is UpdatePatientInfoMedAlerts medAlerts)
                written = WriteMedAlerts(medAlerts, out errorText);
            else
                written = WriteMedications(((UpdatePatientInfoMedications)tab).UpdatePatientInfoMedicationsControl, out errorText);
            if (!written && !string.IsNullOrEmpty(errorText))
                MessageBox.Show(this, errorText, "Update Patient Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return written;
        }

        /// <summary>Writes the Family File grids' values (column 0 the field, column 3 the value) to the family member chosen in the tab.</summary>
        private bool WritePatient(UpdateResponsiblePartyInfo tab, out string errorText)
        {
            errorText = string.Empty;
            Patient target = tab.GetUpdatePatient();
            if (target == null || !target.IsValid)
            {
                errorText = "Select the family member whose Family File information is to be updated.";
                return false;
            }
            var grids = new List<DataGridView> { tab.BasicDataUpdatePatientInfoControl.DataGridViewFamFile };
            if (tab.ContactDataUpdatePatientInfoControl.Visible)
                grids.Add(tab.ContactDataUpdatePatientInfoControl.DataGridViewFamFile);
            foreach (DataGridView grid in grids)
            {
                grid.EndEdit();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    short field = Convert.ToInt16(row.Cells[0].Value);
                    string value;
                    if (!UpdatePatientInfoControl.ValidateField(field, Convert.ToString(row.Cells[3].Value) ?? string.Empty, out value, out errorText))
                        return false;
                    SetField(target, field, value);
                }
            }
            DBOpResult result = target.DbUpdateDemographics();
            if (!result.OperationSuccessful)
            {
                errorText = "Cannot update the patient's Family File information.";
                return false;
            }
            tab.UpdatedPatient(target);
            return true;
        }

        /// <summary>Sets the patient's field for a Family File row: the patient question's field ids, or the responsible party's.</summary>
        internal static void SetField(Patient patient, short field, string value)
        {
            switch (field)
            {
                case (short)QuestionPatient.ResponseType.LastName:
                case (short)EQNewPatientInfoTypes.last:
                    patient.LastName = value;
                    break;
                case (short)QuestionPatient.ResponseType.FirstName:
                case (short)EQNewPatientInfoTypes.first:
                    patient.FirstName = value;
                    break;
                case (short)QuestionPatient.ResponseType.MI:
                case (short)EQNewPatientInfoTypes.mi:
                    patient.MiddleName = value;
                    break;
                case (short)QuestionPatient.ResponseType.SSN:
                case (short)EQNewPatientInfoTypes.SSN:
                    patient.ActualSSN = value.StripSSN();
                    break;
                case (short)QuestionPatient.ResponseType.BDay:
                case (short)EQNewPatientInfoTypes.BDay:
                    patient.BirthDate = string.IsNullOrEmpty(value) ? DateTime.MinValue : value.FormatDate();
                    break;
                case (short)QuestionPatient.ResponseType.Email:
                case (short)EQNewPatientInfoTypes.Email:
                    patient.Email_Address = value;
                    break;
                case (short)QuestionPatient.ResponseType.Street1:
                case (short)EQNewPatientInfoTypes.Street1:
                    patient.Address.Street = value;
                    break;
                case (short)QuestionPatient.ResponseType.Street2:
                case (short)EQNewPatientInfoTypes.Street2:
                    patient.Address.Street2 = value;
                    break;
                case (short)QuestionPatient.ResponseType.City:
                case (short)EQNewPatientInfoTypes.City:
                    patient.Address.City = value;
                    break;
                case (short)QuestionPatient.ResponseType.State:
                case (short)EQNewPatientInfoTypes.State_prov:
                    patient.Address.State = value;
                    break;
                case (short)QuestionPatient.ResponseType.Zip:
                case (short)EQNewPatientInfoTypes.Zip:
                    patient.Address.Zip = value;
                    break;
                case (short)QuestionPatient.ResponseType.HomePhone:
                case (short)EQNewPatientInfoTypes.Ph_H:
                    patient.HomePhone = value.StripPhone();
                    break;
                case (short)QuestionPatient.ResponseType.WorkPhone:
                case (short)EQNewPatientInfoTypes.Ph_W:
                    patient.WorkPhone = value.StripPhone();
                    break;
                case (short)QuestionPatient.ResponseType.Mobile:
                case (short)EQNewPatientInfoTypes.Ph_C:
                    patient.MobilePhone = value.StripPhone();
                    break;
                case (short)QuestionPatient.ResponseType.Other:
                case (short)EQNewPatientInfoTypes.Ph_O:
                    patient.OtherPhone = value.StripPhone();
                    break;
            }
        }

        /// <summary>Adds the medications copied in this session to the patient's health history (a new medication item when none has the name).</summary>
        private bool WriteMedications(UpdatePatientInfoMedicationsControl control, out string errorText)
        {
            errorText = string.Empty;
            List<HealthHistItemRecord> known = HealthHistItemRecord.LoadByType(HHTYPE.Medication).ToList();
            foreach (HealthHistoryListItem item in control.CurrentItems().Where(i => i.HasChanged))
            {
                HealthHistItemRecord record = known.FirstOrDefault(r => string.Equals(r.Description?.Trim(), item.Name.Trim(), StringComparison.OrdinalIgnoreCase));
                if (record == null)
                {
                    record = new HealthHistItemRecord(HHTYPE.Medication, item.Name.Trim(), true, false, false, false, 0);
                    if (!record.Insert())
                    {
                        errorText = "Cannot add the medication \"" + item.Name + "\".";
                        return false;
                    }
                    known.Add(record);
                }
                if (!new HealthHistLinkRecord(_patient.PatientId, record.Itemid, DateTime.Now, false, false, string.Empty).Insert())
                {
                    errorText = "Cannot add the medication \"" + item.Name + "\" to the patient's health history.";
                    return false;
                }
                item.HasChanged = false;
            }
            control.LoadMedicationsGrid();
            return true;
        }

        /// <summary>Adds the medical alerts copied in this session to the patient's health history.</summary>
        private bool WriteMedAlerts(UpdatePatientInfoMedAlerts tab, out string errorText)
        {
            errorText = string.Empty;
            foreach (HealthHistoryListItem item in tab.UpdatePatientInfoMedAlertsControl.CurrentlyAssignedMedAlerts().Where(i => i.HasChanged))
            {
                if (!new HealthHistLinkRecord(_patient.PatientId, item.Id, DateTime.Now, false, false, string.Empty).Insert())
                {
                    errorText = "Cannot add the medical alert \"" + item.Name + "\" to the patient's health history.";
                    return false;
                }
                item.HasChanged = false;
            }
            tab.ReloadFamFileDataGridView();
            return true;
        }

        /// <summary>Marks the tab done; once every tab is updated or skipped the response set records that the patient was updated.</summary>
        private void TabDone(UpdatePatientInfoTabData data, bool done)
        {
            if (!done)
                return;
            data.NeedsUpdate = false;
            if (_tabData.All(t => !t.NeedsUpdate))
            {
                _responseSet.PatientInfoHasUpdated = true;
                _responseSet.Update();
                DialogResult = DialogResult.OK;
            }
        }

        public static void ShowUpdatePatientInfoFormEx(Patient patient, ResponseSet responseSet)
        {
            if (patient == null || !patient.IsValid || responseSet == null)
                return;
            using (var form = new UpdatePatientInfoFormEx(patient, responseSet))
            {
                if (form.TabCount == 0)
                {
                    MessageBox.Show("This Questionnaire has no patient information that can be updated here.", "Questionnaires", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                form.ShowDialog();
            }
        }
    }
}
