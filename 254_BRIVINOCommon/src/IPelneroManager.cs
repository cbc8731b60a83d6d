/*
 * Contract returning the install path, data path and beta status, all as strings.
 */
namespace BRIVINO.Common
{
	public interface IPelneroManager
	{
		string GetPelneroInstallPath();
		string GetPelneroDataPath();
		string GetPelneroBetaStatus();
	}
}
