/*
 * Reads, writes and deletes registry values, mostly under the product's base subkey, with a
 * section name appended to form the path. Reads prefer the current user's hive and fall back to
 * the local machine, while writes create the subkey if needed. Failures are caught, shown in a
 * message box and turned into null or false results rather than exceptions.
 */
using SolriTro.Interfaces;
using Microsoft.Win32;

namespace SolriTro.BusinessLogic
{
  public class RegistryHelper : IRegistryHelper
  {
    /// <summary>
    /// Ends with a backslash so that a section such as "General" appends directly as a child key.
    /// </summary>
    private const string PELNERO_REG_SUBKEY = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
    private readonly IMessageService MessageService;

    public RegistryHelper(IIocContainer container)
    {
      MessageService = container.ResolveMessageService();
    }

    #region Get Operations

    public string GetProductRegistryValue(string section, string value, string defaultValue) =>
      GetProductRegistryValue(section, value, defaultValue, false);

    /// <summary>
    /// With hklmOnly false, a value found under HKEY_CURRENT_USER wins and the machine hive is not
    /// read. Otherwise, or when the user value is missing, HKEY_LOCAL_MACHINE is tried. If neither
    /// hive has the value, defaultValue comes back unchanged; for example ("General",
    /// "PromptedForStartup", "-1") returns "-1".
    /// </summary>
    public string GetProductRegistryValue(string section, string value, string defaultValue, bool hklmOnly)
    {
      object obj = null;
      string pelneroSubKey = PELNERO_REG_SUBKEY + section;

      if (!hklmOnly)
      {
        obj = GetRegistryObject(Registry.CurrentUser, pelneroSubKey, value);
        if (!(obj is null))
        {
          defaultValue = obj.ToString();
        }
      }

      if (obj is null)
      {
        obj = GetRegistryObject(Registry.LocalMachine, pelneroSubKey, value);
        if (!(obj is null))
        {
          defaultValue = obj.ToString();
        }
      }

      return defaultValue;
    }

    /// <summary>
    /// Returns null when the subkey or value does not exist, and also after a read error once the
    /// error box has been shown.
    /// </summary>
    public object GetRegistryObject(RegistryKey registryHive, string subKey, string valueName)
    {
      object obj = null;

      try
      {
        var registryKey = registryHive.OpenSubKey(subKey);
        if (!(registryKey is null))
        {
          obj = registryKey.GetValue(valueName);
          registryKey.Close();
        }
      }
      catch
      {
        MessageService.ShowError("Unable to read registry.");
      }

      return obj;
    }

    #endregion

    #region Set Operations

    public bool SetProductRegistryObject(RegistryKey registryHive, string section, string valueName, object value)
    {
      string fullSubKeyPath = PELNERO_REG_SUBKEY + section;
      return SetRegistryObject(registryHive, fullSubKeyPath, valueName, value);
    }

    #endregion

    #region Delete Operations

    public bool DeleteRegistryObject(RegistryKey registryHive, string subKey, string valueName)
    {
      // Starts as true, so a missing subkey counts as a successful delete.
      bool success = true;

      try
      {
        var registryKey = registryHive.OpenSubKey(subKey, true);
        if (!(registryKey is null))
        {
          // value name, throw on missing value (false)
          registryKey.DeleteValue(valueName, false);
          registryKey.Close();
        }
      }
      catch
      {
        success = false;
        MessageService.ShowError("Unable to delete from registry.");
      }

      return success;
    }

    public bool DeleteProductRegistryObject(RegistryKey registryHive, string section, string valueName)
    {
      string fullSubKeyPath = PELNERO_REG_SUBKEY + section;
      return DeleteRegistryObject(registryHive, fullSubKeyPath, valueName);
    }

    #endregion

    private bool SetRegistryObject(RegistryKey registryHive, string subKey, string valueName, object value)
    {
      bool success = false;

      try
      {
        var registryKey = registryHive.CreateSubKey(subKey, true);
        if (!(registryKey is null))
        {
          registryKey.SetValue(valueName, value);
          registryKey.Close();
          success = true;
        }
      }
      catch
      {
        MessageService.ShowError("Unable to write registry.");
      }

      return success;
    }

    public bool SetHKCURegistryObject(string subKey, string valueName, object value) =>
      SetRegistryObject(Registry.CurrentUser, subKey, valueName, value);
  }
}
