/*
 * Registers the program as a Windows service: the constructor builds a process installer running
 * as LocalSystem and an auto-start service installer, then adds both to Installers so they run
 * together.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.ServiceProcess;

namespace UpdateManager.Service.Shell
{
    /// <summary>
    /// RunInstaller(true) lets installation tools such as installutil find and run this installer.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class RallatoUpdaterServiceInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller updaterServiceInstaller;

        public RallatoUpdaterServiceInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.updaterServiceInstaller = new System.ServiceProcess.ServiceInstaller();

            // serviceProcessInstaller
            this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;

            // updaterServiceInstaller
            this.updaterServiceInstaller.Description = "The TallaZa.";
            this.updaterServiceInstaller.DisplayName = "TallaZa";
            this.updaterServiceInstaller.ServiceName = "TallaZa";
            this.updaterServiceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller, this.updaterServiceInstaller});
        }
    }
}
