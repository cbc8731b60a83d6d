/*
 * Turns one parsed ERA claim into an EOBClaimRecord row under a given EOB batch and inserts it.
 * Save trims and caps the patient, subscriber and control-number text, maps the status code, and
 * looks up a stored claim by GUID to take its id and date of service. When no stored claim
 * matches, it dates the claim from the ERA's own claim dates instead. Failures are logged, not
 * thrown, so callers get the record back either way. Update_DCAttachmentID later sets the
 * attachment id on an existing row.
 */
using Rallato.Common.Claims;
using Rallato.PORep.EOB;
using Rallato.PORep.Production;
using Rallato.Persist.Common;
using ERA.Models;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ERA.DAL
{
    class ClaimDAL
    {

        private static ILog log = Logging.MakeLogger<ClaimDAL>();

        /// <summary>
        /// eobid is the batch row's id. The record is returned even when it was invalid or its
        /// insert failed, so callers cannot assume it was stored.
        /// </summary>
        public static EOBClaimRecord Save(IConnection connection, ClaimInfoModel claim, int eobid)
        {
            // Text fields are trimmed and capped at fixed widths; for example, a 40-character last
            // name keeps its first 35. PayerClaimControlNumber is copied as is. The
            // double-to-decimal casts throw OverflowException for NaN, infinity or out-of-range
            // values.
            var eobClaim = new EOBClaimRecord
            {
                EOBID = eobid,
                ClaimGUID = GetX12String(claim.PmsClaimId, 36),
                StatusCode = GetClaimStatusCode(claim.ClaimStatusCode),
                PatFirstName = GetX12String(claim.Patient.PatientFirstName, 25),
                PatLastName = GetX12String(claim.Patient.PatientLastName, 35),
                PatMIName = GetX12String(claim.Patient.PatientMiddleName, 25),
                SubScLastName = GetX12String(claim.Patient.InsuredLastName, 35),
                SubScFirstName = GetX12String(claim.Patient.InsuredFirstName, 25),
                SubScMIName = GetX12String(claim.Patient.InsuredMiddleName, 25),
                SubscriberID = GetX12String(claim.Patient.InsuredId, 80),
                DCAttachID = 0,
                EStatus = EEOBeStatusType.EOBeStatusUnprocessed,
                ClaimType = EEOBClaimType.EOBClaimUnknown,
                PayerClaimControlNumber = claim.PayerClaimControlNumber,
                ClaimControlNumber = GetX12String(claim.eTransClaimControlNo, 35),
                EOBClaimAmount = (decimal)claim.BilledAmount,
                ClaimPayAmount = (decimal)claim.ClaimPaymentAmount,
                PaymentTotal = (decimal)claim.GetPaymentTotal(),
                AdjustmentTotal = (decimal)claim.GetAdjustmentTotal(),
                ClaimAdjFlag = claim.HasAdjustments()
            };

            //check if there is a missing subscriberid then use the patient id as the 
            //subscriber id if it exists
            if (string.IsNullOrEmpty(eobClaim.SubscriberID))
            {
                // PatientId goes through the same trim and 80-character cap, and it can itself
                // come out empty.
                eobClaim.SubscriberID = GetX12String(claim.Patient.PatientId, 80);
            }

            ClaimRecord claimRec;

            // An empty GUID skips the lookup. Otherwise the first stored claim with that GUID is
            // used, and a miss falls back to a new ClaimRecord.
            if (!string.IsNullOrEmpty(eobClaim.ClaimGUID))
            {
                var claimrecords =
                    connection.GetEntities<ClaimRecord>("ByClaimGUID", eobClaim.ClaimGUID);
                claimRec = claimrecords.FirstOrDefault() ?? new ClaimRecord();
            }
            else
            {
                claimRec = new ClaimRecord();
            }



            // Only a nonzero ClaimId counts as a match. In that case the stored claim's own date
            // is used and the ERA's claim dates are ignored.
            if (claimRec.ClaimId != 0)
            {
                eobClaim.RallatoClaimID = claimRec.ClaimId;
                eobClaim.ClaimDateOfServ = claimRec.DateOfClaim;
            }
            else
            {
                eobClaim.RallatoClaimID = 0;
                // With no match the id stays 0 and the date comes from the ERA, which is
                // DateTime.MinValue when no usable date is found.
                eobClaim.ClaimDateOfServ = GetDateFromPossibleNull(claim.ClaimDates);
            }


            // An invalid record is logged and skipped, but execution continues and it is still
            // returned.
            if (eobClaim.IsValid())
            {
                bool res = eobClaim.Insert(connection);

                if (!res)
                {
                    log?.Error(string.Format("Could not insert EOBClaim record into the database. EOBID: {0}", eobClaim.EOBID));
                }
            }
            else
            {
                log?.Error(string.Format("Claim not valid: {0}", eobClaim.EOBID));
            }

            // Copied back onto the input model whether or not the insert ran.
            claim.Patient.EobClaimId = eobClaim.EOBClaimID;

            return eobClaim;
        }

        /// <summary>
        /// Returns the first entry in list order whose qualifier is any of the three accepted
        /// names, parsed as yyyyMMdd. List order decides, not the order of the checks. A null or
        /// empty list returns DateTime.MinValue without logging, and no match logs and returns
        /// MinValue. A bad or null date on the first match is caught and also gives MinValue,
        /// without trying later entries.
        /// </summary>
        private static DateTime GetDateFromPossibleNull(List<DateTypeModel> claimDates)
        {
            try
            {
                if (claimDates != null && claimDates.Count > 0)
                {
                    foreach (var item in claimDates)
                    {
                        if ("claim start date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase) ||
                            "service period start date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase) ||
                            "service date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase))
                            return DateTime.ParseExact(item.Date, "yyyyMMdd", CultureInfo.InvariantCulture);
                    }

                    log.Info($@"Couldn't find the 'Claim Start Date'");
                }
            }
            catch (Exception ex)
            {
                log.Info("Could not parse claim date", ex);
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Null or empty gives an empty string. Otherwise it trims both ends and keeps at most len
        /// characters, so "  ABCDEFG " with len 5 gives "ABCDE". Whitespace-only input becomes
        /// empty.
        /// </summary>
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

        /// <summary>
        /// Maps a status code string by exact text match; ignoring case has no effect on digits.
        /// Spaces and leading zeros are not stripped, so "01" or " 1" fall to
        /// EOBProcessStatusUnknown, as do null, empty and unlisted codes such as "6".
        /// </summary>
        private static EEOBProcessStatusType GetClaimStatusCode(string claimStatusCode)
        {
            var claimStatus = EEOBProcessStatusType.EOBProcessStatusUnknown;

            if (string.Compare(claimStatusCode, "1", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusPrimary;
            }
            else if (string.Compare(claimStatusCode, "2", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusSecondary;
            }
            else if (string.Compare(claimStatusCode, "3", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusTertiary;
            }
            else if (string.Compare(claimStatusCode, "4", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBDenied;
            }
            else if (string.Compare(claimStatusCode, "5", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBPended;
            }
            else if (string.Compare(claimStatusCode, "10", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBReceivedNotInProcess;
            }
            else if (string.Compare(claimStatusCode, "13", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBSuspended;
            }
            else if (string.Compare(claimStatusCode, "15", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBSuspendedInvestigationWithField;
            }
            else if (string.Compare(claimStatusCode, "16", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBSuspendedReturnWithMaterials;
            }
            else if (string.Compare(claimStatusCode, "17", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBSuspendedReviewPending;
            }
            else if (string.Compare(claimStatusCode, "19", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusPrimaryForwarded;
            }
            else if (string.Compare(claimStatusCode, "20", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusSecondaryForwarded;
            }
            else if (string.Compare(claimStatusCode, "21", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusTertiaryForwarded;
            }
            else if (string.Compare(claimStatusCode, "22", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBProcessStatusReversalOfPrevPayment;
            }
            else if (string.Compare(claimStatusCode, "23", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBNotOurClaim;
            }
            else if (string.Compare(claimStatusCode, "25", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBPreDeterminationPricingNoPayment;
            }
            else if (string.Compare(claimStatusCode, "27", true) == 0)
            {
                claimStatus = EEOBProcessStatusType.EOBReviewed;
            }

            return claimStatus;
        }

        /// <summary>
        /// Loads the row for claimId through the record's constructor, sets only its attachment id
        /// and writes it back. A failed update is logged, not thrown, and the message shows the
        /// row's EOBID rather than claimId.
        /// </summary>
        public static void Update_DCAttachmentID(int claimId, int attachmentId, IConnection connection)
        {
            var myClaim = new EOBClaimRecord(connection, claimId) { DCAttachID = attachmentId };
            var res = myClaim.Update(connection);

            if (!res)
            {
                log?.Error(string.Format("Could not update EOBClaim record into the database. : {0}", myClaim.EOBID));
            }

        }

    }
}
