namespace Rallato.InstallHelper.Classes.DataObjects
{
    /// <summary>
    /// Store Processor properties
    /// </summary>
    public class ProcessorInfo
    {
        /// <summary>
        /// Processor Name
        /// </summary>
        private string cpuName;
        public string Name
        {
            get
            {
                return cpuName;
            }
            set
            {
                //NULL,TEXT
                cpuName = value?.Length > 100 ? value.Substring(0, 100) : value;
            }
        }

        /// <summary>
        /// Processor Cores Count
        /// </summary>
        public int NumberOfCores { get; set; }

        /// <summary>
        /// Processor Logical CPUs Count
        /// </summary>
        public int NumberOfLogicalProcessors { get; set; }

        /// <summary>
        /// Processor Clockspeed in Mhz
        /// </summary>
        public long ClockSpeed { get; set; }
    }
}
