/*
 * Opens a lab case view or a new-lab-case form; the appointment time arrives boxed and is unboxed
 * to a DateTime.
 */
using System;
using Rallato.Shared.VALDETIA;

public class VALDETIALabCaseWrapper
{
    public void LaunchViewLabCase(int patientID, int apptID)
    {
        VALDETIALabCase.ViewLabCase(patientID, apptID);
    }

    public void LaunchNewLabCase(int patientID, int apptID, string providerID, ValueType apptDateTime)
    {
        // The unboxing fails if apptDateTime is null or holds anything other than a DateTime.
        VALDETIALabCase.NewLabCase(patientID, apptID, providerID, (DateTime)apptDateTime);
    }
}
