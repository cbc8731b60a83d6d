/*
 * Wizard page for multi code setup that passes the parent handle to an OfficeDLL export and
 * returns the native window handle to the base class; SetupData is empty.
 */
using System;
using System.Runtime.InteropServices;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;

namespace CalnoVan.ViewModel
{
    public class MultiCodeSetupViewModel : UndoPageViewModelBase
    {
        [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr OFFICE_MultiCodeSetupWrapper(IntPtr parent);

        public override void SetupData(PelneroSetupModel setupModel)
        {
        }

        protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
        {
            return OFFICE_MultiCodeSetupWrapper(hParent);
        }
    }
}
