/*
 * Concrete settings store that exposes SettingsBase through ISettings. The explicit interface
 * members forward to the inherited storage type, count, ValueExists check and settings list.
 * Because they are explicit, they are reachable only through an ISettings reference.
 */
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Model;

namespace BRIVINO.eServices.DigitalHighway.Settings
{
	/// <summary>
	/// General Settings
	/// </summary>
	public class Settings : SettingsBase, ISettings
	{
		public static readonly string SettingsEncryptionKey = "SETTINGS_ENCRYPTION_KEY_PLACEHOLDER";

		public Settings(string filePath, StorageType storageType) : base(filePath, storageType)
		{
		}
	
		#region ISettings Members
		StorageType ISettings.StorageType
		{
			get
			{
				return storageType;
			}
		}
		int ISettings.SettingCount
		{
			get
			{
				return this.Count;
			}
		}
		bool ISettings.ContainsSetting(string key)
		{
			return this.ValueExists(key);
		}
		string ISettings.GetSetting(string key)
		{
			return settingsList.GetValue(key);
		}
		void ISettings.SetSetting(string key, string value)
		{
			settingsList.SetValue(key, value);
		}
		#endregion
	}
}
