/*
 * Builds the production, broken-appointment and treatment-plan totals for the daily huddle report
 * from records that are already loaded into DatabaseData, all during construction. The constructor
 * zeroes every total and passes appointments, broken appointments and goals of selected providers
 * to the shared AllProviders object. It then adds completed-procedure and initial-balance amounts
 * to the previous-day and month-to-date totals, and gathers diagnosed and accepted treatment-plan
 * amounts for this month, the previous month and the previous day. It ends by asking AllProviders
 * to compute goals. Each production total is split by ProviderIsDentist, and any provider that is
 * not a dentist is counted as hygienist.
 */
using Rallato.Common.Progress;
using Rallato.PORep.Finance;
using Rallato.POAssist;
using Rallato.PORep;
using System.Collections.Generic;
using System;
using Rallato.PORep.Production;
using ApptRecord = Rallato.PORep.Production.ApptRecord;

namespace RptDailyHuddle
{
    public class ProductionData
    {
        /// <summary>
        /// Source of every record list, date boundary and filter option that the steps below read;
        /// it is set once in the constructor.
        /// </summary>
        private DatabaseData m_databaseData;

        public decimal m_prevDayTotalProviderProduction
        {
            get;
            private set;
        }

        public decimal m_prevDayTotalDentistProduction
        {
            get;
            private set;
        }

        public decimal m_prevDayTotalHygienistProduction
        {
            get;
            private set;
        }

        public decimal m_MTD_TotalProviderProduction
        {
            get;
            private set;
        }

        public decimal m_MTD_TotalDentistProduction
        {
            get;
            private set;
        }

        public decimal m_MTD_TotalHygienistProduction
        {
            get;
            private set;
        }

        public decimal m_todayTotalProviderProduction
        {
            get;
            private set;
        }

        public decimal m_todayTotalDentistProduction
        {
            get;
            private set;
        }

        public decimal m_todayTotalHygienistProduction
        {
            get;
            private set;
        }

        public decimal m_scheduledTotalProviderProduction
        {
            get;
            private set;
        }

        public decimal m_scheduledTotalDentistProduction
        {
            get;
            private set;
        }

        public decimal m_scheduledTotalHygienistProduction
        {
            get;
            private set;
        }

        /// <summary>
        /// The treatment-plan totals are plain public fields built with +=. Each one can receive
        /// amounts from the completed-procedure pass and from one or more TxCaseProduction loaders.
        /// </summary>
        public decimal m_prevDayTotalAmountOfTxAccepted;

        public decimal m_prevDayTotalAmountOfTxDiagnosed;

        public decimal m_MTD_totalAmountOfTxAccepted;

        public decimal m_MTD_totalAmountOfTxDiagnosed;

        public decimal m_prevMTD_totalAmountOfTxAccepted;

        public decimal m_prevMTD_totalAmountOfTxDiagnosed;

        /// <summary>
        /// This is the same object as dbData.m_allProviders, so the appointment,
        /// broken-appointment, goal and production data added here change that shared instance.
        /// </summary>
        private AllProviders m_allProviders;

        public ProductionData(DatabaseData dbData)
        {
            this.m_databaseData = dbData;

            // Every Add and Calculate step below uses +=, so the totals must start at zero before
            // they run.
            this.m_prevDayTotalProviderProduction = Decimal.Zero;
            this.m_prevDayTotalDentistProduction = Decimal.Zero;
            this.m_prevDayTotalHygienistProduction = Decimal.Zero;

            this.m_MTD_TotalProviderProduction = Decimal.Zero;
            this.m_MTD_TotalDentistProduction = Decimal.Zero;
            this.m_MTD_TotalHygienistProduction = Decimal.Zero;

            this.m_todayTotalProviderProduction = Decimal.Zero;
            this.m_todayTotalDentistProduction = Decimal.Zero;
            this.m_todayTotalHygienistProduction = Decimal.Zero;

            this.m_scheduledTotalProviderProduction = Decimal.Zero;
            this.m_scheduledTotalDentistProduction = Decimal.Zero;
            this.m_scheduledTotalHygienistProduction = Decimal.Zero;

            this.m_prevDayTotalAmountOfTxAccepted = Decimal.Zero;
            this.m_prevDayTotalAmountOfTxDiagnosed = Decimal.Zero;
            this.m_MTD_totalAmountOfTxAccepted = Decimal.Zero;
            this.m_MTD_totalAmountOfTxDiagnosed = Decimal.Zero;
            this.m_prevMTD_totalAmountOfTxAccepted = Decimal.Zero;
            this.m_prevMTD_totalAmountOfTxDiagnosed = Decimal.Zero;

            this.m_allProviders = dbData.m_allProviders;

            // The steps run in a fixed order: appointments, broken appointments, goals, production
            // amounts, and goal calculation last. CalculateGoals therefore sees everything that
            // was handed to m_allProviders.
            AddAppointments();

            AddBrokenAppointments();

            AddGoals();

            // When ByEntryDate is true, completed procedures and initial balances are dated by
            // CreateDate instead of their service Date.
            CalculateProduction(m_databaseData.m_filterOptions.ByEntryDate);

            CalculateGoals();
        }

