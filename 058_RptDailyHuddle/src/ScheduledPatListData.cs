/*
 * Builds the per-section appointment lists for a daily huddle report from patient data that
 * DatabaseData has already loaded. The constructor takes the DatabaseData, reads its filter
 * options, creates an empty list for every section, and then calls PopulateApptDataList. That
 * method walks the saved section order and fills only the sections whose check box is set.
 * Patient-level sections share AddPatientToList, which picks a per-patient flag through
 * IsOptionSelected, while the four appointment-level sections have their own methods that also
 * test each appointment. Every filler increments the listed patient's m_numSectionsPatIsListedOn
 * and sorts its list at the end.
 */
using System;
using System.Collections.Generic;

// ******************************************

namespace RptDailyHuddle
{
    // ******************************************
    // ******************************************
    // ******************************************
    public class ScheduledPatListData
    {
        // ************************************
        public List<AppointmentData> m_listAppointmentsWithAppointmentNote { get; private set; }
        /// <summary>
        /// Each list holds the AppointmentData rows for one report section. The setters are
        /// private, so only this class adds to them, and nothing here ever clears them.
        /// </summary>
        public List<AppointmentData> m_listAppointmentsWithLabCase { get; private set; }
        public List<AppointmentData> m_listAppointmentsWithSelectedStatus { get; private set; }
        public List<AppointmentData> m_listAppointmentsWithSelectedType { get; private set; }
        public List<AppointmentData> m_listPatientsWithMoreThan_MissedAppointments { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveMedicalAlerts { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHavePatientFamilyAlerts { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveNoteInFamilyFile { get; private set; }
        public List<AppointmentData> m_listPatientsWithBirthdayWithin { get; private set; }
        public List<AppointmentData> m_listNewPatients { get; private set; }
        public List<AppointmentData> m_listPatientsWhoWereReferredToAnotherProviderAtPreviousAppointment { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveTreatmentPlans { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveUnscheduledOrBrokenAppointment { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveFamilyMemberWithNoFutureAppointment { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveConsentDate_ago { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHavePreviousQuestionnaireResponse_ago { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveNoEmailAddress { get; private set; }
        public List<AppointmentData> m_listPatientsWhoDoNotHave_PhoneNum { get; private set; }
        public List<AppointmentData> m_listPatientsWithInsuranceAndEligibilityStatusThatIsNotEligible { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveNoInsurance { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveAccountBalanceOver_Size { get; private set; }
        public List<AppointmentData> m_listPatientsWhoHaveFamilyPaymentAgreementPastDue { get; private set; }
        public List<AppointmentData> m_listPatientWhoHaveGuarantorNoteInLedger { get; private set; }
        public List<AppointmentData> m_listPatientWhoHaveSelectedBillingType { get; private set; }

        // ***************************************************
        private DatabaseData m_databaseData;
        /// <summary>
        /// Supplies SectionsAndOrderSavedOrder and SectionsAndOrderCheckState, which
        /// PopulateApptDataList reads as parallel sequences matched by index.
        /// </summary>
        private HuddleOptions m_filterOptions;

        // ***************************************************
        // ***************************************************
        public ScheduledPatListData(DatabaseData databaseData)
        {
            // databaseData must not be null, because the next line dereferences it to get the
            // filter options.
            m_databaseData = databaseData;
            m_filterOptions = m_databaseData.m_filterOptions;

            // Every list must exist before PopulateApptDataList runs, because the section fillers
            // call Add and Sort on them. Moving the populate call above these lines would throw a
            // NullReferenceException.
            m_listAppointmentsWithAppointmentNote = new List<AppointmentData>();
            m_listAppointmentsWithLabCase = new List<AppointmentData>();
            m_listAppointmentsWithSelectedStatus = new List<AppointmentData>();
            m_listAppointmentsWithSelectedType = new List<AppointmentData>();
            m_listPatientsWithMoreThan_MissedAppointments = new List<AppointmentData>();
            m_listPatientsWhoHaveMedicalAlerts = new List<AppointmentData>();
            m_listPatientsWhoHavePatientFamilyAlerts = new List<AppointmentData>();
            m_listPatientsWhoHaveNoteInFamilyFile = new List<AppointmentData>();
            m_listPatientsWithBirthdayWithin = new List<AppointmentData>();
            m_listNewPatients = new List<AppointmentData>();
            m_listPatientsWhoWereReferredToAnotherProviderAtPreviousAppointment = new List<AppointmentData>();
            m_listPatientsWhoHaveTreatmentPlans = new List<AppointmentData>();
            m_listPatientsWhoHaveUnscheduledOrBrokenAppointment = new List<AppointmentData>();
            m_listPatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment = new List<AppointmentData>();
            m_listPatientsWhoHaveFamilyMemberWithNoFutureAppointment = new List<AppointmentData>();
            m_listPatientsWhoHaveConsentDate_ago = new List<AppointmentData>();
            m_listPatientsWhoHavePreviousQuestionnaireResponse_ago = new List<AppointmentData>();
            m_listPatientsWhoHaveNoEmailAddress = new List<AppointmentData>();
            m_listPatientsWhoDoNotHave_PhoneNum = new List<AppointmentData>();
            m_listPatientsWithInsuranceAndEligibilityStatusThatIsNotEligible = new List<AppointmentData>();
            m_listPatientsWhoHaveNoInsurance = new List<AppointmentData>();
            m_listPatientsWhoHaveAccountBalanceOver_Size = new List<AppointmentData>();
            m_listPatientsWhoHaveFamilyPaymentAgreementPastDue = new List<AppointmentData>();
            m_listPatientWhoHaveGuarantorNoteInLedger = new List<AppointmentData>();
            m_listPatientWhoHaveSelectedBillingType = new List<AppointmentData>();

            // Population happens inside the constructor, so the lists are complete as soon as the
            // object exists. Calling PopulateApptDataList or PopulateOneSection again would append
            // the same appointments a second time and increment the patient counters again.
            PopulateApptDataList();
        }

        // *************************************
        public void PopulateApptDataList()
        {
            // Position in the saved order, used to look up the matching entry in the check-state
            // collection. For example, with saved order [NewPatients, PatientsWhoHaveNoInsurance]
            // and check state [false, true], only m_listPatientsWhoHaveNoInsurance gets filled.
            int sectionNum = 0;
            foreach(EHuddleSectionAndOrder section in m_filterOptions.SectionsAndOrderSavedOrder)
            {
                // SectionsAndOrderCheckState needs at least as many entries as
                // SectionsAndOrderSavedOrder, or this index goes out of range. An unchecked
                // section leaves its list empty, and its patients' counters untouched.
                if(m_filterOptions.SectionsAndOrderCheckState[sectionNum] == true)
                {
                    // some of these have custom sorting after the list is created so if the sections
                    // are missing from the report the problem could be here!
                    PopulateOneSection(section);
                }
                // Incremented for every section, checked or not, so the index stays aligned with
                // the saved order.
                sectionNum++;
            }
        }

        /// <summary>
        /// Maps one section to the code that fills its list. It is public, so a caller can fill a
        /// single section directly, with the same duplicate-append effect if that section was
        /// already filled.
        /// </summary>
        public void PopulateOneSection(EHuddleSectionAndOrder section)
        {
            switch (section)
            {
                // The four appointment-level sections use dedicated methods because they also test
                // each appointment, not just the patient flag.
                case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
                    AddAppointmentsWithAppointmentNote();
                    break;
                case EHuddleSectionAndOrder.AppointmentsWithLabCase:
                    AddAppointmentsWithLabCase();
                    break; 
                case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
                    AddAppointmentsWithSelectedStatus();
                    break;
                case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
                    AddAppointmentsWithSelectedType();
                    break;
                // Every patient-level section shares AddPatientToList and passes in its own target
                // list. IsOptionSelected maps the same section value to the patient flag.
                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    AddPatientToList(section, m_listPatientsWithMoreThan_MissedAppointments);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
                    AddPatientToList(section, m_listPatientsWhoHaveMedicalAlerts);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
                    AddPatientToList(section, m_listPatientsWhoHavePatientFamilyAlerts);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
                    AddPatientToList(section, m_listPatientsWhoHaveNoteInFamilyFile);
                    break;
                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    AddPatientToList(section, m_listPatientsWithBirthdayWithin);
                    break;
                case EHuddleSectionAndOrder.NewPatients:
                    AddPatientToList(section, m_listNewPatients);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
                    AddPatientToList(section, m_listPatientsWhoWereReferredToAnotherProviderAtPreviousAppointment);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
                    AddPatientToList(section, m_listPatientsWhoHaveTreatmentPlans);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
                    AddPatientToList(section, m_listPatientsWhoHaveUnscheduledOrBrokenAppointment);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
                    AddPatientToList(section, m_listPatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
                    AddPatientToList(section, m_listPatientsWhoHaveFamilyMemberWithNoFutureAppointment);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    AddPatientToList(section, m_listPatientsWhoHaveConsentDate_ago);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    AddPatientToList(section, m_listPatientsWhoHavePreviousQuestionnaireResponse_ago);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
                    AddPatientToList(section, m_listPatientsWhoHaveNoEmailAddress);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    AddPatientToList(section, m_listPatientsWhoDoNotHave_PhoneNum);
                    break;
                case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
                    AddPatientToList(section, m_listPatientsWithInsuranceAndEligibilityStatusThatIsNotEligible);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
                    AddPatientToList(section, m_listPatientsWhoHaveNoInsurance);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    AddPatientToList(section, m_listPatientsWhoHaveAccountBalanceOver_Size);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
                    AddPatientToList(section, m_listPatientsWhoHaveFamilyPaymentAgreementPastDue);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
                    AddPatientToList(section, m_listPatientWhoHaveGuarantorNoteInLedger);
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
                    AddPatientToList(section, m_listPatientWhoHaveSelectedBillingType);
                    break;
                // Any other enum value leaves every list unchanged.
                default:
                    break;
            }
        }

        // *************************************
        // *************************************
        void AddPatientToList(EHuddleSectionAndOrder section, List<AppointmentData> apptList)
        {
            // Scans every loaded patient, not only those already on another section. A patient can
            // therefore appear in several lists.
            foreach (PatientData patData in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                // The section decides which precomputed boolean on PatientData is tested. This
                // method does not evaluate the criterion itself.
                if (IsOptionSelected(patData, section))
                {
                    // Starts at the largest possible date, so the first appointment always passes
                    // the comparison below.
                    DateTime minApptDate = DateTime.MaxValue;

                    // Counted once per patient per section, before the appointment loop. A patient
                    // whose ApptDataList is empty is still counted but adds no row.
                    patData.m_numSectionsPatIsListedOn++;

                    // Adds an appointment each time its date is strictly earlier than every date
                    // seen so far, in ApptDataList order. For example, dates 10th, 8th, 9th add
                    // the 10th and then the 8th, and skip the 9th. If the list is already in
                    // ascending date order, only the first appointment is added. An appointment on
                    // the same date as the current minimum is skipped.
                    foreach(AppointmentData ApptData in patData.ApptDataList)
                    {
                        if (minApptDate > ApptData.m_appointmentRecord.Date)
                        {
                            minApptDate = ApptData.m_appointmentRecord.Date;
                            apptList.Add(ApptData);
                        }
                    }
                }
            }
            // Orders the whole section with AppointmentData's default comparison. Rows from
            // different patients end up interleaved by that ordering, not grouped by patient.
            apptList.Sort();
        }

        //*************************************************
        bool IsOptionSelected(PatientData patData, EHuddleSectionAndOrder section)
        {
            // Defaults to false, so a section without a case here selects no patient.
            bool isOptionSelected = false;
            switch(section)
            {
                // The appointment-level sections are mapped here too, to the same flags their
                // dedicated methods test. PopulateOneSection does not route them through
                // AddPatientToList, though, so only the patient-level cases are reached from
                // there.
                case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
                    isOptionSelected = patData.m_TaHasAppointmentNote;
                    break;
                case EHuddleSectionAndOrder.AppointmentsWithLabCase:
                    isOptionSelected = patData.m_TaHasLabCase;
                    break;
                case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
                    isOptionSelected = patData.m_TaHasSelectedStatus;
                    break;
                case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
                    isOptionSelected = patData.m_TaHasApptType;
                    break;
                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    isOptionSelected = patData.m_TaHasMissedAppointments;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
                    isOptionSelected = patData.m_TaHasMedicalAlerts;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
                    isOptionSelected = patData.m_TaHasPatientAlerts;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
                    isOptionSelected = patData.m_TaHasPatientNote;
                    break;
                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    isOptionSelected = patData.m_TaHasBirthdayInTimePeriod;
                    break;
                case EHuddleSectionAndOrder.NewPatients:
                    isOptionSelected = patData.m_TaIsNewPatient;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
                    isOptionSelected = patData.m_TaReferredTo;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
                    isOptionSelected = patData.m_TaHasTreatmentPlan;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
                    isOptionSelected = patData.m_TaHasUnscheduledOrBrokenAppointment;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
                    isOptionSelected = patData.m_TaHasOverdueCCWithNoFutureAppointment;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
                    isOptionSelected = patData.m_TaHasFamilyMemberWithNoFutureAppointment;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    isOptionSelected = patData.m_TaHasConsentDateOld;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    isOptionSelected = patData.m_TaHasQuestionnaireResponseOld;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
                    isOptionSelected = patData.m_TaHasNoEmailAddress;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    isOptionSelected = patData.m_TaHasNoPhoneNum;
                    break;
                case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
                    isOptionSelected = patData.m_TaInsuranceNotEligible;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
                    isOptionSelected = patData.m_TaHasNoInsurance;
                    break;
                // The flag is read as already computed; the size threshold the section name refers
                // to is not checked here.
                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    isOptionSelected = patData.m_TaHasBalance;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
                    isOptionSelected = patData.m_TaHasPaymentPastDue;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
                    isOptionSelected = patData.m_TaHasGuarantorNote;
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
                    isOptionSelected = patData.m_TaHasBillingType;
                    break;
                default:
                    break; 
            }
            // Returns only the stored flag value. No appointment data is examined at this point.
            return isOptionSelected;
        }

        // ************************************
        // ************************************
        void AddAppointmentsWithSelectedType()
        {
            // Patient flag first, then per-appointment filtering. Unlike AddPatientToList, this
            // can add several appointments from the same patient, one for each appointment whose
            // type is selected.
            foreach (PatientData patData in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                if(patData.m_TaHasApptType)
                {
                    // Counted as soon as the patient flag is true, even if none of the patient's
                    // appointments has a selected type below.
                    patData.m_numSectionsPatIsListedOn++;
                    foreach(AppointmentData ApptData in patData.ApptDataList)
                    {
                        // DatabaseData decides whether a type is in the user's selection.
                        // Appointments with other types are left out, even for a patient who
                        // qualifies.
                        if(m_databaseData.IsAppointmentTypeSelected(ApptData.m_appointmentRecord.ApptType))
                        {
                            m_listAppointmentsWithSelectedType.Add(ApptData);
                        }
                    }
                }
            }
            // Sorted once after all patients are scanned, using AppointmentData's default
            // ordering.
            m_listAppointmentsWithSelectedType.Sort();
        }

        // ************************************
        // ************************************
        void AddAppointmentsWithSelectedStatus()
        {
            // Same pattern as the type section, but it filters each appointment by its Status
            // against the selected statuses.
            foreach (PatientData patData in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                if (patData.m_TaHasSelectedStatus)
                {
                    // Incremented per qualifying patient, not per added appointment. A patient
                    // with three matching appointments still counts as one section.
                    patData.m_numSectionsPatIsListedOn++;
                    foreach (AppointmentData ApptData in patData.ApptDataList)
                    {
                        // Status membership is decided by DatabaseData. An appointment whose
                        // status is not selected is skipped, even when m_TaHasSelectedStatus is
                        // true.
                        if (m_databaseData.IsAppointmentStatusSelected(ApptData.m_appointmentRecord.Status))
                        {
                            m_listAppointmentsWithSelectedStatus.Add(ApptData);
                        }
                    }
                }
            }
            // Sorted after filling, so the order does not depend on the order of the patient
            // collection.
            m_listAppointmentsWithSelectedStatus.Sort();
        }

        // ************************************
        // ************************************
        void AddAppointmentsWithLabCase()
        {
            // Lists every appointment flagged with a lab case for patients whose lab-case flag is
            // set. Appointments are tested through their own m_hasLabCase field, not through
            // DatabaseData.
            foreach (PatientData patData in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                if (patData.m_TaHasLabCase)
                {
                    // Counted once per qualifying patient, before any appointment is examined.
                    patData.m_numSectionsPatIsListedOn++;
                    foreach (AppointmentData ApptData in patData.ApptDataList)
                    {
                        // A patient with several lab-case appointments contributes one row per
                        // flagged appointment.
                        if (ApptData.m_hasLabCase)
                        {
                            m_listAppointmentsWithLabCase.Add(ApptData);
                        }
                    }
                }
            }
            // Orders the lab-case rows with AppointmentData's default comparison, as the other
            // sections do.
            m_listAppointmentsWithLabCase.Sort();
        }

        // ************************************
        // ************************************
        void AddAppointmentsWithAppointmentNote()
        {
            // Lists each appointment carrying a note, for patients whose appointment-note flag is
            // set. A patient with the flag but no flagged appointment is still counted and adds no
            // rows.
            foreach (PatientData patData in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                if (patData.m_TaHasAppointmentNote)
                {
                    // Incremented once for the patient in this section, whatever number of notes
                    // follows.
                    patData.m_numSectionsPatIsListedOn++;
                    foreach (AppointmentData ApptData in patData.ApptDataList)
                    {
                        // Tests the per-appointment note flag, so only the appointments that have
                        // notes are added, not all of the patient's appointments.
                        if (ApptData.m_hasApptNote)
                        {
                            m_listAppointmentsWithAppointmentNote.Add(ApptData);
                        }
                    }
                }
            }
            // Final sort of the note section, done once after all patients are processed.
            m_listAppointmentsWithAppointmentNote.Sort();
        }
    }
}
