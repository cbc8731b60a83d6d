/*
 * Builds the patient and continuing-care figures for a practice diagnostic report from the dates,
 * filters and lookup collections held in a DatabaseData. The constructor zeroes every total and
 * loads two patient lists. The first holds patients with a first visit since the start of the
 * year, or one month earlier in January. The second holds patients last seen within a configured
 * number of months before the as-of date. SetNumActivePatientBase walks the first list to count
 * new patients and their referrals, and adds diagnosed and accepted treatment amounts to each
 * selected provider's ProviderData. SetCCPatientData walks the second list to count
 * continuing-care recalls seen, due and booked; both read m_databaseData, so ClearMemory, which
 * drops it, belongs after them.
 */
using System;
using System.Data.SqlClient;

using Rallato.Common;
using Rallato.Common.DayOfWeek;
using Rallato.Common.Doctor;
using Rallato.Common.Note;
using Rallato.Common.Office;
using Rallato.Common.Patient;
using Rallato.Common.Practice;
using Rallato.Common.Preferences;
using Rallato.Common.ProcTable;
using Rallato.Common.Progress;
using Rallato.Common.Referral;
using Rallato.PORep.Office;

using Rallato.Persist;
using Rallato.Persist.Common;

using Rallato.POAssist;
using Rallato.PORep.Administrative;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Production;
using Rallato.PORep.Referral;

namespace RptPracticeDiagnostic
{
    /// <summary>
    /// Totals use three date windows throughout. MTD_prev runs from m_firstDayOfPreviousMonth up to
    /// but excluding m_firstDayOfThisMonth. MTD runs from m_firstDayOfThisMonth through m_asOfDate
    /// inclusive. YTD runs from m_firstDayOfYear through m_asOfDate inclusive. The YTD test is made
    /// separately from the monthly ones, so the same record can add to both MTD and YTD.
    /// </summary>
    public class PatientData
    {
        #region Member Variables
        /// <summary>
        /// Supplies the as-of date, month and year boundaries, filter options, aging records,
        /// providers and the percentage helper; every method reads it, so it must stay set until
        /// the last of them has run.
        /// </summary>
        private DatabaseData m_databaseData;

        /// <summary>
        /// Patients with status Patient whose first visit is on or after the start date chosen in
        /// the constructor; SetNumActivePatientBase iterates it, and its unfiltered count becomes
        /// ActivePatientBaseByFirstVisit.
        /// </summary>
        private EntityCollection<PatientRecord> m_UnfilteredActivePatientsByFirstVisit { get; set; }
        /// <summary>
        /// Patients with status Patient last seen between the look-back date and m_asOfDate;
        /// SetCCPatientData iterates it and applies the billing-type and provider filters itself.
        /// </summary>
        private EntityCollection<PatientRecord> m_UnfilteredActivePatientsByLastVisit { get; set; }

        #endregion Member Variables


        #region Properties 

        /// <summary>
        /// New patients whose first visit falls in each window, after the dentist and billing-type
        /// filters; only SetNumActivePatientBase changes these three.
        /// </summary>
        public int MTD_prevNewPatients { get; private set; }
        public int MTD_newPatients { get; private set; }
        public int YTD_newPatients { get; private set; }
        /// <summary>
        /// Size of the first-visit patient list before any filter, set once in the constructor.
        /// </summary>
        public int ActivePatientBaseByFirstVisit { get; private set; }
        /// <summary>
        /// Zero until SetCCPatientData counts last-visit patients passing both the billing-type and
        /// provider filters; it is also the denominator of
        /// MTD_percentOfPatientsWithCCVisitWithinVisitSpan.
        /// </summary>
        public int ActivePatientBaseByLastVisit { get; private set; }

        public decimal MTD_prevAmountOfTxDiagnosedForNewPatients { get; set; }
        public decimal MTD_amountOfTxDiagnosedForNewPatients { get; set; }
        public decimal YTD_amountOfTxDiagnosedForNewPatients { get; set; }

        public decimal MTD_prevAmountAcceptedByNewPatients { get; set; }
        public decimal MTD_amountAcceptedByNewPatients { get; set; }
        public decimal YTD_amountAcceptedByNewPatients { get; set; }

        public decimal MTD_prevAverageNewPatientPotential { get; set; }
        public decimal MTD_averageNewPatientPotential { get; set; }
        public decimal YTD_averageNewPatientPotential { get; set; }

        public decimal MTD_prevNewPatientsReferredBYPatient { get; set; }
        public decimal MTD_newPatientsReferredBYPatient { get; set; }
        public decimal YTD_newPatientsReferredBYPatient { get; set; }

        public decimal MTD_prevNewPatientsReferredBYDrPerson { get; set; }
        public decimal MTD_newPatientsReferredBYDrPerson { get; set; }
        public decimal YTD_newPatientsReferredBYDrPerson { get; set; }

        public decimal MTD_prevNewPatientsReferredBYMarketing { get; set; }
        public decimal MTD_newPatientsReferredBYMarketing { get; set; }
        public decimal YTD_newPatientsReferredBYMarketing { get; set; }

        public decimal MTD_prevNewPatientsReferredBYAll { get; set; }
        public decimal MTD_newPatientsReferredBYAll { get; set; }
        public decimal YTD_newPatientsReferredBYAll { get; set; }

        public decimal MTD_prevPercentOfTxAccepted { get; set; }
        public decimal MTD_percentOfTxAccepted { get; set; }
        public decimal YTD_percentOfTxAccepted { get; set; }

        public decimal MTD_prevPercentOfNewPatientsReferredBYPatient { get; set; }
        public decimal MTD_percentOfNewPatientsReferredBYPatient { get; set; }
        public decimal YTD_percentOfNewPatientsReferredBYPatient { get; set; }

