using System;
using System.Linq;
using ClaimsApi.Dto.ClaimStatus;
using Rallato.Common.Claims;

namespace ClaimsApi.Business
{
    public partial class SaveClaimStatusUseCase
    {
        /// <summary>
        /// Turns one status of a CLAIM_STATUS message into the claim's sent status and its note: the
        /// service's status name is the sent status's name, with or without its "e" prefix (Accepted is
        /// eAccepted, Paid is Paid), matched without regard to case. The note is the status detail, with
        /// the payer's payment for a paid claim. False for a status that names no sent status.
        /// </summary>
        private bool GetClaimStatusNote(ref EClaimSentStatus status, ref ESentClaimType sentClaimType,
            ref DateTime claimStatusDate, ref string claimStatusNote, ClaimStatusDto m)
        {
            var name = (m.ClaimStatus ?? string.Empty).Replace(" ", string.Empty);
            var match = Enum.GetNames(typeof(EClaimSentStatus)).FirstOrDefault(n =>
                string.Equals(n, "e" + name, StringComparison.OrdinalIgnoreCase)) ??
                Enum.GetNames(typeof(EClaimSentStatus)).FirstOrDefault(n =>
                string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (string.IsNullOrEmpty(name) || match == null || match == nameof(EClaimSentStatus.Unknown))
            {
                return false;
            }

            status = (EClaimSentStatus)Enum.Parse(typeof(EClaimSentStatus), match);
            sentClaimType = ESentClaimType.ClaimStatus;
            claimStatusDate = m.ClaimStatusDate > 0 ? ConvertEpochTimeToLocalDateTime(m.ClaimStatusDate) : DateTime.Now;
            claimStatusNote = m.ClaimStatusDetail ?? string.Empty;
            if (m.AmountPaid > 0)
            {
                claimStatusNote = $"{claimStatusNote} Paid {m.AmountPaid:0.00} on {GetPaymentDate(m)}".Trim();
                if (!string.IsNullOrEmpty(m.PaymentTraceNumber))
                {
                    claimStatusNote += " trace " + m.PaymentTraceNumber;
                }
            }
            return true;
        }
    }
}
