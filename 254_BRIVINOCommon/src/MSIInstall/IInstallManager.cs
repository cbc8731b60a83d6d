/*
 * Contract for installing or uninstalling one MSI package; both operations return an int, and
 * callers can set IsInstallNeeded.
 */
using BRIVINO.Common.Enums;

namespace BRIVINO.Common.MSIInstall
{
	public interface IInstallManager
	{
		bool IsInstallNeeded { get; set; }

		string FileName { get; }
		string Title { get; }
		string ProductCode { get; }

		int Install(string installPath, string msiDirectory, InstallType installType);
		int Uninstall(string installPath);
	}
}
