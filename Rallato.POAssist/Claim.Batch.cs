using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.PORep.Production;

namespace Rallato.POAssist
{
    /// <summary>
    /// What 144's batch insurance payment and find-claim lists (AccountManager) read of a claim:
    /// the claim lists of a guarantor or a carrier, status, dates, totals, the insurance payments
    /// posted to it, and the deductible type of its procedures.
    /// </summary>
    public partial class Claim
    {
        private Claim(ClaimRecord claimRecord, IConnection con)
        {
            record = claimRecord;
            connection = con;
            Procedures = LoadProcedures(Connection);
        }

        /// <summary>The guarantor's claims (not pre-authorizations) that are not paid.</summary>
        public static List<Claim> LoadUnpaidClaimsByGuarID(int guarId)
        {
            return ClaimRecord.SelectByGuarIdAndNotStatus(guarId, EClaimStatus.Paid).Select(r => new Claim(r, null)).ToList();
        }

        /// <summary>The guarantor's paid claims sent on or after the date.</summary>
        public static List<Claim> LoadPaidClaimsByGuarIDAndDate(int guarId, DateTime fromDate)
        {
            return ClaimRecord.SelectByGuarIdAndStatusAndDate(guarId, EClaimStatus.Paid, fromDate).Select(r => new Claim(r, null)).ToList();
        }

        /// <summary>The carrier's claims (not pre-authorizations) that are not paid.</summary>
        public static List<Claim> LoadUnpaidClaimsByInsID(IConnection con, int insId)
        {
            return ClaimRecord.SelectByInsIdAndNotStatus(con, insId, EClaimStatus.Paid).Select(r => new Claim(r, con)).ToList();
        }

        /// <summary>The carrier's paid claims sent on or after the date.</summary>
        public static List<Claim> LoadPaidClaimsByInsIDAndDate(IConnection con, int insId, DateTime fromDate)
        {
            return ClaimRecord.SelectByInsIdAndStatusAndDate(con, insId, EClaimStatus.Paid, fromDate).Select(r => new Claim(r, con)).ToList();
        }

        public EClaimStatus Status => record.Status;
        public EClaimSentStatus SentStatus => record.SentStatus;
        public int SecInsID => record.SecInsID;
        public DateTime DateSent => record.DateSent;
        public DateTime DateReceived => record.DateReceived;
        public decimal TotalEstimate => record.TotalEstimate;
        public decimal TotalPaid => record.TotalReceived;
        public decimal TotalChgAdjustment => record.TotalChgAdjusted;
        public decimal TotalPayAdjustment => record.TotalPayAdjusted;
        public bool PartiallyPaid => record.PartiallyPaid;

        public Patient Patient => new Patient(record.PatientId);
        public Patient Subscriber => new Patient(record.InsPartyId);

        /// <summary>
        /// The sum and count of the insurance payments posted to this claim that match the batch:
        /// its date (none: any date), check number and bank number (empty: any).
        /// </summary>
        public decimal GetPaymentSumForBatchFilter(DateTime date, string checkNum, string bankNum, out int count)
        {
            var payments = Rallato.PORep.Finance.InsPaymentRecord.LoadByClaimId(Connection, record.ClaimId)
                .Where(p => date == DateTime.MinValue || p.Date.Date == date.Date)
                .Where(p => string.IsNullOrEmpty(checkNum) || string.Equals((p.CheckNumber ?? string.Empty).Trim(), checkNum.Trim(), StringComparison.OrdinalIgnoreCase))
                .Where(p => string.IsNullOrEmpty(bankNum) || string.Equals(p.BankNumber().Trim(), bankNum.Trim(), StringComparison.OrdinalIgnoreCase))
                .ToList();
            count = payments.Count;
            return payments.Sum(p => p.Amount);
        }

        /// <summary>
        /// The deductible type of a procedure of this claim: the coverage row of the claim's carrier
        /// whose code range holds the procedure's code (none: standard).
        /// </summary>
        public EDeductibleType GetProceduresDeductibleType(int procId)
        {
            object dedType = Connection.ExecuteSQLScalarQuery(
                "SELECT t.dedtype FROM admin.fullproclog f JOIN admin.proccode c ON c.proccodeid = f.proccodeid "
                + "JOIN admin.inscarrier i ON i.insid = ? JOIN admin.instab2 t ON t.instabid = i.instableid "
                + "WHERE f.procid = ? AND c.adacode >= t.begproc AND c.adacode <= t.endproc",
                new SPParamTuple("@insid", record.InsID), new SPParamTuple("@procid", procId));
            switch (dedType == null || dedType is DBNull ? 0 : Convert.ToInt32(dedType))
            {
                case 1: return EDeductibleType.Preventive;
                case 2: return EDeductibleType.Other;
                default: return EDeductibleType.Standard;
            }
        }
    }
}
