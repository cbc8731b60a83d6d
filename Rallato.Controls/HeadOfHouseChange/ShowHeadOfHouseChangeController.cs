using Pelnero.Common.Entities;
using Rallato.Common;
using Brivino.Core;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.TokenizeCreditCard;

namespace Rallato.Controls.HeadOfHouseChange
{
    /// <summary>
    /// Run when a family's head of household (guarantor) changes (278's ShowHeadOfHouseChangeWarning):
    /// the payment agreements and saved cards stay with the former guarantor, so their count is shown
    /// as a warning; nothing is shown when the former guarantor has neither.
    /// </summary>
    public class ShowHeadOfHouseChangeController
    {
        public static IFactory<ShowHeadOfHouseChangeController> Factory { get; set; }

        private readonly IPaymentAgreementDao paymentAgreementDao;
        private readonly ICreditCardTokenDao creditCardTokenDao;
        private readonly IShowHeadOfHouseChangeView view;
        private readonly IPatientDao patientDao;

        public ShowHeadOfHouseChangeController(IPaymentAgreementDao paymentAgreementDao, ICreditCardTokenDao creditCardTokenDao,
            IShowHeadOfHouseChangeView view, IPatientDao patientDao)
        {
            this.paymentAgreementDao = paymentAgreementDao;
            this.creditCardTokenDao = creditCardTokenDao;
            this.view = view;
            this.patientDao = patientDao;
        }

        /// <summary>Returns whether the warning was shown.</summary>
        public bool Execute(int oldGuarId, int newGuarId)
        {
            if (oldGuarId == newGuarId)
            {
                return false;
            }
            var oldGuarantor = new DorroRixDataId { PatientId = oldGuarId };
            int agreements = paymentAgreementDao.Load(oldGuarId).Count;
            int cards = creditCardTokenDao.LoadActiveCards(oldGuarantor).Count;
            if (agreements == 0 && cards == 0)
            {
                return false;
            }
            view.ShowWarning(patientDao.GetPatientData(oldGuarantor).PatientName,
                patientDao.GetPatientData(new DorroRixDataId { PatientId = newGuarId }).PatientName, agreements, cards);
            return true;
        }
    }

    public interface IShowHeadOfHouseChangeView
    {
        void ShowWarning(string oldGuarantorName, string newGuarantorName, int paymentAgreementCount, int savedCardCount);
    }
}
