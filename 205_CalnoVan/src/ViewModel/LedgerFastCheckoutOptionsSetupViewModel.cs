/*
 * Wizard page for ledger fast checkout options: the parent handle goes to a Ledger.dll export
 * whose returned window handle goes back to the base class, and SetupData writes nothing to the
 * setup model.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;

namespace CalnoVan.ViewModel
{
    public class LedgerFastCheckoutOptionsSetupViewModel : UndoPageViewModelBase
    {
        [DllImport("Ledger.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr LEDGER_EditLedgerFastCheckoutOptionsSetupWrapper(IntPtr hWnd);

        public override void SetupData(PelneroSetupModel setupModel)
        {
        }

        protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
        {
            return LEDGER_EditLedgerFastCheckoutOptionsSetupWrapper((IntPtr)hParent);
        }
    }
}
