using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.POAssist;
using System.Windows.Forms;

public class SelectPatientWrapper
{
    unsafe public int SelectPatient(int * pPatId, ref string user, int flavor, int moduletype)
    {
        SelectPatientForm.ReturnValueEnum retVal;
        Patient pat = null;

        // The incoming id preselects a patient; a value of 0 or less starts with an empty Patient.
        int PatId = *pPatId;

        pat = (PatId > 0) ? new Patient(PatId) : new Patient();

        // The picker's module form gives no result and sets its flag when cancelled (as 019 and 059
        // read it); a pick is the commit, Ok, and a cancel is Abandon.
        bool cancelled = false;

        SelectPatientForm.Launch(ref pat, ref cancelled, user,
            (SelectPatientForm.SelectPatientFormFlavor)flavor, (Rallato.Common.EPelneroModule)moduletype);
        bool retCommit = !cancelled;
        retVal = retCommit ? SelectPatientForm.ReturnValueEnum.Ok : SelectPatientForm.ReturnValueEnum.Abandon;

        // The id and name are written back only when the selection was committed and the commit
        // was not aborted.
        if ((retCommit) && (retVal != SelectPatientForm.ReturnValueEnum.SelectCommitFunctionAborted))
        {
            *pPatId = pat.PatientId;
            user = pat.Name_LFM;

            if (pat.IsGuarantor)
            {
                // The name is prefixed with "*" for a guarantor and with a space otherwise, so the
                // name text always starts at the second character.
                user = user.Insert(0, "*");
            }
            else
            {
                user = user.Insert(0, " ");
            }

            return (int)retVal;
        }
        else
        {
            // Values -2 and -3 (New and Edit) are returned even without a commit; other outcomes
            // give 0.
            if (((int)retVal == -2) || ((int)retVal == -3))  // For New & Edit.
            {
                return (int)retVal;
            }
        }

        return 0;
    }
}
