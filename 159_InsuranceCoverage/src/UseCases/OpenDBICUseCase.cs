/*
 * Opens the insurance benefits and coverage dialog, either for a patient position or for a carrier
 * and claim. Before delegating to the insurance presenter, it checks whether edit mode is allowed.
 * Any exception is logged to the console and reported to the user in an error message box.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Insurance;
using Rallato.Common.Security;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.UseCases
{
  public class OpenDBICUseCase
  {
    private readonly IInsurancePresenter _insurancePresenter;
    private readonly IPermissionsUseCase _permissionUseCase;
    private readonly IDisplayMessageBoxPresenter _displayMessageBoxPresenter;

    public OpenDBICUseCase(
      IInsurancePresenter insurancePresenter,
      IPermissionsUseCase permissionUseCase,
      IDisplayMessageBoxPresenter displayMessageBoxPresenter
    )
    {
      _insurancePresenter = insurancePresenter;
      _permissionUseCase = permissionUseCase;
      _displayMessageBoxPresenter = displayMessageBoxPresenter;
    }

    public void LoadInsurancePatient(int patientId, EInsurancePosition position, bool isEditMode, EInsurancePage defaultPage) 
    {
      try
      {
        // A user without the add/edit right is downgraded to read-only instead of refused. A user
        // who has the right is also passed through CheckPermissions, and a false result there
        // cancels opening entirely. Read-only requests skip both checks.
        if (isEditMode && !_permissionUseCase.DoesUserHaveRight(_permissionUseCase.GetLoggedInUser(),
          EPermission.InsurancePlanAddEdit))
          isEditMode = false;
        else if (isEditMode && !_permissionUseCase.CheckPermissions(EPermission.InsurancePlanAddEdit))
          return;

        // The permissions use case is passed along so the view model can apply its own checks.
        _insurancePresenter.Display(patientId, position, isEditMode, defaultPage, _permissionUseCase);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        _displayMessageBoxPresenter.Display(
          "Failed to load insurance records.\nRestart Pelnero to launch the Benefits/Coverage dialog."
          , "Pelnero Dental Systems"
          , MessageBoxButtons.OK
          , MessageBoxIcon.Hand);
      }
    }

    public void LoadInsuranceWithoutPatient(int carrierId, int claimId, bool isEditMode)
    {
      try
      {
        // Uses the same permission rules as the patient path.
        if (isEditMode && !_permissionUseCase.DoesUserHaveRight(_permissionUseCase.GetLoggedInUser(),
          EPermission.InsurancePlanAddEdit))
          isEditMode = false;
        else if (isEditMode && !_permissionUseCase.CheckPermissions(EPermission.InsurancePlanAddEdit))
          return;

        _insurancePresenter.Display(carrierId, claimId, isEditMode, _permissionUseCase);
      }
      catch (Exception ex)
      {
        // Unlike the patient path, this one shows the message box before writing the exception to
        // the console.
        _displayMessageBoxPresenter.Display(
          "Failed to load insurance records.\nRestart Pelnero to launch the Benefits/Coverage dialog."
          , "Pelnero Dental Systems"
          , MessageBoxButtons.OK
          , MessageBoxIcon.Hand);
        Console.WriteLine("Exception: " + ex.Message);
      }
    }
  }
}