        private void AddBrokenAppointments()
        {
            foreach (ApptRecord apptRecord in m_databaseData.m_brokenApptRecords)
            {
                if (m_databaseData.m_filterOptions.IsProviderSelected(apptRecord.ProviderId))
                {
                    // A provider that passes the filter may still yield null from the collection.
                    // Such records are skipped instead of being counted.
                    ProviderData providerData = m_allProviders.m_providerCollection[apptRecord.ProviderId];
                    if (providerData != null)
                    {
                        AddBrokenAppt(apptRecord, providerData);
                    }
                }
            }
        }

        private void AddBrokenAppt(ApptRecord brokenAppt, ProviderData provData)
        {
            // The checks are independent, so one broken appointment can count in several buckets.
            // For example, one broken on the huddle date counts as today and also as MTD, because
            // the MTD range includes the huddle date.
            if (brokenAppt.BrokenDate == m_databaseData.m_priorDate)
            {
                provData.prevDayProviderBrokenAppointments++;
                m_allProviders.prevDayBrokenAppointments++;
            }
            if (brokenAppt.BrokenDate == m_databaseData.m_huddleDate)
            {
                provData.todayProviderBrokenAppointments++;
                m_allProviders.todayBrokenAppointments++;
            }
            if (brokenAppt.BrokenDate >= m_databaseData.m_firstDayOfThisMonth && brokenAppt.BrokenDate <= m_databaseData.m_huddleDate)
            {
                provData.MTD_ProviderBrokenAppointments++;
                m_allProviders.MTD_BrokenAppointments++;
            }
            // Dates after the huddle date up to the month's last day count as scheduled. Dates
            // outside this month, other than the prior date, add to no bucket here.
            if (brokenAppt.BrokenDate > m_databaseData.m_huddleDate && brokenAppt.BrokenDate <= m_databaseData.m_LastDayOfThisMonth)
            {
                provData.scheduledProviderBrokenAppointments++;
                m_allProviders.scheduledBrokenAppointments++;
            }
            // The totals are recomputed from MTD plus scheduled after every record, rather than
            // incremented, so they stay equal to that sum after each call.
            provData.totalProviderBrokenAppointments = provData.MTD_ProviderBrokenAppointments + provData.scheduledProviderBrokenAppointments;
            m_allProviders.totalBrokenAppointments = m_allProviders.MTD_BrokenAppointments + m_allProviders.scheduledBrokenAppointments;
        }

        private void AddAppointments()
        {
            foreach (ApptRecord apptRecord in m_databaseData.m_appointmentRecords)
            {
                if (m_databaseData.m_filterOptions.IsProviderSelected(apptRecord.ProviderId))
                {
                    // Every appointment of a selected provider is passed to AllProviders, whatever
                    // its date or status.
                    m_allProviders.AddAppointment(apptRecord.ProviderId, apptRecord, apptRecord.PatientId);

                    // The today totals have no status check, so a broken appointment on the huddle
                    // date still adds its Amount here.
                    if (apptRecord.Date == m_databaseData.m_huddleDate)
                    {
                        m_todayTotalProviderProduction += apptRecord.Amount;

                        if (m_allProviders.ProviderIsDentist(apptRecord.ProviderId))
                        {
                            m_todayTotalDentistProduction += apptRecord.Amount;
                        }
                        else
                        {
                            m_todayTotalHygienistProduction += apptRecord.Amount;
                        }
                    }

                    // The scheduled totals cover the huddle date through the last day of the month
                    // and leave out appointments with Broken status.
                    if (apptRecord.Status != (short)Rallato.Common.Appointment.EAppointmentStatus.Broken
                        && (apptRecord.Date >= m_databaseData.m_huddleDate && apptRecord.Date <= m_databaseData.m_LastDayOfThisMonth))
                    {
                        m_scheduledTotalProviderProduction += apptRecord.Amount;

                        if (m_allProviders.ProviderIsDentist(apptRecord.ProviderId))
                        {
                            m_scheduledTotalDentistProduction += apptRecord.Amount;
                        }
                        else
                        {
                            m_scheduledTotalHygienistProduction += apptRecord.Amount;
                        }
                    }

                }
            }
        }

