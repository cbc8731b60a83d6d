/*
 * Decides what happens when a user asks to text a payment request to a guarantor. Execute checks
 * enrollment through the request-to-pay service and a feature flag. When every check passes, it
 * builds a Patient for the guarantor, totals the family's aged balance less the insurance
 * estimate, gathers the family members, and passes that model to
 * SendPaymentRequestByTextPresenter. Otherwise it shows the enrollment prompt through
 * ShowRequestToPayEnrollPresenter. Both paths use the same injected command factory.
 */
using Pelnero.BillingStatements;
using Pelnero.Common.Entities;
using Rallato.Common;
using Rallato.POAssist;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Finance;
using Rallato.RequestToPay.Entities;
using FeatuerFlipperHelper;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;
using System.Linq;


namespace Rallato.RequestToPay
{
    public class SendPaymentRequestByTextUseCase
    {
        private readonly ISendPaymentRequestByTextWindow view;
        private readonly ICommandFactory commandFactory;
        private readonly IInsuranceEstimator insuranceEstimator;
        private readonly IRequestToPayService requestToPayService;
        private readonly IRequestToPayEnrollmentWindow requestToPayEnrollmentWindow;
        private readonly IPatientRecordDao patientRecordDao;

        public SendPaymentRequestByTextUseCase(ISendPaymentRequestByTextWindow view,
                        ICommandFactory commandFactory, 
                        IInsuranceEstimator insuranceEstimator, 
                        IRequestToPayService requestToPayService, 
                        IRequestToPayEnrollmentWindow requestToPayEnrollmentWindow, 
                        IPatientRecordDao patientRecordDao)
        {
            this.view = view;
            this.commandFactory = commandFactory;
            this.insuranceEstimator = insuranceEstimator;
            this.requestToPayService = requestToPayService;
            this.requestToPayEnrollmentWindow = requestToPayEnrollmentWindow;
            this.patientRecordDao = patientRecordDao;
        }

        public void Execute(int guarId)
        {
            if (Enrolled(guarId))
            {
                ShowRequestToPayDialog(guarId);
            }
            else
            {
                ShowPleaseEnrollDialog();
            }
        }

        private void ShowPleaseEnrollDialog()
        {
            var presenter = new ShowRequestToPayEnrollPresenter(requestToPayEnrollmentWindow, commandFactory);
            presenter.Present();
        }

        private bool Enrolled(int guarId)
        {

            var rtpSettings = requestToPayService.GetAccountSettings(guarId);
            // All three must hold: the TextToPayFeatureAvailable flag plus the enrolled and
            // enabled flags from the account settings. The settings are read before the flag is
            // tested, so the service is consulted even when the feature is off.
            return FeatureFlipperHelper.IsFeatureEnabled("TextToPayFeatureAvailable") && rtpSettings.TextToPayEnrolled && rtpSettings.TextToPayEnabled;
        }

        private void ShowRequestToPayDialog(int guarId)
        {
            // Built from guarId; the family portion and family list below are keyed on this
            // record's GuarantorId, while DataId keeps its PatientId.
            var guarPatient = new Patient(guarId);

            var model = BuildModel(guarPatient);

            var presenter = new SendPaymentRequestByTextPresenter(view, commandFactory);
            presenter.Present(model);
        }
        private SendPaymentRequestByTextModel BuildModel(Patient patientRecord)
        {
            // The home number comes from the patient's Address, while the mobile, work and other
            // numbers are read from the patient itself.
            return new SendPaymentRequestByTextModel
            {
                DataId = new RequestToPayDataId { PatientId = patientRecord.PatientId },
                GuarantorName = patientRecord.Name_FML,
                GuarantorFamilyPortion = GetFamilyPortion(patientRecord.GuarantorId),
                MobilePhoneNumber = patientRecord.MobilePhone,
                HomePhoneNumber = patientRecord.Address.Phone,
                WorkPhoneNumber = patientRecord.WorkPhone,
                OtherPhoneNumber = patientRecord.OtherPhone,
                FamilyList = GetFamilyList(patientRecord)
            };
        }
        private IEnumerable<Patient> GetFamilyList(Patient patientRecord)
        {
            var family = patientRecordDao.LoadFamily(patientRecord.GuarantorId);
            // Each member is rebuilt as a full Patient from its id so the presenter can read the
            // name and all four phones. Select is lazy, so these are created when the presenter's
            // ToList enumerates them.
            return family.Select(m => new Patient(m.PatientId));
        }
        private decimal GetFamilyPortion(int guarantorId)
        {
            var agingRecord = new AgingRecord(guarantorId);
            var insuranceCoverage = insuranceEstimator.GetInsuranceEstimate(guarantorId, true);
            // Sum of the four aging buckets minus estimated insurance coverage. For example, 100 +
            // 50 + 0 + 25 = 175 owed with 60 estimated gives 115. The result goes negative when
            // coverage exceeds the balance.
            return (agingRecord.Aging0to30 +
                    agingRecord.Aging31to60 +
                    agingRecord.Aging61to90 +
                    agingRecord.Aging91plus) - insuranceCoverage;
        }
    }
}
