/*
 * Wizard page for the auto chart number setup that hosts a native window: the parent handle goes
 * to an OfficeDLL export, whose returned handle goes back to UndoPageViewModelBase, and SetupData
 * reads the text of the notes record with type 13 and id 1.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;
using Rallato.Persist;
using Rallato.PORep;

namespace CalnoVan.ViewModel
{
    public class AutoChartNumberSetupViewModel : UndoPageViewModelBase
    {
        private const byte NOTE_TYPE = 13;
        private const int NOTE_ID = 1;

        [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr OFFICE_EditAutoChartNumberWrapper(IntPtr hWnd);

        public override void SetupData(PelneroSetupModel setupModel)
        {
            var rec = new FullNotesRecord(NOTE_TYPE, NOTE_ID);
            var noteText = rec.Notetext;
        }

        protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
        {
            return OFFICE_EditAutoChartNumberWrapper(hParent);
        }
    }
}
