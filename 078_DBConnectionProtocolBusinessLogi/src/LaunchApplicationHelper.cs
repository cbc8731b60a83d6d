/*
 * Starts external programs only after a signature check on the executable, optionally hidden and
 * optionally waiting for exit, and can capture standard output. Both methods report through a bool
 * rather than throwing, and true means the program was started, not that it succeeded. An
 * access-denied Win32Exception shows a warning dialog; each time the user picks Retry, the same
 * call repeats recursively.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CertValidator;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class LaunchApplicationHelper : ILaunchApplicationHelper
    {
        private readonly IMessageService messageService;

        /// <summary>
        /// Uses a new MessageService for the retry dialog.
        /// </summary>
        public LaunchApplicationHelper()
            : this(new MessageService())
        {
        }

        public LaunchApplicationHelper(IMessageService messageService)
        {
            this.messageService = messageService;
        }

        /// <summary>
        /// Launch a properly signed application, optionally hidden, and optionally wait for it to exit.
        /// </summary>
        /// <param name="commandToLaunch"></param>
        /// <param name="commandLineParameters"></param>
        /// <param name="waitForProcessToComplete"></param>
        /// <param name="isHiddenProcess"></param>
        public bool LaunchApplication(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool isHiddenProcess)
        {
            bool result = false;

            try
            {
                Process launchProcess = null;
                ProcessStartInfo startInfo = new ProcessStartInfo(commandToLaunch, commandLineParameters);

                // When the check returns false, nothing is started and false is returned without a
                // message.
                if (CertificateChecker.EnsureFileIsProperlySigned(startInfo.FileName, false))
                {
                    if (isHiddenProcess)
                    {
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        // Both are set because WindowStyle applies when the shell starts the
                        // process and CreateNoWindow when it is started directly.
                        startInfo.CreateNoWindow = true;
                    }


                    launchProcess = Process.Start(startInfo);

                    // Waits with no timeout, so the caller blocks for as long as the program runs.
                    if (waitForProcessToComplete && launchProcess != null && launchProcess.HasExited == false)
                        launchProcess.WaitForExit();

                    // Set once the process has started and, when asked, exited; the exit code is
                    // not inspected.
                    result = true;
                }
            }
            catch (System.ComponentModel.Win32Exception) // Access Denied
            {
                // Retry recurses with identical arguments, and the result of the last attempt is
                // returned.
                if (DialogResult.Retry == messageService.ShowSslUacWarning())
                {
                    result = LaunchApplication(commandToLaunch, commandLineParameters, waitForProcessToComplete, isHiddenProcess);
                }
            }
            catch
            {
            }

            return result;
        }

        public bool TryGetLaunchApplicationOutput(string commandToLaunch, string commandLineParameters, out string output, bool waitForProcessToComplete, bool isHiddenProcess)
        {
            bool result = false;
            // Empty string, not null, when nothing is captured.
            output = string.Empty;

            try
            {
                Process launchProcess = null;
                // Redirecting output requires UseShellExecute to be false.
                ProcessStartInfo startInfo = new ProcessStartInfo(commandToLaunch, commandLineParameters)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                };

                if (CertificateChecker.EnsureFileIsProperlySigned(startInfo.FileName, false))
                {
                    if (isHiddenProcess)
                    {
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.CreateNoWindow = true;
                    }


                    launchProcess = Process.Start(startInfo);

                    // Reads all output before waiting: ReadToEnd returns only when the program
                    // closes its output, and reading first keeps a full pipe buffer from stalling
                    // the program.
                    output = launchProcess.StandardOutput.ReadToEnd();

                    if (waitForProcessToComplete && launchProcess != null && launchProcess.HasExited == false)
                        launchProcess.WaitForExit();

                    result = true;
                }
            }
            catch (System.ComponentModel.Win32Exception) // Access Denied
            {
                if (DialogResult.Retry == messageService.ShowSslUacWarning())
                {
                    // The recursive call assigns the out value again, so the caller sees the
                    // output of the last attempt.
                    result = TryGetLaunchApplicationOutput(commandToLaunch, commandLineParameters, out output, waitForProcessToComplete, isHiddenProcess);
                }
            }
            catch
            {
            }

            return result;
        }
    }
}
