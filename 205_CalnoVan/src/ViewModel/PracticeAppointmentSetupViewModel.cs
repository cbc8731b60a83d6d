/*
 * Embeds the native practice appointment setup window and refreshes the provider and operatory
 * check before creating it. It also exposes a ScheduleCommand that opens the native schedule setup
 * under the main window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;

namespace CalnoVan.ViewModel
{
  public class PracticeAppointmentSetupViewModel: UndoPageViewModelBase
  {
    #region Implemented Imports to ApptBook DLL

    [DllImport("ApptbookDll.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr APPTBOOK_EditPracApptSetupWrapper(IntPtr hWnd);

    [DllImport("ApptbookDll.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern IntPtr APPTBOOK_ScheduleSetupWrapper(IntPtr hWnd);

    #endregion

    public override void SetupData(PelneroSetupModel setupModel)
    {
      
    }

    protected override IntPtr CallCreateWindowWrapper(IntPtr hParent)
    {
      CheckProvidersAndOperatories();
      return APPTBOOK_EditPracApptSetupWrapper(hParent);
    }

    #region Commands

    /// <summary>
    /// The command can always execute, and each read of the property builds a new RelayCommand.
    /// </summary>
    public ICommand ScheduleCommand => new RelayCommand(ScheduleSetup, () => true);
    #endregion 

    private void ScheduleSetup()
    {
      var hWnd = new System.Windows.Interop.WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
      // The handle returned by the schedule setup call is discarded.
      APPTBOOK_ScheduleSetupWrapper(hWnd);
    }
  }
}
