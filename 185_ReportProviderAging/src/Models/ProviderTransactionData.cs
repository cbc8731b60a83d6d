/*
 * Builds one provider's report row. The base class sums the given agings into currency strings and
 * totals the billed-to-insurance transactions, and this class adds the provider id and sorting by
 * it.
 */
using System;
using System.Xml.Serialization;

using Rallato.Common.Helpers;

namespace Report.ProviderAging.Models
{
    #region Classes.

    /// <summary>
    /// Class is displayed on a report in the Provider column.
    /// </summary>
    [XmlInclude(typeof(ProviderTotalsPercentageData))]
    [XmlInclude(typeof(ProviderTotalsData))]
    public class ProviderTransactionData : ReportPartData, IComparable<ProviderTransactionData>
    {
        #region Properties.

        public string ProviderId { get; set; }

        public string RecordTitle { get; set; }

        #endregion

        #region Constructors.

        public ProviderTransactionData()
        {
        }

        /// <summary>
        /// Record is created on a basis of IEnumerable of Transactions.
        /// </summary>
        /// <param name="providerId"> Provider ID. </param>
        public ProviderTransactionData(
            string providerId, 
            System.Collections.Generic.IEnumerable<Common.Services.Agings> agings, 
            System.Collections.Generic.IEnumerable<Models.Transaction> transactions)
            :base(agings, transactions)
        {
            ProviderId = providerId;

            // The two-argument base constructor passes no payment info, and All over an empty set
            // is true, so a zero billed amount comes back as "NA". This row shows a currency zero
            // instead, e.g. "$0.00" under an en-US culture.
            if (BilledToInsurance == "NA" || string.IsNullOrWhiteSpace(BilledToInsurance))
            {
                BilledToInsurance = default(decimal).ToString("c");
            }
        } // ProviderTransactionData()

        #endregion

        #region IComparable implementation.

        public int CompareTo(ProviderTransactionData other)
        {
            if (ReferenceEquals(this, other)) return 0;
            if (ReferenceEquals(null, other)) return 1;

            // A null other sorts before this row; otherwise the order follows NaturalComparer on
            // the provider ids.
            return new NaturalComparer().Compare(ProviderId, other.ProviderId);
        }

        #endregion
    }

    #endregion
}
