/*
 * Embeds the print tab of the native preferences setup. The parent handle and a tab selector go to
 * the preferences library, which returns the created window's handle.
 */
using System;
using System.Runtime.InteropServices;
using CalnoVan.ViewModel.BasicModels;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class PreferencesPrintSetupViewModel: UndoPageViewModelBase
  {
    #region Implemented Imports to Prefs DLL

    [DllImport("Prefs.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr PREFS_EditPrefSetupWrapper(IntPtr hWnd, PreferencesTabType prefDialogType);

    #endregion

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      // The Print value selects which preferences tab the shared native entry point opens.
      return PREFS_EditPrefSetupWrapper(hParent, PreferencesTabType.Print);
    }

    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }
  }
}
