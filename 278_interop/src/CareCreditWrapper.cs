using Rallato.Shared;
using Brivino.Core.Entities;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared.VALDETIA;
using CareCredit;

/// <summary>
/// Each method here forwards to the CareCredit library and reports success to the native side as an
/// int, 1 or 0.
/// </summary>
public class CareCreditWrapper
{
    /// <summary>
    /// Launches the Carecredit Practice Setup Dialog.
    /// </summary>

    public void LaunchCareCreditPracticeSetupDialog() 
    {
        CareCredit.CareCreditPracticeSetupForm.PracticeSetupForm();
    }

    /// <summary>
    /// Launches the CareCredit site form for the patient.
    /// </summary>
    /// <param name="patId">The patient identifier.</param>
    /// <param name="amt">The amt.</param>
    public void LaunchCareCreditDialog(int patId, double amt)
    {
        // The amount argument is accepted but only the patient id is passed on.
        CareCredit.LaunchCareCreditSite.SetupForm( patId );
    }

    public int LaunchCareCreditProcessRefund(int patId, double amt)
    {

        // Returns 1 when the refund call reports success and 0 otherwise.
        return CareCredit.LaunchCareCreditSite.ProcessRefund(patId, amt) ? 1 : 0;
    }

    /// <summary>
    /// Launches the Carecredit setup form wrapper.
    /// </summary>
    public void LaunchCareCreditSetupDialog()
    {
        CareCredit.CareCreditSetupForm.SetupForm();
    }



    /// <summary>
    /// Determines whether the CareCredit MID is stored in the database.
    /// </summary>
    public int IsCareCreditMidPresent()
    {
        return CareCreditHelper.IsMidInDatabase() ? 1 : 0;
    }

    public int IsCareCreditAdjustmentType(int defId)
    {
        // The stored option is compared as text, so the id must format exactly like the stored
        // value; for example, defId 42 matches only the string "42".
        return string.Format("{0}", defId) == CareCreditHelper.GetValuesFromOptionsTable("AdjustmentType") ? 1 : 0;
    }

    public int IsCareCreditFeatureAvailable()
    {
        return CareCreditHelper.IsCareCreditFeatureAvailable() ? 1 : 0;
    }
}