        private void AddGoals()
        {
            foreach (GoalsRecord goal in m_databaseData.m_GoalsRecords)
            {
                if (m_databaseData.m_filterOptions.IsProviderSelected(goal.Provid))
                {
                    m_allProviders.AddGoal(goal.Provid, goal);
                }
            }
        }

        private void CalculateGoals()
        {
            m_allProviders.CalculateGoals();
        }

        private void CalculateProduction(bool useCreateDate)
        {
            // Procedures and initial balances feed the same previous-day and MTD totals. The two
            // Tx passes then fill the accepted and diagnosed fields.
            CalculateProcedures(useCreateDate);
            CalculateInitialBalances(useCreateDate);

            CalculateTpProceduresAccepted();
            CalculateTpProceduresDiagnosed();
        }

        private void CalculateProcedures(bool useCreateDate)
        {
            DateTime dstDate;

            foreach (CompletedProcedureRecord completedProcRecord in m_databaseData.m_completedProcedures)
            {
                if (useCreateDate)
                    dstDate = completedProcRecord.CreateDate;
                else
                    dstDate = completedProcRecord.Date;

                // Only positive amounts are counted, so zero and negative records add nothing to
                // either AllProviders or the totals.
                if (completedProcRecord.Amount > Decimal.Zero
                    && m_databaseData.m_filterOptions.IsProviderSelected(completedProcRecord.ProviderId))
                {

                    // Every qualifying amount goes to AllProviders with its date, even when the
                    // date falls outside the previous day and MTD ranges used below.
                    m_allProviders.AddProductionAmount(completedProcRecord.ProviderId, dstDate, completedProcRecord.Amount);

                    if (dstDate == m_databaseData.m_priorDate)
                    {
                        m_prevDayTotalProviderProduction += completedProcRecord.Amount;

                        if (m_allProviders.ProviderIsDentist(completedProcRecord.ProviderId))
                        {
                            m_prevDayTotalDentistProduction += completedProcRecord.Amount;
                        }
                        else
                        {
                            m_prevDayTotalHygienistProduction += completedProcRecord.Amount;
                        }
                    }

                    // Here MTD stops before the huddle date. A procedure dated on the huddle date
                    // adds to neither total in this method, unlike the broken-appointment MTD,
                    // which includes that day.
                    if (dstDate >= m_databaseData.m_firstDayOfThisMonth 
                        && dstDate < m_databaseData.m_huddleDate)
                    {
                        m_MTD_TotalProviderProduction += completedProcRecord.Amount;

                        if (m_allProviders.ProviderIsDentist(completedProcRecord.ProviderId))
                        {
                            m_MTD_TotalDentistProduction += completedProcRecord.Amount;
                        }
                        else
                        {
                            m_MTD_TotalHygienistProduction += completedProcRecord.Amount;
                        }
                    }
                }
            }
        }

