using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.VALDETIA
{
    /// <summary>
    /// The modules' VALDETIA lab case items: they start the VALDETIA desktop program (a partner's program,
    /// not in the suite), whose path the VALDETIA bridge (035, --set-valdetia-path) keeps in the suite's
    /// settings ([VALDETIA] ExePath), on a new prescription or on the patient's case list.
    /// </summary>
    public static class VALDETIALabCase
    {
        /// <summary>A new lab case prescription for the patient, the appointment, the provider and the appointment's date.</summary>
        public static bool NewLabCase(int patientId, int appointmentId, string providerId, DateTime appointmentDate)
        {
            return Start(string.Format(CultureInfo.InvariantCulture, "/NEW /PATID{0} /APPTID{1} /PROVID\"{2}\" /DATE{3:yyyy-MM-dd}",
                patientId, appointmentId, providerId ?? string.Empty, appointmentDate));
        }

        /// <summary>The patient's lab cases (those of the appointment when one is given).</summary>
        public static bool ViewLabCase(int patientId, int appointmentId)
        {
            return Start(string.Format(CultureInfo.InvariantCulture, "/VIEW /PATID{0} /APPTID{1}", patientId, appointmentId));
        }

        private static bool Start(string arguments)
        {
            string exePath = RegFuncs.GetAppSettingsString("VALDETIA", "ExePath", string.Empty);
            if (string.IsNullOrEmpty(exePath) || !File.Exists(exePath))
            {
                MessageBox.Show("VALDETIA is not installed on this computer.", "VALDETIA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            try
            {
                return Process.Start(new ProcessStartInfo(exePath, arguments) { WorkingDirectory = Path.GetDirectoryName(exePath), UseShellExecute = false }) != null;
            }
            catch (Exception ex)
            {
                MessageBox.Show("VALDETIA could not be started: " + ex.Message, "VALDETIA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
