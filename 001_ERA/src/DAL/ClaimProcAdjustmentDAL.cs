/*
 * Writes one row for each detail of an ERA adjustment group. Every row links to an EOB claim and,
 * for service-level adjustments, to an EOB procedure. The group code is mapped to the group enum
 * and reason codes are capped at five characters. Insert failures are logged rather than thrown.
 */
using Rallato.Common.Claims;
using Rallato.PORep.EOB;
using Rallato.Persist.Common;
using ERA.Models;
using Brivino.Logging;
using System;

namespace ERA.DAL
{
    class ClaimProcAdjustmentDAL
    {
        private static ILog log = Logging.MakeLogger<ClaimProcAdjustmentDAL>();

        /// <summary>
        /// Returns the EOBAdjID of the last detail processed, or 0 when the list is empty; a null
        /// list throws from the foreach. The caller passes eobProcId 0 for claim-level adjustments.
        /// </summary>
        internal static int Save(IConnection connection, ClaimAdjustmentsModel adjustment, int eobClaimId, int eobProcId, EEOBClaimLevelType claimLevelType)
        {
            int eobAdjId = 0;

            foreach (var item in adjustment.ClaimAdjustmentDetailList)
            {
                // The amount goes from double to text and back through decimal.Parse, both in the
                // current culture, so 12.5 becomes 12.5m.
                var claimAdj = new EOBClaimAdjRecord
                {
                    EOBClaimID = eobClaimId,
                    ClaimProcType = claimLevelType,
                    EOBProcID = eobProcId,
                    ClaimAdjGroup = GetAdjustmentGroupType(adjustment.ClaimAdjustmentGroupCode),
                    ClaimAdjReason = GetX12String(item.ClaimAdjustmentReasonCode, 5),
                    ClaimAdjAmount = decimal.Parse(item.ClaimAdjustmentAmount.ToString())
                };

                var res = claimAdj.Insert(connection);

                if (!res)
                {
                    log?.Error(string.Format("Could not insert EOBClaimAdjRecord record into the database. EOBClaimID: {0}", claimAdj.EOBClaimID));
                }

                eobAdjId = claimAdj.EOBAdjID;
            }

            return eobAdjId;

        }


        /// <summary>
        /// The match is case-sensitive on the four group codes, so "co", a padded code or null all
        /// map to Unknown.
        /// </summary>
        private static EEOBClaimAdjGroupType GetAdjustmentGroupType(string groupCode)
        {
            EEOBClaimAdjGroupType adjGrpCode;

            switch (groupCode)
            {
                case "CO":
                    adjGrpCode = EEOBClaimAdjGroupType.EOBTransactionHandlingTypeCO;
                    break;
                case "CR":
                    adjGrpCode = EEOBClaimAdjGroupType.EOBTransactionHandlingTypeCR;
                    break;
                case "OA":
                    adjGrpCode = EEOBClaimAdjGroupType.EOBTransactionHandlingTypeOA;
                    break;
                case "PI":
                    adjGrpCode = EEOBClaimAdjGroupType.EOBTransactionHandlingTypePI;
                    break;
                // this is here as a catch...this shouldn't happen, but validation will 
                // capture the issue off the call stack IF this ends up being the case
                default:
                    adjGrpCode = EEOBClaimAdjGroupType.Unknown;
                    break;
            }

            return adjGrpCode;
        }

        private static string GetX12String(string field, int len)
        {
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }

            var temp = field.Trim();
            if (temp.Length > len)
            {
                return temp.Substring(0, len);
            }

            return temp;
        }
    }
}
