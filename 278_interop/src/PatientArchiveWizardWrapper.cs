using System;
using System.Windows.Forms;
using Pelnero.Family;
using Rallato.Shared;

public class PatientArchiveWizardWrapper
{
    /// <summary>
    /// Launches PatientArchive Wizard.
    /// </summary>
    /// <param name="PatientId">The patient id needs to be archived.</param>
    unsafe public bool LaunchPatientArchiveWizard(HWND__ * hWnd, int PatientId)
    {
        // The native window handle is wrapped in an IntPtr and passed as the owner window for the
        // wizard.
        return PatientArchiveWizard.Launch(new IntPtr(hWnd), PatientId);
    }
}
