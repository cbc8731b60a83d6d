using BRIVINO.Common.Interfaces;
using Microsoft.Win32;

namespace BRIVINO.Common
{
	/// <summary>
	/// Looks an MSI product code up among the installed products of the 64-bit and the 32-bit
	/// registry views.
	/// </summary>
	public class PluginRegistryManagement : IPluginRegistryManagement
	{
		private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

		public bool MSIVersionExistsForx86(string msiProductCode)
		{
			return GetMSIVersion(msiProductCode, RegistryView.Registry32) != null;
		}

		public bool MSIVersionExistsForx64(string msiProductCode)
		{
			return GetMSIVersion(msiProductCode, RegistryView.Registry64) != null;
		}

		/// <summary>
		/// The DisplayVersion that the install of this product code recorded, or null.
		/// </summary>
		public string GetMSIVersion(string msiPath)
		{
			return GetMSIVersion(msiPath, RegistryView.Registry64) ?? GetMSIVersion(msiPath, RegistryView.Registry32);
		}

		private static string GetMSIVersion(string msiProductCode, RegistryView view)
		{
			if (string.IsNullOrEmpty(msiProductCode)) return null;
			using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
			using (RegistryKey product = root.OpenSubKey(UninstallKey + msiProductCode))
			{
				return product == null ? null : (product.GetValue("DisplayVersion") ?? string.Empty).ToString();
			}
		}
	}
}
