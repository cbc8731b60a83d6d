/*
 * Contract that reports whether an MSI product code exists, with no architecture argument.
 */
namespace BRIVINO.Common.Interfaces
{
	public interface IPluginRegistryManager
	{
		bool MSIVersionExists(string msiProductCode);
	}
}
