/*
 * Opens a claim's deductible details by building a dental insurance benefit view model and passing
 * it to the view. Any exception raised while building or showing it is reported in a message box
 * and not rethrown.
 */
using System;
using System.Windows.Forms;
using Rallato.Common.Insurance;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  
  public class ClaimDeductiblePresenter : IClaimDeductiblePresenter
  {
    private readonly IClaimDeductibleView view;
    private readonly IInsuranceService insuranceService;
    
    public ClaimDeductiblePresenter(IClaimDeductibleView view, IInsuranceService insuranceService)
    {
      this.view = view;
      this.insuranceService = insuranceService;
    }
    
    public void ShowClaimDeductibleDetail(int claimId, bool editMode)
    {
      try
      {
        var viewModel = MakeViewModel(claimId, editMode);
        view.View(viewModel);
      }
      catch (Exception ex)
      {
        // Relies on DisplayMessageBoxPresenter.Factory having been assigned. The error text
        // includes the exception message, and the method then returns normally.
        DisplayMessageBoxPresenter.Factory.Make().Display(
          "Unknown error occured showing Deductible Detail: " + ex.Message);
        return;
      }
    }

    IDentalInsuranceBenefitViewModel MakeViewModel(int claimId, bool editMode)
    {
      // Passes 0 as the carrier id, null for permissions and Deductibles as the page. It also
      // marks the model as a claim-detail view.
      return new DentalInsuranceBenefitViewModel(view, insuranceService, 0, claimId, editMode, null, EInsurancePage.Deductibles) { ClaimDetailView = true };
    }
  }
}
