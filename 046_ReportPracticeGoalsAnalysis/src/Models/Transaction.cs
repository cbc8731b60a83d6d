/*
 * Report model built by copying the four values of a TransactionPersistent row; the parameterless
 * constructor leaves them at their defaults.
 */
using Report.Common.Models;
using Report.PracticeGoalsAnalysis.Data;
using System;
using TransactionPersistent = Report.PracticeGoalsAnalysis.Data.TransactionPersistent;

namespace Report.PracticeGoalsAnalysis.Models
{
    public class Transaction : IProduction
    {
        public Transaction()
        {
            //parameterless for serialization
        }

        public Transaction(TransactionPersistent record)
        {
            EntryDate = record.EntryDate;
            ProcedureDate = record.ProcedureDate;
            Amount = record.Amount;
            Provider = record.Provider;
        }

        public DateTime EntryDate { get; set; }

        public DateTime ProcedureDate { get; set; }

        /// <summary>
        /// Reachable only through IProduction: the flag picks the procedure date over the entry
        /// date, the same choice the SQL filter makes with UseProcedureDate.
        /// </summary>
        DateTime IProduction.GetDate(bool useProcedureDate) => useProcedureDate ? ProcedureDate : EntryDate;

        public decimal Amount { get; set; }

        public string Provider { get; set; }
    }
}
