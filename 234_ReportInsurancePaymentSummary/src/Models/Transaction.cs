/*
 * One payment line read from a persisted record. It holds the check number, amount, procedure
 * date, pre-authorization status and raw surface bytes, plus a claim built from the same record.
 * The surface bytes are decoded as ASCII into Description, with NUL padding trimmed from both
 * ends.
 */
using System;
using System.Text;
using Rallato.Common.Progress;
using Report.InsurancePaymentSummary.Data;

namespace Report.InsurancePaymentSummary.Models
{
    public class Transaction
    {
        public Transaction()
        {
            Claim = new Claim();
        }


        public Transaction(InsurancePaymentPersistent record)
        {
            Claim = new Claim(record);
            Check = record.CheckNumber;
            Amount = record.Amount;
            ProcedureDate = record.ProcedureDate;
            AuthStatus = record.AuthStatus;
            SurfaceString = record.SurfaceString;
            // A fixed-width buffer padded with zero bytes yields only its text. GetString throws
            // if SurfaceString is null, so the record must always carry a byte array.
            Description = Encoding.ASCII.GetString(record.SurfaceString).Trim('\0');
        }

        public decimal Amount { get; set; }
        public DateTime ProcedureDate { get; set; }
        public EPreAuthStatus AuthStatus { get; set; }
        public byte[] SurfaceString { get; set; }
        public string Description { get; set; }
        public string Check { get; set; }

        public Claim Claim { get; set; }
    }
}
