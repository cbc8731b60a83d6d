/*
 * Decides whether an office still runs the PowerPay Le EMV plugin and, if so, moves it to
 * DorroRix. EnableIfUsingPowerPayLeEmv initialises Rallato32, then runs three checks in order: the
 * DorroRix global settings file in the common path, the Installed flag in RallatoData.inf, and the
 * product name of EasyPay32.dll in the program directory. When all three pass, the DefID1 payment
 * type from the same ini section is carried into the DorroRix global settings, and then the
 * database upgrade and the plugin uninstall run. Errors are logged rather than thrown, so a caller
 * carries on after a failed upgrade.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Main;
using Pelnero.DorroRix.DataAccess;
using Rallato.Shared.Legacy;
using DxConnectApi;
using Brivino.Core.Entities;
using Brivino.Logging;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using GlobalSettingsDao = Pelnero.DorroRix.DataAccess.GlobalSettingsDao;
using OptionsRecordWrapper = Pelnero.DorroRix.DataAccess.OptionsRecordWrapper;

namespace Pelnero.DorroRix.Upgrade
{
    /// <summary>
    /// Upgrades an office from the PowerPay Le EMV plugin to DorroRix, but only when the settings
    /// file, the ini flag and the matching EasyPay32 build are all present.
    /// </summary>
    public class DorroRix
    {
        private const String Rallato32DLLName = "Rallato32.DLL";

        /// <summary>
        /// Win32 ini reader: it copies the value into retVal, or def when the key or file is
        /// missing, and returns the number of characters copied.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(String section,
            String key, String def, StringBuilder retVal,
            int size, String filePath);

        [DllImport(Rallato32DLLName, CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        private static extern uint RALLATO_GetPrivateInfInt(
            String lpSection,
            String lpKeyName,
            int iDefault);

        private static readonly ILog Log = Logging.MakeLogger(typeof (PowerPayLeSettings));
        private static readonly String PowerPayLeEmvGlobalSettingsFile = @"PowerPay\DorroRix.EmvLite.GlobalSettings.xml";
        private static readonly String EasyPayDllName = "EasyPay32.dll";
        private static readonly String RallatoDataInf = "RallatoData.inf";

        public void EnableIfUsingPowerPayLeEmv()
        {
            try
            {
                Log.Info("Checking if PowerPay Le EMV is installed...");
                // Rallato32 is initialised first because IsProduction later reads its private ini
                // through the native DLL.
                LegacyFuncs.InitRallato32WithoutUIStartup();

                // The && short-circuits, so the ini read and the DLL version read are skipped once
                // an earlier check fails.
                if (DorroRixGlobalSettingsFileExists() && PowerPayLeEmvIsEnabled() && PowerPayLeEmvEasyPayExists())
                {
                    Log.Info("PowerPay Le EMV is installed and enabled. Upgrading to DorroRix."); 
                    var powerPayLeEmvDefaultPaymentType = GetPowerPayLeEmvDefaultPaymentType();
                    // A missing or unparsable DefID1 does not stop the upgrade; only the
                    // payment-type step is skipped.
                    if (powerPayLeEmvDefaultPaymentType.HasValue)
                    {
                        WriteDefaultPaymentTypeToGlobalSettings(powerPayLeEmvDefaultPaymentType.Value);
                        Log.Info("Added PowerPay Le Emv default payment type to DorroRix.");
                    }

                    UpgradePpLeEmvToDorroRix();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error Enabling DorroRix: " + ex.Message);
            }

        }

        private static bool DorroRixGlobalSettingsFileExists()
        {
            var exists = File.Exists(Path.Combine(Utility.GetPelneroCommonPath(), PowerPayLeEmvGlobalSettingsFile));
            if (exists)
            {
                Log.Info("DorroRix Global settings exists");
                return exists;
            }

            Log.Info("DorroRix Global settings does not exist");
            return exists; 
        }

        private static bool PowerPayLeEmvIsEnabled()
        {
            var builder = new StringBuilder(255);
            // A missing key or file yields the default "0", so the plugin counts as enabled only
            // when the trimmed value is exactly "1"; values such as "01" or "yes" are false.
            GetPrivateProfileString("EASYPAY DEFINITION MAP", "Installed", "0", builder, 255, GetRallatoDataInfFilename());

            var isEnabled = "1".Equals(builder.ToString().Trim());

            if (isEnabled)
            {
                Log.Info("PowerPay Le Emv is enabled");
                return isEnabled; 
            }

            Log.Info("PowerPay Le Ems is not enabled");
            return isEnabled; 
        }

        private static String GetRallatoDataInfFilename()
        {
            return Path.Combine(Utility.GetPelneroCommonPath(), RallatoDataInf);
        }

        private static bool PowerPayLeEmvEasyPayExists()
        {
            var easyPayDllPath = Path.Combine(Utility.GetPelneroExePath(), EasyPayDllName);
            if (!File.Exists(easyPayDllPath))
            {
                Log.Info("PowerPay Le Emv EasyPay32 DLL does not exist");
                return false;
            }

            var fileVersionInfo = FileVersionInfo.GetVersionInfo(easyPayDllPath);
            // Culture-sensitive, case-sensitive comparison; a DLL with no product name compares
            // unequal and is treated as a different build.
            var isPowerPayLeEmv = String.Compare(fileVersionInfo.ProductName,"DorroRix.EmvLite") == 0; 

            if (isPowerPayLeEmv)
            {
                Log.Info("The Current EasyPay32 is the PowerPay Le EVM version");
                return isPowerPayLeEmv;
            }

            Log.Info(string.Format("Current EasyPay32 Product name is [{0}]. This is not the PowerPay Le EMV version of EasyPay32.", fileVersionInfo.ProductName));
            return isPowerPayLeEmv; 
        }

        private static byte? GetPowerPayLeEmvDefaultPaymentType()
        {
           
            var builder = new StringBuilder(255);
            // The empty default makes a missing key return 0 characters, which is how absence is
            // detected below.
            var result = GetPrivateProfileString("EASYPAY DEFINITION MAP", "DefID1", "", builder, 255, GetRallatoDataInfFilename());
            
            if (result <= 0)
            {
                Log.Info("PowerPay default PaymentType (DefID1) does not exist in .ini file");
                return null; 
            }

            try
            {
                // byte.Parse accepts only 0 to 255: "7" gives 7, while "300" or "abc" throws, is
                // caught below, and the method returns null.
                var paymentType = byte.Parse(builder.ToString().Trim());
                Log.Info(string.Format("PowerPay default PaymentType is [{0}]", paymentType));

                return paymentType;
            }
            catch
            {
                Log.Info("Invalid value set for PowerPay PaymentType");
            }

            return null;
        }

        private static void WriteDefaultPaymentTypeToGlobalSettings(byte defaultPaymentType)
        {
            Log.Info(string.Format(@"Adding PaymentType [{0}] to DorroRix global settings", defaultPaymentType));
            // Load and Save are both given a QuickBillDataId constructed the same way, so the
            // payment type is written back to the settings it was read from.
            var globalSettingsDao = new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper());
            var globalSettings = globalSettingsDao.Load(new QuickBillDataId(false));
            // Save runs only when the type is new, so running the upgrade again neither duplicates
            // the ID nor rewrites the settings.
            if (!globalSettings.PaymentTypeIDs.Contains(defaultPaymentType))
            {
                globalSettings.PaymentTypeIDs.Add(defaultPaymentType);
                globalSettingsDao.Save(new QuickBillDataId(false), globalSettings);
            }
       }

        private static void UpgradePpLeEmvToDorroRix()
        {
            try
            {
                Log.Info("Enabling DorroRix in DB");
                // The database step runs first; if it throws, control jumps to the catch and the
                // plugin is not uninstalled.
                global::Pelnero.Common.Main.DorroRix.UpgradePPLeEmvToDorroRix();
     
                Log.Info("Uninstalling PowerPay Le Emv plugin");
                Manager.UninstallPowerPayLeEmv(IsProduction());
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed here, so the catch in
                // EnableIfUsingPowerPayLeEmv never sees them.
                Log.Info("Error trying to Enable DorroRix: " + ex.Message);
            }
        }

        private static bool IsProduction()
        {
            // Reads the Features/IsProduction integer through Rallato32; a missing key defaults to
            // 1, so only an explicit value other than 1 makes this false.
            return RALLATO_GetPrivateInfInt("Features", "IsProduction", 1) == 1;
        }

    }
}
