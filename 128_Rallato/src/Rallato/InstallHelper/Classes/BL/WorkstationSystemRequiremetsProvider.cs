/*
 * Supplies workstation thresholds to the base class checks and lists the checks a workstation
 * install runs, in this order: processor, OS version, 64-bit architecture, memory, network speed
 * (skipped in a learning edition), then program drive free space. The parameterless constructor
 * yields a blank provider with nothing gathered.
 */
using Rallato.InstallHelper.Classes.DataObjects;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.BL
{
    public class WorkstationSystemRequiremetsProvider : SystemRequiremetsProvider
    {
        public WorkstationSystemRequiremetsProvider() : base()
        {
        }

        public WorkstationSystemRequiremetsProvider(string programDrive, string dataDrive, bool writeToDatabase)
            : base(programDrive, dataDrive, writeToDatabase)
        {
        }

        protected override string ProcessorRequiredValue => "2 cores @ 2.40 GHz";
        protected override int ProcessorRequiredCores => 2;
        /// <summary>
        /// With exactly 2 logical processors the clock must reach 2160 MHz (2400 less 10%); with
        /// more, it must reach 1620 MHz (1800 less 10%).
        /// </summary>
        protected override int ProcessorRequiredLargerClockSpeed => 2400;
        protected override int ProcessorRequiredSmallerClockSpeed => 1800;

        protected override string OsRequiredValue => "Windows 8.1 / Server 2012";
        /// <summary>
        /// Any version at or above 6.2.9200 passes, with no service pack needed.
        /// </summary>
        protected override string OsRequiredVersion => "6.2.9200";
        protected override int OsRequiredServicePack => 0;

        /// <summary>
        /// Display text only; the pass rule in GetOsTypeRequirements depends on the recorded
        /// install mode, not on this string.
        /// </summary>
        protected override string OsTypeRequiredValue => "Client OS";

        protected override string SystemMemoryRequiredValue  => "4 GB";
        protected override int SystemMemoryInGbRequired => 4;

        protected override string ProgramDriveRequiredValue => "2 GB";
        /// <summary>
        /// 2048 MB, compared against free space in MB.
        /// </summary>
        protected override int ProgramDriveGbRequired => 2 * 1024;         // dont need conversion to Tb's cuz has max 2G value

        public override List<ISystemRequirementItem> GetSystemRequirementsList()
        {
            List<ISystemRequirementItem> retval = new List<ISystemRequirementItem>
            {
                GetProcessorRequirements(),
                GetOsRequirements(),
                GetSystemArchitectureRequirements(),
                GetSystemMemoryRequirements()
            };

            // only show network requirements if this is not a learning edition install
            if (!StaticFuncs.IsLearningEdition)
            {
                retval.Add(GetNetworkSpeedRequirements());
            }

            retval.Add(GetProgramDriveRequirements());

            return retval;
        }
    }
}
