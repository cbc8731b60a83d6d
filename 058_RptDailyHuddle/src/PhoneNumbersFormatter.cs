/*
 * Builds a two-table PhoneNumbersDataSet from loaded DatabaseData: one MainData row with a heading
 * naming the appointment date or dates, then one RowData row per included appointment with time,
 * patient, provider/operatory and phone numbers. The constructor fills both tables, so the data
 * set is complete once construction returns. The UseAppointmentsFor values 0, 1 and 2 select
 * today, tomorrow or both, both for the heading and for which patients are considered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;

namespace RptDailyHuddle
{
    public class PhoneNumbersFormatter
    {
        /// <summary>
        /// Assigned only in the constructor; callers read the filled data set through this
        /// property.
        /// </summary>
        public PhoneNumbersDataSet m_phoneNumbersDataSet { get; private set; }

        DataTable m_mainDataTable;
        DataTable m_rowData;
        /// <summary>
        /// Used only as the loop counter over a patient's appointments in FormatAllRows.
        /// </summary>
        int m_appointmentIndex;
        DatabaseData m_databaseData;

        public PhoneNumbersFormatter(DatabaseData databaseData)
        {
            m_databaseData = databaseData;
            m_phoneNumbersDataSet = new PhoneNumbersDataSet();

            m_mainDataTable = m_phoneNumbersDataSet.Tables["MainData"];
            m_rowData = m_phoneNumbersDataSet.Tables["RowData"];
            m_appointmentIndex = 0;
            FormatMainData();
            FormatAllRows();
        }

        void FormatMainData()
        {
            DataRow row = m_mainDataTable.NewRow();
            String reportDate = "Appointments for ";

            // Any UseAppointmentsFor value other than 0, 1 or 2 leaves the heading as just
            // "Appointments for ".
            if (m_databaseData.m_filterOptions.UseAppointmentsFor == 0)
            {
                reportDate += DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
            }
            else if (m_databaseData.m_filterOptions.UseAppointmentsFor == 1)
            {
                reportDate += DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
            }
            else if (m_databaseData.m_filterOptions.UseAppointmentsFor == 2)
            {
                reportDate += DateUtilities.DateToString(m_databaseData.m_huddleDate, "dddd, MMMM dd, yyyy");
                reportDate += " and ";
                reportDate += DateUtilities.DateToString(m_databaseData.m_tomorrowDate, "dddd, MMMM dd, yyyy");
            }

            row["ReportDate"] = reportDate;
            m_mainDataTable.Rows.Add(row);
        }

        void FormatAllRows()
        {
            int rowId = 0;
            List<PatApptTuple> tupleList = new List<PatApptTuple>();
            PatApptTuple tuple = null;

            foreach (PatientData pat in m_databaseData.m_allPatients.m_patientDataCollection)
            {
                // A patient qualifies only with an appointment on a day the option selects; with
                // option 1, a patient who has only a today appointment is skipped. Each
                // appointment of a qualifying patient is then filtered by IsAppointmentIncluded,
                // not by date here.
                if ((pat.m_hasApptForToday && (m_databaseData.m_filterOptions.UseAppointmentsFor == 0 || m_databaseData.m_filterOptions.UseAppointmentsFor == 2)) ||
                (pat.m_hasApptForTomorrow && (m_databaseData.m_filterOptions.UseAppointmentsFor == 1 || m_databaseData.m_filterOptions.UseAppointmentsFor == 2)))
                {
                    if (m_databaseData.IsPatientIncluded(pat))
                    {
                        for (m_appointmentIndex = 0; m_appointmentIndex < pat.ApptDataList.Count; m_appointmentIndex++)
                        {
                            if (m_databaseData.IsAppointmentIncluded(pat, pat.ApptDataList[m_appointmentIndex]))
                            {
                                tuple = new PatApptTuple(pat, pat.ApptDataList[m_appointmentIndex]);
                                // Each tuple is given the current sort option before the whole
                                // list is sorted below.
                                tuple.m_sortOption = m_databaseData.m_filterOptions.SortOptions;
                                tupleList.Add(tuple);
                            }
                        }
                    }
                }
            }

            // Sorting happens before keys are assigned, so each row's Key is its position in
            // sorted order: 0, 1, 2 and so on.
            tupleList.Sort();

            foreach (PatApptTuple tp in tupleList)
            {
                FormatRow(rowId, tp.Patient, tp.Appt);
                rowId++;
            }
        }

        void FormatRow(int RowId, PatientData patient, AppointmentData apptData)
        {
            DataRow row = m_rowData.NewRow();

            row["ApptDate"] = Utilities.GetDateString(apptData.m_appointmentRecord.Date);
            row["ApptTime"] = DateUtilities.TimeSpanToString(apptData.m_appointmentRecord.Time);
            row["PatName"] = patient.m_patientName;
            row["Others"] = String.Empty;

            // Provider and operatory ids joined with a slash; ids 3 and 7 give "3/7".
            string provOpr = string.Format("{0}/{1}", apptData.m_appointmentRecord.ProviderId, apptData.m_appointmentRecord.OperatoryId);

            row["Prov"] = provOpr;
            // Phone columns are preset to empty so none is left unset when the patient record is
            // missing.
            row["Home"] = String.Empty;
            row["Work"] = String.Empty;
            row["FAX"] = String.Empty;
            row["Mobile"] = String.Empty;
            row["Other"] = String.Empty;

            if (patient.m_patientRecord != null)
            {
                byte privacyFlags = (byte)patient.m_patientRecord.PrivacyFlags;
                row["Home"] = Utilities.CheckForPrivatePhone(privacyFlags, patient.HomePhoneNumber);
                // Work phone and extension are joined with a space, so an empty extension leaves a
                // trailing space.
                row["Work"] = Utilities.CheckForPrivatePhone(privacyFlags, patient.m_patientRecord.WorkPhone + " " + patient.m_patientRecord.WorkExt);
                row["FAX"] = Utilities.CheckForPrivatePhone(privacyFlags, patient.m_patientRecord.Fax);
                // The Mobile column is filled from the record's Pager field.
                row["Mobile"] = Utilities.CheckForPrivatePhone(privacyFlags, patient.m_patientRecord.Pager);
                row["Other"] = Utilities.CheckForPrivatePhone(privacyFlags, patient.m_patientRecord.OtherPhone);
            }
            else
            {
                // Without a patient record the home number is written without any privacy check,
                // and the other phone columns stay empty.
                row["Home"] = patient.HomePhoneNumber;
            }

            row["Key"] = RowId;

            m_rowData.Rows.Add(row);
        }
    }
}
