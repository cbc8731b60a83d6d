/*
 * Holds procedure details copied from a transaction row: treatment area, additional-codes flag,
 * ADA code and description. The empty constructor leaves enum defaults and null strings.
 */
using Rallato.Common.Progress;
using Report.InsuranceTransactionAnalysis.Data;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class ProcedureCode
    {
        #region Public Constructor

        public ProcedureCode()
        {
        }

        /// <summary>
        /// Persistence constructor
        /// </summary>
        /// <param name="record"></param>
        public ProcedureCode(TransactionPersistent record)
        {
            TreatmentArea = record.TreatmentArea;
            AdditionalCodesFlag = record.AdditionalCodesFlag;
            ADACode = record.ADACode;
            // Description comes from the row's ADADescription column rather than from any general
            // description field.
            Description = record.ADADescription;
        }

        #endregion

        #region Public Properties

        public EProcedureTreatmentArea TreatmentArea { get; set; }

        public EAdditionalCodesFlag AdditionalCodesFlag { get; set; }

        public string ADACode { get; set; }
        
        public string Description { get; set; }

        #endregion
    }
}
