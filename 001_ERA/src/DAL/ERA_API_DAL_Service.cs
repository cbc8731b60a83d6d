using Brivino.Logging;
using Rallato.Common.Claims;
using Rallato.PORep.EOB;
using Rallato.PORep.Production;
using Rallato.Persist.Common;
using System;
using System.Collections.Generic;
using Rallato.POAssist;
using Rallato.POAssist.EOB;
using Rallato.POAssist.Progress.Items;
using ERA.Models;
using ERA.Interfaces;

namespace ERA.DAL
{
    public class ERA_API_DAL_Service
    {
        private static ILog log = Logging.MakeLogger<ERA_API_DAL_Service>();

        /// <summary>
        /// Saves a whole ERA batch inside one transaction and returns the batch ID, or 0 on any
        /// failure. Linking to practice procedures runs in a second transaction afterwards, and its
        /// failure also gives 0 even though the first transaction is already committed. The
        /// connection is always closed at the end.
        /// </summary>
        public static int Save(IConnection connection, IDataModel data, out int insuranceId, out int eobClaimId)
        {
            int rcode = 0;
            insuranceId = 0;
            eobClaimId = 0;

            if (connection == null) throw new ArgumentNullException("connection");
            log?.Info($@"Saving ERA batch: {data?.EobId}");
            if (data == null) throw new ArgumentNullException("data","No data was provide in batch");

            List<EOBClaimRecord> eobClaims = new List<EOBClaimRecord>();

            try
            {
                connection.Open();
                connection.BeginTransaction();

                eobClaimId = ClaimBatchDAL.Save(connection, data);
                rcode = eobClaimId;

                var rallatoClaimDal = new RALLATOClaimDAL();

                foreach (var claim in data.ClaimInfo)
                {


                    // load pelnero claim if exists
                    var rallatoClaimRec = rallatoClaimDal.LoadClaimByGUID(claim.PmsClaimId, connection);
                    // Only a matched claim with a non-zero InsID sets insuranceId, so the last
                    // such claim in the batch wins.
                    if (rallatoClaimRec.InsID != 0) insuranceId = rallatoClaimRec.InsID;

                    // a subscriber's insurance plan may have no adjustment group codes in the ERA claim.
                    // the adjustment group code is required in the EOBClaimRecord DAO object in the conductor.
                    // Therefore, if the value isn't set to a valid group code, it throws an exception.
                    // to overcome this, I've added a default mapping to EEOBClaimAdjGroupType.Unknown in the 
                    // GetAdjustmentGroupType function.

                    var eobClaimRec = ClaimDAL.Save(connection, claim, eobClaimId);

                    // Claim-level adjustments use procedure ID 0. Numbering restarts at 0 for each
                    // claim.
                    byte claimOrder = 0;

                    foreach (var claimAdj in claim.ClaimAdjustments)
                    {
                        ClaimProcAdjustmentDAL.Save(connection, claimAdj, eobClaimRec.EOBClaimID, 0, EEOBClaimLevelType.EOBClaimLevelAdjustment);
                    }

                    foreach (var proc in claim.ServiceInfo)
                    {
                        foreach (var quantifiedProc in GetQuantifiedProcList(proc))
                        {
                            // Each split unit gets its own order number and its own copy of every
                            // service-level adjustment. A quantity of 3 with 2 adjustments
                            // therefore writes 6 adjustment rows.
                            var eobProcId = ClaimProcDAL.Save(connection, (ServiceInfoModel)quantifiedProc, eobClaimRec.EOBClaimID, eobClaimRec.ClaimDateOfServ, rallatoClaimRec.ClaimId, claimOrder++);

                            foreach (var procAdj in proc.ClaimAdjustments)
                            {
                                ClaimProcAdjustmentDAL.Save(connection, procAdj, eobClaimRec.EOBClaimID, eobProcId, EEOBClaimLevelType.EOBServiceLevelAdjustment);
                            }
                        }
                    }

                    eobClaims.Add(eobClaimRec);

                }

                connection.Commit();
            }
            catch (Exception ex)
            {
                log?.Error($@"Exception thrown while saving ERA batch", ex);
                log?.Error($@"Rolling back writing ERA to DB");
                rcode = 0;
                connection.Rollback();
            }

            // only do this part if the prior transaction worked
            try
            {
                // rcode is 0 when the first transaction rolled back, so no links are attempted.
                if (rcode != 0)
                {
                    connection.BeginTransaction();
                    foreach (var eobclaim in eobClaims)
                    {
                        var rallatoClaim =
                            ClaimRecord.SelectClaimByClaimGUID(eobclaim.ClaimGUID, connection);
                        AssignRallatoClaimToEobClaim(connection, rallatoClaim.ClaimId, eobclaim.EOBClaimID);
                    }
                    connection.Commit();
                }
            }
            catch (Exception ex)
            {
                log?.Error($@"Exception thrown while attaching Pelnero Claim to the EobClaim", ex);
                log?.Error($@"Rolling back attaching Pelnero Claim to EobClaim");
                rcode = 0;
                connection.Rollback();
            }
            finally
            {
                connection.Close();
            }

            return rcode;
        }