        private void CalculateInitialBalances(bool useCreateDate)
        {
            DateTime dstDate;

            // This follows the same date choice, positive-amount check and bucket rules as
            // CalculateProcedures, using TotalAmount instead of Amount.
            foreach (BalInitRecord initialBalanceRecord in m_databaseData.m_ititialBalance)
            {
                if (useCreateDate)
                    dstDate = initialBalanceRecord.CreateDate;
                else
                    dstDate = initialBalanceRecord.Date;

                if (initialBalanceRecord.TotalAmount > Decimal.Zero
                    && m_databaseData.m_filterOptions.IsProviderSelected(initialBalanceRecord.ProviderId))
                {
                    m_allProviders.AddProductionAmount(initialBalanceRecord.ProviderId, dstDate, initialBalanceRecord.TotalAmount);

                    if (dstDate == m_databaseData.m_priorDate)
                    {
                        m_prevDayTotalProviderProduction += initialBalanceRecord.TotalAmount;

                        if (m_allProviders.ProviderIsDentist(initialBalanceRecord.ProviderId))
                        {
                            m_prevDayTotalDentistProduction += initialBalanceRecord.TotalAmount;
                        }
                        else
                        {
                            m_prevDayTotalHygienistProduction += initialBalanceRecord.TotalAmount;
                        }
                    }

                    if (dstDate >= m_databaseData.m_firstDayOfThisMonth 
                        && dstDate < m_databaseData.m_huddleDate)
                    {
                        m_MTD_TotalProviderProduction += initialBalanceRecord.TotalAmount;

                        if (m_allProviders.ProviderIsDentist(initialBalanceRecord.ProviderId))
                        {
                            m_MTD_TotalDentistProduction += initialBalanceRecord.TotalAmount;
                        }
                        else
                        {
                            m_MTD_TotalHygienistProduction += initialBalanceRecord.TotalAmount;
                        }
                    }
                }
            }
        }

        private void CalculateTpProceduresDiagnosed()
        {
            // Completed Tx procedures are added first. The loader's figures are then added on top
            // with +=.
            CalculateCompletedTpProceduresDiagnosed();

            // These lists stay empty when the filter covers all dentists or all billing types, and
            // they are passed to the loader in that state.
            List<string> dentistsSelected = new List<string>();
            List<int> billingTypesSelected = new List<int>();

            // One day before the first of this month is the previous month's last day. For
            // example, if the first is March 1 the result is February 28 or 29.
            DateTime prevMonthEndDate = m_databaseData.m_firstDayOfThisMonth.AddDays(-1);

            if (!m_databaseData.m_filterOptions.AllDentists)
            {
                dentistsSelected.AddRange(m_databaseData.m_filterOptions.DentistsSelected);
            }

            if (!m_databaseData.m_filterOptions.AllBillingTypes)
            {
                billingTypesSelected.AddRange(m_databaseData.m_filterOptions.BillingTypesSelected);
            }

            // The this-month range, first day to huddle date, is passed twice, followed by the
            // whole previous month and the ByEntryDate flag.
            TxCaseProduction production = TxCaseProduction.LoadProductionForRange(dentistsSelected,
                                                                                  billingTypesSelected, 
                                                                                  m_databaseData.m_firstDayOfThisMonth,
                                                                                  m_databaseData.m_huddleDate,
                                                                                  m_databaseData.m_firstDayOfThisMonth,
                                                                                  m_databaseData.m_huddleDate,
                                                                                  m_databaseData.m_firstDayOfPreviousMonth,
                                                                                  prevMonthEndDate,
                                                                                  m_databaseData.m_filterOptions.ByEntryDate);

            m_prevMTD_totalAmountOfTxDiagnosed += production.ProductionPrevMTD;
            m_prevDayTotalAmountOfTxDiagnosed += production.PrevDayTotalAmountOfTx;
            m_MTD_totalAmountOfTxDiagnosed += production.ProductionMTD;
        }

