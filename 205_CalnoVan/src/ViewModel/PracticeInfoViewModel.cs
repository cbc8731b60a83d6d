/*
 * Supplies a managed practice-information control instead of a native window.
 * CallCreateWindowWrapper only refreshes the provider and operatory check and returns IntPtr.Zero,
 * and GetControl builds the control.
 */
using System;
using Rallato.Office.API;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class PracticeInfoViewModel: EmbeddedPageViewModelBase
  {
    public PracticeInformationControl GetControl()
    {
      return Rallato.Office.API.PracticeSetup.PracticeInformationController.MakeControl();
    }
    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }

    protected override void LoadDataImplementation()
    {
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      CheckProvidersAndOperatories();
      return IntPtr.Zero;
    }
  }
}