        public decimal MTD_prevPercentOfNewPatientsReferredBYDrPerson { get; set; }
        public decimal MTD_percentOfNewPatientsReferredBYDrPerson { get; set; }
        public decimal YTD_percentOfNewPatientsReferredBYDrPerson { get; set; }

        public decimal MTD_prevPercentOfNewPatientsReferredBYMarketing { get; set; }
        public decimal MTD_percentOfNewPatientsReferredBYMarketing { get; set; }
        public decimal YTD_percentOfNewPatientsReferredBYMarketing { get; set; }

        public decimal MTD_prevPercentOfNewPatientsReferredBYAll { get; set; }
        public decimal MTD_percentOfNewPatientsReferredBYAll { get; set; }
        public decimal YTD_percentOfNewPatientsReferredBYAll { get; set; }

        public int MTD_patientsWithCCVisitWithinVisitSpan { get; set; }
        public decimal MTD_percentOfPatientsWithCCVisitWithinVisitSpan { get; set; }

        /// <summary>
        /// These continuing-care counters count patients, not recalls: a patient with several
        /// qualifying recalls adds at most one to each counter.
        /// </summary>
        public int MTD_prevCCPatientsSeen { get; set; }
        public int MTD_ccPatientsSeen { get; set; }
        public int YTD_ccPatientsSeen { get; set; }

        public int MTD_prevPatientsSeenWithAppt { get; set; }
        public int MTD_patientsSeenWithAppt { get; set; }
        public int YTD_patientsSeenWithAppt { get; set; }

        public decimal MTD_prevPatientsSeenWithApptPercentOfCCPatientsSeen { get; set; }
        public decimal MTD_patientsSeenWithApptPercentOfCCPatientsSeen { get; set; }
        public decimal YTD_patientsSeenWithApptPercentOfCCPatientsSeen { get; set; }

        /// <summary>
        /// Due-date buckets for recalls work as follows. Prior_overdue covers recalls due before
        /// m_firstDayOfPreviousMonth. MTD_prev covers recalls due in the previous month. MTD covers
        /// recalls due from m_firstDayOfThisMonth up to m_firstDayOfNextMonth. NextMonth covers
        /// recalls due from m_firstDayOfNextMonth through m_lastDayOfNextMonth, and recalls due
        /// later fall in no bucket.
        /// </summary>
        public int Prior_overduePatientsDueForCC { get; set; }
        public int MTD_prevPatientsDueForCC { get; set; }
        public int MTD_patientsDueForCC { get; set; }
        public int NextMonth_patientsDueForCC { get; set; }

        public int Prior_overduePatientsDueForCCWithAppt { get; set; }
        public int MTD_prevPatientsDueForCCWithAppt { get; set; }
        public int MTD_patientsDueForCCWithAppt { get; set; }
        public int NextMonth_patientsDueForCCWithAppt { get; set; }

