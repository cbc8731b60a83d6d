/*
 * Collects one provider's figures for the daily huddle report. A ProviderData is built from a
 * provider record and the shared DatabaseData, which supplies the huddle, prior, tomorrow and
 * month-boundary dates and the filter options. The constructor starts every counter at zero and
 * builds the provider's ProviderSchedule. Callers then feed it appointment records through
 * AddAppointment and dated amounts through AddProductionAmount, and call CalculateProviderData to
 * turn the schedule's available and scheduled times into unfilled hours. Total and percent
 * properties are worked out again on each read from the accumulated values, and
 * ProviderDataCollection looks the objects up by provider id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Rallato.PORep.Practice;

namespace RptDailyHuddle
    {
    /// <summary>
    /// In the production and unfilled-hour code, prevDay means the prior date, today the huddle
    /// date, MTD the first of the month up to the day before the huddle date, and scheduled the
    /// huddle date through the last day of the month.
    /// </summary>
    public class ProviderData
        {
        /// <summary>
        /// Supplies ProviderId, ProviderName and the Inactive flag; those getters and
        /// CalculateProviderData read it directly.
        /// </summary>
        private ProviderRecord m_providerRecord;
        /// <summary>
        /// Grows by one AppointmentData per AddAppointment call, in call order.
        /// </summary>
        private List<AppointmentData> m_Appointments;
        private DatabaseData m_databaseData;
        /// <summary>
        /// Stays null until the GoalRec setter is called; GoalRecAmount reads that as a zero goal.
        /// </summary>
        private Rallato.PORep.Production.GoalsRecord m_goalRec;

        public bool ProviderIsDentist { get; private set; }

        /// <summary>
        /// Sum of AddProductionAmount amounts dated exactly on the prior date.
        /// </summary>
        public decimal     m_prevDayProviderProduction;
        /// <summary>
        /// Sum of AddProductionAmount amounts in the MTD window; TotalProviderProduction adds
        /// booked appointment production to it.
        /// </summary>
        public decimal m_MTD_ProviderProduction;

        public decimal prevDayProviderPatientsSeen { get; set; }
        public decimal todayProviderPatientsSeen { get; set; }
        public decimal MTD_providerPatientsSeen { get; set; }
        public decimal scheduledProviderPatientsSeen { get; set; }
        public decimal TotalProviderPatientsSeen { get; set; }

        public decimal    prevDayProviderNewPatients { get; set; }
        public decimal todayProviderNewPatients { get; set; }
        public decimal MTD_providerNewPatients { get; set; }
        public decimal scheduledProviderNewPatients { get; set; }
        public decimal TotalProviderNewPatients { get; set; }

        /// <summary>
        /// Sum of appointment amounts on the huddle date, broken appointments included.
        /// </summary>
        public decimal m_todaysApptProviderProduction { get; private set; }
        /// <summary>
        /// Sum of non-broken appointment amounts from the huddle date through the last day of the
        /// month.
        /// </summary>
        public decimal m_scheduledApptProviderProduction { get; private set; }



        public decimal    prevDayProviderNewPatientsReferredBYPatient { get; set; }
        public decimal todayProviderNewPatientsReferredBYPatient { get; set; }
        public decimal MTD_providerNewPatientsReferredBYPatient { get; set; }
        public decimal scheduledProviderNewPatientsReferredBYPatient { get; set; }

        public decimal prevDayProviderNewPatientsReferredBYDrOther { get; set; }
        public decimal todayProviderNewPatientsReferredBYDrOther { get; set; }
        public decimal MTD_providerNewPatientsReferredBYDrOther { get; set; }
        public decimal scheduledProviderNewPatientsReferredBYDrOther { get; set; }

        public decimal prevDayProviderNewPatientsReferredBYDrPerson { get; set; }
        public decimal todayProviderNewPatientsReferredBYDrPerson { get; set; }
        public decimal MTD_providerNewPatientsReferredBYDrPerson { get; set; }
        public decimal scheduledProviderNewPatientsReferredBYDrPerson { get; set; }

        public decimal prevDayProviderNewPatientsReferredBYMarketing { get; set; }
        public decimal todayProviderNewPatientsReferredBYMarketing { get; set; }
        public decimal MTD_providerNewPatientsReferredBYMarketing { get; set; }
        public decimal scheduledProviderNewPatientsReferredBYMarketing { get; set; }

        public decimal prevDayProviderNewPatientsReferredBYAll { get; set; }
        public decimal todayProviderNewPatientsReferredBYAll { get; set; }
        public decimal MTD_providerNewPatientsReferredBYAll { get; set; }
        public decimal scheduledProviderNewPatientsReferredBYAll { get; set; }

        public int    prevDayProviderBrokenAppointments { get; set; }
        public int todayProviderBrokenAppointments { get; set; }
        public int MTD_ProviderBrokenAppointments { get; set; }
        public int scheduledProviderBrokenAppointments { get; set; }
        public int totalProviderBrokenAppointments { get; set; }

        /// <summary>
        /// These private setters are written only by the constructor and CalculateProviderData, so
        /// an inactive provider keeps zero unfilled hours.
        /// </summary>
        public decimal prevDayProviderUnfilledHours { get; private set; }
        public decimal todayProviderUnfilledHours { get; private set; }
        public decimal MTD_providerUnfilledHours { get; private set; }
        public decimal scheduledProviderUnfilledHours { get; private set; }
        public decimal totalProviderUnfilledHours { get; private set; }

        public int NumUnschedAppointments;
        public int NumASAP_Appointments;

        public bool TMPpatientHasPrevDayApptWithSelectedProvider;
        public bool TMPpatientHasTodayApptWithSelectedProvider;
        public bool TMPpatientHasMTD_ApptWithSelectedProvider;
        public bool TMPpatientHasScheduledApptWithSelectedProvider;

        /// <summary>
        /// Built once at construction; CalculateProviderData and the MTD time properties read its
        /// time totals.
        /// </summary>
        private ProviderSchedule m_provSchedule;

        public ProviderData(DatabaseData databaseData, ProviderRecord record, bool isDentist)
            {
            m_providerRecord = record;
            m_databaseData = databaseData;
            m_Appointments = new List<AppointmentData>();
            ProviderIsDentist = isDentist;

            prevDayProviderPatientsSeen = 0M;
            todayProviderPatientsSeen = 0M;
            MTD_providerPatientsSeen = 0M;
            scheduledProviderPatientsSeen = 0M;
            TotalProviderPatientsSeen = 0M;

            prevDayProviderNewPatients = 0M;
            todayProviderNewPatients = 0M;
            MTD_providerNewPatients = 0M;
            scheduledProviderNewPatients = 0M;
            TotalProviderNewPatients = 0M;


            m_prevDayProviderProduction = 0M;
            m_MTD_ProviderProduction = 0M;
            m_todaysApptProviderProduction = 0M;
            m_scheduledApptProviderProduction = 0M;

            prevDayProviderNewPatientsReferredBYPatient = 0M; ;
            todayProviderNewPatientsReferredBYPatient = 0M;
            MTD_providerNewPatientsReferredBYPatient = 0M;
            scheduledProviderNewPatientsReferredBYPatient = 0M;


            prevDayProviderNewPatientsReferredBYDrOther = 0M; ;
            todayProviderNewPatientsReferredBYDrOther = 0M;
            MTD_providerNewPatientsReferredBYDrOther = 0M;
            scheduledProviderNewPatientsReferredBYDrOther = 0M;


            prevDayProviderNewPatientsReferredBYMarketing = 0M; ;
            todayProviderNewPatientsReferredBYMarketing = 0M;
            MTD_providerNewPatientsReferredBYMarketing = 0M;
            scheduledProviderNewPatientsReferredBYMarketing = 0M;


            prevDayProviderNewPatientsReferredBYAll = 0M; ;
            todayProviderNewPatientsReferredBYAll = 0M;
            MTD_providerNewPatientsReferredBYAll = 0M;
            scheduledProviderNewPatientsReferredBYAll = 0M;

            prevDayProviderBrokenAppointments = 0;
            todayProviderBrokenAppointments = 0;
            MTD_ProviderBrokenAppointments = 0;
            scheduledProviderBrokenAppointments = 0;
            totalProviderBrokenAppointments = 0;

            prevDayProviderUnfilledHours = 0M;
            todayProviderUnfilledHours = 0M;
            MTD_providerUnfilledHours = 0M;
            scheduledProviderUnfilledHours = 0M;
            totalProviderUnfilledHours = 0M;

            NumUnschedAppointments = 0;
            NumASAP_Appointments = 0;

            TMPpatientHasPrevDayApptWithSelectedProvider = false;
            TMPpatientHasTodayApptWithSelectedProvider = false;
            TMPpatientHasMTD_ApptWithSelectedProvider = false;
            TMPpatientHasScheduledApptWithSelectedProvider = false;

            m_goalRec = null;
            LoadProviderSchedule();
            }

        /// <summary>
        /// Needs m_providerRecord already assigned, because the schedule is looked up by
        /// ProviderId, so the constructor calls it last.
        /// </summary>
        private void LoadProviderSchedule()
            {
            //if we can't get a provider object then there is no need to try and load
            //the provider schedule ... we can't tell which pro it belongs to
            if (m_providerRecord != null )
                {
                // m_databaseData is passed along so the schedule can use the same shared data as
                // the report.
                m_provSchedule = new ProviderSchedule(this.ProviderId, m_databaseData);
                } 
            }

        

        public string  ProviderId {  get  { return m_providerRecord.ProviderId;  } }
        public string ProviderName { get { return m_providerRecord.Name_FML; } }

        /// <summary>
        /// Each window's unfilled hours are available time minus scheduled time, divided by 60,
        /// rounded to two places and floored at zero.
        /// </summary>
        public void CalculateProviderData()
            {
            if (m_providerRecord.Inactive == false)
                {
                #region CALCULATE UNFILLED PROVIDER HOURS
                //PREVIOUS DAY UNFILLED HRS CALCULATION
                prevDayProviderUnfilledHours = (m_provSchedule.prevDayProviderAvailableTime - m_provSchedule.prevDayProviderScheduledTime) / 60;
                // Rounding is done before the zero check, e.g. available 500 and scheduled 375
                // give 125 / 60 = 2.0833, stored as 2.08.
                prevDayProviderUnfilledHours = decimal.Round(prevDayProviderUnfilledHours,2, MidpointRounding.AwayFromZero);
                // When more time is booked than is available, the difference is negative, and it
                // is shown as zero open hours instead.
                if (prevDayProviderUnfilledHours < 0)
                    {
                    prevDayProviderUnfilledHours = 0;
                    }
                
                //TODAY UNFILLED HRS CALCULATION
                todayProviderUnfilledHours = (m_provSchedule.todayProviderAvailableTime - m_provSchedule.todayProviderScheduledTime) / 60;
                todayProviderUnfilledHours = decimal.Round(todayProviderUnfilledHours, 2, MidpointRounding.AwayFromZero);
                if (todayProviderUnfilledHours < 0)
                    {
                    todayProviderUnfilledHours = 0;
                    }

                //MTD UNFILLED HRS CALCULATION
                MTD_providerUnfilledHours = (MTD_providerAvailableTime - MTD_providerScheduledTime) / 60;
                MTD_providerUnfilledHours = decimal.Round(MTD_providerUnfilledHours, 2, MidpointRounding.AwayFromZero);
                if (MTD_providerUnfilledHours < 0)
                    {
                    MTD_providerUnfilledHours = 0;
                    }

                //SCHEDULED UNFILLED HRS CALCULATION
                scheduledProviderUnfilledHours = (m_provSchedule.scheduledProviderAvailableTime - m_provSchedule.scheduledProviderScheduledTime) / 60;
                scheduledProviderUnfilledHours = decimal.Round(scheduledProviderUnfilledHours, 2, MidpointRounding.AwayFromZero);
                if (scheduledProviderUnfilledHours < 0)
                    {
                    scheduledProviderUnfilledHours = 0;
                    }

                //TOTAL UNFILLED HRS CALCULATION
                totalProviderUnfilledHours = MTD_providerUnfilledHours + scheduledProviderUnfilledHours;
                #endregion
                }
            }

        /// <summary>
        /// Records one appointment for this provider and adds its amount to today's and booked
        /// production as its date and status allow.
        /// </summary>
        public void AddAppointment(Rallato.PORep.Production.ApptRecord apptRecord, int newPatientID)
            {
            // Both flags stay false unless the date test and the matching filter selection below
            // pass.
            bool showAppointmentNote = false;
            bool showAlertOnLabCase = false;

            //  only appts for today or tomorrow could have app. notes or Lab Cases 
            if (apptRecord.Date == m_databaseData.m_huddleDate || apptRecord.Date == m_databaseData.m_tomorrowDate)
                {
                //if it is applicable to show lab case and note
                if(m_databaseData.m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithAppointmentNote) == true )
                    {
                    showAppointmentNote = true;
                    }
                if( m_databaseData.m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithLabCase) == true )
                    {
                    showAlertOnLabCase = true;
                    }
                }

            // The appointment also receives the report's sort options, so each AppointmentData is
            // built with the current filter settings.
            AppointmentData appt = new AppointmentData(apptRecord, m_databaseData.m_filterOptions.SortOptions, showAppointmentNote, showAlertOnLabCase );
            m_Appointments.Add(appt);

            // Counts the amount whatever the status, so a broken appointment on the huddle date
            // still adds to today's production.
            if (apptRecord.Date == m_databaseData.m_huddleDate)
                {
                m_todaysApptProviderProduction += apptRecord.Amount;
                }

            //is it scheduled from the huddle date through the last day of the month?
            if (apptRecord.Status != (short)Rallato.Common.Appointment.EAppointmentStatus.Broken  &&
                apptRecord.Date >= m_databaseData.m_huddleDate  &&
                apptRecord.Date <= m_databaseData.m_LastDayOfThisMonth )
                {
                m_scheduledApptProviderProduction += apptRecord.Amount;
                }
            }

        /// <summary>
        /// This adds MTD production before the huddle date to booked production from the huddle
        /// date on, so the huddle date is counted once, through its appointments.
        /// </summary>
        public decimal TotalProviderProduction
            {
            get
                {
                // For example, 10,000 already produced this month before the huddle date plus
                // 4,000 booked through month end gives 14,000.
                return m_MTD_ProviderProduction + m_scheduledApptProviderProduction;
                }
            }

        /// <summary>
        /// One amount can land in both windows, or in neither when it is dated before the month or
        /// on or after the huddle date.
        /// </summary>
        public void AddProductionAmount(DateTime recordDate, decimal amount)
            {
            // With the huddle on the 15th and the prior date the 14th, an amount dated the 14th
            // adds to both the previous-day and the MTD sums; with the huddle on the 1st the MTD
            // window is empty and only the previous-day sum can grow.
            if (recordDate == m_databaseData.m_priorDate)
                {
                m_prevDayProviderProduction += amount;
                }

            // The MTD window runs from the first of the month up to the day before the huddle
            // date; the huddle date on is booked production.
            if (recordDate >= m_databaseData.m_firstDayOfThisMonth && recordDate < m_databaseData.m_huddleDate)
                {
                m_MTD_ProviderProduction += amount;
                }
            }

        /// <summary>
        /// Write-only; the goal record is read back only through GoalRecAmount.
        /// </summary>
        public Rallato.PORep.Production.GoalsRecord GoalRec
            {
            set { m_goalRec = value; }
            }

        /// <summary>
        /// Returns the goal record's Begbalance, or 0 when no goal record was set.
        /// </summary>
        public decimal GoalRecAmount
            {
            get 
                {
                decimal retAmount = 0M;
                if (m_goalRec != null)
                    retAmount = m_goalRec.Begbalance;

                return retAmount;
                }
            }

        /// <summary>
        /// Passes through to the schedule; the MTD unfilled-hours step reads this value and the
        /// scheduled time below.
        /// </summary>
        public decimal MTD_providerAvailableTime
            {
            get
                {
                return m_provSchedule.MTD_providerAvailableTime;
                }
            }

        public decimal MTD_providerScheduledTime
            {
            get 
                {
                return m_provSchedule.MTD_ProviderScheduledTime;
                }
            }

        /// <summary>
        /// These totals join the MTD and scheduled referral counts on each read; the counts
        /// themselves are set by callers.
        /// </summary>
        public decimal TotalProviderNewPatientsReferredBYPatient
            {
            get { return scheduledProviderNewPatientsReferredBYPatient + MTD_providerNewPatientsReferredBYPatient; }
            }

        public decimal TotalProviderNewPatientsReferredBYDrOther
            {
            get { return scheduledProviderNewPatientsReferredBYDrOther + MTD_providerNewPatientsReferredBYDrOther; }
            }
        public decimal TotalProviderNewPatientsReferredBYDrPerson
            {
            get { return scheduledProviderNewPatientsReferredBYDrPerson + MTD_providerNewPatientsReferredBYDrPerson; }
            }
        public decimal TotalProviderNewPatientsReferredBYMarketing
            {
            get { return scheduledProviderNewPatientsReferredBYMarketing + MTD_providerNewPatientsReferredBYMarketing; }
            }
        public decimal TotalProviderNewPatientsReferredBYAll
            {
            get { return scheduledProviderNewPatientsReferredBYAll + MTD_providerNewPatientsReferredBYAll; }
            }

        /// <summary>
        /// Every percent below uses TotalProviderNewPatients as the whole, and callers set that
        /// value apart from the referral counts.
        /// </summary>
        public decimal PercentTotalProviderNewPatients
            {
            // TotalProviderNewPatients is passed as both arguments to GetPercent.
            get { return m_databaseData.GetPercent(TotalProviderNewPatients, TotalProviderNewPatients); }
            }
        public decimal PercentProviderNewPatientsReferredBYPatient
            {
            get { return m_databaseData.GetPercent(TotalProviderNewPatientsReferredBYPatient, TotalProviderNewPatients); }
            }
        public decimal PercentProviderNewPatientsReferredBYDrOther
            {
            get { return m_databaseData.GetPercent(TotalProviderNewPatientsReferredBYDrOther, TotalProviderNewPatients); }
            }
        public decimal PercentProviderNewPatientsReferredBYDrPerson
            {
            get { return m_databaseData.GetPercent(TotalProviderNewPatientsReferredBYDrPerson, TotalProviderNewPatients); }
            }
        public decimal PercentProviderNewPatientsReferredBYMarketing
            {
            get { return m_databaseData.GetPercent(TotalProviderNewPatientsReferredBYMarketing, TotalProviderNewPatients); }
            }
        public decimal PercentProviderNewPatientsReferredBYAll
            {
            get { return m_databaseData.GetPercent(TotalProviderNewPatientsReferredBYAll, TotalProviderNewPatients); }
            }

        }

    /// <summary>
    /// Lets callers find a provider's data by provider id as well as by position; KeyedCollection
    /// throws ArgumentException when a second item with an id already present is added.
    /// </summary>
    public class ProviderDataCollection : KeyedCollection<string, ProviderData>
        {
        public ProviderDataCollection() { }

        /// <summary>
        /// The key comes from ProviderId, which reads the provider record, so items need a record
        /// to be added.
        /// </summary>
        protected override string GetKeyForItem(ProviderData item)
            {
            return item.ProviderId;
            }
        }
    }
