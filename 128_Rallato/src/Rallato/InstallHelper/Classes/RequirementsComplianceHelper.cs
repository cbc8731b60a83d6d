using System;
using System.IO;
using System.Collections.Generic;
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    /// Helper class for the RequirementsCompliance application.
    /// </summary>
    public static class RequirementsComplianceHelper
    {
        /// <summary>
        /// Wrapper for the internal method for reading system requirements and writing values.
        /// Returns a string of computer name and path to the hardware file.
        /// Called from <see cref="RequirementsCompliance.exe"/>.
        /// </summary>
        /// <param name="InstallMode">Switches between server and workstation modes.</param>
        /// <returns>String of network computer and info name, and the location of the hardware info file.</returns>
        public static string GenerateSystemRequirementsInformation(SystemRequirementsModes InstallMode)
        {
            SystemRequiremetsProvider provider = null;
            // The provider passed in is always replaced. If the mode matches neither case, the
            // result is null.
            provider = GetSysReqProvider(provider, InstallMode, true);

            // The result has the form "computername;hdwrfile". When there is no provider, the part
            // after the semicolon is empty.
            return StaticFuncs.GetComputerName() + ";" + provider?.hdwrFile;
        }

        /// <summary>
        /// This also sets the shared StaticFuncs.InstallMode, which other code reads after this
        /// call.
        /// </summary>
        private static SystemRequiremetsProvider GetSysReqProvider(SystemRequiremetsProvider provider, SystemRequirementsModes InstallMode, bool writeSysPropToDatabase)
        {
            StaticFuncs.InstallMode = InstallMode;

            // Only the root of each path is kept. For example, "C:\Program Files\x" becomes "C:\".
            var SERVER_DRIVE_LETTER = Path.GetPathRoot(StaticFuncs.EXEPath);
            var USER_DRIVE_LETTER = Path.GetPathRoot(StaticFuncs.GetHklmGeneralString(@"Path"));

            switch (StaticFuncs.InstallMode)
            {
                case SystemRequirementsModes.ServerMode:
                    provider = SystemRequiremetsProvider.CreateServerSystemRequiremetsProvider(SERVER_DRIVE_LETTER, USER_DRIVE_LETTER, writeSysPropToDatabase);
                    break;
                case SystemRequirementsModes.WkstnMode:
                    provider = SystemRequiremetsProvider.CreateWorkstationSystemRequiremetsProvider(SERVER_DRIVE_LETTER, USER_DRIVE_LETTER, writeSysPropToDatabase);
                    break;
            }

            return provider;
        }

        /// <summary>
        /// Returns a list of system requirements from the server and all connected workstations.
        /// Called by the DDS Install.msi package.
        /// </summary>
        /// <returns> List of SystemProperties objects.</returns>
        public static List<SystemProperties> GetNetworkWideSystemRequirements()
        {
            SystemRequiremetsProvider provider = null;

            var systemPropertiesList = new List<SystemProperties>();
            // Passing false here means system properties are gathered without being written to the
            // database.
            provider = GetSysReqProvider(provider, SystemRequirementsModes.ServerMode, false);
            // The server's own properties are always the first entry, added before the database is
            // read into the list.
            systemPropertiesList.Add(provider.SystemProperties);

            new DatabaseAccess().ReadSysReqInfoFromOptionsTable(systemPropertiesList);

            return systemPropertiesList;
        }

        /// <summary>
        /// Removes the system requirements data from the options table.
        /// Called by the DDS Install.msi package.
        /// </summary>
        /// <returns>True if the delete succeeds.</returns>
        public static bool ClearOldSystemRequirementsInformation()
        {
            return new DatabaseAccess().DeleteOldSysReqInfoFromOptionsTable();
        }
    }
}
