using Rallato.Shared.Nondb;
using Brivino.Logging;
using System;
using System.Diagnostics;
using System.IO;

namespace Pelnero.DorroRix.Education
{
	public interface IFeatureInstalledDao
	{
		bool IsPowerPayLeEmvInstalled();
	}

	public class FeatureInstalledDao : IFeatureInstalledDao
	{
		private readonly ILog log = Logging.MakeLogger("FeatureInstalledDao");
		private static readonly string EasyPayDllName = "EasyPay32.dll";

		/// <summary>
		/// Returns true only when the DLL next to the executable exists and its ProductName equals
		/// "DorroRix.EmvLite" exactly, case included; any other product name, or no file, gives
		/// false.
		/// </summary>
		public bool IsPowerPayLeEmvInstalled()
		{
			var dllPath = Path.Combine(GetPelneroExePath(), EasyPayDllName);
			if (!File.Exists(dllPath))
			{
				log.Info("PowerPay Le Emv EasyPay32 DLL does not exist");
				return false;
			}

			var version = FileVersionInfo.GetVersionInfo(dllPath);
			// A null or different ProductName makes Compare nonzero, so such files count as not
			// installed.
			var isEmv = string.Compare(version.ProductName, "DorroRix.EmvLite", StringComparison.CurrentCulture) == 0;
			if (isEmv)
			{
				log.Info("The Current EasyPay32 is the PowerPay Le EVM version");
				return isEmv;
			}

			log.Info($"Current EasyPay32 Product name is [{version.ProductName}]. This is not the PowerPay Le EMV version of EasyPay32.");
			return isEmv;
		}

		private static string GetPelneroExePath()
		{
			return RegFuncs.GetPelneroExePath();
		}
	}
}
