using SolriTro.BusinessLogic;
using SolriTro.Interfaces;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SolriTro
{
  /// <summary>
  /// Only call this when Pelnero is updating or if there is a problem
  /// configuring application to launch on the next Windows Startup.
  /// If "Launch On WindowsStartup" was successful, System Startup Settings
  /// should not be shown from "/autorun"
  /// </summary>
  internal static class Program
  {
    [STAThread]
    static int Main(string[] args)
    {
      const int success = 0;
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      var iocContainer = new IocContainer();
      var systemHelper = iocContainer.ResolveSystemHelper();
      // Under the SYSTEM account no tool is launched and no dialog is shown; the exit code is
      // still 0.
      if (systemHelper.IsRunningAsSystem())
      {
        return success;
      }

      var registryHelper = iocContainer.ResolveRegistryHelper();
      var systemStartupConfigurationHelper = iocContainer.ResolveSystemStartupConfigurationHelper();

      // The match uses Contains, so any argument holding "/autorun" (for example "-/autorun")
      // triggers this path.
      if (args.Any(x => x.Contains("/autorun")))
      {
        if (!systemStartupConfigurationHelper.RunConfiguredApplications())
        {
          Console.WriteLine("One or more applications was unable to launch.");
        }

        // Launch failures are only written to the console; the exit code stays 0 either way.
        return success;
      }
      
      // "-1" is the default returned when neither HKCU nor HKLM holds the value, meaning the
      // settings dialog has never been saved.
      var promptedForStartupSettings = registryHelper.GetProductRegistryValue("General", "PromptedForStartupSettings", "-1");
      var promptedForStartup = registryHelper.GetProductRegistryValue("General", "PromptedForStartup", "-1");

      if (args.Any(x => x.Contains("/startup_settings")) || promptedForStartupSettings == "-1")
      {
        // With the old prompt flag set and no new flag, the old settings are converted instead of
        // showing the dialog, even when "/startup_settings" was passed.
        if (promptedForStartup == "1" && promptedForStartupSettings == "-1")
        {
          systemStartupConfigurationHelper.ConvertOldStartupSettings();
        }
        else
        {
          Application.Run(new UI.SystemStartupSettings(iocContainer));
        }
      }
      else
      {
        systemStartupConfigurationHelper.RunApplicationsFailedToRelaunch();
      }
      return success;
    }
  }
}
