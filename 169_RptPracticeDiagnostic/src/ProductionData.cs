/*
 * Computes practice-wide production figures: previous-month, month-to-date, year-to-date and
 * next-month totals of procedure production split between dentists and other providers, production
 * adjustments, and the amounts of treatment diagnosed and accepted. The constructor does all the
 * work: it reads the configured adjustment type lists, copies the as-of date from the shared
 * DatabaseData, and runs CalculateProduction. That pass walks the preloaded record lists, applies
 * the provider and billing-type filters, and sorts each amount into period buckets. Per-provider
 * amounts are also pushed into the shared AllProviders object, whose available and scheduled times
 * feed the average hourly and daily strings. After construction the object is read through its
 * properties, and CalculateProductionPercents hands it to each provider so they can compute their
 * shares.
 */
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Production;
using Rallato.POAssist;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;
using Rallato.Shared.Nondb.XMLData;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AdjustmentRecord = Rallato.PORep.Production.AdjustmentRecord;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Every total is a field that is only ever added to and never reset, so each instance holds
    /// exactly one computation pass over the DatabaseData it was built from.
    /// </summary>
    public class ProductionData
    {
        /// <summary>
        /// The next-month totals are public and settable, unlike the other totals.
        /// CalculateProcedures fills them from records dated from m_firstDayOfNextMonth through
        /// m_lastDayOfNextMonth, and no method in this class reads them back.
        /// </summary>
        public decimal Next_totalDentistProduction { get; set; }
        public decimal Next_totalHygienistProduction { get; set; }
        public decimal Next_totalProviderProduction { get; set; }

        private const int _ADJ_TYPE_ARRAY_SIZE = 40;

        /// <summary>
        /// Raw comma-split id lists read from the ADJUSTMENTS settings section. They are kept so
        /// FillProductionString can compare the two lists against each other.
        /// </summary>
        private string[] m_unfilteredProductionRecs;
        private string[] m_unfilteredCollectionRecs;
        /// <summary>
        /// Adjustment type ids kept as strings after removing any id that appears in both settings
        /// lists. m_productionRecs also gains the '+' types found in the adjustment definitions.
        /// </summary>
        private List<string> m_collectionRecs;
        private List<string> m_productionRecs;

        /// <summary>
        /// The order of the last two calls matters. LoadAdjustmentTypes must build
        /// m_adjustmentProductionTypes before InitData runs CalculateAdjustments, which calls Any
        /// on that array and would throw on its null starting value. dbData must already hold its
        /// record lists, dates and filter options, because every calculation reads them during
        /// construction.
        /// </summary>
        public ProductionData(DatabaseData dbData, AllProviders allProviders)
        {
            m_databaseData = dbData;

            // These resets repeat the field initializers, so every total starts at zero either
            // way; the Calculate methods only add to them.
            m_MTD_prevTotalProduction = 0M;
            m_MTD_totalProduction = 0M;
            m_YTD_totalProduction = 0M;

            m_MTD_prevProductionAdjustments = 0M;
            m_MTD_productionAdjustments = 0M;
            m_YTD_productionAdjustments = 0M;

            m_MTD_prevProductionOffsettingAdjustments = 0M;
            m_MTD_productionOffsettingAdjustments = 0M;
            m_YTD_productionOffsettingAdjustments = 0M;

            m_MTD_prevTotalDentistProduction = 0M;
            m_MTD_totalDentistProduction = 0M;
            Next_totalDentistProduction = 0M;
            m_YTD_totalDentistProduction = 0M;

            m_MTD_prevTotalHygienistProduction = 0M;
            m_MTD_totalHygienistProduction = 0M;
            Next_totalHygienistProduction = 0M;
            m_YTD_totalHygienistProduction = 0M;

            // These are percents which the original client/server version defined as int
            m_MTD_prevTotalDentistProduction_percent = 0;
            m_MTD_totalDentistProduction_percent = 0;
            m_YTD_totalDentistProduction_percent = 0;

            m_MTD_prevTotalHygienistProduction_percent = 0;
            m_MTD_totalHygienistProduction_percent = 0;
            m_YTD_totalHygienistProduction_percent = 0;

            // Added for Connect version
            m_MTD_prevTotalProviderProduction = 0M;
            m_MTD_totalProviderProduction = 0M;
            Next_totalProviderProduction = 0M;
            m_YTD_totalProviderProduction = 0M;

            // Added for Connect version
            m_MTD_prevTotalAmountOfTxDiagnosed = 0M;
            m_MTD_totalAmountOfTxDiagnosed = 0M;
            m_YTD_totalAmountOfTxDiagnosed = 0M;

            m_MTD_prevTotalAmountOfTxAccepted = 0M;
            m_MTD_totalAmountOfTxAccepted = 0M;
            m_YTD_totalAmountOfTxAccepted = 0M;

            m_MTD_prevTotalAmountOfTxAccepted_percent = 0;
            m_MTD_totalAmountOfTxAccepted_percent = 0;
            m_YTD_totalAmountOfTxAccepted_percent = 0;

            // Must be assigned before InitData, because CalculateProcedures and
            // CalculateInitialBalances call into it for every counted record.
            m_allProviders = allProviders;
            
            LoadAdjustmentTypes();
            InitData();
        }

        /// <summary>
        /// Only drops the two references held by this instance; it releases no other resource.
        /// </summary>
        ~ProductionData()
        {
            ClearMemory();
        }

        /* ClearMemory() - releases any memory referenced in this instance
         */
        public void ClearMemory()
        {
            // After this call, every property that reads m_databaseData or m_allProviders throws a
            // NullReferenceException. That includes PreviousMonth and the average and
            // unfilled-hour strings, so read them before clearing.
            m_databaseData = null;
            m_allProviders = null;
        }

        /* InitData() - initializes any data needed for the object
         */
        private void InitData()
        {
            // Copied first because the calculations compare record dates against m_asOfDate. Some
            // later code reads m_databaseData.m_asOfDate directly, which holds the same value.
            m_asOfDate = m_databaseData.m_asOfDate;

            // ByEntryDate makes the procedure, balance, charge and adjustment passes bucket by
            // each record's CreateDate instead of its Date.
            CalculateProduction(m_databaseData.m_filterOptions.ByEntryDate);
        }

        public DateTime PreviousMonth
        {
            get { return m_databaseData.m_firstDayOfPreviousMonth; }
        }

        // These properties return the percents defined as int for the original version of client/server
        //
        public int MTD_prevTotalDentistProduction_percent
        {
            // Whole-number percents set by CalculatePercents and capped at 100. Each stays 0 when
            // its matching total is within .009 of zero.
            get { return m_MTD_prevTotalDentistProduction_percent; }
        }
        
        public int MTD_totalDentistProduction_percent
        {
            get { return m_MTD_totalDentistProduction_percent; }
        }

        public int YTD_totalDentistProduction_percent
        {
            get { return m_YTD_totalDentistProduction_percent; }
        }
        
        public int MTD_prevTotalHygienistProduction_percent
        {
            get { return m_MTD_prevTotalHygienistProduction_percent; }
        }

        public int MTD_totalHygienistProduction_percent
        {
            get { return m_MTD_totalHygienistProduction_percent; }
        }

        public int YTD_totalHygienistProduction_percent
        {
            get { return m_YTD_totalHygienistProduction_percent; }
        }

        /// <summary>
        /// Accepted amounts come from three sources added into the same fields. First come the
        /// completed TX procedures checked one by one, then the accepted TX case totals, then the
        /// completed-accepted TX case totals, all for the same three date ranges.
        /// </summary>
        private void CalculateTpProceduresAccepted()
        {
            CalculateCompletedTpProceduresAcceptedPortion();

            // Each list is filled only when the filter is limited to chosen dentists or billing
            // types. When the matching All option is set, the list is passed empty.
            List<string> dentists = new List<string>();
            List<int> billingTypes = new List<int>();

            // Last day of the previous month, which closes the previous-month range given to the
            // loaders. For example, when this month starts March 1 it is February 28, or February
            // 29 in a leap year.
            DateTime previousMonthLastDay = m_databaseData.m_firstDayOfThisMonth.AddDays(-1);

            if (!m_databaseData.m_filterOptions.AllDentists)
            {
                dentists.AddRange(m_databaseData.m_filterOptions.DentistsSelected);
            }
            if (!m_databaseData.m_filterOptions.AllBillingTypes)
            {
                billingTypes.AddRange(m_databaseData.m_filterOptions.BillingTypesSelected);
            }

            // Three ranges are passed: the first day of the year to the as-of date, the first day
            // of this month to the as-of date, and the whole previous month.
            TxCaseProduction txCaseAccepted = TxCaseProduction.LoadAcceptedForRange(
                                                dentists, 
                                                billingTypes,
                                                m_databaseData.m_firstDayOfYear,
                                                m_asOfDate,
                                                m_databaseData.m_firstDayOfThisMonth,
                                                m_asOfDate,
                                                m_databaseData.m_firstDayOfPreviousMonth,
                                                previousMonthLastDay);

            m_MTD_prevTotalAmountOfTxAccepted += txCaseAccepted.ProductionPrevMTD;
            m_MTD_totalAmountOfTxAccepted += txCaseAccepted.ProductionMTD;
            m_YTD_totalAmountOfTxAccepted += txCaseAccepted.ProductionYTD;

            // Unlike the accepted load, this load also takes ByEntryDate, so its date basis
            // follows the report's entry-date option.
            TxCaseProduction txCaseCompletedAccepted = TxCaseProduction.LoadCompltedAcceptedForRange(
                                                            dentists,
                                                            billingTypes, 
                                                            m_databaseData.m_firstDayOfYear,
                                                            m_asOfDate,
                                                            m_databaseData.m_firstDayOfThisMonth,
                                                            m_asOfDate,
                                                            m_databaseData.m_firstDayOfPreviousMonth,
                                                            previousMonthLastDay,
                                                            m_databaseData.m_filterOptions.ByEntryDate);

            m_MTD_prevTotalAmountOfTxAccepted += txCaseCompletedAccepted.ProductionPrevMTD;
            m_MTD_totalAmountOfTxAccepted += txCaseCompletedAccepted.ProductionMTD;
            m_YTD_totalAmountOfTxAccepted += txCaseCompletedAccepted.ProductionYTD;
        }

        /* CalculateCompletedTpProceduresAcceptedPortion() - calculates the Amount of TX Accepted, using as algorithm defined in the HELP for this Report.
         * 
         * Accepted TX Production = 

         *     % Accepted TX Procedures
         *    - Any TP Procedures that have no Default Complete Status, OR
         *    - TP Procedures with a Default Complete Status that are Completed, Deleted or Pending
         *  * 
         * % Accecpted TX Procedures = 1/3 x (Total TX Procedures - Non-Accepted Procedures)
         */
        private void CalculateCompletedTpProceduresAcceptedPortion()
        {
            // Starting placeholder only; each iteration overwrites it with the record's Date or
            // CreateDate.
            DateTime recordDate = m_databaseData.EarlyDate;
            bool useYTD;
            bool useMTD;
            bool usePrevMTD;
            DateTime tpDate = DateTime.Today;
            //   Default to today's date for date comparison
            //      if date is defined as 0/0/0 in PRAC_Procedures

            Connection con = Manager.GetNewConnection();
            // One connection is opened for the whole loop and handed to IsAcceptedProcApplicable
            // for every record. If a record throws, Close is skipped, but the finally block still
            // disposes the connection.
            try
            {
                con.Open();
                foreach (CompletedProcedureRec record in m_databaseData.m_completedTxProcedures)
                {
                    // Entry-date mode switches only the record date; the TP date always comes from
                    // TpDate.
                    recordDate = record.Date;
                    if (m_databaseData.m_filterOptions.ByEntryDate == true)
                    {
                        recordDate =@record.CreateDate;
                    }

                    tpDate = record.TpDate;

                    // The flags are reset for each record because IsAcceptedProcApplicable only
                    // ever sets them to true.
                    useYTD = false;
                    useMTD = false;
                    usePrevMTD = false;

                    // Skips zero and negative amounts, records whose provider is not selected, and
                    // records whose guarantor lacks a selected billing type.
                    if (record.Amount > 0M &&
                        m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) &&
                        m_databaseData.GuarHasSelectedBillingType(record.GuarId))
                    {
                        IsAcceptedProcApplicable(recordDate,
                                                 ref useYTD,
                                                 ref useMTD,
                                                 ref usePrevMTD,
                                                 tpDate,
                                                 record,
                                                 con);
                        // One record can add its amount to several totals. For example, a record
                        // dated this month that qualifies counts toward both MTD and YTD.
                        if (usePrevMTD == true)
                        {
                            m_MTD_prevTotalAmountOfTxAccepted += record.Amount;
                        }
                        if (useMTD == true)
                        {
                            m_MTD_totalAmountOfTxAccepted += record.Amount;
                        }
                        if (useYTD == true)
                        {
                            m_YTD_totalAmountOfTxAccepted += record.Amount;
                        }
                    }
                }
                con.Close();
            }
            finally
            {
                if (con != null)
                {
                    con.Dispose();
                }
            }
        }

        /* isAcceptedProcApplicable() - Defines whether the additional TP Procedure's amount should be added
         * to the Amount of TX Accepted, using as algorithm defined in the HELP for this Report.
         *
         * Accepted TX Production =
         *     % Accecpted TX Procedures
         *    - Any TP Procedures that have no Default Complete Status, OR
         *    - TP Procedures with a Default Complete Status that are Completed, Deleted or Pending
         * 
         * % Accecpted TX Procedures = 1/3 x (Total TX Procedures - Non-Accepted Procedures)
         */
        private void IsAcceptedProcApplicable(DateTime recordDate,
                                             ref bool useYTD,
                                             ref bool useMTD,
                                             ref bool usePrevMTD,
                                             DateTime txPlanedDate,
                                             CompletedProcedureRec record,
                                             Connection con)
        {
            // Period membership comes from recordDate alone, while the TP date decides whether the
            // record qualifies within each of those periods.
            bool inYear = false;
            bool inThisMonth = false;
            bool inPrevMonth = false;
            ProcedureCodeRecord procedureCodeInfo = null;

            if ((recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                 (recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
            {
                inPrevMonth = true;
            }
            if ((recordDate.Month == m_databaseData.m_firstDayOfThisMonth.Month) &&
            (recordDate.Year == m_databaseData.m_firstDayOfThisMonth.Year))
            {
                inThisMonth = true;
            }

            // inYear compares only the year, so a record dated later than the as-of date in the
            // current year still sets it.
            if ((recordDate.Year == m_databaseData.m_firstDayOfYear.Year))
            {
                inYear = true;
            }

            // Nothing is set for a record outside the current year, this month and the previous
            // month.
            if ((inYear == true) || (inThisMonth == true) || (inPrevMonth == true))
            {
                if (inPrevMonth == true)
                {
                    // First rule: a record counts in the previous month or this month when its TP
                    // date falls in that same month.
                    if ((txPlanedDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                        (txPlanedDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
                    {
                        usePrevMTD = true;
                    }
                }
                if (inThisMonth == true)
                {
                    if ((txPlanedDate.Month == m_databaseData.m_firstDayOfThisMonth.Month) &&
                        (txPlanedDate.Year == m_databaseData.m_firstDayOfThisMonth.Year))
                    {
                        useMTD = true;
                    }
                }
                if (inYear == true)
                {
                    // For YTD, the TP date must share the record's month and be in the current
                    // year. For example, a record dated April with a TP date in April of this year
                    // counts, but one with a TP date in March does not.
                    if (recordDate.Month == txPlanedDate.Month &&
                        txPlanedDate.Year == m_databaseData.m_firstDayOfYear.Year)
                    {
                        useYTD = true;
                    }
                }

                // A real TP date with a case that is not Completed counts the record in every
                // period its own date falls in, whatever month the TP date is in. For example, a
                // record dated this month with a TP date last month and an open case sets both
                // useMTD and useYTD.
                if (txPlanedDate > DateTime.MinValue)
                {
                    if (record.TxCaseStatus != Rallato.Common.TxPresenter.ECaseStatus.Completed)
                    {
                        if (inPrevMonth == true)
                        {
                            usePrevMTD = true;
                        }
                        if (inThisMonth == true)
                        {
                            useMTD = true;
                        }
                        if (inYear == true)
                        {
                            useYTD = true;
                        }
                    }
                }
                else if (txPlanedDate == DateTime.MinValue)
                {
                    // A MinValue TP date marks a procedure that was never in a treatment plan. It
                    // counts in the record's periods only when its code is neither diagnostic nor
                    // a whole-mouth code.
                    procedureCodeInfo = RallatoSysCache.ProcedureCodes.LookUpById(record.ProcCodeId);
                    if (ProcedureInNotADiagnosticOrMouthProcedure(procedureCodeInfo) == true)
                    {
                        if (inPrevMonth == true)
                        {
                            usePrevMTD = true;
                        }
                        if (inThisMonth == true)
                        {
                            useMTD = true;
                        }
                        if (inYear == true)
                        {
                            useYTD = true;
                        }
                    }
                }
            }  
        }

        /// <summary>
        /// Returns true when the TP date is later than the database's EarlyDate. It takes
        /// CompletedProcedureRecord, the element type of m_completedProcedures, rather than the
        /// CompletedProcedureRec used by the TX methods.
        /// </summary>
        private bool WasA_TxPlanProc(CompletedProcedureRecord record)
        {
            bool wasA_TxPlanProc = false;

            if (record.TpDate > m_databaseData.EarlyDate)
            {
                wasA_TxPlanProc = true;
            }
            return wasA_TxPlanProc;
        }

        /* CalculateTPProceduresDiagnosed() - calculates the Amount of TX Diagnosed.
         * Diagnosed TX Production for some given period =
         *        TX Procedures in TP with TP Date in the given period AND 
         *            where Procedure was never in TP, OR
         *            where Procedure Status created (sent to TX/DM Acceptance)
         *        + TX Procedures not in TP with procedure date in the given period                       
         */
        private void CalculateTpProceduresDiagnosed()
        {
            // The per-record pass runs first. The loaded TX case production for the same three
            // ranges is then added into the same diagnosed totals.
            CalculateCompletedTpProceduresDiagnosed();

            List<string> dentists = new List<string>();
            List<int> billingTypes = new List<int>();

            DateTime previousMonthLastDay = m_databaseData.m_firstDayOfThisMonth.AddDays(-1);

            if (!m_databaseData.m_filterOptions.AllDentists)
            {
                dentists.AddRange(m_databaseData.m_filterOptions.DentistsSelected);
            }
            if (!m_databaseData.m_filterOptions.AllBillingTypes)
            {
                billingTypes.AddRange(m_databaseData.m_filterOptions.BillingTypesSelected);
            }

            // ByEntryDate is passed through here, while the per-record pass in
            // IsDiagnosedProcApplicable always uses the record's Date.
            TxCaseProduction txCase = TxCaseProduction.LoadProductionForRange(
                                                dentists,
                                                billingTypes,
                                                m_databaseData.m_firstDayOfYear,
                                                m_asOfDate,
                                                m_databaseData.m_firstDayOfThisMonth,
                                                m_asOfDate,
                                                m_databaseData.m_firstDayOfPreviousMonth,
                                                previousMonthLastDay,
                                                m_databaseData.m_filterOptions.ByEntryDate);

            m_MTD_prevTotalAmountOfTxDiagnosed += txCase.ProductionPrevMTD;
            m_MTD_totalAmountOfTxDiagnosed += txCase.ProductionMTD;
            m_YTD_totalAmountOfTxDiagnosed += txCase.ProductionYTD;
        }

        /* CalculateCompletedTpProceduresDiagnosed() - calculates the Amount of TX Diagnosed.
         */
        private void CalculateCompletedTpProceduresDiagnosed()
        {
            // Uses the same amount, provider and billing-type filter as the accepted pass, but
            // needs no database connection.
            foreach (CompletedProcedureRec record in m_databaseData.m_completedTxProcedures)
            {
                // Amounts transferred have negative values -  do not count them
                if (record.Amount > 0M &&
                    m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) &&
                    m_databaseData.GuarHasSelectedBillingType(record.GuarId))
                {
                    // Fresh flags for each record, since IsDiagnosedProcApplicable only sets them
                    // to true.
                    bool useYTD = false;
                    bool useMTD = false;
                    bool usePrevMTD = false;

                    IsDiagnosedProcApplicable(ref useYTD, ref useMTD, ref usePrevMTD, record);

                    if ((useYTD == true) || (useMTD == true) || (usePrevMTD == true))
                    {
                        if (usePrevMTD == true)
                        {
                            m_MTD_prevTotalAmountOfTxDiagnosed += record.Amount;
                        }
                        if (useMTD == true)
                        {
                            m_MTD_totalAmountOfTxDiagnosed += record.Amount;
                        }
                        if (useYTD == true)
                        {
                            m_YTD_totalAmountOfTxDiagnosed += record.Amount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides by the TP date first: it counts when it falls in the previous month, in this
        /// month, or between the first day of the year and the as-of date inclusive. A procedure
        /// with no TP date is then judged by its own Date with the same three tests, but only when
        /// its code is countable.
        /// </summary>
        private void IsDiagnosedProcApplicable(ref bool useYTD,
                                                ref bool useMTD,
                                                ref bool usePrevMTD,
                                                CompletedProcedureRec record)
        {
            // Always the procedure Date, not CreateDate, whatever the entry-date option.
            DateTime recordDate = record.Date;
            DateTime tpDate = record.TpDate;
            ProcedureCodeRecord procedureCodeInfo = null;

            // For example, when the previous month starts February 1, a TP date of February 14
            // sets usePrevMTD.
            if (tpDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month &&
                tpDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
            {
                usePrevMTD = true;
            }
            if (tpDate.Month == m_databaseData.m_firstDayOfThisMonth.Month &&
                tpDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
            {
                useMTD = true;
            }

            // Like CalculateProcedures, this YTD range includes m_asOfDate itself.
            if (tpDate >= m_databaseData.m_firstDayOfYear && 
                tpDate <= m_databaseData.m_asOfDate) 
            { 
                useYTD = true;
            }
            // Either the procedure was never in TP
            if (tpDate == DateTime.MinValue)
            {
                // Find if the procedure is one to be counted independent of TP:
                procedureCodeInfo = RallatoSysCache.ProcedureCodes.LookUpById(record.ProcCodeId);
                if (ProcedureInNotADiagnosticOrMouthProcedure(procedureCodeInfo) == true)
                {
                    if (recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month &&
                        recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
                    {
                        usePrevMTD = true;
                    }
                    if (recordDate.Month == m_databaseData.m_firstDayOfThisMonth.Month &&
                        recordDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
                    {
                        useMTD = true;
                    }

                    if (recordDate >= m_databaseData.m_firstDayOfYear &&
                       recordDate <= m_databaseData.m_asOfDate)
                    {
                        useYTD = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the code is countable, meaning it is outside the region's diagnostic
        /// ADA range and is not a whole-mouth code. Callers add the amount only on true.
        /// </summary>
        private bool ProcedureInNotADiagnosticOrMouthProcedure(ProcedureCodeRecord procCode)
        {
            bool procIsA_DiagnosticProduct = false;
            bool procIsA_MouthProcedure = false;
            bool procRecCanBeCounted = false;

            // Mouth-area codes are excluded except those flagged with a teeth range, which are still
            // treated as countable.
            if (procCode.TreatmentArea == Rallato.Common.Progress.EProcedureTreatmentArea.Mouth)
            {
                // For example, a Mouth-area code flagged MouthRangeTeeth or MouthRangeSelected
                // stays countable, while any other Mouth-area code is excluded.
                if ((procCode.AdditionalCodesFlag != Rallato.Common.Progress.EAdditionalCodesFlag.MouthRangeTeeth) &&
                     (procCode.AdditionalCodesFlag != Rallato.Common.Progress.EAdditionalCodesFlag.MouthRangeSelected))
                {
                    procIsA_MouthProcedure = true;
                }
            }
            // Canada compares against '00001' through '09999', and every other region against
            // 'D0000' through 'D0999'. Both checks ignore case and run on the code's first five
            // characters.
            if (Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == Rallato.Common.EBusinessRuleRegion.Canada)
            {
                if (String.Compare(TruncateADACode(procCode.ADACode), "00001", true) >= 0 &&
                    String.Compare(TruncateADACode(procCode.ADACode), "09999", true) <= 0)
                {
                    procIsA_DiagnosticProduct = true;
                }
            }
            else
            {
                // For example, 'D0120' lies between 'D0000' and 'D0999' and is diagnostic, while
                // 'D2140' sorts above 'D0999' and is countable. Without truncation, a longer code
                // such as 'D09991' would sort above 'D0999' and fall outside the range.
                if (String.Compare(TruncateADACode(procCode.ADACode), "D0000", true) >= 0 &&
                    String.Compare(TruncateADACode(procCode.ADACode), "D0999", true) <= 0)
                {
                    procIsA_DiagnosticProduct = true;
                }
            }
            
            if (procIsA_DiagnosticProduct == true || procIsA_MouthProcedure == true)
            {
                procRecCanBeCounted = false;
            }
            else
            {
                procRecCanBeCounted = true;
            }
            return procRecCanBeCounted;
        }

        /// <summary>
        /// Codes of five characters or fewer pass through unchanged; longer ones keep only their
        /// first five, so the range checks compare strings of the same length.
        /// </summary>
        private string TruncateADACode(string adaCode)
        {
            string procADACode = adaCode;
            int maxADACodeLength = 5;

            if (adaCode.Length > maxADACodeLength)
            {
                procADACode = adaCode.Substring(0, maxADACodeLength);
            }
            return procADACode;
        }

        /* CalculateProcedures()
         */
        private void CalculateProcedures(bool useCreateDate)
        {
            // Each selected positive record goes into at most one of the previous-month,
            // this-month and next-month buckets, because they form an else-if chain. It goes
            // separately into YTD when dated from the first day of the year to the as-of date.
            DateTime recordDate;
            foreach (CompletedProcedureRecord record in m_databaseData.m_completedProcedures)
            {
                // determines if we should use the Create Date when calculating Procedure Production
                if (useCreateDate == true)
                {
                    recordDate = record.CreateDate;
                }
                else
                {
                    recordDate = record.Date;
                }

                if (record.Amount > 0M &&
                    m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) == true &&
                     m_databaseData.GuarHasSelectedBillingType(record.GuarId) == true)
                {
                    // Every counted record reaches AllProviders whatever its date; AllProviders
                    // receives the date with the amount.
                    m_allProviders.AddProductionAmount(record.ProviderId, recordDate, record.Amount);
                    // The previous month is matched by month and year, but this month by the range
                    // from its first day to the as-of date. A record later in this month than the
                    // as-of date therefore fails the next-month test too and lands in no monthly
                    // bucket.
                    if ((recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                         (recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
                    {
                        m_MTD_prevTotalProduction += record.Amount;
                        // Any provider that AllProviders does not report as a dentist is added to
                        // the hygienist totals, so dentist plus hygienist equals the total within
                        // each bucket.
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_MTD_prevTotalDentistProduction += record.Amount;
                        }
                        else
                        {
                            m_MTD_prevTotalHygienistProduction += record.Amount;
                        }
                      
                        // Provider production receives the same amounts as total production in
                        // every bucket of this pass.
                        m_MTD_prevTotalProviderProduction += record.Amount;
                    }
                    else if (recordDate >= m_databaseData.m_firstDayOfThisMonth &&
                             recordDate <= m_asOfDate)
                    {
                        m_MTD_totalProduction += record.Amount;
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_MTD_totalDentistProduction += record.Amount;
                        }
                        else
                        {
                            m_MTD_totalHygienistProduction += record.Amount;
                        }
                        
                        m_MTD_totalProviderProduction += record.Amount;
                    }
                    else if (recordDate >= m_databaseData.m_firstDayOfNextMonth &&
                             recordDate <= m_databaseData.m_lastDayOfNextMonth)
                    {
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            Next_totalDentistProduction += record.Amount;
                        }
                        else
                        {
                            Next_totalHygienistProduction += record.Amount;
                        }
                        
                        Next_totalProviderProduction += record.Amount;
                    }
                    if (recordDate >= m_databaseData.m_firstDayOfYear &&
                        recordDate <= m_databaseData.m_asOfDate)
                    {
                        m_YTD_totalProduction += record.Amount;
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_YTD_totalDentistProduction += record.Amount;
                        }
                        else
                        {
                            m_YTD_totalHygienistProduction += record.Amount;
                        }
                       
                        m_YTD_totalProviderProduction += record.Amount;
                    }
                }
            }
        }

        /* CalculatePercents() - calculates the percent of production for both dentists and hygienists
         */
        private void CalculatePercents()
        {
            // Need to increment so that we return the nearest integer value (1/2 => 1, 1/8 => 0).
            if (m_MTD_prevTotalProduction > .009M ||
                 m_MTD_prevTotalProduction < -.009M)
            {
                // Worked example: dentist 750 of total 1000 gives 0.75 × 1000 = 750, plus 5 is
                // 755, and integer division by 10 gives 75. A share of 0.756 gives 756 + 5 = 761,
                // which becomes 76, so positive shares round to the nearest whole percent.
                m_MTD_prevTotalDentistProduction_percent = (int)((m_MTD_prevTotalDentistProduction / m_MTD_prevTotalProduction) * 1000M) + 5;
                m_MTD_prevTotalDentistProduction_percent /= 10;
                // The dentist and hygienist shares are capped at 100.
                if (m_MTD_prevTotalDentistProduction_percent > 100)
                {
                    m_MTD_prevTotalDentistProduction_percent = 100;
                }
            }
            // A total within .009 of zero is treated as zero, so its percent keeps the starting 0
            // and no division by zero occurs.
            if (m_MTD_totalProduction > .009M ||
                 m_MTD_totalProduction < -.009M)
            {
                m_MTD_totalDentistProduction_percent = (int)((m_MTD_totalDentistProduction / m_MTD_totalProduction) * 1000M) + 5;
                m_MTD_totalDentistProduction_percent /= 10;
                if (m_MTD_totalDentistProduction_percent > 100)
                {
                    m_MTD_totalDentistProduction_percent = 100;
                }
            }
            if (m_YTD_totalProduction > .009M ||
                 m_YTD_totalProduction < -.009M)
            {
                m_YTD_totalDentistProduction_percent = (int)((m_YTD_totalDentistProduction / m_YTD_totalProduction) * 1000M) + 5;
                m_YTD_totalDentistProduction_percent /= 10;
                if (m_YTD_totalDentistProduction_percent > 100)
                {
                    m_YTD_totalDentistProduction_percent = 100;
                }
            }
            // Hygienist percents use the same arithmetic on the hygienist totals. Because each
            // share is rounded separately, the two can sum to 101: shares of 50.5% and 49.5% round
            // to 51 and 50.
            if (m_MTD_prevTotalProduction > .009M ||
                 m_MTD_prevTotalProduction < -.009M)
            {
                m_MTD_prevTotalHygienistProduction_percent = (int)((m_MTD_prevTotalHygienistProduction / m_MTD_prevTotalProduction) * 1000M) + 5;
                m_MTD_prevTotalHygienistProduction_percent /= 10;
                if (m_MTD_prevTotalHygienistProduction_percent > 100)
                {
                    m_MTD_prevTotalHygienistProduction_percent = 100;
                }
            }
            if (m_MTD_totalProduction > .009M ||
                 m_MTD_totalProduction < -.009M)
            {
                m_MTD_totalHygienistProduction_percent = (int)((m_MTD_totalHygienistProduction / m_MTD_totalProduction) * 1000M) + 5;
                m_MTD_totalHygienistProduction_percent /= 10;
                if (m_MTD_totalHygienistProduction_percent > 100)
                {
                    m_MTD_totalHygienistProduction_percent = 100;
                }
            }
            if (m_YTD_totalProduction > .009M ||
                 m_YTD_totalProduction < -.009M)
            {
                m_YTD_totalHygienistProduction_percent = (int)((m_YTD_totalHygienistProduction / m_YTD_totalProduction) * 1000M) + 5;
                m_YTD_totalHygienistProduction_percent /= 10;
                if (m_YTD_totalHygienistProduction_percent > 100)
                {
                    m_YTD_totalHygienistProduction_percent = 100;
                }
            }

            // The accepted percent divides accepted by diagnosed for each period and has no cap.
            // For example, 1200 accepted of 1000 diagnosed gives 1200 + 5 = 1205, which becomes
            // 120.
            if (m_MTD_prevTotalAmountOfTxDiagnosed > .009M ||
                 m_MTD_prevTotalAmountOfTxDiagnosed < -.009M)
            {
                m_MTD_prevTotalAmountOfTxAccepted_percent = (int)((m_MTD_prevTotalAmountOfTxAccepted / m_MTD_prevTotalAmountOfTxDiagnosed) * 1000M) + 5;
                m_MTD_prevTotalAmountOfTxAccepted_percent /= 10;
            }
            if (m_MTD_totalAmountOfTxDiagnosed > .009M ||
                    m_MTD_totalAmountOfTxDiagnosed < -.009M)
            {
                m_MTD_totalAmountOfTxAccepted_percent = (int)((m_MTD_totalAmountOfTxAccepted / m_MTD_totalAmountOfTxDiagnosed) * 1000M) + 5;
                m_MTD_totalAmountOfTxAccepted_percent /= 10;
            }
            if (m_YTD_totalAmountOfTxDiagnosed > .009M ||
                 m_YTD_totalAmountOfTxDiagnosed < -.009M)
            {
                m_YTD_totalAmountOfTxAccepted_percent = (int)((m_YTD_totalAmountOfTxAccepted / m_YTD_totalAmountOfTxDiagnosed) * 1000M) + 5;
                m_YTD_totalAmountOfTxAccepted_percent /= 10;
            }
        }

        /* CalculateProductionPercents() - calculates the percents of production for this provider collection
         */
        public void CalculateProductionPercents(ProviderDataCollection providerCollection)
        {
            // Each provider receives this object to read its totals, so call this after
            // construction and before ClearMemory.
            foreach (ProviderData provider in providerCollection)
            {
                provider.CalculateProductionPercents(this);
            }
        }

        /* CalculateInitialBalances()
         *  This table is used for initialization prior to the conversion of
         *  the data from the old system. There should not be any entries in
         *  this table for any new installation of this system.

         *  It is maintained (like < version, but not multi-file like Commlogs).
         *  Once the data is converted, there will be no new entries in
         *  it.
         * 
         *  GuarID Int
         *  PUD date
         *  Posted Date date
         *  ProvID Int (Treating Provider)
         *  Total Amount decimal(18, 6)
         *  Parent Bal decimal(18, 6)
         *  Anyplan Bal decimal(18, 6)
         *  Primary Bal decimal(18, 6)
         *  Primary Sub Charge decimal(18, 6)
         *  Primary Flat Charge Amt decimal(18, 6)
         *  Secondary Bal decimal(18, 6)
         *  Secondary Sub Charge decimal(18, 6)
         *  Secondary Flat Charge Amt decimal(18, 6)
         *  Tertiary Bal decimal(18, 6)
         *  Tertiary Sub Charge decimal(18, 6)
         *  Tertiary Flat Charge Amt decimal(18, 6)
         *  Out Of Insurance Bal decimal(18, 6)
         *  Out Of Insurance Reward decimal(18, 6)
         */
        private void CalculateInitialBalances(bool useCreateDate)
        {
            // Uses the same bucketing as CalculateProcedures but on TotalAmount, with two
            // differences. This month is matched by the as-of date's month and year with no upper
            // bound on the day, and there is no next-month bucket.
            DateTime recordDate;
            foreach (BalInitRecord record in m_databaseData.m_ititialBalance)
            {
                // determines if we should use the Create Date when calculating Initialized Balances
                if (useCreateDate == true)
                {
                    recordDate = record.CreateDate;
                }
                else
                {
                    recordDate = record.Date;
                }

                if (record.TotalAmount > 0M &&
                    m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) &&
                     m_databaseData.GuarHasSelectedBillingType(record.GuarId))
                {
                    m_allProviders.AddProductionAmount(record.ProviderId, recordDate, record.TotalAmount);
                    if ((recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                         (recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
                    {
                        m_MTD_prevTotalProduction += record.TotalAmount;
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_MTD_prevTotalDentistProduction += record.TotalAmount;
                        }
                        else
                        {
                            m_MTD_prevTotalHygienistProduction += record.TotalAmount;
                        }
                        
                        m_MTD_prevTotalProviderProduction += record.TotalAmount;
                    }
                    else if ((recordDate.Month == m_asOfDate.Month) &&
                              (recordDate.Year == m_asOfDate.Year))
                    {
                        // For example, with an as-of date of the 15th, a balance dated the 20th of
                        // the same month still counts for MTD here, but not for YTD, whose range
                        // stops at the as-of date.
                        m_MTD_totalProduction += record.TotalAmount;
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_MTD_totalDentistProduction += record.TotalAmount;
                        }
                        else
                        {
                            m_MTD_totalHygienistProduction += record.TotalAmount;
                        }

                        m_MTD_totalProviderProduction += record.TotalAmount;
                    }
                    
                    if (recordDate >= m_databaseData.m_firstDayOfYear &&
                        recordDate <= m_databaseData.m_asOfDate)
                    {
                        m_YTD_totalProduction += record.TotalAmount;
                        if (m_allProviders.ProviderIsDentist(record.ProviderId))
                        {
                            m_YTD_totalDentistProduction += record.TotalAmount;
                        }
                        else
                        {
                            m_YTD_totalHygienistProduction += record.TotalAmount;
                        }

                        m_YTD_totalProviderProduction += record.TotalAmount;
                    }
                }
            }
        }

        /* CalculateFinanceAndLateCharges()
         */
        private void CalculateFinanceAndLateCharges(bool useCreateDate)
        {
            // Finance and late charges go into the production adjustment totals rather than into
            // production, and they are not passed to AllProviders.
            DateTime recordDate;
            foreach (FinAndLateChargeRecord record in m_databaseData.m_financeAndLateCharges)
            {
                // determines if we should use the Create Date when calculating finance/late charges
                if (useCreateDate == true)
                {
                    recordDate = record.CreateDate;
                }
                else
                {
                    recordDate = record.Date;
                }

                if (record.Amount > 0M &&
                    m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) &&
                    m_databaseData.GuarHasSelectedBillingType(record.GuaratorId))
                {
                        if ((recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                             (recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
                        {
                            m_MTD_prevProductionAdjustments += record.Amount;
                        }
                        else if ((recordDate.Month == m_asOfDate.Month) &&
                                 (recordDate.Year == m_asOfDate.Year) &&
                                 (recordDate.Date <= m_asOfDate))
                        {
                            // For example, with an as-of date of the 15th, a charge on the 10th
                            // counts for MTD, while one on the 20th counts for neither MTD nor
                            // YTD.
                            m_MTD_productionAdjustments += record.Amount;
                        }
                        
                        // YTD is tested separately from the monthly chain, so a previous-month
                        // charge in the current year counts in both.
                        if (recordDate >= m_databaseData.m_firstDayOfYear &&
                            recordDate <= m_databaseData.m_asOfDate)
                        {
                            m_YTD_productionAdjustments += record.Amount;
                        }
                }
            }
        }

        /* CalculateAdjustments() - add's all adjusments that increase production (PirtClass = '+')
         */
        private void CalculateAdjustments(bool useCreateDate)
        {
            // Only adjustments whose type id is in m_adjustmentProductionTypes count. There is no
            // positive-amount test here, so an adjustment's Amount enters the totals with whatever
            // sign it has.
            DateTime recordDate;

            foreach (AdjustmentRecord record in m_databaseData.m_adjustments)
            {
                // determines if we should use the Create Date when calculating Adjustments
                if (useCreateDate == true)
                {
                    recordDate = record.CreateDate;
                }
                else
                {
                    recordDate = record.Date;
                }

                // All their fields are defined as "not null" so this is a safe check
                if (IsAdjustmentProduction(record) &&
                    m_databaseData.m_filterOptions.IsProviderSelected(record.ProviderId) &&
                    m_databaseData.GuarHasSelectedBillingType(record.GuarId))
                {
                    if ((recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month) &&
                         (recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year))
                    {
                        m_MTD_prevProductionAdjustments += record.Amount;
                        // An adjustment flagged as offsetting is added to the offsetting totals as
                        // well as to the plain adjustment totals, so the offsetting figure is part
                        // of the adjustments figure.
                        m_MTD_prevProductionOffsettingAdjustments += record.OffsettingAdjustment ? record.Amount : 0M;
                    }
                    else if ((recordDate.Month == m_asOfDate.Month) &&
                              (recordDate.Year == m_asOfDate.Year) &&
                              (recordDate.Date <= m_asOfDate))
                    {
                        m_MTD_productionAdjustments += record.Amount;
                        m_MTD_productionOffsettingAdjustments += record.OffsettingAdjustment ? record.Amount : 0M;
                    }

                    if (recordDate >= m_databaseData.m_firstDayOfYear &&
                        recordDate <= m_databaseData.m_asOfDate)
                    {
                        m_YTD_productionAdjustments += record.Amount;
                        m_YTD_productionOffsettingAdjustments += record.OffsettingAdjustment ? record.Amount : 0M;
                    }
                }
            }
        }

        private bool IsAdjustmentProduction(AdjustmentRecord record)
        {
            // The record's OrderX is cast to byte and compared with each configured id. An empty
            // entry in the settings list maps to 0 and so matches an OrderX of 0.
            return m_adjustmentProductionTypes.Any(r => r == (byte)record.OrderX) == true;
        }

        private void LoadAdjustmentTypes()
        {
            // Loads every adjustment definition so FillProductionString can add the '+' types that
            // the settings do not name.
            EntityCollection<DefAdjustmentRecord> defRecAdjTypes = DefAdjustmentRecord.LoadAll();
            // Each setting is read as a comma-separated id list; an empty setting splits into a
            // single empty entry.
            string filteredRecs = RegFuncs.GetInfString("ADJUSTMENTS", "PRODUCTION", "", 912);
            m_unfilteredProductionRecs = filteredRecs.Split(',');
            filteredRecs = RegFuncs.GetInfString("ADJUSTMENTS", "COLLECTIONS", "", 912);
            m_unfilteredCollectionRecs = filteredRecs.Split(',');

            // Both lists must exist before FillProductionString, which only appends to them.
            m_collectionRecs = new List<string>();
            m_productionRecs = new List<string>();
            FillProductionString(defRecAdjTypes);
        }

        private void FillProductionString(EntityCollection<DefAdjustmentRecord> defRecAdjTypes)
        {
            // An id named in both settings ends up in neither list. For example, PRODUCTION '3,5'
            // and COLLECTIONS '5,7' give production ['3'] and collection ['7'].
            m_collectionRecs.AddRange(m_unfilteredCollectionRecs.Where(r => m_unfilteredProductionRecs.Contains(r) == false));
            m_productionRecs.AddRange(m_unfilteredProductionRecs.Where(r => m_unfilteredCollectionRecs.Contains(r) == false));

            // also add adjustments that increase production, so that we can filter Production Adj Amount by adj type
            m_productionRecs.AddRange(defRecAdjTypes.
                                      Where(r => RecIsProduction(r) == false && 
                                                 RecIsCollection(r) == false && 
                                                 r.Description[0] == '+').
                                      Select(type => type.DefId.ToString()));

            // Empty entries become 0, and every other entry goes through Convert.ToInt16. That
            // call throws FormatException on non-numeric text and OverflowException outside the
            // short range.
            m_adjustmentProductionTypes = m_productionRecs.Select(r => {
                if (r.Length <= 0)
                {
                    return (short)0;
                }
                else
                {
                    return Convert.ToInt16(r);
                }
            }).ToArray();
        }

        private bool RecIsProduction(DefAdjustmentRecord defRec)
        {
            // Matches on the exact string form of DefId. Settings entries that keep a space after
            // a comma, such as ' 5', or that have leading zeros do not match here, even though
            // Convert.ToInt16 later accepts them.
            return m_productionRecs.Any(r => r == defRec.DefId.ToString()) == true;
        }

        private bool RecIsCollection(DefAdjustmentRecord defRec)
        {
            return m_collectionRecs.Any(r => r == defRec.DefId.ToString()) == true;
        }

        /* CalculateProduction() - calculates production data for this object
         */
        private void CalculateProduction(bool useCreateDate)
        {
            // The four record passes fill the production and adjustment totals. CalculatePercents
            // must come last, since it reads every total, including the diagnosed and accepted
            // amounts filled by the two TX passes.
            CalculateProcedures(useCreateDate);
            CalculateInitialBalances(useCreateDate);
            CalculateFinanceAndLateCharges(useCreateDate);
            CalculateAdjustments(useCreateDate);

            CalculateTpProceduresDiagnosed();
            CalculateTpProceduresAccepted();
            CalculatePercents();
        }

        /* GetProductionString() - gets formatted production string based on this object's data
         *                          divides and rounds
         */
        private string GetProductionString(decimal neumerator, decimal denominator)
        {
            // A zero denominator returns the numerator's money string followed by ' /0' instead of
            // dividing. For example, 500 over 0 hours gives the money string for 500 plus ' /0',
            // while 500 over 8 gives the money string for 62.5.
            string ret = string.Empty;

            if (denominator == .0M)
            {
                ret = Utilities.GetMoneyString(neumerator) + " /0";
            }
            else
            {
                ret = Utilities.GetMoneyString(neumerator / denominator);
            }
            
            return ret;
        }

        public string MTD_prevTotalAveHourlyProduction
        {
            // Average hourly production is period production divided by the providers' available
            // time for the same period.
            get { return GetProductionString(m_MTD_prevTotalProduction, m_allProviders.MTD_prevTotalAvailableTime); }
        }

        public string MTD_totalAveHourlyProduction
        {
            get { return GetProductionString(m_MTD_totalProduction, m_allProviders.MTD_totalAvailableTime); }
        }

        public string YTD_totalAveHourlyProduction
        {
            get { return GetProductionString(m_YTD_totalProduction, m_allProviders.YTD_totalAvailableTime); }
        }

        public string MTD_prevTotalDentistAveHourlyProduction
        {
            get { return GetProductionString(m_MTD_prevTotalDentistProduction, m_allProviders.MTD_prevTotalDentistAvailableTime); }
        }

        public string MTD_totalDentistAveHourlyProduction
        {
            get { return GetProductionString(m_MTD_totalDentistProduction, m_allProviders.MTD_totalDentistAvailableTime); }
        }

        public string YTD_totalDentistAveHourlyProduction
        {
            get { return GetProductionString(m_YTD_totalDentistProduction, m_allProviders.YTD_totalDentistAvailableTime); }
        }

        public string MTD_prevTotalHygienistAveHourlyProduction
        {
            get { return GetProductionString(m_MTD_prevTotalHygienistProduction, m_allProviders.MTD_prevTotalHygienistAvailableTime); }
        }

        public string MTD_totalHygienistAveHourlyProduction
        {
            get { return GetProductionString(m_MTD_totalHygienistProduction, m_allProviders.MTD_totalHygienistAvailableTime); }
        }

        public string YTD_totalHygienistAveHourlyProduction
        {
            get { return GetProductionString(m_YTD_totalHygienistProduction, m_allProviders.YTD_totalHygienistAvailableTime); }
        }
        public string MTD_prevTotalAveDailyProduction
        {
            // Daily averages divide the same production totals by available days instead of time.
            get { return GetProductionString(m_MTD_prevTotalProduction, m_allProviders.MTD_prevTotalAvailableDays); }
        }

        public string MTD_totalAveDailyProduction
        {
            get { return GetProductionString(m_MTD_totalProduction, m_allProviders.MTD_totalAvailableDays); }
        }

        public string YTD_totalAveDailyProduction
        {
            get { return GetProductionString(m_YTD_totalProduction, m_allProviders.YTD_totalAvailableDays); }
        }

        public string MTD_prevTotalDentistAveDailyProduction
        {
            get { return GetProductionString(m_MTD_prevTotalDentistProduction, m_allProviders.MTD_prevTotalDentistAvailableDays); }
        }

        public string MTD_totalDentistAveDailyProduction
        {
            get { return GetProductionString(m_MTD_totalDentistProduction, m_allProviders.MTD_totalDentistAvailableDays); }
        }

        public string YTD_totalDentistAveDailyProduction
        {
            get { return GetProductionString(m_YTD_totalDentistProduction, m_allProviders.YTD_totalDentistAvailableDays); }
        }

        public string MTD_prevTotalHygienistAveDailyProduction
        {
            get { return GetProductionString(m_MTD_prevTotalHygienistProduction, m_allProviders.MTD_prevTotalHygienistAvailableDays); }
        }

        public string MTD_totalHygienistAveDailyProduction
        {
            get { return GetProductionString(m_MTD_totalHygienistProduction, m_allProviders.MTD_totalHygienistAvailableDays); }
        }

        public string YTD_totalHygienistAveDailyProduction
        {
            get { return GetProductionString(m_YTD_totalHygienistProduction, m_allProviders.YTD_totalHygienistAvailableDays); }
        }

        public string MTD_prevTotalUnfilledHours
        {
            // The ratio of available to scheduled time for each period, formatted through the same
            // money-string helper.
            get { return GetProductionString(m_allProviders.MTD_prevTotalAvailableTime, m_allProviders.MTD_prevTotalScheduledTime); }
        }

        public string MTD_totalUnfilledHours
        {
            get { return GetProductionString(m_allProviders.MTD_totalAvailableTime, m_allProviders.MTD_totalScheduledTime); }
        }

        public string YTD_totalUnfilledHours
        {
            get { return GetProductionString(m_allProviders.YTD_totalAvailableTime, m_allProviders.YTD_totalScheduledTime); }
        }

        public decimal MTD_prevTotalProduction
        {
            get { return m_MTD_prevTotalProduction; }
        }

        public decimal MTD_totalProduction
        {
            get { return m_MTD_totalProduction; }
        }

        public decimal YTD_totalProduction
        {
            get { return m_YTD_totalProduction; }
        }

        /// <summary>
        /// Includes finance and late charges as well as production-type adjustments.
        /// </summary>
        public decimal MTD_prevProductionAdjustments
        {
            get { return m_MTD_prevProductionAdjustments; }
        }

        public decimal MTD_productionAdjustments
        {
            get { return m_MTD_productionAdjustments; }
        }

        public decimal YTD_productionAdjustments
        {
            get { return m_YTD_productionAdjustments; }
        }

        public decimal MTD_prevProductionOffsettingAdjustments
        {
            get { return m_MTD_prevProductionOffsettingAdjustments; }
        }

        public decimal MTD_productionOffsettingAdjustments
        {
            get { return m_MTD_productionOffsettingAdjustments; }
        }

        public decimal YTD_productionOffsettingAdjustments
        {
            get { return m_YTD_productionOffsettingAdjustments; }
        }

        public decimal MTD_prevTotalDentistProduction
        {
            get { return m_MTD_prevTotalDentistProduction; }
        }

        public decimal MTD_totalDentistProduction
        {
            get { return m_MTD_totalDentistProduction; }
        }

        public decimal YTD_totalDentistProduction
        {
            get { return m_YTD_totalDentistProduction; }
        }

        public decimal MTD_prevTotalHygienistProduction
        {
            get { return m_MTD_prevTotalHygienistProduction; }
        }

        public decimal MTD_totalHygienistProduction
        {
            get { return m_MTD_totalHygienistProduction; }
        }

        public decimal YTD_totalHygienistProduction
        {
            get { return m_YTD_totalHygienistProduction; }
        }

        /// <summary>
        /// Adjusted production adds the adjustments to production. For example, 10,000 in
        /// production and 250 in adjustments give 10,250; offsetting adjustments are already inside
        /// the adjustment figure.
        /// </summary>
        public decimal MTD_prevAdjustedProduction
        {
            get { return MTD_prevTotalProduction + MTD_prevProductionAdjustments; }
        }

        public decimal MTD_actualAdjustedProduction
        {
            get { return MTD_totalProduction + MTD_productionAdjustments; }
        }

        public decimal YTD_actualAdjustedProduction
        {
            get { return YTD_totalProduction + YTD_productionAdjustments; }
        }

        /// <summary>
        /// The diagnosed and accepted totals combine the per-record passes with the loaded TX case
        /// production.
        /// </summary>
        public decimal MTD_prevTotalAmountOfTxDiagnosed
        {
            get { return m_MTD_prevTotalAmountOfTxDiagnosed; }
        }
        
        public decimal MTD_totalAmountOfTxDiagnosed
        {
            get { return m_MTD_totalAmountOfTxDiagnosed; }
        }

        public decimal YTD_totalAmountOfTxDiagnosed
        {
            get { return m_YTD_totalAmountOfTxDiagnosed; }
        }

        public decimal MTD_prevTotalAmountOfTxAccepted
        {
            get { return m_MTD_prevTotalAmountOfTxAccepted; }
        }

        public decimal MTD_totalAmountOfTxAccepted
        {
            get { return m_MTD_totalAmountOfTxAccepted; }
        }

        public decimal YTD_totalAmountOfTxAccepted
        {
            get { return m_YTD_totalAmountOfTxAccepted; }
        }

        /// <summary>
        /// Unlike the dentist and hygienist percents, the accepted percent can exceed 100.
        /// </summary>
        public int MTD_prevTotalAmountOfTxAccepted_percent
        {
            get { return m_MTD_prevTotalAmountOfTxAccepted_percent; }
        }

        public int MTD_totalAmountOfTxAccepted_percent
        {
            get { return m_MTD_totalAmountOfTxAccepted_percent; }
        }

        public int YTD_totalAmountOfTxAccepted_percent
        {
            get { return m_YTD_totalAmountOfTxAccepted_percent; }
        }

        /// <summary>
        /// Shared inputs supplied by the caller; ClearMemory sets both to null.
        /// </summary>
        private DatabaseData m_databaseData = null;
        private AllProviders m_allProviders = null;

        /// <summary>
        /// Copy of m_databaseData.m_asOfDate taken in InitData. It is the upper bound for the
        /// this-month and year-to-date ranges.
        /// </summary>
        private DateTime m_asOfDate;

        /// <summary>
        /// The totals only accumulate; they stay zero until the constructor's CalculateProduction
        /// pass runs.
        /// </summary>
        private decimal m_MTD_prevTotalProduction = 0M;
        private decimal m_MTD_totalProduction = 0M;
        private decimal m_YTD_totalProduction = 0M;

        private decimal m_MTD_prevProductionAdjustments = 0M;
        private decimal m_MTD_productionAdjustments = 0M;
        private decimal m_YTD_productionAdjustments = 0M;

        private decimal m_MTD_prevProductionOffsettingAdjustments = 0M;
        private decimal m_MTD_productionOffsettingAdjustments = 0M;
        private decimal m_YTD_productionOffsettingAdjustments = 0M;

        private decimal m_MTD_prevTotalDentistProduction = 0M;
        private decimal m_MTD_totalDentistProduction = 0M;
        private decimal m_YTD_totalDentistProduction = 0M;

        private decimal m_MTD_prevTotalHygienistProduction = 0M;
        private decimal m_MTD_totalHygienistProduction = 0M;
        private decimal m_YTD_totalHygienistProduction = 0M;

        private int m_MTD_prevTotalDentistProduction_percent = 0;
        private int m_MTD_totalDentistProduction_percent = 0;
        private int m_YTD_totalDentistProduction_percent = 0;

        private int m_MTD_prevTotalHygienistProduction_percent = 0;
        private int m_MTD_totalHygienistProduction_percent = 0;
        private int m_YTD_totalHygienistProduction_percent = 0;

        private decimal m_MTD_prevTotalProviderProduction = 0M;
        private decimal m_MTD_totalProviderProduction = 0M;
        private decimal m_YTD_totalProviderProduction = 0M;

        private decimal m_MTD_prevTotalAmountOfTxDiagnosed = 0M;
        private decimal m_MTD_totalAmountOfTxDiagnosed = 0M;
        private decimal m_YTD_totalAmountOfTxDiagnosed = 0M;

        private decimal m_MTD_prevTotalAmountOfTxAccepted = 0M;
        private decimal m_MTD_totalAmountOfTxAccepted = 0M;
        private decimal m_YTD_totalAmountOfTxAccepted = 0M;

        private int m_MTD_prevTotalAmountOfTxAccepted_percent = 0;
        private int m_MTD_totalAmountOfTxAccepted_percent = 0;
        private int m_YTD_totalAmountOfTxAccepted_percent = 0;

        /// <summary>
        /// Adjustment type ids that count as production, built by FillProductionString. The field
        /// is null until LoadAdjustmentTypes runs, which the constructor does before any
        /// calculation.
        /// </summary>
        private short[] m_adjustmentProductionTypes = null;

    }
}
