namespace Rallato.AccountAPI.Payments.Standard_and_Split.Business.SplitPayment
{
    using Rallato.AccountAPI.Payments.Business.SplitPayment;
    using Rallato.Common.Finance;
    using Rallato.PORep.Finance;
    using Rallato.POAssist;
    using System;

    /// <summary>
    /// Allows sorting of lists by Last four characters of the provider ID.
    /// </summary>
    public class SplitPaymentHelper
    {
        /// <summary>
        /// Truncates input to two decimals.
        /// </summary>
        /// <param name="input">Decimal with three or more decimal points into two decimal point decimal.</param>
        /// <returns>Truncated value of input with two decimal points.</returns>
        public static decimal TruncateDecimal(decimal input)
        {
            // Scaling by 100 before truncating drops everything past the cent toward zero, so
            // 12.349 becomes 12.34 and -12.349 becomes -12.34.
            return Math.Truncate(input * 100) / 100;
        }
        
        /// <summary>
        /// Compares only the last four characters of each ID, or the whole ID when it is shorter,
        /// so IDs that end alike sort as equal. A null ID throws.
        /// </summary>
        public static int CompareProviders(string provId1, string provId2)
        {
            string temp1 = provId1.Substring(Math.Max(0, provId1.Length - 4));
            string temp2 = provId2.Substring(Math.Max(0, provId2.Length - 4));
            int result = string.Compare(temp1, temp2);

            return result;
        }
    }
}
