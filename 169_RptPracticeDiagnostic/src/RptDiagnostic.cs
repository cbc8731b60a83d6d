/*
 * Collects and precomputes everything a practice diagnostic report needs, and shares that state
 * with AllProviders and PatientData, which both receive this instance. The expected call order is
 * LoadDialogData, then InitStructuresAndDates, then LoadDatabaseData. LoadDialogData reads
 * providers, billing types, continuing care types and two registry settings.
 * InitStructuresAndDates stores the filter options, resolves the selected continuing care types,
 * computes every date boundary and then creates the provider and patient aggregators.
 * LoadDatabaseData loads balances, schedule, aging, case status and production records in a fixed
 * order, reports each stage to a ReportStatusForm, turns a cancel into an exception and returns
 * false after showing any error. Two keyed collections index aging records by guarantor and
 * completed treatment cases by case id.
 */
using System.Windows.Forms;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
using Rallato.Persist;
using Rallato.ReportBase;
using System;
using System.Linq;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Central state object for one report run; most fields are public so the provider and patient
    /// aggregators can read the loaded collections and date boundaries directly.
    /// </summary>
    public class DatabaseData
    {
        #region - Data Definitions -            

        #region - Annual -
        // Diagnostics		
        public AllProviders m_allProviders { get; private set; }
        /// <summary>
        /// Provider-type resources loaded by LoadDialogData and exposed through Providers.
        /// </summary>
        private EntityCollection<ProviderRecord> m_providers;
        /// <summary>
        /// Every billing type, loaded by LoadDialogData and exposed through BillingTypes.
        /// </summary>
        private EntityCollection<DefBillingTypeRecord> m_billingTypes;
        /// <summary>
        /// Continuing care (recall) types from SelectByPatId(0); FillSelectedCCTypes resolves the
        /// user's selection against this list.
        /// </summary>
        private EntityCollection<RecallTypeRecord> m_ContCareTypes;
        /// <summary>
        /// Read from the REPORT registry section, key LastVisitDateMonths, defaulting to 18 when
        /// absent.
        /// </summary>
        public int m_lastVisitMonths;
        /// <summary>
        /// Read from REPORT/ContCareMonths with default 12; returned by CC_VisitSpan and used to
        /// set m_beginningOfCCVisitSpan.
        /// </summary>
        public int m_contCareMonths;

        /// <summary>
        /// Fixed at 1 January 1800 by the constructor.
        /// </summary>
        public DateTime EarlyDate;

        /// <summary>
        /// Recall ids chosen for the report, built by FillSelectedCCTypes; null until
        /// InitStructuresAndDates runs.
        /// </summary>
        public int[] m_contCareTypesSelected;
        // Filter options
        public KPIOption m_filterOptions;
        // Practice record
        public PracticeRecord m_practiceRec;
        // As Of date for the report
        public DateTime m_asOfDate;
        /// <summary>
        /// Set by CalculateAllDates; the constructor starts it as true.
        /// </summary>
        public bool m_asOfDateIsToday;                  // false if m_asOfDate is before today or after tomorrow

        /// <summary>
        /// The earlier of m_firstDayOfYear and m_firstDayOfPreviousMonth; lower bound for the
        /// production and completed case status queries.
        /// </summary>
        public DateTime m_earliestProductionDate;
        /// <summary>
        /// The Sunday on or before m_earliestProductionDate; start of the PracticeSchedule and of
        /// the schedule exception query.
        /// </summary>
        public DateTime m_earliestScheduleWeekDate;
        /// <summary>
        /// Start of the reporting year, either January 1 or the first day of the practice's fiscal
        /// month.
        /// </summary>
        public DateTime m_firstDayOfYear;
        /// <summary>
        /// First day of the as-of month; the other month boundaries are derived from it.
        /// </summary>
        public DateTime m_firstDayOfThisMonth;
        public DateTime m_firstDayOfPreviousMonth;
        /// <summary>
        /// Day before the first of the month after next, i.e. the final day of the month following
        /// the as-of month.
        /// </summary>
        public DateTime m_lastDayOfNextMonth;
        public DateTime m_firstDayOfNextMonth;
        /// <summary>
        /// m_firstDayOfThisMonth moved back by CC_VisitSpan months.
        /// </summary>
        public DateTime m_beginningOfCCVisitSpan;
        
        // money owed by active patients
        private AR_BalanceData m_AR_balanceData;

        // aging records for good old days
        public AgingRecordCollection m_agingRecCollection;

        // patient data
        public PatientData Patient_Data { get; private set; }

        /// <summary>
        /// Completed treatment cases since m_earliestProductionDate, one record per case id.
        /// </summary>
        public TxCaseStatusRecordCollection m_TxCaseStatusRecordCollection;

        /// <summary>
        /// Always loaded by date from m_earliestProductionDate, even when the other production
        /// lists are loaded by create date.
        /// </summary>
        public EntityCollection<Rallato.PORep.Production.CompletedProcedureRec> m_completedTxProcedures;
        /// <summary>
        /// This and the next five lists are loaded by create date or by regular date depending on
        /// the ByEntryDate filter.
        /// </summary>
        public EntityCollection<Rallato.PORep.Production.CompletedProcedureRecord> m_completedProcedures;
        public EntityCollection<Rallato.PORep.Production.PatPaymentRecord> m_patientPayments;
        public EntityCollection<Rallato.PORep.Production.InsPaymentRecord> m_insurancePayments;
        public EntityCollection<Rallato.PORep.Production.AdjustmentRecord> m_adjustments;
        /// <summary>
        /// Initial balance records, loaded with the same date rule as the other production lists.
        /// </summary>
        public EntityCollection<BalInitRecord> m_ititialBalance;
        public EntityCollection<Rallato.PORep.Production.FinAndLateChargeRecord> m_financeAndLateCharges;

        /// <summary>
        /// Built from m_earliestScheduleWeekDate during LoadDatabaseData.
        /// </summary>
        public PracticeSchedule m_PracticeSchedule;
        /// <summary>
        /// Default practice schedule read over a dedicated connection in LoadDatabaseData.
        /// </summary>
        private Rallato.PORep.Practice.PracticeSchedule _practiceDefaultSchedule;
        /// <summary>
        /// Schedule exceptions from m_earliestScheduleWeekDate to the last day of the as-of month.
        /// </summary>
        private EntityCollection<Rallato.PORep.Practice.PracticeScheduleException> _practiceScheduleExceptionList;

        #endregion - Annual -

        // To define how the YTD accumulation is done
        public int m_numActivePatientBaseByLastVisit;
        /// <summary>
        /// Count of months from the reporting year start through the as-of month inclusive; 1 until
        /// CalculateAllDates recomputes it.
        /// </summary>
        public int YTD_Multiplier;
        #endregion - Data Definitions -

        #region - Constructor and destructor -
        // Constructor
        public DatabaseData()
        {
            // Initializite annual group variables
            m_filterOptions = null;
            // References start empty and are filled by InitStructuresAndDates and
            // LoadDatabaseData.
            m_practiceRec = null;
            m_PracticeSchedule = null;
            m_agingRecCollection = null;
            m_numActivePatientBaseByLastVisit = 0;            
            YTD_Multiplier = 1;
            EarlyDate = new DateTime(1800, 1, 1);
            m_contCareTypesSelected = null;
            m_asOfDateIsToday = true;
        }
        // destructor
        ~DatabaseData()
        {
            // The finalizer reuses ClearMemory, so the child aggregators are asked to release
            // their data even if the caller never did.
            ClearMemory();
        }
        /// <summary>
        /// Releases references; the child objects are cleared before being dropped, and every clear
        /// is null-checked, so calling this twice or before any load does nothing harmful.
        /// </summary>
        public void ClearMemory()
        {
            // Annual Group, LEAVE THE ORDER, NOT POWER OF 10, PLEASE!
            m_filterOptions = null;
            m_practiceRec = null;

            // First delete data, where other reuse the data
            if (m_allProviders != null)
            {
                m_allProviders.ClearMemory();
            }
            m_allProviders = null;

            if (Patient_Data != null)
            {
                Patient_Data.ClearMemory();
            }
            Patient_Data = null;

            if (m_AR_balanceData != null)
            {
                m_AR_balanceData.ClearMemory();
            }

            m_AR_balanceData = null;
            m_agingRecCollection = null;
            m_TxCaseStatusRecordCollection = null;
            m_PracticeSchedule = null;
            _practiceDefaultSchedule = null;
            _practiceScheduleExceptionList = null;
        }
        #endregion - Constructor and destructor -

        // Critical data, to use only after LoadData
        #region - Critical data -
        public void LoadDialogData()
        {
            // Providers
            m_providers = ProviderRecord.LoadByType(Rallato.Common.Progress.EResourceType.Provider);
            // Billing types	
            m_billingTypes = EntityCollection<DefBillingTypeRecord>.LoadAll();
            // Continuing care types
            m_ContCareTypes = RecallTypeRecord.SelectByPatId(0);

            // Last visit months
            m_lastVisitMonths = Rallato.Shared.Nondb.RegFuncs.ReadInfInt("REPORT", "LastVisitDateMonths", 18);
            // Continuing care visit span
            m_contCareMonths = Rallato.Shared.Nondb.RegFuncs.ReadInfInt("REPORT", "ContCareMonths", 12);
        }

        /// <summary>
        /// Requires LoadDialogData first: FillSelectedCCTypes reads m_ContCareTypes and
        /// CalculateAllDates reads m_contCareMonths through CC_VisitSpan. Sets m_filterOptions
        /// before anything that reads it.
        /// </summary>
        public void InitStructuresAndDates(KPIOption filterOptions)
        {
            m_filterOptions = filterOptions;
            FillSelectedCCTypes();
            // CalculateAllDates reads FiscalMonth from this record, so it has to be created before
            // the dates are computed.
            m_practiceRec = new PracticeRecord();
            CalculateAllDates();
            // The provider and patient aggregators are created only after all date fields are set.
            m_allProviders = new AllProviders(this, m_filterOptions);                        
            Patient_Data = new PatientData(this);
        }

        /// <summary>
        /// Continuing care span in months, as read from the registry.
        /// </summary>
        public int CC_VisitSpan
        {
            get{ return m_contCareMonths;}
        }

        /// <summary>
        /// With all types chosen, copies every loaded RecallId in list order. Otherwise makes one
        /// slot per selected id and keeps an id only if a loaded type has it; an unmatched slot
        /// keeps the int default 0. Example: selected ids 3 and 9 against loaded ids 1, 3, 5 give
        /// the array 3, 0.
        /// </summary>
        private void FillSelectedCCTypes()
        {
            int z = 0;
            if (m_filterOptions.AllContinuingCareTypes)
            {
                m_contCareTypesSelected = new int[m_ContCareTypes.Count];
                foreach (RecallTypeRecord item in m_ContCareTypes)
                {
                    m_contCareTypesSelected[z] = item.RecallId;
                    z++;
                }
            }
            else
            {
                m_contCareTypesSelected = new int[m_filterOptions.ContinuingCareTypesSelected.Count];
                z = 0;
                for (; z < m_contCareTypesSelected.Length; z++)
                {
                    bool found = false;
                    int j = m_filterOptions.ContinuingCareTypesSelected[z];
                    // The found flag stops the search at the first matching type.
                    for (int i = 0; i < m_ContCareTypes.Count && found == false; i++)
                    {
                        RecallTypeRecord rec = m_ContCareTypes[i];
                        if (rec.RecallId == j)
                        {
                            m_contCareTypesSelected[z] = rec.RecallId;
                            found = true;
                        }
                    }
                }
            }
            
        }

        public EntityCollection<ProviderRecord> Providers
        {
            get { return m_providers; }
        }


        public EntityCollection<DefBillingTypeRecord> BillingTypes
        {
            get { return m_billingTypes; }
        }

        public EntityCollection<RecallTypeRecord> ContinuingCareTypes
        {
            get { return m_ContCareTypes; }
        }

        public AR_BalanceData AR_balanceData
        {
            get { return m_AR_balanceData; }
        }

        /// <summary>
        /// Returns true immediately when all billing types are selected, without touching the aging
        /// data. Otherwise it looks up the guarantor's aging record, which LoadAgingRecCollection
        /// fills only in this same case; the KeyedCollection indexer throws if no record has that
        /// guarantor id.
        /// </summary>
        public bool GuarHasSelectedBillingType(int GuarId)
        {
            bool found = false;
            if (m_filterOptions.AllBillingTypes)
            {
                found = true;
            }
            else
            {
                found = m_filterOptions.IsBillingTypeSelected(m_agingRecCollection[GuarId].BillingType);
            }
            return found;
        }
        #endregion - Critical data -

        #region - Loading, calculating data -
        /// <summary>
        /// Needs InitStructuresAndDates first, since it uses m_filterOptions, the computed dates
        /// and m_allProviders. Each stage shows a labelled, timestamped progress line; a false
        /// return from ShowProgress means the user cancelled and becomes an "Operation canceled"
        /// exception. Any exception stops the remaining stages, is shown in a message box and makes
        /// the method return false.
        /// </summary>
        public bool LoadDatabaseData(ReportStatusForm repStatusForm)
        {
            bool ok = true;
            try
            {
                // The balance data gets the same filter options and status form, so it can report
                // its own progress.
                m_AR_balanceData = new AR_BalanceData(m_filterOptions, repStatusForm);

                if (!repStatusForm.ShowProgress("Practice Schedule - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // The schedule starts on the Sunday of the week holding m_earliestProductionDate.
                m_PracticeSchedule = new PracticeSchedule(m_earliestScheduleWeekDate);
                repStatusForm.MarkProcessProgressComplete();
                // A separate connection is used only for the schedule reads and is disposed when
                // the block ends.
                using (var db = Rallato.Persist.Core.Manager.GetNewConnection())
                {
                    // First of next month minus one day gives the last day of the as-of month.
                    DateTime lastDayOfMonth = m_firstDayOfNextMonth.AddDays(-1);
                    
                    // open connection
                    db.Open();
                    _practiceDefaultSchedule = Rallato.PORep.Practice.PracticeSchedule.GetDefaultPracticeSchedule((Rallato.Persist.Common.IConnection)db);
                    _practiceScheduleExceptionList = Rallato.PORep.Practice.PracticeScheduleException.GetPracticeScheduleExceptions(db, m_earliestScheduleWeekDate, lastDayOfMonth);
                    
                }
                #region - Aging Collection - SAME -

                if (!repStatusForm.ShowProgress("Load Aging Record Collection - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // Loaded before LoadAndCalculateData and LoadPatientData; with all billing types
                // selected it stays empty.
                LoadAgingRecCollection();
                repStatusForm.MarkProcessProgressComplete();
                #endregion - Aging Collection  -
                #region - TxCase Status Collections - SAME -

                if (!repStatusForm.ShowProgress("Fill Tx Case Status Record Collection - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // Case status, aging and production data are all loaded before the provider
                // calculation below runs.
                FillTxCaseStatusRecordCollection();
                repStatusForm.MarkProcessProgressComplete();

                #endregion - TxCase Status Collections -
                #region - Production Procedures -

                if (!repStatusForm.ShowProgress("Load Production Procedures - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // ByEntryDate picks create-date queries; all lists start at
                // m_earliestProductionDate.
                LoadProductionProcedures(m_filterOptions.ByEntryDate, m_earliestProductionDate);
                repStatusForm.MarkProcessProgressComplete();
                #endregion - Production Procedures  -

                #region - Load and calculate All Providers Data -
                if (!repStatusForm.ShowProgress("Load and Calculate All Providers Data - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // Runs after aging, case status and production data are in place.
                m_allProviders.LoadAndCalculateData();
                repStatusForm.MarkProcessProgressComplete();
                #endregion - Load and calculate All Providers Data  -
                #region - - Patient Data -
                if (!repStatusForm.ShowProgress("Load Patient Data - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // LoadPatientData catches its own exceptions, so a cancel or error inside it shows
                // a message but does not stop this method or make it return false.
                LoadPatientData(repStatusForm);
                repStatusForm.MarkProcessProgressComplete();

                #endregion - - Patient Data -  
                #region - new patient - 
                // Runs only when new patient analysis is requested; it does its own cancel check
                // and progress updates.
                if (m_filterOptions.NewPatAnalysis)
                {
                    GetTotalsForNewPatientData(repStatusForm);
                }

                #endregion - new patient - 
                #region - - Final calculation - 

                // Provider percents are calculated last, after patient and new patient totals are
                // in place.
                if (!repStatusForm.ShowProgress("Calculate Precents For All Providers - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // calculate percents for all providers
                m_allProviders.CalulatePercents();
                repStatusForm.MarkProcessProgressComplete();

                // A cancel at this final step still makes the method return false, even though
                // every stage has run.
                if (!repStatusForm.ShowProgress("Completed - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }

                #endregion - - Final calculation -  
            }
            catch (Exception err)
            {
                // Errors reach the user only through this message box; the caller sees just the
                // false result.
                MessageBox.Show(err.Message);
                ok = false;
            }

            return ok;
        }

        /// <summary>
        /// One-decimal shortcut for the overload below.
        /// </summary>
        private decimal GetPercentFromValues(decimal neumerator, decimal denominator)
        {
            return GetPercentFromValues(neumerator, denominator, 1);
        }

        /// <summary>
        /// Returns numerator / denominator * 100 rounded to the given decimals, halves rounded away
        /// from zero, and 0 when the denominator is 0. Example: 1 of 8 with 0 decimals is 12.5,
        /// rounded to 13; 1 of 3 with 1 decimal is 33.3.
        /// </summary>
        public decimal GetPercentFromValues(decimal neumerator, decimal denominator, int decimals)
        {
            // A new decimal is zero, the result kept for a zero denominator.
            decimal result = new decimal();
            if (denominator != Decimal.Zero)
            {
                result = decimal.Round((neumerator / denominator) * 100, decimals, MidpointRounding.AwayFromZero);
            }

            return result;
        }

        /// <summary>
        /// Aging records are needed only to filter by billing type, so the collection is left empty
        /// when all types are selected. Adding two records with the same guarantor id would throw,
        /// since the collection is keyed on it.
        /// </summary>
        private void LoadAgingRecCollection()
        {
            m_agingRecCollection = new AgingRecordCollection();
            if (m_filterOptions.AllBillingTypes == false)
            {
                foreach (AgingRecord item in EntityCollection<AgingRecord>.LoadAll())
                {
                    m_agingRecCollection.Add(item);
                }

            }
        }

        #region - Patient data -

        /// <summary>
        /// Resets the active patient count to 0 first, so it stays 0 if any step fails or is
        /// cancelled. Steps run in order: active patient base from the aging data, continuing care
        /// data, then the count is copied out.
        /// </summary>
        private void LoadPatientData(ReportStatusForm repStatusForm)
        {
            m_numActivePatientBaseByLastVisit = 0;

            try
            {
                if (!repStatusForm.ShowProgress("Set Number of Active Patients - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                Patient_Data.SetNumActivePatientBase(m_agingRecCollection);
                repStatusForm.MarkProcessProgressComplete();

                if (!repStatusForm.ShowProgress("Set Continuing Care Patient Data - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                Patient_Data.SetCCPatientData();
                repStatusForm.MarkProcessProgressComplete();

                if (!repStatusForm.ShowProgress("Get Active Patient Base By Last Visit - " + DateTime.Now.ToString()))
                {
                    throw new Exception("Operation canceled");
                }
                // Copied only after SetCCPatientData has run.
                m_numActivePatientBaseByLastVisit = Patient_Data.ActivePatientBaseByLastVisit;
                repStatusForm.MarkProcessProgressComplete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Adds each provider's previous month, current month and year-to-date new patient figures
        /// onto Patient_Data, then turns them into whole-number percents. The sums use +=, so
        /// running this twice on the same PatientData would double them. With no providers the loop
        /// body never runs and no division by total happens.
        /// </summary>
        private void GetTotalsForNewPatientData(ReportStatusForm repStatusForm)
        {

            if (!repStatusForm.ShowProgress("Get Totals For New Patient Data - " + DateTime.Now.ToString()))
            {
                throw new Exception("Operation canceled");
            }
            int total = m_allProviders.m_providerCollection.Count;
            repStatusForm.UpdateListBox("Total Provider Data Records - " + total.ToString());
            int counter = 0;
            int percent = 1;
            foreach (ProviderData item in m_allProviders.m_providerCollection)
            {
                counter++;
                // Reports progress only when the whole percent reaches the next threshold. Example
                // with 4 providers: 25, 50, 75 and 100 are reported, each time moving the
                // threshold one past the reported value.
                if ((counter * 100 / total) >= percent)
                {
                    percent = (counter * 100 / total);
                    if (!repStatusForm.UpdateProgress(percent))
                    {
                        throw new Exception("Operation canceled");
                    }
                    percent++;
                }
                Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients += item.MTD_prevProviderAmountOfTxDiagnosedForNewPatients;
                Patient_Data.MTD_amountOfTxDiagnosedForNewPatients += item.MTD_providerAmountOfTxDiagnosedForNewPatients;
                Patient_Data.YTD_amountOfTxDiagnosedForNewPatients += item.YTD_providerAmountOfTxDiagnosedForNewPatients;

                Patient_Data.MTD_prevAmountAcceptedByNewPatients += item.MTD_prevProviderAmountAcceptedByNewPatients;
                Patient_Data.MTD_amountAcceptedByNewPatients += item.MTD_providerAmountAcceptedByNewPatients;
                Patient_Data.YTD_amountAcceptedByNewPatients += item.YTD_providerAmountAcceptedByNewPatients;

                Patient_Data.MTD_prevAverageNewPatientPotential += item.MTD_prevProviderAverageNewPatientPotential;
                Patient_Data.MTD_averageNewPatientPotential += item.MTD_providerAverageNewPatientPotential;
                Patient_Data.YTD_averageNewPatientPotential += item.YTD_providerAverageNewPatientPotential;

                Patient_Data.MTD_prevNewPatientsReferredBYPatient += item.MTD_prevProviderNewPatientsReferredBYPatient;
                Patient_Data.MTD_newPatientsReferredBYPatient += item.MTD_providerNewPatientsReferredBYPatient;
                Patient_Data.YTD_newPatientsReferredBYPatient += item.YTD_providerNewPatientsReferredBYPatient;

                Patient_Data.MTD_prevNewPatientsReferredBYDrPerson += item.MTD_prevProviderNewPatientsReferredBYDrPerson;
                Patient_Data.MTD_newPatientsReferredBYDrPerson += item.MTD_providerNewPatientsReferredBYDrPerson;
                Patient_Data.YTD_newPatientsReferredBYDrPerson += item.YTD_providerNewPatientsReferredBYDrPerson;

                Patient_Data.MTD_prevNewPatientsReferredBYMarketing += item.MTD_prevProviderNewPatientsReferredBYMarketing;
                Patient_Data.MTD_newPatientsReferredBYMarketing += item.MTD_providerNewPatientsReferredBYMarketing;
                Patient_Data.YTD_newPatientsReferredBYMarketing += item.YTD_providerNewPatientsReferredBYMarketing;

                Patient_Data.MTD_prevNewPatientsReferredBYAll += item.MTD_prevProviderNewPatientsReferredBYAll;
                Patient_Data.MTD_newPatientsReferredBYAll += item.MTD_providerNewPatientsReferredBYAll;
                Patient_Data.YTD_newPatientsReferredBYAll += item.YTD_providerNewPatientsReferredBYAll;
            }

            //Percents for new patient Diagnostic Data
            Patient_Data.MTD_prevPercentOfTxAccepted = GetPercentFromValues(Patient_Data.MTD_prevAmountAcceptedByNewPatients, Patient_Data.MTD_prevAmountOfTxDiagnosedForNewPatients, 0);
            // Accepted amount over diagnosed amount for new patients, as whole percents; 0 when
            // nothing was diagnosed. Example: 750 accepted of 1000 gives 75.
            Patient_Data.MTD_percentOfTxAccepted = GetPercentFromValues(Patient_Data.MTD_amountAcceptedByNewPatients, Patient_Data.MTD_amountOfTxDiagnosedForNewPatients, 0);
            Patient_Data.YTD_percentOfTxAccepted = GetPercentFromValues(Patient_Data.YTD_amountAcceptedByNewPatients, Patient_Data.YTD_amountOfTxDiagnosedForNewPatients, 0);

            //Reffered data
            Patient_Data.MTD_prevPercentOfNewPatientsReferredBYPatient = GetPercentFromValues(Patient_Data.MTD_prevNewPatientsReferredBYPatient, Patient_Data.MTD_prevNewPatients, 0);
            // Referral percents divide by the new patient counts already held in Patient_Data,
            // which this method does not set.
            Patient_Data.MTD_percentOfNewPatientsReferredBYPatient = GetPercentFromValues(Patient_Data.MTD_newPatientsReferredBYPatient, Patient_Data.MTD_newPatients, 0);
            Patient_Data.YTD_percentOfNewPatientsReferredBYPatient = GetPercentFromValues(Patient_Data.YTD_newPatientsReferredBYPatient, Patient_Data.YTD_newPatients, 0);

            Patient_Data.MTD_prevPercentOfNewPatientsReferredBYDrPerson = GetPercentFromValues(Patient_Data.MTD_prevNewPatientsReferredBYDrPerson, Patient_Data.MTD_prevNewPatients, 0);
            Patient_Data.MTD_percentOfNewPatientsReferredBYDrPerson = GetPercentFromValues(Patient_Data.MTD_newPatientsReferredBYDrPerson, Patient_Data.MTD_newPatients, 0);
            Patient_Data.YTD_percentOfNewPatientsReferredBYDrPerson = GetPercentFromValues(Patient_Data.YTD_newPatientsReferredBYDrPerson, Patient_Data.YTD_newPatients, 0);

            Patient_Data.MTD_prevPercentOfNewPatientsReferredBYMarketing = GetPercentFromValues(Patient_Data.MTD_prevNewPatientsReferredBYMarketing, Patient_Data.MTD_prevNewPatients, 0);
            Patient_Data.MTD_percentOfNewPatientsReferredBYMarketing = GetPercentFromValues(Patient_Data.MTD_newPatientsReferredBYMarketing, Patient_Data.MTD_newPatients, 0);
            Patient_Data.YTD_percentOfNewPatientsReferredBYMarketing = GetPercentFromValues(Patient_Data.YTD_newPatientsReferredBYMarketing, Patient_Data.YTD_newPatients, 0);

            Patient_Data.MTD_prevPercentOfNewPatientsReferredBYAll = GetPercentFromValues(Patient_Data.MTD_prevNewPatientsReferredBYAll, Patient_Data.MTD_prevNewPatients, 0);
            Patient_Data.MTD_percentOfNewPatientsReferredBYAll = GetPercentFromValues(Patient_Data.MTD_newPatientsReferredBYAll, Patient_Data.MTD_newPatients, 0);
            Patient_Data.YTD_percentOfNewPatientsReferredBYAll = GetPercentFromValues(Patient_Data.YTD_newPatientsReferredBYAll, Patient_Data.YTD_newPatients, 0);
        }
        #endregion - Patient data -

        #region - TxCaseStatus Collection handling -
        /// <summary>
        /// Keeps only the first record for each case id, because adding a second record with the
        /// same key to the KeyedCollection would throw.
        /// </summary>
        private void FillTxCaseStatusRecordCollection()
        {
            EntityCollection<Rallato.PORep.Production.TxCaseStatusRecord> records = Rallato.PORep.Production.TxCaseStatusRecord.SelectByStatusAndDate(Rallato.Common.TxPresenter.ECaseStatus.Completed, m_earliestProductionDate);
            m_TxCaseStatusRecordCollection = new TxCaseStatusRecordCollection();


            foreach (Rallato.PORep.Production.TxCaseStatusRecord item in records)
            {
                if (m_TxCaseStatusRecordCollection.Contains(item.CaseId) == false)
                {
                    m_TxCaseStatusRecordCollection.Add(item);
                }
            }
        }
        #endregion - TxCaseStatus Collection handling-

        /// <summary>
        /// Builds every date boundary from the filter's specific day. Example, fiscal month 7 and
        /// as-of month 3: the year starts on the first of month 7 of the previous year, which is
        /// earlier than the first of month 2, so it becomes the earliest production date, and
        /// YTD_Multiplier is 12 - 7 + 3 + 1 = 9.
        /// </summary>
        public void CalculateAllDates()
        {
            int earliestScheduleDayOfWeek = 0;
            // Establish date flags			

            m_asOfDateIsToday = true;   // assume it is today

            // m_asOfDate is "real date"
            DateTime today = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

            m_asOfDate = m_filterOptions.SpecificDay;

            if (m_asOfDate < today)
            {
                m_asOfDateIsToday = false;
            }
            else
            {
                m_asOfDateIsToday = true;
            }

            // From here the variable holds tomorrow, so only an as-of date after tomorrow clears
            // the flag; later it is reused for the first of the month after next.
            today = today.AddDays(1);   // add 1 to make sure even in the case of the subsquent days
            if (m_asOfDate > today)
            {
                m_asOfDateIsToday = false;
            }

            int year;

            bool useFiscalYear = m_filterOptions.ByFiscalYear;
            // calculate first day of year (by fiscal year)
            if (useFiscalYear)
            {
                // The fiscal year began this calendar year when the fiscal month is not after the
                // as-of month, otherwise in the previous year.
                if (m_practiceRec.FiscalMonth <= m_asOfDate.Month)
                {
                    m_firstDayOfYear = new DateTime(m_asOfDate.Year, m_practiceRec.FiscalMonth, 1);
                }
                else
                {
                    m_firstDayOfYear = new DateTime(m_asOfDate.Year - 1, m_practiceRec.FiscalMonth, 1);
                }
            }
            else
            {
                m_firstDayOfYear = new DateTime(m_asOfDate.Year, 1, 1);
            }
            // calculate first day of this month
            year = m_asOfDate.Year;
            int month = m_asOfDate.Month;
            m_firstDayOfThisMonth = new DateTime(year, month, 1);
            // calculate first day of previous month
            m_firstDayOfPreviousMonth = m_firstDayOfThisMonth.AddMonths(-1);
            //calculatefirst day of next month
            m_firstDayOfNextMonth = m_firstDayOfThisMonth.AddMonths(1);
            // last day of next month
            today = m_firstDayOfNextMonth.AddMonths(1);
            m_lastDayOfNextMonth = today.AddDays(-1);

            // In January of a calendar year the previous month lies in the prior year, so it, not
            // January 1, becomes the earliest production date.
            if (m_firstDayOfYear < m_firstDayOfPreviousMonth)
            {
                m_earliestProductionDate = m_firstDayOfYear;
            }
            else
            {
                m_earliestProductionDate = m_firstDayOfPreviousMonth;
            }
            // DayOfWeek counts Sunday as 0, so subtracting it steps back to Sunday; a Wednesday
            // (3) moves back three days.
            earliestScheduleDayOfWeek = (int)m_earliestProductionDate.DayOfWeek;                
            m_earliestScheduleWeekDate = m_earliestProductionDate.AddDays(-earliestScheduleDayOfWeek);

            // Establish YTD multiplier
            if (m_asOfDate.Month < m_firstDayOfYear.Month)
            {
                // The year start month is later in the calendar than the as-of month, so the count
                // wraps past December.
                YTD_Multiplier = 12 - m_firstDayOfYear.Month + m_asOfDate.Month + 1;
            }
            else
            {
                YTD_Multiplier = m_asOfDate.Month - m_firstDayOfYear.Month + 1;
            }
            // Continuing care span start: the first of this month moved back by the configured
            // months, 12 by default.
            m_beginningOfCCVisitSpan = m_firstDayOfThisMonth.AddMonths(-CC_VisitSpan);
        }

        /// <summary>
        /// Loads each production list from the given date, by create date or by regular date; the
        /// completed treatment procedure list is always loaded by date.
        /// </summary>
        private void LoadProductionProcedures(bool useCreateDate, DateTime date)
        {
            if (useCreateDate)
            {
                m_completedProcedures = Rallato.PORep.Production.CompletedProcedureRecord.SelectByGreaterThanCreateDate(date);
                m_patientPayments = Rallato.PORep.Production.PatPaymentRecord.SelectByGreaterThanCreateDate(date);
                m_insurancePayments = Rallato.PORep.Production.InsPaymentRecord.SelectByGreaterThanCreateDate(date);
                m_adjustments = Rallato.PORep.Production.AdjustmentRecord.SelectByGreaterThanCreateDate(date);
                m_ititialBalance = BalInitRecord.SelectByGreaterThanCreateDate(date);
                m_financeAndLateCharges = Rallato.PORep.Production.FinAndLateChargeRecord.SelectByGreaterThanCreateDate(date);
            }
            else
            {
                m_completedProcedures = Rallato.PORep.Production.CompletedProcedureRecord.SelectByGreaterThanDate(date);
                m_patientPayments = Rallato.PORep.Production.PatPaymentRecord.SelectByGreaterThanDate(date);
                m_insurancePayments = Rallato.PORep.Production.InsPaymentRecord.SelectByGreaterThanDate(date);
                m_adjustments = Rallato.PORep.Production.AdjustmentRecord.SelectByGreaterThanDate(date);
                m_ititialBalance = BalInitRecord.SelectByGreaterThanDate(date);
                m_financeAndLateCharges = Rallato.PORep.Production.FinAndLateChargeRecord.SelectByGreaterThanDate(date);
            }

            m_completedTxProcedures = Rallato.PORep.Production.CompletedProcedureRec.SelectByGreaterThanDate(date);
        }

        /// <summary>
        /// Looks up the collection's key, which is each record's CaseId.
        /// </summary>
        public bool IsTxCaseStatusRecordFound(int CaseStatusId)
        {
            return m_TxCaseStatusRecordCollection.Contains(CaseStatusId);
        }

        /// <summary>
        /// Read by LoadDatabaseData; null before it runs and after ClearMemory.
        /// </summary>
        public Rallato.PORep.Practice.PracticeSchedule PracticeDefaultSchedule
        {
            get
            {
                return _practiceDefaultSchedule;
            }
        }
        /// <summary>
        /// Exceptions from the Sunday-aligned week start to the end of the as-of month; null until
        /// LoadDatabaseData runs.
        /// </summary>
        public EntityCollection<PracticeScheduleException> PracticeScheduleExceptionList
        {
            get
            {
                return _practiceScheduleExceptionList;
            }
        }

        #endregion - Loading, calculating data -
    }



    // Collection related decalrations
    public class AgingRecordCollection : System.Collections.ObjectModel.KeyedCollection<int, AgingRecord>
    {
        /// <summary>
        /// Aging records keyed by guarantor, giving direct lookup by guarantor id.
        /// </summary>
        public AgingRecordCollection() : base() { }

        protected override int GetKeyForItem(AgingRecord item)
        {
            // A guarantor can appear only once; adding a second record for the same guarantor
            // throws.
            return item.GuarantorId;
        }
    }

    // Collection related decalrations
    public class TxCaseStatusRecordCollection : System.Collections.ObjectModel.KeyedCollection<int, Rallato.PORep.Production.TxCaseStatusRecord>
    {
        /// <summary>
        /// Completed treatment case status records keyed by case id.
        /// </summary>
        public TxCaseStatusRecordCollection() : base() { }

        protected override int GetKeyForItem(Rallato.PORep.Production.TxCaseStatusRecord item)
        {
            // Duplicate case ids throw on Add, so callers check Contains first.
            return item.CaseId;
        }
    }

}
