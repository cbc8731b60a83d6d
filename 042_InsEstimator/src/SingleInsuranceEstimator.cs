/*
 * Builds the estimate state for one insurance position, primary or secondary, across a patient's
 * family. The constructor loads records into DatabaseData, builds plan data from them, builds the
 * insured patients from the plan data, removes procedures of uninsured patients, combines and
 * types the rest, and then sorts the family's procedures with CompareTxProcedures. Each of those
 * steps consumes the previous one's result, so they must run in that order. Recalculation rebuilds
 * the insured patients and resets the family totals. PreEstRequired answers from the loaded
 * coverage table, and CompareTxProcedures decides which procedures come first when benefits are
 * allocated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep;
using Rallato.Persist.Common;
using Rallato.Persist;
using Rallato.Common.Insurance;

namespace InsEstimator
{
    /// <summary>
    /// One instance covers a single insurance position; PrimaryInsurance tells which.
    /// </summary>
    public class SingleInsuranceEstimator
    {
        protected IDataAccess _dataAccess;
        protected DatabaseData _insData;
        protected GuesPatientRecord _guesPatientRec;


        /// <summary>
        /// Per-year totals whose FamBenefitRemain is seeded from the insured patients in the
        /// constructor and again on recalculation.
        /// </summary>
        public Totals _totalsThisYear;
        public Totals _totalsLastYear;

        private readonly CompareTxProcedures _TxProcComparer;
        /// <summary>
        /// Running family benefit estimates, reset to 0 in the constructor and in
        /// RecalculateProcedureEstimates.
        /// </summary>
        public decimal _famBenefitEstThisYear;
        public decimal _famBenefitEstLastYear;

        public InsPlanData InsurancePlanData { get; }

        public InsuredPatients _insuredPatients;
        private bool _useDentalPlanMaximums;
        private bool _calculateTxPlanProcedures;

        public DatabaseData InsDatabaseData
        {
            get { return _insData; }
        }

        /// <summary>
        /// Takes the secondary or primary insured id from the patient record. When it is 0, a
        /// related insured id from the record's getter is passed on instead while insuredId stays
        /// 0. The list of unfound guarantor records is passed by ref to the orphan-claim step,
        /// which can change it for the caller.
        /// </summary>
        public SingleInsuranceEstimator(IDataAccess dataAccess, GuesPatientData GuesPatientData, PatRecord patRec,
            bool primaryInsFlag, bool useDentalPlanMaximums, bool calculateTxPlanProcedures, int caseId,
            EntityCollection<GuesProcedureRecord> unpaidProcedures,
            ref EntityCollection<PatRecord> unfoundGuarPatRecordList)
        {
            int insuredId = 0;
            int relatedInsuredId = 0;

            if (!primaryInsFlag)
            {
                insuredId = patRec.ScInsuredId;
                if (insuredId == 0)
                {
                    relatedInsuredId = patRec.GetSecondaryInsuredId();
                }
            }
            else
            {
                insuredId = patRec.PrInsuredId;
                if (insuredId == 0)
                {
                    relatedInsuredId = patRec.GetPrimaryInsuredId();
                }
            }
            // Must be set before the comparer is created, because the comparer captures this flag.
            PrimaryInsurance = primaryInsFlag;

            _calculateTxPlanProcedures = calculateTxPlanProcedures;
            _useDentalPlanMaximums = useDentalPlanMaximums;
            _totalsThisYear = new Totals();
            _totalsLastYear = new Totals();
            _TxProcComparer = new CompareTxProcedures(PrimaryInsurance);

            _insData = new DatabaseData(dataAccess, GuesPatientData.GuesPatientRec, PrimaryInsurance,
                GuesPatientData.PatientData._patientRecord, insuredId, relatedInsuredId, caseId, _calculateTxPlanProcedures, unpaidProcedures);
            _insData.AddOphanClaimPatients(dataAccess, ref unfoundGuarPatRecordList, null);
            InsurancePlanData = new InsPlanData(dataAccess, _insData);
            FillInsuredPatientsArray(false);
            // Needs the insured patients filled above to know which procedures belong to uninsured
            // patients.
            _insData.RemoveAllUninsuredProcedures(_insuredPatients);
            _insData.CombineAllProcedures();
            _insData.FillDeductibleTypes();
            // Sorting comes last so that the combined list is what gets ordered.
            _insData.FamilysInsProcedureCollection.Sort(_TxProcComparer);

            _famBenefitEstThisYear = 0;
            _famBenefitEstLastYear = 0;
            _totalsThisYear.FamBenefitRemain = _insuredPatients.FamBenefitRemaining;
            _totalsLastYear.FamBenefitRemain = _insuredPatients.LastYrFamBenefitRemaining;
        }

        /// <summary>
        /// Releases references held by the plan data and the database data; _insData is cleaned
        /// without a null check, unlike InsurancePlanData.
        /// </summary>
        public void CleanMemory()
        {
            _guesPatientRec = null;
            if (InsurancePlanData != null)
            {
                InsurancePlanData.CleanMemory();
            }
            _dataAccess = null;
            _insData.CleanMemory();
        }

        /// <summary>
        /// Only the two flags are updated before the insured patients are rebuilt from scratch;
        /// the family totals and running estimates then start again from the rebuilt patients.
        /// </summary>
        public void RecalculateProcedureEstimates(bool useDentalPlanMaximums, bool calculateTxPlanProcedures, SingleInsuranceEstimator otherInsEstimator, int caseId)
        {
            _calculateTxPlanProcedures = calculateTxPlanProcedures;
            _useDentalPlanMaximums = useDentalPlanMaximums;
            // Passing true forces a new InsuredPatients; the previous one is cleaned first, and
            // every patient is added again.
            FillInsuredPatientsArray(true);
            _famBenefitEstThisYear = 0;
            _famBenefitEstLastYear = 0;
            _totalsThisYear.FamBenefitRemain = _insuredPatients.FamBenefitRemaining;
            _totalsLastYear.FamBenefitRemain = _insuredPatients.LastYrFamBenefitRemaining;
        }

        public bool BothPrimAndSecAreSameInsPlan()
        {
            return InsurancePlanData.BothPrimAndSecAreSameInsPlan();
        }

        /// <summary>
        /// True only when the patient is among this estimator's insured patients and that patient's
        /// secondary insured id equals this estimator's insured id.
        /// </summary>
        public bool PatientUsesThisInsAsSecondary(int patId)
        {
            bool retVal = false;
            PatientData patData = _insuredPatients.GetPatientById(patId);
            if (patData != null &&
                patData._patientRecord.ScInsuredId == _insData._insuredId)
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Scans every orphan claim, so if several share the id, the last match wins; returns 0
        /// when there is no match or no data.
        /// </summary>
        public decimal GetOrphanedClaimEstimate(int claimId)
        {
            decimal retVal = 0;
            if (_insData != null)
            {
                if (_insData.OrpahnClaimCollection != null)
                {
                    foreach (GuesClaimRecord clRec in _insData.OrpahnClaimCollection)
                    {
                        if (clRec.ClaimId == claimId)
                        {
                            retVal = clRec.Est;
                        }
                    }

                }
            }
            return retVal;
        }

        public PatientData GetPatientById(int patId)
        {
            return _insuredPatients.GetPatientById(patId);
        }

        /// <summary>
        /// An unknown patient gets a new empty InsuranceBenefits rather than null. The cast means
        /// the estimator passed in must be an InsuranceEstimator, or the cast throws.
        /// </summary>
        public IInsuranceBenefits GetInsuranceBenefits(int patId, IInsuranceEstimator insEstimator,
            EInsurancePosition position, bool familyFlag)
        {
            IInsuranceBenefits benefits = null;

            PatientData patData = GetPatientById(patId);
            if(patData != null)
            {
                benefits = patData.GetInsuranceBenefitsPat((InsuranceEstimator)insEstimator, position, familyFlag);
            }
            else
            {
                benefits = new InsuranceBenefits();
            }
            return benefits;
        }


        /// <summary>
        /// Creates InsuredPatients only on the first call or when recalculating, then adds every
        /// patient in the patient collection to it.
        /// </summary>
        private void FillInsuredPatientsArray(bool recalculate)
        {
            if (_insuredPatients == null || recalculate == true)
            {
                if (_insuredPatients != null)
                {
                    _insuredPatients.CleanMemory();
                }
                _insuredPatients = new InsuredPatients(_insData._subscriberData, this.InsurancePlanData, _useDentalPlanMaximums);
            }

            if (_insData.PatientCollection != null)
            {
                foreach (PatRecord patRec in _insData.PatientCollection)
                {
                    _insuredPatients.AddPatient(patRec, this.InsurancePlanData, _useDentalPlanMaximums);
                }
            }
        }

        public List<ProcedureEstData> FamilyInsProcedures
        {
            get { return _insData.FamilysInsProcedureCollection; }
        }

        public bool PrimaryInsurance { get; set; }

        /// <summary>
        /// Finds the coverage row whose BegProc to EndProc range contains AdaCode, comparing
        /// case-insensitively with both ends inclusive; for example a code compared against a row
        /// whose BegProc and EndProc equal that code still matches. Returns false when the table is
        /// null or no row matches.
        /// </summary>
        public bool PreEstRequired(string AdaCode)
        {
            bool returnValue = false;
            InsTab2Record insTab;
            bool foundCoverageRecord = false;

            if (_insData.CoverageTableCollection != null)
            {
                // The loop stops at the first matching row even when that row does not require
                // pre-authorization, so later overlapping rows are never consulted.
                for (int i = 0; ((i < _insData.CoverageTableCollection.Count) && !foundCoverageRecord); i++)
                {
                    insTab = _insData.CoverageTableCollection[i];
                    if (string.Compare(AdaCode, insTab.BegProc, true, System.Globalization.CultureInfo.InvariantCulture) >= 0 &&
                        string.Compare(AdaCode, insTab.EndProc, true, System.Globalization.CultureInfo.InvariantCulture) <= 0)
                    {
                        if (insTab.PreAuthReq != 0)
                        {
                            returnValue = true;
                        }
                        foundCoverageRecord = true;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Orders procedures for benefit allocation. Keys in priority order: chart status Completed,
        /// treatment visit, date, pre-authorisation, amount (descending), procedure code, tooth
        /// range start, and procedure id.
        /// </summary>
        public class CompareTxProcedures : IComparer<ProcedureEstData>
        {
            /// <summary>
            /// When false, the primary pre-authorization key is skipped; the secondary
            /// pre-authorization key applies either way.
            /// </summary>
            private readonly bool _primaryInsuranceFlag;

            public CompareTxProcedures(bool primaryInsuranceFlag)
            {
                _primaryInsuranceFlag = primaryInsuranceFlag;
            }
            /// <summary>
            /// Keys are checked in turn, and the first that differs decides the result.
            /// </summary>
            public int Compare(ProcedureEstData x, ProcedureEstData y)
            {
                // Completed procedures sort before all others. For two non-completed procedures, a
                // visit number of 0 is treated as Int16.MaxValue, so visits 3 and 0 compare as 3
                // against 32767 and the numbered visit goes first. Equal visits, or two completed
                // procedures, fall through to the date key.
                if (x._GuesProcedureRec.ChartStatus != Rallato.Common.Progress.EChartStatus.Completed &&
                    y._GuesProcedureRec.ChartStatus != Rallato.Common.Progress.EChartStatus.Completed)
                {
                    //They are not tes - Treatement Plan procedures
                    Int16 vistNumber1 = x._GuesProcedureRec.TxCaseVistNumber;
                    Int16 vistNumber2 = y._GuesProcedureRec.TxCaseVistNumber;
                    if (vistNumber1 == 0)
                    {
                        vistNumber1 = System.Int16.MaxValue;
                    }
                    if (vistNumber2 == 0)
                    {
                        vistNumber2 = System.Int16.MaxValue;
                    }
                    if (vistNumber1 < vistNumber2)
                    {
                        return -1;
                    }
                    else if (vistNumber1 > vistNumber2)
                    {
                        return 1;
                    }
                }
                else if (x._GuesProcedureRec.ChartStatus != Rallato.Common.Progress.EChartStatus.Completed &&
                    y._GuesProcedureRec.ChartStatus == Rallato.Common.Progress.EChartStatus.Completed)
                {
                    //only x is tes
                    return 1;
                }
                else if (x._GuesProcedureRec.ChartStatus == Rallato.Common.Progress.EChartStatus.Completed &&
                    y._GuesProcedureRec.ChartStatus != Rallato.Common.Progress.EChartStatus.Completed)
                {
                    //only y is tes
                    return -1;
                }

                //sort by date
                if (x._GuesProcedureRec.Date < y._GuesProcedureRec.Date)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.Date > y._GuesProcedureRec.Date)
                {
                    return 1;
                }

                // A positive pre-authorized amount puts a procedure ahead of one without, so it is
                // reached first when benefits are allocated.
                if (_primaryInsuranceFlag)
                {
                    //sort so that presurvice records go first and therfore will get the benefits
                    if (x._GuesProcedureRec.PrPreAuthAmt > 0 && y._GuesProcedureRec.PrPreAuthAmt <= 0)
                    {
                        return -1;
                    }
                    else if (x._GuesProcedureRec.PrPreAuthAmt <= 0 && y._GuesProcedureRec.PrPreAuthAmt > 0)
                    {
                        return 1;
                    }
                }

                if (x._GuesProcedureRec.ScPreAuthAmt > 0 && y._GuesProcedureRec.ScPreAuthAmt <= 0)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.ScPreAuthAmt <= 0 && y._GuesProcedureRec.ScPreAuthAmt > 0)
                {
                    return 1;
                }

                //sort by amount large to small
                if (x._GuesProcedureRec.Amount > y._GuesProcedureRec.Amount)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.Amount < y._GuesProcedureRec.Amount)
                {
                    return 1;
                }
                //sort by procedure
                if (x._GuesProcedureRec.ProcCodeId < y._GuesProcedureRec.ProcCodeId)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.ProcCodeId > y._GuesProcedureRec.ProcCodeId)
                {
                    return 1;
                }
                //sort by tooth range start
                if (x._GuesProcedureRec.RangeStart < y._GuesProcedureRec.RangeStart)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.RangeStart > y._GuesProcedureRec.RangeStart)
                {
                    return 1;
                }
                //sort by id, the older procedures go first
                if (x._GuesProcedureRec.ProcedureId < y._GuesProcedureRec.ProcedureId)
                {
                    return -1;
                }
                else if (x._GuesProcedureRec.ProcedureId > y._GuesProcedureRec.ProcedureId)
                {
                    return 1;
                }
                //they must be equal
                return 0;
            }
        }
    }
}
