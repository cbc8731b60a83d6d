/*
 * Declares the data layer the estimator reads from. It covers patients, guarantors, insured links,
 * claims and their procedures, treatment procedures, carrier records and payment maps. It also
 * declares a paired fill and clear of static records, a claim list reset and a write of staleness
 * flags for estimated procedures.
 */
using Rallato.Common.Claims;
using Rallato.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.Misc.Guestimate;
using InsEstimator.Data;
using System;
using System.Collections.Generic;

namespace InsEstimator
{
    public interface IDataAccess
    {
        /// <summary>
        /// Returns the current connection.
        /// </summary>
        IConnection Connection { get; }

        void FillStaticRecords();
        void ClearStaticRecords();

        PatRecord GetPatRecordByID(int patId);
        GuesPatientRecord GetGuesPatRecordByID(int patId);
        EntityCollection<PatRecord> PatRecordSelectByInsuredId(int InsuredId, int famId);
        EntityCollection<PatRecord> SelectByGuarId(int GuarId, bool useAllClaims);
        /// <summary>
        /// Besides the returned claim procedures, a second collection comes back through
        /// todaysProcedureCollection; unpaidProcedures is supplied by the caller.
        /// </summary>
        EntityCollection<GuesClaimProcedures> SelectClaimProceduresByGuarId(DateTime today, bool primaryInsuranceFlag, int guarId, int InsPartyID,
            EntityCollection<GuesProcedureRecord> unpaidProcedures, out EntityCollection<GuesClaimProcedures> todaysProcedureCollection);
        EntityCollection<Gues_da2Record> Gues_da2RecordSelectByInsId(int InsId);
        /// <summary>
        /// Scoped to one guarantor, whereas the family variant takes a list of patient ids.
        /// </summary>
        EntityCollection<GuesProcedureRecord> GetProceduresByClaimIds(int guarId, List<int> claimIds);
        EntityCollection<GuesProcedureRecord> GetFamilyProceduresByClaimIds(List<int> patIds, List<int> claimIds);
        EntityCollection<GuesProcedureRecord> GetProceduresByGuarAndDate(int GuarId, DateTime Date);
        EntityCollection<GuesProcedureRecord> GetTxProceduresByGuar(int GuarId, int TxCaseId);
        EntityCollection<InsTab2Record> LoadInsTab2ByInsTabId(int insTabId);
        EntityCollection<GuesClaimRecord> GetAllOrphanClaims(PatRecord patRec, int guarId);
        List<InsCarrierRecord> LoadCarrierRecsByIds(IEnumerable<int> carrierIds);
        EntityCollection<GuesClaimRecord> GetClaimRecordsByPatIdAndStatus(int patId, EClaimStatus status);
        EntityCollection<GuesClaimRecord> GetClaimsByGuarIdAndGreaterThanDate(DateTime DateOfClaim, int GuarId);
        EntityCollection<GuesClaimProcedures> GetClaimProceduresByClaimId(int ClaimId);
        GuesClaimAndProcedures GetGuesClaimAndProceduresByClaimId(int claimId);
        /// <summary>
        /// The current date comes through the data layer instead of the system clock.
        /// </summary>
        DateTime GetCurrentDate();
        void ClearClaimList();
        List<PatRecord> GetPatientsByGuarId(int guarId);
        List<InsuredRecord> GetInsuredByIds(List<int> insuredIds);
        List<PatInsuredLink> GetAllInsuredLinkedToGuarId(int guarId);
        /// <summary>
        /// Returns the PaymentMapRecWithAda rows for one carrier on the requested network side.
        /// </summary>
        List<PaymentMapRecWithAda> GetPaymentMapRecsForCarrier(int carrierId, bool outOfNetwork);

        /// <summary>
        /// Takes the full procedure estimate list whose staleness flags are to be written.
        /// </summary>
        void UpdateStalenessFlags(List<ProcedureEstData> procs);
    }
}
