/*
 * Carrier identity attached to a claim. The persistence constructor copies id, name, group and
 * group number from a transaction row. The empty constructor leaves 0 and null strings, and
 * Claim's default constructor uses it.
 */
using Report.InsuranceTransactionAnalysis.Data;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class InsuranceCarrier
    {
        #region Public Constructor

        public InsuranceCarrier()
        {
        }

        /// <summary>
        /// Persistence constructor
        /// </summary>
        /// <param name="record"></param>
        public InsuranceCarrier(TransactionPersistent record)
        {
            // Carrier columns come from the same row the owning Claim reads.
            Id = record.InsuranceId;
            Name = record.InsuranceName;
            Group = record.InsuranceGroup;
            GroupNumber = record.InsuranceGroupNumber;
        }

        #endregion

        #region Public Properties

        public int Id { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public string GroupNumber { get; set; }

        #endregion
    }
}
