/*
 * Holds the data for the daily huddle report and loads it in stages. The constructor reads billing
 * types, and LoadDialogData reads the provider, appointment type, appointment status and
 * continuing care lookups used by the options dialog. InitStructuresAndDates takes the chosen
 * HuddleOptions, clears options that depend on switched-off sections, and works out every date
 * window from the huddle date. It then creates AllProviders and AllPatients, passing them this
 * object. LoadDatabaseData must run after that: it fills the record collections in a fixed order,
 * reports progress, and stops when the status form reports a cancel. IsPatientIncluded and
 * IsAppointmentIncluded then decide what the report shows.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Rallato.PORep;
using Rallato.PORep.Practice;
using Rallato.PORep.Production;
using Rallato.ReportBase;
using Rallato.Persist;
using Rallato.PORep.Misc;
using Rallato.PORep.Referral;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist.Core;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Finance;
using ApptRecord = Rallato.PORep.Production.ApptRecord;
using InsPaymentRecord = Rallato.PORep.Production.InsPaymentRecord;
using TxCaseStatusRecord = Rallato.PORep.Production.TxCaseStatusRecord;


namespace RptDailyHuddle
{
   /// <summary>
   /// Acts as the shared store for one huddle run. AllProviders and AllPatients get a reference to
   /// it, and most of its fields are public so they can be read and filled from outside.
   /// </summary>
   public class DatabaseData
   {
      /// <summary>
      /// Holds the resources of type Provider. It stays null until LoadDialogData runs.
      /// </summary>
      private EntityCollection<ProviderRecord> m_providers = null;
      /// <summary>
      /// Holds the completed procedures from the production start date onward.
      /// LoadProductionProcedures selects them by create date or by procedure date, depending on
      /// ByEntryDate.
      /// </summary>
      public EntityCollection<CompletedProcedureRecord> m_completedProcedures = null;
      public EntityCollection<ProcTxRecord> m_TxPlanProcedures = null;
      /// <summary>
      /// Uses its own window, which starts the day before m_priorDate instead of at the production
      /// start date.
      /// </summary>
      public EntityCollection<CompletedProcedureRecord> m_completedTxProcedures = null;

      /// <summary>
      /// Filled from every patient's appointment list in FillAllAppointments and sorted at the end
      /// of LoadDatabaseData.
      /// </summary>
      public AllAppointments m_allAppointments;

      /// <summary>
      /// Both appointment collections cover m_earliestProductionDate through m_LastDayOfThisMonth.
      /// The regular set is sorted after loading; the broken set is left as returned.
      /// </summary>
      public EntityCollection<ApptRecord> m_appointmentRecords = null;
      public EntityCollection<ApptRecord> m_brokenApptRecords = null;

      /// <summary>
      /// Scratch collection that LoadUnscheduledAppointments reuses for three queries in turn.
      /// After that method it holds only the ASAP set.
      /// </summary>
      public EntityCollection<ApptRecord> m_TmpApptRecords = null;
      public EntityCollection<GoalsRecord> m_GoalsRecords = null;

      public EntityCollection<PatPaymentRecord> m_patientPayments = null;
      public EntityCollection<InsPaymentRecord> m_insurancePayments = null;
      public EntityCollection<BalInitRecord> m_ititialBalance = null;

      /// <summary>
      /// These three lookups are null until LoadDialogData runs. The order of AppointmentTypes and
      /// AppointmentStatuses matters, because selections in HuddleOptions are stored as 1-based
      /// positions in these collections.
      /// </summary>
      public EntityCollection<RecallTypeRecord> ContinuingCareTypes = null;
      public EntityCollection<DefApptCodeRecord> AppointmentTypes = null;
      public EntityCollection<DefRsStatusRecord> AppointmentStatuses = null;

      private EntityCollection<TxReferralRecord> m_Referral_ToRecords = null;
      private EntityCollection<ReferralSpecialtyRecord> m_ReferProviderDescriptionRecords = null;
      private EntityCollection<DefBillingTypeRecord> m_billingTypes = null;

      /// <summary>
      /// Caches of DefIds translated from the 1-based positions in HuddleOptions. They are built
      /// the first time IsAppointmentTypeSelected or IsAppointmentStatusSelected finds the matching
      /// list empty.
      /// </summary>
      public List<Int16> AppointmentTypesSelectedByDefId = new List<short>();
      public List<Int16> AppointmentStatusSelectedByDefId = new List<short>();

      /// <summary>
      /// Created on first read of AppointmentNote for whatever m_huddleDate holds at that moment.
      /// Later changes to the date do not reload it.
      /// </summary>
      private AppointmentDayNote m_apptDayNote = null;

      /// <summary>
      /// Holds every value of EHuddleSectionAndOrder, in the order Enum.GetValues returns them.
      /// </summary>
      public EHuddleSectionAndOrder[] m_huddleSectionsAndOrderEnums = null;

      /// <summary>
      /// Both counts are reset and recomputed on each call to LoadUnscheduledAppointments.
      /// </summary>
      public int m_NumUnschedAppointments { get; private set; }
      public int m_NumASAP_Appointments { get; private set; }

      public TxCaseStatusRecordCollection m_TxCaseStatusRecordCollection = null;
      /// <summary>
      /// Reassigned several times while the dates are calculated. After CalculateAllDates, it holds
      /// the schedule built by PopulatePracticeSchedules.
      /// </summary>
      public PracticeSchedule m_PracticeSchedule = null;

      public EntityCollection<PatientRecord> m_UnfilteredActivePatientsByFirstVisit { get; private set; }
      public PracticeRecord m_practiceRec = null;

      public AllProviders m_allProviders { get; private set; }
      public AllPatients m_allPatients { get; private set; }
      
      /// <summary>
      /// Starts as a default HuddleOptions and is replaced by the object passed to
      /// InitStructuresAndDates.
      /// </summary>
      public HuddleOptions m_filterOptions { get; set; }

      /// <summary>
      /// Used as an open lower bound for the unscheduled appointment queries, so that every older
      /// broken or call-list appointment is counted.
      /// </summary>
      public DateTime EarlyDate = new DateTime(1701, 1, 1);
      /// <summary>
      /// These dates hold today until CalculateAllDates derives them from the huddle date in the
      /// options. m_systemDate is not changed by any method here.
      /// </summary>
      public DateTime m_huddleDate = DateTime.Today;
      public DateTime m_tomorrowDate = DateTime.Today;
      public DateTime m_systemDate = DateTime.Today;
      public DateTime m_priorDate = DateTime.Today;
      public DateTime m_firstDayOfThisMonth = DateTime.Today;
      public DateTime m_firstDayOfPreviousMonth = DateTime.Today;
      public DateTime m_firstDayOfNextMonth = DateTime.Today;
      public DateTime m_LastDayOfThisMonth = DateTime.Today;
      /// <summary>
      /// Both stay at DateTime.MinValue until CalculateAllDates runs. The production and schedule
      /// exception queries depend on them.
      /// </summary>
      public DateTime m_earliestProductionDate = DateTime.MinValue;
      public DateTime m_earliestScheduleWeekDate = DateTime.MinValue;

      /// <summary>
      /// Null until LoadDatabaseData reads the exceptions for the whole schedule window.
      /// </summary>
      private EntityCollection<PracticeScheduleException> _practiceScheduleExceptionList = null;

      /// <summary>
      /// Most assignments here repeat the field defaults. The billing type load means constructing
      /// this object already reads the database.
      /// </summary>
      public DatabaseData()
      {
         m_providers = null;

         m_PracticeSchedule = null;

         m_huddleDate = DateTime.Today;

         m_systemDate = DateTime.Today;

         m_firstDayOfThisMonth = DateTime.Today;
         m_firstDayOfPreviousMonth = DateTime.Today;
         m_firstDayOfNextMonth = DateTime.Today;
         m_LastDayOfThisMonth = DateTime.Today;

         m_Referral_ToRecords = null;
         m_ReferProviderDescriptionRecords = null;

         m_billingTypes = EntityCollection<DefBillingTypeRecord>.LoadAll();

         m_apptDayNote = null;

        // These two are created here so m_allAppointments and m_filterOptions are never null
        // before the options are applied.
        m_allAppointments = new AllAppointments();
         m_filterOptions = new HuddleOptions();

         //Initialize array containing all enum values
         m_huddleSectionsAndOrderEnums = (EHuddleSectionAndOrder[])Enum.GetValues(typeof(EHuddleSectionAndOrder));

         _practiceScheduleExceptionList = null;
      }

      /// <summary>
      /// Must run before any method that walks AppointmentTypes or AppointmentStatuses, because
      /// those collections are null until this call.
      /// </summary>
      public void LoadDialogData()
      {
         m_providers = ProviderRecord.LoadByType(Rallato.Common.Progress.EResourceType.Provider);

         ContinuingCareTypes = RecallTypeRecord.SelectByPatId(0);
         AppointmentTypes = DefApptCodeRecord.LoadAll();
         AppointmentStatuses = DefRsStatusRecord.LoadAll();
      }


      /// <summary>
      /// Scans every appointment type without stopping at the first match, so if a DefId appears
      /// twice the later description wins. An unknown id gives an empty string.
      /// </summary>
      public string GetAppointmentTypeName(Int16 searchId)
      {
         string retStr = string.Empty;
         int i = 0;

         for (i = 0; i < AppointmentTypes.Count; i++)
         {
            DefApptCodeRecord apptTypeRec = AppointmentTypes[i];

            if (searchId == apptTypeRec.DefId)
            {
               retStr = apptTypeRec.Description;
            }
         }
         return retStr;
      }
      
      /// <summary>
      /// Loads the day note lazily on first access. The second null check only guards the read of
      /// Notetext after construction.
      /// </summary>
      public string AppointmentNote
      {
         get
         {
            string retNote = string.Empty;

            if (m_apptDayNote == null)
            {
               m_apptDayNote = new AppointmentDayNote(m_huddleDate);
            }
            if (m_apptDayNote != null)
            {
                  retNote = m_apptDayNote.Notetext;
            }

            return retNote;
         }
      }

      /// <summary>
      /// Gives true when all types are chosen in the options, or when DefId is in the translated
      /// selection list. If the selection maps to no types, the list stays empty and the
      /// translation is tried again on every call.
      /// </summary>
      public bool IsAppointmentTypeSelected(Int16 DefId)
      {
         bool retval = false;
         if (AppointmentTypesSelectedByDefId.Count == 0)
         {
            FillAppointmentTypesSelectedByDefIds();
         }

         // Setting retval here also ends the loop below at once, so the selection list is not
         // searched when all types are chosen.
         if (m_filterOptions.AllAppointmentTypes)
         {
            retval = true;
         }

         for (int i = 0; (i < AppointmentTypesSelectedByDefId.Count) && !retval; i++)
         {
            if (AppointmentTypesSelectedByDefId[i] == DefId)
            {
               retval = true;
            }
         }

         return retval;
      }

      /// <summary>
      /// Gives the same result as GetAppointmentTypeName: the last matching description, or an
      /// empty string.
      /// </summary>
      public string AppointmentTypeDiscription(short ApptTypeID)
      {
         string retStr = string.Empty;
         int i = 0;

         for (i = 0; i < AppointmentTypes.Count; i++)
         {
            DefApptCodeRecord apptTypeRec = AppointmentTypes[i];

            if (apptTypeRec.DefId == ApptTypeID)
            {
               retStr = apptTypeRec.Description;
            }
         }

         return retStr;
      }

      public EntityCollection<DefBillingTypeRecord> BillingTypes
      {
        get { return m_billingTypes; }
      }

      /// <summary>
      /// Numbers each billing type by its 1-based place in m_billingTypes. For example, if the
      /// third record has the wanted DefId, the result is "3. " followed by its description. No
      /// match, or no loaded billing types, gives an empty string.
      /// </summary>
      public string BillingTypeName(int BillingType)
      {
        string retStr = string.Empty;

         if (m_billingTypes != null)
         {
            int i = 0;
            foreach (DefBillingTypeRecord billingType in m_billingTypes)
            {
               // The counter moves for every record, not only for matches, so the number is the
               // record's position in the collection.
               i++;
               if (billingType.DefId == BillingType)
               {
                    retStr = string.Format("{0}. {1}", i, billingType.Description);
               }
               
            }
        }
        return retStr;
      }


      /// <summary>
      /// - For each appointment type in the huddleoptions filteroptions: convert the id to zero or higher and search for the 
      /// appointment type in the appointment type collection
      /// </summary>
      private void FillAppointmentTypesSelectedByDefIds()
      {
         // Each selected value is a 1-based position in AppointmentTypes, and 0 stands for DefId
         // 0. For example, 3 maps to AppointmentTypes[2].DefId. Values past the end or below 0 are
         // dropped, and the order of the options list is kept.
         foreach (int appointmentId in m_filterOptions.AppointmentTypesSelected)
         {
            int defIndex = appointmentId - 1;
            if (defIndex == -1)
            {
               AppointmentTypesSelectedByDefId.Add(0);
            }
            else if ((defIndex < AppointmentTypes.Count) && (defIndex >= 0))
            {
               DefApptCodeRecord apptCodeRec = AppointmentTypes[defIndex];
               AppointmentTypesSelectedByDefId.Add((Int16)apptCodeRec.DefId);
            }
         }
      }

      public string GetAppointmentStatusName(Int16 searchId)
      {
         string retStr = string.Empty;
         int i = 0;

         if (searchId != 0)
         {
            for (i = 0; i < AppointmentStatuses.Count; i++)
            {
               DefRsStatusRecord apptTypeRec = AppointmentStatuses[i];

               if (searchId == apptTypeRec.DefId)
               {
                  if (apptTypeRec.Description.Length > 10)
                  {
                     retStr = apptTypeRec.Description.Substring(1, 10);
                  }
                  else
                  {
                     retStr = apptTypeRec.Description;
                  }
               }
            }
         }
         else
         {
            retStr = "<none>";
         }
         
         return retStr;
      }

      /// <summary>
      /// - For each appointment status in the huddleoptions filteroptions:
      /// - convert the id to zero or higher and search for the status in the appointment status collection
      /// </summary>
      private void FillAppointmentStatusSelectedByDefIds()
      {
         // Uses the same position scheme as the type selection: 1-based positions in
         // AppointmentStatuses, with 0 kept as DefId 0 and out-of-range values dropped.
         foreach (int statusId in m_filterOptions.ApptStatusesSelected)
         {
            int defIndex = statusId - 1;
            if (defIndex == -1)
            {
               AppointmentStatusSelectedByDefId.Add(0);
            }
            else if ((defIndex < AppointmentStatuses.Count) && (defIndex >= 0))
            {
               DefRsStatusRecord apptCodeRec = AppointmentStatuses[defIndex];
               AppointmentStatusSelectedByDefId.Add((Int16)apptCodeRec.DefId);
            }
         }
      }

      /// <summary>
      /// Follows the same rule as IsAppointmentTypeSelected, but uses the status list and
      /// AllApptStatusesSelected.
      /// </summary>
      public bool IsAppointmentStatusSelected(Int16 DefId)
      {
         bool retval = false;
         if (AppointmentStatusSelectedByDefId.Count == 0)
         {
            FillAppointmentStatusSelectedByDefIds();
         }

         if (m_filterOptions.AllApptStatusesSelected)
         {
            retval = true;
         }

         for (int i = 0; (i < AppointmentStatusSelectedByDefId.Count) && !retval; i++)
         {
            if (AppointmentStatusSelectedByDefId[i] == DefId)
            {
               retval = true;
            }
         }

         return retval;
      }

      /// <summary>
      /// Returns true on error, as the other loaders here do. It needs InitStructuresAndDates to
      /// have run first, because m_allPatients is created there.
      /// </summary>
      public bool SetAllSummaryInfo()
      {
         bool isError = false;

         if (!isError)
         {
            isError = m_allPatients.SetAllPatientsSummaryInfo();
         }

         return isError;
      }

      public EntityCollection<PracticeScheduleException> PracticeScheduleExceptionList
      {
         get
         {
            return _practiceScheduleExceptionList;
         }
      }

      public EntityCollection<ProviderRecord> Providers
      {
         get
         {
             return m_providers;
         }
      }

      /// <summary>
      /// Returns true when anything fails. The exception message is shown in a message box instead
      /// of being rethrown. On success, the options are applied, the dates are set, and fresh
      /// AllProviders and AllPatients objects are created.
      /// </summary>
      public bool InitStructuresAndDates(HuddleOptions filterOptions)
      {
         bool isError = false;
         try
         {
            // Replaces the incoming options' continuing care type IDs with the IDs held by the
            // options currently stored here, before the incoming object becomes the stored one.
            if (filterOptions != null && filterOptions.IDsForContinuingCareTypes != null)
            {
               filterOptions.IDsForContinuingCareTypes.Clear();
               foreach (int IdLong in m_filterOptions.IDsForContinuingCareTypes)
               {
                  filterOptions.IDsForContinuingCareTypes.Add(IdLong);
               }
            }

            // AlterFilterOptions works on m_filterOptions, so the assignment must come first for
            // the clean-up to reach the new options.
            m_filterOptions = filterOptions;
            AlterFilterOptions();

            m_practiceRec = new PracticeRecord();
            // The dates are set before AllProviders and AllPatients receive this object.
            CalculateAllDates(m_filterOptions);

            m_allProviders = new AllProviders(this);
            m_allPatients = new AllPatients(this);
         }
         catch (Exception ex)
         {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            isError = true;
         }
         return isError;
      }

      /// <summary>
      /// The checks cascade because they run in order. With DailyHuddleSummary off, Production,
      /// NewPatients and Scheduling are cleared first, so the later checks then clear their detail
      /// flags too. ScheduledPatientSummary is checked on its own.
      /// </summary>
      private void AlterFilterOptions()
      {
         if (m_filterOptions.DailyHuddleSummary == false)
         {
            m_filterOptions.AppointmentNote = false;
            m_filterOptions.Production = false;
            m_filterOptions.Collections = false;
            m_filterOptions.CaseAcceptance = false;
            m_filterOptions.NewPatients = false;
            m_filterOptions.Scheduling = false;
         }
         if (m_filterOptions.Production == false)
         {
            m_filterOptions.IncludeProcDentDetail = false;
            m_filterOptions.IncludeProcHygDetail = false;
         }

         if (m_filterOptions.NewPatients == false)
         {
            m_filterOptions.IncludeNewPatDetail = false;
         }

         if (m_filterOptions.Scheduling == false)
         {
            m_filterOptions.IncludeSchedulingDentDetail = false;
            m_filterOptions.IncludeSchedulingHygDetail = false;
         }
         if (m_filterOptions.ScheduledPatientSummary == false)
         {
            m_filterOptions.IncludeAllScheduledPatients = false;
         }
      }

      /// <summary>
      /// Derives every date window from the huddle date. The later steps depend on the earlier
      /// ones: month bounds first, then the prior and next open days, then the earliest production
      /// date and its week start, and finally the practice schedule.
      /// </summary>
      public void CalculateAllDates(HuddleOptions filterOptions)
      {
         // Rebuilds the date from year, month and day to drop any time part, so equality tests
         // against appointment dates compare whole days.
         m_huddleDate = new DateTime(filterOptions.HuddleDate.Year, filterOptions.HuddleDate.Month, filterOptions.HuddleDate.Day);

         
         // For a huddle on the 15th of a 30-day month, these give the 1st of this month, the 1st
         // of the previous and next months, and the 30th as the last day.
         m_firstDayOfThisMonth = new DateTime(m_huddleDate.Year, m_huddleDate.Month, 1);
         m_firstDayOfPreviousMonth = m_firstDayOfThisMonth.AddMonths(-1);
         m_firstDayOfNextMonth = m_firstDayOfThisMonth.AddMonths(1);
         m_LastDayOfThisMonth = m_firstDayOfNextMonth.AddDays(-1);

         SetPriorDate();
         SetTomorrowDate();

         // Takes the earlier of the first of the month and the prior open day. For a huddle on the
         // 1st, the prior open day lies in the previous month, so production starts there and
         // covers it.
         if (m_firstDayOfThisMonth <= m_priorDate)
         {
            m_earliestProductionDate = m_firstDayOfThisMonth;
         }
         else
         {
            m_earliestProductionDate = m_priorDate;
         }

         // DayOfWeek counts from Sunday as 0, so subtracting it moves back to the Sunday that
         // starts the week. For example, a Wednesday (3) moves back three days.
         int dayOfWeek = (int)m_earliestProductionDate.DayOfWeek;
         m_earliestScheduleWeekDate = m_earliestProductionDate.AddDays(-dayOfWeek);

         // Runs last, because it replaces the schedule that SetPriorDate and SetTomorrowDate left
         // in m_PracticeSchedule.
         PopulatePracticeSchedules();
      }

      /// <summary>
      /// Builds the schedule for the week, starting on Sunday, that contains the first day of the
      /// previous month.
      /// </summary>
      private void PopulatePracticeSchedules()
      {
         int dayOfWeek = (int)m_firstDayOfPreviousMonth.DayOfWeek;
         m_PracticeSchedule = new PracticeSchedule(m_firstDayOfPreviousMonth.AddDays(-dayOfWeek));
      }

      /// <summary>
      /// Walks back from the day before the huddle until it finds a day the schedule shows as open
      /// and not a holiday. It tries at most 365 days in all, and if none qualifies it keeps the
      /// last day it tried.
      /// </summary>
      private void SetPriorDate()
      {
         int dayOfWeek = 0;
         DateTime currentDate = m_huddleDate;
         currentDate = currentDate.AddDays(-1);
         dayOfWeek = (int)currentDate.DayOfWeek;

         // A PracticeSchedule is built for the Sunday that starts the week, so it answers for the
         // days of that week.
         DateTime wkTime = currentDate.AddDays(-dayOfWeek);
         m_PracticeSchedule = new PracticeSchedule(wkTime);

         bool isHoliday = m_PracticeSchedule.IsPracticeHoliday(currentDate);
         bool isOpen = m_PracticeSchedule.IsPracticeOpen(dayOfWeek, currentDate);

         // i starts at 1 because the first candidate day has already been tested above the loop.
         for (int i = 1; ((isOpen == false) || (isHoliday == true)) && i < 365; i++)
         {
            currentDate = currentDate.AddDays(-1);
            dayOfWeek = (int)currentDate.DayOfWeek;
            // Walking backward, Saturday (6) is the first day reached in an earlier week, so that
            // week's schedule is loaded before testing it.
            if (dayOfWeek >= 6)
            {
               wkTime = currentDate.AddDays(-dayOfWeek);
               m_PracticeSchedule = new PracticeSchedule(wkTime);
            }
            isHoliday = m_PracticeSchedule.IsPracticeHoliday(currentDate);
            isOpen = m_PracticeSchedule.IsPracticeOpen(dayOfWeek, currentDate);
         }

         m_priorDate = currentDate;
      }

      /// <summary>
      /// Mirrors SetPriorDate, walking forward from the day after the huddle to the next open day
      /// that is not a holiday, with the same 365-day limit.
      /// </summary>
      private void SetTomorrowDate()
      {
         int dayOfWeek = 0;
         DateTime currentDate = m_huddleDate;
         currentDate = currentDate.AddDays(1);
         dayOfWeek = (int)currentDate.DayOfWeek;

         DateTime wkTime = currentDate.AddDays(-dayOfWeek);
         m_PracticeSchedule = new PracticeSchedule(wkTime);

         bool isHoliday = m_PracticeSchedule.IsPracticeHoliday(currentDate);
         bool isOpen = m_PracticeSchedule.IsPracticeOpen(dayOfWeek, currentDate);

         for (int i = 1; ((isOpen == false) || (isHoliday == true)) && i < 365; i++)
         {
            currentDate = currentDate.AddDays(1);
            dayOfWeek = (int)currentDate.DayOfWeek;
            // Walking forward, the schedule is reloaded only when Sunday, the start of a new week, is reached.
            if (dayOfWeek == 0)
            {
               wkTime = currentDate.AddDays(-dayOfWeek);
               m_PracticeSchedule = new PracticeSchedule(wkTime);
            }
            isHoliday = m_PracticeSchedule.IsPracticeHoliday(currentDate);
            isOpen = m_PracticeSchedule.IsPracticeOpen(dayOfWeek, currentDate);
         }

         m_tomorrowDate = currentDate;
      }

      /// <summary>
      /// Returns true if any step throws, including a cancel from the status form. The first
      /// message is shown and the later steps are skipped. The order is fixed: providers must be
      /// loaded before the unscheduled counts and the new patient totals, and patients before the
      /// appointment list.
      /// </summary>
      public bool LoadDatabaseData(ReportStatusForm repStatusForm)
      {
         bool isError = false;
         try
         {
            // The connection only serves the schedule exception query and is closed by the using
            // block before the remaining loads.
            using (Connection conn = Manager.GetNewConnection())
            {
               // AddMonths keeps the day number where it exists. For example, the 30th as the last
               // day of a 30-day month gives the 30th of the next month as the end of the
               // exception window.
               DateTime twoMonthLastDay = m_LastDayOfThisMonth.AddMonths(1);

               conn.Open();
               _practiceScheduleExceptionList = PracticeScheduleException.GetPracticeScheduleExceptions(conn, m_earliestScheduleWeekDate, twoMonthLastDay);
            }

            // Picks the same earlier-of-two date as m_earliestProductionDate: the first of the
            // month, or the prior open day if that is earlier.
            DateTime productionFirstOfMonth = m_firstDayOfThisMonth;
            if (productionFirstOfMonth > m_priorDate)
            {
               productionFirstOfMonth = m_priorDate;
            }

            if (repStatusForm.ShowProgress("Initialize Treatment Case data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            // The 75/76 steps with a short pause only move the progress bar. Nothing here checks
            // them for a cancel.
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");

            // Accepted treatment cases are gathered before anything that asks
            // IsTxCaseStatusRecordFound.
            FillTxCaseStatusRecordCollection();

            repStatusForm.MarkProcessProgressComplete();

            //Load Producer Procedures and Appointments
            if (repStatusForm.ShowProgress("Initialize Production Procedures data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }

            LoadProductionProcedures(productionFirstOfMonth, repStatusForm);
            repStatusForm.MarkProcessProgressComplete();

            //Load provider records and calculate provider daily totals
            if (repStatusForm.ShowProgress("Initialize Provider data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");

            // Builds m_providerCollection, which LoadUnscheduledAppointments and
            // GetTotalsForNewPatientData both walk.
            m_allProviders.LoadAndCalculateData();
            repStatusForm.MarkProcessProgressComplete();

            if (repStatusForm.ShowProgress("Initialize Unscheduled Appointment Data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");
            LoadUnscheduledAppointments();
            repStatusForm.MarkProcessProgressComplete();
            
            //Now read all newPatients by providers super node AND calculate day totals
            //NOTE: This MUST be called after provider records AND New Patient Data are loaded - 
            //  so the dayTotal can be calculated for the newPatients sub-node
            if (repStatusForm.ShowProgress("Initialize All Patient data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");
            // Patient data is filled, the active patient base counted, and each patient's
            // appointments sorted before the totals and the combined appointment list are built
            // from them.
            m_allPatients.FillPatientData();
            m_allPatients.SetNumActivePatientBase();
            m_allPatients.PreSortAppointments(); //sorts appts in all patient's apptDataList
						
            repStatusForm.MarkProcessProgressComplete();

            GetTotalsForNewPatientData(repStatusForm);

            if (repStatusForm.ShowProgress("Initialize Referral data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");
            GetReferralData();      //Select all referral records 
            repStatusForm.MarkProcessProgressComplete();


            if (repStatusForm.ShowProgress("Initialize Appointment data - " + System.DateTime.Now.ToString()) == false)
            {
               throw (new Exception("Operation canceled"));
            }
            repStatusForm.UpdateProgress(75, "Process Progress -");
            Thread.Sleep(100);
            repStatusForm.UpdateProgress(76, "Process Progress -");
            // Sorting after all patients are added gives one ordered list across every patient.
            FillAllAppointments();
            m_allAppointments.Sort();
            repStatusForm.MarkProcessProgressComplete();
         }
         catch (Exception eX)
         {
            System.Windows.Forms.MessageBox.Show(eX.Message);
            isError = true;
         }
         return isError;
      }

      /// <summary>
      /// Adds each patient's appointment list together with its patient, so entries in
      /// m_allAppointments can be traced back to their patient.
      /// </summary>
      private void FillAllAppointments()
      {
         foreach (PatientData patientData in m_allPatients.m_patientDataCollection)
         {
            m_allAppointments.AddApptList(patientData.ApptDataList, patientData);
         }
      }

      /// <summary>
      /// Loads the referral collections only when they are still null. The properties below apply
      /// the same lazy rule, so both routes share one load.
      /// </summary>
      private void GetReferralData()
      {
         if (m_Referral_ToRecords == null)
         {
            m_Referral_ToRecords = TxReferralRecord.LoadReferredTo(Rallato.Common.Referral.EReferralType.To);
         }
         if (m_ReferProviderDescriptionRecords == null)
         {
            m_ReferProviderDescriptionRecords = ReferralSpecialtyRecord.LoadAll();
         }
      }

      public EntityCollection<TxReferralRecord> Referral_ToRecords
      {
         get
         {
            if (m_Referral_ToRecords == null)
            {
               m_Referral_ToRecords = TxReferralRecord.LoadReferredTo(Rallato.Common.Referral.EReferralType.To);
            }
            return m_Referral_ToRecords;
         }
      }

      public EntityCollection<ReferralSpecialtyRecord> ReferProviderDescriptionRecords
      {
         get
         {
            if (m_ReferProviderDescriptionRecords == null)
            {
               m_ReferProviderDescriptionRecords = ReferralSpecialtyRecord.LoadAll();
            }
            return m_ReferProviderDescriptionRecords;
         }
      }

      /// <summary>
      /// Fills the production and appointment collections. ByEntryDate chooses the create-date
      /// queries instead of the date queries for the four financial sets. Progress rises in fixed
      /// steps (7, 14, 28, 42, 57, 71, 85, 100), and a cancel at any checked step throws.
      /// </summary>
      private void LoadProductionProcedures(DateTime firstDayOfMonth, ReportStatusForm repStatusForm)
      {
         int progressCounter = 7;
         repStatusForm.UpdateListBox("Production Data Records");

         if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
         {
            throw (new Exception("Operation canceled"));
         }

         progressCounter = 14;
         // Each step first reports one less than the target without checking, then the target
         // itself. Only the second call's result decides whether to cancel.
         repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
         if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
         {
            throw (new Exception("Operation canceled"));
         }

         if (m_filterOptions.ByEntryDate == true)
         {
            m_completedProcedures = CompletedProcedureRecord.SelectByGreaterThanCreateDate(firstDayOfMonth);
            progressCounter = 28;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_patientPayments = PatPaymentRecord.SelectByGreaterThanCreateDate(firstDayOfMonth);
            progressCounter = 42;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_insurancePayments = InsPaymentRecord.SelectByGreaterThanCreateDate(firstDayOfMonth);
            progressCounter = 57;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_ititialBalance = BalInitRecord.SelectByGreaterThanCreateDate(firstDayOfMonth);
            progressCounter = 71;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }
         }
         else
         {
            m_completedProcedures = CompletedProcedureRecord.SelectByGreaterThanDate(firstDayOfMonth);
            progressCounter = 28;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_patientPayments = PatPaymentRecord.SelectByGreaterThanDate(firstDayOfMonth);
            progressCounter = 42;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_insurancePayments = InsPaymentRecord.SelectByGreaterThanDate(firstDayOfMonth);
            progressCounter = 57;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }

            m_ititialBalance = BalInitRecord.SelectByGreaterThanDate(firstDayOfMonth);
            progressCounter = 71;
            repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
            if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
            {
               throw (new Exception("Operation canceled"));
            }
         }
         // Active patients are selected from the first of the previous month, which is wider than
         // the production window.
         m_UnfilteredActivePatientsByFirstVisit = PatientRecord.GetPatByStatusAndFirstVisit(Rallato.Common.Patient.EPatientStatus.Patient, m_firstDayOfPreviousMonth);

         // Both appointment sets run from the earliest production date to the last day of the
         // month, so they cover the prior open day even when it falls in the previous month.
         m_appointmentRecords = ApptRecord.BetweenDates(m_earliestProductionDate, m_LastDayOfThisMonth);
         m_appointmentRecords.Sort();
         m_brokenApptRecords = ApptRecord.BetweenBrokenDates(m_earliestProductionDate, m_LastDayOfThisMonth);
               
         // Goals are read for the huddle date only.
         m_GoalsRecords = GoalsRecord.ByDate(m_huddleDate);

         // This window starts one day before the prior open day. For example, if the prior open
         // day is a Friday, procedures are selected from the Thursday onward.
         DateTime yesterday = m_priorDate.AddDays(-1);
         m_completedTxProcedures = CompletedProcedureRecord.SelectByGreaterThanDate(yesterday);

         progressCounter = 85;
         repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
         if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
         {
            throw (new Exception("Operation canceled"));
         }

         m_TxPlanProcedures = ProcTxRecord.SelectByGreaterThanDate(firstDayOfMonth, true);

         progressCounter = 100;
         repStatusForm.UpdateProgress(progressCounter - 1, "Process Progress -");
         if (repStatusForm.UpdateProgress(progressCounter, "Process Progress -") == false)
         {
            throw (new Exception("Operation canceled"));
         }
      }

      /// <summary>
      /// Counts broken and call-list appointments from EarlyDate to a year past month end, then
      /// ASAP-flagged appointments after the day following the huddle. Each record adds to its
      /// provider's count when that provider is in the collection, while the overall totals count
      /// every record. So a total can be larger than the sum over providers.
      /// </summary>
      public void LoadUnscheduledAppointments()
      {
         m_NumUnschedAppointments = 0;             
         m_TmpApptRecords = ApptRecord.BetweenBrokenDates(EarlyDate, m_LastDayOfThisMonth.AddYears(1));
         if (m_TmpApptRecords != null)
         {
            foreach (ApptRecord appointment in m_TmpApptRecords)
            {
               // Records whose provider is not in m_providerCollection are skipped for the
               // provider count, since the indexer is only used after Contains passes.
               if (m_allProviders.m_providerCollection.Contains(appointment.ProviderId))
               {
                   m_allProviders.m_providerCollection[appointment.ProviderId].NumUnschedAppointments += 1;
               }
            }
            m_NumUnschedAppointments += m_TmpApptRecords.Count;
         }
         
         // Call-list appointments add to the same unscheduled counters as the broken ones above,
         // so a record returned by both queries is counted twice.
         m_TmpApptRecords = ApptRecord.BetweenWCallDates(EarlyDate, m_LastDayOfThisMonth.AddYears(1));
         if (m_TmpApptRecords != null)
         {
            foreach (ApptRecord appointment in m_TmpApptRecords)
            {
               if (m_allProviders.m_providerCollection.Contains(appointment.ProviderId))
               {
                  m_allProviders.m_providerCollection[appointment.ProviderId].NumUnschedAppointments += 1;
               }
            }
            m_NumUnschedAppointments += m_TmpApptRecords.Count;
         }

         m_NumASAP_Appointments = 0;
         // m_NumASAP_Appointments is reset here, separately from the unscheduled count, because it
         // is a separate total.
         m_TmpApptRecords = ApptRecord.FlagGreaterThanDate(m_huddleDate.AddDays(1), Rallato.Common.Appointment.EApptScheduleFlags.ASAP);
         if (m_TmpApptRecords != null)
         {
            foreach (ApptRecord appointment in m_TmpApptRecords)
            {
               if (m_allProviders.m_providerCollection.Contains(appointment.ProviderId))
               {
                  m_allProviders.m_providerCollection[appointment.ProviderId].NumASAP_Appointments += 1;
               }
            }
            m_NumASAP_Appointments += m_TmpApptRecords.Count;
         }
      }

      /// <summary>
      /// Looks up the collection by the same key used to remove duplicates when it was filled. It
      /// needs LoadDatabaseData to have built the collection first.
      /// </summary>
      public bool IsTxCaseStatusRecordFound(int CaseStatusId)
      {
         return m_TxCaseStatusRecordCollection.Contains(CaseStatusId);
      }

      /// <summary>
      /// Collects accepted treatment cases from the earliest production date onward and keeps one
      /// record per CaseId.
      /// </summary>
      private void FillTxCaseStatusRecordCollection()
      {
         EntityCollection<TxCaseStatusRecord> TxCaseStatusRecords = TxCaseStatusRecord.SelectByStatusAndDate(Rallato.Common.TxPresenter.ECaseStatus.Accepted, m_earliestProductionDate);
         m_TxCaseStatusRecordCollection = new TxCaseStatusRecordCollection();
         foreach (TxCaseStatusRecord txCaseStatusRec in TxCaseStatusRecords)
         {
            // The first record returned for a case is kept, and later records for the same case
            // are ignored.
            if (m_TxCaseStatusRecordCollection.Contains(txCaseStatusRec.CaseId) == false)
            {
               m_TxCaseStatusRecordCollection.Add(txCaseStatusRec);
            }
         }
      }

      /// <summary>
      /// Adds each provider's new patient counts by referral source into the practice-wide totals
      /// in m_allPatients, and then derives the combined totals and percentages. Its sums add to
      /// existing values, so running it twice on the same data doubles them.
      /// </summary>
      private void GetTotalsForNewPatientData(ReportStatusForm repStatusForm)
      {
         if (repStatusForm.ShowProgress("Get Totals For New Patient Data - " + System.DateTime.Now.ToString()) == false)
         {
            throw (new Exception("Operation canceled"));
         }

         // With no providers the loop body never runs, so the division by upperCount below is
         // never reached.
         int upperCount = m_allProviders.m_providerCollection.Count;
         repStatusForm.UpdateListBox("Total Provider Data Records - " + upperCount.ToString());
         int counter = 0;
         int numDone = 1;
         foreach (ProviderData providerData in m_allProviders.m_providerCollection)
         {
            counter++;
            // Reports only when the whole percentage has moved past the last report. For example,
            // with 4 providers it reports 25, 50, 75 and 100. With 300 providers, every third
            // provider crosses a new whole percent.
            if ((counter * 100 / upperCount) >= numDone)
            {
               numDone = (counter * 100 / upperCount);
               if (repStatusForm.UpdateProgress(numDone) == false)
               {
                  throw (new Exception("Operation canceled"));
               }
               numDone++;
            }


            // For each referral source (patient, doctor, marketing, all), the previous day, today,
            // month-to-date and scheduled counts are added separately.
            m_allPatients.prevDayNewPatientsReferredBYPatient += providerData.prevDayProviderNewPatientsReferredBYPatient;
            m_allPatients.todayNewPatientsReferredBYPatient += providerData.todayProviderNewPatientsReferredBYPatient;
            m_allPatients.MTD_newPatientsReferredBYPatient += providerData.MTD_providerNewPatientsReferredBYPatient;
            m_allPatients.scheduledNewPatientsReferredBYPatient += providerData.scheduledProviderNewPatientsReferredBYPatient;

            m_allPatients.prevDayNewPatientsReferredBYDrPerson += providerData.prevDayProviderNewPatientsReferredBYDrPerson;
            m_allPatients.todayNewPatientsReferredBYDrPerson += providerData.todayProviderNewPatientsReferredBYDrPerson;
            m_allPatients.MTD_newPatientsReferredBYDrPerson += providerData.MTD_providerNewPatientsReferredBYDrPerson;
            m_allPatients.scheduledNewPatientsReferredBYDrPerson += providerData.scheduledProviderNewPatientsReferredBYDrPerson;

            m_allPatients.prevDayNewPatientsReferredBYMarketing += providerData.prevDayProviderNewPatientsReferredBYMarketing;
            m_allPatients.todayNewPatientsReferredBYMarketing += providerData.todayProviderNewPatientsReferredBYMarketing;
            m_allPatients.MTD_newPatientsReferredBYMarketing += providerData.MTD_providerNewPatientsReferredBYMarketing;
            m_allPatients.scheduledNewPatientsReferredBYMarketing += providerData.scheduledProviderNewPatientsReferredBYMarketing;

            m_allPatients.prevDayNewPatientsReferredBYAll += providerData.prevDayProviderNewPatientsReferredBYAll;
            m_allPatients.todayNewPatientsReferredBYAll += providerData.todayProviderNewPatientsReferredBYAll;
            m_allPatients.MTD_newPatientsReferredBYAll += providerData.MTD_providerNewPatientsReferredBYAll;
            m_allPatients.scheduledNewPatientsReferredBYAll += providerData.scheduledProviderNewPatientsReferredBYAll;
         }
		 
		 repStatusForm.MarkProcessProgressComplete();

         //Now total for the new pateints branch node:
         m_allPatients.totalNewPatients = m_allPatients.MTD_newPatients + m_allPatients.scheduledNewPatients;
         // Like the overall total above, each referral source total adds the month-to-date and
         // scheduled counts.
         m_allPatients.totalNewPatientsReferredBYPatient = m_allPatients.MTD_newPatientsReferredBYPatient + m_allPatients.scheduledNewPatientsReferredBYPatient;
         m_allPatients.totalNewPatientsReferredBYDrPerson = m_allPatients.MTD_newPatientsReferredBYDrPerson + m_allPatients.scheduledNewPatientsReferredBYDrPerson;
         m_allPatients.totalNewPatientsReferredBYMarketing = m_allPatients.MTD_newPatientsReferredBYMarketing + m_allPatients.scheduledNewPatientsReferredBYMarketing;
         m_allPatients.totalNewPatientsReferredBYAll = m_allPatients.MTD_newPatientsReferredBYAll + m_allPatients.scheduledNewPatientsReferredBYAll;

         m_allPatients.totalPatients = m_allPatients.MTD_Patients + m_allPatients.scheduledPatients;

         if (m_allPatients.totalNewPatients == 0)
         {
            m_allPatients.totalNewPatientsPercent = 0;
         }
         // GetPercent gives 0 when there are no new patients. For example, 3 patient referrals out
         // of 12 new patients gives 25.
         m_allPatients.totalNewPatientsReferredBYPatientPercent = GetPercent(m_allPatients.totalNewPatientsReferredBYPatient, m_allPatients.totalNewPatients);
         m_allPatients.totalNewPatientsReferredBYDrPersonPercent = GetPercent(m_allPatients.totalNewPatientsReferredBYDrPerson, m_allPatients.totalNewPatients);
         m_allPatients.totalNewPatientsReferredBYMarketingPercent = GetPercent(m_allPatients.totalNewPatientsReferredBYMarketing, m_allPatients.totalNewPatients);
         m_allPatients.totalNewPatientsReferredBYAllPercent = GetPercent(m_allPatients.totalNewPatientsReferredBYAll, m_allPatients.totalNewPatients);
      }

      /// <summary>
      /// Gives numerator / denominator × 100 as an unrounded decimal, or 0 when the denominator is
      /// 0. For example, 1 and 3 give 33.33…, and 3 and 12 give 25.
      /// </summary>
      public decimal GetPercent(decimal numerator, decimal denominator)
      {
         decimal retVal = 0;
         if (denominator != 0)
         {
            retVal = numerator / denominator;
            retVal *= 100;
         }

         return retVal;
      }

      /// <summary>
      /// Rounds halves away from zero before formatting. For example, 2.345 to 2 places gives
      /// "2.35", and -2.5 to 0 places gives "-3". ToString uses the current culture, so the decimal
      /// mark can vary.
      /// </summary>
      public string Round(decimal decimalValue, int decimals)
      {
         return decimal.Round(decimalValue, decimals, MidpointRounding.AwayFromZero).ToString();
      }

      /// <summary>
      /// A patient is shown only if they have an appointment with a selected provider. Then either
      /// the option to include all scheduled patients is on, or at least one of the patient's flags
      /// matches a section checked in the options.
      /// </summary>
      public bool IsPatientIncluded(PatientData patient)
      {
         bool retVal = false;

         if (patient.PatientHasApptWithSelectedProvider() == true)
         {
            // This option wins over every flag test, so all patients with a selected-provider
            // appointment are included.
            if (m_filterOptions.IncludeAllScheduledPatients == true)
            {
               retVal = true;
            }
            else if ((patient.m_TaHasAppointmentNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithAppointmentNote) == true) ||
                (patient.m_TaHasLabCase == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithLabCase) == true) ||
                (patient.m_TaHasSelectedStatus == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithSelectedStatus) == true) ||
                (patient.m_TaHasApptType == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithSelectedType) == true) ||
                (patient.m_TaHasMissedAppointments == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments) == true) ||
                (patient.m_TaHasMedicalAlerts == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts) == true) ||
                (patient.m_TaHasPatientAlerts == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts) == true) ||
                (patient.m_TaHasPatientNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile) == true) ||
                (patient.m_TaHasBirthdayInTimePeriod == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithBirthdayWithin) == true) ||
                (patient.m_TaIsNewPatient == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.NewPatients) == true) ||
                (patient.m_TaReferredTo == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment) == true) ||
                (patient.m_TaHasTreatmentPlan == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans) == true) ||
                (patient.m_TaHasUnscheduledOrBrokenAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment) == true) ||
                (patient.m_TaHasOverdueCCWithNoFutureAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment) == true) ||
                (patient.m_TaHasFamilyMemberWithNoFutureAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment) == true) ||
                (patient.m_TaHasConsentDateOld == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago) == true) ||
                (patient.m_TaHasQuestionnaireResponseOld == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago) == true) ||
                (patient.m_TaHasNoEmailAddress == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress) == true) ||
                (patient.m_TaHasNoPhoneNum == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum) == true) ||
                (patient.m_TaInsuranceNotEligible == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible) == true) ||
                (patient.m_TaHasNoInsurance == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance) == true) ||
                (patient.m_TaHasBalance == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size) == true) ||
                (patient.m_TaHasPaymentPastDue == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue) == true) ||
                (patient.m_TaHasGuarantorNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger) == true) ||
                (patient.m_TaHasBillingType == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType) == true)
                        )

            {
               retVal = true;
            }
         }

         return retVal;
      }

      /// <summary>
      /// Decides appointment by appointment. Note, lab case, status and type come from the
      /// appointment itself, and the other tests use the patient's flags. The provider is not
      /// checked here. An appointment that passes must also fall on the day or days chosen by
      /// UseAppointmentsFor.
      /// </summary>
      public bool IsAppointmentIncluded(PatientData patient, AppointmentData apptData)
      {
         bool retVal = false;
         // As in IsPatientIncluded, including all scheduled patients skips the flag tests, but the
         // date test below still applies.
         if (m_filterOptions.IncludeAllScheduledPatients == true)
         {
            retVal = true;
         }
         else if ((apptData.m_hasApptNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithAppointmentNote) == true) ||
             (apptData.m_hasLabCase == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithLabCase) == true) ||
             (IsAppointmentStatusSelected(apptData.m_appointmentRecord.Status) == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithSelectedStatus)) ||
             (IsAppointmentTypeSelected(apptData.m_appointmentRecord.ApptType) == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithSelectedType)) ||
             (patient.m_TaHasMissedAppointments == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments) == true) ||
             (patient.m_TaHasMedicalAlerts == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts) == true) ||
             (patient.m_TaHasPatientAlerts == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts) == true) ||
             (patient.m_TaHasPatientNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile) == true) ||
             (patient.m_TaHasBirthdayInTimePeriod == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithBirthdayWithin) == true) ||
             (patient.m_TaIsNewPatient == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.NewPatients) == true) ||
             (patient.m_TaReferredTo == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment) == true) ||
             (patient.m_TaHasTreatmentPlan == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans) == true) ||
             (patient.m_TaHasUnscheduledOrBrokenAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment) == true) ||
             (patient.m_TaHasOverdueCCWithNoFutureAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment) == true) ||
             (patient.m_TaHasFamilyMemberWithNoFutureAppointment == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment) == true) ||
             (patient.m_TaHasConsentDateOld == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago) == true) ||
             (patient.m_TaHasQuestionnaireResponseOld == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago) == true) ||
             (patient.m_TaHasNoEmailAddress == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress) == true) ||
             (patient.m_TaHasNoPhoneNum == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum) == true) ||
             (patient.m_TaInsuranceNotEligible == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible) == true) ||
             (patient.m_TaHasNoInsurance == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance) == true) ||
             (patient.m_TaHasBalance == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size) == true) ||
             (patient.m_TaHasPaymentPastDue == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue) == true) ||
             (patient.m_TaHasGuarantorNote == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger) == true) ||
             (patient.m_TaHasBillingType == true && m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType) == true)
                  )
         {
            retVal = true;
         }

         // Only a passing appointment is tested against the dates, so a failed flag test stays
         // false.
         if (retVal == true)
         {
             // UseAppointmentsFor 0 keeps only huddle-date appointments, 1 only next-open-day
             // appointments, and 2 both. Any other value excludes every appointment. For example,
             // with 1, an appointment on the huddle date is dropped.
             if (((apptData.m_appointmentRecord.Date == m_huddleDate) && ((m_filterOptions.UseAppointmentsFor == 0) || (m_filterOptions.UseAppointmentsFor == 2)))
                  ||
                 ((apptData.m_appointmentRecord.Date == m_tomorrowDate) && ((m_filterOptions.UseAppointmentsFor == 1) || (m_filterOptions.UseAppointmentsFor == 2)))
              )
             {
                 retVal = true;
             }
             else
             {
                 retVal = false;
             }
          }

         return retVal;
      }

      


   }
}
