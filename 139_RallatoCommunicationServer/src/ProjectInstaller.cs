/*
 * Describes how Windows installs this service: install tools find this class through RunInstaller
 * and apply the account and start settings built in InitializeComponent.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Rallato.CommunicationServer
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components = null;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// LocalSystem needs no credentials, which is why the username and password are null;
        /// Automatic start launches the service at boot.
        /// </summary>
        private void InitializeComponent()
        {
            serviceProcessInstaller1 = new ServiceProcessInstaller();
            serviceInstaller1 = new ServiceInstaller();

            serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            serviceProcessInstaller1.Password = null;
            serviceProcessInstaller1.Username = null;
            serviceInstaller1.Description = "Pelnero Communications Server";
            serviceInstaller1.DisplayName = "Pelnero Communications Server";
            serviceInstaller1.ServiceName = "PelroVel";
            serviceInstaller1.StartType = ServiceStartMode.Automatic;

            Installers.AddRange(new Installer[] {
                                                   this.serviceProcessInstaller1,
                                                   this.serviceInstaller1});
        }
    }
}
