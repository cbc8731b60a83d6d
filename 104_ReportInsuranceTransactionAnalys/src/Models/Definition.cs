/*
 * Wraps an adjustment description. The persistence constructor copies the row's
 * AdjustmentDescription; the default constructor leaves it null.
 */
using Report.InsuranceTransactionAnalysis.Data;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class Definition
    {
        #region Public Constructor

        public Definition()
        {
        }

        /// <summary>
        /// Persistence constructor
        /// </summary>
        /// <param name="record"></param>
        public Definition(TransactionPersistent record)
        {
            Description = record.AdjustmentDescription;
        }

        #endregion

        #region Public Properties

        public string Description { get; set; }

        #endregion
    }
}
