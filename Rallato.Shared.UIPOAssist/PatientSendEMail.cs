using System;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.POAssist;

namespace Rallato.Shared.UIPOAssist
{
    /// <summary>
    /// "Send Message" of the modules' patient menus: a new message to the patient's e-mail address in the
    /// workstation's mail program.
    /// </summary>
    public static class PatientSendEMail
    {
        /// <summary>
        /// The module names the caller; every caller in the tree passes false for option, whose meaning is
        /// not known here, so it is not acted on. A referral id other than 0 is named in the subject.
        /// </summary>
        public static bool SendPatientEMail(Patient patient, EPelneroModule module, bool option, int referralId)
        {
            var address = patient?.Email_Address?.Trim();
            if (string.IsNullOrEmpty(address))
            {
                MessageBox.Show("This patient has no e-mail address.", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            var uri = "mailto:" + Uri.EscapeDataString(address);
            if (referralId != 0)
                uri += "?subject=" + Uri.EscapeDataString("Referral " + referralId);
            return OpenMail(uri);
        }

        /// <summary>
        /// The same for a new patient, who has no patient record yet: a message to the address that the
        /// appointment holds.
        /// </summary>
        public static bool SendNewPatientEMail(string emailAddress, EPelneroModule module)
        {
            var address = emailAddress?.Trim();
            if (string.IsNullOrEmpty(address))
            {
                MessageBox.Show("This patient has no e-mail address.", "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return OpenMail("mailto:" + Uri.EscapeDataString(address));
        }

        private static bool OpenMail(string uri)
        {
            try
            {
                Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("No mail program could be started: " + ex.Message, "Send Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
