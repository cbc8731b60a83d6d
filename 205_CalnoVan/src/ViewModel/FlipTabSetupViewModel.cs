/*
 * Embeds a native flip-tab setup window in a page. When the base class asks for the window, the
 * provider and operatory check is refreshed first, and then the native library creates the window
 * under the given parent.
 */
using System;
using System.Runtime.InteropServices;
using CalnoVan.ViewModel.BasicModels;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class FlipTabSetupViewModel: UndoPageViewModelBase
  {
    #region Implemented Imports to ApptBook DLL

    [DllImport("ApptbookDll.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr APPTBOOK_EditFlipTabSetupWrapper(IntPtr hWnd);

    #endregion

    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      // This updates IsProviderOrOperatory and LabelText before the native window exists.
      CheckProvidersAndOperatories();
      return APPTBOOK_EditFlipTabSetupWrapper(hParent);
    }
  }
}
