namespace Pelnero.DataAccess.Faircom
{
    using System;

    using Pelnero.Common.DataAccess;
    using Rallato.Persist.Common;
    using Rallato.PORep.Finance;
    using Rallato.Shared.Legacy;
    using FeatuerFlipperHelper;

    /// <summary>
    /// Handles saving of PaymentAgreement Payments
    /// </summary>
    public class PaymentAgreementPaymentDao : IPaymentAgreementPaymentDao
    {
        /// <summary>
        /// Detaches a payment from its agreement; payments not applied to one are left untouched
        /// and not saved.
        /// </summary>
        public void ClearPaymentFromPaymentAgreement(IConnection connection, int paymentId)
        {
            PaymentRecord pr = new PaymentRecord(paymentId, connection);
            if (pr.ApplyToPaymentAgreement)
            {
                pr.ApplyToPaymentAgreement = false;
                // The Totals flag decides whether the update goes through the stored-procedure
                // path with the logged-in user id or the plain update with an empty user.
                bool isFlag = FeatureFlipperHelper.IsFeatureEnabled("Totals"); // check with our flipper

                if (isFlag)
                { //flag True
                    Console.WriteLine("[T] Stored Procedure used to edit payment.");
                    pr.Update(connection, true, Password.GetLoggedUserId()); // plug in param for stored procedure service
                }
                else
                {
                    pr.Update(connection, false, ""); // flag functionality false. Skip SP
                }
            }
            
        }

    }
}
