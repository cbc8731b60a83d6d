/*
 * Starts the Quick Labels program and decides whether to show its main form. Main has
 * Startup.LaunchForm build the form, then ProcessCommandLine reads the patient, appointment or
 * referral id into the static fields, which Main copies onto the form. The form runs only when
 * that leaves a non-zero patient id or turns on silent mode.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Rallato.Shared.Nondb;
using Rallato.TcDiagnostics;  // For GenericErrorLog
using Rallato.Common;       // For EPelneroModule
using Rallato.Common.Security; // For EPermission
using QuickLabelsDll;   // For MainForm
using Rallato.Splash;       // For Startup

using Rallato.PORep;

namespace QuickLabels {
    internal static class Program {

        /// <summary>
        /// Set directly by /ID or looked up from the appointment for /AID. It stays 0 if no usable
        /// id was given, and then the form is not run unless silent mode is on.
        /// </summary>
        private static int _patientId;
        private static int _apptId;
        private static int _referralActsId;
        /// <summary>
        /// Turned on only by a /REFID argument whose number parses.
        /// </summary>
        private static bool _runSilentMode;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            GenericErrorLog log = new GenericErrorLog("QuickLabelsDll", false);

            try {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // A null result means the launcher gave no form, so nothing else runs.
                MainForm mainForm = (MainForm)Startup.LaunchForm(EPelneroModule.QuickLabels, EPermission.NoPasswordRequired, typeof(MainForm), args, false);
                if (mainForm != null) {
                    ProcessCommandLine(args);
                    mainForm.PatientId = _patientId;
                    mainForm.AppointmentId = _apptId;
                    mainForm.ReferralActsId = _referralActsId;
                    mainForm.RunSilentMode = _runSilentMode;

                    // Without a patient or silent mode there is nothing to print, so the program
                    // ends without showing the form.
                    if (mainForm.PatientId != 0) {
                        Application.Run(mainForm);
                    } else if (_runSilentMode) {
                        //This means Quicklabels has been launched from QL batch app
                        Application.Run(mainForm);
                    }
                }

            } catch (Exception ex) {
                // Errors are only written to the console, and the log is still disposed below.
                Console.WriteLine("An unexpected error terminated quick labels : " + ex.Message);
            }
            log.Dispose();
        }

        /// <summary>
        /// Processes command line arguments. The patient, appointment, or referral
        /// to be printed is passed on the command line.
        /// </summary>
        private static void ProcessCommandLine(string[] args) {
            // With no arguments every id stays 0, so Main does not run the form.
            if (args.Length == 0) {
                MessageBox.Show("Quick Labels cannot be run outside of Pelnero.", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Scans from the last argument to the first and returns at the first known prefix, so
            // only one argument is used: for "/ID5 /ID7" the id is 7.
            for (int i = args.Length; i-- > 0;) {
                string arg = args[i].Trim();
                //check for appointmentID
                if (string.Compare("/AID", 0, arg, 0, 4, true, CultureInfo.InvariantCulture) == 0) {
                    try {
                        // The prefix test ignores case, so "/aid1234" yields 1234. A value that
                        // does not parse throws before assignment, so _apptId stays 0.
                        _apptId = Convert.ToInt32(arg.Substring(4));
                        if (_apptId == 0) {
                            MessageBox.Show("Invalid Appointment record", "Quick Labels", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        } else {
                            ApptRecord ar = new ApptRecord(_apptId);
                            _patientId = ar.PatientId;
                        }
                    } catch {
                        Console.WriteLine("Unable to parse command line");
                    }
                    return;
                }
                if (string.Compare("/ID", 0, arg, 0, 3, true, CultureInfo.InvariantCulture) == 0) {
                    try {
                        // A bare "/ID" gives an empty string, which fails to convert and is caught
                        // here.
                        _patientId = Convert.ToInt32(arg.Substring(3));
                    } catch {
                        Console.WriteLine("Unable to parse command line");
                    }
                    return;
                }
                if (string.Compare("/REFID", 0, arg, 0, 6, true, CultureInfo.InvariantCulture) == 0) {
                    //Run Quicklabels in silent mode using the referralActsId after quickletters batch run
                    try {
                        // The silent flag is set only after the number converts.
                        _referralActsId = Convert.ToInt32(arg.Substring(6));
                        _runSilentMode = true;
                    } catch {
                        Console.WriteLine("Unable to parse command line");
                    }
                    return;
                }
            }
        }
    }
}
