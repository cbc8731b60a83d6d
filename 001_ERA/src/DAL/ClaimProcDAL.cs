/*
 * Stores one ERA service line as an EOB procedure row under a claim. Save copies the codes and
 * amounts and takes the allowed amount from the supplemental amounts. It dates the line from its
 * own service dates or falls back to the claim's date of service. It records the line's position
 * and inserts the row if valid, logging rather than throwing on failure.
 */
using Rallato.PORep.EOB;
using Rallato.Persist.Common;
using ERA.Interfaces;
using ERA.Models;
using Brivino.Logging;
using System;

namespace ERA.DAL
{
    class ClaimProcDAL
    {
        private static ILog log = Logging.MakeLogger<ClaimProcDAL>();

        public ClaimProcDAL()
        {

        }

        /// <summary>
        /// Returns EOBProcID after the insert attempt, and the caller passes it on to service-level
        /// adjustments. claimOrder is the line's position, counted by the caller across expanded
        /// quantities. RallatoProcID starts at 0 and is matched to a stored procedure later.
        /// </summary>
        internal static int Save(IConnection connection, ServiceInfoModel proc, int eobClaimID, DateTime claimDateOfServ, int rallatoClaimId, byte claimOrder)
        {

            var procRec = new EOBClaimProcRecord
            {
                EOBClaimID = eobClaimID,
                EOBProcCode = GetX12String(proc.ProcedureCode, 48),
                EOBProcCode2 = GetX12String(proc.CompositeMedicalProcedureIdentifier, 48),
                RallatoProcID = 0,
                ProcCharge = (decimal)proc.ChargeAmount,
                ProcPmtAmt = (decimal)proc.PaymentAmount,
            };

            // Only the B6 qualifier sets AllowedAmount. With several B6 entries the last one wins,
            // and an unparseable one gives -1. With none, the field keeps the record's default. A
            // null amounts list throws here.
            foreach (var item in proc.ServiceLineSupplementalInfoAmounts)
            {
                if (item.AmountQualifierCode == "B6")
                {
                    try
                    {
                        procRec.AllowedAmount = decimal.Parse(item.MonetaryAmount);
                    }
                    catch
                    {
                        procRec.AllowedAmount = -1;
                    }
                }
            }

            procRec.EOBProcDate = GetProcedureDate(proc, claimDateOfServ);

            procRec.EOBClaimProcOrder = claimOrder;


            if (procRec.IsValid())
            {
                bool res = procRec.Insert(connection);

                if (!res)
                {
                    log?.Error(string.Format("Could not insert EOBClaimProc record into the database. EOBClaimId: {0}", procRec.EOBClaimID));
                }
            }
            else 
            {
                log?.Error(string.Format("proc not valid: {0}", procRec.EOBClaimID));
            }

            return procRec.EOBProcID;
        }

        /// <summary>
        /// Checks service dates in list order and returns the first accepted qualifier whose date
        /// parses as yyyyMMdd. Unlike the claim-level lookup, a bad date is logged and the next
        /// entry is tried. Otherwise it falls back to the claim's date of service, which can be
        /// DateTime.MinValue.
        /// </summary>
        private static DateTime GetProcedureDate(IServiceInfoModel proc, DateTime claimDateOfService)
        {
            if(proc.ServiceDates != null && proc.ServiceDates.Count > 0)
            {
                foreach (var item in proc.ServiceDates)
                {
                    if ("service date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase) ||
                        "service period start date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase) ||
                        "claim start date".Equals(item.DateQualifier, StringComparison.InvariantCultureIgnoreCase))
                    {
                        try
                        {
                            return DateTime.ParseExact(item.Date, "yyyyMMdd",
                                                       System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch (Exception ex)
                        {
                            log?.Warn("Unable to parse service date [" + item.Date + "]", ex);
                        }
                    }
                }
            }

            return claimDateOfService;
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
