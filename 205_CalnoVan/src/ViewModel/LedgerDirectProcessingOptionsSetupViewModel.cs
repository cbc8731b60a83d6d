/*
 * Wizard page for ledger direct processing options that hosts a native Ledger.dll window under the
 * given parent and returns its handle to the base class; SetupData is empty. Outside trial mode
 * this page counts as the wizard's last page.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;

namespace CalnoVan.ViewModel
{
    public class LedgerDirectProcessingOptionsSetupViewModel : UndoPageViewModelBase
    {
        [DllImport("Ledger.dll", CallingConvention = CallingConvention.Cdecl)]
        //Edit Ledger Direct Processing Options Setup
        public static extern IntPtr LEDGER_EditLDirectProcessingWrapper(IntPtr hWnd);

        public override void SetupData(PelneroSetupModel setupModel)
        {
          
        }

        protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
        {
            return LEDGER_EditLDirectProcessingWrapper((IntPtr)hParent);
        }
    }
}
