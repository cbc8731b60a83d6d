/*
 * Keeps one process-wide insurance estimator in a static property and exposes integer-based entry
 * points over it. SetDB_Connection picks the shared connection and whether static records are
 * loaded. CreateInsEstimator or SetInsEstimator then builds the estimator or refreshes it.
 * GetInsEstOutput, GetProcedureDataItem and GetProcedureHelpText read results from it, taking raw
 * ints that are mapped onto enums. The static patient, case and options fields record what the
 * current estimator was built for, so SetInsEstimator can decide whether to repopulate. Money
 * results are returned as whole cents in an int through DecimalToMoney.
 */
using System;
using Rallato.PORep;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Common.Insurance;
using System.Windows.Forms;
using Rallato.Common;
using System.Linq;
using Rallato.Persist.Core;

namespace InsEstimator
{
    /// <summary>
    /// Static-only holder; the private constructor below keeps it from being instantiated.
    /// </summary>
    public class EstimatorSingleton
    {
        /// <summary>
        /// These three fields hold the arguments the current Instance was built or last repopulated
        /// with; SetInsEstimator compares new arguments against them.
        /// </summary>
        private static int _patId;
        private static int _caseId;
        private static GuesEnums.GuestimateOptions _guesOptions;


        /// <summary>
        /// Set by SetDB_Connection; while true, each newly built estimator calls fillStaticRecords
        /// straight after construction.
        /// </summary>
        private static bool _useStaticRecords = false;
        /// <summary>
        /// Shared connection; while it is null, SetInsEstimator opens a temporary connection of its
        /// own for each build and closes it afterwards.
        /// </summary>
        private static IGenerationConnection _connection = null;

        /// <summary>
        /// One help-text getter shared by every GetProcedureHelpText call.
        /// </summary>
        private static TxHelpTextGetter _helpTextGetter = new TxHelpTextGetter();

        /// <summary>
        /// The single estimator; null until CreateInsEstimator or SetInsEstimator runs, and null
        /// again after SetDB_Connection(false).
        /// </summary>
        public static IInsuranceEstimator Instance { get; private set; }= null;

        private EstimatorSingleton()
        {}

        /// <summary>
        /// Builds the estimator only when none exists; with an existing one the call does nothing,
        /// even for a different patient or case. It passes _connection as it stands, which may be
        /// null, and hands the given data access on to the estimator.
        /// </summary>
        public static void CreateInsEstimator(int patId, int caseId,
            GuesEnums.GuestimateOptions guesOptions, IDataAccess datbaseAccess)
        {

            if (Instance == null)
            {
                Instance = new EstimateHelper(patId, caseId, guesOptions, _connection, datbaseAccess);

                if (_useStaticRecords)
                {
                    Instance.fillStaticRecords();
                }
                _patId = patId;
                _caseId = caseId;
                _guesOptions = guesOptions;
            }
        }

        public static void SetInsEstimator(int patId, int caseId,
            GuesEnums.GuestimateOptions guesOptions, bool refresh)
        {
            if (Instance == null)
            {
                // The temporary connection must stay open until fillStaticRecords has run, which
                // is why it is closed only after that step.
                IGenerationConnection con = _connection;
                if (_connection == null)  //for the dll we must make our own connection
                {
                    con = Manager.GetNewConnection();
                    con.Open();
                }
                Instance = new EstimateHelper(patId, caseId, guesOptions, con, null);

                if (_useStaticRecords)
                {
                    Instance.fillStaticRecords();
                }
                if (_connection == null)                   //for the dll we must make our own connection
                {
                    con.Close();
                }
                _patId = patId;
                _caseId = caseId;
                _guesOptions = guesOptions;
            }
            else if (refresh || patId != _patId || caseId != _caseId ||
                guesOptions != _guesOptions)
            {  //repopulation desired either because explicitly required or if there is a change in patient
                // Repopulates the existing estimator in place rather than rebuilding it; with the
                // same patient, case and options and refresh false, nothing happens.
                _patId = patId;
                _caseId = caseId;
                _guesOptions = guesOptions;
                Instance.RepopulateEstimator(patId, caseId, guesOptions, true);
            }
        }

        /// <summary>
        /// Shorthand for the overload with no supplied connection.
        /// </summary>
        public static void SetDB_Connection(bool start)
        {
            SetDB_Connection(start, null);
        }

