/*
 * Exposes the updater's paths, versions, machine names and install role, plus flags for silent
 * mode and blank patches files.
 */
namespace Rallato.Updater.Interfaces
{
    public interface ISettingsProvider
    {
        bool IsSilentMode { get; }
        /// <summary>
        /// These two flags are settable so callers can record that a blank patches file was
        /// created.
        /// </summary>
        bool BlankCommonPatchesCreated { get; set; }
        bool BlankWkstnPatchesCreated { get; set; }

        string EXEPath { get; }
        string DATAPath { get; }
        string COMMONPath { get; }
        string DOCPath { get; }
        string RALLATODataVer { get; }
        string InstallVer { get; set; }

        string StagingPath { get; }

        string LmAddInIgnoreVersion { get; set; }

        string InstallPath { get; }

        string WSName { get; }

        string ServerLastIP { get; }

        bool SimulateDnsFailure { get; }

        string InstallType { get; }

        string InstallCategory { get; }
        
        bool IsRallatoServer { get; }
        bool IsRallatoWorkstation { get; }

        /// <summary>
        /// Returns bool success for filling the path values.
        /// </summary>
        bool InitializePathValues();
		string GetServerMachineName();
        string GetUpdaterServicePortNumber();
    }
}
