namespace ClearDatabaseCorruptionWarning.Interfaces
{
	using Microsoft.Win32;
	/// <summary>
	/// Registry helper interface
	/// </summary>
	public interface IRegistryHelper
    {
		/// <summary>
		/// Gets a string from the registry
		/// </summary>
		/// <param name="mainKey">Main key</param>
		/// <param name="subKey">Sub key</param>
		/// <param name="valName">Value name</param>
		/// <returns>Value</returns>
        string GetRegistryStringValue(RegistryKey mainKey, string subKey, string valName);
    }
}
