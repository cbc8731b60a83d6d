/*
 * Shows the default coverage table editor for one coverage id by handing a new coverage view model
 * to the view. Failures are reported through the shared message box factory instead of
 * propagating.
 */
using System;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  public class DefaultCoverageTablePresenter : IDefaultCoverageTablePresenter
  {
    private readonly IDefaultCoverageTableView view;
    private readonly IInsuranceService insuranceService;

    public DefaultCoverageTablePresenter(IDefaultCoverageTableView view, IInsuranceService insuranceService)
    {
      this.view = view;
      this.insuranceService = insuranceService;
    }

    public void ShowDefaultCoverageTableEditor(int coverageId)
    {
      try
      {
        var viewModel = MakeViewModel(coverageId);
        view.View(viewModel);
      }
      catch (Exception ex)
      {
        // The exception is swallowed here. Callers get no signal beyond the message box the user
        // sees.
        DisplayMessageBoxPresenter.Factory.Make().Display("An error occurred displaying Default Coverage Table: " +
                                                          ex.Message);
        return;
      }
    }
    
    /// <summary>
    /// A fresh view model is built on every call, with fixed true and false flags passed after the
    /// coverage id.
    /// </summary>
    private ICoverageTableViewModel MakeViewModel(int coverageId) =>
      new CoverageViewModel(view, insuranceService, coverageId, true, false);
  }
}
