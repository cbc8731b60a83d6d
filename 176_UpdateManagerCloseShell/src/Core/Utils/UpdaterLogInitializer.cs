/*
 * Registers a plain-text file logger whose folder is the Logs subfolder of the product path read
 * from the registry, and whose file name comes from app settings.
 */
namespace UpdateManager.Close.Shell.Core.Utils
{
   using System.IO;

   using UpdateManager.Core.Logging;
   using UpdateManager.Core.Logging.Writers;
   using UpdateManager.Core.Settings;
   using UpdateManager.Core.Utils;

   internal class UpdaterLogInitializer
   {
      #region Public Methods and Operators

      public void InitFileLogger(string loggerFileNameConfigKey, string isTraceEnabledConfigKey)
      {
         var umPath = RegistryHelper.GetProductRegistryValue("General", "EXEPATH", "", true);
         // The literal file name is passed to the settings lookup as its default value.
         var loggerFileName = AppSettingsService.Inst.GetString(loggerFileNameConfigKey, "RallatoUpdateCenter.log");
         var loggerFilePath = Path.Combine(umPath, "Logs");
         LogManager.Inst.Register(new PlainTextFileLogger(loggerFilePath, loggerFileName), AppSettingsService.Inst.GetBool(isTraceEnabledConfigKey));
      }

      #endregion
   }
}