        /// <summary>
        /// Each percentage uses the with-appointment count as numerator and the matching due count
        /// as denominator, passed to DatabaseData.GetPercentFromValues at the end of
        /// SetCCPatientData.
        /// </summary>
        public decimal Prior_overduePatientsDueWithApptPercentOfCCPatientsDue { get; set; }
        public decimal MTD_prevPatientsDueWithApptPercentOfCCPatientsDue { get; set; }
        public decimal MTD_patientsDueWithApptPercentOfCCPatientsDue { get; set; }
        public decimal NextMonth_patientsDueWithApptPercentOfCCPatientsDue { get; set; }

        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Every total starts at zero only here; the Set methods add to the counters without
        /// resetting them, so each is meant to run once per instance.
        /// </summary>
        public PatientData( DatabaseData databaseData )
        {
            MTD_prevNewPatients = 0;
            MTD_newPatients = 0;
            YTD_newPatients = 0;
            MTD_prevAmountOfTxDiagnosedForNewPatients = 0;
            MTD_amountOfTxDiagnosedForNewPatients = 0;
            YTD_amountOfTxDiagnosedForNewPatients = 0;
            MTD_prevAmountAcceptedByNewPatients = 0;
            MTD_amountAcceptedByNewPatients = 0;
            YTD_amountAcceptedByNewPatients = 0;

            ActivePatientBaseByFirstVisit = 0;
            ActivePatientBaseByLastVisit = 0;

            MTD_prevAverageNewPatientPotential = 0;
            MTD_averageNewPatientPotential = 0;
            YTD_averageNewPatientPotential = 0;

            MTD_prevNewPatientsReferredBYPatient = 0;
            MTD_newPatientsReferredBYPatient = 0;
            YTD_newPatientsReferredBYPatient = 0;

            MTD_prevNewPatientsReferredBYDrPerson = 0;
            MTD_newPatientsReferredBYDrPerson = 0;
            YTD_newPatientsReferredBYDrPerson = 0;

            MTD_prevNewPatientsReferredBYMarketing = 0;
            MTD_newPatientsReferredBYMarketing = 0;
            YTD_newPatientsReferredBYMarketing = 0;

            MTD_prevNewPatientsReferredBYAll = 0;
            MTD_newPatientsReferredBYAll = 0;
            YTD_newPatientsReferredBYAll = 0;
            
            MTD_prevPercentOfTxAccepted = 0;
            MTD_percentOfTxAccepted = 0;
            YTD_percentOfTxAccepted = 0;

            MTD_prevPercentOfNewPatientsReferredBYPatient = 0;
            MTD_percentOfNewPatientsReferredBYPatient = 0;
            YTD_percentOfNewPatientsReferredBYPatient = 0;

            MTD_prevPercentOfNewPatientsReferredBYDrPerson = 0;
            MTD_percentOfNewPatientsReferredBYDrPerson = 0;
            YTD_percentOfNewPatientsReferredBYDrPerson = 0;

            MTD_prevPercentOfNewPatientsReferredBYMarketing = 0;
            MTD_percentOfNewPatientsReferredBYMarketing = 0;
            YTD_percentOfNewPatientsReferredBYMarketing = 0;

            MTD_prevPercentOfNewPatientsReferredBYAll = 0;
            MTD_percentOfNewPatientsReferredBYAll = 0;
            YTD_percentOfNewPatientsReferredBYAll = 0;

            MTD_patientsWithCCVisitWithinVisitSpan = 0;
            MTD_percentOfPatientsWithCCVisitWithinVisitSpan = 0;

            MTD_prevCCPatientsSeen = 0;
            MTD_ccPatientsSeen = 0;
            YTD_ccPatientsSeen = 0;

            MTD_prevPatientsSeenWithAppt = 0;
            MTD_patientsSeenWithAppt = 0;
            YTD_patientsSeenWithAppt = 0;

            MTD_prevPatientsSeenWithApptPercentOfCCPatientsSeen = 0;
            MTD_patientsSeenWithApptPercentOfCCPatientsSeen = 0;
            YTD_patientsSeenWithApptPercentOfCCPatientsSeen = 0;

            Prior_overduePatientsDueForCC = 0;
            MTD_prevPatientsDueForCC = 0;
            MTD_patientsDueForCC = 0;
            NextMonth_patientsDueForCC = 0;

            Prior_overduePatientsDueForCCWithAppt = 0;
            MTD_prevPatientsDueForCCWithAppt = 0;
            MTD_patientsDueForCCWithAppt = 0;
            NextMonth_patientsDueForCCWithAppt = 0;

            Prior_overduePatientsDueWithApptPercentOfCCPatientsDue = 0;
            MTD_prevPatientsDueWithApptPercentOfCCPatientsDue = 0;
            MTD_patientsDueWithApptPercentOfCCPatientsDue = 0;
            NextMonth_patientsDueWithApptPercentOfCCPatientsDue = 0;

            m_databaseData = databaseData;

            // Look-back length in months for the last-visit list, raised to 1 when zero or
            // negative so the range never starts after it ends.
            int months = m_databaseData.m_lastVisitMonths;
            if ( months < 1 )
            {
                months = 1;
            }

            // Example: an as-of date of 15 March with m_lastVisitMonths of 0 uses 1 month, so last
            // visits from 15 February through 15 March are loaded.
            DateTime oldestLastVisitDate = m_databaseData.m_asOfDate.AddMonths( -months );
            DateTime oldestFirstVisitDate = m_databaseData.m_firstDayOfYear;
            // In January the previous month lies before the year start, so the first-visit start
            // is pulled back one month. With m_firstDayOfYear at 1 January the list then begins 1
            // December, and the MTD_prev new-patient window has patients to count.
            if ( m_databaseData.m_firstDayOfThisMonth.Month == 1 )
            {
                oldestFirstVisitDate = oldestFirstVisitDate.AddMonths( -1 );
            }

            // Both lists are filtered by patient status only; billing-type, provider and dentist
            // filters are applied later by the methods that walk them.
            m_UnfilteredActivePatientsByFirstVisit = PatientRecord.GetPatByStatusAndFirstVisit( EPatientStatus.Patient, oldestFirstVisitDate );

            m_UnfilteredActivePatientsByLastVisit = PatientRecord.GetPatByStatusAndLastVisitInRange( EPatientStatus.Patient, 
                                                                                                     oldestLastVisitDate, 
                                                                                                     m_databaseData.m_asOfDate );

            // Counted here before any billing-type or provider filter, unlike
            // ActivePatientBaseByLastVisit.
            ActivePatientBaseByFirstVisit = m_UnfilteredActivePatientsByFirstVisit.Count;
            ActivePatientBaseByLastVisit = 0;
        }

        public void ClearMemory()
        {
            m_databaseData = null;
        }

