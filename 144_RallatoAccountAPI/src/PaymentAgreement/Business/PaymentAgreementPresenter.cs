/*
 * Holds what PaymentAgreementUseCase sets: whether to show saved cards, and the loaded card list.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public class PaymentAgreementPresenter : IPaymentAgreementPresenter
    {
        public bool DisplaySavedCards { get; set; }
        public List<CreditCardTokenData> SavedCards { get; set; }
    }
}
