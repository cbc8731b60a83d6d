/*
 * Two wrappers open more-information forms: one for an existing patient by id, and one for a new
 * patient whose separate contact fields are bundled into a NewPatientInfo. Both return the form's
 * int result unchanged.
 */
using Rallato.Shared;
using Rallato.Controls;
using System.Windows.Forms;
using Rallato.Shared.Forms;
using Rallato.Common.Appointment;

public class MoreInformationWrapper
{
    public int LaunchMoreInformation( int patId, bool showSelect, bool showAddJournalEntry )
	{
		return MoreInformationForm.Launch( patId, showSelect, showAddJournalEntry );
	}
}

public class MoreInformationNPWrapper
{
    public int LaunchMoreInformationNP(string formattedPatientName, string addressStreet1, string addressStreet2, string city, string state, string zip, string formattedPhoneNumber, string formattedMobileNumber, string eMail)
    {
        // The strings are passed in the constructor's parameter order.
        NewPatientInfo npinfo = new NewPatientInfo(formattedPatientName, addressStreet1, addressStreet2, city, state, zip, formattedPhoneNumber, formattedMobileNumber, eMail);
        return MoreInformationNewPatientForm.Launch(npinfo);
    }
}
