namespace ClearDatabaseCorruptionWarning.Interfaces
{
	/// <summary>
	/// Interface of the Registry Settings Provider
	/// </summary>
    public interface IRegistrySettingsProvider
    {
		/// <summary>
		/// Gets the Pelnero install type
		/// </summary>
		/// <returns>Pelnero install type</returns>
		string GetPelneroInstallType();
    }
}
