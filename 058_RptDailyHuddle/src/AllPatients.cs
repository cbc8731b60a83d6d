/*
 * Gathers the patients and appointments for the huddle report and turns them into patient counts
 * and per-provider statistics. The constructor queries the active patients once. FillPatientData
 * builds one PatientData per patient of a selected dentist and attaches each appointment of a
 * selected provider, adding entries for other patients and for off dates. SetNumActivePatientBase
 * then counts patients per period and hands per-provider counts, referral sources and referred-to
 * markers to the shared ProviderData objects. All counters only grow, so each counting pass adds
 * onto earlier ones.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Production;
using Rallato.PORep.Referral;
using Rallato.PORep.TreatmentPlan;
using Rallato.Common.Patient;
using Rallato.Common.Referral;

namespace RptDailyHuddle
{
  #region | AllPatients |
 
  public class AllPatients
  {
    /// <summary>
    /// One entry per patient, plus one entry with a null patient record for each off-date
    /// appointment.
    /// </summary>
    public List<PatientData> m_patientDataCollection { get; private set; }
    /// <summary>
    /// Patient-level counts for the four report periods. Each patient adds at most one to each
    /// period, however many appointments fall in it.
    /// </summary>
    public int prevDayNewPatients { get; private set; }
    public int todaysNewPatients { get; private set; }
    public int MTD_newPatients { get; private set; }
    public int scheduledNewPatients { get; private set; }
    /// <summary>
    /// Unlike the period counts, the totals and percent are publicly settable and are not computed
    /// in this class.
    /// </summary>
    public int totalNewPatients { get; set; }
    public int totalNewPatientsPercent { get; set; }
    
    public int prevDayPatients { get; private set; }
    public int todaysPatients { get; private set; }
    public int MTD_Patients { get; private set; }
    public int scheduledPatients { get; private set; }
    public int totalPatients { get; set; }
    
    /// <summary>
    /// Referral-source values in the same period, total and percent layout, one group per source:
    /// patient, doctor or person, marketing, and all sources.
    /// </summary>
    public decimal prevDayNewPatientsReferredBYPatient { get; set; }
    public decimal todayNewPatientsReferredBYPatient { get; set; }
    public decimal MTD_newPatientsReferredBYPatient { get; set; }
    public decimal scheduledNewPatientsReferredBYPatient { get; set; }
    public decimal totalNewPatientsReferredBYPatient { get; set; }
    public decimal totalNewPatientsReferredBYPatientPercent { get; set; }

    public decimal prevDayNewPatientsReferredBYDrPerson { get; set; }
    public decimal todayNewPatientsReferredBYDrPerson { get; set; }
    public decimal MTD_newPatientsReferredBYDrPerson { get; set; }
    public decimal scheduledNewPatientsReferredBYDrPerson { get; set; }
    public decimal totalNewPatientsReferredBYDrPerson { get; set; }
    public decimal totalNewPatientsReferredBYDrPersonPercent { get; set; }

    public decimal prevDayNewPatientsReferredBYMarketing { get; set; }
    public decimal todayNewPatientsReferredBYMarketing { get; set; }
    public decimal MTD_newPatientsReferredBYMarketing { get; set; }
    public decimal scheduledNewPatientsReferredBYMarketing { get; set; }
    public decimal totalNewPatientsReferredBYMarketing { get; set; }
    public decimal totalNewPatientsReferredBYMarketingPercent { get; set; }

    public decimal prevDayNewPatientsReferredBYAll { get; set; }
    public decimal todayNewPatientsReferredBYAll { get; set; }
    public decimal MTD_newPatientsReferredBYAll { get; set; }
    public decimal scheduledNewPatientsReferredBYAll { get; set; }
    public decimal totalNewPatientsReferredBYAll { get; set; }
    public decimal totalNewPatientsReferredBYAllPercent { get; set; }

    /// <summary>
    /// Supplies the filter options, the report dates, the provider collection and the appointment
    /// and referral lookup lists used by every method here.
    /// </summary>
    DatabaseData m_databaseData;
    /// <summary>
    /// Loaded once by the constructor and read only by FillPatientData.
    /// </summary>
    EntityCollection<PatientRecord> m_UnfilteredActivePatientsByFirstVisit { get; set; }

    /// <summary>
    /// Constructing runs a database query, and databaseData must not be null because its earliest
    /// production date is read right away.
    /// </summary>
    public AllPatients(DatabaseData databaseData)
    {
      m_databaseData = databaseData;
      prevDayNewPatients = 0;
      todaysNewPatients = 0;
      MTD_newPatients = 0;
      scheduledNewPatients = 0;
      totalNewPatients = 0;
      // The percent starts at 100 while every count starts at 0.
      totalNewPatientsPercent = 100;
      prevDayPatients = 0;
      todaysPatients = 0;
      MTD_Patients = 0;
      scheduledPatients = 0;
      totalPatients = 0;
      prevDayNewPatientsReferredBYPatient = decimal.Zero;
      todayNewPatientsReferredBYPatient = decimal.Zero;
      MTD_newPatientsReferredBYPatient = decimal.Zero;
      scheduledNewPatientsReferredBYPatient = decimal.Zero;
      totalNewPatientsReferredBYPatient = decimal.Zero;
      totalNewPatientsReferredBYPatientPercent = decimal.Zero;
      prevDayNewPatientsReferredBYDrPerson = decimal.Zero;
      todayNewPatientsReferredBYDrPerson = decimal.Zero;
      MTD_newPatientsReferredBYDrPerson = decimal.Zero;
      scheduledNewPatientsReferredBYDrPerson = decimal.Zero;
      totalNewPatientsReferredBYDrPerson = decimal.Zero;
      totalNewPatientsReferredBYDrPersonPercent = decimal.Zero;
      prevDayNewPatientsReferredBYMarketing = decimal.Zero;
      todayNewPatientsReferredBYMarketing = decimal.Zero;
      MTD_newPatientsReferredBYMarketing = decimal.Zero;
      scheduledNewPatientsReferredBYMarketing = decimal.Zero;
      totalNewPatientsReferredBYMarketing = decimal.Zero;
      totalNewPatientsReferredBYMarketingPercent = decimal.Zero;
      prevDayNewPatientsReferredBYAll = decimal.Zero;
      todayNewPatientsReferredBYAll = decimal.Zero;
      MTD_newPatientsReferredBYAll = decimal.Zero;
      scheduledNewPatientsReferredBYAll = decimal.Zero;
      totalNewPatientsReferredBYAll = decimal.Zero;
      totalNewPatientsReferredBYAllPercent = decimal.Zero;
      m_patientDataCollection = new List<PatientData>();
      // Queries patients whose status is Patient, passing m_earliestProductionDate as the
      // first-visit bound.
      m_UnfilteredActivePatientsByFirstVisit = PatientRecord.GetPatByStatusAndFirstVisit(EPatientStatus.Patient, m_databaseData.m_earliestProductionDate);
    }

    //get all patients with an appt. Fill each patient with data on appts for patient/dentist for Huddle Dt
    public void FillPatientData()
    {
      // Reused for each entry built in both passes below.
      PatientData patData = null;

      //return everything from active patients list
      foreach (PatientRecord patRecord in m_UnfilteredActivePatientsByFirstVisit)
      {
        //add only dentists that are selected for report
        if (m_databaseData.m_filterOptions.IsDentistSelected( patRecord.PrimProviderId ))
        {
          // Active patients of selected dentists get an entry even if they have no appointments.
          patData = new PatientData( patRecord, m_databaseData );
          m_patientDataCollection.Add( patData );
        }
      }

      //fill data with OffDateAppt data and appt records for patients
      foreach (ApptRecord apptRecord in m_databaseData.m_appointmentRecords)
      {
        //add only appts for selected Providers
        if (m_databaseData.m_filterOptions.IsProviderSelected( apptRecord.ProviderId ))
        {
          // if patientId = 0 --it is OFF date
          if (apptRecord.PatientId != 0)
          {
            //try to find patient in m_patientDataCollection for this recordId
            patData = GetPatientData( apptRecord.PatientId );

            //if we don't find one its because none of his appts are for a selected dr, add him
            if (patData == null)
            {
              // Loads that patient's record by id. The patient gets an entry only if the loaded
              // record has a primary provider.
              PatientRecord patRecord = new PatientRecord( apptRecord.PatientId );
              if (patRecord.PrimProviderId != null)
              {
                patData = new PatientData( patRecord, m_databaseData );

                patData.AddAppointment( apptRecord );
      
                m_patientDataCollection.Add( patData );
              }
            }
            else
              patData.AddAppointment( apptRecord );
          }
          else  //its OFF date if pat = 0;
          {
            // Each off-date appointment gets its own entry and is never merged with another.
            // GetPatientData skips entries with a null record, so these entries are never found
            // again.
            patData = new PatientData( null, m_databaseData );
            // provId is set by hand here because there is no patient record to take it from.
            patData.provId = apptRecord.ProviderId;
            patData.AddAppointment( apptRecord );
            m_patientDataCollection.Add( patData );
          }
        }
      }
    }

    /// <summary>
    /// Orders each patient's appointments by date.
    /// </summary>
    public void PreSortAppointments()
    { //sort appts in data to speed things up
      foreach (PatientData patData in m_patientDataCollection)
      {
        patData.RunAppointmentDateSort();
      }
    }

    /// <summary>
    /// Returns the first entry whose record has the given PatientId, or null if none does. Entries
    /// with a null record never match. The found flag stops the loop at the first match.
    /// </summary>
    public PatientData GetPatientData( int patientId )
    {
      PatientData patData = null;
      int         i = 0;
      bool        found = false;

      for (i = 0; i < m_patientDataCollection.Count && !found; i++)
      {
        if (m_patientDataCollection[i].m_patientRecord != null && m_patientDataCollection[i].m_patientRecord.PatientId == patientId)
        {
          found = true;
          patData = m_patientDataCollection[i];
        }
      }

      return patData;
    }

    /// <summary>
    /// For each patient, walks the appointments in provider order and sets flags for four windows:
    /// prior date, huddle date, first of month through huddle date, and after the huddle date
    /// through month end. Patient-level flags drive this object's counters. Per-provider flags go
    /// to that provider's counters at each change of provider and once more after the loop. Finally
    /// it credits referral sources and sets provider totals. Counters are never reset here, so a
    /// second call adds everything again.
    /// </summary>
    public void SetNumActivePatientBase()
    {
      ProviderDataCollection providerCollection = m_databaseData.m_allProviders.m_providerCollection;
      ProviderData provData = null;

      bool patHasPrevDayApptWithSelectedProvider, patHasTodayApptWithSelectedProvider, patHasMTD_ApptWithSelectedProvider, patHasScheduledApptWithSelectedProvider;
      bool patHasPrevDayApptWithApptProvider, patHasTodayApptWithApptProvider, patHasMTD_ApptWithApptProvider, patHasScheduledApptWithApptProvider;
      // The prior-day match uses m_priorDate, but the month-to-date 'seen' window ends at the
      // calendar day before the huddle date.
      DateTime yesterday = m_databaseData.m_huddleDate.AddDays( -1 );

      foreach (PatientData patData in m_patientDataCollection)
      {
        // Clears every provider's TMP flags, so those flags describe only the current patient.
        ResetProviderPatientsFlags();

        patHasPrevDayApptWithSelectedProvider = false; 
        patHasTodayApptWithSelectedProvider = false;
        patHasMTD_ApptWithSelectedProvider = false; 
        patHasScheduledApptWithSelectedProvider = false;
        patHasPrevDayApptWithApptProvider = false;
        patHasTodayApptWithApptProvider = false;
        patHasMTD_ApptWithApptProvider = false;
        patHasScheduledApptWithApptProvider = false;
        provData = null;

        // Entries whose provId has one character or none are skipped entirely, including the
        // referral crediting.
        if (patData.provId.Length > 1)
          if (patData.ApptDataList != null)
          {
            // Sorting by provider puts each provider's appointments in one run. The change check
            // below then sees each provider once per patient. Unsorted, a provider whose
            // appointments are split up would be flushed, and counted, more than once.
            patData.RunAppointmentProviderSort();
            foreach (AppointmentData appointmentData in patData.ApptDataList)
            {
              ApptRecord appointmentRecord = appointmentData.m_appointmentRecord;
              if (appointmentRecord != null)
              {
                // The first appointment with a record sets which provider the current run belongs
                // to.
                if (provData == null)
                  provData = providerCollection[appointmentRecord.ProviderId];

                // On a provider change, the run just ended is flushed and the per-provider flags
                // restart. For example, providers A, A, B flush A when B is reached, and B is
                // flushed after the loop.
                if (String.Compare( provData.ProviderId, appointmentRecord.ProviderId ) != 0)
                {
                  SaveApptProviderStats( patData, provData, yesterday, patHasPrevDayApptWithApptProvider,  patHasTodayApptWithApptProvider,  patHasMTD_ApptWithApptProvider,  patHasScheduledApptWithApptProvider);

                  provData = providerCollection[appointmentRecord.ProviderId];

                  patHasPrevDayApptWithApptProvider = false;
                  patHasTodayApptWithApptProvider = false;
                  patHasMTD_ApptWithApptProvider = false;
                  patHasScheduledApptWithApptProvider = false;
                }

                // Runs for providers that are not selected are still tracked but keep all flags
                // false, so flushing them changes no counter.
                if (m_databaseData.m_filterOptions.IsProviderSelected( appointmentRecord.ProviderId ))
                {
                  if (appointmentRecord.Date == m_databaseData.m_priorDate)
                  {
                    patHasPrevDayApptWithSelectedProvider = true;
                    patHasPrevDayApptWithApptProvider = true;
                  }
                  // An appointment on the huddle date also falls in the month-to-date window
                  // below, so it sets both flags.
                  if (appointmentRecord.Date == m_databaseData.m_huddleDate)
                  {
                    patHasTodayApptWithSelectedProvider = true;
                    patHasTodayApptWithApptProvider = true;
                  }
                  if (appointmentRecord.Date >= m_databaseData.m_firstDayOfThisMonth && appointmentRecord.Date <= m_databaseData.m_huddleDate)
                  {
                    patHasMTD_ApptWithSelectedProvider = true;
                    patHasMTD_ApptWithApptProvider = true;
                  }
                  // The scheduled window starts the day after the huddle date and includes the
                  // last day of the month.
                  if (appointmentRecord.Date > m_databaseData.m_huddleDate && appointmentRecord.Date <= m_databaseData.m_LastDayOfThisMonth)
                  {
                    patHasScheduledApptWithSelectedProvider = true;
                    patHasScheduledApptWithApptProvider = true;
                  }
                }

                //add text marker data for signifigance
                if (patData.m_hasApptForToday || patData.m_hasApptForTomorrow)
                {
                  // This is called once for each qualifying appointment, not once per patient, so
                  // the same referred-to acts can be passed to the patient repeatedly.
                  SetReferredTOActs( patData, appointmentRecord );
                }
              }
            }

            // Save the fact that this dentist has an appt with this patient
            SaveApptProviderStats( patData, provData, yesterday, patHasPrevDayApptWithApptProvider, patHasTodayApptWithApptProvider, patHasMTD_ApptWithApptProvider, patHasScheduledApptWithApptProvider);

            if (patHasPrevDayApptWithSelectedProvider)
            {
              // The || test lets off-date entries, which have no record, count without a
              // last-visit check.
              if (patData.m_patientRecord == null || patData.m_patientRecord.LastVisit == m_databaseData.m_priorDate)
                prevDayPatients++;
              if (patData.m_IsPrevDay_NewPatient)
                prevDayNewPatients++;
            }
            if (patHasTodayApptWithSelectedProvider)
            {
              todaysPatients++;
              if (patData.m_IsToday_NewPatient)
                todaysNewPatients++;
            }
            if (patHasMTD_ApptWithSelectedProvider)
            {
              // && binds tighter than ||, so this reads: no record, or a LastVisit from the first
              // of the month through yesterday.
              if (patData.m_patientRecord == null || patData.m_patientRecord.LastVisit >= m_databaseData.m_firstDayOfThisMonth && patData.m_patientRecord.LastVisit <= yesterday)
                MTD_Patients++;
              if (patData.m_IsMTD_NewPatient)
                MTD_newPatients++;
            }
            if (patHasScheduledApptWithSelectedProvider)
            {
              scheduledPatients++;
              if (patData.m_IsScheduled_NewPatient)
                scheduledNewPatients++;
            }

            // Runs once per counted patient, after that patient's appointment flags are settled.
            SetReferralActs( patData );          
          }
      }

      // Must run after every patient is processed, because it sums the finished MTD and scheduled
      // counters.
      SetProviderTotals();
    }

    /// <summary>
    /// Adds one patient's contribution to one provider for each window flag that is set. The
    /// prior-day and month-to-date 'seen' counts also require the patient's last visit to fall in
    /// the window, or a null record. The today and scheduled 'seen' counts need only the flag.
    /// </summary>
    private void SaveApptProviderStats( PatientData patData, ProviderData apptProvider, DateTime yesterday, 
      bool patHasPrevDayApptWithApptProvider, bool patHasTodayApptWithApptProvider, bool patHasMTD_ApptWithApptProvider, bool patHasScheduledApptWithApptProvider)
    {
      if (patHasPrevDayApptWithApptProvider)
      {
        if (patData.m_IsPrevDay_NewPatient)
          apptProvider.prevDayProviderNewPatients++;
        if (!apptProvider.TMPpatientHasPrevDayApptWithSelectedProvider)
          apptProvider.TMPpatientHasPrevDayApptWithSelectedProvider = true;
        if (patData.m_patientRecord == null || patData.m_patientRecord.LastVisit == m_databaseData.m_priorDate)
          apptProvider.prevDayProviderPatientsSeen++;
      }
      if (patHasTodayApptWithApptProvider)
      {
        if (patData.m_IsToday_NewPatient)
          apptProvider.todayProviderNewPatients++;
        if (!apptProvider.TMPpatientHasTodayApptWithSelectedProvider)
          apptProvider.TMPpatientHasTodayApptWithSelectedProvider = true;
        apptProvider.todayProviderPatientsSeen++;
      }
      if (patHasMTD_ApptWithApptProvider)
      {
        if (patData.m_IsMTD_NewPatient)
          apptProvider.MTD_providerNewPatients++;
        if (!apptProvider.TMPpatientHasMTD_ApptWithSelectedProvider)
          apptProvider.TMPpatientHasMTD_ApptWithSelectedProvider = true;
        if (patData.m_patientRecord == null || patData.m_patientRecord.LastVisit >= m_databaseData.m_firstDayOfThisMonth && patData.m_patientRecord.LastVisit <= yesterday)
          apptProvider.MTD_providerPatientsSeen++;
      }
      if (patHasScheduledApptWithApptProvider)
      {
        if (patData.m_IsScheduled_NewPatient)
          apptProvider.scheduledProviderNewPatients++;
        if (!apptProvider.TMPpatientHasScheduledApptWithSelectedProvider)
          apptProvider.TMPpatientHasScheduledApptWithSelectedProvider = true;
        apptProvider.scheduledProviderPatientsSeen++;
      }
    }

    /// <summary>
    /// Must run before each patient so that the TMP flags set in SaveApptProviderStats do not carry
    /// over between patients.
    /// </summary>
    private void ResetProviderPatientsFlags()
    {
      foreach (ProviderData provData in m_databaseData.m_allProviders.m_providerCollection)
      {
        provData.TMPpatientHasPrevDayApptWithSelectedProvider = false;
        provData.TMPpatientHasTodayApptWithSelectedProvider = false;
        provData.TMPpatientHasMTD_ApptWithSelectedProvider = false;
        provData.TMPpatientHasScheduledApptWithSelectedProvider = false;
      }
    }

    /// <summary>
    /// Overwrites, rather than adds to, each provider's totals. For example, 12 MTD plus 5
    /// scheduled patients seen gives a total of 17.
    /// </summary>
    private void SetProviderTotals()
    { 
      foreach (ProviderData provData in m_databaseData.m_allProviders.m_providerCollection)
      {
        provData.TotalProviderPatientsSeen = provData.MTD_providerPatientsSeen + provData.scheduledProviderPatientsSeen;
        provData.TotalProviderNewPatients = provData.scheduledProviderNewPatients + provData.MTD_providerNewPatients;
      }
    }

    //This sets totals back to Patient, Dentist or Mktg columns 
    //for appts and prior appts based on the PATIENTS FirstVisit Date. Convert from Patient to Provider columns
    private void SetReferralActs(PatientData patData)
    {
      ProviderData provData = null;
      EntityCollection<ReferralActsRec> ReferralByActs = null;
      ReferralActsRec refActRec = null;
      bool recordByPerson = false;
      
      if (patData.m_patientRecord != null)
      {
        // if this patient is NEW, or has no First visit date
        if (patData.m_IsNewPatient || patData.m_patientRecord.FirstVisit == DateTime.MinValue)
        {
          //get the data that is in database for Referared By Acts using Pats Id
          ReferralByActs = ReferralActsRec.LoadAllForPatientByType( patData.m_patientRecord.PatientId, EProviderReferralType.By);

          //MTD and First Visit is this month - add to this provider
          if (patData.m_patientRecord != null && m_databaseData.m_filterOptions.IsProviderSelected(patData.m_patientRecord.PrimProviderId))
          {
            provData = m_databaseData.m_allProviders.m_providerCollection[patData.m_patientRecord.PrimProviderId];
            // A first visit of DateTime.MinValue passes this window and the scheduled and today
            // windows too. Such a patient can be credited in all three if it has appointments in
            // each.
            if ((patData.m_patientRecord.FirstVisit >= m_databaseData.m_firstDayOfThisMonth && patData.m_patientRecord.FirstVisit <= m_databaseData.m_huddleDate) || patData.m_patientRecord.FirstVisit == DateTime.MinValue)
            {
              // GetReferralByAct returns the same act on each call for this collection, so the
              // source is the same in every window.
              if (patData.m_hasApptMTD && GetReferralByAct(ReferralByActs, patData.m_patientRecord.FirstVisit, out refActRec, out recordByPerson) && refActRec != null)
              {
                if (refActRec.ByType == EReferralType.ByPatient)
                {
                  provData.MTD_providerNewPatientsReferredBYPatient++;
                  provData.MTD_providerNewPatientsReferredBYAll++;
                }
                else if (refActRec.ByType == EReferralType.ByOther)
                {
                  provData.MTD_providerNewPatientsReferredBYAll++;

                  if (recordByPerson)
                    provData.MTD_providerNewPatientsReferredBYDrPerson++;
                  else
                    provData.MTD_providerNewPatientsReferredBYMarketing++;
                }
              }
            }
          }

          //FirstVisit is scheduled SCHEDULED this month - scheduled -add to this provider
          if (patData.m_patientRecord != null && m_databaseData.m_filterOptions.IsProviderSelected(patData.m_patientRecord.PrimProviderId))
          {
            provData = m_databaseData.m_allProviders.m_providerCollection[patData.m_patientRecord.PrimProviderId];
            if ((patData.m_patientRecord.FirstVisit > m_databaseData.m_huddleDate && patData.m_patientRecord.FirstVisit <= m_databaseData.m_LastDayOfThisMonth) || patData.m_patientRecord.FirstVisit == DateTime.MinValue)
            {
              if (patData.m_hasScheduledAppt && GetReferralByAct(ReferralByActs, patData.m_patientRecord.FirstVisit, out refActRec, out recordByPerson) && refActRec != null)
              {
                if (refActRec.ByType == EReferralType.ByPatient)
                {
                  provData.scheduledProviderNewPatientsReferredBYPatient++;
                  provData.scheduledProviderNewPatientsReferredBYAll++;
                }
                else if (refActRec.ByType == EReferralType.ByOther)
                {
                  provData.scheduledProviderNewPatientsReferredBYAll++;
                  if (recordByPerson)
                    provData.scheduledProviderNewPatientsReferredBYDrPerson++;
                  else
                    provData.scheduledProviderNewPatientsReferredBYMarketing++;
                }
              }
            }
          }

          //FirstVisit is on prevday prevday - add to this provider
          if (patData.m_patientRecord != null && m_databaseData.m_filterOptions.IsProviderSelected(patData.m_patientRecord.PrimProviderId))
          {
            provData = m_databaseData.m_allProviders.m_providerCollection[patData.m_patientRecord.PrimProviderId];
            // The prior-day window has no DateTime.MinValue case, so patients without a first
            // visit are never credited here.
            if (patData.m_patientRecord.FirstVisit == m_databaseData.m_priorDate && patData.HasApptOnPrevDay)
            {
              if (GetReferralByAct(ReferralByActs, patData.m_patientRecord.FirstVisit, out refActRec, out recordByPerson) && refActRec != null)
              {
                if (refActRec.ByType == EReferralType.ByPatient)
                {
                  provData.prevDayProviderNewPatientsReferredBYPatient++;
                  provData.prevDayProviderNewPatientsReferredBYAll++;
                }
                else if (refActRec.ByType == EReferralType.ByOther)
                {
                  provData.prevDayProviderNewPatientsReferredBYAll++;
                  if (recordByPerson)
                    provData.prevDayProviderNewPatientsReferredBYDrPerson++;
                  else
                    provData.prevDayProviderNewPatientsReferredBYMarketing++;
                }
              }
            }
          }

          //FirstVisit is on TODAY - today - add to this provider
          if (patData.m_patientRecord != null && m_databaseData.m_filterOptions.IsProviderSelected(patData.m_patientRecord.PrimProviderId))
          {
            provData = m_databaseData.m_allProviders.m_providerCollection[patData.m_patientRecord.PrimProviderId];
            if ((patData.m_patientRecord.FirstVisit == m_databaseData.m_huddleDate  || patData.m_patientRecord.FirstVisit == DateTime.MinValue) && 
              patData.m_hasApptForToday && GetReferralByAct(ReferralByActs, patData.m_patientRecord.FirstVisit, out refActRec, out recordByPerson) && refActRec != null)
            {
              if (refActRec.ByType == EReferralType.ByPatient)
              {
                provData.todayProviderNewPatientsReferredBYPatient++;
                provData.todayProviderNewPatientsReferredBYAll++;
              }
              else if (refActRec.ByType == EReferralType.ByOther)
              {
                provData.todayProviderNewPatientsReferredBYAll++;
                if (recordByPerson)
                  provData.todayProviderNewPatientsReferredBYDrPerson++;
                else
                  provData.todayProviderNewPatientsReferredBYMarketing++;
              }
            }
          }
        } // end is new
      } 
      else if (patData.m_patientRecord == null && patData.ApptDataList != null && patData.ApptDataList.Count > 0 && 
      m_databaseData.m_filterOptions.IsProviderSelected(patData.ApptDataList[0].m_appointmentRecord.ProviderId) && patData.ApptDataList[0].m_appointmentRecord.ReferralId != 0)
      { //off date, no patient record, referral from appointment record
        provData = m_databaseData.m_allProviders.m_providerCollection[patData.ApptDataList[0].m_appointmentRecord.ProviderId];
        
        // RefByType 1 looks up the referral to choose DrPerson or Marketing, 0 credits the patient
        // source, and any other value adds nothing.
        if (patData.ApptDataList[0].m_appointmentRecord.RefByType == 1)
        { //referred by institution
          // The referral is loaded by id, and nothing is credited if the loaded record has a
          // ReferralId of 0.
          ReferralRec referralRec = new ReferralRec(patData.ApptDataList[0].m_appointmentRecord.ReferralId);
          if (referralRec != null && referralRec.ReferralId != 0)
          {
            if (!referralRec.IsNonPerson)
              recordByPerson = true;

            // The four window checks are independent, so one entry can be credited in several
            // windows.
            if (patData.m_hasApptMTD)
            {
              provData.MTD_providerNewPatientsReferredBYAll++;
              if (recordByPerson)
                provData.MTD_providerNewPatientsReferredBYDrPerson++;
              else
                provData.MTD_providerNewPatientsReferredBYMarketing++;
            }

            if (patData.m_hasScheduledAppt)
            {
              provData.scheduledProviderNewPatientsReferredBYAll++;
              if (recordByPerson)
                provData.scheduledProviderNewPatientsReferredBYDrPerson++;
              else
                provData.scheduledProviderNewPatientsReferredBYMarketing++;
            }

            if (patData.HasApptOnPrevDay)
            {
              provData.prevDayProviderNewPatientsReferredBYAll++;
              if (recordByPerson)
                provData.prevDayProviderNewPatientsReferredBYDrPerson++;
              else
                provData.prevDayProviderNewPatientsReferredBYMarketing++;
            }

            if (patData.m_hasApptForToday)
            {
              provData.todayProviderNewPatientsReferredBYAll++;
              if (recordByPerson)
                provData.todayProviderNewPatientsReferredBYDrPerson++;
              else
                provData.todayProviderNewPatientsReferredBYMarketing++;
            }
          }
        }
        else if (patData.ApptDataList[0].m_appointmentRecord.RefByType == 0)
        { //referred by patient
          if (patData.m_hasApptMTD)
          {
            provData.MTD_providerNewPatientsReferredBYPatient++;
            provData.MTD_providerNewPatientsReferredBYAll++;
          }

          if (patData.m_hasScheduledAppt)
          {
            provData.scheduledProviderNewPatientsReferredBYPatient++;
            provData.scheduledProviderNewPatientsReferredBYAll++;
          }

          if (patData.HasApptOnPrevDay)
          {
            provData.prevDayProviderNewPatientsReferredBYPatient++;
            provData.prevDayProviderNewPatientsReferredBYAll++;
          }

          if (patData.m_hasApptForToday)
          {
            provData.todayProviderNewPatientsReferredBYPatient++;
            provData.todayProviderNewPatientsReferredBYAll++;
          }
        }
      }
    }

    //gets most recent visit date for ALL referral to acts. Has to be LESS than or EQUAL to tomorow
    private DateTime GetMostRecentReferredToDate(EntityCollection<ReferralActsRec> ReferralToActs)
    {
      DateTime mostRecentReferredDate = DateTime.MinValue;
      foreach (ReferralActsRec refToAct in ReferralToActs)
      {
        if (refToAct.RefActDate > mostRecentReferredDate && refToAct.RefActDate <= m_databaseData.m_tomorrowDate)
          mostRecentReferredDate = refToAct.RefActDate;
      }
      return mostRecentReferredDate;
    }

    //sets a marker object in patientData for referred to records
    private void SetReferredTOActs(PatientData patData, ApptRecord apptRecord)
    {
      DateTime mostRecentDate = DateTime.MinValue;

      if (patData != null && patData.m_patientRecord != null && m_databaseData.m_filterOptions.IsProviderSelected(apptRecord.ProviderId))
      {
        EntityCollection<ReferralActsRec> ReferralToActs = ReferralActsRec.LoadAllForPatientByType(patData.m_patientRecord.PatientId, EProviderReferralType.To);

        //Get most recent visit date for ALL referral to acts, Has to be LESS than or EQUAL to tomorow
        mostRecentDate = GetMostRecentReferredToDate( ReferralToActs );

        foreach (ReferralActsRec refToAct in ReferralToActs)
        {
          // This test does not depend on refToAct, so either every act in the collection is
          // processed or none is.
          if (mostRecentDate == patData.m_patientRecord.LastVisit)
          {
            string refProvider = string.Empty;
            int refProvId = 0;
            string descriptionText = string.Empty;

            // get referral provider
            TxReferralRecord refProvRec = null;
            bool found = false;

            for (int j = 0; j < m_databaseData.Referral_ToRecords.Count && !found; j++)
            {
              refProvRec = m_databaseData.Referral_ToRecords[j];
              if (refProvRec.ReferralId == refToAct.ReferralId)
              {
                refProvId = refProvRec.ReferralId;
                found = true;
                // A middle initial gives 'First M. Last', otherwise 'First Last'.
                if (refProvRec.MI.Length > 0)
                  refProvider += refProvRec.FirstName + " " + refProvRec.MI + ". " + refProvRec.LastName;
                else
                  refProvider += refProvRec.FirstName + " " + refProvRec.LastName;
              }
            }
            if (found && refProvId != 0)
            {
              // get provider description
              ReferralSpecialtyRecord refProvDescRec = null;

              found = false;

              for (int j = 0; j < m_databaseData.ReferProviderDescriptionRecords.Count && !found; j++)
              {
                refProvDescRec = m_databaseData.ReferProviderDescriptionRecords[j];
                if (refProvId == refProvDescRec.ReferralId)
                {
                  // If no specialty record matches, the description stays empty and the act is
                  // still stored.
                  descriptionText = refProvDescRec.Description;
                  found = true;
                }
              }

              patData.AddReferredToRecord( refToAct, refProvider, descriptionText );
            }
          }
        }
      }
    }

    //finds the earliest referred by act, lowest id on equal dates
    private bool GetReferralByAct(EntityCollection<ReferralActsRec> ReferralByActs, DateTime FirstVisitDate, out ReferralActsRec recordFound, out bool byPerson)
    {
      bool isRecordFound = false;
      int j = 0;
      ReferralActsRec referralByAct = null;
      recordFound = null;
      byPerson = false;

      DateTime lessThanVisitDate = DateTime.MaxValue;
      int lesserId = int.MaxValue;

      for (j = 0; j < ReferralByActs.Count; j++)
      {
        referralByAct = ReferralByActs[j];

        if (lessThanVisitDate > referralByAct.RefActDate)
        {
          lessThanVisitDate = referralByAct.RefActDate;
          isRecordFound = true;
          recordFound = referralByAct;
          lesserId = referralByAct.RefActsId;
        }
        else if (lessThanVisitDate == referralByAct.RefActDate && lesserId > referralByAct.RefActsId)
        {
          lesserId = referralByAct.RefActsId;
          isRecordFound = true;
          recordFound = referralByAct;
        }
      }

      // This loads the referral record each time it is called.
      if (recordFound != null && new ReferralRec(recordFound.ReferralId).IsNonPerson == false)
        byPerson = true;
      return isRecordFound;
    }

    /// <summary>
    /// Stops at the first act dated on or before the first visit, or at the first act of all when
    /// the first visit is DateTime.MinValue. It returns false if there is no such act, or if that
    /// act's ByType differs from refType. byPerson reflects that act even when false is returned.
    /// </summary>
    private bool ReferralByActInCollection(EntityCollection<ReferralActsRec> ReferralByActs, DateTime FirstVisitDate, EReferralType refType, out bool byPerson)
    {
      bool        isRecordFound = false;
      int         j = 0;
      ReferralActsRec referralByAct = null;

      byPerson = false;

      for (j = 0; j < ReferralByActs.Count && !isRecordFound; j++)
      {
        referralByAct = ReferralByActs[j];
        // first visit date less than or equal to visit date
        if (referralByAct.RefActDate <= FirstVisitDate || FirstVisitDate == DateTime.MinValue)
        { // second condition covers the case where we have no completed treatment yet
          isRecordFound = true;
          if (new ReferralRec( referralByAct.ReferralId ).IsNonPerson == false)
            byPerson = true;
        }
      }
      // referralByAct here is the act that stopped the loop, because the loop ends right after a
      // match.
      if ((isRecordFound == true && referralByAct.ByType != refType)) // if it is false dont change the type
      {
        isRecordFound = false;
      }

      return isRecordFound;
    }

    //For patients Scheduled today or tomorrow
    public bool SetAllPatientsSummaryInfo()
    {
      bool                        badResult = false;

      try
      {
        foreach (PatientData patData in m_patientDataCollection)
        {
          if (patData.m_hasApptForToday || patData.m_hasApptForTomorrow)
          {
            patData.SetPatientSummaryInfo( m_databaseData );
          }
        }
      }
      catch (Exception ex)
      {
        // The first exception ends the loop. Patients already processed keep their summaries, and
        // the rest get none.
        System.Windows.Forms.MessageBox.Show( ex.Message );
        badResult = true;
      }
      return badResult;
    }
  }
  #endregion
}
