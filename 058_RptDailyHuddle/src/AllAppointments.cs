/*
 * Keeps appointments in a list that is sorted lazily, using AppointmentData's own ordering. Each
 * add marks the list unsorted, and reading AppointmentList sorts it first if needed. AddApptList
 * points every appointment in the batch at the same PatientData before storing it.
 */
using System;
using System.Collections.Generic;


namespace RptDailyHuddle
{
  #region | AllAppointments |

  public class AllAppointments
  {
    private List<AppointmentData>           m_Appointments;
    /// <summary>
    /// Cleared by every non-null add and set by Sort.
    /// </summary>
    private bool                  m_sorted;

    public AllAppointments()
    {
      m_Appointments = new List<AppointmentData>();
      m_sorted = false;
    }

    public void AddAppointment( AppointmentData apptData )
    {
      if (apptData != null)
      {
        m_Appointments.Add( apptData );
        m_sorted = false;
      }
    }

    //add a list of Appointments for a single patient
    public void AddApptList(List<AppointmentData> apptList, PatientData patData)
    {
      if (apptList != null)
      {
        foreach (AppointmentData apptData in apptList)
        {
          apptData.m_patientData = patData;
          AddAppointment(apptData);
        }
      }
    }
        
    public List<AppointmentData> AppointmentList
    {
      get
      {
        // The internal list itself is returned, so a caller's later edits to it do not clear
        // m_sorted.
        if (!m_sorted)
          Sort();
        return m_Appointments;
      }
    }
    

    public void Sort()
    {
      m_Appointments.Sort();
      m_sorted = true;
    }
  }
  
  #endregion
}
