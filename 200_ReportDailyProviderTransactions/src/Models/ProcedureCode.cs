/*
 * Copies the procedure-code columns of a transaction row: treatment area, additional-codes flag,
 * ADA code, description and the difficult-procedure flag.
 */
using System;
using Rallato.Common.Progress;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class ProcedureCode
    {
        public ProcedureCode()
        { }

        public ProcedureCode(TransactionPersistent record)
        {
            if(record == null)
                throw new ArgumentNullException(nameof(record));

            TreatmentArea = record.TreatmentArea;
            AdditionalCodesFlag = record.AdditionalCodesFlag;
            ADACode = record.ADACode;
            // The property names differ from the record's: Description comes from ADADescription
            // and IsDifficult from DifficultProcedure.
            Description = record.ADADescription;
            IsDifficult = record.DifficultProcedure;
        }

        public EProcedureTreatmentArea TreatmentArea { get; set; }
        public EAdditionalCodesFlag AdditionalCodesFlag { get; set; }
        public string ADACode { get; set; }
        public string Description { get; set; }
        public bool IsDifficult { get; set;}
    }
}