        /// <summary>
        /// Based on the SVC03 and SVC02 Procedure Code and amount, ERA can send back an aggregation of several services that are
        /// worked as a group. These are captured as a quantity of the service rendered.  Quantities GT 1 should be expanded out to 
        /// treat each charge/payment as an individual service.
        /// </summary>
        /// <param name="proc">One procedure that was provided by the ERA datamodel.</param>
        /// <returns>A List of ServiceInfoModels.  If no quantity greater than 1 is provided, the list will only contain the original
        /// passed in service.  If the original service has a quantity greater than 1, the list will contain individual services, with
        /// the charge/payment amount distributed accordingly (to stay within the boundary of charge==(sum of payments + sum of adjustments)</returns>
        public static List<IServiceInfoModel> GetQuantifiedProcList(IServiceInfoModel proc)
        {
            var quantifiedProcList = new List<IServiceInfoModel>();

            if (proc.QuantityPaid > 0)
            {
              int payAmtCents  = Convert.ToInt32(proc.PaymentAmount * 100);
              int payAmtPerProc  = payAmtCents / proc.QuantityPaid;

              int chargePerProcCents = Convert.ToInt32(proc.ChargeAmount * 100);
              int chargeAmtPerProc = chargePerProcCents / proc.QuantityPaid;

              int payAmtRemainder = payAmtCents - (payAmtPerProc * proc.QuantityPaid);
              int chargeAmtRemainder = chargePerProcCents - (chargeAmtPerProc * proc.QuantityPaid);
                    
                    for (int index = 0; index < proc.QuantityPaid; index++)
                    {
                        // Copies are made from the concrete ServiceInfoModel, so the cast fails
                        // for any other IServiceInfoModel.
                        var tempProc = new ServiceInfoModel((ServiceInfoModel)proc);

                        tempProc.QuantityPaid = 1;
                        tempProc.PaymentAmount = (double)((payAmtPerProc + ((index == 0) ? payAmtRemainder : 0)) / 100M);
                        tempProc.ChargeAmount = (double)((chargeAmtPerProc + ((index == 0) ? chargeAmtRemainder : 0)) / 100M);
                        
                        quantifiedProcList.Add(tempProc);
                    }
            }
            else 
            {
               quantifiedProcList.Add(proc);
            }
            

            return quantifiedProcList;
        }

        /// <summary>
        /// Matches each practice procedure to the EOB procedures, then writes every EOB procedure
        /// back. Nothing is written unless both claims are valid.
        /// </summary>
        public static void AssignRallatoClaimToEobClaim(IConnection connection, int iRallatoClaimID, int iEOBClaimId)
        {
            var eClaim = new Claim(iRallatoClaimID, connection);
            var claim = new EOBClaim(connection, iEOBClaimId);


            if (eClaim.IsValid() && claim.IsValid())
            {
                foreach (ProcedureContainer procedure in eClaim.Procedures)
                    MatchEobProcedureToPelneroProcedure(claim.Procedures, procedure);

                foreach (EOBClaimProc proc in claim.Procedures)
                    proc.DbUpdate(connection);
            }
        }

        /// <summary>
        /// Assigns the procedure to the first unmatched EOB procedure whose code matches.
        /// EOBProcCode2 is compared when it is present, otherwise EOBProcCode. At most one match is
        /// made per call.
        /// </summary>
        private static void MatchEobProcedureToPelneroProcedure(List<EOBClaimProc> eobProcedures, ProcedureContainer procedure)
        {
            for (int index = 0; index < eobProcedures.Count; index++)
            {
                EOBClaimProc eobProcedure = eobProcedures[index];

                if (eobProcedure.RallatoProcID == 0)
                {
                    if (!string.IsNullOrWhiteSpace(eobProcedure.EOBProcCode2) &&
                        ProceduresAreEqual(procedure, eobProcedure, true))
                    {
                        eobProcedure.RallatoProcID = procedure.ProcedureId;
                        UpdateIfNeedsUnbundling(procedure, eobProcedures, index);
                        return;
                    }
                    else if (string.IsNullOrEmpty(eobProcedure.EOBProcCode2) &&
                        ProceduresAreEqual(procedure, eobProcedure, false))
                    {
                        eobProcedure.RallatoProcID = procedure.ProcedureId;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// This is a bit of overkill, but as some vendors are not reporting unbundling, we need to treat it the same as unbundling.
        /// This results in a duplication in procedure ID to two separate individual procedures.
        /// </summary>
        /// <param name="procedure"></param>
        /// <param name="eobProcedures"></param>
        /// <param name="currentIndex"></param>
        private static void UpdateIfNeedsUnbundling(ProcedureContainer procedure, List<EOBClaimProc> eobProcedures, int currentIndex)
        {
            // Following unmatched rows with the same EOBProcCode2 and zero charge are given the
            // same procedure ID. The first row that fails any of these tests ends the run.
            for (int index = currentIndex + 1; index < eobProcedures.Count; index++)
            {
                EOBClaimProc eobProcedure = eobProcedures[index];

                if (eobProcedure.RallatoProcID == 0)
                {
                    if (string.IsNullOrWhiteSpace(eobProcedure.EOBProcCode2) ||
                        !ProceduresAreEqual(procedure, eobProcedure, true) ||
                        eobProcedure.ProcCharge != 0)
                    {
                        break;
                    }

                    eobProcedure.RallatoProcID = procedure.ProcedureId;
                }
            }
        }

        internal static int GetRallatoPatientId(IConnection connection, string guid)
        {
            RALLATOClaimDAL claimDal = new RALLATOClaimDAL();
            return claimDal.GetPatientIdFromClaim(guid, connection);
        }

        private static bool ProceduresAreEqual(ProcedureContainer rallatoProc, EOBClaimProc eobProc, bool bCompareProcCode2)
        {
            string sEobCode = (bCompareProcCode2) ? eobProc.EOBProcCode2 : eobProc.EOBProcCode;

            // trim pelnero proc code to 5 characters due to if service qualifier was appended
            return (string.Compare(rallatoProc.Code.Length > 5 ? rallatoProc.Code.Substring(0, 5) : rallatoProc.Code, sEobCode, StringComparison.InvariantCultureIgnoreCase) == 0);
        }
    }
}
