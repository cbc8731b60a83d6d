/*
 * Opens the patient visit form for one appointment id.
 */
using Rallato.Controls;
using Rallato.Shared;
using Rallato.Controls.PatientVisit;

public class PatientVisitFormDlgWrap 
{
    public void LaunchPatientVisitDialog(int AppointmentID) 
    {
        PatientVisitForm.Launch(AppointmentID);
    }
}
