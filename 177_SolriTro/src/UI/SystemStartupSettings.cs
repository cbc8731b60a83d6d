/*
 * Dialog that lets the user choose which applications start with Windows, writing the choices
 * through the startup configuration helper. The mode depends on whether the user was already
 * prompted. On the first showing every box starts checked and Cancel does nothing; otherwise the
 * boxes mirror the stored configuration. OK closes the form only if every save step succeeded. A
 * failed save shows a warning and reloads the boxes.
 */
using SolriTro.Enums;
using SolriTro.Interfaces;
using System;
using System.Windows.Forms;

namespace SolriTro.UI
{
  public partial class SystemStartupSettings : Form
  {
    private readonly ISystemStartupConfigurationHelper systemStartupConfigurationHelper;
    private readonly ISettingsProvider settingsProvider;
    private readonly IMessageService messageService;
    /// <summary>
    /// Not readonly because a failed save switches the form out of first-launch mode.
    /// </summary>
    private bool isInitialLaunch;

    public SystemStartupSettings(IIocContainer container)
    {
      InitializeComponent();
      settingsProvider = container.ResolveSettingsProvider();
      systemStartupConfigurationHelper = container.ResolveSystemStartupConfigurationHelper();
      messageService = container.ResolveMessageService();

      isInitialLaunch = !systemStartupConfigurationHelper.IsPromptedOnStartup();
      InitControlsStates();
    }

    private void InitControlsStates()
    {
      if (isInitialLaunch)
      {
        cancelButton.Enabled = false;
        webSyncCheckBox.Checked = true;
        quickLaunchCheckBox.Checked = true;
        launcherCheckBox.Checked = true;
      }
      else
      {
        cancelButton.Enabled = true;
        webSyncCheckBox.Checked = systemStartupConfigurationHelper.IsApplicationStartupEnabled(StartupApplication.WebSyncReminder);
        quickLaunchCheckBox.Checked = systemStartupConfigurationHelper.IsApplicationStartupEnabled(StartupApplication.RallatoQuickLaunch);
        launcherCheckBox.Checked = systemStartupConfigurationHelper.IsApplicationStartupEnabled(StartupApplication.AppLauncher);
      }
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
      if (SaveSettings())
      {
        Close();
      }
      else
      {
        messageService.ShowWarning("There was a problem saving the System Startup Settings.\n\r\n\rClick on \"OK\" to return to the System Startup Settings verify the settings are correct and click on \"OK\" to try again.",
                                   "System Startup Settings");
        // Leaving first-launch mode enables Cancel and reloads the boxes from what was actually
        // stored, so a partial save is visible; later saves then skip SetPromptedOnStartup.
        isInitialLaunch = false;
        InitControlsStates();
      }
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
      if (isInitialLaunch)
      {
        return;
      }

      Close();
    }

    private bool SaveSettings()
    {
      const bool autoStartEnabled = true;
      bool success;

      /// Ensure this doesn't get removed.  Versions after the initial launch are checking 
      /// for UMNotification and if we couldn't write the first version, TransMgr would be an issue.
      ConfigureApplicationStartup(StartupApplication.UMNotification, autoStartEnabled);

      // The &= operator does not short-circuit, so later steps still run after a failure. If
      // WebSync fails, the other two applications and the Windows startup entry are still written,
      // but the result is false.
      success = ConfigureApplicationStartup(StartupApplication.WebSyncReminder, webSyncCheckBox.Checked);
      success &= ConfigureApplicationStartup(StartupApplication.RallatoQuickLaunch, quickLaunchCheckBox.Checked);
      success &= ConfigureApplicationStartup(StartupApplication.AppLauncher, launcherCheckBox.Checked);
      success &= systemStartupConfigurationHelper.ConfigureApplicationToLaunchOnWindowsStartup();

      if (isInitialLaunch)
      {
        success &= systemStartupConfigurationHelper.SetPromptedOnStartup();
      }

      return success;
    }

    /// <summary>
    /// A checked box adds the application to startup and an unchecked one removes it; the helper's
    /// result is passed back unchanged.
    /// </summary>
    private bool ConfigureApplicationStartup(StartupApplication application, bool isAutoStrartupEnabled)
    {
      bool success;

      if (isAutoStrartupEnabled)
      {
        success = systemStartupConfigurationHelper.ConfigureApplicationToLaunchOnStartup(application);
      }
      else
      {
        success = systemStartupConfigurationHelper.RemoveApplicationFromStartup(application);
      }

      return success;
    }
  }
}
