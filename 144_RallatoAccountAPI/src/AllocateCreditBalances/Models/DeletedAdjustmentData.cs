/*
 * A read-only snapshot of an adjustment record's date, amount, patient, guarantor and provider,
 * copied when it is constructed.
 */
using System;
using Rallato.PORep.Finance;

namespace Rallato.AccountAPI.AllocateCreditBalances.Models
{
    public class DeletedAdjustmentData
    {
        #region Public Properties
        public DateTime AdjustmentDate { get; }
        public decimal Amount { get; }
        public string ProviderId { get; }
        public int PatientId { get; }
        public int GuarId { get; }
        #endregion

        #region Constructor
        public DeletedAdjustmentData(AdjustmentRecord adjRec)
        {
            AdjustmentDate = adjRec.Date;
            Amount         = adjRec.Amount;
            PatientId      = adjRec.PatId;
            GuarId         = adjRec.GuarId;
            ProviderId     = adjRec.ProviderId;
        }
        #endregion
    }
}
