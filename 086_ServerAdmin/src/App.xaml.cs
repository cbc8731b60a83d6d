using System;
using System.Linq;
using System.Windows;
using Rallato.Shared.Nondb;
using Rallato.AdminCore.Interface;
using System.ServiceModel;

namespace ServerAdmin
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static RallatoTCPProxy<IGetServerHardDriveInfo> ServerHDinfoProxy { get; set; }
        public static RallatoTCPProxy<IACEServerControl> ServerInfoProxy { get; set; }

        // Access server name from other forms
        public static string server { get; set; }
        public static string serverIpAddress { get; set; }

        public static string AppTitle
        {
            get { return "Pelnero Server Administration Utility"; }
        }

        public static string[] CommandArgs { get; set; }

        // This traps the exception before the MainWindow
        // is shown (if called in the MainWindow code, 
        // the application will already be loaded).
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                if (e.Args.Length > 0)
                {
                    CommandArgs = e.Args;
                }                  
                server = RegFuncs.GetServerMachine();
                serverIpAddress = RegFuncs.GetServerIpAddress();

                // The two services run on ports 6604 and 6603 of the same server address.
                ServerHDinfoProxy =
                    new RallatoTCPProxy<IGetServerHardDriveInfo>(serverIpAddress, 6604, "ServerMachineHDInfo");
                ServerInfoProxy =
                    new RallatoTCPProxy<IACEServerControl>(App.serverIpAddress, 6603, "ACEServerControl");

                //use GetHDCapacity to test to see if the service is available.
                ServerHDinfoProxy.CreateProxy();
                // If ProxyIsValid is false, a message is shown and the application shuts down.
                if (ServerHDinfoProxy.ProxyIsValid)
                {
                    // A proxy object was created but that doesn't necessarily mean the service is available
                    // call a function that will test the connection to the service, and will throw a EndpointNotFoundException
                    // if there is not a service.
                    if (null != ServerHDinfoProxy.Proxy)
                    {
                        // This call is the real reachability test. It throws
                        // EndpointNotFoundException when no service is listening, which the catch
                        // below turns into a shutdown.
                        ServerHDinfoProxy.Proxy.GetHDCapacity();
                        ServerHDinfoProxy.CloseProxy();
                    }
                    else
                    {
                        MessageBox.Show("Cannot establish connection with Server.", AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                        // Returning before StartupUri is set keeps the main window from loading
                        // after Shutdown.
                        this.Shutdown();
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Cannot establish connection with Server.", AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                    this.Shutdown();
                    return;
                }
            }
            catch (EndpointNotFoundException)
            {
                MessageBox.Show("Cannot establish connection with Server.", AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
                return;
            }
            catch (Exception)
            {
                MessageBox.Show("Unknown error trying to communicate with Server.", AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.Shutdown();
                return;
            }

            // Set only when every check passes, so the main window opens only after the server has
            // answered.
            StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
    }
}