        /// <summary>
        /// Scans each patient's selected recalls once, setting per-patient flags, and then turns
        /// each set flag into one count. After all patients are done, the appointment percentages
        /// are derived from those counts.
        /// </summary>
        public void SetCCPatientData()
        {
            // 0 is the billing type used when the guarantor has no aging record.
            short patientBillingType = 0;

            EntityCollection<RecallPendRec> allPendingRecalls = null;
            // All pending recalls are loaded and sorted once; the per-patient lookup below selects
            // from this collection instead of querying again for each patient.
            allPendingRecalls = EntityCollection<RecallPendRec>.LoadAll();
            allPendingRecalls.Sort();


            foreach ( PatientRecord patRec in m_UnfilteredActivePatientsByLastVisit )
            {
                patientBillingType = 0;

                if ( m_databaseData.m_agingRecCollection.Contains( patRec.GuarantorId ) )
                {
                    patientBillingType = m_databaseData.m_agingRecCollection[ patRec.GuarantorId ].BillingType;
                }

                // The billing-type filter gates both the active-base count and the recall
                // counting. The provider filter gates only the active-base count, so recalls of
                // patients whose primary provider is not selected are still counted.
                if ( m_databaseData.m_filterOptions.IsBillingTypeSelected( patientBillingType ) )
                {
                    if ( m_databaseData.m_filterOptions.IsProviderSelected( patRec.PrimProviderId ) )
                    {
                        ActivePatientBaseByLastVisit++;
                    }

                    // Picks this patient's recalls out of the sorted collection. A patient with
                    // none skips all recall counting but may already have been added to
                    // ActivePatientBaseByLastVisit.
                    EntityCollection<RecallPendRec> patientPendingRecalls = RecallPendRec.GetPendingRecallsForPatientEx( allPendingRecalls, patRec.PatientId );
                    if ( patientPendingRecalls.Count > 0 )
                    {
                        // One flag per counter, declared inside the loop so each patient starts
                        // with all of them false.
                        bool ccVisitWithinVisitSpan = false;

                        bool priorCCpatWasSeen = false;
                        bool ccPatWasSeen = false;
                        bool ccPatWasSeenYTD = false;

                        bool seenCCpatHadAppt = false;
                        bool seenCCpatHadApptMTD = false;
                        bool seenCCpatHadApptYTD = false;

                        bool priorOverduePatDueForCCexists = false;
                        bool priorCCpatWasDue = false;
                        bool ccPatIsDue = false;
                        bool ccPatWasDueNextMonth = false;

                        bool priorOverduePatDueForCCWithApptExists = false;
                        bool priorCCpatWasDueWithAppt = false;
                        bool ccPatIsDueWithAppt = false;
                        bool ccPatWasDueNextMonthWithAppt = false;

                        foreach ( RecallPendRec recall in patientPendingRecalls )
                        {
                            // Recalls whose type is not selected set no flag at all.
                            if ( IsCCRecordInList( recall ) )
                            {
                                // Any prior visit on or after the start of the continuing-care
                                // visit span counts here, with no upper bound.
                                if ( recall.PriorWorkDate >= m_databaseData.m_beginningOfCCVisitSpan )
                                {
                                    ccVisitWithinVisitSpan = true;
                                }

                                // The previous-month and this-month tests exclude each other
                                // through else-if, but the YTD test below is separate. A visit on
                                // 5 April with an as-of date of 20 April sets both ccPatWasSeen
                                // and ccPatWasSeenYTD.
                                if ( recall.PriorWorkDate >= m_databaseData.m_firstDayOfPreviousMonth && recall.PriorWorkDate < m_databaseData.m_firstDayOfThisMonth )
                                {
                                    priorCCpatWasSeen = true;

                                    // An appointment counts only if it is dated on or after the
                                    // as-of date; see DoesCCrecHaveAppt.
                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        seenCCpatHadAppt = true;
                                    }
                                }
                                else if ( recall.PriorWorkDate >= m_databaseData.m_firstDayOfThisMonth && recall.PriorWorkDate <= m_databaseData.m_asOfDate )
                                {
                                    ccPatWasSeen = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        seenCCpatHadApptMTD = true;
                                    }
                                }

                                // Tested independently of the monthly branches above, so a visit
                                // can add to a monthly count and to the YTD count.
                                if ( recall.PriorWorkDate >= m_databaseData.m_firstDayOfYear && recall.PriorWorkDate <= m_databaseData.m_asOfDate )
                                {
                                    ccPatWasSeenYTD = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        seenCCpatHadApptYTD = true;
                                    }
                                }

                                // Due-date buckets are tested in ascending order and exclude each
                                // other, so each recall lands in at most one; a recall due after
                                // m_lastDayOfNextMonth lands in none.
                                if ( recall.DueDate < m_databaseData.m_firstDayOfPreviousMonth )
                                {
                                    priorOverduePatDueForCCexists = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        priorOverduePatDueForCCWithApptExists = true;
                                    }
                                }
                                else if ( recall.DueDate >= m_databaseData.m_firstDayOfPreviousMonth && recall.DueDate < m_databaseData.m_firstDayOfThisMonth )
                                {
                                    priorCCpatWasDue = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        priorCCpatWasDueWithAppt = true;
                                    }
                                }
                                else if ( recall.DueDate >= m_databaseData.m_firstDayOfThisMonth && recall.DueDate < m_databaseData.m_firstDayOfNextMonth )
                                {
                                    ccPatIsDue = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        ccPatIsDueWithAppt = true;
                                    }
                                }
                                else if ( recall.DueDate >= m_databaseData.m_firstDayOfNextMonth && recall.DueDate <= m_databaseData.m_lastDayOfNextMonth )
                                {
                                    ccPatWasDueNextMonth = true;

                                    if ( DoesCCrecHaveAppt( recall ) )
                                    {
                                        ccPatWasDueNextMonthWithAppt = true;
                                    }
                                }
                            }
                        }

                        // Flags become counts only after all of the patient's recalls are seen,
                        // which keeps each patient to one count per counter.
                        if ( ccVisitWithinVisitSpan )
                        {
                            MTD_patientsWithCCVisitWithinVisitSpan++;
                        }

                        if ( priorCCpatWasSeen )
                        {
                            MTD_prevCCPatientsSeen++;
                        }
                        if ( ccPatWasSeen )
                        {
                            MTD_ccPatientsSeen++;
                        }
                        if ( ccPatWasSeenYTD )
                        {
                            YTD_ccPatientsSeen++;
                        }

                        if ( seenCCpatHadAppt )
                        {
                            MTD_prevPatientsSeenWithAppt++;
                        }
                        if ( seenCCpatHadApptMTD )
                        {
                            MTD_patientsSeenWithAppt++;
                        }
                        if ( seenCCpatHadApptYTD )
                        {
                            YTD_patientsSeenWithAppt++;
                        }

                        if ( priorOverduePatDueForCCexists )
                        {
                            Prior_overduePatientsDueForCC++;
                        }
                        if ( priorCCpatWasDue )
                        {
                            MTD_prevPatientsDueForCC++;
                        }
                        if ( ccPatIsDue )
                        {
                            MTD_patientsDueForCC++;
                        }
                        if ( ccPatWasDueNextMonth )
                        {
                            NextMonth_patientsDueForCC++;
                        }

                        if ( priorOverduePatDueForCCWithApptExists )
                        {
                            Prior_overduePatientsDueForCCWithAppt++;
                        }
                        if ( priorCCpatWasDueWithAppt )
                        {
                            MTD_prevPatientsDueForCCWithAppt++;
                        }
                        if ( ccPatIsDueWithAppt )
                        {
                            MTD_patientsDueForCCWithAppt++;
                        }
                        if ( ccPatWasDueNextMonthWithAppt )
                        {
                            NextMonth_patientsDueForCCWithAppt++;
                        }
                    }

                    patientPendingRecalls = null;
                }
            }

            allPendingRecalls = null;

            // Percentages are computed once after all patients are counted. The visit-span
            // percentage divides by ActivePatientBaseByLastVisit. The other seven each divide a
            // with-appointment count by the matching seen or due count.
            MTD_percentOfPatientsWithCCVisitWithinVisitSpan = m_databaseData.GetPercentFromValues( (decimal)MTD_patientsWithCCVisitWithinVisitSpan, (decimal)ActivePatientBaseByLastVisit, 0);
            MTD_prevPatientsSeenWithApptPercentOfCCPatientsSeen = m_databaseData.GetPercentFromValues((decimal)MTD_prevPatientsSeenWithAppt, (decimal)MTD_prevCCPatientsSeen, 0);
            MTD_patientsSeenWithApptPercentOfCCPatientsSeen = m_databaseData.GetPercentFromValues((decimal)MTD_patientsSeenWithAppt, (decimal)MTD_ccPatientsSeen, 0);
            YTD_patientsSeenWithApptPercentOfCCPatientsSeen = m_databaseData.GetPercentFromValues((decimal)YTD_patientsSeenWithAppt, (decimal)YTD_ccPatientsSeen, 0);

            Prior_overduePatientsDueWithApptPercentOfCCPatientsDue = m_databaseData.GetPercentFromValues((decimal)Prior_overduePatientsDueForCCWithAppt, (decimal)Prior_overduePatientsDueForCC, 0);
            MTD_prevPatientsDueWithApptPercentOfCCPatientsDue = m_databaseData.GetPercentFromValues((decimal)MTD_prevPatientsDueForCCWithAppt, (decimal)MTD_prevPatientsDueForCC, 0);
            MTD_patientsDueWithApptPercentOfCCPatientsDue = m_databaseData.GetPercentFromValues((decimal)MTD_patientsDueForCCWithAppt, (decimal)MTD_patientsDueForCC, 0);
            NextMonth_patientsDueWithApptPercentOfCCPatientsDue = m_databaseData.GetPercentFromValues((decimal)NextMonth_patientsDueForCCWithAppt, (decimal)NextMonth_patientsDueForCC, 0);
        }



        /// <summary>
        /// Takes a CC record and determines if it's Continuing Care type is in the defined filter collection ( m_contCareTypesSelected).
        /// </summary>
        private bool IsCCRecordInList( RecallPendRec ccRecord )
        {
            bool ccRecordInList = false;

            // When all continuing-care types are selected, the selection array is not read.
            if ( m_databaseData.m_filterOptions.AllContinuingCareTypes )
            {
                ccRecordInList = true;
            }
            else
            {
                int i = 0;
                // Linear search that stops at the first matching RecallId; with
                // AllContinuingCareTypes off and an empty selection array, every recall returns
                // false.
                for ( i = 0; i < m_databaseData.m_contCareTypesSelected.Length && !ccRecordInList ; i++ )
                {
                    if ( ccRecord.RecallId == m_databaseData.m_contCareTypesSelected[ i ] )
                    {
                        ccRecordInList = true;
                    }
                }
            }

            return ccRecordInList;
        }

        /// <summary>
        /// Takes a CC record and determines if the record has an appointment date on or after the asOfDate.
        /// </summary>
        private bool DoesCCrecHaveAppt( RecallPendRec ccRecord )
        {
            bool foundApp = false;

            // An AppointmentId of 0 means no linked appointment and returns false without loading
            // anything.
            if ( ccRecord.AppointmentId != 0 )
            {
                // Each call builds a new ApptRecord from the id, so one recall can have its
                // appointment loaded several times when it matches several windows in
                // SetCCPatientData.
                ApptRecord pendingAppointment = new ApptRecord( ccRecord.AppointmentId );
                if ( pendingAppointment != null )
                {
                    // Only the date parts are compared, so an appointment earlier on the as-of day
                    // still counts: as-of 20 April 17:00 with an appointment at 20 April 09:00
                    // gives true.
                    if ( pendingAppointment.Date.Date >= m_databaseData.m_asOfDate.Date )
                    {
                        foundApp = true;
                    }
                }
            }

            return foundApp;
        }


        /// <summary>
        /// Counts new patients by first-visit window, credits their referrals to the primary
        /// provider, and adds diagnosed and accepted amounts to selected providers through
        /// GetAmountOfTxDiagnosedForPatient. The three record collections are loaded once here,
        /// handed to helpers that pick out one patient's rows, and cleared at the end. Billing
        /// types come from the agingRecCollection argument, not from
        /// m_databaseData.m_agingRecCollection.
        /// </summary>
        public void SetNumActivePatientBase( AgingRecordCollection agingRecCollection )
        {
            short pBillingType = 0;

            ProviderData provider = null;
            EntityCollection<ReferralRec>       allReferralRecords = null;
            EntityCollection<ProcTxRecord>      allPatientProcTxRecords = null;
            EntityCollection<CompletedProcedureRecord> allPatientCompletedProcedures = null;

            allReferralRecords = EntityCollection<ReferralRec>.LoadAll();
            allReferralRecords.Sort();

            allPatientProcTxRecords = EntityCollection<ProcTxRecord>.LoadAll();
            allPatientProcTxRecords.Sort();

            // Completed procedures are limited to those created after the start of the year.
            allPatientCompletedProcedures = CompletedProcedureRecord.SelectByGreaterThanCreateDate( m_databaseData.m_firstDayOfYear );

            // The flag is set on every record before Sort runs, so the sort sees the same setting
            // on all of them.
            foreach ( CompletedProcedureRecord compProcRec in allPatientCompletedProcedures )
            {
                compProcRec.SortByPatId = true;
            }

            allPatientCompletedProcedures.Sort();

            foreach ( PatientRecord patientRec in m_UnfilteredActivePatientsByFirstVisit )
            {
                // Called for every first-visit patient, before the dentist filter. It applies the
                // billing-type filter itself and the provider filter per record, so amounts can be
                // credited to providers other than the patient's primary one.
                GetAmountOfTxDiagnosedForPatient( patientRec, agingRecCollection, allPatientProcTxRecords, allPatientCompletedProcedures );

                if ( m_databaseData.m_filterOptions.IsDentistSelected( patientRec.PrimProviderId ) )
                {
                    // Indexed by primary provider id. Each new-patient increment below goes to
                    // both PatientData and this provider, so PatientData's counts equal the sum
                    // over the selected dentists.
                    provider = m_databaseData.m_allProviders.m_providerCollection[ patientRec.PrimProviderId ];

                    pBillingType = 0;

                    if ( agingRecCollection.Contains( patientRec.GuarantorId ) )
                    {
                        pBillingType = agingRecCollection[ patientRec.GuarantorId ].BillingType;
                    }

                    if ( m_databaseData.m_filterOptions.IsBillingTypeSelected( pBillingType ) )
                    {
                        // Previous month and this month exclude each other; the YTD test below is
                        // separate, as in SetCCPatientData.
                        if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfPreviousMonth && patientRec.FirstVisit < m_databaseData.m_firstDayOfThisMonth )
                        {
                            MTD_prevNewPatients++;
                            provider.MTD_prevProviderNewPatients++;
                        }
                        else if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfThisMonth && patientRec.FirstVisit <= m_databaseData.m_asOfDate )
                        {
                            MTD_newPatients++;
                            provider.MTD_providerNewPatients++;
                        }

                        // A patient first seen on 5 April with an as-of date of 20 April adds to
                        // both MTD_newPatients and YTD_newPatients.
                        if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfYear && patientRec.FirstVisit <= m_databaseData.m_asOfDate )
                        {
                            YTD_newPatients++;
                            provider.YTD_providerNewPatients++;
                        }
                    }

                    // Referral counting from here depends on the dentist filter only, not on the
                    // billing-type filter above.
                    bool referralByTypeFound = false;
                    bool foundAPatientReferral = false;

                    // Loaded once per patient and reused for all six lookups below.
                    EntityCollection<ReferralActsRec> refByTypeActs = ReferralActsRec.LoadAllForPatientByType( patientRec.PatientId, EProviderReferralType.By );


                    if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfPreviousMonth && patientRec.FirstVisit < m_databaseData.m_firstDayOfThisMonth )
                    {
                        // A patient referral adds to BYPatient and BYAll and sets
                        // foundAPatientReferral.
                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByPatient, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.MTD_prevProviderNewPatientsReferredBYPatient++;
                            provider.MTD_prevProviderNewPatientsReferredBYAll++;
                            foundAPatientReferral = true;
                        }

                        // An other-type referral always adds to BYDrOther. It adds to BYAll only
                        // if a patient referral was not already counted, so BYAll holds each
                        // patient once. It then goes to BYDrPerson or BYMarketing by whether the
                        // referral source is a person.
                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByOther, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.MTD_prevProviderNewPatientsReferredBYDrOther++;

                            if ( !foundAPatientReferral )
                            {
                                provider.MTD_prevProviderNewPatientsReferredBYAll++;
                            }

                            // referralByTypeFound here comes from the ByOther call just above,
                            // which overwrote the value from the ByPatient call.
                            if (referralByTypeFound)
                            {
                                provider.MTD_prevProviderNewPatientsReferredBYDrPerson++;
                            }
                            else 
                            {
                                provider.MTD_prevProviderNewPatientsReferredBYMarketing++;
                            }
                        }
                    }
                    else if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfThisMonth && patientRec.FirstVisit <= m_databaseData.m_asOfDate )
                    {
                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByPatient, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.MTD_providerNewPatientsReferredBYPatient++;
                            provider.MTD_providerNewPatientsReferredBYAll++;
                            foundAPatientReferral = true;
                        }

                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByOther, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.MTD_providerNewPatientsReferredBYDrOther++;

                            if ( !foundAPatientReferral )
                            {
                                provider.MTD_providerNewPatientsReferredBYAll++;
                            }

                            if (referralByTypeFound)
                            {
                                provider.MTD_providerNewPatientsReferredBYDrPerson++;
                            }
                            else 
                            {
                                provider.MTD_providerNewPatientsReferredBYMarketing++;
                            }
                        }
                    }

                    // Reset so the YTD block applies its own once-per-patient guard on BYAll,
                    // independent of the monthly block.
                    foundAPatientReferral = false;

                    if ( patientRec.FirstVisit >= m_databaseData.m_firstDayOfYear && patientRec.FirstVisit <= m_databaseData.m_asOfDate )
                    {
                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByPatient, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.YTD_providerNewPatientsReferredBYPatient++;
                            provider.YTD_providerNewPatientsReferredBYAll++;
                            foundAPatientReferral = true;
                        }

                        if ( ReferralByActInCollection( refByTypeActs, patientRec.FirstVisit, EReferralType.ByOther, allReferralRecords, out referralByTypeFound ) )
                        {
                            provider.YTD_providerNewPatientsReferredBYDrOther++;

                            if ( !foundAPatientReferral )
                            {
                                provider.YTD_providerNewPatientsReferredBYAll++;
                            }

                            if (referralByTypeFound)
                            {
                                provider.YTD_providerNewPatientsReferredBYDrPerson++;
                            }
                            else 
                            {
                                provider.YTD_providerNewPatientsReferredBYMarketing++;
                            }
                        }
                    }

                    refByTypeActs = null;
                }
            }

            // The shared collections are emptied and released once all patients are processed.
            allReferralRecords.Clear();
            allPatientProcTxRecords.Clear();
            allPatientCompletedProcedures.Clear();
            allReferralRecords = null;
            allPatientProcTxRecords = null;
            allPatientCompletedProcedures = null;
        }



        /// <summary>
        /// Finds the first referral act dated exactly on the first visit and reports whether it has
        /// the requested type; byPerson tells whether its referral source is a person. Only that
        /// first date match is examined, because the loop stops there and the type test after the
        /// loop applies to it.
        /// </summary>
        private bool ReferralByActInCollection( EntityCollection<ReferralActsRec> ReferralByActs, DateTime FirstVisitDate, EReferralType refType, EntityCollection<ReferralRec> allReferralRecords, out bool byPerson)
        {
            bool referralFound = false;
            byPerson = false;

            int i = 0;

            ReferralActsRec referralAct = null;

            for ( i = 0; i < ReferralByActs.Count && !referralFound; i++ )
            {
                referralAct = ReferralByActs[ i ];
                // DateTime equality, so the time of day must match as well as the date.
                if ( referralAct.RefActDate == FirstVisitDate )
                {
                    referralFound = true;

                    // The referral is looked up by id in the preloaded collection; byPerson is set
                    // when it is not flagged IsNonPerson.
                    if ( !ReferralRec.GetReferralRecByReferralId( referralAct.ReferralId, allReferralRecords ).IsNonPerson )
                    {
                        byPerson = true;
                    }
                }
            }

            // referralAct is the matched act here because the loop ends on the iteration that
            // finds it. Example: an act on the first-visit date with ByType ByPatient, asked for
            // ByOther, returns false, but byPerson keeps the value set above.
            if ( referralFound && referralAct.ByType != refType )
            {
                referralFound = false;
            }

            return referralFound;
        }

        /// <summary>
        /// Credits a new patient's first-visit treatment to provider totals when the guarantor's
        /// billing type is selected. Charted treatment goes to diagnosed, and also to accepted when
        /// a case status record exists. Completed procedures go to both diagnosed and accepted,
        /// through either the treatment-plan path or the non-plan path.
        /// </summary>
        private decimal GetAmountOfTxDiagnosedForPatient( PatientRecord patRecord,
                                                          AgingRecordCollection agingRecCollection, EntityCollection<ProcTxRecord> 
                                                          allPatientProcTxRecords, 
                                                          EntityCollection<CompletedProcedureRecord> allPatientCompletedProcedures )
        {
            decimal ammountOfTxDiagnosed = 0;
            ProviderData provider = null;
            short pBillingType = 0;

            if ( agingRecCollection.Contains( patRecord.GuarantorId ) )
            {
                pBillingType = agingRecCollection[ patRecord.GuarantorId ].BillingType;
            }

            if ( m_databaseData.m_filterOptions.IsBillingTypeSelected( pBillingType ) )
            {
                // Selects this patient's chart rows for the first-visit date from the preloaded
                // collection.
                EntityCollection<ProcTxRecord> patientProcTxRecords = ProcTxRecord.SelectByPatIdAndDate( patRecord.PatientId, patRecord.FirstVisit, allPatientProcTxRecords );

                foreach ( ProcTxRecord procTxRec in patientProcTxRecords )
                {
                    // Rejected chart entries add to neither total. Accepted needs a treatment case
                    // status record for the case, on top of what diagnosed needs.
                    if ( procTxRec.ChartStatus != EChartStatus.RejectedTxCaseStatus &&
                         m_databaseData.m_filterOptions.IsProviderSelected( procTxRec.ProviderId ) )
                    {
                        // Credited to the provider on the chart entry, not to the patient's
                        // primary provider.
                        provider = m_databaseData.m_allProviders.m_providerCollection[ procTxRec.ProviderId ];

                        PutTxRecordInDiagnosedProviderTotals( procTxRec, provider );

                        if ( m_databaseData.IsTxCaseStatusRecordFound( procTxRec.TxCaseId ) )
                        {
                            PutTxRecordInAcceptedProviderTotals( procTxRec, provider );
                        }
                    }
                }

                // Selects this patient's completed procedures from the preloaded collection,
                // relative to the first-visit date.
                EntityCollection<CompletedProcedureRecord> patientCompletedProcedures = CompletedProcedureRecord.SelectByPatIDAndGreaterThanCreateDate( patRecord.PatientId, patRecord.FirstVisit, allPatientCompletedProcedures );

                foreach ( CompletedProcedureRecord compProcRec in patientCompletedProcedures )
                {
                    if ( m_databaseData.m_filterOptions.IsProviderSelected( compProcRec.ProviderId ) )
                    {
                        provider = m_databaseData.m_allProviders.m_providerCollection[ compProcRec.ProviderId ];

                        // A treatment-plan date after EarlyDate that equals the first visit marks
                        // a procedure planned at the first visit; its diagnosed amount is placed
                        // by TpDate.
                        if ( compProcRec.TpDate > m_databaseData.EarlyDate && compProcRec.TpDate == patRecord.FirstVisit )
                        {
                            PutAmountDiagnosedInProviderTotals( compProcRec, provider );
                        }
                        else if ( compProcRec.Date == patRecord.FirstVisit && compProcRec.TpDate < m_databaseData.EarlyDate )
                        {
                            // Otherwise, a procedure done on the first visit with a treatment-plan
                            // date before EarlyDate counts as unplanned, and its amount is placed
                            // by its own Date. A TpDate equal to EarlyDate matches neither branch.
                            PutAmountDiagnosedInProviderTotalsForNonTx( compProcRec, provider );
                        }

                        // The accepted amount uses the same two tests, but both accepted helpers
                        // place it by Date, the completion date.
                        if ( compProcRec.TpDate > m_databaseData.EarlyDate && compProcRec.TpDate == patRecord.FirstVisit )
                        {
                            PutAmountAcceptedInProviderTotals( compProcRec, provider );
                        }
                        else if ( compProcRec.Date == patRecord.FirstVisit  && compProcRec.TpDate < m_databaseData.EarlyDate)
                        {
                            PutAmountAcceptedInProviderTotalsForNonTx( compProcRec, provider );
                        }
                    }
                }
            }

            return ammountOfTxDiagnosed;
        }



        /// <summary>
        /// Places a chart entry's amount into the diagnosed totals by its Date; previous month and
        /// MTD exclude each other, and YTD is added independently.
        /// </summary>
        private void PutTxRecordInDiagnosedProviderTotals( ProcTxRecord procTxRec, ProviderData provider )
        {
            if ( procTxRec.Date >= m_databaseData.m_firstDayOfPreviousMonth && procTxRec.Date < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountOfTxDiagnosedForNewPatients += procTxRec.Amount;
            }
            else if ( procTxRec.Date >= m_databaseData.m_firstDayOfThisMonth && procTxRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountOfTxDiagnosedForNewPatients += procTxRec.Amount;
            }

            if ( procTxRec.Date >= m_databaseData.m_firstDayOfYear && procTxRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountOfTxDiagnosedForNewPatients += procTxRec.Amount;
            }
        }

        /// <summary>
        /// Diagnosed amount of a planned completed procedure, placed by TpDate. The first two tests
        /// are separate ifs, but their ranges do not overlap, so at most one applies.
        /// </summary>
        private void PutAmountDiagnosedInProviderTotals( CompletedProcedureRecord compProcRec, ProviderData provider )
        {
            if ( compProcRec.TpDate >= m_databaseData.m_firstDayOfPreviousMonth && compProcRec.TpDate < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }
            if ( compProcRec.TpDate >= m_databaseData.m_firstDayOfThisMonth && compProcRec.TpDate <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }

            if ( compProcRec.TpDate >= m_databaseData.m_firstDayOfYear && compProcRec.TpDate <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }
        }

        /// <summary>
        /// Same windows as PutAmountDiagnosedInProviderTotals, but tested on the procedure's Date,
        /// for procedures with no treatment-plan date.
        /// </summary>
        private void PutAmountDiagnosedInProviderTotalsForNonTx( CompletedProcedureRecord compProcRec, ProviderData provider )
        {
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfPreviousMonth && compProcRec.Date < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfThisMonth && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }

            if ( compProcRec.Date >= m_databaseData.m_firstDayOfYear && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountOfTxDiagnosedForNewPatients += compProcRec.Amount;
            }
        }


        /// <summary>
        /// Accepted chart amount, placed by the chart entry's Date with the same windows as the
        /// diagnosed version.
        /// </summary>
        private void PutTxRecordInAcceptedProviderTotals( ProcTxRecord procTxRec, ProviderData provider )
        {
            if ( procTxRec.Date >= m_databaseData.m_firstDayOfPreviousMonth && procTxRec.Date < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountAcceptedByNewPatients += procTxRec.Amount;
            }
            else if ( procTxRec.Date >= m_databaseData.m_firstDayOfThisMonth && procTxRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountAcceptedByNewPatients += procTxRec.Amount;
            }

            if ( procTxRec.Date >= m_databaseData.m_firstDayOfYear && procTxRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountAcceptedByNewPatients += procTxRec.Amount;
            }
        }

        /// <summary>
        /// Accepted amount of a planned completed procedure, placed by Date rather than TpDate.
        /// Example with as-of 20 April: a procedure planned on 3 March at the first visit and
        /// completed on 10 April is diagnosed in MTD_prev and accepted in MTD.
        /// </summary>
        private void PutAmountAcceptedInProviderTotals( CompletedProcedureRecord compProcRec, ProviderData provider )
        {
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfPreviousMonth && compProcRec.Date < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountAcceptedByNewPatients += compProcRec.Amount;
            }
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfThisMonth && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountAcceptedByNewPatients += compProcRec.Amount;
            }

            if ( compProcRec.Date >= m_databaseData.m_firstDayOfYear && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountAcceptedByNewPatients += compProcRec.Amount;
            }
        }

        /// <summary>
        /// For procedures with no treatment-plan date. GetAmountOfTxDiagnosedForPatient calls it
        /// only when Date equals the first visit, so the accepted amount lands in the same windows
        /// as the diagnosed non-plan amount.
        /// </summary>
        private void PutAmountAcceptedInProviderTotalsForNonTx( CompletedProcedureRecord compProcRec, ProviderData provider )
        {
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfPreviousMonth && compProcRec.Date < m_databaseData.m_firstDayOfThisMonth )
            {
                provider.MTD_prevProviderAmountAcceptedByNewPatients += compProcRec.Amount;
            }
            if ( compProcRec.Date >= m_databaseData.m_firstDayOfThisMonth && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.MTD_providerAmountAcceptedByNewPatients += compProcRec.Amount;
            }


            if ( compProcRec.Date >= m_databaseData.m_firstDayOfYear && compProcRec.Date <= m_databaseData.m_asOfDate )
            {
                provider.YTD_providerAmountAcceptedByNewPatients += compProcRec.Amount;
            }
        }
        #endregion Public Methods
    }
}
