/*
 * Through RunInstaller(true), registers the TallaZa service to run as LocalSystem and start
 * automatically. Its ServiceName matches the one the service sets in its own InitializeComponent.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace TallaZa
{
    [RunInstaller(true)]
    public class TallaZaInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller updaterServiceInstaller;

        public TallaZaInstaller()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.updaterServiceInstaller = new ServiceInstaller();

            // 
            // serviceProcessInstaller
            //             
            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;

            //
            // updaterServiceInstaller
            // 
            updaterServiceInstaller.ServiceName = "TallaZa";
            updaterServiceInstaller.DisplayName = "TallaZa";
            updaterServiceInstaller.Description = "The TallaZa.";
            updaterServiceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new Installer[] {
            this.serviceProcessInstaller,
            this.updaterServiceInstaller});

        }
    }
}
