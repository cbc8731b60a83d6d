/*
 * Builds the three data tables of a daily huddle report from patient and appointment data loaded
 * beforehand. MainData gets one heading row with the report date, BoxSectionData gets one header
 * row per enabled section, and RowData gets one detail row per listed appointment. All of the work
 * runs from the constructor, so the filled dataset is ready once construction returns. Sections
 * are visited in the user's saved order. For each section, every patient is tested against a
 * precomputed per-section flag, and the qualifying appointments are gathered into one shared list
 * that is cleared, sorted and turned into rows before the next section starts. Switch statements
 * keyed on the section enum supply each section's layout, title, column headers, cell values and
 * note text.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Rallato.Shared.Legacy;
using Rallato.ReportBase;
using Rallato.ReportBase.PageFoot;
using Rallato.PatList.Common;
using Rallato.PatList.Li;
using Rallato.Shared.Nondb;
using Rallato.XMLEngine;



namespace RptDailyHuddle
{
	public class ScheduledPatListFormatter
	{
		#region Class members
		

		/// <summary>
		/// Cached references to the dataset's MainData, BoxSectionData and RowData tables. They are
		/// set in FormatAllData before any row is added, and every format method writes through
		/// these fields.
		/// </summary>
		DataTable m_mainDataTable;
		DataTable m_boxSectionData;
		DataTable m_rowData;

		/// <summary>
		/// Section title templates indexed by the integer value of EHuddleSectionAndOrder, so their
		/// order must match the enum's order. Entries containing {0} are filled in
		/// GetDiscriptionTitle from the filter options, and the rest are used as stored.
		/// </summary>
		public string[] m_reportSectionsAndOrderText = new string[] {
																	"Appointments with an Appointment Note",
																	"Appointments with a Lab Case",
																	"Appointments with a selected Appointment Status",
																	"Appointments with a selected Appointment Type",
																	"Patients with {0} or more Missed Appointments",
																	"Patients who have Health History Items",
																	"Patients who have Patient/Family Alerts",
																	"Patients who have a Note in the Family File",
																	"Patients with a Birthday within {0}",
																	"New Patients",
																	"Patients who were Referred TO another provider at previous appointment",
																	"Patients who have a Treatment Plan",
																	"Patients who have an Unscheduled or Broken Appointment",
																	"Patients who have overdue Continuing Care with No Future Appointment",
																	"Patients who have a Family Member with No Future Appointment",
																	"Patients who have a Consent Date that is more than {0} ago",
																	"Patients who have previous Questionnaire Response that is more than {0} ago",
																	"Patients who have No Email Address",
																	"Patients who do not have a {0} Phone Number",
																	"Patients with insurance and an Eligibility Status that is not \"Eligible\"",
																	"Patients who have No Insurance",
																	"Patients who have an Account Balance over ${0}",
																	"Patients who have a family Payment Agreement Past Due",
																	"Patients who have a Guarantor Note in Ledger",
																	"Patients who have a selected Billing Type"
																	};

		/// <summary>
		/// The report dataset that callers read. Its only assignment here is in the constructor,
		/// and its tables are fully filled by the time the constructor returns.
		/// </summary>
		public ScheduledPatListDataSet m_scheduledPatListDataSet { get; private set; }
		ScheduledPatListData m_schedPatListData;

		/// <summary>
		/// Scratch list for the section being formatted. FormatBoxSection clears it, fills it and
		/// sorts it, so it holds only one section's appointments at a time.
		/// </summary>
		AllAppointments m_AppointmentsForOneSection;

		DatabaseData m_databaseData;
		HuddleOptions m_filterOptions;

		#endregion Class members

		#region Public and Internal methods

		/// <summary>
		/// Stores the loaded data and options, then creates the empty dataset and the shared
		/// appointment list before formatting starts. These assignments must come first because
		/// every format step reads these fields.
		/// </summary>
		public ScheduledPatListFormatter(DatabaseData databaseData)
		{
			m_databaseData = databaseData;
			m_filterOptions = databaseData.m_filterOptions;

			m_scheduledPatListDataSet = new ScheduledPatListDataSet();
			m_schedPatListData = new ScheduledPatListData(m_databaseData);
			m_AppointmentsForOneSection = new AllAppointments();
			FormatAllData();
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// Fetches the three tables into fields before anything else, because FormatMainData and
		/// FormatGroups add their rows through those fields.
		/// </summary>
		private void FormatAllData()
		{
			//Now get the tables
			m_mainDataTable = m_scheduledPatListDataSet.Tables["MainData"];
			m_boxSectionData = m_scheduledPatListDataSet.Tables["BoxSectionData"];
			m_rowData = m_scheduledPatListDataSet.Tables["RowData"];

			FormatMainData();
			FormatGroups();
		}

		/// <summary>
		/// Builds the single MainData row. UseAppointmentsFor picks which dates are named: 0 gives
		/// the huddle date, 1 gives the tomorrow date, and 2 gives both joined by " and ". Any
		/// other value leaves the text as "Appointments for " with no date after it.
		/// </summary>
		private void FormatMainData()
		{
			DataRow newRow = m_mainDataTable.NewRow();
			string tempStr = "Appointments for ";

			if(m_databaseData.m_filterOptions.UseAppointmentsFor == 0)   //Today
			{
				// The date is spelled out in full: weekday name, month name, two-digit day and
				// four-digit year.
				tempStr += Rallato.Shared.Nondb.DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
			}
			else if(m_databaseData.m_filterOptions.UseAppointmentsFor == 1)   //Tomorrow
			{
				tempStr += Rallato.Shared.Nondb.DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
			}
			else if(m_databaseData.m_filterOptions.UseAppointmentsFor == 2)   //Both
			{
				tempStr += Rallato.Shared.Nondb.DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
				tempStr += " and ";
				tempStr += Rallato.Shared.Nondb.DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
			}

			newRow["ReportDate"] = tempStr;
			m_mainDataTable.Rows.Add(newRow);
		}
		/// <summary>
		/// Walks SectionsAndOrderSavedOrder and reads SectionsAndOrderCheckState at the same index,
		/// so the two lists are read in parallel. Only checked sections get a group, and group ids
		/// count up from 1 without gaps. For example, a saved order of [3, 0, 5] with checks [true,
		/// false, true] makes section 3 group 1 and section 5 group 2.
		/// </summary>
		private void FormatGroups()
		{
			int groupId = (int)1;
			int i = 0;
			EPatListGroupType GroupType = EPatListGroupType.TwoColumnBothLeft;
			EHuddleSectionAndOrder section = EHuddleSectionAndOrder.AppointmentsWithAppointmentNote;
			for(i=0; i<m_filterOptions.SectionsAndOrderSavedOrder.Count; i++)
			{
				// The saved order holds enum values, so the cast recovers the section. The loop
				// index i, not this value, selects the check state.
				section = (EHuddleSectionAndOrder)m_filterOptions.SectionsAndOrderSavedOrder[i];
				if(m_filterOptions.SectionsAndOrderCheckState[i])
				{
					GroupType = GetGroupType(section);
					FormatBoxSection(groupId, GroupType, section);
					// Incremented only for sections that are emitted, so GroupId also works as the
					// visible section number.
					groupId++;
				}
			}
		}

		/// <summary>
		/// Maps a section to the layout stored in the GroupType column of both its header row and
		/// its detail rows. A section with no case keeps TwoColumnBothLeft.
		/// </summary>
		private EPatListGroupType GetGroupType(EHuddleSectionAndOrder section)
		{
			EPatListGroupType GroupType = EPatListGroupType.TwoColumnBothLeft;

			switch(section)
			{
				case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
					GroupType = EPatListGroupType.TwoColumnBothLeftWithNotes;
					break;
				case EHuddleSectionAndOrder.AppointmentsWithLabCase:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
				case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
					GroupType = EPatListGroupType.TwoColumnBothCenteredShort;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
					GroupType = EPatListGroupType.TwoColumnBothLeftWithNotes;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
					GroupType = EPatListGroupType.TwoColumnBothCenteredShort;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
					GroupType = EPatListGroupType.TwoColumnBothLeftWithNotes;
					break;
				case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.NewPatients:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
					GroupType = EPatListGroupType.TwoColumnFirstRight;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
					GroupType = EPatListGroupType.OneColumnLeft;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					GroupType = EPatListGroupType.TwoColumnFirstCentered;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					// The phone section spreads up to five numbers across columns, matching the
					// five column fields that GetColumnData can fill for it.
					GroupType = EPatListGroupType.FiveColumns;
					break;
				case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
					GroupType = EPatListGroupType.TwoColumnBothCenteredShort;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					// The two ThreeColumns sections are the only ones for which GetColumn3Name
					// returns a header and GetColumnData fills column3.
					GroupType = EPatListGroupType.ThreeColumns;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					GroupType = EPatListGroupType.ThreeColumns;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
					GroupType = EPatListGroupType.TwoColumnBothLeftWithNotes;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
					GroupType = EPatListGroupType.TwoColumnBothLeft;
					break;
			}
			return GroupType;
		}

		/// <summary>
		/// Adds the section's header row and then its detail rows, both carrying the same GroupId
		/// and GroupType. All detail rows for the group are added only after the whole patient pass
		/// has finished.
		/// </summary>
		private void FormatBoxSection(int GroupId, EPatListGroupType GroupType, EHuddleSectionAndOrder section)
		{

			DataRow newRow = m_boxSectionData.NewRow();
			// Stored as an int; the same value is written to every detail row of this group in
			// FormatRow.
			newRow["GroupType"] = (int)GroupType;
			newRow["Discription"] = GetDiscriptionTitle(section);
			// SectionNumber is filled only when ScheduledPatientSummary is set; otherwise the
			// header row carries an empty string.
			if(m_databaseData.m_filterOptions.ScheduledPatientSummary)
				newRow["SectionNumber"] = GroupId.ToString();
			else
				newRow["SectionNumber"] = string.Empty;
			// Fixed headers for the four columns that every section shares; only Column1 to
			// Column3 vary by section.
			newRow["ApptDate"] = "Appt Date/Time";
			newRow["Provider"] = "Prov/Op";
			newRow["Patient"] = "Patient";
			newRow["ChartNum"] = "Chart #";
			newRow["Column1"] = GetColumn1Name(section);
			newRow["Column2"] = GetColumn2Name(section);
			newRow["Column3"] = GetColumn3Name(section);
			newRow["GroupId"] = GroupId;
			m_boxSectionData.Rows.Add(newRow);

			//Read every patient and see if he has a match for this group
			m_AppointmentsForOneSection.AppointmentList.Clear();
			// The shared list was just cleared, so it now collects only this section's picks.
			// Without that clear, earlier sections' appointments would repeat here. Every loaded
			// patient is tested, and each qualifying patient adds its matching appointments.
			foreach (PatientData patient in m_databaseData.m_allPatients.m_patientDataCollection)
			{
				if(IncludePatientInRow(patient, section))
				{
					AddPatient(patient, GroupId, GroupType, section);
				}
			}
			// Rows are written only after the sort, so detail rows follow the order that
			// AllAppointments.Sort produces rather than the order in which patients were read.
			m_AppointmentsForOneSection.Sort();
			foreach (AppointmentData apptData in m_AppointmentsForOneSection.AppointmentList)
			{

				// The patient is taken from the appointment itself, because the patient loop above
				// has already ended.
				FormatRow(apptData.m_patientData, apptData, GroupId, GroupType, section);

			}
		}

		/// <summary>
		/// Passes IncludeAppointmentInRow a running count of this patient's appointments already
		/// taken. That count lets patient-level sections take just one appointment while
		/// appointment-level sections may take several.
		/// </summary>
		private void AddPatient(PatientData patient, int GroupId, EPatListGroupType GroupType, EHuddleSectionAndOrder section)
		{
			// Counts only appointments actually added, so appointments that are skipped do not use
			// up the single slot that patient-level sections allow.
			int appointmentIncluded = 0;
			foreach (AppointmentData apptData in patient.ApptDataList)
			{
				if(IncludeAppointmentInRow(apptData, section, appointmentIncluded))
				{
					m_AppointmentsForOneSection.AddAppointment(apptData);
					appointmentIncluded++;
				}
			}
		}


		/// <summary>
		/// Fills the section-specific cells of one detail row. Most sections put a section value in
		/// column1 and the appointment reason in column2. A section with no case returns the
		/// ColumnData as constructed.
		/// </summary>
		private ColumnData GetColumnData(PatientData patient, AppointmentData apptData, EHuddleSectionAndOrder section)
		{
			ColumnData colData = new ColumnData();
			string tempStr = string.Empty;

			switch(section)
			{
				case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.AppointmentsWithLabCase:
					colData.column1 = apptData.m_LabCaseStatus;
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
					colData.column1 = m_databaseData.AppointmentTypeDiscription(apptData.m_appointmentRecord.ApptType);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
					// Column1 is the patient's missed-appointment count and column2 is the date of
					// the last missed one, both read from the patient record.
					colData.column1 = patient.m_patientRecord.MissedAppt.ToString();
					colData.column2 = Utilities.GetDateString(patient.m_patientRecord.LastMissedAppt);
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note that this report excludes Appt Reason as ots own coolumn
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
					// Column1 counts the patient's own alerts and column2 counts the guarantor's
					// alerts.
					colData.column1 = patient.NumPatientAlerts.ToString();
					colData.column2 = patient.NumGuarAlerts.ToString();
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
					colData.column1 = string.Empty;
					if(patient.m_patientRecord != null)
					{
						int yrs;
						int mos;
						int days;
						// Only the years output is used. For a birth month of 07, day 14 and an
						// age of 42, column1 reads "07/14 - 42". A null record leaves column1
						// empty.
						DateUtilities.DateTimeDifference(DateTime.Today, patient.m_patientRecord.BirthDate, out yrs, out mos, out days);
						colData.column1 = string.Format("{0} - {1}", DateUtilities.DateToString(patient.m_patientRecord.BirthDate, "MM/dd"), yrs.ToString());
					}
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //This report excludes Appt Reeason as its own column
					break;
				case EHuddleSectionAndOrder.NewPatients:
					// "Yes" needs both a patient record and a nonzero PatientId; a missing record
					// or a zero id gives "No".
					if(patient.m_patientRecord != null && patient.m_patientRecord.PatientId != 0)
						colData.column1 = "Yes";
					else
						colData.column1 = "No";
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //This report excludes appt reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
					// ReferredDate returns the text for column1 and hands a second value back
					// through tempStr, which becomes column2.
					colData.column1 = patient.ReferredDate(out tempStr);
					colData.column2 = tempStr;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
					colData.column1 = Utilities.GetMoneyString(patient.m_totalAmountTP_procedures, true);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note that this report excludes appt reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
					colData.column1 = patient.m_numUnscheduledOrBrokenAppointments.ToString();
					colData.column2 = apptData.m_appointmentRecord.AppointReason;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
					// Only column1 is set, which fits the single-column OneColumnLeft layout
					// chosen for this section.
					colData.column1 = patient.m_CCTypes;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
					colData.column1 = patient.m_numPatientsInFamily.ToString();
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note that this report excludes appt reason as ots own coolumn
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
					colData.column1 = Utilities.GetDateString(patient.m_patientRecord.ConsentDate);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note that this report excludes appt reason as ots own coolumn
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					{
						colData.column1 = Utilities.GetDateString(patient.m_TaQuestionnaireResponseDate);
						colData.column2 = patient.m_TaQuestionnaireFormName;
					}
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					if(patient.m_patientRecord != null)
					{
						// Each non-empty number gets a letter prefix (H, W, F, M or O) and is
						// passed through CheckForPrivatePhone with the record's privacy flags
						// narrowed to a byte. Empty numbers leave their column unset.
						Rallato.Common.Patient.EPrivacyFlag privacyFlags = patient.m_patientRecord.PrivacyFlags;
						byte flags = (byte)privacyFlags;
						if(patient.HomePhoneNumber.Length > 0)
						{
							colData.column1 = "H" + Utilities.CheckForPrivatePhone(flags, patient.HomePhoneNumber);
						}
						if(patient.m_patientRecord.WorkPhone.Length > 0)
							colData.column2 = "W" + Utilities.CheckForPrivatePhone(flags, patient.m_patientRecord.WorkPhone);
						if(patient.m_patientRecord.Fax.Length > 0)
							colData.column3 = "F" + Utilities.CheckForPrivatePhone(flags, patient.m_patientRecord.Fax);
						if(patient.m_patientRecord.Pager.Length > 0)
							colData.column4 = "M" + Utilities.CheckForPrivatePhone(flags, patient.m_patientRecord.Pager);
						if(patient.m_patientRecord.OtherPhone.Length > 0)
							colData.column5 = "O" + Utilities.CheckForPrivatePhone(flags, patient.m_patientRecord.OtherPhone);
					}
					else
					{
						// Without a patient record there are no privacy flags to pass, so only the
						// home number is shown, as it is stored.
						if(patient.HomePhoneNumber.Length > 0)
						{
							colData.column1 = "H" + patient.HomePhoneNumber;
						}
					}
					break;
				case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
					// Column1 is the eligibility text and column2 is the expiration date under the
					// "Requested" header.
					colData.column1 = patient.EligibilityStatusText();
					colData.column2 = Utilities.GetDateString(patient.m_expirationDate);
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					// Column1 is the balance, column2 is the total of pending claims, and column3
					// is the last payment date.
					colData.column1 = Utilities.GetMoneyString(patient.m_TaTotalBalance, true);
					colData.column2 = Utilities.GetMoneyString(patient.TotalOfAllPendingClaims(), true);
					colData.column3 = Utilities.GetDateString(patient.m_LastPayment);
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					// The payment agreement section uses the same three-column shape: agreement
					// balance, past-due amount and last payment date.
					colData.column1 = Utilities.GetMoneyString(patient.PayAgreementBalance, true);
					colData.column2 = Utilities.GetMoneyString(patient.PayAgreementPastDueAmount, true);
					colData.column3 = Utilities.GetDateString(patient.PayAgreementLastPayment);
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					colData.column2 = apptData.m_appointmentRecord.AppointReason;   //Note this report excludes Appt Reason as its own column
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
					colData.column1 = m_databaseData.GetAppointmentStatusName(apptData.m_appointmentRecord.Status);
					// Column2 shows the billing type name looked up from the patient's billing
					// type value.
					colData.column2 = m_databaseData.BillingTypeName(patient.m_BillingType);
					break;
			}
			return colData;
		}

		/// <summary>
		/// Header for column1, matching what GetColumnData puts in column1 for the same section. An
		/// unlisted section gets an empty header.
		/// </summary>
		private string GetColumn1Name(EHuddleSectionAndOrder section)
		{
			string name = string.Empty;
			switch(section)
			{
				case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.AppointmentsWithLabCase:
					name = "Lab Case Status";
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
					name = "Appt Type";
					break;
				case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
					name = "# Missed";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
					name = "# of Pat Alerts";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
					name = "Birthday - Age";
					break;
				case EHuddleSectionAndOrder.NewPatients:
					name = "In Family File?";
					break;
				case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
					name = "Referred Date";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
					name = "Amount";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
					name = "# of Appts";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
					name = "Continuing Care Types:";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
					name = "# in Family";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
					name = "Consent Date";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					name = "Response Date";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					name = "Phone Numbers";
					break;
				case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
					name = "Eligibility Status";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					name = "Balance";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					name = "PA Balance";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
					name = "Appt Status";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
					name = "Appt Status";
					break;
			}
			return name;
		}
		/// <summary>
		/// Starts from "Appointment Reason" because most sections put the appointment reason in
		/// column2, and overrides only the sections that put something else there. The phone
		/// section gets an empty header.
		/// </summary>
		private string GetColumn2Name(EHuddleSectionAndOrder section)
		{
			string name = "Appointment Reason";
			switch(section)
			{
				case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
					name = "Last Missed";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
					name = "# of Fam Alerts";
					break;
				case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
					name = "Referred TO";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
					name = "Continuing Care Types:";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					name = "Questionnaire Form";
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					name = string.Empty;
					break;
				case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
					name = "Requested";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					name = "Pending Claim";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					name = "Past Due";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
					name = "Billing Type";
					break;
			}
			return name;
		}
		/// <summary>
		/// Only the two three-column sections name a third column; every other section leaves it
		/// empty.
		/// </summary>
		private string GetColumn3Name(EHuddleSectionAndOrder section)
		{
			string name = string.Empty;
			switch(section)
			{
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					name = "Last Payment";
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					name = "Last Payment";
					break;

			}
			return name;
		}

		/// <summary>
		/// Looks up the template by the section's enum value. The six sections whose templates
		/// carry {0} have it filled from the filter options, and all other titles are returned as
		/// stored.
		/// </summary>
		private string GetDiscriptionTitle(EHuddleSectionAndOrder section)
		{
			string temp = string.Empty;
			string temp2 = string.Empty;
			int sectionIndex = (int)section;
			switch(section)
			{
				case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					// When the count is 1, the template's last character is dropped before
					// formatting, so the title reads "Patients with 1 or more Missed Appointment".
					// A count of 3 gives "Patients with 3 or more Missed Appointments".
					if(m_filterOptions.MissedAppts == 1)
						temp = temp.Substring(0, temp.Length - 1);
					temp2 = string.Format(temp, m_filterOptions.MissedAppts);
					break;
				case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					temp2 = string.Format(temp, m_filterOptions.GetTimeString(m_filterOptions.BirthdayNum, m_filterOptions.BirthdayType));
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					// ConsentDateType, like ResponseType below, is passed to GetTimeString raised
					// by one, whereas BirthdayType above is passed as stored.
					temp2 = string.Format(temp, m_filterOptions.GetTimeString(m_filterOptions.ConsentDateNum, m_filterOptions.ConsentDateType + 1));
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					temp2 = string.Format(temp, m_filterOptions.GetTimeString(m_filterOptions.ResponseNum, m_filterOptions.ResponseType + 1));
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					temp2 = string.Format(temp, m_filterOptions.GetPhoneTypesString());
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					temp = m_reportSectionsAndOrderText[sectionIndex];
					// The template already holds the "$" sign, so only the ToString text of
					// AccountBalance is inserted after it.
					temp2 = string.Format(temp, m_filterOptions.AccountBalance.ToString());
					break;
				default:
					temp2 = m_reportSectionsAndOrderText[sectionIndex];
					break;
			}
			// Falls back to the unformatted template whenever the formatted title comes out empty.
			if(temp2.Length < 1)
				temp2 = temp;
			return temp2;
		}

		/// <summary>
		/// Writes one RowData row. GroupType and GroupId repeat the values of the section's header
		/// row, which ties each detail row to its box section.
		/// </summary>
		private void FormatRow(PatientData patient, AppointmentData apptData, int GroupId, EPatListGroupType GroupType, EHuddleSectionAndOrder section)
		{
			DataRow newRow = m_rowData.NewRow();
			newRow["GroupType"] = (int)GroupType;
			string tempStr = string.Empty;
			// m_numSectionsPatIsListedOn is only read here. A patient counted on two or more
			// sections gets a "*" in rStar.
			if(patient.m_numSectionsPatIsListedOn > 1)
				tempStr = "*";
			newRow["rStar"] = tempStr;
			newRow["rApptDate"] = Rallato.Shared.Nondb.DateUtilities.DateToString(apptData.m_appointmentRecord.Date, "MM/dd/yy");
			newRow["rApptTime"] = Rallato.Shared.Nondb.DateUtilities.TimeSpanToString(apptData.m_appointmentRecord.Time);
			// Provider and operatory ids are joined by a slash to match the "Prov/Op" header;
			// ProviderId 4 and OperatoryId 2 give "4/2".
			tempStr = string.Format("{0}/{1}", apptData.m_appointmentRecord.ProviderId, apptData.m_appointmentRecord.OperatoryId);
			newRow["rProvider"] = tempStr;
			tempStr = string.Empty;
			int alertCount;
			// In family sections, a patient for whom PatientShouldIndicateOthers returns true gets
			// "+ " before the name. The && short-circuits, so the call is skipped for other
			// sections, and the out count is not used here.
			if(FamilyTypeSection(section) && patient.PatientShouldIndicateOthers(section, out alertCount))
				tempStr += "+ ";
			tempStr += patient.m_patientName;
			newRow["rPatient"] = tempStr;
			tempStr = string.Empty;
			// The chart number stays empty when the patient has no record, the same null guard
			// used in GetColumnData.
			if(patient.m_patientRecord != null)
				tempStr = patient.m_patientRecord.ChartNum;
			newRow["rChartNum"] = tempStr;

			ColumnData colData = GetColumnData(patient, apptData, section);
			newRow["rColumn1"] = colData.column1;
			newRow["rColumn2"] = colData.column2;
			newRow["rColumn3"] = colData.column3;
			newRow["rColumn4"] = colData.column4;
			newRow["rColumn5"] = colData.column5;
			// GetNoteTitle returns an empty string, so any label for the note comes from the Note
			// value that GetNote builds.
			newRow["NoteTitle"] = GetNoteTitle();
			newRow["Note"] = GetNote(patient, apptData, section);

			newRow["GroupId"] = GroupId;
			m_rowData.Rows.Add(newRow);
		}

		/// <summary>
		/// Builds the Note column. The appointment-note section appends the appointment's note to
		/// "Note: ". Three patient sections replace that prefix with their own label and text.
		/// Every other section gets just "Note: ".
		/// </summary>
		private string GetNote(PatientData patient, AppointmentData apptData, EHuddleSectionAndOrder section)
		{
			string tempStr = "Note: ";
			switch(section)
			{
				case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
					tempStr += apptData.m_Note;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
					tempStr = "Health History: ";
					tempStr += patient.MedicalAlertString;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
					tempStr = "Patient Notes: ";
					tempStr += patient.PatientNoteString;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
					tempStr = "Guar Notes: ";
					tempStr += patient.GuarantorNoteString;
					break;
			}
			return tempStr;
		}

		/// <summary>
		/// A patient qualifies only if PatientHasApptWithSelectedProvider is true and the patient's
		/// precomputed flag for the section is set. The flags are only read here; none is computed.
		/// </summary>
		private bool IncludePatientInRow(PatientData patient, EHuddleSectionAndOrder section)
		{
			bool include = false;
			if(patient.PatientHasApptWithSelectedProvider())
			{
				switch(section)
				{
					case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
						include = patient.m_TaHasAppointmentNote;
						break;
					case EHuddleSectionAndOrder.AppointmentsWithLabCase:
						include = patient.m_TaHasLabCase;
						break;
					case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
						include = patient.m_TaHasSelectedStatus;
						break;
					case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
						include = patient.m_TaHasApptType;
						break;
					case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
						include = patient.m_TaHasMissedAppointments;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveMedicalAlerts:
						include = patient.m_TaHasMedicalAlerts;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
						include = patient.m_TaHasPatientAlerts;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
						include = patient.m_TaHasPatientNote;
						break;
					case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
						include = patient.m_TaHasBirthdayInTimePeriod;
						break;
					case EHuddleSectionAndOrder.NewPatients:
						include = patient.m_TaIsNewPatient;
						break;
					case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
						include = patient.m_TaReferredTo;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveTreatmentPlans:
						include = patient.m_TaHasTreatmentPlan;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveUnscheduledOrBrokenAppointment:
						include = patient.m_TaHasUnscheduledOrBrokenAppointment;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveOverdueContinuingCareWithNoFutureAppointment:
						include = patient.m_TaHasOverdueCCWithNoFutureAppointment;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
						include = patient.m_TaHasFamilyMemberWithNoFutureAppointment;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
						include = patient.m_TaHasConsentDateOld;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
						include = patient.m_TaHasQuestionnaireResponseOld;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
						include = patient.m_TaHasNoEmailAddress;
						break;
					case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
						include = patient.m_TaHasNoPhoneNum;
						break;
					case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
						include = patient.m_TaInsuranceNotEligible;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
						include = patient.m_TaHasNoInsurance;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
						include = patient.m_TaHasBalance;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
						include = patient.m_TaHasPaymentPastDue;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
						include = patient.m_TaHasGuarantorNote;
						break;
					case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
						include = patient.m_TaHasBillingType;
						break;
				}
				int alertCount;
				// In family sections, a patient is dropped when PatientShouldIndicateOthers
				// returns false and its out count is above one. A count of 0 or 1, or a true
				// result, leaves the flag decision unchanged. This check runs after the switch, so
				// it can only turn include off.
				if(FamilyTypeSection(section) && !patient.PatientShouldIndicateOthers(section, out alertCount) && alertCount > 1)
					include = false;
			}
			return include;
		}

		/// <summary>
		/// Returns true for eight sections. The four empty cases and every unlisted section return
		/// false. Both FormatRow and IncludePatientInRow consult it, so adding a section here
		/// changes both the "+ " marker and the filtering.
		/// </summary>
		private bool FamilyTypeSection(EHuddleSectionAndOrder section)
		{
			bool isFamilyTypeSection = false;

			switch(section)
			{
				case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyMemberWithNoFutureAppointment:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
					isFamilyTypeSection = true;
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
					break;
				case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
					break;
				case EHuddleSectionAndOrder.PatientsWithInsuranceAndEligibilityStatusThatIsNotEligible:
					break;
				case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
					break;
			}
			return isFamilyTypeSection;
		}

		/// <summary>
		/// Decides whether one appointment joins the current section. apptNumber is the count of
		/// this patient's appointments already taken; any value above zero starts include at false.
		/// </summary>
		private bool IncludeAppointmentInRow(AppointmentData apptData, EHuddleSectionAndOrder section, int apptNumber)
		{
			bool include = true;
			if(apptNumber > 0)
				include = false;
			// An appointment counts only on a date the options select: the huddle date for 0 or 2,
			// and the tomorrow date for 1 or 2. Any appointment on another date is excluded
			// whatever the section.
			if((apptData.m_appointmentRecord.Date == m_databaseData.m_huddleDate && (m_filterOptions.UseAppointmentsFor == 0 || m_filterOptions.UseAppointmentsFor == 2)) || (apptData.m_appointmentRecord.Date == m_databaseData.m_tomorrowDate && (m_filterOptions.UseAppointmentsFor == 1 || m_filterOptions.UseAppointmentsFor == 2)))
			{
				// The four appointment-level sections overwrite include with a test on each
				// appointment, so they can list several appointments of one patient. Other
				// sections keep the count-based value and take only the first appointment on a
				// selected date. For example, a patient with two appointments on the huddle date
				// in the missed-appointments section has the first listed with apptNumber 0, while
				// the second gets 1 and is left out.
				switch(section)
				{
					case EHuddleSectionAndOrder.AppointmentsWithAppointmentNote:
						include = apptData.m_hasApptNote;
						break;
					case EHuddleSectionAndOrder.AppointmentsWithLabCase:
						include = apptData.m_hasLabCase;
						break;
					case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
						include = m_databaseData.IsAppointmentStatusSelected(apptData.m_appointmentRecord.Status);
						break;
					case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
						include = m_databaseData.IsAppointmentTypeSelected(apptData.m_appointmentRecord.ApptType);
						break;
				}
			}
			else
				include = false;
			return include;
		}

		/// <summary>
		/// Supplies the NoteTitle column of every detail row, and it always returns an empty
		/// string.
		/// </summary>
		private string GetNoteTitle()
		{
			return string.Empty;
		}


		#endregion
	}
}
