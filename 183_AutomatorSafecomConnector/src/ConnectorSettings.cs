/*
 * Exposes the connector's settings as static properties stored in "SafeCom Connector.ini". Each
 * property reads or writes through IniSettingsUtility by its own name, with the attributes
 * supplying its section and its default value.
 */
using Automator.Utility;
using System.Configuration;

namespace Automator.SafecomConnector {
  public static class ConnectorSettings {
    static string IniFilename {
      get { return "SafeCom Connector.ini"; }
    }

    static object ReadPropertyValue(string propertyName) {
      return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
    }

    static void WritePropertyValue(string propertyName, object value) {
      IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
    }

    /// <summary>
    /// Enable file logging to a log file.
    /// </summary>
    [SettingSection("General")]
    [DefaultSettingValue("False")]
    [UserScopedSetting()]
    public static bool EnableLogging {
      // The cast expects a boxed bool. The Connector constructor reads this value to decide
      // whether to add loggers.
      get { return (bool)ReadPropertyValue("EnableLogging"); }
      set { WritePropertyValue("EnableLogging", value); }
    }
  }
}
