/*
 * Defines a presenter contract that exposes saved card token data and whether to display it.
 */
using Brivino.Pos.Entities;
using System.Collections.Generic;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public interface IPaymentAgreementPresenter
    {
        bool DisplaySavedCards { get; set; }
        List<CreditCardTokenData> SavedCards { get; set; }
    }
}
