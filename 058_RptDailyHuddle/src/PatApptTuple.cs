/*
 * Wraps a patient and appointment pair so that a list of them can be ordered through IComparable.
 * Every comparison key comes from the appointment record, not from the patient. Which keys are
 * used, and in what order, depends on m_sortOption. It starts at 0 and can be changed after
 * construction because it is a public field.
 */
using System;

namespace RptDailyHuddle
{
    //This class converts out Patient/Appt pairs into objects that can
    //compare themselves to allow easy comparing, sorting etc.
    public class PatApptTuple : IComparable<PatApptTuple>
    {
        /// <summary>
        /// Option 2 sorts by patient name, then date, then time. Option 1 sorts by date, then time,
        /// then name. Any other value sorts by provider id, then date, then time, then name.
        /// CompareTo reads only this instance's option, so all tuples being sorted together should
        /// carry the same value.
        /// </summary>
        public int m_sortOption;

        public PatientData Patient { get; private set; }
        public AppointmentData Appt { get; private set; }
        public PatApptTuple(PatientData patient, AppointmentData appt)
        {
            Patient = patient;
            Appt = appt;
            m_sortOption = 0;
        }

        public int CompareTo(PatApptTuple other)
        {
            int result = 0;
            // For example, with option 2, two appointments for the same name on the same date fall
            // through to time, so a 9:00 visit sorts before a 14:00 one.
            if (m_sortOption == 2)
            {
                result = String.Compare(Appt.m_appointmentRecord.PatientName,
                                          other.Appt.m_appointmentRecord.PatientName);
                if (result == 0)
                {
                    result = DateTime.Compare(Appt.m_appointmentRecord.Date,
                                              other.Appt.m_appointmentRecord.Date);
                    if (result == 0)
                    {
                        result = TimeSpan.Compare(Appt.m_appointmentRecord.Time,
                                                  other.Appt.m_appointmentRecord.Time);
                    }
                } 
            }
            else if (m_sortOption == 1)
            {
                result = DateTime.Compare(Appt.m_appointmentRecord.Date,
                                              other.Appt.m_appointmentRecord.Date);
                if (result == 0)
                {
                    result = TimeSpan.Compare(Appt.m_appointmentRecord.Time,
                                              other.Appt.m_appointmentRecord.Time);
                    if (result == 0)
                    {
                        result = String.Compare(Appt.m_appointmentRecord.PatientName,
                                              other.Appt.m_appointmentRecord.PatientName);
                    }
                }

            }
            else
            {
                result = String.Compare(Appt.m_appointmentRecord.ProviderId,
                                        other.Appt.m_appointmentRecord.ProviderId);
                if (result == 0)
                {
                    result = DateTime.Compare(Appt.m_appointmentRecord.Date,
                                          other.Appt.m_appointmentRecord.Date);
                    if (result == 0)
                    {
                        result = TimeSpan.Compare(Appt.m_appointmentRecord.Time,
                                                  other.Appt.m_appointmentRecord.Time);
                    }
                }

                // This name check sits outside the nested block. It is reached with result still
                // zero only when provider id, date and time all tie.
                if (result == 0)
                {
                    result = String.Compare(Appt.m_appointmentRecord.PatientName,
                                          other.Appt.m_appointmentRecord.PatientName);
                }
            }
            
            return result;
        }
    }
}
