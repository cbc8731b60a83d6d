/*
 * Decides whether the payment agreement screen shows saved credit cards for a given data id and,
 * if so, loads them into the presenter. Cards are loaded only when the DorroRix option is on and
 * the feature flag allows it. Every other outcome, including an exception, sets DisplaySavedCards
 * to false.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.TokenizeCreditCard;
using System;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public class PaymentAgreementUseCase
    {
        private readonly IPosFeatureFlipperService featureFlipperService;
        private readonly IPaymentAgreementPresenter paymentAgreementPresenter;
        private readonly ICreditCardTokenDao creditCardTokenDao;
        private readonly IOptionsDao optionsDao;
        private readonly ILog log = Logging.MakeLogger(typeof(PaymentAgreementUseCase));

        public PaymentAgreementUseCase(IPaymentAgreementPresenter paymentAgreementPresenter,
            IOptionsDao optionsDao,
            ICreditCardTokenDao creditCardTokenDao,
            IPosFeatureFlipperService featureFlipperService)
        {
            this.paymentAgreementPresenter = paymentAgreementPresenter;
            this.optionsDao = optionsDao;
            this.creditCardTokenDao = creditCardTokenDao;
            this.featureFlipperService = featureFlipperService;
        }

        /// <summary>
        /// Results go out only through the presenter; callers read DisplaySavedCards afterwards.
        /// </summary>
        public void Execute(IDataId dataId)
        {
            try
            {
                // Short-circuit: the feature flag is queried only when IsDorroRixActivated is
                // true.
                if (optionsDao.IsDorroRixActivated && featureFlipperService.IsDorroRixPaymentAgreementFeatureAvailable())
                {
                    // If this throws, the assignment never happens and the catch sets
                    // DisplaySavedCards to false instead.
                    paymentAgreementPresenter.SavedCards = creditCardTokenDao.LoadActiveCards(dataId);
                    paymentAgreementPresenter.DisplaySavedCards = true;
                }
                else
                {
                    // SavedCards is left as it was here, so readers should check DisplaySavedCards
                    // before using it.
                    paymentAgreementPresenter.DisplaySavedCards = false;
                }
            }
            catch (Exception e)
            {
                // Failures in the option read, the flag check or the card load are logged and
                // swallowed, and the presenter falls back to not showing cards.
                log.Error("Unable to load cards from the Pelnero database", e);
                paymentAgreementPresenter.DisplaySavedCards = false;
            }
        }
    }
}
