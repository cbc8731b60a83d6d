/*
 * Opens post-dated cheques for a patient and returns the launcher's int result.
 */
using System.Windows.Forms;
using AccountAPI.CanadaPostDatedChecks;

public class PostDatedChequesLaunchWrap
{
    public int LaunchPostDatedCheques(int PatientId)
	{
        return  PostDatedCheques.Launch(PatientId);
    }
}
