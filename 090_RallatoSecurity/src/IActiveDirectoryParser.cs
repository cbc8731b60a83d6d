namespace Rallato.Security
{
	/// <summary>
	/// Reads directory configuration for a given serial number.
	/// </summary>
	public interface IActiveDirectoryParser
	{
        /// <summary>
        /// Imports the Active Directory configuration.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
		IActiveDirectoryUserDTO ImportConfiguration(string serialNumber);

        /// <summary>
        /// Parses a JSON string for AD.
        /// </summary>
        /// <param name="json">The content of the file.</param>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        IActiveDirectoryUserDTO ParseJSON(string json, string serialNumber);
	}
}
