/*
 * Gives derived request classes ways to locate and check the local highway service through WMI and
 * the service controller, find the application launcher folder beside it, and start processes.
 * GetDigitalHighwayServicePath feeds both the install check and the launcher lookup, and the
 * install result is held in a static flag shared by every instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Management;

namespace DxConnectApi
{
    public class DigitalHighwayExtensionBase
    {
        protected const string ESYNC_APPLICATION_LAUNCHER = "BRIVINO.eServices.DigitalHighway.Launcher.exe";
        protected const string DIGITIAL_HIGHWAY_SERVICE = "Digital Highway Server";

        protected static bool m_IsDigitalHighwayInstalled = false;

        protected string GetLauncherPath()
        {
            string launcher = null;

            string servicePath = GetDigitalHighwayServicePath();
            if(servicePath != null && servicePath.Length > 0)
            {
                // Tries the esync subfolder first, then the service folder itself; the value
                // returned is the folder, not the executable, and is null when neither folder
                // holds the launcher.
                launcher = Path.Combine(servicePath, "esync/Application Launcher/");
                if(!File.Exists(Path.Combine(launcher, ESYNC_APPLICATION_LAUNCHER)))
                {
                    launcher = Path.Combine(servicePath, "Application Launcher/");
                    if(!File.Exists(Path.Combine(launcher, ESYNC_APPLICATION_LAUNCHER)))
                    {
                        launcher = null;
                    }
                }
            }

            return launcher;
        }

        protected void RunProcess(string filePath, string arguments, string workingDirectory, bool waitForExit)
        {
            Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = filePath;
            p.StartInfo.Arguments = arguments;
            p.StartInfo.WorkingDirectory = workingDirectory;

            p.Start();

            if (waitForExit)
            {
                p.WaitForExit();
            }
        }

        public bool IsDigitalHighwayInstalled()
        {
            if(m_IsDigitalHighwayInstalled)
            {
                return true;
            }

            // Installed means a service path was found and the service reports Running. Only a
            // true result sticks in the static flag, so a missing or stopped service is checked
            // again on the next call.
            m_IsDigitalHighwayInstalled = string.IsNullOrEmpty(GetDigitalHighwayServicePath()) ? false : true;

            if (m_IsDigitalHighwayInstalled)
            {
                ServiceController sc = new ServiceController(DIGITIAL_HIGHWAY_SERVICE);
                m_IsDigitalHighwayInstalled = sc.Status == ServiceControllerStatus.Running;
            }

            return m_IsDigitalHighwayInstalled;
        }

        protected string GetDigitalHighwayServicePath()
        {
            string startPath = string.Empty;
            using (ManagementObjectSearcher ms = new ManagementObjectSearcher("SELECT PathName from Win32_Service where DisplayName =\"" + DIGITIAL_HIGHWAY_SERVICE + "\""))
            {
                foreach (ManagementObject mo in ms.Get())
                {
                    // PathName is the service command line; quotes are stripped before taking its
                    // directory. With several matching services the last one wins, and with none
                    // the result stays empty.
                    startPath = Path.GetDirectoryName(mo["PathName"].ToString().Replace("\"", ""));
                }
            }

            return startPath;

        }
    }
}
