/*
 * Starts external programs after a signature check on the file, optionally minimized and
 * optionally waiting until the program exits. Every public overload forwards to LaunchProcessImpl
 * and fills any omitted options with no parameters, no waiting and a normal window. Failures are
 * shown through the message service and come back as false. A cancelled elevation prompt instead
 * offers a retry, which repeats the whole launch.
 */
using CertValidator;
using SolriTro.Interfaces;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace SolriTro.BusinessLogic
{
  public class LaunchApplicationService : ILaunchApplicationService
  {
    /// <summary>
    /// Both {0} placeholders receive ProductName when the message is formatted.
    /// </summary>
    private const string UAC_TIMEOUT_MESSAGE_TEMPLATE = "The {0} update process was canceled or timed out while requesting administrator permissions.\r\n{0} installation is incomplete and may not function properly until the installation has completed.";
    private const string EMPTY_PROCESS_ARGS = "";
    /// <summary>
    /// Native error code carried by the Win32Exception when the user cancels the start; only this
    /// code leads to the retry prompt.
    /// </summary>
    private const int ERROR_CANCELLED_BY_USER = 1223;
    
    private readonly string ProductName;
    private readonly IMessageService MessageService;

    public LaunchApplicationService(IIocContainer container)
    {
      ProductName = "SolriTro";
      MessageService = container.ResolveMessageService();
    }

    public bool LaunchProcess(string commandToLaunch) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, false, false);

    public bool LaunchProcess(string commandToLaunch, bool waitForProcessToComplete) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, waitForProcessToComplete, false);

    public bool LaunchProcess(string commandToLaunch, string commandLineParameters) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, false, false);

    public bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, waitForProcessToComplete, false);

    public bool LaunchProcess(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool startMinimized) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, waitForProcessToComplete, startMinimized);

    public bool LaunchProcessAndWait(string commandToLaunch) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, true, false);

    public bool LaunchProcessAndWait(string commandToLaunch, string commandLineParameters) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, true, false);

    public bool LaunchProcessMinimized(string commandToLaunch) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, false, true);

    public bool LaunchProcessMinimized(string commandToLaunch, bool waitForProcessToComplete) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, waitForProcessToComplete, true);

    public bool LaunchProcessMinimized(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, waitForProcessToComplete, true);

    public bool LaunchProcessAndWaitMinimized(string commandToLaunch) =>
      LaunchProcessImpl(commandToLaunch, EMPTY_PROCESS_ARGS, true, true);

    public bool LaunchProcessAndWaitMinimized(string commandToLaunch, string commandLineParameters) =>
      LaunchProcessImpl(commandToLaunch, commandLineParameters, true, true);

    /// <summary>
    /// Returns true only when the process started and, if asked, has exited; every other path
    /// returns false unless a retry succeeds.
    /// </summary>
    private bool LaunchProcessImpl(string commandToLaunch, string commandLineParameters, bool waitForProcessToComplete, bool startMinimized)
    {
      bool success = false;

      try
      {
        // A file that fails the check throws here and lands in the general catch below, so the
        // user sees the generic launch error and nothing starts.
        if (!CertificateChecker.EnsureFileIsProperlySigned(commandToLaunch, false))
        {
          throw new Exception("Invalid Certificate");
        }

        Process process;

        // A minimized window needs a ProcessStartInfo; the plain path uses the Process.Start
        // overload that takes the file and arguments directly.
        if (startMinimized)
        {
          var processToLaunch = new ProcessStartInfo(commandToLaunch, commandLineParameters)
          {
            WindowStyle = ProcessWindowStyle.Minimized
          };

          process = Process.Start(processToLaunch);
        }
        else
        {
          process = Process.Start(commandToLaunch, commandLineParameters);
        }

        // HasExited is checked first so that a program that has already finished does not block;
        // WaitForExit has no timeout.
        if (waitForProcessToComplete && !process.HasExited)
        {
          process.WaitForExit();
        }

        success = true;
      }
      catch (Win32Exception e)
      {
        if (e.NativeErrorCode == ERROR_CANCELLED_BY_USER)
        {
          var errorMessage = string.Format(UAC_TIMEOUT_MESSAGE_TEMPLATE, ProductName);

          // Retry re-enters this method with the same arguments, so the certificate check and the
          // launch run again, and each further cancellation asks again; Cancel leaves success
          // false.
          if (MessageService.AskRetry(errorMessage))
          {
            success = LaunchProcessImpl(commandToLaunch, commandLineParameters, waitForProcessToComplete, startMinimized);
          }
        }
        else
        {
          MessageService.ShowError(string.Concat("Error launching application: ", commandToLaunch));
        }
      }
      catch
      {
        MessageService.ShowError(string.Concat("Error launching application: ", commandToLaunch));
      }

      return success;
    }
  }
}
