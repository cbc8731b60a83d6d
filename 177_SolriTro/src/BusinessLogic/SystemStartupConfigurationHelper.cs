using Microsoft.Win32;
using SolriTro.Enums;
using SolriTro.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace SolriTro.BusinessLogic
{
  /// <summary>
  /// The applications to start are kept per user under the product's Autorun section, one value
  /// per application (1 = start it). Windows starts this program with "/autorun" from the user's
  /// Run key; the older versions put each application's own exe there, named "&lt;exe&gt;.exe".
  /// The updater, running as SYSTEM, records under HKLM Autorun\&lt;app&gt;RunForUsers the users
  /// whose application it stopped, so they are started again here.
  /// </summary>
  public class SystemStartupConfigurationHelper : ISystemStartupConfigurationHelper
  {
    private const string WINDOWS_RUN_SUBKEY = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private const string AUTORUN_ARGUMENT = "/autorun";
    private const string RUN_FOR_USERS_SUFFIX = "RunForUsers";

    private readonly IRegistryHelper registryHelper;
    private readonly ISettingsProvider settingsProvider;
    private readonly ILaunchApplicationService launchApplicationService;
    private readonly IProcessHelper processHelper;

    public SystemStartupConfigurationHelper(IIocContainer container)
    {
      registryHelper = container.ResolveRegistryHelper();
      settingsProvider = container.ResolveSettingsProvider();
      launchApplicationService = container.ResolveLaunchApplicationService();
      processHelper = container.ResolveProcessHelper();
    }

    public bool IsPromptedOnStartup() =>
      registryHelper.GetProductRegistryValue(Constants.GENERAL_REG_SECTION, Constants.PROMPTED_FOR_STARTUP_SETTINGS_REG_VALUE_NAME, "0") == "1";

    public bool SetPromptedOnStartup() =>
      registryHelper.SetProductRegistryObject(Registry.CurrentUser, Constants.GENERAL_REG_SECTION, Constants.PROMPTED_FOR_STARTUP_SETTINGS_REG_VALUE_NAME, 1);

    public bool IsApplicationStartupEnabled(StartupApplication application) =>
      registryHelper.GetProductRegistryValue(Constants.AUTORUN_REG_SECTION, application.ToString(), "0") == "1";

    public bool ConfigureApplicationToLaunchOnStartup(StartupApplication application) =>
      registryHelper.SetProductRegistryObject(Registry.CurrentUser, Constants.AUTORUN_REG_SECTION, application.ToString(), 1);

    public bool RemoveApplicationFromStartup(StartupApplication application) =>
      registryHelper.SetProductRegistryObject(Registry.CurrentUser, Constants.AUTORUN_REG_SECTION, application.ToString(), 0);

    public bool RunConfiguredApplications()
    {
      bool success = true;

      foreach (StartupApplication application in Enum.GetValues(typeof(StartupApplication)))
      {
        if (IsApplicationStartupEnabled(application))
        {
          success &= LaunchIfNotRunning(application);
        }
      }

      return success;
    }

    public bool ConfigureApplicationToLaunchOnWindowsStartup()
    {
      string command = "\"" + Path.Combine(settingsProvider.EXEPath, Constants.PRODUCT_NAME + ".exe") + "\" " + AUTORUN_ARGUMENT;
      return registryHelper.SetHKCURegistryObject(WINDOWS_RUN_SUBKEY, Constants.PRODUCT_NAME, command);
    }

    public void ConvertOldStartupSettings()
    {
      foreach (StartupApplication application in Enum.GetValues(typeof(StartupApplication)))
      {
        string oldValueName = application + ".exe";
        bool wasInRunKey = !(registryHelper.GetRegistryObject(Registry.CurrentUser, WINDOWS_RUN_SUBKEY, oldValueName) is null);

        // UMNotification always starts, as the settings dialog saves it.
        if (wasInRunKey || application == StartupApplication.UMNotification)
        {
          ConfigureApplicationToLaunchOnStartup(application);
        }
        else
        {
          RemoveApplicationFromStartup(application);
        }

        if (wasInRunKey)
        {
          registryHelper.DeleteRegistryObject(Registry.CurrentUser, WINDOWS_RUN_SUBKEY, oldValueName);
        }
      }

      if (ConfigureApplicationToLaunchOnWindowsStartup())
      {
        SetPromptedOnStartup();
      }
    }

    public void RunApplicationsFailedToRelaunch()
    {
      string currentUser = WindowsIdentity.GetCurrent().Name.ToUpperInvariant();

      foreach (StartupApplication application in Enum.GetValues(typeof(StartupApplication)))
      {
        string valueName = application + RUN_FOR_USERS_SUFFIX;
        var users = registryHelper.GetProductRegistryValue(Constants.AUTORUN_REG_SECTION, valueName, string.Empty, true)
                                  .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                  .ToList();

        if (!users.Contains(currentUser) || !LaunchIfNotRunning(application))
        {
          continue;
        }

        users.Remove(currentUser);
        if (users.Any())
        {
          registryHelper.SetProductRegistryObject(Registry.LocalMachine, Constants.AUTORUN_REG_SECTION, valueName, string.Join(";", users));
        }
        else
        {
          registryHelper.DeleteProductRegistryObject(Registry.LocalMachine, Constants.AUTORUN_REG_SECTION, valueName);
        }
      }
    }

    /// <summary>
    /// An application that is not installed counts as launched; one already running for this user
    /// is left as it is.
    /// </summary>
    private bool LaunchIfNotRunning(StartupApplication application)
    {
      string exe = Path.Combine(settingsProvider.EXEPath, application + ".exe");

      if (!File.Exists(exe) || processHelper.IsProcessRunningUnderCurrentUser(application.ToString()))
      {
        return true;
      }

      return launchApplicationService.LaunchProcess(exe);
    }
  }
}
