/*
 * Contract for checking an MSI product code per architecture and reading an MSI's version.
 */
namespace BRIVINO.Common.Interfaces
{
	public interface IPluginRegistryManagement
	{
		bool MSIVersionExistsForx86(string msiProductCode);
		bool MSIVersionExistsForx64(string msiProductCode);
		string GetMSIVersion(string msiPath); 
	}
}
