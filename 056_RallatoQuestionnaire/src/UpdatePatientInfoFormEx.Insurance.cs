using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;
using InsuranceCarrier = Rallato.POAssist.Insurance.InsuranceCarrier;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Questionnaire.QForms.TabControls;
using Rallato.Questionnaire.Questions;
using Rallato.Shared.Legacy;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// The insurance tabs of Update Patient Information. The subscriber picker lists the family's insureds of
    /// the question's kind (dental or medical) and "&lt;Attach a new plan&gt;"; the Family File side shows the
    /// insured picked (the subscriber, the employer and the carrier's plan), or the patient for a new plan.
    /// On Update the tab writes what was moved or typed (UpdateInsuranceAll / UpdateInsuranceBrief); a
    /// subscriber other than the patient's present one, or a new plan with the carrier picked, then becomes
    /// the patient's insured for the question's slot.
    /// </summary>
    public partial class UpdatePatientInfoFormEx
    {
        private static bool IsInsurance(EQResponseType type)
        {
            return type >= EQResponseType.PriDentInsAll && type <= EQResponseType.SecMedInsBrief;
        }

        private static bool IsInsuranceAll(EQResponseType type)
        {
            return type == EQResponseType.PriDentInsAll || type == EQResponseType.SecDentInsAll || type == EQResponseType.PriMedInsAll || type == EQResponseType.SecMedInsAll;
        }

        private static EInsuranceFindFlavor InsuranceFlavor(EQResponseType type)
        {
            return type >= EQResponseType.PriMedInsAll ? EInsuranceFindFlavor.MedicalCarrier : EInsuranceFindFlavor.DentalCarrier;
        }

        private UpdatePatientInfoTabBase CreateInsuranceTab(QuestionInsurance answers)
        {
            EInsuranceFindFlavor flavor = InsuranceFlavor(answers.Type);
            if (IsInsuranceAll(answers.Type))
            {
                var tab = new UpdatePatientInfoInsuranceAll();
                tab.SetInsuranceFindFlavor(flavor);
                tab.SetCurrentPatient(answers.Type, _patient);
                UpdatePatientInfoControlSubscriber subscriber = tab.UpdatePatientInfoControlSubscriber;
                subscriber.PopulateSubscriberCombobox(_patient, flavor);
                subscriber.SetSelectedPatientInCombobox(_patient, answers.Type);
                LoadInsuranceAll(tab, answers, subscriber.GetSelectedPatientFromCombobox());
                subscriber.ComboBoxSubscriberEvent += (s, e) => LoadInsuranceAll(tab, answers, subscriber.GetSelectedPatientFromCombobox());
                return tab;
            }
            var brief = new UpdatePatientInfoInsuranceBrief();
            brief.SetInsuranceFindFlavor(flavor);
            brief.SetCurrentPatient(answers.Type, _patient);
            UpdatePatientInfoControlSubscriber briefSubscriber = brief.UpdatePatientInfoControlSubscriber;
            briefSubscriber.PopulateSubscriberCombobox(_patient, flavor);
            briefSubscriber.SetSelectedPatientInCombobox(_patient, answers.Type);
            LoadInsuranceBrief(brief, answers, briefSubscriber.GetSelectedPatientFromCombobox());
            briefSubscriber.ComboBoxSubscriberEvent += (s, e) => LoadInsuranceBrief(brief, answers, briefSubscriber.GetSelectedPatientFromCombobox());
            return brief;
        }

        /// <summary>The Family File side: the insured picked, or (a new plan) the patient as the subscriber.</summary>
        private QuestionInsurance FamilyFileInsurance(QuestionInsurance answers, SubscriberInfo subscriberInfo)
        {
            var record = (QuestionInsurance)Question.CreateQuestion(answers.Type);
            record.AddDefaultPatientValues(_patient);
            if (subscriberInfo != null)
                record.AddSpecificPatientValues(subscriberInfo);
            else
                record.AddSpecificPatientValues(_patient);
            return record;
        }

        private void LoadInsuranceAll(UpdatePatientInfoInsuranceAll tab, QuestionInsurance answers, SubscriberInfo subscriberInfo)
        {
            QuestionInsurance record = FamilyFileInsurance(answers, subscriberInfo);
            tab.UpdatePatientInfoControlSearchEmployer.LeftTextboxText = answers.EmployerName;
            tab.UpdatePatientInfoControlSearchEmployer.RightTextboxText = record.EmployerName;
            tab.UpdatePatientInfoControlSearchInsurance.LeftTextboxText = answers.InsuranceName;
            tab.UpdatePatientInfoControlSearchInsurance.RightTextboxText = record.InsuranceName;
            tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceInsuranceSubscriberInfo(), record.LoadDataGridViewBindingSourceInsuranceSubscriberInfo(),
                answers.LoadDataGridViewBindingSourceInsuranceSubscriberEmployer(), record.LoadDataGridViewBindingSourceInsuranceSubscriberEmployer(),
                answers.LoadDataGridViewBindingSourceInsurancePlan(), record.LoadDataGridViewBindingSourceInsurancePlan());
        }

        private void LoadInsuranceBrief(UpdatePatientInfoInsuranceBrief tab, QuestionInsurance answers, SubscriberInfo subscriberInfo)
        {
            QuestionInsurance record = FamilyFileInsurance(answers, subscriberInfo);
            tab.UpdateTextboxes(answers.InsuranceName, record.InsuranceName);
            tab.LoadDataGridView(answers.LoadDataGridViewBindingSourceInsurancePlanBrief(), record.LoadDataGridViewBindingSourceInsurancePlanBrief());
        }

        /// <summary>Writes an insurance tab; the tab itself tells the user why it stopped (errorText stays empty).</summary>
        private bool WriteInsurance(EQResponseType type, UpdatePatientInfoTabBase tab, out string errorText)
        {
            errorText = string.Empty;
            UpdatePatientInfoControlSubscriber picker = tab.UpdatePatientInfoControlSubscriber;
            SubscriberInfo subscriberInfo = picker.GetSelectedPatientFromCombobox();
            var all = tab as UpdatePatientInfoInsuranceAll;
            InsuranceCarrier carrier = all != null ? all.SearchInsuranceCarrier : ((UpdatePatientInfoInsuranceBrief)tab).SearchInsuranceCarrier;
            Patient selectedPatient = new Patient(_patient.PatientId);
            int insuredId;
            bool newPlan = subscriberInfo == null;
            if (newPlan)
            {
                if (carrier == null || !carrier.IsValid)
                {
                    errorText = "Select the insurance carrier of the new plan.";
                    return false;
                }
                insuredId = UpdatePatInfoHelper.AttachNewPlan(selectedPatient, carrier.CarrierId, InsuranceFlavor(type) == EInsuranceFindFlavor.MedicalCarrier);
                if (insuredId == 0)
                {
                    errorText = "Cannot add the new insurance plan.";
                    return false;
                }
            }
            else
            {
                insuredId = subscriberInfo.InsuredID;
                if (carrier == null || !carrier.IsValid)
                {
                    int carrierId = new InsuredRecord(insuredId).CarrierId;
                    carrier = InsuranceFlavor(type) == EInsuranceFindFlavor.MedicalCarrier ? (InsuranceCarrier)new MedicalCarrier(carrierId) : new DentalCarrier(carrierId);
                }
            }
            Patient insSubscriber = newPlan ? new Patient(_patient.PatientId) : new Patient(subscriberInfo.PatID);
            int oldInsuredId = UpdatePatInfoHelper.SlotInsuredId(selectedPatient, type);
            string oldIdNum = UpdatePatInfoHelper.IdNum(oldInsuredId);
            bool written = all != null
                ? all.UpdateInsuranceAll(type, ref insSubscriber, ref carrier, insSubscriber, ref selectedPatient, insuredId, newPlan)
                : ((UpdatePatientInfoInsuranceBrief)tab).UpdateInsuranceBrief(type, ref insSubscriber, carrier, ref selectedPatient);
            if (!written)
            {
                if (newPlan)
                    UpdatePatInfoHelper.RemovePlan(insuredId);
                return false;
            }
            UpdatePatInfoHelper.LinkInsured(selectedPatient, type, insuredId, oldInsuredId, oldIdNum);
            return true;
        }
    }
}
