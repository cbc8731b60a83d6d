using System;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Report.NewPatientSummary.Data;

namespace Report.NewPatientSummary.Models
{
    /// <summary>
    /// Model representing a transaction
    /// </summary>
    public class Transaction
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="Transaction"/> class.
        /// </summary>
        public Transaction()
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Transaction"/> class from persistent 
        /// version
        /// </summary>
        /// <param name="record">A persistent transaction</param>
        public Transaction(TransactionPersistent record)
        {
            // A null record is rejected here, before CloneHelper.ShallowClone reads it.
            if (record == null)
            {
                throw new ArgumentNullException(nameof(record));
            }
            
            // Values are matched onto this object through ShallowClone, so a property renamed on
            // either class silently stops being copied.
            CloneHelper.ShallowClone(record, this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the procedure identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets the procedure amount
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets the statement class of this procedure
        /// </summary>
        public EProcLogClass ProcLogClass { get; set; }

        /// <summary>
        /// Gets the chart status of the procedure
        /// </summary>
        public EChartStatus ChartStatus { get; set; }
        #endregion
    }
}
