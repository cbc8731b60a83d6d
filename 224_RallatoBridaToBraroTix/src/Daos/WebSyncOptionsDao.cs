/*
 * Builds WebSyncOptions from a fresh WebRscRecord keyed "-PR-" on each Load call. A nonzero
 * ApplyPaymentAgree turns on ApplyToPaymentAgreement, and both payment type numbers are cast to
 * short.
 */
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.Daos;
using RegFuncs = Rallato.Shared.Nondb.RegFuncs;

namespace Rallato.BridaTo.BraroTix.Daos
{
    public class WebSyncOptionsDao: IWebSyncOptionsDao
    {
        public WebSyncOptions Load()
        {
            WebRscRecord pr = new WebRscRecord("-PR-");

            var options = new WebSyncOptions
            {
                ApplyToPaymentAgreement = pr.ApplyPaymentAgree != 0,
                CreditCardPaymentType = (short)pr.CCPayType,
                AdjustmentPaymentType = (short)pr.CCCreditType,
            };

            return options;
        }
    }
}
