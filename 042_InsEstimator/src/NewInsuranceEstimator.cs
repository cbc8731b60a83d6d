/*
 * Estimates dental insurance payments and patient portions for every procedure of a guarantor's
 * family, then answers totals queries from the results. Each run loads the patient's guarantor,
 * insured links, carrier tables, two years of claims and the merged procedure list, and builds
 * deductible and maximum trackers. Calculate then walks the sorted procedures, estimating each
 * insurance position in turn. Each estimate draws down the shared deductible and maximum balances,
 * so procedure order changes the results. The public query methods filter the stored procedure
 * estimates and sum them. They read whatever the last run left in the fields, and
 * RepopulateEstimator replaces that state when the inputs change or the data is stale.
 */
using Rallato.Common;
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Common.PORep;
using Rallato.Common.Progress;
using Rallato.Insurance;
using Rallato.PORep.Insurance;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using InsEstimator.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace InsEstimator
{
    /// <summary>
    /// Implements IInsuranceEstimator. Every public query reads the collections filled by the most
    /// recent RunMainTask, so its answers reflect the patient, case and options most recently
    /// passed to the constructor, RecalculateEstimates or RepopulateEstimator.
    /// </summary>
    public class NewInsuranceEstimator : IInsuranceEstimator
    {
        /// <summary>
        /// Source of every record and of the current date used for date windows and "today"
        /// filters. ClearMemory sets it to null.
        /// </summary>
        private IDataAccess dataAccess { get; set; }

        /// <summary>
        /// Insured links of the guarantor's whole family, grouped by patient id. The grouping is
        /// deferred LINQ over the loaded list, so each lookup by Key regroups that list.
        /// </summary>
        private IEnumerable<IGrouping<int, PatInsuredLink>> patientLinks { get; set; }
        /// <summary>
        /// Coverage rows per carrier id. Each row covers an inclusive ADA code range and gives a
        /// percent, deductible type, copay and pre-authorization flag.
        /// </summary>
        private Dictionary<int, IEnumerable<InsTab2Record>> coverageTables { get; set; }
        /// <summary>
        /// Payment table rows per carrier id, matched to procedures by ADA code ignoring case.
        /// </summary>
        private Dictionary<int, IEnumerable<Gues_da2Record>> paymentTables { get; set; }
        /// <summary>
        /// Allowed amount records per carrier id. They are filled only when UseAllowedAmounts is
        /// true; otherwise no procedure gets an allowed amount.
        /// </summary>
        private Dictionary<int, IEnumerable<PaymentMapRecWithAda>> paymentMapRecs { get; set; }
        /// <summary>
        /// Carrier records by carrier id. A value can be null when the carrier query returned no
        /// record for that id. GetClaimForProcedureAtPosition adds entries during Calculate.
        /// </summary>
        private Dictionary<int, InsCarrierRecord> carrierRecs { get; set; }
        /// <summary>
        /// All of the guarantor's claims dated after two years before today, paid or not.
        /// </summary>
        private List<GuesClaimRecord> guarClaims { get; set; }
        /// <summary>
        /// Unpaid dental claims of the guarantor, used for partial-payment adjustments and
        /// open-claim queries.
        /// </summary>
        private List<GuesClaimRecord> openClaims { get; set; }
        /// <summary>
        /// One estimate per loaded procedure. The list is sorted before Calculate, and that order
        /// decides which procedures use up deductibles and maximums first.
        /// </summary>
        private List<ProcedureEstData> procedureEstimates { get; set; }
        /// <summary>
        /// Deductible trackers for each family member, position, deductible type and year flag.
        /// Calculate lowers their balances through UpdateOwed, so after a run they hold what
        /// remains after every estimate.
        /// </summary>
        private List<IInsuranceDedMax> deductibles { get; set; }
        /// <summary>
        /// Maximum trackers for each family member, position and year flag. Like the deductibles,
        /// they are consumed by each estimate in procedure order.
        /// </summary>
        private List<IInsuranceDedMax> maximums { get; set; }

        /// <summary>
        /// AwaitMainTask waits on this only when it is set and not yet completed.
        /// </summary>
        private Task mainTask { get; set; }

        /// <summary>
        /// Controls whether treatment-plan procedures are loaded and whether dental plan maximums
        /// cap the reported estimates.
        /// </summary>
        public GuesEnums.GuestimateOptions GuesOptions { get; private set; }
        public int CaseId { get; private set; }
        public int GuarId { get; private set; }
        public int PatId { get; private set; }

        /// <summary>
        /// True for every option except DontUseDentalPlanMaximums. Queries use it to choose between
        /// capped estimates and PatPortion, or the uncapped "WOut"/"Wout" variants.
        /// </summary>
        public bool UseDentalPlanMaximums { get => GuesOptions != GuesEnums.GuestimateOptions.DontUseDentalPlanMaximums; }

        /// <summary>
        /// Static, so one setting applies to every instance. Only a value of true loads allowed
        /// amounts; null and false both skip them.
        /// </summary>
        public static bool? UseAllowedAmounts { get; set; }

        public static bool? UsePartialPayments { get; set; }

        /// <summary>
        /// A null connection is replaced with a new one from Manager, and a null data access is
        /// built on that connection. The whole load and calculation then runs before the
        /// constructor returns.
        /// </summary>
        public NewInsuranceEstimator(int patid, int txCaseId, GuesEnums.GuestimateOptions guesOption, IGenerationConnection con, IDataAccess dataAccess)
        {
            if (con == null)
            {
                con = Manager.GetNewConnection();
            }
            if (dataAccess == null)
            {
                dataAccess = new DataAccess(con);
            }

            this.dataAccess = dataAccess;

            PatId = patid;
            CaseId = txCaseId;
            GuesOptions = guesOption;

            RunMainTask();
        }


        /// <summary>
        /// ResetInternals runs before the PatId check, so a PatId of 0 leaves empty collections and
        /// every sum query returns 0. An exception is written to the console and not rethrown. In
        /// that case the collections keep whatever LoadData or Calculate had filled so far. GuarId
        /// in the message can still hold the previous run's value if the failure came before it was
        /// reassigned.
        /// </summary>
        private void RunMainTask()
        {
            try
            {
                ResetInternals();
                if (PatId == 0)
                {
                    return;
                }
                LoadData();
                Calculate();
            }
            catch (Exception e)
            {
                Console.WriteLine($"Failed to calculate estimates do to unknown error[pat={PatId},guar={GuarId},case={CaseId}]: {e.Message}");
            }

        }

        /// <summary>
        /// Gives every collection a new empty instance, so nothing from a previous run survives
        /// into the next one.
        /// </summary>
        private void ResetInternals()
        {
            patientLinks = new List<IGrouping<int, PatInsuredLink>>();
            coverageTables = new Dictionary<int, IEnumerable<InsTab2Record>>();
            paymentTables = new Dictionary<int, IEnumerable<Gues_da2Record>>();
            paymentMapRecs = new Dictionary<int, IEnumerable<PaymentMapRecWithAda>>();
            carrierRecs = new Dictionary<int, InsCarrierRecord>();
            guarClaims = new List<GuesClaimRecord>();
            openClaims = new List<GuesClaimRecord>();
            procedureEstimates = new List<ProcedureEstData>();
            deductibles = new List<IInsuranceDedMax>();
            maximums = new List<IInsuranceDedMax>();
        }

        private void LoadData()
        {
            // Load Initial Data
            var patRec = dataAccess.GetPatRecordByID(PatId);
            // All later loads are keyed by the guarantor, so the whole family's procedures, claims
            // and coverage take part, not only PatId.
            GuarId = patRec.GuarId;

            List<PatInsuredLink> links = dataAccess.GetAllInsuredLinkedToGuarId(GuarId);
            // Today comes from the data access rather than the system clock. It drives the
            // two-year claim window, the dated procedure load and the IsTodayOrTxPlan flag.
            DateTime today = dataAccess.GetCurrentDate();
            // Distinct carrier ids across every family link; each one gets its carrier detail
            // loaded once.
            IEnumerable<int> insurance = links.Select(p => p.CarrierId).Distinct();
            PatInsuredLink primPatientLink = links.FirstOrDefault(p => p.PatientId == PatId);

            

            // The key is the patient id. Lookups such as GetInsuranceLink and HasPrimaryInsurance
            // find a patient's links with p.Key == patId.
            patientLinks = links.GroupBy(p => p.PatientId);
            paymentTables = new Dictionary<int, IEnumerable<Gues_da2Record>>();
            paymentMapRecs = new Dictionary<int, IEnumerable<PaymentMapRecWithAda>>();
            coverageTables = new Dictionary<int, IEnumerable<InsTab2Record>>();
            carrierRecs = new Dictionary<int, InsCarrierRecord>();

            // load Carrier Data
            List<InsCarrierRecord> planRecs = dataAccess.LoadCarrierRecsByIds(insurance);

            // A carrier id of 0 is skipped inside AddCarrierDetail, so it gets no entry in any
            // carrier dictionary.
            foreach (int insCarrierId in insurance)
            {
                AddCarrierDetail(planRecs, insCarrierId);
            }

            // Load Claims List
            var dentalOnlyClaimTypes = new List<EClaimInsType>
            {
                EClaimInsType.PrimaryDentalClaim,
                EClaimInsType.SecondaryDentalClaim,
            };
            // Loads claims dated after two years before today, the same cutoff that Calculate uses
            // to zero out old procedures.
            guarClaims = dataAccess.GetClaimsByGuarIdAndGreaterThanDate(today.AddYears(-2), GuarId);
            // && binds tighter than ||. A claim is kept if it is an unpaid primary or secondary
            // dental claim. It is also kept if it is a primary dental claim with no primary claim
            // id and a nonzero secondary insured, whether paid or not.
            openClaims = guarClaims.Where
                (c =>
                    c.status != EClaimStatus.Paid
                    && dentalOnlyClaimTypes.Contains(c.InsType)

                    || c.InsType == EClaimInsType.PrimaryDentalClaim
                    && c.PrimClaimId == 0
                    && c.SecInsuredId != 0).ToList();

            // Claim ids are collected before paid claims are removed. A paid primary claim that
            // names a secondary insured therefore still brings its procedures in, so a secondary
            // estimate can be made for them. The linked id of 0 is dropped.
            List<int> claimIds = openClaims.Select(c => GetProcedureLinkedClaimid(c)).Where(i => i != 0).Distinct().ToList();
            // After this, openClaims holds only unpaid claims.
            openClaims = openClaims.Where(c => c.status != EClaimStatus.Paid).ToList();

            // Load Procedures


            List<int> patIds = patientLinks.Select(l => l.Key).ToList();
            // Procedures of any family member whose claim id is among the linked ids collected
            // above.
            EntityCollection<GuesProcedureRecord> claimProcedures = dataAccess.GetFamilyProceduresByClaimIds(patIds, claimIds);
            // Dated procedures of the guarantor, loaded using today's date.
            EntityCollection<GuesProcedureRecord> procs = dataAccess.GetProceduresByGuarAndDate(GuarId, today);
            // Treatment-plan procedures are not queried at all when DontCalculateTreatmentPlan is
            // set.
            List<GuesProcedureRecord> plantx = GuesOptions == GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan
                ? new List<GuesProcedureRecord>()
                : dataAccess.GetTxProceduresByGuar(GuarId, CaseId);

            // Claim-linked procedures go in first. A dated procedure whose ProcedureId is already
            // among them is skipped, so no procedure from these two sources appears twice.
            var merge = new List<GuesProcedureRecord>();
            merge.AddRange(claimProcedures);
            merge.AddRange(procs.Where(c => !claimProcedures.Any(p => p.ProcedureId == c.ProcedureId)));
            if (GuesOptions != GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan)
            {
                // With CaseId 0, every treatment-plan procedure returned for the guarantor is
                // kept; otherwise only those of that case.
                if (CaseId != 0)
                {
                    plantx = plantx.Where(p => p.TxCaseId == CaseId).ToList();
                }
                merge.AddRange(plantx);
            }

            // Patient and insured records for the family feed the deductible and maximum builders
            // below.
            var patRecs = dataAccess.GetPatientsByGuarId(GuarId);
            List<int> insuredIds = links.Select(link => link.InsuredId).Distinct().ToList();
            List<InsuredRecord> insuredRecs = dataAccess.GetInsuredByIds(insuredIds);
            // Create Deductibles and Maximums to start
            deductibles = CreateDeductibles(patRecs, insuredRecs);
            UpdatePartialClaimDeductibles();
            maximums = CreateMaximums(patRecs, insuredRecs);
            UpdatePartialClaimMaximums();

            // Create Procedures Data
            procedureEstimates = merge.Select(proc => new ProcedureEstData(proc) { IsTodayOrTxPlan = proc.Date == today && proc.ClaimId == 0 }).ToList();

            // List.Sort is not stable. The final order is the one from the parameterless Sort,
            // which uses ProcedureEstData's own comparison, and that order sets the sequence in
            // which Calculate consumes benefits.
            var cmp = new SingleInsuranceEstimator.CompareTxProcedures(true);
            procedureEstimates.Sort(cmp);
            procedureEstimates.Sort();
        }

        /// <summary>
        /// Builds three deductible types for each of two year flags, so six trackers per patient
        /// and valid dental position. For example, two patients, each with primary and secondary
        /// coverage, give 2 × 2 × 6 = 24 trackers. All are in-network.
        /// </summary>
        private List<IInsuranceDedMax> CreateDeductibles(List<PatRecord> patRecs, List<InsuredRecord> insuredRecs)
        {
            List<IInsuranceDedMax> ded = new List<IInsuranceDedMax>();
            var deductibleTypes = new List<EDeductibleType>() { EDeductibleType.Standard, EDeductibleType.Preventive, EDeductibleType.Other };
            // Create all combos for all plans for all family members
            foreach (PatRecord patRec in patRecs)
            {
                foreach (EInsurancePosition pos in InsPositionExtensions.ValidInsPositions())
                {
                    // An insured id of 0 or one with no loaded insured record means no dental plan
                    // at that position, and no trackers are made.
                    int insuredId = patRec.GetInsuredIdAtPos(pos, EInsCarrierFlag.Dental);
                    List<InsuredRecord> currentInsured = insuredRecs.Where(rec => rec.InsuredId == insuredId).ToList();
                    if (insuredId != 0 && currentInsured.Count() > 0)
                    {
                        // The insured for the tracker comes from PrInsuredId for the primary
                        // position and from ScInsuredId for any other position.
                        InsuredRecord insured = insuredRecs.FirstOrDefault(rec => rec.InsuredId == (pos == EInsurancePosition.Primary ? patRec.PrInsuredId : patRec.ScInsuredId));
                        // Searches the carrier values by CarrierId, stepping over null entries. A
                        // missing insured maps to carrier id 0.
                        InsCarrierRecord carrier = carrierRecs.Values.FirstOrDefault(rec => rec?.CarrierId == (insured?.CarrierId ?? 0));
                        if (carrier == null)
                        {
                            // Without a loaded carrier this position gets no deductibles.
                            // GetDeductibleByCategory then falls back to an empty
                            // InsuranceDeductible for its procedures.
                            continue;
                        }

                        EInsYearFlag[] yearflags = new[] { EInsYearFlag.CurrentYear, EInsYearFlag.PreviousYear };
                        foreach (EInsYearFlag yearFlag in yearflags)
                        {
                            deductibleTypes.ForEach(type =>
                            {
                                ded.Add(new InsuranceDeductible(carrier, type, insured, patRec, pos, EInsOutOfNetworkFlag.False, yearFlag));
                            });
                        }
                    }
                }
            }
            return ded;
        }

        /// <summary>
        /// Builds one maximum per patient, valid dental position and year flag (current and
        /// previous). Unlike the deductibles, a null carrier does not skip the position; it is
        /// passed to InsuranceMaximum as found.
        /// </summary>
        private List<IInsuranceDedMax> CreateMaximums(List<PatRecord> patRecs, List<InsuredRecord> insuredRecs)
        {
            List<IInsuranceDedMax> max = new List<IInsuranceDedMax>();
            // Create all combos for all plans for all family members
            foreach (PatRecord patRec in patRecs)
            {
                foreach (EInsurancePosition pos in InsPositionExtensions.ValidInsPositions())
                {
                    int insuredId = patRec.GetInsuredIdAtPos(pos, EInsCarrierFlag.Dental);
                    InsuredRecord insured = insuredRecs.FirstOrDefault(rec => rec.InsuredId == insuredId);
                    if (insuredId != 0 && insured != null)
                    {
                        InsCarrierRecord carrier = carrierRecs.Values.FirstOrDefault(rec => rec?.CarrierId == insured.CarrierId);
                        foreach (EInsYearFlag yearFlag in new[] { EInsYearFlag.CurrentYear, EInsYearFlag.PreviousYear })
                        {
                            max.Add(new InsuranceMaximum(carrier, insured, patRec, pos, EInsOutOfNetworkFlag.False, yearFlag));
                        }
                    }

                }
            }
            return max;
        }

        /// <summary>
        /// Update for the partial payment method.  Partial payment subtracts the 
        /// carrier payment.  We look for partial payment claims and subtract the 
        /// amount already applied to the deductible.
        /// </summary>
        private void UpdatePartialClaimDeductibles()
        {
            patientLinks.ToList().ForEach(patLink =>
            {
                deductibles.Where(ded => ded.Patid == patLink.Key).ToList().ForEach(ded =>
                {
                    // update the deductible from all partially paid class
                    openClaims.Where(claim => claim.PatId == patLink.Key && claim.IsPartiallyPaid).ToList().ForEach(claim =>
                    {
                        // Dedmaxdefid is mapped back to a type (1 Standard, 2 Preventive, 3 Other,
                        // otherwise None) before asking the claim for its applied deductible.
                        var subtractDed = claim.GetDeductibleApplied(GetDeductibleType(ded.Dedmaxdefid));
                        ded.EstFamilyAnnualmet = Math.Max(0, ded.EstFamilyAnnualmet - subtractDed);
                        ded.Indivannualmet = Math.Max(0, ded.Indivannualmet - subtractDed);
                        ded.Indivlifetimemet = Math.Max(0, ded.Indivlifetimemet - subtractDed);
                    });
                });
            });
        }

        /// <summary>
        /// Update for the partial payment method.  Partial payment subtracts the 
        /// carrier payment.  We look for partial payment claims and subtract the 
        /// amount already received from the maximum.
        /// </summary>
        private void UpdatePartialClaimMaximums()
        {
            patientLinks.ToList().ForEach(patLink =>
            {
                maximums.Where(max => max.Patid == patLink.Key).ToList().ForEach(max =>
                {
                    // update the maximum from all partially paid claims
                    openClaims.Where(claim => claim.PatId == patLink.Key && claim.IsPartiallyPaid).ToList().ForEach(claim =>
                    {
                        max.EstFamilyAnnualmet = Math.Max(0, max.EstFamilyAnnualmet - claim.TotalReceived);
                        max.Indivannualmet = Math.Max(0, max.Indivannualmet - claim.TotalReceived);
                        max.Indivlifetimemet = Math.Max(0, max.Indivlifetimemet - claim.TotalReceived);
                    });
                });
            });
        }

        /// <summary>
        /// Id 0 is ignored. A carrier absent from planRecs is stored as null, and its coverage
        /// table is then loaded with table id 0. Calling this again for an id replaces its previous
        /// entries.
        /// </summary>
        private void AddCarrierDetail(List<InsCarrierRecord> planRecs, int id)
        {
            if (id != 0)
            {
                carrierRecs[id] = planRecs.FirstOrDefault(p => p.CarrierId == id);
                coverageTables[id] = dataAccess.LoadInsTab2ByInsTabId(carrierRecs[id]?.InsTableId ?? 0);
                paymentTables[id] = dataAccess.Gues_da2RecordSelectByInsId(id);
                if (UseAllowedAmounts == true)
                {
                    paymentMapRecs[id] = dataAccess.GetPaymentMapRecsForCarrier(id, false);
                }
            }
        }

        /// <summary>
        /// The inverse of GetDedMaxDefIdByType for ids 1 to 3. Any other id, including the
        /// maximums' 0, gives None.
        /// </summary>
        private EDeductibleType GetDeductibleType(int defId)
        {
            switch (defId)
            {
                case 1: return EDeductibleType.Standard;
                case 2: return EDeductibleType.Preventive;
                case 3: return EDeductibleType.Other;
                default: return EDeductibleType.None;
            }
        }

        /// <summary>
        /// The two-year cutoff is read once. Each procedure gets an estimate at every valid
        /// position, in the order ValidInsPositions returns them, before its patient portion,
        /// because the portion reads the insurance totals those estimates set.
        /// </summary>
        private void Calculate()
        {
            DateTime twoyearsago = dataAccess.GetCurrentDate().AddYears(-2);
            List<EInsurancePosition> validPositions = InsPositionExtensions.ValidInsPositions();
            foreach (ProcedureEstData procEst in procedureEstimates)
            {
                foreach (EInsurancePosition pos in validPositions)
                {
                    GetProcedureEstimateAtPosition(twoyearsago, procEst, pos);
                }
                GetPatPortionForProcedure(procEst);
            }
        }

        /// <summary>
        /// The fee is lowered to the smallest allowed amount across positions when that is lower.
        /// The patient portion is that amount less estimated insurance and claim payments, capped
        /// by GetMinCopay and floored at 0. For example, fee 200, allowed 150, insurance 100, paid
        /// 0 gives 50. If GetMinCopay is 30, it gives 30.
        /// </summary>
        private void GetPatPortionForProcedure(ProcedureEstData procEst)
        {
            decimal amount = procEst.Amount;

            foreach (EInsurancePosition pos in InsPositionExtensions.ValidInsPositions())
            {
                if (procEst.HasAllowedAmount(pos) && procEst.GetAllowedAmount(pos) < amount)
                {
                    amount = procEst.GetAllowedAmount(pos);
                }
            }


            // get the max use the amount less the allocated ins
            procEst.PatPortion = Math.Max(0, Math.Min(amount - procEst.TotalInsEst - procEst.ClaimTotalPaidAmount, procEst.GetMinCopay()));
            // get the max use the amount less the allocated ins
            procEst.PatPortionWout = Math.Max(0, Math.Min(amount - procEst.TotalInsEstWout - procEst.ClaimTotalPaidAmount, procEst.GetMinCopay()));
        }

        private void GetProcedureEstimateAtPosition(DateTime twoyearsago, ProcedureEstData procEst, EInsurancePosition pos)
        {
            bool claimGenerated;
            // Either an existing claim for this position, or an in-memory secondary claim built
            // from a primary one (claimGenerated true).
            GuesClaimRecord procClaim = GetClaimForProcedureAtPosition(procEst, pos, out claimGenerated);

            // With a claim, the link is matched by the claim's insured in any position. Without
            // one, it is matched by position. A generated claim may also match by the claim's
            // carrier.
            PatInsuredLink insLink = GetInsuranceLink(pos, procEst.PatId, procClaim?.InsuredId ?? 0, procClaim?.InsId ?? 0, claimGenerated);

            // No dental link at this position ends the work here. An unpaid claim first receives
            // its orphan estimate.
            if (IsClaimReceivedOrOprhan(insLink, procEst, procClaim, pos))
            {
                return;
            }

            int carrierId = insLink.CarrierId;
            // The indexer requires carrierId to be a key of carrierRecs; the value itself may be
            // null, which only skips the copay option.
            InsCarrierRecord carrier = carrierRecs[carrierId];
            if (carrier != null)
            {
                procEst.SetCoPayOption(pos, carrier.CoPayOption);
            }
            procEst.SetInsuredId(pos, insLink.InsuredId);

            // Procedures dated before the two-year cutoff, or flagged not to bill insurance, get a
            // zero estimate and never touch deductibles or maximums.
            if (procEst.Date < twoyearsago || procEst.DoNotBillToInsurance)
            {
                procEst.SetInsuranceEstimate(pos, 0);
                return;
            }

            // A paid claim at this position means no further insurance is expected for it, so the
            // estimate is zero.
            if (procClaim != null && procClaim.status == EClaimStatus.Paid)
            {
                procEst.SetInsuranceEstimate(pos, 0);
                return;
            }

            UpdateProcedureEstimate(procEst, pos, carrierId);
        }

        /// <summary>
        /// Returns true whenever the link is null, so the caller stops. When an unpaid claim
        /// exists, both estimates are set from GetOrphanEstimate for the claim's own position,
        /// which comes from its InsType and may differ from pos. Returns false whenever a link
        /// exists, whatever the claim.
        /// </summary>
        private bool IsClaimReceivedOrOprhan(PatInsuredLink insLink, ProcedureEstData procEst, GuesClaimRecord procClaim, EInsurancePosition pos)
        {

            if (insLink == null)
            {
                if (procClaim != null && procClaim.status != EClaimStatus.Paid)
                {
                    procEst.SetInsuranceEstimate(pos, procEst.GetOrphanEstimate(procClaim.InsType.GetPosition()));
                    procEst.SetInsuranceEstimateWOutMax(pos, procEst.GetOrphanEstimate(procClaim.InsType.GetPosition()));
                    return true;
                }
                return true;
            }
            return false;
        }


        /// <summary>
        /// Gets the claim for the Procedure.  If Claim is null and position is Secondary
        /// An inverse Claim is generated to get the right carrier id.
        /// </summary>
        /// <returns>Returns the relevant claim.</returns>
        private GuesClaimRecord GetClaimForProcedureAtPosition(ProcedureEstData procEst, EInsurancePosition pos, out bool claimGenerated)
        {
            // Stays false unless a secondary claim is built below.
            claimGenerated = false;

            // Procedures with claim id 0 never match a claim. Otherwise the claim must be of the
            // dental type for this position and have this procedure's ClaimId as its linked id.
            GuesClaimRecord claim = procEst.ClaimId == 0 ? null : guarClaims.FirstOrDefault(claim =>
                         claim.InsType == (pos == EInsurancePosition.Primary ? EClaimInsType.PrimaryDentalClaim : EClaimInsType.SecondaryDentalClaim) &&
                         GetProcedureLinkedClaimid(claim) == procEst.ClaimId);

            // backfill all the procedure data.
            if (claim != null)
            {
                // Marks the claim as created, and as paid when its status is Paid, for this
                // position.
                SetProcedureClaimInfo(procEst, pos, claim);
            }

            // A secondary position with no secondary claim looks for the procedure's primary
            // claim. If that claim names a secondary insured and is not itself a follow-on claim
            // (PrimClaimId 0), a secondary claim is made from it.
            if (claim == null && pos == EInsurancePosition.Secondary && procEst.ClaimId != 0)
            {
                GuesClaimRecord primClaim = guarClaims.FirstOrDefault(claim => claim.InsType == EClaimInsType.PrimaryDentalClaim &&
                                                             GetProcedureLinkedClaimid(claim) == procEst.ClaimId);

                if (primClaim != null && primClaim.SecInsuredId != 0 && primClaim.PrimClaimId == 0)
                {
                    // The new claim swaps the primary's insured and carrier ids into the secondary
                    // roles. It points back through PrimClaimId and starts as Created. It is only
                    // returned, never added to guarClaims or saved through dataAccess.
                    claim = new GuesClaimRecord
                    {
                        ClaimType = primClaim.ClaimType,
                        DateOfClaim = primClaim.DateOfClaim,
                        GuarId = primClaim.GuarId,
                        InsCreatedFirst = primClaim.InsCreatedFirst,
                        Insflags = primClaim.Insflags,
                        InsId = primClaim.SecInsId,
                        InsType = EClaimInsType.SecondaryDentalClaim,
                        InsuredId = primClaim.SecInsuredId,
                        PatId = primClaim.PatId,
                        PrimClaimId = primClaim.ClaimId,
                        PrOtherInsId = primClaim.PrOtherInsId,
                        SecInsId = primClaim.InsId,
                        SecInsuredId = primClaim.InsuredId,
                        status = EClaimStatus.Created
                    };

                    // The secondary carrier may not be among the carriers loaded from the family
                    // links. It is loaded here so that the carrierRecs lookup in the caller finds
                    // it.
                    if (!carrierRecs.ContainsKey(claim.InsId))
                    {
                        List<InsCarrierRecord> planRecs = dataAccess.LoadCarrierRecsByIds(new List<int> { claim.InsId });
                        AddCarrierDetail(planRecs, claim.InsId);
                    }
                    claimGenerated = true;
                }
            }

            return claim;
        }
        /// <summary>
        /// Sets the Procedure estimators claim information
        /// </summary>
        private void SetProcedureClaimInfo(ProcedureEstData procEst, EInsurancePosition pos, GuesClaimRecord procClaim)
        {
            if (procClaim != null)
            {
                procEst.SetClaimCreated(pos, true);
                if (procClaim.status == EClaimStatus.Paid)
                {
                    procEst.SetClaimPaid(pos, true);
                }
            }
        }

        private void UpdateProcedureEstimate(ProcedureEstData procEst, EInsurancePosition pos, int carrierId)
        {
            decimal estWOMax;
            decimal postBenefitReductionEstimate;
            // DoEstimate returns both the uncapped estimate and the one reduced by the plan
            // maximum. The capped value becomes the position's estimate.
            DoEstimate(procEst, pos, carrierId, out estWOMax, out postBenefitReductionEstimate);
            procEst.SetInsuranceEstimate(pos, postBenefitReductionEstimate);
            procEst.SetInsuranceEstimateWOutMax(pos, estWOMax);
        }

        /// <summary>
        /// The steps run in order because each reads what the last one set. Coverage supplies the
        /// percent, deductible category and copay. Payment table and allowed amounts pick the
        /// covered amount. The deductible step uses both and takes its share. The base estimate is
        /// limited to the unpaid remainder of the fee, and the maximum caps it last.
        /// </summary>
        private void DoEstimate(ProcedureEstData procEst, EInsurancePosition pos, int carrierId, out decimal estimateWOutMax, out decimal postBenefitReductionEstimate)
        {
            SetProcedureCoveragePercent(procEst, carrierId, pos);
            SetPaymentTableInfo(procEst, carrierId, pos);
            SetCurrentCoverageAmount(procEst, pos);
            decimal coveredAmount, coveredAmountWOutMax;
            SetDeductibleInformation(procEst, carrierId, pos, out coveredAmount, out coveredAmountWOutMax);

            decimal estimate, estimateWOutMaxBeforePayments;
            GetBaseEstimate(procEst, pos, coveredAmount, coveredAmountWOutMax, out estimate, out estimateWOutMaxBeforePayments);

            decimal estimateWithoutMax;
            AccoutForPayments(procEst, pos, estimate, estimateWOutMaxBeforePayments, out estimateWithoutMax, out estimateWOutMax);
            ApplyMaximumsToEstimate(procEst, pos, estimateWithoutMax, carrierId, out postBenefitReductionEstimate);
        }

        /// <summary>
        /// When no deductible was taken and the covered amount already is the insurer's payment, it
        /// is used directly for both outputs. That happens with an override, or with a payment
        /// table amount and no allowed amount. For example, a table amount of 80 with deductible 0
        /// gives 80. Otherwise the copay option formula applies.
        /// </summary>
        private void GetBaseEstimate(ProcedureEstData procEst, EInsurancePosition pos, decimal coveredAmount, decimal coveredAmountWOutMax, out decimal insEst, out decimal insEstWOutMax)
        {
            if (procEst.GetDedAmount(pos) == 0 &&
                (procEst.HasOverride(pos) || (!procEst.HasAllowedAmount(pos) && procEst.GetPaymentTableAmt(pos) >= 0)))
            {
                insEst = Math.Max(0, coveredAmount);
                insEstWOutMax = insEst;
                return;
            }

            GetEstimateUsingCoPayOption(procEst, pos, coveredAmount, coveredAmountWOutMax, out insEst, out insEstWOutMax);
        }

        /// <summary>
        /// Insurance at this position can only cover what remains of the fee. The remainder is the
        /// fee less the larger of the insurance already stored for the procedure and the amount
        /// paid on the previous position's claim. For example, fee 200 with 150 already estimated
        /// leaves 50, so a base estimate of 100 becomes 50.
        /// </summary>
        private void AccoutForPayments(ProcedureEstData procEst, EInsurancePosition pos, decimal insEst, decimal insEstWOutMax, out decimal estimate, out decimal estimateWOutMax)
        {
            decimal estimatablePortion = Math.Max(0, procEst.Amount - Math.Max(procEst.TotalInsEst, procEst.GetClaimPaidAmount(pos - 1)));
            decimal estimatablePortionWOutMax = Math.Max(0, procEst.Amount - Math.Max(procEst.TotalInsEstWout, procEst.GetClaimPaidAmount(pos - 1)));

            estimate = Math.Min(estimatablePortion, insEst);
            estimateWOutMax = Math.Min(estimatablePortionWOutMax, insEstWOutMax);
        }

        /// <summary>
        /// Matches the maximum by insured, patient and year flag, with Dedmaxdefid 0 marking a
        /// maximum. The carrier id only supplies the renewal date.
        /// </summary>
        private void ApplyMaximumsToEstimate(ProcedureEstData procEst, EInsurancePosition pos, decimal estimate, int carrierId, out decimal postBenefitReductionEstimate)
        {
            // Check Maximum
            EInsYearFlag yearflag = GetYearFlagFromProcEst(procEst, GetRenewalDateForCarrier(carrierId));
            IInsuranceDedMax max = maximums.FirstOrDefault(m => m.Dedmaxdefid == 0 &&
                                                                   m.InsuredId == procEst.GetInsuredId(pos) &&
                                                                   m.Patid == procEst.PatId &&
                                                                   m.YearFlag == yearflag);

            // no maximum defined use the estimate
            if (max == null)
            {
                postBenefitReductionEstimate = estimate;
                return;
            }

            // The remaining benefit before this procedure; earlier procedures in the sorted order
            // have already drawn it down.
            decimal maxLeft = max.GetBenefitOwed(true);

            // use the max or the estimate.
            postBenefitReductionEstimate = Math.Min(estimate, maxLeft);

            // The met and reduced flags are set only when the maximum has a requirement. A zero
            // balance counts as met, and a cut estimate counts as reduced.
            if (max.HasRequirement())
            {
                if (maxLeft == 0)
                {
                    procEst.SetMaximumsMet(pos, true);
                }
                else if (estimate != postBenefitReductionEstimate)
                {
                    procEst.SetMaximumsReduced(pos, true);
                }
            }
            // Consumes the capped estimate from the maximum so later procedures see less benefit
            // left.
            maximums.UpdateOwed(max, postBenefitReductionEstimate);
        }

        /// <summary>
        /// Applies the carrier's copay option to the covered amount. With covered 200, deductible
        /// 50, 80% and copay 20, the three options give (200-50)*0.8=120, (200-50-20)*0.8=104 and
        /// (200-50)*0.8-20=100. The uncapped value ignores the deductible.
        /// </summary>
        private void GetEstimateUsingCoPayOption(ProcedureEstData procEst, EInsurancePosition pos, decimal coveredAmount, decimal coveredAmountWOutMax, out decimal insuranceEstimate, out decimal insuranceEstimateWithoutMaximum)
        {
            insuranceEstimateWithoutMaximum = default(decimal);
            decimal deductible = procEst.GetDedAmount(pos);
            decimal percent = procEst.GetCoveragePercent(pos);
            decimal copay = procEst.GetCoPayAmount(pos);

            // With an override, allowed amount or payment table amount, the uncapped estimate
            // starts as the raw covered amount. When none of these exist it stays 0 until the
            // switch sets it.
            if (procEst.HasOverride(pos) || procEst.HasAllowedAmount(pos) || procEst.GetPaymentTableAmt(pos) >= 0)
            {
                insuranceEstimateWithoutMaximum = Math.Max(0, coveredAmountWOutMax);
            }

            switch (procEst.GetCoPayOption(pos))
            {
                case CoPayCalcOptions.NoCopayCalculation:
                case CoPayCalcOptions.TotalFeexCoveragePercent:
                default:
                    insuranceEstimate = Math.Max(0, (coveredAmount - deductible) * percent);
                    // The percent is applied to the uncapped value only when there is no override
                    // and the amount came from an allowed amount or from the fee. A payment table
                    // or override amount is already a payment and is kept as is.
                    if (!procEst.HasOverride(pos) && (procEst.HasAllowedAmount(pos) || procEst.GetPaymentTableAmt(pos) < 0))
                    {
                        insuranceEstimateWithoutMaximum = Math.Max(0, coveredAmountWOutMax * percent);
                    }
                    break;
                case CoPayCalcOptions.TotalFeeCoPayxCovPercent:
                    insuranceEstimate = Math.Max(0, (coveredAmount - deductible - copay) * percent);
                    if (!procEst.HasOverride(pos) &&
                        (procEst.HasAllowedAmount(pos) ||
                        procEst.GetPaymentTableAmt(pos) < 0))
                    {
                        insuranceEstimateWithoutMaximum = Math.Max(0, (coveredAmountWOutMax - copay) * percent);
                    }
                    break;
                case CoPayCalcOptions.TotalFeexCovPercentCoPay:
                    insuranceEstimate = Math.Max(0, (coveredAmount - deductible) * percent - copay);
                    if (!procEst.HasOverride(pos) && (procEst.HasAllowedAmount(pos) || procEst.GetPaymentTableAmt(pos) < 0))
                    {
                        insuranceEstimateWithoutMaximum = Math.Max(0, coveredAmountWOutMax * percent - copay);
                    }
                    break;
            }

            // Rounds to cents with halves away from zero; for example, 12.345 becomes 12.35.
            insuranceEstimate = Math.Round(insuranceEstimate, 2, MidpointRounding.AwayFromZero);
            insuranceEstimateWithoutMaximum = Math.Round(insuranceEstimateWithoutMaximum, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Coverage on the full fee, before any deductible or payment table. With fee 200, 80% and
        /// copay 20, the three options give 160, 144 and 140.
        /// </summary>
        private void SetCurrentCoverageAmount(ProcedureEstData procEst, EInsurancePosition pos)
        {
            decimal amount = procEst.Amount;
            decimal percent = procEst.GetCoveragePercent(pos);
            decimal copay = procEst.GetCoPayAmount(pos);

            switch (procEst.GetCoPayOption(pos))
            {
                case CoPayCalcOptions.NoCopayCalculation:
                case CoPayCalcOptions.TotalFeexCoveragePercent:
                default:
                    procEst.SetCurrentCoverage(pos, amount * percent);
                    break;
                case CoPayCalcOptions.TotalFeeCoPayxCovPercent:
                    procEst.SetCurrentCoverage(pos, (amount - copay) * percent);
                    break;
                case CoPayCalcOptions.TotalFeexCovPercentCoPay:
                    procEst.SetCurrentCoverage(pos, amount * percent - copay);
                    break;
            }
        }

        private void SetPaymentTableInfo(ProcedureEstData procEst, int carrierId, EInsurancePosition pos)
        {
            Gues_da2Record payRec = GetPaymentTableForProc(procEst.AdaCode, carrierId);

            // -1 marks that no payment table row was found. The checks on GetPaymentTableAmt(pos)
            // >= 0 and < 0 elsewhere rely on this.
            procEst.SetPaymentTableAmt(pos, payRec == null ? -1 : payRec.Amount);

            var allowedAmountRecord = GetAllowedAmountForProc(procEst.AdaCode, carrierId);
            // -1 likewise marks no allowed amount. It is always the result when UseAllowedAmounts
            // was not true at load time.
            procEst.SetAllowedAmount(pos, allowedAmountRecord?.AllowedAmount ?? -1);
        }

        private Gues_da2Record GetPaymentTableForProc(string adaCode, int carrierId)
        {
            // Case-insensitive first match on the ADA code. An unknown carrier gives null.
            return paymentTables.ContainsKey(carrierId) ? paymentTables[carrierId].FirstOrDefault(payRec => string.Compare(adaCode, payRec.ADACode, StringComparison.InvariantCultureIgnoreCase) == 0) : null;
        }


        private PaymentMapRecWithAda GetAllowedAmountForProc(string adaCode, int carrierId)
        {
            // Same lookup against the allowed amount records, with null for a carrier that has
            // none loaded.
            return paymentMapRecs.ContainsKey(carrierId) ? paymentMapRecs[carrierId].FirstOrDefault(payRec => string.Compare(adaCode, payRec.AdaCode, StringComparison.InvariantCultureIgnoreCase) == 0) : null;
        }

        /// <summary>
        /// Maps any claim to the id that ties it to its procedures, so a primary claim and its
        /// secondary resolve to the same id. When dental was created first, a primary dental claim
        /// gives its own ClaimId and a secondary gives PrimClaimId, so claims 500 and 501
        /// (PrimClaimId 500) both give 500. Medical-first claims swap to PrOtherInsId.
        /// </summary>
        private int GetProcedureLinkedClaimid(GuesClaimRecord c)
        {
            if (c == null)
            {
                return 0;
            }
            switch (c.InsType)
            {
                case EClaimInsType.PrimaryDentalClaim:
                    return c.InsCreatedFirst == EClaimInsCreatedFirst.Medical ? c.PrOtherInsId : c.ClaimId;
                case EClaimInsType.SecondaryDentalClaim:
                    return c.InsCreatedFirst == EClaimInsCreatedFirst.Medical ? c.PrOtherInsId : c.PrimClaimId;
                case EClaimInsType.PrimaryMedicalClaim:
                    return c.InsCreatedFirst == EClaimInsCreatedFirst.Medical ? c.ClaimId : c.PrOtherInsId;
                case EClaimInsType.SecondaryMedicalClaim:
                    return c.InsCreatedFirst == EClaimInsCreatedFirst.Medical ? c.PrimClaimId : c.PrOtherInsId;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inclusive range test using culture-aware comparison that ignores case. For example, a
        /// row from D2000 to D2999 contains d2391.
        /// </summary>
        private bool InsTabRecContainsAdaCode(InsTab2Record rec, string adaCode)
        {
            StringComparison compare = StringComparison.InvariantCultureIgnoreCase;

            return string.Compare(rec.BegProc, adaCode, compare) <= 0 &&
                   string.Compare(rec.EndProc, adaCode, compare) >= 0;
        }

        /// <summary>
        /// The first coverage row whose range holds the code wins, and PercentPay is a whole
        /// percent (80 becomes 0.80). With no matching row, or no table for the carrier, nothing is
        /// set and the procedure keeps ProcedureEstData's existing values.
        /// </summary>
        private void SetProcedureCoveragePercent(ProcedureEstData procEst, int carrierId, EInsurancePosition pos)
        {
            if (coverageTables.ContainsKey(carrierId))
            {
                InsTab2Record rec = coverageTables[carrierId].FirstOrDefault(x => InsTabRecContainsAdaCode(x, procEst.AdaCode));
                if (rec != null)
                {
                    procEst.SetCoveragePercent(pos, (decimal)rec.PercentPay / 100);
                    procEst.SetDedCategory(pos, (EDeductibleType)rec.DeductibleType);
                    procEst.SetCoPayAmount(pos, rec.CoPayment);
                }
            }
        }

        /// <summary>
        /// Procedures dated on or after the renewal date count as current year. For example, with
        /// renewal on 1 July, a 15 June procedure is previous year.
        /// </summary>
        private EInsYearFlag GetYearFlagFromProcEst(ProcedureEstData procEst, DateTime renewalDate)
        {
            return procEst._GuesProcedureRec.Date >= renewalDate ? EInsYearFlag.CurrentYear : EInsYearFlag.PreviousYear;
        }

        /// <summary>
        /// Inverse of GetDeductibleType; any other type maps to -1.
        /// </summary>
        private int GetDedMaxDefIdByType(EDeductibleType type)
        {
            switch (type)
            {
                case EDeductibleType.Standard: return 1;
                case EDeductibleType.Preventive: return 2;
                case EDeductibleType.Other: return 3;
                default: return -1;
            }
        }

        /// <summary>
        /// Deductibles are matched by plan (carrier) id, while maximums are matched by insured id.
        /// A category outside the three types, or no match, yields a fresh InsuranceDeductible with
        /// its default balances.
        /// </summary>
        private IInsuranceDedMax GetDeductibleByCategory(ProcedureEstData procEst, EInsYearFlag yearFlag, int carrierId, EInsurancePosition pos)
        {
            IInsuranceDedMax deductible = null;
            EDeductibleType type = procEst.GetDedCategory(pos);
            if (type.In(EDeductibleType.Standard, EDeductibleType.Preventive, EDeductibleType.Other))
            {
                deductible = deductibles.FirstOrDefault(d => d.YearFlag == yearFlag &&
                        d.Planid == carrierId &&
                        d.Dedmaxdefid == GetDedMaxDefIdByType(procEst.GetDedCategory(pos)) &&
                        d.Patid == procEst.PatId);
            }
            return deductible ?? new InsuranceDeductible();
        }

        /// <summary>
        /// The covered amount starts as the fee and changes only for a known carrier. The
        /// precedence is override, then allowed amount (capped at the fee), then payment table.
        /// Override and table amounts are insurer payments, so while a deductible remains they are
        /// grossed up by the percent. For example, table 80 at 80% gives 100; with 50 deductible
        /// left, (100-50)*0.8=40.
        /// </summary>
        private void SetDeductibleInformation(ProcedureEstData procEst, int carrierId, EInsurancePosition pos, out decimal coveredAmount, out decimal coveredAmountWOutMax)
        {
            coveredAmount = procEst.Amount;
            coveredAmountWOutMax = procEst.Amount;

            if (carrierRecs.ContainsKey(carrierId))
            {
                EInsYearFlag yearFlag = GetYearFlagFromProcEst(procEst, GetRenewalDateForCarrier(carrierId));
                // Stores the year flag for the position; the year-to-date and current-year queries
                // filter on it later.
                procEst.SetYearFlag(pos, yearFlag);

                IInsuranceDedMax deductible = GetDeductibleByCategory(procEst, yearFlag, carrierId, pos);

                if (deductible == null)
                {
                    return;
                }

                decimal deductibleMetAmt = GetDedMaxAppliedAmt(procEst, pos, deductible);

                decimal coveragePercentage = procEst.GetCoveragePercent(pos);

                if (procEst.HasOverride(pos))
                {
                    coveredAmountWOutMax = procEst.OverrideAmount(pos);
                    // Division happens only when the percent is above 0, so an uncovered procedure
                    // never divides by zero.
                    coveredAmount = deductibleMetAmt > 0 && coveragePercentage > 0 ? coveredAmountWOutMax / coveragePercentage : coveredAmountWOutMax;
                    procEst.SetOverrideUsedAmt(pos, coveredAmount);
                }
                else if (procEst.HasAllowedAmount(pos))
                {
                    coveredAmountWOutMax = Math.Min(procEst.Amount, procEst.GetAllowedAmount(pos));
                    coveredAmount = coveredAmountWOutMax;
                    procEst.SetOverrideUsedAmt(pos, coveredAmount);
                }
                else if (procEst.GetPaymentTableAmt(pos) >= 0)
                {
                    coveredAmountWOutMax = procEst.GetPaymentTableAmt(pos);
                    coveredAmount = deductibleMetAmt > 0 && coveragePercentage > 0 ? coveredAmountWOutMax / coveragePercentage : coveredAmountWOutMax;
                    procEst.SetOverrideUsedAmt(pos, coveredAmount);
                }

                // The deductible taken is whatever remains, but never more than the covered amount
                // and never negative. For example, 50 left against 30 covered takes 30.
                decimal deductibleAmount = Math.Min(coveredAmount, Math.Max(0, deductibleMetAmt));

                procEst.SetDeductibleRequired(pos, deductible.HasRequirement());
                procEst.SetDedAmount(pos, deductibleAmount);
                // Consumes the deductible taken so later procedures with the same tracker see less
                // remaining.
                deductibles.UpdateOwed(deductible, deductibleAmount);
            }
        }

        /// <summary>
        /// An unknown or null carrier gives 1 January of next year, so every procedure dated before
        /// then is flagged previous year. Otherwise the result is the first of the renewal month,
        /// in the prior year when today's month is earlier. For example, today in March with
        /// renewal month 7 gives 1 July of last year; today in August gives 1 July this year.
        /// </summary>
        private DateTime GetRenewalDateForCarrier(int carrierId)
        {
            DateTime now = dataAccess.GetCurrentDate();
            if (!carrierRecs.ContainsKey(carrierId) || carrierRecs[carrierId] == null)
            {
                return new DateTime(now.Year + 1, 1, 1);
            }

            short month = carrierRecs[carrierId].RenewMonthNormalized;

            int year = now.Year;
            if (now.Month < month)
            {
                year--;
            }

            return new DateTime(year, month, 1);
        }

        /// <summary>
        /// A procedure with 0% coverage gets 0 here, so it takes no deductible and leaves the
        /// balance for covered procedures.
        /// </summary>
        private decimal GetDedMaxAppliedAmt(ProcedureEstData procEst, EInsurancePosition pos, IInsuranceDedMax deductible)
        {
            decimal deductibleMetAmt = 0;
            if (procEst.GetCoveragePercent(pos) != 0)
            {
                deductibleMetAmt = deductible.GetBenefitOwed(false);
            }
            return deductibleMetAmt;
        }

        /// <summary>
        /// Matches by position only, with no claim-based insured or carrier match.
        /// </summary>
        private PatInsuredLink GetInsuranceLink(EInsurancePosition pos, int patId)
        {
            return GetInsuranceLink(pos, patId, 0, 0, false);
        }

        private PatInsuredLink GetInsuranceLink(EInsurancePosition pos, int patId, int insuredId, int carrierId, bool allowCarrierOnlyDetect)
        {

            // An insured id of 0 means the link is matched by position. Otherwise it is matched by
            // insured, in any position. Only dental-type links (0) count.
            PatInsuredLink rec = patientLinks.FirstOrDefault(p => p.Key == patId)?.FirstOrDefault(
                 rec => (insuredId == 0 ? rec.Position == pos : true) &&
                        (insuredId == 0 ? true : rec.InsuredId == insuredId) &&
                        rec.InsType == EInsCarrierFlag.Dental);

            // For a generated claim whose insured has no link for this patient, the link is taken
            // by position and the claim's carrier instead.
            if (allowCarrierOnlyDetect && rec == null && carrierId != 0)
            {
                rec = patientLinks.FirstOrDefault(p => p.Key == patId)?.FirstOrDefault(
                    rec => rec.Position == pos && rec.InsType == EInsCarrierFlag.Dental && rec.CarrierId == carrierId);
            }
            return rec;
        }

        /// <summary>
        /// Patient id 0 means the whole family. The visit filter applies only when useCaseId is
        /// also true, so a visit number alone is ignored here.
        /// </summary>
        private IEnumerable<ProcedureEstData> GetPatientProcedures(bool useVisitNumber, int visitNumber, bool useCaseId, int patid)
        {
            var procEsts = GetProceduresForPatient(patid);
            procEsts = useCaseId ? GetProceduresForCase(procEsts) : procEsts;
            procEsts = useCaseId && useVisitNumber ? GetProceduresForVisit(visitNumber, procEsts) : procEsts;
            return procEsts;
        }

        private IEnumerable<ProcedureEstData> GetProceduresForPatient(int patId, IEnumerable<ProcedureEstData> procs = null)
        {
            // A null procs falls back to every loaded estimate. After ClearMemory both are null
            // and the result is null, which callers turn into 0 with ??.
            IEnumerable<ProcedureEstData> src = procs ?? procedureEstimates;
            return src?.Where(proc => patId == 0 || proc.PatId == patId);
        }

        private IEnumerable<ProcedureEstData> GetProceduresForVisit(int visitNumber, IEnumerable<ProcedureEstData> procs = null)
        {
            IEnumerable<ProcedureEstData> src = procs ?? procedureEstimates;
            return src?.Where(proc => proc.VisitNumber == visitNumber);
        }

        private IEnumerable<ProcedureEstData> GetProceduresForCase(IEnumerable<ProcedureEstData> procs = null)
        {
            IEnumerable<ProcedureEstData> src = procs ?? procedureEstimates;
            // Keeps only procedures of the estimator's current CaseId, not a passed-in case.
            return src?.Where(proc => proc.CaseId == CaseId);
        }

        #region IInsuranceEstimator Members

        public bool HasPrimaryInsurance()
        {
            AwaitMainTask();
            // Looks only at the current PatId's dental links; false when the patient has no links.
            return patientLinks?.FirstOrDefault(p => p.Key == PatId)?.Any(p => p.Position == EInsurancePosition.Primary && p.InsType == EInsCarrierFlag.Dental) ?? false;
        }

        public bool HasSecondaryInsurance()
        {
            AwaitMainTask();
            return patientLinks?.FirstOrDefault(p => p.Key == PatId)?.Any(p => p.Position == EInsurancePosition.Secondary && p.InsType == EInsCarrierFlag.Dental) ?? false;
        }

        /// <summary>
        /// Family-wide insurance estimate for one position. The sum of estimates is capped by the
        /// fees still unpaid after every claim linked to these procedures. For example, fees 500,
        /// received 100 and estimates 450 give min(400, 450) = 400.
        /// </summary>
        public decimal GetTotalFamilySingleInsEst(bool primary, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowCompProcsOnly, bool ShowTxProcsOnly = false, bool ExcludeOutstandingToIns = false)
        {
            AwaitMainTask();
            EInsurancePosition pos = primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            IEnumerable<ProcedureEstData> procEsts = GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, 0);
            if (ShowCompProcsOnly)
            {
                procEsts = procEsts?.Where(p => p._GuesProcedureRec?.ChartStatus == EChartStatus.Completed);
            }
            if (ShowTxProcsOnly)
            {
                procEsts = procEsts?.Where(p => p.IsA_Tx_procedure);
            }
            if (ExcludeOutstandingToIns)
            {
                procEsts = procEsts?.Where(p => !p.HasOutstandingClaim);
            }
            IEnumerable<int> claimIds = procEsts?.Where(p => p.ClaimId != 0).Select(p => p.ClaimId).Distinct();
            // Sums TotalReceived of every claim linked to these procedures, primary and secondary
            // alike.
            decimal totalPaidByIns = guarClaims?.Where(c => claimIds.Contains(GetProcedureLinkedClaimid(c))).Sum(c => c.TotalReceived) ?? 0;
            decimal totalAllowedCharges = procEsts?.Sum(p => p.Amount) ?? 0;
            decimal totalEstimatedCharges = UseDentalPlanMaximums ? (procEsts?.Sum(est => est.GetInsuranceEstimate(pos)) ?? 0) : (procEsts?.Sum(est => est.GetInsuranceEstimateWOutMax(pos)) ?? 0);

            return Math.Max(0, Math.Min(totalAllowedCharges - totalPaidByIns, totalEstimatedCharges));
        }

        /// <summary>
        /// DateTime.MinValue when the current patient has no dental link at that position.
        /// </summary>
        public System.DateTime GetRenewalDate(EInsurancePosition position)
        {
            AwaitMainTask();
            System.DateTime renewalDate = System.DateTime.MinValue;
            PatInsuredLink link = GetInsuranceLink(position, PatId);
            if (link != null)
            {
                renewalDate = GetRenewalDateForCarrier(link.CarrierId);
            }
            return renewalDate;
        }

        /// <summary>
        /// Drops the loaded data. Queries written with ?. then return their defaults, and the next
        /// RepopulateEstimator call reloads everything.
        /// </summary>
        public void ClearMemory()
        {
            AwaitMainTask();
            dataAccess = null;
            patientLinks = null;
            coverageTables = null;
            paymentTables = null;
            carrierRecs = null;
            guarClaims = null;
            openClaims = null;
            procedureEstimates = null;
            deductibles = null;
            maximums = null;

        }

        public void ClearStaticRecords()
        {
            AwaitMainTask();
            // Forwarded to the data access; after ClearMemory there is none and nothing happens.
            dataAccess?.ClearStaticRecords();
        }

        /// <summary>
        /// By Patid gets the remaining family benefits for this year.  Considered only for the maximum
        /// (Dedmaxdefid 0).  If patid is zero, this method will use the current patient.
        /// </summary>
        /// <param name="patId">patient id to get max left</param>
        /// <returns>(family annual maximum - family amount met)</returns>
        public decimal FamBenefitRemainThisYear(int patId, EInsurancePosition position)
        {
            // Unlike GetInsuranceLink, the link here is picked by position without checking the
            // insurance type.
            AwaitMainTask();
            if (patId == 0)
            {
                patId = PatId;
            }
            PatInsuredLink ins = patientLinks.FirstOrDefault(link => link.Key == patId)?.FirstOrDefault(link => link.Position == position);
            if (ins == null)
            {
                return 0;
            }
            IInsuranceDedMax max = maximums?.FirstOrDefault(max => max.Dedmaxdefid == 0 && max.Patid == patId && max.InsuredId == ins.InsuredId && max.YearFlag == EInsYearFlag.CurrentYear);
            // Missing values count as 0, and the difference is floored at 0.
            return Math.Max(0, (max?.Familyannualamount ?? 0) - (max?.EstFamilyAnnualmet ?? 0));
        }

        public void fillStaticRecords()
        {
            AwaitMainTask();
            dataAccess?.FillStaticRecords();
        }

        public decimal GetClaimInsEst(bool primary, int claimId)
        {
            AwaitMainTask();
            // Only unpaid claims can be found, so a paid claim id returns 0.
            GuesClaimRecord searchClaim = openClaims?.FirstOrDefault(claim => claim.ClaimId == claimId);
            if (searchClaim == null)
            {
                return 0;
            }

            int searchClaimId = GetProcedureLinkedClaimid(searchClaim);

            // Pre-authorizations are tied to procedures through PreauthId, other claims through
            // ClaimId. Both use the claim's linked id.
            IEnumerable<ProcedureEstData> procEsts = searchClaim.ClaimType == Rallato.Common.Claims.EClaimType.Preauthorize ? procedureEstimates?.Where(proc => proc.PreauthId == searchClaimId)
                                                                                                                    : procedureEstimates?.Where(proc => proc.ClaimId == searchClaimId);
            EInsurancePosition pos = primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            decimal totalAllowedAmounts = procEsts?.Sum(p => p.Amount) ?? 0;
            decimal totalIE = procEsts?.Sum(p => UseDentalPlanMaximums ? p.GetInsuranceEstimate(pos) : p.GetInsuranceEstimateWOutMax(pos)) ?? 0;

            IEnumerable<GuesClaimRecord> claims;
            // All claims that share the linked id, primary and secondary, contribute to the amount
            // already paid.
            claims = guarClaims?.Where(c => GetProcedureLinkedClaimid(c) == searchClaimId);

            decimal totalAlreadyPaid = claims?.Sum(c => c.TotalReceived) ?? 0;
            GuesClaimRecord partialPayClaim = claims?.Where(c => pos == EInsurancePosition.Primary ? c.InsType == EClaimInsType.PrimaryDentalClaim : c.InsType == EClaimInsType.SecondaryDentalClaim).FirstOrDefault();
            decimal otherPayment = 0;
            // A partially paid claim at this position moves its receipts from the fee side to the
            // estimate side. For example, fees 300, estimates 200 and 50 partially received give
            // min(300, 150) = 150.
            if (partialPayClaim != null && partialPayClaim.status != EClaimStatus.Paid && partialPayClaim.IsPartiallyPaid)
            {
                totalAlreadyPaid = totalAlreadyPaid - partialPayClaim.TotalReceived;
                otherPayment = partialPayClaim.TotalReceived;
            }

            // Align the partial payments.
            return Math.Max(0, Math.Min(totalAllowedAmounts - totalAlreadyPaid, totalIE - otherPayment));
        }

        public int GetInsId(bool primary)
        {
            AwaitMainTask();
            // Carrier id of the current patient's link at that position, or 0 when there is none;
            // insurance type is not checked.
            return patientLinks?.FirstOrDefault(link => link.Key == PatId)?.FirstOrDefault(item => item.Position == (primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary))?.CarrierId ?? default(int);
        }

        public IInsuranceBenefits GetInsuranceBenefits(int patId, EInsurancePosition position, bool familyFlag)
        {
            AwaitMainTask();
            PatInsuredLink insLink = GetInsuranceLink(position, patId);
            // An empty BenefitData is returned when there is no link or the link's carrier has no
            // entry.
            if (insLink == null || !carrierRecs.ContainsKey(insLink.CarrierId))
            {
                return new Data.BenefitData();
            }

            var renewalDate = GetRenewalDateForCarrier(insLink.CarrierId);
            IEnumerable<IInsuranceDedMax> deds = deductibles?.Where(d => d.Patid == patId && d.InsuredId == insLink.InsuredId);
            IEnumerable<IInsuranceDedMax> maxes = maximums?.Where(d => d.Patid == patId && d.InsuredId == insLink.InsuredId);
            // Pending estimates for the position, for the family or the current patient depending
            // on familyFlag.
            decimal estimates = GetSinglePendingInsEstYTD(position, familyFlag);

            return new BenefitData(renewalDate, deds, maxes, familyFlag, estimates);
        }

        public decimal GetPatTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            // Deductible taken at both positions for the current patient's treatment-plan
            // procedures. Unlike GetTotalTxProcEstDeductible, it does not check
            // UseDentalPlanMaximums.
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId)?.Where(p => p.IsA_Tx_procedure).Sum(p => p.GetDedAmount(EInsurancePosition.Primary) + p.GetDedAmount(EInsurancePosition.Secondary)) ?? 0;
        }

        public decimal GetPendingBilled(int patId, bool family)
        {
            AwaitMainTask();
            // When family is true, patId is ignored and every non-treatment-plan procedure pending
            // billing or dated today counts.
            return procedureEstimates?.Where(proc => family || proc.PatId == patId)?.Where(proc => !proc.IsA_Tx_procedure && proc.HasPendingBilledOrToday())?.Sum(p => p.Amount) ?? 0;
        }

        public ProcedureEstData GetProcedureEstData(int procId)
        {
            AwaitMainTask();
            // A blank ProcedureEstData rather than null when the id is not loaded.
            return procedureEstimates?.FirstOrDefault(p => p._GuesProcedureRec.ProcedureId == procId) ?? new ProcedureEstData();
        }

        public ProcedureEstData GetProcedureEstData(int procId, bool createOtherEstimator)
        {
            // createOtherEstimator is not read; this is the same lookup as the overload above.
            return GetProcedureEstData(procId);
        }

        public decimal GetSinglePendingInsEstYTD(EInsurancePosition position, bool familyFlag)
        {
            AwaitMainTask();
            // Unpaid-at-position, current-year, non-treatment-plan procedures, for the family when
            // familyFlag is true.
            IEnumerable<ProcedureEstData> procsThisYear = GetPatientProcedures(false, 0, false, familyFlag ? 0 : PatId)?.Where(p => !p.IsA_Tx_procedure && !p.GetClaimPaid(position) && p.GetYearFlag(position) == EInsYearFlag.CurrentYear);
            // Can build in-memory secondary claims, set claim flags and load carrier details, just
            // as during Calculate.
            IEnumerable<GuesClaimRecord> claims = procsThisYear?.Select(p => GetClaimForProcedureAtPosition(p, position, out bool claimGenerated)).Distinct();
            IEnumerable<GuesClaimRecord> claimPayments = claims?.Where(c => c != null && c.IsPartiallyPaid);
            decimal totalIE = procsThisYear?.Sum(p => p.GetInsuranceEstimate(position)) ?? 0;
            decimal totalReceived = claimPayments?.Sum(c => c.TotalReceived) ?? 0;
            // Estimates less what partially paid claims have already received, floored at 0.
            return Math.Max(0, totalIE - totalReceived);
        }

        public decimal GetTodaysSingleInsEst(int patID, bool family, EInsurancePosition position, out decimal claimAmount, out decimal primTotalReceived)
        {
            AwaitMainTask();
            claimAmount = 0;
            primTotalReceived = 0;
            decimal primPartialTotals = 0;
            System.DateTime? today = dataAccess?.GetCurrentDate();
            // Compares the procedure date to today exactly and keeps only completed procedures.
            IEnumerable<ProcedureEstData> procsToday = procedureEstimates?.Where(p => (p.PatId == patID || family) && p.ChartStatus == EChartStatus.Completed && p.Date == today);
            var claimsFoundPrim = new List<int>();
            IEnumerable<int> claimIds = guarClaims?.Select(c => GetProcedureLinkedClaimid(c));
            foreach (ProcedureEstData proc in procsToday)
            {
                if (position == EInsurancePosition.Secondary)
                {
                    // The claim amount accumulates fees only when the secondary position is asked
                    // for.
                    claimAmount += proc.Amount;
                }
                // Membership uses linked claim ids, but the claim itself is then found by matching
                // its own ClaimId to the procedure's ClaimId.
                if (claimIds != null && claimIds.Contains(proc.ClaimId))
                {
                    GuesClaimRecord claim = guarClaims.FirstOrDefault(c => c.ClaimId == proc.ClaimId);
                    // Each primary dental claim counts once. A claim paid at primary adds to
                    // primTotalReceived only. A partially paid one also adds to primPartialTotals,
                    // which is subtracted from the returned estimate.
                    if (claim != null && claim.InsType == EClaimInsType.PrimaryDentalClaim && !claimsFoundPrim.Contains(claim.ClaimId) && proc.GetClaimPaid(EInsurancePosition.Primary))
                    {
                        claimsFoundPrim.Add(claim.ClaimId);
                        primTotalReceived += claim.TotalReceived;
                    }
                    else if (claim != null && claimsFoundPrim != null && !claimsFoundPrim.Contains(claim.ClaimId) && claim.InsType == EClaimInsType.PrimaryDentalClaim && claim.IsPartiallyPaid)
                    {
                        claimsFoundPrim.Add(claim.ClaimId);
                        primTotalReceived += claim.TotalReceived;
                        primPartialTotals += claim.TotalReceived;
                    }
                }
            }

            return (procsToday?.Sum(p => !UseDentalPlanMaximums ? p.GetInsuranceEstimateWOutMax(position) : p.GetInsuranceEstimate(position)) ?? 0) - primPartialTotals;
        }

        public decimal GetTodaysTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
        {
            AwaitMainTask();
            System.DateTime? today = dataAccess?.GetCurrentDate();
            // Here the visit filter applies whenever useVisitNumber is true, independent of
            // useCaseId, unlike GetPatientProcedures.
            IEnumerable<ProcedureEstData> procEsts = useFamily ? procedureEstimates : GetProceduresForPatient(PatId);
            procEsts = useCaseId ? GetProceduresForCase(procEsts) : procEsts;
            procEsts = useVisitNumber ? GetProceduresForVisit(visitNumber, procEsts) : procEsts;
            // Patient portion of today's non-treatment-plan procedures, capped or uncapped by the
            // maximums setting.
            return procEsts?.Where(p => p.Date == today && !p.IsA_Tx_procedure)?.Sum(p => UseDentalPlanMaximums ? p.PatPortion : p.PatPortionWout) ?? 0;
        }

        public decimal GetTodaysTotalInsEst(int patID, bool family)
        {
            AwaitMainTask();
            EInsurancePosition[] positions = { EInsurancePosition.Primary, EInsurancePosition.Secondary };
            var today = dataAccess.GetCurrentDate();
            var todaysProcs = procedureEstimates?.Where(p => p.Date == today && !p.IsA_Tx_procedure && (family || p.PatId == patID));
            IEnumerable<int> claimIds = todaysProcs?.Where(p => p.ClaimId != 0).Select(p => p.ClaimId).Distinct();
            decimal totalPaidByIns = guarClaims?.Where(c => claimIds.Contains(GetProcedureLinkedClaimid(c))).Sum(c => c.TotalReceived) ?? 0;
            decimal totalAllowedCharges = todaysProcs?.Sum(p => p.Amount) ?? 0;
            // Adds both positions' estimates for each procedure before capping by fees less
            // amounts received.
            decimal totalEstimatedCharges = todaysProcs?.Sum(rec => positions.Sum(pos => UseDentalPlanMaximums ? rec.GetInsuranceEstimate(pos) : rec.GetInsuranceEstimateWOutMax(pos))) ?? 0;

            return Math.Max(0, Math.Min(totalAllowedCharges - totalPaidByIns, totalEstimatedCharges));
        }

        public decimal GetTotalGuarEst(int visitNumber, bool useVisitNumber, bool useCaseId, bool useFamily)
        {
            AwaitMainTask();
            IEnumerable<ProcedureEstData> procEsts = useFamily ? procedureEstimates : GetProceduresForPatient(PatId);
            procEsts = useCaseId ? GetProceduresForCase(procEsts) : procEsts;
            procEsts = useVisitNumber ? GetProceduresForVisit(visitNumber, procEsts) : procEsts;
            // Keeps procedures flagged current year at any valid position, so previous-year work
            // is excluded.
            procEsts = procEsts?.Where(p => InsPositionExtensions.ValidInsPositions().Any(pos => p.GetYearFlag(pos) == EInsYearFlag.CurrentYear));

            return procEsts?.Sum(p => UseDentalPlanMaximums ? p.PatPortion : p.PatPortionWout) ?? 0;
        }

        public decimal GetTotalPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            // Same current-year rule as GetTotalGuarEst, limited to the current patient and the
            // GetPatientProcedures filters.
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId)?.Where(p => {
                return InsPositionExtensions.ValidInsPositions().Any(pos => p.GetYearFlag(pos) == EInsYearFlag.CurrentYear);
            })?.Sum(proc => UseDentalPlanMaximums ? proc.PatPortion : proc.PatPortionWout) ?? 0;
        }

        public decimal GetTotalPatSingleInsEst(bool primary, int patId, int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            // Sums only treatment-plan procedures of the given patient, or the family when patId
            // is 0.
            IEnumerable<ProcedureEstData> txProceds = GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, patId)?.Where(p => p.IsA_Tx_procedure);
            EInsurancePosition pos = primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            return txProceds?.Sum(p => UseDentalPlanMaximums ? p.GetInsuranceEstimate(pos) : p.GetInsuranceEstimateWOutMax(pos)) ?? 0;
        }

        public decimal GetTotalProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            // Fees of every selected procedure of the current patient, whatever its type or year.
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId)?.Sum(proc => proc.Amount) ?? 0;
        }

        public decimal GetTotalSingleEstDeductible(bool primary, bool PatOnly, int visitNumber, bool useVisitNumber, bool useCaseId, bool ShowTxProcsOnly)
        {
            AwaitMainTask();
            EInsurancePosition pos = primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            // Sums insurance estimates at the position, for the current patient or the whole
            // family.
            IEnumerable<ProcedureEstData> procs = PatOnly ? GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId) : GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, 0);
            procs = ShowTxProcsOnly ? procs?.Where(p => p.IsA_Tx_procedure) : procs;
            return procs?.Sum(p => UseDentalPlanMaximums ? p.GetInsuranceEstimate(pos) : p.GetInsuranceEstimateWOutMax(pos)) ?? 0;
        }

        public decimal GetTotalTxCaseInsEst(int visitNumber, int patId, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            IEnumerable<ProcedureEstData> patProcs = GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, patId);
            // TotalInsEst or TotalInsEstWout covers every position of each treatment-plan
            // procedure.
            return patProcs?.Where(p => p.IsA_Tx_procedure)?.Sum(e => UseDentalPlanMaximums ? e.TotalInsEst : e.TotalInsEstWout) ?? 0;
        }

        public decimal GetTotalTxPlanInsEst(bool usePrimary, int patId)
        {
            AwaitMainTask();
            IEnumerable<ProcedureEstData> procs = GetProceduresForPatient(patId)?.Where(proc => proc.IsA_Tx_procedure);
            // CaseId 0 means no case filter.
            procs = CaseId == 0 ? procs : GetProceduresForCase(procs);
            EInsurancePosition pos = usePrimary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            return procs?.Sum(proc => UseDentalPlanMaximums ? proc.GetInsuranceEstimate(pos) : proc.GetInsuranceEstimateWOutMax(pos)) ?? 0;
        }

        public decimal GetTotalTxPlanPatPortion(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId)?.Where(p => p.IsA_Tx_procedure)?.Sum(e => UseDentalPlanMaximums ? e.PatPortion : e.PatPortionWout) ?? 0;
        }

        public decimal GetTotalTxPlanProcAmount(int patId)
        {
            AwaitMainTask();
            // Treatment-plan fees for one patient, or the whole family when patId is 0.
            return GetProceduresForPatient(patId)?.Where(p => p.IsA_Tx_procedure)?.Sum(e => e.Amount) ?? 0;
        }

        public decimal GetTotalTxPlanProcAmount(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, PatId)?.Where(p => p.IsA_Tx_procedure)?.Sum(e => e.Amount) ?? 0;
        }

        public decimal GetTotalTxProcEstDeductible(int visitNumber, bool useVisitNumber, bool useCaseId)
        {
            AwaitMainTask();
            if (!UseDentalPlanMaximums)
            {
                // With maximums off, this always reports no deductible.
                return 0;
            }
            return GetPatientProcedures(useVisitNumber, visitNumber, useCaseId, 0)?.Where(p => p.IsA_Tx_procedure)?.Sum(p => p.GetDedAmount(EInsurancePosition.Primary) + p.GetDedAmount(EInsurancePosition.Secondary)) ?? 0;
        }

        public int HasOutstandingClaim()
        {
            AwaitMainTask();
            // Counts unpaid claims of claim type Claim, so open pre-authorizations are not
            // counted.
            return openClaims.Count(c => c.ClaimType == Rallato.Common.Claims.EClaimType.Claim);
        }

        public decimal LoadTotalTxPlanProcAmountbyGuar(int patId, int guarId)
        {
            AwaitMainTask();
            // Queries the data access directly with case 0, so the result does not depend on the
            // loaded estimates or CaseId.
            return dataAccess.GetTxProceduresByGuar(guarId, 0)?.Where(proc => proc.PatId == patId).Sum(proc => proc.Amount) ?? 0;
        }

        public bool PreEstRequired(bool primary, int ProcCodeID)
        {
            AwaitMainTask();
            var pos = primary ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
            var insLink = GetInsuranceLink(pos, PatId);
            if (insLink == null)
            {
                return false;
            }

            // The coverage lookup requires the link's carrier id to be a key of coverageTables.
            var coverage = coverageTables[insLink.CarrierId] ?? new List<InsTab2Record>();
            // True when any loaded procedure of the family with that code id falls in a coverage
            // row that requires pre-authorization.
            return procedureEstimates?.Any(proc => proc.ProcCodeId == ProcCodeID && coverage.Any(cov => cov.PreAuthReq > 0 && InsTabRecContainsAdaCode(cov, proc.AdaCode))) ?? false;
        }

        public void RecalculateEstimates(int caseId, GuesEnums.GuestimateOptions guesOptions)
        {
            // Keeps the current patient and rebuilds only if the case, options or staleness call
            // for it.
            RepopulateEstimator(PatId, caseId, guesOptions, false);
        }

        public void RepopulateEstimator(int patId, int caseId, GuesEnums.GuestimateOptions guesOptions, bool forceRefresh)
        {
            AwaitMainTask();
            // With unchanged inputs and no forced refresh, the staleness flags are refreshed and
            // the run is skipped unless some estimate is stale. Any change reruns the full load
            // and calculation.
            if (patId == PatId && caseId == CaseId && GuesOptions == guesOptions && !forceRefresh)
            {
                dataAccess.UpdateStalenessFlags(procedureEstimates);
                if (!procedureEstimates.Any(proc => proc.DataIsStale))
                {
                    return;
                }
            }
            PatId = patId;
            CaseId = caseId;
            GuesOptions = guesOptions;
            RunMainTask();
        }

        public decimal TotalPatBenefitRemain(bool usePrimary)
        {
            AwaitMainTask();
            if (patientLinks == null)
            {
                return 0;
            }

            // MaximumLeftThisYear
            PatInsuredLink ins = patientLinks.FirstOrDefault(link => link.Key == PatId)?.FirstOrDefault(link => link.Position == (usePrimary ? EInsurancePosition.Primary : EInsurancePosition.Secondary));
            if (ins == null)
            {
                return 0;
            }

            IInsuranceDedMax max = maximums?.FirstOrDefault(max => max.Dedmaxdefid == 0 && max.Patid == PatId && max.InsuredId == ins.InsuredId && max.YearFlag == EInsYearFlag.CurrentYear);
            // The current-year maximum left after every procedure estimate has drawn on it, or 0
            // when none exists.
            return max?.GetBenefitOwed(true) ?? 0;
        }
        #endregion


        /// <summary>
        /// Public queries call this first so they never read state while a run is in progress.
        /// Without a running task it returns at once.
        /// </summary>
        public void AwaitMainTask()
        {
            if (mainTask != null && !mainTask.IsCompleted)
            {
                mainTask.Wait();
            }
        }

        public decimal GetTotalPaidClaimsYearToDate(int patId, bool usePrimary, bool useFamily)
        {
            // Uses the calendar year from 1 January, not the carrier's renewal date.
            var firstOfThisYear = new DateTime(dataAccess.GetCurrentDate().Year, 1, 1);
            var insuranceType = usePrimary ? EClaimInsType.PrimaryDentalClaim : EClaimInsType.SecondaryDentalClaim;
            var usedClaims = guarClaims.Where(c => c.status == EClaimStatus.Paid).ToList();
            // Keeps paid claims of the chosen position dated this year. The family-wide total is
            // narrowed to one patient when useFamily is false.
            usedClaims.RemoveAll(c => c.DateOfClaim < firstOfThisYear || c.InsType != insuranceType);
            if (!useFamily)
            {
                usedClaims.RemoveAll(c => c.PatId != patId);
            }
            return usedClaims.Select(c => c.TotalReceived).Sum();
        }

        public decimal? GetTodaysTotalAllowedAmounts(int patID, bool family)
        {
            AwaitMainTask();
            var position = new[] { EInsurancePosition.Primary, EInsurancePosition.Secondary };
            var today = dataAccess.GetCurrentDate();
            var todaysProcs = procedureEstimates?.Where(p => p.Date == today && !p.IsA_Tx_procedure && (family || p.PatId == patID));
            // Stays null when there are no procedures today. A procedure without a primary allowed
            // amount adds 0 but still makes the result non-null; for example, allowed amounts 150
            // and none give 150.
            decimal? todayAllowedTotal = null;
            foreach (ProcedureEstData proc in todaysProcs)
            {
                var procAllowedTmp = 0.0m;
                var allowedAmount = proc.GetAllowedAmount(EInsurancePosition.Primary);
                if (allowedAmount > 0)
                {
                    procAllowedTmp = allowedAmount;
                }

                if (todayAllowedTotal.HasValue)
                {
                    todayAllowedTotal = todayAllowedTotal + procAllowedTmp;
                }
                else
                {
                    todayAllowedTotal = procAllowedTmp;
                }

            }

            return todayAllowedTotal;
        }
        /// <summary>
        /// Returns the total adjustment today.
        /// </summary>
        /// <returns>Return the estimated adjustment</returns>
        public decimal? GetTodaysEstimatedTotalAdjustments(int patId, bool family)
        {
            AwaitMainTask();
            var today = dataAccess.GetCurrentDate();
            var todaysProcs = procedureEstimates?.Where(p => p.Date == today && !p.IsA_Tx_procedure && (family || p.PatId == patId));
            decimal? todayAdjustemntsTotal = null;
            foreach (ProcedureEstData p in todaysProcs)
            {
                var allowedAmount = p.GetAllowedAmount(EInsurancePosition.Primary);
                if (allowedAmount > 0 && p.Amount >= allowedAmount)
                {
                    if (todayAdjustemntsTotal.HasValue)
                    {
                        todayAdjustemntsTotal += p.Amount - allowedAmount;
                    }
                    else
                    {
                        todayAdjustemntsTotal = p.Amount - allowedAmount;
                    }
                }
            }
            return todayAdjustemntsTotal * -1.0m;

        }
        /// <summary>
        /// gets the total of all Adjustments
        /// </summary>
        public decimal? GetTotalFamilyAdjustments(int guarId)
        {
            AwaitMainTask();
            // Uses every loaded non-treatment-plan procedure of the family, whatever its date.
            var procEsts = procedureEstimates?.Where(p => !p.IsA_Tx_procedure);
            decimal? todayAdjustemntsTotal = null;
            foreach (ProcedureEstData p in procEsts)
            {
                var allowedAmount = p.GetAllowedAmount(EInsurancePosition.Primary);
                if (allowedAmount > 0 && p.Amount >= allowedAmount)
                {
                    if (todayAdjustemntsTotal.HasValue)
                    {
                        todayAdjustemntsTotal += p.Amount - allowedAmount;
                    }
                    else
                    {
                        todayAdjustemntsTotal = p.Amount - allowedAmount;
                    }
                }
            }

            return todayAdjustemntsTotal * -1.0m;
        }

        public decimal? GetTotalFamilyAllowedAmounts(int guarId)
        {
            AwaitMainTask();
            var procEsts = procedureEstimates?.Where(p => !p.IsA_Tx_procedure);
            // Starts at 0, so the result is 0 rather than null when no procedure has a positive
            // primary allowed amount.
            decimal? totalAllowedAmount = 0;
            foreach (ProcedureEstData p in procEsts)
            {
                decimal? tmpTotalAllowed = null;
                var primAllowed = p.GetAllowedAmount(EInsurancePosition.Primary);
                if (primAllowed > 0)
                {
                    tmpTotalAllowed = primAllowed;
                    if (totalAllowedAmount.HasValue)
                    {
                        totalAllowedAmount += tmpTotalAllowed;
                    }
                    else
                    {
                        totalAllowedAmount = tmpTotalAllowed;
                    }
                }
            }
            return totalAllowedAmount;
        }
    }
}
