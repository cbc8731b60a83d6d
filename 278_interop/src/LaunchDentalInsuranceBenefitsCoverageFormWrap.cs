/*
 * Opens the insurance benefits and coverage form either for a patient or, without one, for a
 * carrier and claim, and reads a patient's insurance alert details as an int.
 */
using System.Windows.Forms;
using Rallato.Shared;
using Pelnero.Common.Main.Insurance;
using Pelnero.Common;
using Brivino.Pos.Entities;

public class LaunchDentalInsuranceBenefitsCoverageFormWrap
{
    public void LaunchDentalInsuranceBenefitsCoverageForm(int patId, int insPosition, bool isDental, bool isEditMode,
            int defaultPage)
    {
        // Visual styles are enabled before each form opens so that its controls draw with them.
        Application.EnableVisualStyles();
        InsuranceMain.CallExecute(patId, insPosition, isEditMode, defaultPage);
    }

    public void LaunchDentalInsuranceBenefitsCoverageFormWithoutPatient(int carrierId, int claimId, bool isEditMode)
    {
        Application.EnableVisualStyles();
        InsuranceMain.CallExecuteWithoutPatient(carrierId, claimId, isEditMode);
    }

    public int GetInsuranceAlertDetails(int patId, int insPosition)
    {
        return InsuranceMain.GetInsuranceAlertDetails(patId, insPosition);
    }
}
