/*
 * Opens the insurance plan view from one of two entry points: by carrier and claim, or by patient
 * and insurance position. Each overload builds a dental insurance benefit view model with the
 * shared service and the caller's permissions, then passes it to the view.
 */
using Rallato.Common.Insurance;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  public class InsurancePresenter : IInsurancePresenter
  {
    private readonly IInsurancePlanView view;
    private readonly IInsuranceService _service;

    public InsurancePresenter(IInsurancePlanView view, IInsuranceService service)
    {
      this.view = view; 
      _service = service;
    }

    /// <summary>
    /// In the claim path, the view model always opens on the Downgrading page.
    /// </summary>
    public void Display(int carrierId, int claimId, bool isEditMode, IPermissionsUseCase permissionsUseCase)
    {
      view.View(MakeViewModel(carrierId, claimId, isEditMode, permissionsUseCase));
    }

    /// <summary>
    /// In the patient path, the caller chooses the starting page through defaultPage.
    /// </summary>
    public void Display(int patientId, EInsurancePosition position, bool isEditMode, EInsurancePage defaultPage, IPermissionsUseCase permissionUseCase)
    {
      view.View(MakeViewModel(patientId, position, isEditMode, defaultPage, permissionUseCase));
    }

    /// <summary>
    /// Both factories are protected virtual so a subclass can substitute the view model that gets
    /// shown.
    /// </summary>
    protected virtual IDentalInsuranceBenefitViewModel MakeViewModel(int carrierId, int claimId, bool isEditMode, IPermissionsUseCase permissionsUseCase)
      => new DentalInsuranceBenefitViewModel(view, _service, carrierId, claimId, isEditMode, permissionsUseCase, EInsurancePage.Downgrading);
    
    protected virtual IDentalInsuranceBenefitViewModel MakeViewModel(int patientId, EInsurancePosition position, bool isEditMode, EInsurancePage defaultPage, IPermissionsUseCase permissionsUseCase)
      => new DentalInsuranceBenefitViewModel(view, _service, patientId, position, isEditMode, permissionsUseCase, defaultPage);
  }
}
