using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Security.Policy;
using Rallato.Common.CommApplet;

namespace Rallato.CommunicationServer
{
    public class RallatoServiceHost : MarshalByRefObject
    {
        readonly List<ServiceHost> m_hosts = new List<ServiceHost>();
        readonly List<AppletInfo> m_AppletInfos = new List<AppletInfo>();

        public RallatoServiceHost()
        {
        }


        // This method will be run by the child appdomain when created and 
        // intialized by the CreateInstanceAndUnwrap method.
        // This instance is a proxy for a reference object in a childdomain.
        // Since this proxy object had refence to the assembly in the parent
        // domains the we can determine the class type to create a new instance.
        // With this instance we call the methods needed to expose the WCF services.
        // When the child domain is later unloaded this proxy object and the
        // services will be removed.
        public bool Init(string assemblyFileName, out string evLogString)
        {
            evLogString = string.Empty;

            // Load assembly.
            try
            {
                // load assembly from file 
                Assembly assem = Assembly.LoadFrom(assemblyFileName);
                IGetAppletsInfo appletsInfo = CreateAppletsInfoClass(assem, ref evLogString);

                if (appletsInfo != null)
                {
                    m_AppletInfos.AddRange(appletsInfo.GetAppletsInfo());
                }
                else
                    evLogString = "Cannot get info from assembly: " + assemblyFileName;

                return true;
            }
            catch (Exception ex)
            {
                m_AppletInfos.Clear();
                evLogString = "Exception thrown from assembly: " + assemblyFileName +
                " Error: " + ex.Message;
                return false;
            }
        }

        // Method that compares the name of an interface to the expected interface name passed as the criteria.
        // Returns true if they match, otherwise false.
        internal static bool MyInterfaceFilter(Type typeObj, Object criteriaObj)
        {
            if (typeObj.ToString() == criteriaObj as string)
            {
                return true;
            }
            else
                return false;
        }

        //Method created to instantiate a class implementing IGetAppletsInfo
        private IGetAppletsInfo CreateAppletsInfoClass(Assembly assembly, ref string evLogMsg)
        {
            evLogMsg = string.Empty;
            try
            {
                var types = assembly.GetTypes();
                Type appletsInfoClass = null;

                foreach (var type in types)
                {
                    if (type.FindInterfaces(
                        new TypeFilter(MyInterfaceFilter),
                        typeof(IGetAppletsInfo).FullName).Length > 0)
                    {
                        appletsInfoClass = type;
                        break;
                    }
                }

                            if (appletsInfoClass == null)
                            {
                                evLogMsg = "Info class not found in assembly\r\n";
                                return null;
                            }

                return (IGetAppletsInfo)assembly.CreateInstance(appletsInfoClass.FullName); //creating an instance of the class that implements the IGetAppletsInfo interface

            }
            catch (Exception e)
            {
                evLogMsg = "Exception thrown.  Message: " + e.Message + "\r\n";
            }
            return null;
        }

