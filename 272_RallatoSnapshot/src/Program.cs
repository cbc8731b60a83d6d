/*
 * Starts the snapshot tool: it builds an InstallationInfo, applies the command-line switches,
 * checks the silent-mode reason, then hands off to ClientFunctions to run an EBackup or a
 * snapshot. The exit code is -3 if InstallationInfo cannot be built or fails to initialize, -1 if
 * a silent reason has no comma, -2 if either half of it is blank, and 0 otherwise.
 */
using System;
using System.Windows.Forms;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot
{
    internal static class Program
    {
        private const string PARAM_FORMAT = "Incorrect command-line parameter format.";

        [STAThread]
        private static int Main(string[] args)
        {
            InstallationInfo installInfo = null;

            try
            {
                installInfo = new InstallationInfo(true);
            }
            catch (Exception ex)
            {
                // The stack trace is the message body and the exception message is the caption;
                // installInfo stays null, so the next check returns -3.
                MessageBox.Show(ex.StackTrace, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (installInfo == null || installInfo.InitializeExit == DialogExitType.FAIL)
            {
                return -3;
            }

            ProcessCommandLineArguments(args, installInfo);

            if (installInfo.Silent)
            {
                if (installInfo.Reason != null && installInfo.Reason.Contains(","))
                {
                    // The reason is split at its first comma only: "/reason:Upgrade,UPG" gives
                    // Reason "Upgrade" and SilentReasonRec "UPG", and "A,B,C" gives "A" and "B,C".
                    int comma = installInfo.Reason.IndexOf(',');
                    installInfo.SilentReasonRec = installInfo.Reason.Substring(comma + 1);
                    installInfo.Reason = installInfo.Reason.Substring(0, comma);
                }
                else
                {
                    installInfo.Silent = false;
                    installInfo.ShowError(PARAM_FORMAT);
                    return -1;
                }
            }

            if (installInfo.Silent)
            {
                // Reason is non-null here, because the comma check above has already passed.
                if (string.IsNullOrWhiteSpace(installInfo.Reason.Trim()) || string.IsNullOrWhiteSpace(installInfo.SilentReasonRec.Trim()))
                {
                    installInfo.Silent = false;
                    installInfo.ShowError(PARAM_FORMAT);
                    return -2;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var clientFunctions = new ClientFunctions(installInfo);

            // Ebackup is only set by the "/ebackup" switch.
            if (installInfo.Ebackup)
            {
                clientFunctions.ProcessEBackup();
            }
            else
            {
                clientFunctions.ProcessSnapshot();
            }
            return 0;
        }

        /// <summary>
        /// Processes the command line arguments.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <param name="info">The information.</param>
        private static void ProcessCommandLineArguments(string[] args, InstallationInfo info)
        {
            // Each argument is matched by substring, and the first branch that matches wins.
            foreach (var item in args)
            {
                if (item.Contains("/mode:silent"))
                {
                    info.Silent = true;
                }
                else if (item.Contains("/reason:"))
                {
                    int start = item.IndexOf("/reason:", System.StringComparison.InvariantCulture);
                    // Adding 8 skips the "/reason:" prefix, so "/reason:X,Y" stores "X,Y".
                    info.Reason = item.Substring(start+8);
                }
                else if (item.Contains("/create"))
                {
                    info.Create = true;
                }
                else if (item.Contains("/restore"))
                {
                    info.Create = false;
                }
                else if (item.Contains("/excludeimages"))
                {
                    info.ExcludeImages = true;
                }
                else if (item.Contains("/excludedocs"))
                {
                    info.ExcludeDocs = true;
                }
                else if (item.Contains("/excludeUI"))
                {
                    info.ExcludeUI = true;
                }
                else if (item.Contains("/ebackup"))
			    {
                    // This forces silent mode, excludes images and overwrites any earlier reason.
                    // The break then ignores every later argument.
                    info.Ebackup = true;
                    info.Silent = true;
                    info.ExcludeImages = true;
                    info.Reason = "EBACKUP,EBK";
					break;
				}
            }
        }
    }
}
