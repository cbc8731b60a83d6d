/*
 * Builds PaymentViewModel instances from a PaymentModel whose flags come from the practice's
 * DorroRix activation and the POS feature flipper, both read again on every call. The three
 * Execute methods differ in what else the model gets: nothing, the active saved cards for the
 * given data id, or a loaded existing payment plus whether its POS provider is enabled.
 * GetExistingPayment returns null until ExecuteForExistingPayment has run.
 */
using System;
using System.Collections.Generic;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.DataAccess;
using Pelnero.Finance.Core;
using Pelnero.Finance.Presentation;
using Rallato.Common;
using FeatuerFlipperHelper;
using Brivino.Core.Entities;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;

namespace Rallato.AccountAPI.Payment.Standard_and_Split.Business
{
    /// <summary>
    /// Builds the payment dialog's view model from DorroRix activation, feature flags and any
    /// saved cards. For an existing payment it also keeps that payment for GetExistingPayment.
    /// </summary>
    public class PaymentUseCase
    {
        #region Fields

        private readonly IDorroRixmentDao paymentDao;
        private readonly ICreditCardTokenDao creditCardTokenDao;
        /// <summary>
        /// May be null; it is passed to PaymentModel unchanged.
        /// </summary>
        private ITime time;
        /// <summary>
        /// Null until ExecuteForExistingPayment loads a payment, and replaced by each later
        /// successful call.
        /// </summary>
        private DorroRixment existingPayment;
        private readonly IPosFeatureFlipperService featureFlipperService;

        #endregion

        #region Constructors

        public PaymentUseCase(IDorroRixmentDao paymentDao, ICreditCardTokenDao creditCardTokenDao, ITime time = null)
        {
            // The feature flipper comes from its factory here, so the caller cannot supply one.
            featureFlipperService = FeatureFlipperService.Factory.Make();

            this.paymentDao = paymentDao;
            this.creditCardTokenDao = creditCardTokenDao;
            this.time = time;
        }

        #endregion

        #region Public Methods

        public PaymentViewModel Execute()
        {
            return BuildViewModel(new PaymentModel(GetIsDorroRixEnabled(), featureFlipperService.IsDorroRixVoidFeatureAvailable()
                , featureFlipperService.IsDorroRixRefundFeatureAvailable()
                , featureFlipperService.IsDorroRixSaveCardFeatureAvailable()
                , featureFlipperService.IsDorroRixReprintFeatureAvailable(), time));
        }

        public PaymentViewModel ExecuteForNewPayment(IDataId dataId)
        {
            // Cards come from creditCardTokenDao for whatever id the caller placed in dataId.
            List<CreditCardTokenData> activeCreditCardData = creditCardTokenDao.LoadActiveCards(dataId);
            return BuildViewModel(new PaymentModel(GetIsDorroRixEnabled(), featureFlipperService.IsDorroRixVoidFeatureAvailable()
                , featureFlipperService.IsDorroRixRefundFeatureAvailable()
                , featureFlipperService.IsDorroRixSaveCardFeatureAvailable()
                , featureFlipperService.IsDorroRixReprintFeatureAvailable(), activeCreditCardData, time));
        }

        public virtual PaymentViewModel ExecuteForExistingPayment(IDataId dataId)
        {
            if (!(dataId is DorroRixDataId paymentDataId))
            {
                // Any id type other than DorroRixDataId is rejected with an exception, unlike
                // PaymentDao.LoadPayment, which returns an empty payment.
                throw new Exception("Invalid record id");
            }

            // If loading throws, existingPayment keeps its earlier value.
            existingPayment = paymentDao.LoadDorroRixment(paymentDataId.PaymentRecordId);
            // A payment with no card receipt is treated as PosProvider.Unassigned when the flag check
            // for the provider runs.
            var posProvider = existingPayment.CreditCardReceipt?.PosProvider ?? PosProvider.Unassigned;

            return BuildViewModel(new PaymentModel(existingPayment, GetIsDorroRixEnabled(), featureFlipperService.IsDorroRixVoidFeatureAvailable()
                , featureFlipperService.IsDorroRixRefundFeatureAvailable()
                , featureFlipperService.IsDorroRixSaveCardFeatureAvailable()
                , featureFlipperService.IsDorroRixReprintFeatureAvailable()
                , featureFlipperService.PosProviderIs(posProvider)
                , time));
        }

        #endregion

        private bool GetIsDorroRixEnabled()
        {
            // DorroRix counts as on only when the practice has activated it and its feature flag
            // is on as well.
            return OptionsDao.Factory.Make().IsDorroRixActivated && featureFlipperService.IsDorroRixFeatureAvailable();
        }

        protected static PaymentViewModel BuildViewModel(PaymentModel model)
        {
            return new PaymentViewModel(model);
        }

        public DorroRixment GetExistingPayment()
        {
            return existingPayment;
        }
    }
}
