/*
 * Asks the user to name a new deductible or maximum definition by showing a dialog view model. It
 * returns the entered name, marked with a trailing asterisk.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  public class InsuranceNewDefintionPresenter : INewInsuranceDefinitionPresenter
  {
    private readonly IView<IInsertNewDefintionViewModel> view;

    public InsuranceNewDefintionPresenter(IView<IInsertNewDefintionViewModel> view)
    {
      this.view = view;
    }

    public string Show(string sourceName, bool isDeductible, List<string> customDeductibleMaxDefintions)
    {
      var vm = new InsertNewDefintionViewModel(sourceName, isDeductible, customDeductibleMaxDefintions);
      view.View(vm);

      // On OK, a name such as "Ortho" comes back as "Ortho*". Any other dialog result returns
      // null.
      return vm.DialogResult == DialogResult.OK
        ? vm.Name + "*"
        : null;
    }
  }
}
