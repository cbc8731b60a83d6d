/*
 * Filters payment agreements into two lists: those paid down to a cent or less, and those with a
 * known card type and money to charge. For the charge list, each agreement is copied into a
 * PaymentAgreementToProcess with a formatted name and an AmountToCharge. Both methods are static
 * and keep the input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.Entities;

namespace Pelnero.Common.Services
{
    public class PaymentAgreementsService
    {
        public static List<IPaymentAgreementWithData> GetAgreementsWithNoBalance(
            List<IPaymentAgreementWithData> paymentAgreements)
        {
            // Any balance of 0.01 or below counts as settled, so 0.01, 0 and negative balances are
            // all returned.
            return paymentAgreements.Where(rec => rec.RemainingBalance <= .01m).ToList();
        }

        public static List<PaymentAgreementToProcess> GetAgreementsWithCreditCardsAndAmountsDue(
            List<IPaymentAgreementWithData> paymentAgreements)
        {
            var agreementsToProcess = new List<PaymentAgreementToProcess>();
            foreach (var paymentAgreement in paymentAgreements)
            {
                // A card type of 0 means no usable card, and the agreement is skipped before any
                // amount is checked.
                if (!CreditCardTypeKnown(paymentAgreement.CardType))
                {
                    continue;
                }

                var paymentAgreementToProcess = CreatePaymentAgreementToProcess(paymentAgreement);
                // Due today wins over past due. If an agreement is due today with AmountDue 50 and
                // AmtPastDue 20, it is charged 50, not 70. If AmountDue is 0, the past-due 20 is
                // charged instead. Agreements with neither amount are dropped.
                if (IsPaymentDueToday(paymentAgreement) && paymentAgreement.AmountDue > 0)
                {
                    paymentAgreementToProcess.AmountToCharge = paymentAgreement.AmountDue;
                    agreementsToProcess.Add(paymentAgreementToProcess);
                }
                else if (paymentAgreement.AmtPastDue > 0)
                {
                    paymentAgreementToProcess.AmountToCharge = paymentAgreement.AmtPastDue;
                    agreementsToProcess.Add(paymentAgreementToProcess);
                }
            }
            return agreementsToProcess;
        }

        private static bool CreditCardTypeKnown(int cardType)
        {
            return cardType != 0;
        }

        private static PaymentAgreementToProcess CreatePaymentAgreementToProcess(
            IPaymentAgreementWithData paymentAgreement)
        {
            return new PaymentAgreementToProcess
            {
                FirstName = paymentAgreement.Firstname,
                LastName = paymentAgreement.Lastname,
                LastFour = paymentAgreement.LastFour,
                Expiration = paymentAgreement.ExpirationDate,
                PaymentAmount = paymentAgreement.Paymentamt,
                AmountPastDue = paymentAgreement.AmtPastDue,
                AgreementId = paymentAgreement.AgreementId,
                Guarid = paymentAgreement.Guarid,
                Token = paymentAgreement.Token,
                Name_LFM = CreateName(paymentAgreement),
                DueDate = paymentAgreement.NextPaymentDate,
                CardType = paymentAgreement.CardType
            };
        }

        /// <summary>
        /// Builds "Last, First M. " with a trailing space; for example, L, F and M give "L, F M. ".
        /// An empty first name yields the last name alone and drops the middle initial too. A null
        /// name part makes Length throw.
        /// </summary>
        private static string CreateName(IPaymentAgreementWithData paymentAgreement)
        {
            var name = paymentAgreement.Lastname;
            if (paymentAgreement.Firstname.Length > 0)
            {
                name += ", " + paymentAgreement.Firstname + " ";
                if (paymentAgreement.Mi.Length > 0)
                {
                    name += paymentAgreement.Mi + ". ";
                }
            }
            return name;
        }

        private static bool IsPaymentDueToday(IPaymentAgreementWithData paymentAgreement)
        {
            // Compares calendar dates only, against the local DateTime.Today, so the time of day
            // on NextPaymentDate is ignored.
            return paymentAgreement.NextPaymentDate.Date == DateTime.Today;
        }
    }
}
