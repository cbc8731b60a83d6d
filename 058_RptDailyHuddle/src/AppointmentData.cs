/*
 * Wraps one appointment record for the daily huddle report, optionally pulling its note text and
 * lab-case status at construction, and orders wrappers for sorting. The constructor sets its flags
 * through HasApptNote and GetLabCase, which also fill m_Note and m_LabCaseStatus as a side effect,
 * so those strings stay empty when their load flag is false. Amount and AppointmentNote read
 * through to the record and fall back to zero or empty when it is null. CompareTo picks one of
 * three key orders from SortOption.
 */
using System;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Rallato.PORep.Production;
using Rallato.PORep.Scheduling;
using Rallato.PatientVisit;
using Rallato.POAssist;

/*
    This class puts the three key chunks of daily appointment data into a single package:
     *  The Appointment record itself
     *  The patient data  -- if it was cached.  The default is that it's not cached.  
     *  The Note associated with the appointment - if there is one.

    The record knows which of the providers it belongs to.
*/
namespace RptDailyHuddle
{
    public class AppointmentData : IComparable<AppointmentData>
    {
        public ApptRecord m_appointmentRecord { get; private set; }
        /// <summary>
        /// Starts null in the constructor, and nothing in this class assigns it.
        /// </summary>
        public PatientData m_patientData;  // not cached

        public bool m_hasApptNote { get; private set; }
        public string m_Note { get; private set; }

        public bool m_hasLabCase { get; private set; }
        public string m_LabCaseStatus { get; private set; }

        /// <summary>
        /// Read by CompareTo on the instance being compared; any value other than the Provider and
        /// Time options falls through to patient-name order.
        /// </summary>
        public int SortOption { get; set; }

        public AppointmentData(ApptRecord appointmentRecord, int sortOption
              , bool loadNote, bool loadLabCase)
        {
            m_appointmentRecord = appointmentRecord;

            m_patientData = null;

            // Set before the load steps so the strings are empty, not null, when loading is
            // skipped.
            m_LabCaseStatus = string.Empty;

            m_Note = string.Empty;
            if (loadNote)
            {
                m_hasApptNote = HasApptNote();
            }
            else
            {
                m_hasApptNote = false;
            }

            if (loadLabCase)
            {
                // GetLabCase both returns the flag and stores the status string.
                m_hasLabCase = GetLabCase();
            }
            else
            {
                m_hasLabCase = false;
            }
            SortOption = sortOption;
        }

        /// <summary>
        /// Returns the record's LabCaseAppt flag and copies its LabCaseStatus text; with no record,
        /// both keep their defaults of false and empty.
        /// </summary>
        private bool GetLabCase()
        {
            bool hasLabCase = false;
            if (m_appointmentRecord != null)
            {
                hasLabCase = m_appointmentRecord.LabCaseAppt;
                m_LabCaseStatus = m_appointmentRecord.LabCaseStatus();
            }
            return hasLabCase;
        }

        private bool HasApptNote()
        {
            bool hasNote = false;
            if (m_appointmentRecord != null)
            {
                // Goes through AppointmentNote, so the note is empty whenever the record is null.
                m_Note = AppointmentNote;
                // Only non-empty note text counts as having a note; an empty string leaves the
                // flag false.
                if (m_Note.Length > 0)
                {
                    hasNote = true;
                }
            }
            return hasNote;
        }

        public decimal Amount
        {
            get
            {
                decimal amount = 0;
                if (m_appointmentRecord != null)
                {
                    amount = m_appointmentRecord.Amount;
                }

                return amount;
            }
        }

        public string AppointmentNote
        {
            get
            {
                if (m_appointmentRecord != null)
                {
                    return m_appointmentRecord.ApptNote;
                }

                return string.Empty;
            }
        }

        // interface members...............
        int IComparable<AppointmentData>.CompareTo(AppointmentData other)
        {
            // Keys are chosen by this instance's SortOption only; when this record is null the
            // result stays 0 and the pair is treated as equal.
            int compare = 0;
            if (m_appointmentRecord != null)
            {
                // Provider order is provider id, then date, then time, then patient name. For the
                // same provider and date, a 9:00 appointment sorts before a 10:00 one because
                // Time.CompareTo returns a negative value.
                if (SortOption == ((int)RptDailyHuddleSortOptions.Provider))
                {
                    compare = string.Compare(m_appointmentRecord.ProviderId, other.m_appointmentRecord.ProviderId);
                    if (compare == 0)
                    {
                        compare = m_appointmentRecord.Date.CompareTo(other.m_appointmentRecord.Date);
                        if (compare == 0)
                        {
                            compare = m_appointmentRecord.Time.CompareTo(other.m_appointmentRecord.Time);
                        }
                    }
                    // Takes effect only when provider, date and time all tie, since any earlier
                    // nonzero result skips it.
                    if (compare == 0)
                    {
                        compare = string.Compare(m_appointmentRecord.PatientName, other.m_appointmentRecord.PatientName);
                    }
                }
                else if (SortOption == ((int)RptDailyHuddleSortOptions.Time))
                {
                    // Time order is date, then time, then patient name.
                    compare = m_appointmentRecord.Date.CompareTo(other.m_appointmentRecord.Date);
                    if (compare == 0)
                    {
                        compare = m_appointmentRecord.Time.CompareTo(other.m_appointmentRecord.Time);
                        if (compare == 0)
                        {
                            compare = string.Compare(m_appointmentRecord.PatientName, other.m_appointmentRecord.PatientName);
                        }
                    }
                }
                else
                {
                    // Default order is patient name, then date, then time.
                    compare = string.Compare(m_appointmentRecord.PatientName, other.m_appointmentRecord.PatientName);
                    if (compare == 0)
                    {
                        compare = m_appointmentRecord.Date.CompareTo(other.m_appointmentRecord.Date);
                        if (compare == 0)
                        {
                            compare = m_appointmentRecord.Time.CompareTo(other.m_appointmentRecord.Time);
                        }
                    }
                }
            }
            return compare;
        }
    }
}
