/*
 * Embeds the native practice defaults window. CallCreateWindowWrapper passes the parent handle to
 * the office library and returns the native window handle, and no provider or operatory check is
 * run here.
 */
using System;
using System.Runtime.InteropServices;
using CalnoVan.ViewModel.BasicModels;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class PracticeDefaultsViewModel: UndoPageViewModelBase
  {
    #region Implemented Imports to OFFICE DLL

    [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr OFFICE_EditPracDefaultsWrapper(IntPtr hWnd);

    #endregion

    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      return OFFICE_EditPracDefaultsWrapper(hParent);
    }
  }
}
