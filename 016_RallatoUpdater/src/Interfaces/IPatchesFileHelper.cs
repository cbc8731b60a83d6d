/*
 * Works with the common and workstation patches files: validating them, writing one update's
 * section, and reading update lists and package details.
 */
using System.Collections.Generic;
using Rallato.Updater.MiscClasses;


namespace Rallato.Updater.Interfaces
{
    public interface IPatchesFileHelper
    {
		void SetSupportPhoneNumber(string phoneNumber);

        bool ValidatePatchesFile(string patchesFileToValidatePath, string commonPatchesFilePath, string wkstnPatchesFilePath);

        /// <summary>
        /// makeBackup applies only to the common file write; the workstation write takes no such
        /// flag.
        /// </summary>
        void WriteServerUpdatesFileSection(LocalUpdateItem lui, string commonPatchesFilePath, bool makeBackup);
        void WriteWorkstationUpdatesFileSection(LocalUpdateItem lui, string wkstnPatchesFilePath);

        List<ServiceUpdateItems> ReadServerUpdatesFile(string serverUpdatesFilePath);
        List<LocalUpdateItem> ReadCommonPatchesFile(string commonPatchesFilePath);
        /// <summary>
        /// Takes the full list and the workstation file, returning strings for the updates
        /// installed locally.
        /// </summary>
        List<string> GetLocallyInstalledUpdates(List<LocalUpdateItem> updatesList, string wkstnPatchesFilePath);

        string GetPackageFolder(string patchesFilePath, string packageId);
        LocalUpdateItem GetPackageInfo(string patchesFilePath, string packageId);
    }
}
