/*
 * Collects settings for moving patients to a new plan's deductible and maximum definitions. It
 * builds a migrator view model from the origin and destination definitions. The dialog is shown
 * only when some origin would be left untransferred while still carrying a relevant nonzero
 * amount. Accepted results are appended to the caller's list, and the dialog result is returned.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  public class MigratePatientsToNewPlanPresenter : ICustomDefinitionMigratePresenter
  {
    private readonly IView<IInsurancePlanPatientMigratorViewModel> view;
    private readonly INewInsuranceDefinitionPresenter definitionPresenter;

    public MigratePatientsToNewPlanPresenter(IView<IInsurancePlanPatientMigratorViewModel> view,
      INewInsuranceDefinitionPresenter definitionPresenter)
    {
      this.view = view;
      this.definitionPresenter = definitionPresenter;
    }

    public DialogResult Show(int numberOfPatientsAffected, EInsuranceMigrateMode mode, List<DedMaxAmount> amounts,
      List<CustomDeductibleMaxDefintion> originDefinitions,
      List<CustomDeductibleMaxDefintion> destinationDefinitions,
      List<InsMigrationSetting> insMigrationSettings)
    {
      var returnValue = DialogResult.OK;
      // With null or empty origin definitions nothing is shown, insMigrationSettings is left
      // untouched and OK is returned.
      if (originDefinitions?.Count > 0)
      {
        var viewModel = GetViewModel(numberOfPatientsAffected, mode, originDefinitions, destinationDefinitions);

        // When no result needs the user's attention, the view model's default results are accepted
        // as if OK had been clicked.
        if (UnmatchedResults(viewModel, amounts, mode))
          view.View(viewModel);
        else
          viewModel.DialogResult = DialogResult.OK;

        if (viewModel.DialogResult == DialogResult.OK)
          insMigrationSettings.AddRange(viewModel.Results);

        returnValue = viewModel.DialogResult;
      }

      return returnValue;
    }

    bool IndividualAmountsNotZero(DedMaxAmount amount)
    {
        return amount.IndvAnnualAmount != 0
        || amount.IndvLifetimeAmount != 0;
    }

    bool FamilyAmountNotZeroWithCarrierChange(DedMaxAmount amount, EInsuranceMigrateMode mode)
    {
      return amount.FamilyAnnualAmount != 0 && mode == EInsuranceMigrateMode.CarrierChange;
    }

    /// <summary>
    /// In CarrierChange mode, any DoNotTransfer result is enough. In other modes, a DoNotTransfer
    /// result counts only if an amount with the same description id has a nonzero individual annual
    /// or lifetime amount. For example, with SourceId 5 and an amount for id 5 of individual 0/0
    /// and family annual 100, outside CarrierChange this returns false and no dialog appears.
    /// </summary>
    bool UnmatchedResults(IInsurancePlanPatientMigratorViewModel viewModel, List<DedMaxAmount> amounts,
      EInsuranceMigrateMode mode)
    {
      var filteredResults = 
        viewModel.Results.Where(r => r.TargetType == InsMigrationSetting.EDestinationTarget.DoNotTransfer);

      if(filteredResults.Any())
      {
        if (mode == EInsuranceMigrateMode.CarrierChange)
          return true;

        foreach (var result in filteredResults)
        {
          if (amounts != null && 
            amounts.Any(a => a.Descriptionid == result.SourceId &&
              (IndividualAmountsNotZero(a) || FamilyAmountNotZeroWithCarrierChange(a, mode))))
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Protected virtual so a subclass can supply its own migrator view model.
    /// </summary>
    protected virtual IInsurancePlanPatientMigratorViewModel GetViewModel(int numberOfPatientsAffected,
      EInsuranceMigrateMode mode, List<CustomDeductibleMaxDefintion> originDefinitions,
      List<CustomDeductibleMaxDefintion> destinationDefinitions)=>
      new InsurancePlanPatientMigratorViewModel(numberOfPatientsAffected, mode, originDefinitions,
        destinationDefinitions, definitionPresenter);
  }
}
