/*
 * Embeds the native ledger-colors setup window and saves its settings when asked.
 * CallCreateWindowWrapper stores the handle the native library returns, and SaveData later passes
 * that same handle back. Saving therefore depends on the window having been created first.
 */
using System;
using System.Runtime.InteropServices;
using CalnoVan.ViewModel.BasicModels;
using CalnoVan.Model;

namespace CalnoVan.ViewModel
{
  public class LedgerColorsSetupViewModel: UndoPageViewModelBase
  {
    #region Implemented Imports to Ledgers DLL

    [DllImport("Ledger.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr LEDGER_EditLedgerColorsSetupWrapper(IntPtr hWnd);

    [DllImport("Ledger.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern void LEDGER_EditLedgerColorsSaveSettings(IntPtr hWnd);

    #endregion

    /// <summary>
    /// This holds IntPtr.Zero until CallCreateWindowWrapper runs, and then the handle of the
    /// embedded ledger-colors window.
    /// </summary>
    private IntPtr _hWndLedgerSetupColor;

    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }

    public override bool SaveData()
    {
      LEDGER_EditLedgerColorsSaveSettings(_hWndLedgerSetupColor);
      // SaveData reports success in every case, because the native save call returns nothing to
      // check.
      return true;
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      _hWndLedgerSetupColor = LEDGER_EditLedgerColorsSetupWrapper(hParent);
      return _hWndLedgerSetupColor;
    }
  }
}
