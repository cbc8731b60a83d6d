/*
 * Runs WMI queries through System.Management and turns the matching rows into plain data objects
 * for services, processors and the operating system. Each method starts from a default object,
 * fills it inside a try and swallows any exception. Callers therefore always get an object back
 * and detect failure by its defaults: IsExist false, zero counts and clock, or an empty version
 * and zero memory. Every query is built from one SELECT template with the table name plugged in.
 */
using Rallato.InstallHelper.Classes.DataObjects;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.BL
{
    public class WmiInfoProvider
    {
        private const string WMI_BASE_QUERY_TEMPLATE            = "SELECT {0} FROM {1}";
        private const string WMI_SERVICES_TABLE_NAME            = "Win32_Service";
        private const string WMI_PROCESSOR_TABLE_NAME           = "Win32_Processor";
        private const string WMI_OPERATING_SYSTEM_TABLE_NAME    = "Win32_OperatingSystem";

        public ServiceInfo GetServiceInfo(string serviceName)
        {
            ServiceInfo serviceInfo = new ServiceInfo
            {
                ServiceName = serviceName,
                IsExist = false
            };

            try
            {
                // Escapes backslashes and single quotes so the name can sit inside the quoted WQL
                // string literal. Backslashes go first, so the backslashes added for quotes are
                // not doubled.
                string escapedServiceName = serviceName.Replace("\\", "\\\\").Replace("'", "\\'");

                string GET_SERVICES_WMI_QUERY = string.Format(
                                            "{0} WHERE Name = '{1}'", 
                                            string.Format(WMI_BASE_QUERY_TEMPLATE, "*", WMI_SERVICES_TABLE_NAME), 
                                            escapedServiceName
                                            );

                ManagementObjectSearcher searcher = new ManagementObjectSearcher(GET_SERVICES_WMI_QUERY);
                ManagementObjectCollection results = searcher.Get();

                using (ManagementObjectCollection.ManagementObjectEnumerator resultsEnumerator = results.GetEnumerator())
                {
                    // Only the first match is read; Win32_Service names are unique on a machine.
                    if (resultsEnumerator.MoveNext())
                    {
                        ManagementBaseObject selectedService = resultsEnumerator.Current;
                        serviceInfo.IsExist = true;
                        string serviceState = selectedService["State"].ToString();
                        string serviceStartMode = selectedService["StartMode"].ToString();

                        ServiceState currentState;
                        // WMI reports values such as Start Pending, so spaces are removed and case
                        // is ignored to match the enum names. If parsing fails, the enum's default
                        // value is kept.
                        System.Enum.TryParse(serviceState.Replace(" ", ""), true, out currentState);

                        ServiceStartMode startMode;
                        System.Enum.TryParse(serviceStartMode.Replace(" ", ""), true, out startMode);

                        serviceInfo.ServiceState = currentState;
                        serviceInfo.ServiceStartMode = startMode;
                        serviceInfo.ServiceDisplayName = selectedService["DisplayName"].ToString();
                    }
                }
            }
            catch { }
            return serviceInfo;
        }

        /// <summary>
        /// Sums cores and logical processors over all processor rows and averages MaxClockSpeed
        /// (MHz), so two sockets at 2400 and 2000 MHz give 2200. A single row is returned as it is.
        /// With no rows, First throws and the Unknown/zero defaults are returned, which
        /// GetProcessorRequirements reports as unreadable. A value that fails to parse has the same
        /// effect.
        /// </summary>
        public ProcessorInfo GetProcessorInfo()
        {
            ProcessorInfo retval = new ProcessorInfo()
            {
                Name = "Unknown",
                NumberOfCores = 0,
                NumberOfLogicalProcessors = 0,
                ClockSpeed = 0
            };

            try
            {
                string GET_PROCESSOR_WMI_QUERY = string.Format(WMI_BASE_QUERY_TEMPLATE, "*", WMI_PROCESSOR_TABLE_NAME);
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(GET_PROCESSOR_WMI_QUERY);
                ManagementObjectCollection results = searcher.Get();

                List<ProcessorInfo> cpuList = new List<ProcessorInfo>();
                foreach (ManagementBaseObject currentResult in results)
                {
                    ProcessorInfo cpu = new ProcessorInfo
                    {
                        NumberOfCores = int.Parse(currentResult["NumberOfCores"].ToString()),
                        NumberOfLogicalProcessors = int.Parse(currentResult["NumberOfLogicalProcessors"].ToString()),
                        ClockSpeed = long.Parse(currentResult["MaxClockSpeed"].ToString()),
                        Name = currentResult["Name"].ToString()
                    };
                    cpuList.Add(cpu);
                }

                if (cpuList.Count > 1)
                {
                    retval.Name = "Multiple Processors";
                    retval.NumberOfCores = cpuList.Sum(x => x.NumberOfCores);
                    retval.NumberOfLogicalProcessors = cpuList.Sum(x => x.NumberOfLogicalProcessors);
                    // Integer division of long values, so the average is truncated.
                    retval.ClockSpeed = cpuList.Sum(x => x.ClockSpeed) / cpuList.Count;
                }
                else
                {
                    retval = cpuList.First();
                }
            }
            catch { }
            return retval;
        }

        /// <summary>
        /// Reads the first Win32_OperatingSystem row: Caption as the name, ProductType as OSType (1
        /// workstation, 2 domain controller, 3 server), ServicePackMajorVersion, and
        /// TotalVisibleMemorySize in kilobytes. If a property fails to convert, the fields already
        /// set keep their values and the rest stay at the defaults.
        /// </summary>
        public OperatingSystemInfo GetOSInfo()
        {
            OperatingSystemInfo retval = new OperatingSystemInfo
            {
                Name = string.Empty,
                OSType = 0,
                ServicePack = 0,
                Version = string.Empty,
                VisibleMemorySize = 0                
            };

            try
            {
                string GET_OPERATING_SYSTEM_WMI_QUERY = string.Format(WMI_BASE_QUERY_TEMPLATE, "*", WMI_OPERATING_SYSTEM_TABLE_NAME);
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(GET_OPERATING_SYSTEM_WMI_QUERY);
                ManagementObjectCollection results = searcher.Get();

                using (ManagementObjectCollection.ManagementObjectEnumerator resultsEnumerator = results.GetEnumerator())
                {
                    if (resultsEnumerator.MoveNext())
                    {
                        ManagementBaseObject selectedService = resultsEnumerator.Current;
                        retval.Name = selectedService["Caption"].ToString();
                        retval.Version = selectedService["Version"].ToString();
                        retval.OSType = uint.Parse(selectedService["ProductType"].ToString());
                        retval.ServicePack = int.Parse(selectedService["ServicePackMajorVersion"].ToString());
                        retval.VisibleMemorySize = ulong.Parse(selectedService["TotalVisibleMemorySize"].ToString());
                    }
                }
            }
            catch { }
            return retval;
        }
    }
}
