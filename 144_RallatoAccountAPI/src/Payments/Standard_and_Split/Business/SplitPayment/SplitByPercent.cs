/*
 * Splits a payment across providers by setting each ProviderInfo's PaymentAmount in place. All
 * amounts are first reset to 0, and only providers with Include set and a positive Balance take
 * part. If the payment exceeds their combined balance, each gets its full balance. With a single
 * such provider, that provider gets the whole payment. Otherwise each gets a balance-proportional
 * share truncated to the cent, and leftover cents are added one at a time in list order.
 */
namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.SplitPayment
{
    using Rallato.AccountAPI.Payments.Business.SplitPayment;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Provides functionality to split a payment amount by percent.
    /// </summary>
    public class SplitByPercent
    {
        public void SetAmounts_Percent(decimal paymentAmount, List<ProviderInfo> providerList)
        {
            ClearPaymentAmounts(providerList);
            decimal totalProviderBalance = GetTotalProviderBalance(providerList);
 
            // Example: with balances 30 and 20 and a payment of 60, 60 exceeds 50, so the amounts
            // become 30 and 20, and the extra 10 is not placed on any provider in this list.
            if (totalProviderBalance < paymentAmount)
            {
                UpdateEachProviderPaymentAmountWithProviderBalance(providerList);
                return;
            }

            // At this point the payment is at most the total balance, so a single provider that
            // receives the whole payment never goes past its own balance.
            if(GetSelectedProviderCount(providerList) == 1)
            {
                UpdateOneProviderPaymentAmountWithAmount(providerList, paymentAmount);
                return;
            }

            var totalPaymentAmountToSplit = UpdateEachProviderPaymentAmountByPercent(paymentAmount, providerList, totalProviderBalance);
            
            // Example: with balances 1.00, 1.00 and 1.00 and a payment of 1.00, each share
            // 0.333... truncates to 0.33. The total is 0.99, leaving 0.01, which goes to the first
            // included provider (0.34).
            var remainingAmount = SplitPaymentHelper.TruncateDecimal(paymentAmount - totalPaymentAmountToSplit);
            if (remainingAmount > 0)
            {
                AssignRemainingAmountToProviderList(providerList, remainingAmount);
            }
        }

        private static decimal GetTotalProviderBalance(List<ProviderInfo> providerList)
        {
            return providerList
            .Where(pProvVector => pProvVector.Include && pProvVector.Balance > 0)
            .Sum(pProvVector => pProvVector.Balance);
        }

        private static int GetSelectedProviderCount(List<ProviderInfo> providerList)
        {
            return providerList.Count(pProvVector => pProvVector.Include && pProvVector.Balance > 0);
        }

        private static void ClearPaymentAmounts(List<ProviderInfo> providerList)
        {
            providerList.ToList().ForEach(c =>
            {
                c.PaymentAmount = 0;
            });
        }

        private decimal UpdateEachProviderPaymentAmountByPercent(decimal paymentAmount, List<ProviderInfo> providerList, decimal totalProviderBalance)
        {
            decimal totalPaymentAmount = 0;
            foreach (var provider in providerList)
            {
                if (!provider.Include)
                {
                    continue;
                }
                // Included providers with a zero or negative balance get a share of 0 or less and
                // are skipped, so their PaymentAmount stays 0.
                var paymentAmountForProvider = CalculateTruncatedPaymentPortionByPercent(paymentAmount, provider.Balance, totalProviderBalance);
                if (paymentAmountForProvider <= 0)
                {
                    continue;
                }
                provider.PaymentAmount = paymentAmountForProvider;
                totalPaymentAmount += provider.PaymentAmount;
            }
            return totalPaymentAmount;
        }

        private static void AssignRemainingAmountToProviderList(List<ProviderInfo> providerList, decimal remainingAmount)
        {
            foreach (var provider in providerList)
            {
                if (!provider.Include)
                {
                    continue;
                }
                var remainingBalanceToAssign = provider.Balance; 
                // Cents go in list order, and each provider is topped up to its Balance before the
                // next provider gets any.
                while (remainingAmount > 0 && provider.PaymentAmount < remainingBalanceToAssign)
                {
                    provider.PaymentAmount += 0.01m;
                    remainingAmount -= 0.01m;
                }
            }
        }

        private decimal CalculateTruncatedPaymentPortionByPercent(decimal paymentAmount, decimal providerBalance, decimal totalProviderBalance)
        {
            // A zero total can reach here when the payment is zero and no provider is eligible;
            // every share is then 0 instead of a division by zero.
            if (totalProviderBalance == 0)
            {
                return 0;
            }

            //Provider's Pre-filled value = Provider's outstanding balance * payment amount/ Total provider's outstanding balance
            //and then the value should be rounded down to the nearest cent.

            return SplitPaymentHelper.TruncateDecimal(providerBalance * paymentAmount / totalProviderBalance);
        }

        private void UpdateEachProviderPaymentAmountWithProviderBalance(List<ProviderInfo> providerList)
        {
            foreach (var provider in providerList)
            {
                if (provider.Include && provider.Balance > 0)
                {
                    provider.PaymentAmount = provider.Balance;
                }
            }
        }

        private void UpdateOneProviderPaymentAmountWithAmount(List<ProviderInfo> providerList, decimal amount)
        {
            // The break stops after the first eligible provider, which is the only one when called
            // from SetAmounts_Percent.
            foreach (var provider in providerList.Where(provider => provider.Include && provider.Balance > 0))
            {
                provider.PaymentAmount = amount;
                break;
            }
        }
    }
}