        /// <summary>
        /// With start true, turns static records on and uses the given connection, opening it if
        /// closed, or creates and opens a new one. With start false, closes the current shared
        /// connection, adopts any given connection without opening it, and clears and discards the
        /// estimator so the next build starts fresh.
        /// </summary>
        public static void SetDB_Connection(bool start, IGenerationConnection con)
        {
            _useStaticRecords = start;
            if (start)
            {
                if (con == null)
                {
                    Manager morm = new Manager();
                    _connection = morm.CreateConnection();
                    _connection.Open();
                }
                else
                {
                    _connection = con;

                    if (!_connection.IsConnectionOpen())
                    {
                        _connection.Open();
                    }
                }
            }
            else
            {
                if (_connection != null)
                {
                    _connection.Close();
                }
                _connection = null;

                // A connection passed together with start false becomes the shared connection, but
                // static records stay off.
                if (con != null)
                {
                    _connection = con;
                }


                //clear memory since destructor is throwing exceptions
                if (Instance != null)
                {
                    // Both clears run before the reference is dropped, so the old estimator has
                    // released its data before the next Create or Set builds a new one.
                    Instance.ClearStaticRecords();
                    Instance.ClearMemory();
                }
                Instance = null;
            }
        }

        /// <summary>
        /// Maps outputType to an enum and dispatches on it; returns 0 when there is no estimator or
        /// the type is unknown or unhandled. Most branches return cents from DecimalToMoney.
        /// RenewalDate returns the converter's integer date form. The pre-estimate branches return
        /// 1 or 0. The insurance id and outstanding-claim branches return the estimator's int
        /// unchanged.
        /// </summary>
        public static int GetInsEstOutput(int outputType, int inputParam)
        {
            // Used when an allowed-amount total has no value; through DecimalToMoney it comes out
            // as -100.
            const int Errorvalue = -1;
            // Used when an adjustments total has no value; through DecimalToMoney it comes out as
            // 100.
            const int LARGE_MONEY = 1;

            int retVal = 0;

            if (Instance != null)
            {
                GuesEnums.EstOutputType enumOutput = EstimatorSingleton.GetEstOutputType(outputType);
                switch (enumOutput)
                {
                    case GuesEnums.EstOutputType.TodaysPatientInsEst:
                        retVal = DecimalToMoney(Instance.GetTodaysTotalInsEst(Instance.PatId, false));
                        break;
                    case GuesEnums.EstOutputType.TodaysFamilyInsEst:
                        retVal = DecimalToMoney(Instance.GetTodaysTotalInsEst(Instance.PatId, true));
                        break;
                    case GuesEnums.EstOutputType.TodaysPatientGuarEst:
                        retVal = DecimalToMoney(Instance.GetTodaysTotalGuarEst(0 /* used to be case no*/, false, false, false));
                        break;
                    case GuesEnums.EstOutputType.TodaysFamilyGuarEst:
                        retVal = DecimalToMoney(Instance.GetTodaysTotalGuarEst(0 /* used to be case no*/, false, false, true));
                        break;
                    case GuesEnums.EstOutputType.FamilyInsEst:
                        bool pIns = false;
                        bool sIns = false;
                        // inputParam 1 sets the primary flag and 2 sets the secondary flag; any
                        // other value leaves both false. The result is the sum of the two calls
                        // that differ only in their first argument.
                        if (inputParam == 1)
                        {
                            pIns = true;
                        }
                        else if (inputParam == 2)
                        {
                            sIns = true;
                        }
                        retVal = DecimalToMoney(Instance.GetTotalFamilySingleInsEst(true, 0 /* used to be case no*/, false, false, pIns, false, sIns));
                        retVal += DecimalToMoney(Instance.GetTotalFamilySingleInsEst(false, 0 /* used to be case no*/, false, false, pIns, false, sIns));
                        break;
                    case GuesEnums.EstOutputType.FamilyGuarEst:
                        retVal = DecimalToMoney(Instance.GetTotalGuarEst(0 /* used to be case no*/, false, false, true));
                        break;
                    case GuesEnums.EstOutputType.ClaimPrInsEst:
                        retVal = DecimalToMoney(Instance.GetClaimInsEst(true, inputParam));
                        break;
                    case GuesEnums.EstOutputType.ClaimScInsEst:
                        retVal = DecimalToMoney(Instance.GetClaimInsEst(false, inputParam));
                        break;
                    case GuesEnums.EstOutputType.TotalTxPrInsEstWoMax:
                        retVal = DecimalToMoney(Instance.GetTotalTxPlanInsEst(true , 0));
                        break;
                    case GuesEnums.EstOutputType.TotalTxScInsEstWoMax:
                        retVal = DecimalToMoney(Instance.GetTotalTxPlanInsEst(false , 0));
                        break;
                    case GuesEnums.EstOutputType.TotalTxInsEstWMax:
                        // Adds the primary and secondary treatment-plan estimates, both requested
                        // with 0 as the second argument.
                        retVal = DecimalToMoney(Instance.GetTotalTxPlanInsEst(true , 0 /* used to be case no*/));
                        retVal += DecimalToMoney(Instance.GetTotalTxPlanInsEst(false , 0 /* used to be case no*/));
                        break;
                    case GuesEnums.EstOutputType.TotalTxPatEstWMax:
                        // Same sum as above, but inputParam is passed through as the second
                        // argument.
                        retVal = DecimalToMoney(Instance.GetTotalTxPlanInsEst(true ,inputParam /* used to be case no*/));
                        retVal += DecimalToMoney(Instance.GetTotalTxPlanInsEst(false, inputParam /* used to be case no*/));
                        break;
                    case GuesEnums.EstOutputType.PendingBilled:
                        retVal = DecimalToMoney(Instance.GetPendingBilled(Instance.PatId, true));
                        break;


                    case GuesEnums.EstOutputType.TotalTxProcAmount:
                        // Without primary insurance, the total is loaded by guarantor using the
                        // stored patient id, with inputParam as the case number; otherwise the
                        // plan total is requested with inputParam.
                        if (!Instance.HasPrimaryInsurance())
                        {
                            int caseNumber = inputParam;
                            retVal = DecimalToMoney(Instance.LoadTotalTxPlanProcAmountbyGuar(_patId, caseNumber));
                        }
                        else
                        {
                            retVal = DecimalToMoney(Instance.GetTotalTxPlanProcAmount(inputParam));
                        }
                        break;

                    case GuesEnums.EstOutputType.TotalPatPrBenefitRemain:
                        retVal = DecimalToMoney(Instance.TotalPatBenefitRemain(true));
                        break;
                    case GuesEnums.EstOutputType.TotalPatScBenefitRemain:
                        retVal = DecimalToMoney(Instance.TotalPatBenefitRemain(false));
                        break;
                    case GuesEnums.EstOutputType.TotalFamPrBenefitRemain:
                        {
                            // The family benefit remaining is always requested with 0, whatever
                            // inputParam holds.
                            int inputParamCase = 0;
                            retVal = DecimalToMoney(Instance.FamBenefitRemainThisYear(inputParamCase /* used to be case no*/, EInsurancePosition.Primary));
                        }
                        break;
                    case GuesEnums.EstOutputType.TotalFamScBenefitRemain:
                        {
                            int inputParamCase = 0;
                            retVal = DecimalToMoney(Instance.FamBenefitRemainThisYear(inputParamCase /* used to be case no*/, EInsurancePosition.Secondary));
                        }
                        break;
                    case GuesEnums.EstOutputType.RenewalDate:
                        // inputParam 0 selects primary; any other value selects secondary.
                        EInsurancePosition position = inputParam == 0 ? EInsurancePosition.Primary : EInsurancePosition.Secondary;
                        retVal = RALLATODateConverter.ToRallatoDate(Instance.GetRenewalDate(position));
                        break;
                    case GuesEnums.EstOutputType.PrPreEstRequired:
                        retVal = (Instance.PreEstRequired(true, inputParam)) ? 1 : 0;
                        break;
                    case GuesEnums.EstOutputType.ScPreEstRequired:
                        retVal = (Instance.PreEstRequired(false, inputParam)) ? 1 : 0;
                        break;
                    case GuesEnums.EstOutputType.GetINS_RECInsID:
                        // As with the renewal date, 0 selects primary and anything else selects
                        // secondary.
                        if (inputParam == 0)
                        {
                            retVal = Instance.GetInsId(true);
                        }
                        else
                        {
                            retVal = Instance.GetInsId(false);
                        }
                        break;
                    case GuesEnums.EstOutputType.HasOutstandingClaim:
                        retVal = Instance.HasOutstandingClaim();
                        break;
                    case GuesEnums.EstOutputType.TodaysPatientAllowedAmounts:
                        decimal? totalTodaysPatientAllowedAmounts = Instance.GetTodaysTotalAllowedAmounts(Instance.PatId, false);
                        if (!totalTodaysPatientAllowedAmounts.HasValue)
                        {
                            totalTodaysPatientAllowedAmounts = Errorvalue;
                        }
                        retVal = DecimalToMoney(totalTodaysPatientAllowedAmounts.Value);
                        break;
                    case GuesEnums.EstOutputType.TodaysPatientAdjustments:
                        decimal? totalTodaysPatientAdjustments = Instance.GetTodaysEstimatedTotalAdjustments(Instance.PatId, false);
                        if (!totalTodaysPatientAdjustments.HasValue)
                        {
                            totalTodaysPatientAdjustments = LARGE_MONEY;
                        }
                        retVal = DecimalToMoney(totalTodaysPatientAdjustments.Value);
                        break;
                    case GuesEnums.EstOutputType.TodaysFamilyAllowedAmounts:

                        decimal? totalTodaysFamilyAllowedAmounts = Instance.GetTodaysTotalAllowedAmounts(Instance.PatId, true);
                        if (!totalTodaysFamilyAllowedAmounts.HasValue)
                        {
                            totalTodaysFamilyAllowedAmounts = Errorvalue;
                        }
                        retVal = DecimalToMoney(totalTodaysFamilyAllowedAmounts.Value);
                        break;
                    case GuesEnums.EstOutputType.TodaysFamilyAdjustments:
                        decimal? totalTodaysFamilyAdjustments = Instance.GetTodaysEstimatedTotalAdjustments(Instance.PatId, true);
                        if (!totalTodaysFamilyAdjustments.HasValue)
                        {
                            totalTodaysFamilyAdjustments = LARGE_MONEY;
                        }
                        retVal = DecimalToMoney(totalTodaysFamilyAdjustments.Value);
                        break;
                    case GuesEnums.EstOutputType.TotalFamilyAdjustments:
                        decimal? totalFamilyAdjustments = Instance.GetTotalFamilyAdjustments(Instance.GuarId);
                        if (!totalFamilyAdjustments.HasValue)
                        {
                            totalFamilyAdjustments = LARGE_MONEY;
                        }
                        retVal = DecimalToMoney(totalFamilyAdjustments.Value);
                        break;
                    case GuesEnums.EstOutputType.TotalFamilyAllowedAmounts:
                        decimal? totalFamilyAllowedAmounts = Instance.GetTotalFamilyAllowedAmounts(Instance.GuarId);
                        if (!totalFamilyAllowedAmounts.HasValue)
                        {
                            totalFamilyAllowedAmounts = Errorvalue;
                        }
                        retVal = DecimalToMoney(totalFamilyAllowedAmounts.Value);
                        break;
                    default:
                        break;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Any int that is not a defined member becomes NotValid, which GetInsEstOutput sends to
        /// its default branch, so the result is 0.
        /// </summary>
        public static GuesEnums.EstOutputType GetEstOutputType(int enumValue)
        {
            GuesEnums.EstOutputType retVal = GuesEnums.EstOutputType.NotValid;
            if (Enum.IsDefined(typeof(GuesEnums.EstOutputType), enumValue))
            {
                retVal = (GuesEnums.EstOutputType)enumValue;
            }
            return retVal;
        }
        
        /// <summary>
        /// Casts both ints straight to their enums, fetches the procedure's estimate data, builds
        /// help texts for the options, and joins the texts for the requested position one per line.
        /// </summary>
        public static string GetProcedureHelpText(int procId, int insPosition, int enumValue)
        {
            EInsurancePosition position = (EInsurancePosition)insPosition;
            GuesEnums.GuestimateOptions options = (GuesEnums.GuestimateOptions)enumValue;

            ProcedureEstData data = Instance.GetProcedureEstData(procId);
            TxHelpTextContainer titleAndText = _helpTextGetter.GetHelpText(data, options);
            var helpTexts = titleAndText.GetHelpTexts(position);
            return string.Join(Environment.NewLine, helpTexts);
        }

        /// <summary>
        /// Any exception raised during the lookup is caught, shown in a message box together with
        /// enumValue, and the method returns 0. An undefined enumValue maps to NotValid and also
        /// yields 0.
        /// </summary>
        public static int GetProcedureDataItem(int ProcId, int enumValue)
        {
            int retVal = 0;
            try
            {
                GuesEnums.EProcedureEst enumOutput = EstimatorSingleton.GetEProcedureEst(enumValue);
                if (Instance != null)
                {
                    ProcedureEstData procEstData = Instance.GetProcedureEstData(ProcId);
                    switch (enumOutput)
                    {
                        case GuesEnums.EProcedureEst.PrPercentPay:
                            retVal = DecimalToMoney(procEstData.GetCoveragePercent(EInsurancePosition.Primary));
                            break;
                        case GuesEnums.EProcedureEst.PrCoPayAmount:
                            retVal = DecimalToMoney(procEstData.GetCoPayAmount(EInsurancePosition.Primary));
                            break;
                        case GuesEnums.EProcedureEst.ScPercentPay:
                            retVal = DecimalToMoney(procEstData.GetCoveragePercent(EInsurancePosition.Secondary));
                            break;
                        case GuesEnums.EProcedureEst.ScCoPayAmount:
                            retVal = DecimalToMoney(procEstData.GetCoPayAmount(EInsurancePosition.Secondary));
                            break;
                        case GuesEnums.EProcedureEst.PrInsEst:
                            retVal = DecimalToMoney(procEstData.GetInsuranceEstimate(EInsurancePosition.Primary));
                            break;
                        case GuesEnums.EProcedureEst.ScInsEst:
                            retVal = DecimalToMoney(procEstData.GetInsuranceEstimate(EInsurancePosition.Secondary));
                            break;
                        case GuesEnums.EProcedureEst.TotalInsEst:
                            retVal = DecimalToMoney(procEstData.TotalInsEst);
                            break;
                        case GuesEnums.EProcedureEst.PatPortion:
                            retVal = DecimalToMoney(procEstData.PatPortion);
                            break;
                        case GuesEnums.EProcedureEst.PrInsEstWOutMax:
                            retVal = DecimalToMoney(procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Primary));
                            break;
                        case GuesEnums.EProcedureEst.ScInsEstWOutMax:
                            retVal = DecimalToMoney(procEstData.GetInsuranceEstimateWOutMax(EInsurancePosition.Secondary));
                            break;
                        case GuesEnums.EProcedureEst.PrDedAmt:
                            retVal = DecimalToMoney(procEstData.GetDedAmount(EInsurancePosition.Primary));
                            break;
                        case GuesEnums.EProcedureEst.ScDedAmt:
                            retVal = DecimalToMoney(procEstData.GetDedAmount(EInsurancePosition.Secondary));
                            break;
                        case GuesEnums.EProcedureEst.IsA_Tx_procedure:
                            // The flag is returned as 1 or 0 rather than as money.
                            retVal = (procEstData.IsA_Tx_procedure) ? 1 : 0;
                            break;
                        case GuesEnums.EProcedureEst.PatPortionWout:
                            retVal = DecimalToMoney(procEstData.PatPortionWout);
                            break;
                        case GuesEnums.EProcedureEst.TotalInsEstWout:
                            retVal = DecimalToMoney(procEstData.TotalInsEstWout);
                            break;
                        case GuesEnums.EProcedureEst.PrCurrentCoverage:
                            retVal = DecimalToMoney(procEstData.GetCurrentCoverage(EInsurancePosition.Primary));
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (System.Exception err)
            {
                MessageBox.Show("enumValue = " + enumValue.ToString() + " " + err.Message);
            }

            return retVal;
        }

        public static GuesEnums.EProcedureEst GetEProcedureEst(int enumValue)
        {
            GuesEnums.EProcedureEst retVal = GuesEnums.EProcedureEst.NotValid;
            if (Enum.IsDefined(typeof(GuesEnums.EProcedureEst), enumValue))
            {
                retVal = (GuesEnums.EProcedureEst)enumValue;
            }
            return retVal;
        }

        /// <summary>
        /// Converts a decimal amount to whole cents. Convert.ToInt32 rounds halves to even, so
        /// 12.345 becomes 1234.5 and then 1234, while 12.355 becomes 1235.5 and then 1236.
        /// </summary>
        public static int DecimalToMoney(decimal dValue)
        {
            int retVal = 0;
            // Values whose cent amount falls outside the Int32 range return 0.
            if (dValue < Int32.MaxValue / 100m && dValue > Int32.MinValue / 100m)
            {
                retVal = Convert.ToInt32(dValue * 100);
            }
            // Checked after the range test, so any value at or above the unlimited-benefits
            // constant returns Int32.MaxValue, including values that would otherwise have fallen
            // outside the range and returned 0.
            if (dValue >= Constants.UnlimitedBenefits)
            {
                retVal = Int32.MaxValue;
            }
            return retVal;
        }
    }
}