        //This method creates a new child appdomain using the details provided in AppDomainSetup then it creates
        // a proxy instance of the Rallato.CommununicationServer.RallatoServiceHost class in the target assembly
        // by calling the CreateInstanceAndUnwrap method and finally calls the Init method to initialize that
        // proxy instance. The proxy class can be used in the parent domain like a local instance
        public static RallatoServiceHost HostService(string assemblyFileName, EventLog evLog, out AppDomain domain)
        {
            RallatoServiceHost rallatoServiceHost = null;
            domain = null;

            try
            {
                var tmpFileInfo = new FileInfo(assemblyFileName);

                //Create new AppDomainSetup object to define AppDomain properties that will be used to creat the 
                //new child appdomain that will hold the host
                var appDomainSetup = new AppDomainSetup
                {
                    ApplicationBase = tmpFileInfo.DirectoryName, //use the dir where the file exists as the base of the new AppDomain
                    PrivateBinPath = AppDomain.CurrentDomain.BaseDirectory, //	Assign access to the current directory for the child dlls
                    // ApplicationTrust keeps its default, which is what a full-trust service's own domain has (null); Mono does not implement that getter
                    ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile // the host's settings (HostAddress) reach Start
                };

                //create separate domain (no evidence, setting by create a security trust and inherit current windows process security)
                domain = AppDomain.CreateDomain(Path.GetFileNameWithoutExtension(assemblyFileName),
                    null,
                    appDomainSetup);

                //Create an istance of this class in the target domain
                rallatoServiceHost = (RallatoServiceHost)domain.CreateInstanceAndUnwrap(
                    Assembly.GetExecutingAssembly().FullName,
                    typeof(RallatoServiceHost).FullName);

                //Call Init method to create the host
                string evLogMsg;
                if (rallatoServiceHost.Init(assemblyFileName, out evLogMsg))
                {
                    if (evLogMsg.Length > 0)
                    {
                        evLog.WriteEntry(evLogMsg);
                    }

                    return rallatoServiceHost;
                }
                else
                {
                    evLog.WriteEntry("Error initializing applet: " + evLogMsg);
                }
            }
            catch
            {
            }

            if (domain != null)
            {
                if (rallatoServiceHost != null)
                {
                    rallatoServiceHost = null;
                }

                AppDomain.Unload(domain); //	Unable to create service host
            }

            domain = null;
            return null;
        }

        //This method will create a host for each service and add it to a list, m_hosts
        public bool Start(ref string evLogMsg)
        {
            string ipAdd = System.Configuration.ConfigurationManager.AppSettings["HostAddress"] ?? "0.0.0.0";
            try
            {
                foreach (AppletInfo appletInfo in m_AppletInfos)
                {
                    //This is how to associate a class, implementing a service interface with an address and start a service host. Multiple clients will be given
                    //reference to this so they can call members of this class from the client/server paradigm. After creating, you need to add in a service endpoint/contract and 
                    //configuration determining a transport protocol, address (combo of port on this machine and name), serialization and encoding scheme
                    ServiceHost host = new ServiceHost(appletInfo.ServiceType, new Uri("net.tcp://" + ipAdd + ":" + appletInfo.Port));

                    //Starting the service requires a few things. 1) you need to open a port on the machine for communications, 2) you need to pick some custom code to execute
                    //in response to arrived string commands over that port 3) you need to define the transport mechanism (e.g. TCP) used so clients and services know how to communicate 
                    //4) you need to select an encoding scheme, in this case the default xml encoding
                    if (host != null)
                    {
                        evLogMsg += " ServiceHost object created." + Environment.NewLine;

                        //sets TCP and xml serialization, has associated constructors to handle secure communications, but we set it to the
                        //lower security variants. It is a common source of errors in the communications pathway.
                        var netTcpBinding = new NetTcpBinding
                                            {
                                                MaxReceivedMessageSize = 500000,
                                                MaxBufferSize = 500000,
                                                MaxBufferPoolSize = 500000
                                            };

                        netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
                        netTcpBinding.Security.Mode = SecurityMode.None;
                        host.AddServiceEndpoint(appletInfo.ServiceInterface, netTcpBinding, appletInfo.EndPointAddress);

                        evLogMsg = evLogMsg + "Added Service Endpoint - Interface: " +
                                        appletInfo.ServiceInterface.ToString() + "; EndPointAddress: " +
                                        appletInfo.EndPointAddress + Environment.NewLine;
                        evLogMsg = evLogMsg + "ep.Address" + Environment.NewLine;
                        host.Open(); //	Start the host. The port is listening
                        m_hosts.Add(host);
                        evLogMsg = evLogMsg + "host.State.ToString()" + Environment.NewLine;
                    }
                    else
                    {
                        evLogMsg = evLogMsg + "Unable to create ServiceHost object." + Environment.NewLine;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                evLogMsg = evLogMsg + "Exception thrown creating host: " + e.Message + Environment.NewLine;
            }
            return false;
        }

        //This method will remove all host and close their ports
        public void Shutdown()
        {
            foreach (ServiceHost host in m_hosts)
            {
                host.Close();
            }
        }
    }
}
