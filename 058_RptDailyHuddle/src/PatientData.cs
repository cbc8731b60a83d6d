/*
 * Gathers everything the daily huddle report needs about one patient and decides which report
 * sections that patient belongs in. A PatientData is built from a patient record, or from null for
 * a person known only from an appointment, and shares a DatabaseData that supplies the huddle,
 * prior-day, tomorrow and month-start dates, the filter options and the collection of all
 * patients. AddAppointment is called per appointment to set the per-date and new-patient flags.
 * SetPatientSummaryInfo then queries records and fills the m_Ta flags, which IncludePatientInRow
 * maps to report sections. The family logic reads other instances' appointment flags, so every
 * patient's appointments should be added before any summary is computed. Sorting goes through
 * CompareTo, driven by m_sortOption.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Shared.Nondb;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Finance;
using Rallato.PORep.HealthHistory;
using Rallato.PORep.Production;
using Rallato.PORep.Referral;
using Rallato.POAssist.Insurance;
using Rallato.Common.Claims;
using Rallato.Common.Patient;
using Rallato.Common;
using Rallato.POAssist.Finance;

namespace RptDailyHuddle
{

    /// <summary>
    /// Several members guard against a null m_patientRecord and fall back to appointment data,
    /// while others (AgingRecord, HasNoInsurance, MedicalAlertString, PatientNoteString and the
    /// Pay* properties) read the record or the payment agreement directly, so they need a patient
    /// record.
    /// </summary>
    public class PatientData : IComparable<PatientData>
    {
        /// <summary>
        /// Null when the instance stands for someone known only from an appointment; the name,
        /// provider and flags then come from the first appointment passed to AddAppointment.
        /// </summary>
        public PatientRecord m_patientRecord
        { get; private set; }
        /// <summary>
        /// Address and aging records are loaded lazily by the Address_rec and AgingRecord
        /// properties and then cached for the life of this object.
        /// </summary>
        AddressRecord m_addressRec;
        AgingRecord _agingRec;
        /// <summary>
        /// Filled lazily by ClaimRecords with the guarantor's claims whose status is not Deleted.
        /// </summary>
        EntityCollection<ClaimRecord> m_claimRecords;
        /// <summary>
        /// Guarantor-level alerts loaded by guarantor id; NumGuarAlerts counts only the financial
        /// alert types among them.
        /// </summary>
        EntityCollection<PatientAlertsRecord> m_guarAlertsRecords;
        EntityCollection<PatientAlertsRecord> m_patientAlertsRecords;

        /// <summary>
        /// Set by AddAppointment when any of the five window flags below becomes true, and set
        /// unconditionally for an appointment-only person.
        /// </summary>
        public bool m_IsNewPatient
        { get; private set; }
        public bool m_IsMTD_NewPatient
        { get; private set; }
        public bool m_IsPrevDay_NewPatient
        { get; private set; }
        public bool m_IsToday_NewPatient
        { get; private set; }
        public bool m_IsTomorrow_NewPatient
        { get; private set; }
        public bool m_IsScheduled_NewPatient
        { get; private set; }

        /// <summary>
        /// Narrower than m_IsNewPatient: SetPatientSummaryInfo sets it only from the today and
        /// tomorrow new-patient flags, and it drives the NewPatients section.
        /// </summary>
        public bool m_TaIsNewPatient
        { get; private set; }
        /// <summary>
        /// Becomes true on the first AddReferredToRecord call and is never cleared.
        /// </summary>
        public bool m_TaReferredTo
        { get; private set; }

        /// <summary>
        /// Overdue continuing-care records with no qualifying appointment, collected by
        /// PatientHasCCWithNoFutureAppointment, sorted, then joined into m_CCTypes.
        /// </summary>
        List<Rallato.PORep.RecallPendingRecord> m_ccPendingRecsNoFAppt;
        /// <summary>
        /// Family records loaded once by guarantor id inside HasFamilyMemberWithNoFutureAppt;
        /// m_familyList is instead built from the in-memory PatientData collection by
        /// PatientShouldIndicateOthers.
        /// </summary>
        EntityCollection<PatientRecord> m_familyECollection;
        List<PatientData> m_familyList;

  		public int m_numPatientsInFamily;   // How many active patients are in this family.
        public bool m_thisPatientShouldIndicateOthers;  // Patient with other Patient that has appointment.
        public int m_numSectionsPatIsListedOn;     // How many times the patient is listed on the report.
     	/// <summary>
     	/// Chooses the CompareTo rule: 0 compares names, 1 puts guarantors first and then earlier
     	/// birth dates, 2 compares today's earliest appointment time and then names, and any other
     	/// value compares provider id, then appointment time, then names.
     	/// </summary>
     	public int m_sortOption { get; set; }
        List<AppointmentData> m_ApptDataList;
    	public List<ReferredToData> m_referredToList;
        /// <summary>
        /// Shared report context; its huddle, prior, tomorrow and month-start dates and its filter
        /// options drive almost every flag computed here.
        /// </summary>
        DatabaseData m_databaseData;

      	public string m_patientName;
        /// <summary>
        /// Starts as the patient's primary provider, or the appointment's provider for an
        /// appointment-only person; the provider sort in CompareTo compares it as a string.
        /// </summary>
        public string provId;
        /// <summary>
        /// Written only through the HasApptOnPrevDay setter, which never lets it go from true back
        /// to false.
        /// </summary>
        bool m_hasApptOnPrevDay;
        public bool m_hasApptForToday;
        /// <summary>
        /// Copied from the huddle date in the constructor; GetPatientApptTime and GetEarlisetAppt
        /// match appointments against it.
        /// </summary>
        public DateTime m_TodaysDate;
        public bool m_hasApptForTomorrow;
        public bool m_hasApptMTD;
        public bool m_hasScheduledAppt;
        /// <summary>
        /// Each m_Ta flag below backs one report section in IncludePatientInRow; most are computed
        /// in SetPatientSummaryInfo.
        /// </summary>
        public bool m_TaHasAppointmentNote;
        public bool m_TaHasLabCase;
        public bool m_TaHasSelectedStatus;
        public bool m_TaHasApptType;
        public bool m_TaHasMissedAppointments;
        public bool m_TaHasMedicalAlerts;
        public bool m_TaHasPatientAlerts;
        public bool m_TaHasPatientNote;
        string m_TaPatientNote;		// Cache patient note. If change, will need to refresh whole report.
        public bool m_TaHasBirthdayInTimePeriod;
        public bool m_TaHasTreatmentPlan;
        /// <summary>
        /// Running sum of treatment-plan procedure amounts, added to in PatientHasTreatmentPlan.
        /// </summary>
        public decimal m_totalAmountTP_procedures;
        public bool m_TaHasUnscheduledOrBrokenAppointment;
        /// <summary>
        /// Count of appointments returned by the broken or unscheduled query, stored alongside the
        /// m_TaHasUnscheduledOrBrokenAppointment flag.
        /// </summary>
        public int m_numUnscheduledOrBrokenAppointments;
        public bool m_TaHasOverdueCCWithNoFutureAppointment;
        /// <summary>
        /// Comma-separated recall types of the overdue continuing-care records, built after they
        /// are sorted.
        /// </summary>
        public string m_CCTypes;
        public bool m_TaHasFamilyMemberWithNoFutureAppointment;
        public bool m_TaHasConsentDateOld;
        public bool m_TaHasQuestionnaireResponseOld;
        /// <summary>
        /// Set together with m_TaQuestionnaireFormName only when the latest response is older than
        /// the configured window.
        /// </summary>
        public DateTime m_TaQuestionnaireResponseDate;
        public string m_TaQuestionnaireFormName;
        public bool m_TaHasNoEmailAddress;
        public bool m_TaHasNoPhoneNum;
        public bool m_TaInsuranceNotEligible;
        /// <summary>
        /// Both dates are filled by reference by EligibilityStatus.IsPatientEligible; the
        /// expiration date is appended to the status text when it is later than MinValue.
        /// </summary>
        public DateTime m_requestedDate;
        public DateTime m_expirationDate;
        public EligibilityEnums.EligibilityCurrentStatus m_eligibilityStatus;
        public bool m_TaHasNoInsurance;
        public bool m_TaHasBalance;
        /// <summary>
        /// Filled only when the aging balance exceeds the filter threshold; otherwise it stays 0.
        /// </summary>
        public decimal m_TaTotalBalance;
        public DateTime m_LastPayment;
        public bool m_TaHasPaymentPastDue;
        /// <summary>
        /// Stays null for an appointment-only person, because it is built from the patient record's
        /// guarantor id.
        /// </summary>
        PaymentAgreement m_paymentAgreement;
        public bool m_TaHasGuarantorNote;
        public bool m_TaHasBillingType;
        /// <summary>
        /// Copied from the aging record whenever one exists for the guarantor, even when all
        /// billing types are selected.
        /// </summary>
        public int m_BillingType;


        /// <summary>
        /// Gives every field a neutral default first, so later steps can rely on false, zero, empty
        /// or MinValue values. The payment agreement and the name are then built from the patient
        /// record, and the alert collections are loaded last. Both alert loaders check for a null
        /// record themselves.
        /// </summary>
        public PatientData(PatientRecord patientRecord, DatabaseData databaseData)
        {
            m_databaseData = databaseData;
            m_patientRecord = patientRecord;
            m_addressRec = null;
            _agingRec = null;
            m_claimRecords = null;
            
            m_familyECollection = null;
            m_familyList = new List<PatientData>();
            m_ccPendingRecsNoFAppt = new List<Rallato.PORep.RecallPendingRecord>();
            m_numPatientsInFamily = 1;
            m_thisPatientShouldIndicateOthers = false;
            m_numSectionsPatIsListedOn = 0;
            provId = String.Empty;
            m_ApptDataList = new List<AppointmentData>();
            m_referredToList = new List<ReferredToData>();
            m_hasApptOnPrevDay = false;
            m_hasApptForToday = false;
            // Copied once here, so later changes to databaseData.m_huddleDate are not seen by
            // GetPatientApptTime or GetEarlisetAppt.
            m_TodaysDate = databaseData.m_huddleDate;
            m_hasApptForTomorrow = false;
            m_hasApptMTD = false;
            m_hasScheduledAppt = false;              
            m_IsNewPatient = false;
            m_IsMTD_NewPatient = false;
            m_IsPrevDay_NewPatient = false;
            m_IsToday_NewPatient = false;
            m_IsTomorrow_NewPatient = false;
            m_IsScheduled_NewPatient = false;
            m_TaHasAppointmentNote = false;
            m_TaHasLabCase = false;
            m_TaHasSelectedStatus = false;
            m_TaHasApptType = false;
            m_TaHasMissedAppointments = false;
            m_TaHasMedicalAlerts = false;
            m_TaHasPatientAlerts = false;
            m_TaHasPatientNote = false;
            m_TaPatientNote = String.Empty;
            m_TaHasBirthdayInTimePeriod = false;
            m_TaIsNewPatient = false;
            m_TaReferredTo = false;
            m_TaHasTreatmentPlan = false;
            m_totalAmountTP_procedures = 0.00M;
            m_TaHasUnscheduledOrBrokenAppointment = false;
            m_numUnscheduledOrBrokenAppointments = 0;
            m_TaHasOverdueCCWithNoFutureAppointment = false;
            m_CCTypes = String.Empty;
            m_TaHasFamilyMemberWithNoFutureAppointment = false;
            m_TaHasConsentDateOld = false;
            m_TaHasQuestionnaireResponseOld = false;
            m_TaQuestionnaireResponseDate = DateTime.MinValue;
            m_TaQuestionnaireFormName = String.Empty;
            m_TaHasNoEmailAddress = false;
            m_TaHasNoPhoneNum = false;
            m_TaInsuranceNotEligible = false;
            m_requestedDate = DateTime.MinValue;
            m_expirationDate = DateTime.MinValue;
            m_eligibilityStatus = EligibilityEnums.EligibilityCurrentStatus.None;
            m_TaHasNoInsurance = false;
            m_TaHasBalance = false;
            m_TaTotalBalance = 0.00M;
            m_LastPayment = DateTime.MinValue;
            m_TaHasPaymentPastDue = false;
            m_TaHasGuarantorNote = false;
            m_TaHasBillingType = false;
            m_BillingType = 0;
            m_sortOption = 0;
            
            m_paymentAgreement = null;
            if (patientRecord != null)
            {
                // Built with the guarantor id and the huddle date; PayAgreementBalance,
                // PayAgreementPastDueAmount, PayAgreementLastPayment and SetPatientSummaryInfo
                // dereference it.
                m_paymentAgreement = new PaymentAgreement(patientRecord.GuarantorId, m_databaseData.m_huddleDate);
            }

            if (m_patientRecord != null)
            {
                InitPatient();
            }

            LoadPatientAlerts();
            LoadFamilyAlerts();
        }


        /// <summary>
        /// Builds the display name from the middle and preferred name parts. For example,
        /// First/Middle/Last/Pref gives "First Middle. Last (Pref)"; with no middle name it gives
        /// "First Last (Pref)"; with neither it gives "First Last". A non-empty middle name is
        /// always followed by a period.
        /// </summary>
        void InitPatient()
        {
            provId = m_patientRecord.PrimProviderId;
			// Length checks mean the middle and preferred names must not be null here.
			if (m_patientRecord.MiddleName.Length < 1)
			{
				if (m_patientRecord.PreferredName.Length < 1)
				{
                    m_patientName = String.Format("{0} {1}", m_patientRecord.FirstName, m_patientRecord.LastName);
				}
				else
				{
                    m_patientName = String.Format("{0} {1} ({2})", m_patientRecord.FirstName, m_patientRecord.LastName, m_patientRecord.PreferredName);
				}
			}
			else
			{
				if (m_patientRecord.PreferredName.Length < 1)
				{
                    m_patientName = String.Format("{0} {1}. {2}", m_patientRecord.FirstName, m_patientRecord.MiddleName, m_patientRecord.LastName);
				}
				else
				{
					m_patientName = String.Format("{0} {1}. {2} ({3})", m_patientRecord.FirstName, m_patientRecord.MiddleName, m_patientRecord.LastName, m_patientRecord.PreferredName);
				}
			}
        }

        void LoadFamilyAlerts()
        {
            // A zero guarantor id is treated like a missing record: no query runs and
            // NumGuarAlerts reports 0.
            if ((m_patientRecord != null) && (m_patientRecord.GuarantorId != 0))
            {
                m_guarAlertsRecords = PatientAlertsRecord.LoadByGuarId(m_patientRecord.GuarantorId);
            }
            else
            {
                m_guarAlertsRecords = null;
            }
        }

        public int NumGuarAlerts
        {
            get
            {
                int num = 0;
                if (m_guarAlertsRecords != null)
                {
                    foreach (PatientAlertsRecord rec in m_guarAlertsRecords)
                    {
                        // Only FinancialWarning and FinancialTodo alerts are counted; other alert
                        // types loaded for the guarantor are ignored.
                        if ((rec.AlertType == EPatientAlertType.FinancialWarning) || (rec.AlertType == EPatientAlertType.FinancialTodo))
                        {
                            num++;
                        }
                    }
                }
                return num;
            }
        }

        void LoadPatientAlerts()
        {
            // The load is keyed by patient id, but it is still skipped when the guarantor id is 0,
            // leaving the collection null and NumPatientAlerts at 0.
            if ((m_patientRecord != null) && (m_patientRecord.GuarantorId != 0))
            {
                m_patientAlertsRecords = PatientAlertsRecord.LoadByPatId(m_patientRecord.PatientId);
            }
            else
            {
                m_patientAlertsRecords = null;
            }
        }

        public int NumPatientAlerts
        {
            get
            {
                int num = 0;
                if (m_patientAlertsRecords != null)
                {
                    // Unlike NumGuarAlerts, this counts every loaded patient alert, whatever its
                    // type.
                    num = m_patientAlertsRecords.Count;
                }
                return num;
            }
        }

        AddressRecord Address_rec
        {
            get
            {
                // An AddressId of 0 never loads, so the property keeps returning null and the
                // check runs again on each call.
                if ((m_addressRec == null) && (m_patientRecord != null) && (m_patientRecord.AddressId != 0))
                {
                    m_addressRec = new AddressRecord(m_patientRecord.AddressId);
                }
                return m_addressRec;
            }
        }

        AgingRecord AgingRecord        
        {
            get
            {
                // Loaded on first use by guarantor id; this dereferences m_patientRecord, so it
                // needs a patient record.
                if ( _agingRec == null )
                {
                    _agingRec = new AgingRecord( m_patientRecord.GuarantorId );
                }
                return _agingRec;
            }
        }
        
        public bool HasApptOnPrevDay
        {
            set
            {
                // Once true, later assignments are ignored: true then false leaves true. An
                // appointment seen earlier for the prior day therefore is not undone by a later
                // appointment on another date.
                if (m_hasApptOnPrevDay != true)
                {
                    m_hasApptOnPrevDay = value;
                }
            }

            get 
            {
                return m_hasApptOnPrevDay;
            }
        }

        public List<AppointmentData> ApptDataList
        {
            get
            {
                // Recreates the list if it was ever set to null, so callers always get a list to
                // iterate.
                if (m_ApptDataList == null)
                {
                    m_ApptDataList = new List<AppointmentData>();
                }
                return m_ApptDataList;
            }
        }

        public decimal PayAgreementBalance
        {
            get
            {
               // Reads the agreement built in the constructor, so it needs an instance made with a
               // patient record.
               return m_paymentAgreement.PayAgreementBalance;
            }
        }

        public decimal PayAgreementPastDueAmount
        {
            get
            {
                return m_paymentAgreement.PastDueAmount;
            }
        }

        public DateTime PayAgreementLastPayment
        {
            get
            {
                return m_paymentAgreement.LastPayment;
            }
        }

        public void AddAppointment(ApptRecord apptRec)
        {
            bool SummaryApptNote = false;
            bool SummaryLabCase = false;
	
			// The appointment-note and lab-case summaries are requested only for appointments on
			// the huddle day or the next day; for other dates both stay false.
			if ((apptRec.Date == m_databaseData.m_huddleDate) || (apptRec.Date == m_databaseData.m_tomorrowDate))
			{
				if (m_databaseData.m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithAppointmentNote))
				{
					SummaryApptNote = true;
				}
				if (m_databaseData.m_filterOptions.IsSelectionChecked(EHuddleSectionAndOrder.AppointmentsWithLabCase))
				{
					SummaryLabCase = true;
				}
			}

			// The AppointmentData is created before the null checks below; when apptRec is null,
			// neither branch runs and it is never added to the list.
			AppointmentData apptData = new AppointmentData(apptRec, m_databaseData.m_filterOptions.SortOptions, SummaryApptNote, SummaryLabCase);

            if ((apptRec != null) && (m_patientRecord != null))
            {
                m_ApptDataList.Add(apptData);

                // Each date window is tested independently, so one appointment can set several
                // flags. An appointment on the huddle day sets both today and month-to-date.
                if (apptRec.Date == m_databaseData.m_priorDate)
                {
                    HasApptOnPrevDay = true;
					
					// Both comparisons together mean the first visit falls on the prior date
					// itself. A MinValue first visit does not count here, unlike the today and
					// tomorrow checks below.
					if ((m_patientRecord.FirstVisit == apptRec.Date) && (m_patientRecord.FirstVisit == m_databaseData.m_priorDate))
					{
						m_IsPrevDay_NewPatient = true;
					}
                }
                if (apptRec.Date == m_databaseData.m_huddleDate)
                {
                    m_hasApptForToday = true;

					// A first visit equal to the appointment date, or a MinValue first visit,
					// marks the patient new for today.
					if (((m_patientRecord.FirstVisit == apptRec.Date) && (m_patientRecord.FirstVisit == m_databaseData.m_huddleDate)) || (m_patientRecord.FirstVisit == DateTime.MinValue))
					{
						m_IsToday_NewPatient = true;
					}
                }
                if (apptRec.Date == m_databaseData.m_tomorrowDate)
                {
                    m_hasApptForTomorrow = true;

					if (((m_patientRecord.FirstVisit == apptRec.Date) && (m_patientRecord.FirstVisit == m_databaseData.m_tomorrowDate)) || (m_patientRecord.FirstVisit == DateTime.MinValue))
					{
						m_IsTomorrow_NewPatient = true;
					}
                }
                // Inclusive range from the first of the month through the huddle day. For a huddle
                // on day 15, appointments on days 1 to 15 qualify and day 16 does not.
                if ((apptRec.Date >= m_databaseData.m_firstDayOfThisMonth) && (apptRec.Date <= m_databaseData.m_huddleDate))
                {
                    m_hasApptMTD = true;

					// A MinValue first visit, or a first visit between the first of the month and
					// the huddle day, makes the patient new month-to-date. The appointment date is
					// repeated in the else branch but is already known to be in range.
					if (m_patientRecord.FirstVisit == DateTime.MinValue)
					{
						m_IsMTD_NewPatient = true;
					}
					else if (((apptRec.Date >= m_databaseData.m_firstDayOfThisMonth) && (apptRec.Date <= m_databaseData.m_huddleDate)) && ((m_patientRecord.FirstVisit >= m_databaseData.m_firstDayOfThisMonth) && (m_patientRecord.FirstVisit <= m_databaseData.m_huddleDate)))
					{
						m_IsMTD_NewPatient = true;
					}
                }
                // Future appointments count as scheduled only when their month number matches the
                // huddle month. For a huddle on day 10, an appointment on day 20 of that month
                // counts and one early next month does not.
                if (apptRec.Date > m_databaseData.m_huddleDate)
                {
                    if (apptRec.Date.Month == m_databaseData.m_huddleDate.Month)
                    {
                        m_hasScheduledAppt = true;
                        
						if (m_patientRecord.FirstVisit == DateTime.MinValue)
						{
							m_IsScheduled_NewPatient = true;
						}
						else if ((m_patientRecord.FirstVisit.Month == m_databaseData.m_huddleDate.Month) && (m_patientRecord.FirstVisit > m_databaseData.m_huddleDate))
						{
							m_IsScheduled_NewPatient = true;
						}
                    }
                }
    
                // Once any window flag is set, the aggregate stays true for later appointments,
                // because this branch never clears it.
                if (m_IsMTD_NewPatient || m_IsPrevDay_NewPatient || m_IsToday_NewPatient || m_IsTomorrow_NewPatient || m_IsScheduled_NewPatient)
                {
                    m_IsNewPatient = true;
                }
            }
            else if (apptRec != null)
            {
                m_ApptDataList.Add(apptData);

                m_IsNewPatient = true;
                m_IsMTD_NewPatient = true;
                m_IsPrevDay_NewPatient = true;
                m_IsToday_NewPatient = true;
                m_IsTomorrow_NewPatient = true;
                m_IsScheduled_NewPatient = true;
                provId = apptRec.ProviderId;                
                if (apptRec.Date == m_databaseData.m_priorDate)
                {
                    HasApptOnPrevDay = true;
                }
                if (apptRec.Date == m_databaseData.m_huddleDate)
                {
                    // An appointment on the huddle day also counts as month-to-date here, but
                    // earlier days of the month are not checked in this branch.
                    m_hasApptForToday = true;
                    m_hasApptMTD = true;
                }
                if (apptRec.Date == m_databaseData.m_tomorrowDate)
                {
                    m_hasApptForTomorrow = true;
                }
                if (apptRec.Date > m_databaseData.m_huddleDate)
                {
                    if (apptRec.Date.Month == m_databaseData.m_huddleDate.Month)
                    {
                        m_hasScheduledAppt = true;
                    }
                }
                if ( apptData.m_appointmentRecord != null )
                {
                    // The name is rebuilt from the appointment's PatientName string each time an
                    // appointment is added; the last appointment added wins.
                    m_patientName = String.Empty;
                    char[] whiteSpace = new char[] { ' ' };
                    String[] names = apptData.m_appointmentRecord.PatientName.Split(whiteSpace);
					// Phone selections 0 through 4 are the same indices HasNoPhoneNumber pairs
					// with home, work, fax, pager and other. The flag is cleared only when index 0
					// alone is selected and the appointment carries a phone; any other selection
					// marks the person as having no phone.
					if ((m_databaseData.m_filterOptions.PhoneTypeSelected(4) == false) && (m_databaseData.m_filterOptions.PhoneTypeSelected(3) == false) && (m_databaseData.m_filterOptions.PhoneTypeSelected(2) == false) && (m_databaseData.m_filterOptions.PhoneTypeSelected(1) == false) && (apptData.m_appointmentRecord.Phone.Length > 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(0) == true))
					{
						m_TaHasNoPhoneNum = false;  // If no phone types are selected but there is a Home phone number, the patient is selected for this section.
					}
					else
					{
                        m_TaHasNoPhoneNum = true;
					}
                    // With no patient record there is no e-mail or insurance data to check, so
                    // both sections include this person.
                    m_TaHasNoEmailAddress = true;
                    m_TaHasNoInsurance = true;

                    // Splits on single spaces and reorders the parts. For example "Last, First M"
                    // splits into three parts; the first part loses its final character, giving
                    // "First M. Last". A two-part "Last, First" gives "First Last", and a one-word
                    // name is used unchanged.
                    if ((names != null) && (names.Length >=2))
                    {
                        if (names[0].Length > 1)
                        {
                            // Only the last character is removed, and only when the first part is
                            // longer than one character.
                            names[0] = names[0].Substring(0, (names[0].Length - 1));
                        }

                        if (names.Length == 2)
                        {
                            m_patientName = String.Format("{0} {1}", names[1], names[0]);
                        }
                        else
                        {
                            m_patientName = String.Format("{0} {1}. {2}", names[1], names[2], names[0]);
                        }
                    }
                    else
                    {
                        m_patientName = apptData.m_appointmentRecord.PatientName;
                    }
                }
            }
        }

        /// <summary>
        /// Every call appends another referral; duplicates are not filtered, and ReferredDate later
        /// chooses the latest one by date.
        /// </summary>
        public void AddReferredToRecord(ReferralActsRec refActRecord, String doctorName, String discription)
        {
            ReferredToData doctor = new ReferredToData(refActRecord);
            doctor.m_doctorName = doctorName;
            doctor.m_discription = discription;

            m_referredToList.Add(doctor);

			m_TaReferredTo = true;
        }

        /// <summary>
        /// Returns the latest referral date as MM/dd/yyyy and, through the out parameter, "doctor,
        /// description" for that referral. When dates tie, the first one in the list is kept
        /// because the comparison is strict. With no referral later than MinValue, both results are
        /// empty strings.
        /// </summary>
        public String ReferredDate(out String referedTo)
        {
            String returnString = String.Empty;
            referedTo = String.Empty;

            DateTime date = DateTime.MinValue;
            foreach(ReferredToData referToRec in m_referredToList)
            {
                if (date < referToRec.m_referralActRec.RefActDate)
                {
                    date = referToRec.m_referralActRec.RefActDate;
                    referedTo = referToRec.m_doctorName + ", " + referToRec.m_discription;
                }
                
            }

            if (date > DateTime.MinValue)
            {
                returnString = DateUtilities.DateToString(date, "MM/dd/yyyy");
            }

            return returnString;
        }

        /// <summary>
        /// Stops at the first appointment whose provider is selected. Every listed appointment must
        /// have a non-null appointment record.
        /// </summary>
        public bool PatientHasApptWithSelectedProvider()
        {
            bool retval = false;

            for (int i = 0; ((i < ApptDataList.Count) && (retval == false)); i++)
            {
                AppointmentData appt = ApptDataList[i];
                if (m_databaseData.m_allProviders.ProviderIsSelected(appt.m_appointmentRecord.ProviderId))
                {
                    retval = true;
                }
            }

            return retval;
        }

        /// <summary>
        /// Computes the per-section m_Ta flags. The appointment flags come from the in-memory list;
        /// the others query records and run only when a patient record exists. It reads the
        /// appointment and new-patient flags set by AddAppointment, so it must run after all
        /// appointments are added.
        /// </summary>
        public void SetPatientSummaryInfo(DatabaseData databaseData)
        {
            for (int i = 0; i < ApptDataList.Count; i++)
            {
                AppointmentData appt = ApptDataList[i];

                // Covers the huddle day through tomorrow, inclusive of both ends.
                if ((appt.m_appointmentRecord.Date >= databaseData.m_huddleDate) && (appt.m_appointmentRecord.Date <= databaseData.m_tomorrowDate))
                {
                    // Each appointment flag only moves from false to true, so one qualifying
                    // appointment is enough and later ones cannot clear it.
                    if (!m_TaHasAppointmentNote)
                    {
                        m_TaHasAppointmentNote = appt.m_hasApptNote;
                    }
                    if (!m_TaHasLabCase)
                    {
                        m_TaHasLabCase = appt.m_hasLabCase;
                    }
                    if (!m_TaHasSelectedStatus)
                    {
                        m_TaHasSelectedStatus = databaseData.IsAppointmentStatusSelected(appt.m_appointmentRecord.Status);
                    }
                    if (!m_TaHasApptType)
                    {
                        m_TaHasApptType = databaseData.IsAppointmentTypeSelected(appt.m_appointmentRecord.ApptType);
                    }
                }
            }

            if (m_patientRecord != null)
            {
                //
                //  Indicate patients with more than X Missed Appointments
                //
                if (m_patientRecord.MissedAppt >= databaseData.m_filterOptions.MissedAppts)
                {
                    m_TaHasMissedAppointments = true;
                }

                //
                //  Medical Alert
                //
                EntityCollection<HealthHistLinkRecord> HealthHistRecords = HealthHistLinkRecord.LoadByPat(m_patientRecord.PatientId);
                // Any linked health-history record counts as a medical alert; MedicalAlertString
                // reloads the same records to build the text.
                m_TaHasMedicalAlerts = (HealthHistRecords.Count > 0);

                //
                //  Patient Alert 
                //
                m_TaHasPatientAlerts = (m_patientRecord.PatientAlert != 0);

                //
                //  Patient Notes
                //
                if (m_patientRecord.PatientNote.Length > 0)
                {
                    m_TaHasPatientNote = true;
                }

                //
                //  Birthdays
                //
                m_TaHasBirthdayInTimePeriod = HasBirthday(databaseData);

				//
                //  Treatment Plans            
                //
                m_TaHasTreatmentPlan = PatientHasTreatmentPlan();

                // The treatment-plan, broken-appointment, continuing-care and family checks each
                // issue their own queries per patient.
                m_TaHasUnscheduledOrBrokenAppointment = PatientHasBrokenAppointment();

                m_TaHasOverdueCCWithNoFutureAppointment = PatientHasCCWithNoFutureAppointment();

                // Also sets m_numPatientsInFamily and m_thisPatientShouldIndicateOthers as side
                // effects, reading other PatientData instances in databaseData.
                m_TaHasFamilyMemberWithNoFutureAppointment = HasFamilyMemberWithNoFutureAppt(databaseData);


                m_TaHasConsentDateOld = HasOldConsentDate(databaseData);

                // Sets the questionnaire fields itself instead of returning a flag.
                SetQuestionnaireResponseDate(databaseData);

				//
                //  E-mail Address
                //
				if (m_patientRecord.Email.Length < 1)
				{
					m_TaHasNoEmailAddress = true;
				}
				else
				{
					m_TaHasNoEmailAddress = false;
				}

				//
                //  Phone Numbers
                //
                m_TaHasNoPhoneNum = HasNoPhoneNumber();

				//
                //  Insurance Eligibility - Status - Not Eligible
                //
                m_eligibilityStatus = EligibilityStatus.IsPatientEligible(m_patientRecord.PatientId, ref m_requestedDate, ref m_expirationDate, databaseData.m_huddleDate);

				// HasEligibilityStatus is true only for Yes, so every other status, None included,
				// first marks the patient not eligible.
				m_TaInsuranceNotEligible = !HasEligibilityStatus(m_eligibilityStatus);
				// Cleared when there is no primary dental or primary medical insured; secondary
				// coverage alone does not keep the patient in this section.
				if ((m_patientRecord.PrimInsuredId == 0) && (m_patientRecord.PrimMedInsuredId == 0))
				{
					// Patient doesn't have Insurance, so don't include in this list.
					m_TaInsuranceNotEligible = false;
				}

                //
                //  No Insurance     
                //                
                m_TaHasNoInsurance = HasNoInsurance();

                //
                //  Accounts Receivable             
                //
                m_TaHasBalance = HasBalanceOverAmount(databaseData);

                //
                //  Payment Agreement
                //
                m_TaHasPaymentPastDue = m_paymentAgreement.HasPaymentAgreementPastDue();

				//
                //  Guarantor Notes
                //
				if (m_patientRecord.GuarantorNote.Length > 0)
				{
					m_TaHasGuarantorNote = true;
				}

                //
                //  Billing Type            
                //
                m_TaHasBillingType  = HasBillingType(databaseData);
            }

            //
            //  New Patients
            //
            m_TaIsNewPatient = ((m_IsToday_NewPatient) || (m_IsTomorrow_NewPatient));
        }

        /// <summary>
        /// Maps the stored status to display text. Other and YesExpired get " - MM/dd/yyyy"
        /// appended when an expiration date exists, Yes never does, and None or any unlisted value
        /// gives an empty string.
        /// </summary>
        public String EligibilityStatusText()
        {
            String eligStatusText = String.Empty;
            string extra = String.Empty;
            if (m_expirationDate > DateTime.MinValue)
            {
                extra = String.Format(" - {0}", DateUtilities.DateToString(m_expirationDate, "MM/dd/yyyy"));
            }

            switch (m_eligibilityStatus)
            {
                case EligibilityEnums.EligibilityCurrentStatus.None:
                    eligStatusText = String.Empty;
                    break;
                case EligibilityEnums.EligibilityCurrentStatus.Other:
                    eligStatusText = "Other" + extra;
                    break;
                case EligibilityEnums.EligibilityCurrentStatus.YesExpired:
                    eligStatusText = "Yes" + extra;
                    break;
                case EligibilityEnums.EligibilityCurrentStatus.Yes:
                    eligStatusText = "Yes";
                    break;
            }
            return eligStatusText;
        }

        /// <summary>
        /// Returns true when all billing types are allowed; otherwise true only when the
        /// guarantor's aging record carries a selected billing type. In both cases m_BillingType is
        /// refreshed from the aging record when one exists.
        /// </summary>
        public bool HasBillingType(DatabaseData databaseData)
        {
            bool bIsEnabled = false;

            if (databaseData.m_filterOptions.AllBillingTypes)
            {
                bIsEnabled = true;
            }

            // A zero guarantor id on the aging record is treated as no aging data, leaving
            // m_BillingType unchanged.
            if (AgingRecord != null && AgingRecord.GuarantorId != 0)
            {
                m_BillingType = AgingRecord.BillingType;
                if (!bIsEnabled)
                {
                    bIsEnabled = databaseData.m_filterOptions.BillingTypesSelected.Contains(m_BillingType);
                }
            }

            return bIsEnabled;
        }

        /// <summary>
        /// Adds the four aging buckets and compares the sum with the filter threshold. For example,
        /// 100 + 50 + 0 + 25 = 175 against a threshold of 150 gives true and stores 175; a total
        /// equal to the threshold gives false.
        /// </summary>
        public bool HasBalanceOverAmount(DatabaseData databaseData)
        {
            bool bHasBalance = false;
            if (AgingRecord != null && AgingRecord.GuarantorId != 0)
            {
                decimal totalBalance = this.AgingRecord.Aging0to30 + this.AgingRecord.Aging31to60 + this.AgingRecord.Aging61to90 + this.AgingRecord.Aging91plus;
                if (totalBalance > databaseData.m_filterOptions.AccountBalance)
                {                    
                    bHasBalance = true;
                    m_TaTotalBalance = totalBalance;
                    m_LastPayment = this.AgingRecord.LastPayDate;
                }
            }
            return bHasBalance;
        }

        /// <summary>
        /// True only when all four insured ids (primary and secondary, dental and medical) are 0.
        /// </summary>
        public bool HasNoInsurance()
        {
            bool patHasNoInsurance = false;
            if ((m_patientRecord.PrimInsuredId == 0) && (m_patientRecord.SecInsuredId == 0) && (m_patientRecord.PrimMedInsuredId == 0) && (m_patientRecord.SecMedInsuredId == 0))
            {
                patHasNoInsurance = true;
            }
            return patHasNoInsurance;
        }

        /// <summary>
        /// True only for the Yes status; YesExpired, Other and None all return false.
        /// </summary>
        public bool HasEligibilityStatus(EligibilityEnums.EligibilityCurrentStatus status)
        {
            bool patHasNoEligibilityStatus = false;
            if (status == EligibilityEnums.EligibilityCurrentStatus.Yes)
            {
                patHasNoEligibilityStatus = true;
            }
            return patHasNoEligibilityStatus;
        }

        /// <summary>
        /// Prefers the address record's phone. For an appointment-only person with no address it
        /// falls back to the first appointment's phone, and otherwise it returns an empty string.
        /// </summary>
        public String HomePhoneNumber
        {
            get
            {
                String phoneNum = String.Empty;

                // Address_rec loads lazily and can stay null when the patient has no address id.
                if ((Address_rec != null) && (Address_rec.Phone != null))
                {
                    phoneNum = Address_rec.Phone;
                }
                else if ((m_patientRecord == null) && (ApptDataList.Count > 0))
                {
                    phoneNum = ApptDataList[0].m_appointmentRecord.Phone;
                }

                return phoneNum;
            }
        }

        /// <summary>
        /// True when any selected phone type has an empty number. Index 0 is paired with the home
        /// number, 1 with work, 2 with fax, 3 with pager and 4 with other. With nothing selected
        /// the result is false.
        /// </summary>
        bool HasNoPhoneNumber()
        {
            bool noPhoneNumber = false;
 
			if 
				(((m_patientRecord.OtherPhone.Length == 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(4))) ||
				((m_patientRecord.WorkPhone.Length == 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(1))) ||
				((m_patientRecord.Pager.Length == 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(3))) ||
				((m_patientRecord.Fax.Length == 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(2))) ||
				((this.HomePhoneNumber.Length == 0) && (m_databaseData.m_filterOptions.PhoneTypeSelected(0))))
			{
				noPhoneNumber = true;
			}

            return noPhoneNumber;
        }

        bool HasOldQuestionnaireDate(DatabaseData databaseData)
        {
            bool oldQuestionnaire = false;
			int Unit = databaseData.m_filterOptions.ResponseNum;
			int UnitType = (databaseData.m_filterOptions.ResponseType + 2);	// Drop-down menu on Dialog is listed with UnitType 'Weeks' first, but actual ENUMs are defined with Days, Weeks, Months, Years
            GetRangeDate(databaseData.m_huddleDate, (0 - Unit), UnitType);

            return oldQuestionnaire;
        }

        /// <summary>
        /// Picks the latest questionnaire response dated on or before the huddle day. If that
        /// response is older than the configured window and its form can be loaded, it records the
        /// form name and date and sets the flag. A patient with no usable response keeps the
        /// defaults.
        /// </summary>
        void SetQuestionnaireResponseDate(DatabaseData databaseData)
        {
			DateTime lastResponseDate = DateTime.MinValue;

			EntityCollection<PQ_ResponseSet> oResponseSet = PQ_ResponseSet.LoadByPatient(m_patientRecord.PatientId);

			int formUniqueID = 0;
			foreach (PQ_ResponseSet record in oResponseSet)
			{
				// Responses after the huddle day are ignored, so a future-dated response cannot
				// hide an old one.
				if ((lastResponseDate < record.Responsedate) && (record.Responsedate <= databaseData.m_huddleDate))
				{
					lastResponseDate = record.Responsedate;
					formUniqueID = record.Formuniqueid;
				}
			}

			if (lastResponseDate > DateTime.MinValue)
			{
                int Unit = databaseData.m_filterOptions.ResponseNum;
                // ResponseNum 3 with ResponseType 1 gives UnitType 3 (months), so the cutoff is
                // three months before the huddle date.
                int UnitType = (databaseData.m_filterOptions.ResponseType + 2); // Drop-down menu on Dialog is listed with UnitType 'Weeks' first, but actual ENUMs are defined with Days, Weeks, Months, Years
                DateTime rangeDate = GetRangeDate(databaseData.m_huddleDate, (0 - Unit), UnitType);

				// A form id of 0 is skipped, and the flag stays false when the form lookup returns
				// nothing.
				if ((lastResponseDate < rangeDate) && (formUniqueID != 0))
				{
					EntityCollection<PQ_Form> oFormCollection = PQ_Form.LoadByFormUniqueID(formUniqueID);
					if (oFormCollection.Count > 0)
					{
						PQ_Form form = oFormCollection[0];
						m_TaQuestionnaireFormName = form.Formname;
						m_TaQuestionnaireResponseDate = lastResponseDate;
						m_TaHasQuestionnaireResponseOld = true;
					}
				}
			}
        }

        /// <summary>
        /// The window count is negated so the cutoff lies before the huddle date. A consent date
        /// earlier than that cutoff counts as old; a consent date equal to the cutoff does not.
        /// </summary>
        bool HasOldConsentDate(DatabaseData databaseData)
        {
            bool oldConsentDate = false;
            int Unit = databaseData.m_filterOptions.ConsentDateNum;
            int UnitType = (databaseData.m_filterOptions.ConsentDateType + 2);	// Drop-down menu on Dialog is listed with UnitType 'Weeks' first, but actual ENUMs are defined with Days, Weeks, Months, Years
            DateTime rangeDate = GetRangeDate(databaseData.m_huddleDate, (0 - Unit), UnitType);

            if (rangeDate > m_patientRecord.ConsentDate)
            {
                oldConsentDate = true;
            }

            return oldConsentDate;
        }


        /// <summary>
        /// dateType 1 adds days, 2 adds weeks as days times 7, 3 adds months and 4 adds years. Any
        /// other value falls back to days. For example, dateNum -2 with type 2 gives the date 14
        /// days before. Callers pass the unit index plus an offset so that it lands on these cases.
        /// </summary>
        public DateTime GetRangeDate(DateTime huddleDate, int dateNum, int dateType)
        {
			DateTime rangeDate = huddleDate;

            switch (dateType)
            {
                case 1:
                    rangeDate = huddleDate.AddDays(dateNum);
                    break;
                case 2:
                    rangeDate = huddleDate.AddDays(dateNum * 7);
                    break;
                case 3:
                    rangeDate = huddleDate.AddMonths(dateNum);
                    break;
                case 4:
                    rangeDate = huddleDate.AddYears(dateNum);
                    break;
                default:
                    rangeDate = huddleDate.AddDays(dateNum);
                    break;
            }
            return rangeDate;
        }

        /// <summary>
        /// On the first call it queries the treatment-plan procedures, reports whether any exist
        /// and adds their amounts to m_totalAmountTP_procedures. When the flag is already true it
        /// returns the flag without querying, so the amounts are not added twice.
        /// </summary>
        bool PatientHasTreatmentPlan()
        {
            bool retval = false;
                
            if (!m_TaHasTreatmentPlan)
            {
                if (m_patientRecord != null)
                {
                    // Treatment Plan
                    EntityCollection<ProcTxRecord> procTxCol = ProcTxRecord.SelectByPatId(m_patientRecord.PatientId, true);
                    if (procTxCol.Count > 0)
                    {
                        retval = true;
                    }
                    // Tally how much the patient owes
                    ProcTxRecord procTxRec = null;
                    // Amounts accumulate into the field rather than a local, so the total reflects
                    // every call that reached this loop.
                    for (int i = 0; i < procTxCol.Count; i++)
                    {
                        procTxRec = procTxCol[i];
                        m_totalAmountTP_procedures += procTxRec.Amount;
                    }
                }
            }
            else
            {
                retval = m_TaHasTreatmentPlan;
            }

            return retval;
        }

        /// <summary>
        /// Queries the patient's broken or unscheduled appointments and records how many were
        /// found. The query runs only while the flag is still false and a patient record exists.
        /// </summary>
        bool PatientHasBrokenAppointment()
        {
            bool hasBrokenAppointment = false;
            if (!m_TaHasUnscheduledOrBrokenAppointment)
            {
                if (m_patientRecord != null)
                {
                    EntityCollection<ApptRecord> appt = ApptRecord.SelectByWCallOrBrokenApptByPatientId(m_patientRecord.PatientId);
                    if (appt.Count > 0)
                    {
                        hasBrokenAppointment = true;
                    }
                    m_numUnscheduledOrBrokenAppointments = appt.Count;
                }
            }
            return hasBrokenAppointment;
        }


        /// <summary>
        /// The patient qualifies when they have no appointment after the cutoff, but do have a
        /// pending recall that is due before the huddle day, is of a selected type and has no
        /// linked appointment in the chosen days. Matching recalls are also collected into
        /// m_ccPendingRecsNoFAppt and joined into m_CCTypes.
        /// </summary>
        bool PatientHasCCWithNoFutureAppointment()
        {
            bool hasNoFutureAppt = false;

            // The cutoff is the day after tomorrow, or the day after the huddle day when only
            // today's appointments are used.
            DateTime lastApptDate = m_databaseData.m_tomorrowDate.AddDays(1);
            if (m_databaseData.m_filterOptions.UseAppointmentsFor == EUseAppointmentsFor.OnlyToday)
            {
                lastApptDate = m_databaseData.m_huddleDate.AddDays(1);
            }

            EntityCollection<ApptRecord> appointments = ApptRecord.SelectByGreaterThanDateAndPatId(lastApptDate, m_patientRecord.PatientId);
            // When any appointment is found after the cutoff, the recall check is skipped and
            // m_CCTypes stays empty.
            if (appointments.Count == 0)
            {
                EntityCollection<Rallato.PORep.RecallPendingRecord> ccpendingcol = Rallato.PORep.RecallPendingRecord.GetPendingRecallsForPatient(m_patientRecord.PatientId);

                if (ccpendingcol.Count > 0)
                {
                    foreach (Rallato.PORep.RecallPendingRecord ccpendingrec in ccpendingcol)
                    {
                        if ((ccpendingrec.DueDate < m_databaseData.m_huddleDate) && (HasSelectedCC_Type(ccpendingrec)))
                        {
                            if (DoesCCrecHaveAppt(ccpendingrec) == false)
                            {
                                hasNoFutureAppt = true;
                                m_ccPendingRecsNoFAppt.Add(ccpendingrec);
                            }
                        }
                    }
                }

                // Sorting uses RecallPendingRecord's own comparison, so m_CCTypes lists the types
                // in that order.
                m_ccPendingRecsNoFAppt.Sort();

                foreach (Rallato.PORep.RecallPendingRecord ccpendingrec in m_ccPendingRecsNoFAppt)
                {
                    // A separator is added only once the text is longer than one character, so the
                    // first type is not preceded by ", ".
                    if (m_CCTypes.Length > 1)
                    {
                        m_CCTypes += ", ";
                    }
                    m_CCTypes += ccpendingrec.RecallType;
                }
            }
            return hasNoFutureAppt;
        }


        /// <summary>
        /// With all continuing-care types allowed every record matches. Otherwise the selection
        /// list holds indexes into IDsForContinuingCareTypes, and the record matches when its
        /// RecallId equals the id at any selected index. Indexes outside that list are skipped.
        /// </summary>
        bool HasSelectedCC_Type(Rallato.PORep.RecallPendingRecord ccRecord)
        {
            bool ccTypeIsSelected = false;

			if (m_databaseData.m_filterOptions.AllContinuingCareTypes == true)
			{
				ccTypeIsSelected = true;
			}
			else
			{
				int ccType = 0;

				for (int i = 0; ((i < m_databaseData.m_filterOptions.ContinuingCareTypesSelected.Count) && (ccTypeIsSelected == false)); i++)
				{
					ccType = m_databaseData.m_filterOptions.ContinuingCareTypesSelected[i];

					if ((ccType >= 0) && (ccType < m_databaseData.m_filterOptions.IDsForContinuingCareTypes.Count))
					{
						if (ccRecord.RecallId == m_databaseData.m_filterOptions.IDsForContinuingCareTypes[ccType])
						{
							ccTypeIsSelected = true;
						}
					}
				}
			}
            return ccTypeIsSelected;

        }

        /// <summary>
        /// A recall counts as booked when its linked appointment falls on the huddle day or
        /// tomorrow and that day is included by UseAppointmentsFor. An AppointmentId of 0 means no
        /// linked appointment.
        /// </summary>
        bool DoesCCrecHaveAppt(Rallato.PORep.RecallPendingRecord ccRecord)
        {
            bool hasAppt = false;

            int apptId = ccRecord.AppointmentId;

            if (apptId != 0)
            {
                ApptRecord appt = new ApptRecord(apptId);
                if (appt != null)
                {
                    // OnlyToday accepts the huddle day, OnlyTomorrow accepts tomorrow, and
                    // Today_and_Tomorrow accepts both.
                    if (((appt.Date == m_databaseData.m_huddleDate) && ((m_databaseData.m_filterOptions.UseAppointmentsFor == EUseAppointmentsFor.OnlyToday) || (m_databaseData.m_filterOptions.UseAppointmentsFor == EUseAppointmentsFor.Today_and_Tomorrow)))
                        || ((appt.Date == m_databaseData.m_tomorrowDate) && ((m_databaseData.m_filterOptions.UseAppointmentsFor == EUseAppointmentsFor.OnlyTomorrow) || (m_databaseData.m_filterOptions.UseAppointmentsFor == EUseAppointmentsFor.Today_and_Tomorrow))))
                    {
                        hasAppt = true;
                    }
                }
            }

            return hasAppt;
        }

        /// <summary>
        /// Moves the birthday into the huddle year, shifts it back or forward one year when it
        /// falls outside the window, then tests the inclusive window. For example, with the huddle
        /// 3 days before year end and a one-week window, a birthday 2 days into the year first
        /// lands about a year early; the +1 shift puts it 5 days after the huddle, inside the
        /// window.
        /// </summary>
        bool HasBirthday(DatabaseData databaseData)
        {
            bool hasBirthday = false;
            // A MinValue birth date means no birth date is known, so the patient is never flagged.
            if (m_patientRecord.BirthDate > DateTime.MinValue)
            {                
                int Unit = databaseData.m_filterOptions.BirthdayNum;
                // The birthday unit index is offset by 1 rather than 2, so index 0 maps to days in
                // GetRangeDate.
                int UnitType = (databaseData.m_filterOptions.BirthdayType + 1);

                DateTime huddleDateToUse = databaseData.m_huddleDate; //Time to start search
                // The initial value is replaced on the next line and has no effect.
                DateTime huddleDateEndSearch = DateTime.Today;  

                huddleDateEndSearch = GetRangeDate(databaseData.m_huddleDate, Unit, UnitType);
                huddleDateToUse = GetRangeDate(databaseData.m_huddleDate, (0 - Unit), UnitType);
                DateTime birthDateTime = m_patientRecord.BirthDate;
                int yearDif = ((databaseData.m_huddleDate.Year) - birthDateTime.Year);
                // AddYears adjusts a leap-day birthday to the end of February in non-leap years.
                birthDateTime = birthDateTime.AddYears(yearDif);

                if (birthDateTime > huddleDateEndSearch)
                {
                    birthDateTime = birthDateTime.AddYears(-1);
                }

                if (birthDateTime < huddleDateToUse)
                {
                    birthDateTime = birthDateTime.AddYears(1);
                }

                if ((birthDateTime >= huddleDateToUse) && (birthDateTime <= huddleDateEndSearch))
                {
                    hasBirthday = true;
                }
            }
            return hasBirthday;
        }

        /// <summary>
        /// Returns true when any active family member, including this patient, has no appointment
        /// after tomorrow. It also works out whether this patient is the family member who should
        /// show the others: the guarantor when this patient is the guarantor, otherwise a member
        /// found among the in-memory patients with appointments in the chosen days.
        /// </summary>
        bool HasFamilyMemberWithNoFutureAppt(DatabaseData databaseData)
        {
			bool currentPatHasNoFutureAppt = false;

            DateTime lastApptDate = m_databaseData.m_tomorrowDate; // Includes all future appointments after today, which includes tomorrow. 
            DateTime latestBDay = DateTime.MinValue;
            List<int> PatientsIDsWithNoFutureAppts = new List<int>();

            int PatientIDofPatientToShow = 0;	// This is the Patient that is logged if any of the other family members have no future appointments.

            bool currentPatientHasNoAppt = false;
            if (m_patientRecord != null)
            {
                if (m_familyECollection == null)
                {
                    // The family load is cached, so repeated calls reuse the first result.
                    m_familyECollection = PatientRecord.LoadFamily(m_patientRecord.GuarantorId);
                }

                // Counts members with Patient status, with a minimum of 1.
                m_numPatientsInFamily = NumberOfActivePatientsInFamily();

                foreach (PatientRecord famPat in m_familyECollection)
                {
                    // Only members with Patient status are checked; other statuses neither trigger
                    // the flag nor enter the id list.
                    if (famPat.Status == EPatientStatus.Patient)
                    {
                        EntityCollection<ApptRecord> appointments = ApptRecord.SelectByGreaterThanDateAndPatId(lastApptDate, famPat.PatientId);
                        if (appointments.Count == 0)
                        {
                            currentPatHasNoFutureAppt = true;
                            // The guarantor can set the flag but is kept out of the list of ids
                            // used to choose who shows the others.
                            if (famPat.IsGuarantor == false)
                            {
                                PatientsIDsWithNoFutureAppts.Add(famPat.PatientId);
                            }
                        }
                    }
                }

                if (currentPatHasNoFutureAppt == true)
                {
                    // A guarantor patient always indicates the others once any family member lacks
                    // a future appointment.
                    if (m_patientRecord.IsGuarantor == true)
                    {
                        m_thisPatientShouldIndicateOthers = true;
                    }
                    else
                    {                       
                        // Scans every loaded PatientData. It relies on their m_hasApptForToday and
                        // m_hasApptForTomorrow flags, which AddAppointment must already have set.
                        for (int i = 0; (i < databaseData.m_allPatients.m_patientDataCollection.Count); i++)
                        {
                            PatientData famPat = databaseData.m_allPatients.m_patientDataCollection[i];
                            
                            //find Patients that have the same guar id and has appointment and was not age issue
                            if (famPat.m_patientRecord != null)
                            {
                                if ((famPat.m_patientRecord.GuarantorId == m_patientRecord.GuarantorId))
                                {
                                    // Family members count only when they have an appointment on a
                                    // day selected by TodaysAppointments, using the same day rules
                                    // as DoesCCrecHaveAppt.
                                    if ((((famPat.m_hasApptForToday == true) && ((databaseData.m_filterOptions.TodaysAppointments == EUseAppointmentsFor.OnlyToday) || (databaseData.m_filterOptions.TodaysAppointments == EUseAppointmentsFor.Today_and_Tomorrow))) ||
                                        ((famPat.m_hasApptForTomorrow == true) && ((m_databaseData.m_filterOptions.TodaysAppointments == EUseAppointmentsFor.OnlyTomorrow) || (m_databaseData.m_filterOptions.TodaysAppointments == EUseAppointmentsFor.Today_and_Tomorrow)))))
                                    {
                                        if (famPat.m_patientRecord.IsGuarantor == true)
                                        {
                                            PatientIDofPatientToShow = famPat.m_patientRecord.PatientId;
                                            // Setting i to the count ends the outer loop once the
                                            // guarantor has an appointment, so the guarantor is
                                            // chosen.
                                            i = databaseData.m_allPatients.m_patientDataCollection.Count; // Guarantor has an appointment so exit here and show this patient.
                                        }
                                        else if (latestBDay < famPat.m_patientRecord.BirthDate)
                                        {
                                            // The Patient that has been found hasn't got the newest birthday.
                                            for (int j = 0; j < PatientsIDsWithNoFutureAppts.Count; j++)
                                            {
                                                if (famPat.m_patientRecord.PatientId == PatientsIDsWithNoFutureAppts[j])
                                                {
                                                    latestBDay = famPat.m_patientRecord.BirthDate;
                                                    PatientIDofPatientToShow = PatientsIDsWithNoFutureAppts[j];
                                                    if (latestBDay > m_patientRecord.BirthDate)
                                                    {
                                                        i = databaseData.m_allPatients.m_patientDataCollection.Count; // Patient with Latest B-Day has been found so exit.
                                                    }
                                                }
                                            }
                                        }

                                        if (PatientsIDsWithNoFutureAppts.Count > 0)
                                        {
                                            // Records whether this patient is the first id in the
                                            // no-future-appointment list; it is updated on every
                                            // qualifying family member found.
                                            currentPatientHasNoAppt = ((PatientsIDsWithNoFutureAppts[0] == m_patientRecord.PatientId));
                                        }
                                    }
                                }
                            }
                        }

                        // This patient indicates the others only when the choice above landed on
                        // this patient's own id.
                        if (PatientIDofPatientToShow == m_patientRecord.PatientId)
                        {
                            m_thisPatientShouldIndicateOthers = true;
                        }

                        if ((currentPatientHasNoAppt == true) && (latestBDay == DateTime.MinValue))
                        {
                            // No other Family members have an appointment, and this wasn't the only Patient with No appointment so must be the oldest.
                            m_thisPatientShouldIndicateOthers = true;
                        }
                    }
                }
            }
            return currentPatHasNoFutureAppt;
        }

        /// <summary>
        /// Counts family records with Patient status. 0 is raised to 1, so the value never drops
        /// below 1, matching the constructor default.
        /// </summary>
        int NumberOfActivePatientsInFamily()
        {
            int returnNum = 0;

            if (m_familyECollection != null)
            {
                foreach (PatientRecord famPat in m_familyECollection)
                {
                    if (famPat.Status == EPatientStatus.Patient)
                    {
						returnNum++;
                    }
				}
			}

            if (returnNum < 1)
            {
                returnNum = 1;
            }

			return returnNum;
        }

        /// <summary>
        /// Returns true only for the first member of the sorted family list who belongs in the
        /// given section, and only when at least two members do. The out value gets the number of
        /// included members. For example, with three family members of whom two are included and
        /// this patient sorts first among them, it returns true with a count of 2.
        /// </summary>
        public bool PatientShouldIndicateOthers(EHuddleSectionAndOrder section, out int numFamPatientsWithAppt)
		{
			bool retval = false;
			numFamPatientsWithAppt = 0;

			if (m_patientRecord != null)
			{
				// The family list is built once from every PatientData sharing this guarantor id,
				// this instance included, then reused on later calls.
				if (m_familyList.Count < 1)
				{
					// Load Family of Patients List
					foreach (PatientData pat in m_databaseData.m_allPatients.m_patientDataCollection)
					{
						if ((pat.m_patientRecord != null) && (pat.m_patientRecord.GuarantorId == m_patientRecord.GuarantorId))
						{
							m_familyList.Add(pat);
						}
					}

					// Uses CompareTo, so the order, and therefore which member indicates the
					// others, depends on each instance's m_sortOption.
					m_familyList.Sort();
				}

				// Determine 1st Patient that is Indicated to show Others (ie. 1st Patient with Patient Note )
				int indicateOtherPatIndx = -1;
				numFamPatientsWithAppt = 0;
				for (int i = 0; i < m_familyList.Count; i++)
				{
					if (m_familyList[i].IncludePatientInRow(section))
					{
						// Set first Patient that found as First Patient with Patient Note
						if (indicateOtherPatIndx == -1)
						{
							indicateOtherPatIndx = i;
						}

						numFamPatientsWithAppt++;
					}
				}

				// If first Patient then should indicate others that meet the criteria
				if (indicateOtherPatIndx < m_familyList.Count)
				{
                    if (indicateOtherPatIndx >= 0)
					{
						if (m_patientRecord.PatientId == m_familyList[indicateOtherPatIndx].m_patientRecord.PatientId)
						{
							if (numFamPatientsWithAppt > 1)
							{
								retval = true;
							}
						}
					}
				}
			}

			return retval;
		}

        /// <summary>
        /// Maps each report section to its precomputed flag. Sections not listed fall through and
        /// return false, so the flags must be computed before this is called.
        /// </summary>
        bool IncludePatientInRow(EHuddleSectionAndOrder section)
        {
            bool include = false;
            switch (section)
            {
                case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
                    include = m_TaHasAppointmentNote;
                    break;

                case EHuddleSectionAndOrder.AppointmentsWithLabCase:
                    include = m_TaHasLabCase;
                    break;

                case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
                    include = m_TaHasSelectedStatus;
                    break;

                case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
                    include = m_TaHasApptType;
                    break;

                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    include = m_TaHasMissedAppointments;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
                    include = m_TaHasMedicalAlerts;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
                    include = m_TaHasPatientAlerts;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
                    include = m_TaHasPatientNote;
                    break;

                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    include = m_TaHasBirthdayInTimePeriod;
                    break;

                case EHuddleSectionAndOrder.NewPatients:
                    include = m_TaIsNewPatient;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
                    include = m_TaReferredTo;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
                    include = m_TaHasTreatmentPlan;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
                    include = m_TaHasUnscheduledOrBrokenAppointment;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
                    include = m_TaHasOverdueCCWithNoFutureAppointment;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
                    include = m_TaHasFamilyMemberWithNoFutureAppointment;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    include = m_TaHasConsentDateOld;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    include = m_TaHasQuestionnaireResponseOld;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
                    include = m_TaHasNoEmailAddress;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    include = m_TaHasNoPhoneNum;
                    break;

                case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
                    include = m_TaInsuranceNotEligible;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
                    include = m_TaHasNoInsurance;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    include = m_TaHasBalance;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
                    include = m_TaHasPaymentPastDue;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
                    include = m_TaHasGuarantorNote;
                    break;

                case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
                    include = m_TaHasBillingType;
                    break;
            }
            return include;
        }

        /// <summary>
        /// Sorts appointments with SortOption 1, then restores the filter's sort option on each
        /// appointment so their later comparisons use it again.
        /// </summary>
        public void RunAppointmentDateSort()
        {
            foreach (AppointmentData apt in m_ApptDataList)
            {
                apt.SortOption = 1;
            }

            m_ApptDataList.Sort();

            foreach (AppointmentData apt in m_ApptDataList)
            {
                apt.SortOption = m_databaseData.m_filterOptions.SortOptions;
            }
        }

        /// <summary>
        /// Same temporary switch as the date sort, using SortOption 0 for the sort.
        /// </summary>
        public void RunAppointmentProviderSort()
        {
            foreach (AppointmentData apt in m_ApptDataList)
            {
                apt.SortOption = 0;
            }

            m_ApptDataList.Sort();

            foreach (AppointmentData apt in m_ApptDataList)
            {
                apt.SortOption = m_databaseData.m_filterOptions.SortOptions;
            }
        }

        EntityCollection<ClaimRecord> ClaimRecords
        {
            get
            {
                if ((m_claimRecords == null) && (m_patientRecord != null))
                {
                    m_claimRecords = ClaimRecord.SelectByGuarIdAndNotStatus(m_patientRecord.GuarantorId, EClaimStatus.Deleted);
                }
                return m_claimRecords;
            }
        }

        /// <summary>
        /// Adds TotalBilled across every loaded claim that is not Deleted for the guarantor,
        /// whatever its other status; with no patient record the total is 0.
        /// </summary>
        public decimal TotalOfAllPendingClaims()
        {
            decimal totalBilled;
            totalBilled = 0.00M;
            if (ClaimRecords != null)
            {
                foreach (ClaimRecord claimRec in ClaimRecords)
                {
                    totalBilled += claimRec.TotalBilled;
                }
            }
            return totalBilled;
        }

        /// <summary>
        /// Queries the health-history records on every read and joins their descriptions with ", ".
        /// Three records A, B and C give "A, B, C", and no records give an empty string.
        /// </summary>
        public String MedicalAlertString
        {
            get
            {
                String MedicalAlerts = String.Empty;

                EntityCollection<HealthHistLinkRecord> healthHistLinkRecords = HealthHistLinkRecord.LoadByPat(m_patientRecord.PatientId);
                for (int i = 0; (i <= (healthHistLinkRecords.Count - 1)); i++)
                {
                    MedicalAlerts += healthHistLinkRecords[i].Description;
                    if (i <= (healthHistLinkRecords.Count - 2))
                    {
                        MedicalAlerts += ", ";
                    }
                }
                return MedicalAlerts;
            }
        }

		public String PatientNoteString
		{
			get 
            {
                // Only a non-empty note stays cached; an empty note is read from the record again
                // on each access.
                if (m_TaPatientNote.Length < 1)
                {
                    m_TaPatientNote = m_patientRecord.PatientNote;
                }
                return m_TaPatientNote;
            }
		}

		public String GuarantorNoteString
		{
			get {return m_patientRecord.GuarantorNote;}
		}

        /// <summary>
        /// Returns the time of the last listed appointment whose day of month equals the huddle
        /// date's day of month. Only the Day component is compared, and TimeSpan.MinValue is
        /// returned when none matches.
        /// </summary>
        public TimeSpan GetPatientApptTime()
        {
            TimeSpan returnTime = TimeSpan.MinValue;
            foreach (AppointmentData appt in this.ApptDataList)
            {
                if (appt.m_appointmentRecord.Date.Day == m_TodaysDate.Day)
                {
                    returnTime = appt.m_appointmentRecord.Time;
                }
            }
            return returnTime;
        }
		
		
        /// <summary>
        /// Compares last names, or the raw appointment PatientName for appointment-only people,
        /// using culture-sensitive String.Compare. An appointment-only person must have at least
        /// one appointment.
        /// </summary>
        public static int CompareNames(PatientData pat1, PatientData pat2)
        {
            String pat1Name = String.Empty;
            String pat2Name = String.Empty;

            if (pat1.m_patientRecord != null)
            {
                pat1Name = pat1.m_patientRecord.LastName;
            }
            else
            {
                pat1Name = pat1.m_ApptDataList[0].m_appointmentRecord.PatientName;
            }

            if (pat2.m_patientRecord != null)
            {
                pat2Name = pat2.m_patientRecord.LastName;
            }
            else
            {
                pat2Name = pat2.m_ApptDataList[0].m_appointmentRecord.PatientName;
            }

            return String.Compare(pat1Name, pat2Name);
        }

        /// <summary>
        /// Patients without an appointment today compare as smaller than patients with one, so they
        /// sort first. When both have one, their earliest times today are compared; when neither
        /// has one, they are equal.
        /// </summary>
        public static int CompareApptTimes(PatientData pat1, PatientData pat2)
        {
            int retval = 0;
            if (pat1.m_hasApptForToday == true && !pat2.m_hasApptForToday == true)
            {
                retval = 1;
            }
            else if (!pat1.m_hasApptForToday == true && pat2.m_hasApptForToday == true)
            {
                retval = -1;
            }
            else if (pat1.m_hasApptForToday == true && pat2.m_hasApptForToday == true)
            {
                TimeSpan earliest1 = PatientData.GetEarlisetAppt(pat1);
                TimeSpan earliest2 = PatientData.GetEarlisetAppt(pat2);

                retval = TimeSpan.Compare(earliest1, earliest2);
            }
            else
            {
                retval = 0;
            }

            return retval;
        }

        /// <summary>
        /// Starts from 23:55 so any appointment time earlier than that wins. A patient whose only
        /// appointment today is at or after 23:55, or who has none today, reports 23:55.
        /// </summary>
        public static TimeSpan GetEarlisetAppt(PatientData PatData)
        {
            TimeSpan earliest = new TimeSpan(23,55,00);
            foreach (AppointmentData appt in PatData.ApptDataList)
            {
                if (appt.m_appointmentRecord.Date == PatData.m_TodaysDate)
                {
                    if (TimeSpan.Compare(appt.m_appointmentRecord.Time, earliest) == -1)
                    {
                        earliest = appt.m_appointmentRecord.Time;
                    }
                }
            }
            return earliest;
        }

        /// <summary>
        /// Uses this instance's m_sortOption, not the other instance's, to decide the comparison.
        /// </summary>
        int IComparable<PatientData>.CompareTo(PatientData other)
        {
            int retval = 0;

            if (m_sortOption == 0)
            {
                retval = CompareNames(this, other);
            }
            else if (m_sortOption == 1)
            {
                // Under the guarantor and birth-date ordering, an instance without a patient
                // record sorts after one with a record.
                if (m_patientRecord == null)
                {
                    return 1;
                }
                if (other.m_patientRecord == null)
                {
                    return 0;
                }
                if (m_patientRecord.IsGuarantor == true && other.m_patientRecord.IsGuarantor == false)
                {
                    retval = -1;
                }
                else if (m_patientRecord.IsGuarantor == false && other.m_patientRecord.IsGuarantor == true)
                {
                    retval = 1;
                }
                else
                {
                    retval = 0;
                }

                // Ties on guarantor status are broken by birth date, earlier first, so the oldest
                // non-guarantor follows the guarantor.
                if (retval == 0)
                {
                    if (m_patientRecord.BirthDate < other.m_patientRecord.BirthDate)
                    {
                        retval = -1;
                    }
                    else if (m_patientRecord.BirthDate > other.m_patientRecord.BirthDate)
                    {
                        retval = 1;
                    }
                    else
                    {
                        retval = 0;
                    }
                }
            }
            else if (m_sortOption == 2)
            {
                // Name comparison breaks ties between patients with the same appointment standing
                // or the same earliest time.
                retval = CompareApptTimes(this, other);
                if (retval == 0)
                {
                    retval = CompareNames(this, other);
                }
            }
            else
            {
                // Provider ids compare as strings first, so patients of one provider group
                // together, ordered by appointment time and then by name.
                retval = String.Compare(provId, other.provId);
                if (retval == 0)
                {
                    retval = CompareApptTimes(this, other);

                    if (retval == 0)
                    {
                        retval = CompareNames(this, other);
                    }
                }
            }
            return retval;
        }
    }
}
