// Missing from the tree: the server-side limits beside WorkstationSystemRequiremetsProvider (the tree states no server values; OS ones follow the workstation's, the rest are chosen).
using System.Collections.Generic;

namespace Rallato.InstallHelper.Classes.BL
{
    /// <summary>
    /// Server limits. Unlike a workstation, a server also checks the OS type and the system and
    /// data drives, and keeps the base drive sizes.
    /// </summary>
    public class ServerSystemRequiremetsProvider : SystemRequiremetsProvider
    {
        public ServerSystemRequiremetsProvider() : base()
        {
        }

        public ServerSystemRequiremetsProvider(string programDrive, string dataDrive, bool writeToDatabase)
            : base(programDrive, dataDrive, writeToDatabase)
        {
        }

        protected override string ProcessorRequiredValue => "4 cores @ 2.40 GHz";
        protected override int ProcessorRequiredCores => 4;
        protected override int ProcessorRequiredLargerClockSpeed => 2400;
        protected override int ProcessorRequiredSmallerClockSpeed => 1800;

        protected override string OsRequiredValue => "Windows Server 2012";
        protected override string OsRequiredVersion => "6.2.9200";
        protected override int OsRequiredServicePack => 0;

        protected override string OsTypeRequiredValue => "Server OS";

        protected override string SystemMemoryRequiredValue => "8 GB";
        protected override int SystemMemoryInGbRequired => 8;

        public override List<ISystemRequirementItem> GetSystemRequirementsList()
        {
            List<ISystemRequirementItem> retval = new List<ISystemRequirementItem>
            {
                GetProcessorRequirements(),
                GetOsRequirements(),
                GetOsTypeRequirements(),
                GetSystemArchitectureRequirements(),
                GetSystemMemoryRequirements()
            };

            // only show network requirements if this is not a learning edition install
            if (!StaticFuncs.IsLearningEdition)
            {
                retval.Add(GetNetworkSpeedRequirements());
            }

            retval.Add(GetSystemDriveRequirements());
            retval.Add(GetProgramDriveRequirements());
            retval.Add(GetDataDriveRequirements());

            return retval;
        }
    }
}
