#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;

#endregion

namespace Rallato.CommunicationServer
{
    internal class ServiceMgr
    {
        static List<RallatoServiceHost> appList = new List<RallatoServiceHost>();
        static List<AppDomain> m_hostDomains = new List<AppDomain>();

        //	This method reads the Applets.xml file for the path to each applet assembly. With the create instance method we pass the location of each xml element to create an instance. Then
        //each is started and added to an internal list named appList. This list is used later on to shutdown all the hosts if they exist. Also, since the host class is running in its own
        //appdomain, create the appdomain and keep a reference to it so we can shut it all down safely with a call to appdomain.unload

        private ServiceMgr()
        {
        }

        public static void LoadAndStartServices(EventLog evLog)
        {
            var myFileInfo = new FileInfo(typeof(ServiceMgr).Assembly.Location); // the service exe, also when a host such as mono-service is the process

            LoadAndStartServices(evLog, myFileInfo.DirectoryName);
            DynamicallyInitTaskTimer(myFileInfo.DirectoryName);
            DynamicallyInitBackupTimer(myFileInfo.DirectoryName);
        }

        private static void DynamicallyInitTaskTimer(string path)
        {
            Type runnerType;
            var assem = System.Reflection.Assembly.LoadFrom(Path.Combine(path, "Rallato.AdminCore.dll"));
            runnerType = assem.GetType("Rallato.AdminCore.TaskRunnerSingleton");

            if (runnerType != null)
            {
                runnerType.InvokeMember("InitRunner", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Static, null, null, new object[] { });
            }
        }

        private static void DynamicallyInitBackupTimer(string path)
        {
            Type runnerType;
            var assem = System.Reflection.Assembly.LoadFrom(Path.Combine(path, "Rallato.AdminCore.dll"));
            runnerType = assem.GetType("Rallato.AdminCore.BackupRunnerSingleton");

            if (runnerType != null)
            {
                runnerType.InvokeMember("InitRunner", BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.Static, null, null, new object[] { });
            }
        }

        public static void LoadAndStartServices(EventLog evLog, string LoadPath)
        {
            XDocument xml = null;

            try
            {
                xml = XDocument.Load(LoadPath + @"\applets.xml");
            }
            catch
            {
                evLog.WriteEntry("Unable to load APPLETS.XML");
            }

            if (xml != null)
            {
                foreach (XElement service in xml.Element("RegisteredApplets").Elements("Assembly"))
                {
                    AppDomain domain;
                    RallatoServiceHost host = RallatoServiceHost.HostService(LoadPath + "\\" + service.Attribute("name").Value,
                        evLog,
                        out domain);
                    if (host != null)
                    {
                        appList.Add(host);
                        m_hostDomains.Add(domain);

                        string evLogMsg = string.Empty;
                        host.Start(ref evLogMsg);
                        if (evLogMsg.Length > 0)
                        {
                            evLog.WriteEntry(evLogMsg);
                        }
                    }
                    else
                    {
                        evLog.WriteEntry("failed to create instance from " + service.Attribute("name").Value);
                    }
                }
            }
        }

        //This method will close all open hosts
        public static void StopAndUnloadServices()
        {
            foreach (RallatoServiceHost rallatoHost in appList)
            {
                try
                {
                    rallatoHost.Shutdown();
                }
                catch
                {
                }
            }

            appList.Clear();

            foreach (AppDomain domain in m_hostDomains)
            {
                AppDomain.Unload(domain);
            }

            m_hostDomains.Clear();
        }
    }

}