        private void CalculateCompletedTpProceduresDiagnosed()
        {
            bool useMTD, usePrevMTD, usePrevDay;

            foreach (CompletedProcedureRecord completedProcRecord in m_databaseData.m_completedTxProcedures)
            {
                if (completedProcRecord.Amount > Decimal.Zero
                    && m_databaseData.m_filterOptions.IsProviderSelected(completedProcRecord.ProviderId))
                {
                    // The flags are reset for each record because IsDiagnosedProcApplicable only
                    // ever sets them to true.
                    useMTD = false;
                    usePrevMTD = false;
                    usePrevDay = false;

                    IsDiagnosedProcApplicable(ref useMTD, ref usePrevMTD, ref usePrevDay, completedProcRecord);

                    // The previous-day amount is added only when the record also counts for MTD or
                    // previous MTD.
                    if (useMTD || usePrevMTD)
                    {
                        if (usePrevMTD)
                        {
                            m_prevMTD_totalAmountOfTxDiagnosed += completedProcRecord.Amount;
                        }

                        if (useMTD)
                        {
                            m_MTD_totalAmountOfTxDiagnosed += completedProcRecord.Amount;
                        }

                        if (usePrevDay)
                        {
                            m_prevDayTotalAmountOfTxDiagnosed += completedProcRecord.Amount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For Diagnosed, a procedure counts toward the MTD, Prev MTD or Prev Day when its Tx plan date falls in that period.
        /// A procedure without a Tx plan date counts by its procedure date, unless it is a diagnostic or mouth procedure.
        /// </summary>
        private void IsDiagnosedProcApplicable(ref bool useMTD, ref bool usePrevMTD, ref bool usePrevDay, CompletedProcedureRecord record)
        {
            // Diagnosed periods always use the service Date and the Tx plan date, even when the
            // report runs by entry date.
            DateTime dstDate = record.Date;
            DateTime txPlannedDate = record.TpDate;
            ProcedureCodeRecord procCode = null;

            // Months are matched by month and year only. For example, a Tx plan date of Feb 20
            // matches when the previous month starts Feb 1, and any plan date in this month counts
            // for MTD, even one after the huddle date.
            if (txPlannedDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month
                && txPlannedDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
            {
                usePrevMTD = true;
            }

            if (txPlannedDate.Month == m_databaseData.m_firstDayOfThisMonth.Month
                && txPlannedDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
            {
                useMTD = true;
            }

            if (txPlannedDate == m_databaseData.m_priorDate)
            {
                usePrevDay = true;
            }

            // A MinValue TpDate means the procedure has no Tx plan date. None of the checks above
            // match it, so only this branch can set the flags, using the service date.
            if (txPlannedDate == DateTime.MinValue)
            {
                // The looked-up code must not be null, because
                // ProcedureInNotADiagnosticOrMouthProcedure reads its properties without a check.
                procCode = RallatoSysCache.ProcedureCodes.LookUpById(record.ProcCodeId);

                if (ProcedureInNotADiagnosticOrMouthProcedure(procCode))
                {
                    if (dstDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month
                        && dstDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
                    {
                        usePrevMTD = true;
                    }

                    if (dstDate.Month == m_databaseData.m_firstDayOfThisMonth.Month
                        && dstDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
                    {
                        useMTD = true;
                    }

                    if (dstDate == m_databaseData.m_priorDate)
                    {
                        usePrevDay = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when the procedure code is a diagnostic code or a non-medical "mouth" procedure,
        /// otherwise true.
        /// </summary>
        private bool ProcedureInNotADiagnosticOrMouthProcedure(ProcedureCodeRecord procCode)
        {
            bool mouthProcCode = false;
            bool diagnosticCode = false;

            // A mouth procedure is excluded only when it is not flagged Medical or
            // MedicalAndDiagnostic.
            if (procCode.TreatmentArea == EProcedureTreatmentArea.Mouth
                && procCode.AdditionalCodesFlag != EAdditionalCodesFlag.Medical
                && procCode.AdditionalCodesFlag != EAdditionalCodesFlag.MedicalAndDiagnostic)
            {
                mouthProcCode = true;
            }

            // The diagnostic code range depends on the business-rule region: 00001–09999 for
            // Canada, and D0000–D0999 otherwise.
            if (Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == Rallato.Common.EBusinessRuleRegion.Canada)
            {
                // The comparisons are string comparisons that ignore case, made on the first five
                // characters. For example, "d0120" falls inside D0000–D0999 and is diagnostic,
                // while "D2391" is not.
                if (string.Compare(TruncateADACode(procCode.ADACode), "00001", true) >= 0
                     && string.Compare(TruncateADACode(procCode.ADACode), "09999", true) <= 0)
                {
                    diagnosticCode = true;
                }
            }
            else
            {
                if (string.Compare(TruncateADACode(procCode.ADACode), "D0000", true) >= 0
                     && string.Compare(TruncateADACode(procCode.ADACode), "D0999", true) <= 0)
                {
                    diagnosticCode = true;
                }
            }

            bool applicableProcedure = true;

            if (diagnosticCode || mouthProcCode)
            {
                applicableProcedure = false;
            }

            return applicableProcedure;
        }

        private string TruncateADACode(string adaCode)
        {
            // Codes of five characters or fewer are returned unchanged. A longer code such as
            // "D0999A" becomes "D0999", so it still falls inside the inclusive upper bound that
            // the full code would exceed. adaCode must not be null.
            string aString = adaCode;
            int truncatePosition = 5;

            if (adaCode.Length > truncatePosition)
            {
                aString = adaCode.Substring(0, truncatePosition);
            }
            return aString;
        }

        private void CalculateTpProceduresAccepted()
        {
            CalculateCompletedTpProceduresAcceptedPortion();

            List<string> dentistsSelected = new List<string>();
            List<int> billingTypesSelected = new List<int>();

            DateTime prevMonthEndDate = m_databaseData.m_firstDayOfThisMonth.AddDays(-1);

            if (!m_databaseData.m_filterOptions.AllDentists)
            {
                dentistsSelected.AddRange(m_databaseData.m_filterOptions.DentistsSelected);
            }

            if (!m_databaseData.m_filterOptions.AllBillingTypes)
            {
                billingTypesSelected.AddRange(m_databaseData.m_filterOptions.BillingTypesSelected);
            }

            // Accepted cases for the same ranges as the diagnosed loader. This call takes no
            // ByEntryDate argument.
            TxCaseProduction production = TxCaseProduction.LoadAcceptedForRange(dentistsSelected,
                                                                                billingTypesSelected, 
                                                                                m_databaseData.m_firstDayOfThisMonth,
                                                                                m_databaseData.m_huddleDate,
                                                                                m_databaseData.m_firstDayOfThisMonth,
                                                                                m_databaseData.m_huddleDate,
                                                                                m_databaseData.m_firstDayOfPreviousMonth,
                                                                                prevMonthEndDate);
            
            m_prevMTD_totalAmountOfTxAccepted += production.ProductionPrevMTD;
            m_MTD_totalAmountOfTxAccepted += production.ProductionMTD;
            m_prevDayTotalAmountOfTxAccepted += production.PrevDayTotalAmountOfTx;

            // A second loader adds accepted amounts for completed work, and it does take
            // ByEntryDate.
            TxCaseProduction production2 = TxCaseProduction.LoadCompltedAcceptedForRange(dentistsSelected,
                                                                                         billingTypesSelected,
                                                                                         m_databaseData.m_firstDayOfThisMonth,
                                                                                         m_databaseData.m_huddleDate,
                                                                                         m_databaseData.m_firstDayOfThisMonth,
                                                                                         m_databaseData.m_huddleDate,
                                                                                         m_databaseData.m_firstDayOfPreviousMonth,
                                                                                         prevMonthEndDate,
                                                                                         m_databaseData.m_filterOptions.ByEntryDate);

            // Only the MTD and previous-MTD figures of the second loader are used. Its
            // previous-day figure is not added.
            m_prevMTD_totalAmountOfTxAccepted += production2.ProductionPrevMTD;
            m_MTD_totalAmountOfTxAccepted += production2.ProductionMTD;
        }

        /// <summary>
        /// This method will add the amount of CompletedProcedures that are tied to a Tx Plan to the accepted totals.
        /// The date of a completedProc is its service date, or its CreateDate when the report is run by entry date.
        /// </summary>
        private void CalculateCompletedTpProceduresAcceptedPortion()
        {
            DateTime dstDate;
            bool useMTD = false;
            bool usePrevMTD = false;
            bool usePrevDay = false;

            DateTime TxPlanedDate = DateTime.Today;

            foreach (CompletedProcedureRecord compRecord in m_databaseData.m_completedTxProcedures)
            {
                // Unlike the diagnosed pass, the accepted pass switches to CreateDate when the
                // report runs by entry date.
                dstDate = compRecord.Date;
                if (m_databaseData.m_filterOptions.ByEntryDate)
                    dstDate = compRecord.CreateDate;

                TxPlanedDate = compRecord.TpDate;
                // The flags are reset per record because IsAcceptedProcApplicable only sets them
                // to true.
                useMTD = false;
                usePrevMTD = false;
                usePrevDay = false;

                if (compRecord.Amount > Decimal.Zero
                    && m_databaseData.m_filterOptions.IsProviderSelected(compRecord.ProviderId))
                {
                    // The record's own date gates which periods are possible. Its Tx plan date and
                    // case status decide which of them are used.
                    IsAcceptedProcApplicable(dstDate, ref useMTD, ref usePrevMTD, ref usePrevDay, TxPlanedDate, compRecord);

                    if (usePrevMTD)
                    {
                        m_prevMTD_totalAmountOfTxAccepted += compRecord.Amount;
                    }

                    if (useMTD)
                    {
                        m_MTD_totalAmountOfTxAccepted += compRecord.Amount;
                    }

                    if (usePrevDay)
                    {
                        m_prevDayTotalAmountOfTxAccepted += compRecord.Amount;
                    }
                }
            }
        }

        /// <summary>
        /// For the Accepted totals, a procedure is only considered when its date falls in the MTD, the prev month or the Prev Day.
        /// It then counts toward a period when its Tx plan date falls in the same month, when its case has no accepted status,
        /// or, without a Tx plan date, when it is not a diagnostic or mouth procedure.
        /// A Tx plan date up to the Prev Day counts toward the Prev Day totals.
        /// </summary>
        private void IsAcceptedProcApplicable(DateTime recordDate,
                                              ref bool useMTD,
                                              ref bool usePrevMTD,
                                              ref bool usePrevDay,
                                              DateTime txPlanedDate,
                                              CompletedProcedureRecord record)
        {
            bool recIsMTD = false;
            bool recIsPrevMTD = false;
            bool recIsPrevDay = false;

            ProcedureCodeRecord procCode = null;

            // These locals record which periods the record date itself falls in. The ref flags are
            // only set inside the gate below.
            if (recordDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month
                && recordDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
            {
                recIsPrevMTD = true;
            }

            if (recordDate.Month == m_databaseData.m_firstDayOfThisMonth.Month
                && recordDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
            {
                recIsMTD = true;
            }

            if (recordDate == m_databaseData.m_priorDate)
            {
                recIsPrevDay = true;
            }

            // A record dated outside this month, the previous month and the prior date sets no
            // flag, whatever its Tx plan date is.
            if (recIsMTD || recIsPrevMTD || recIsPrevDay)
            {
                if (recIsPrevMTD
                    && txPlanedDate.Month == m_databaseData.m_firstDayOfPreviousMonth.Month
                    && txPlanedDate.Year == m_databaseData.m_firstDayOfPreviousMonth.Year)
                {
                    usePrevMTD = true;
                }

                if (recIsMTD
                    && txPlanedDate.Month == m_databaseData.m_firstDayOfThisMonth.Month
                    && txPlanedDate.Year == m_databaseData.m_firstDayOfThisMonth.Year)
                {
                    useMTD = true;
                }

                // Any real Tx plan date on or before the prior date sets the previous-day flag,
                // even a date years earlier, as long as the record date passed the gate.
                if (txPlanedDate > DateTime.MinValue && txPlanedDate <= m_databaseData.m_priorDate)
                {
                    usePrevDay = true;
                }

                if (txPlanedDate > DateTime.MinValue)
                {
                    // One scalar query per record that has a Tx plan date counts that case's
                    // status rows equal to Accepted.
                    string sql = string.Format("select count(*) from admin.TxCaseStatus where CaseId = {0} AND status = {1} ",
                                                           record.TxCaseId, (int)Rallato.Common.TxPresenter.ECaseStatus.Accepted);
                    // The scalar result is unboxed directly to int. The flag is true when at least
                    // one Accepted status row exists.
                    bool rejected = (int)(object)new Rallato.Persist.Core.Manager().CreateConnection().ExecuteSQLScalarQuery(sql) != 0;

                    // When the count is zero, the flags follow the record date's periods directly,
                    // so the record counts wherever its date falls.
                    if (!rejected)
                    {
                        if (recIsPrevMTD)
                        {
                            usePrevMTD = true;
                        }

                        if (recIsMTD)
                        {
                            useMTD = true;
                        }

                        if (recIsPrevDay)
                        {
                            usePrevDay = true;
                        }
                    }
                }
                else if (txPlanedDate == DateTime.MinValue)
                {
                    // Records without a Tx plan date count by their date only when the code is not
                    // diagnostic and not a non-medical mouth procedure.
                    procCode = RallatoSysCache.ProcedureCodes.LookUpById(record.ProcCodeId);

                    if (ProcedureInNotADiagnosticOrMouthProcedure(procCode))
                    {
                        if (recIsPrevMTD)
                        {
                            usePrevMTD = true;
                        }

                        if (recIsMTD)
                        {
                            useMTD = true;
                        }

                        if (recIsPrevDay)
                        {
                            usePrevDay = true;
                        }
                    }
                }
            }
        }
    }
}
