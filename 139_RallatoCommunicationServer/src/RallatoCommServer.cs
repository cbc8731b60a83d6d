using System;
using System.Diagnostics;
using System.ServiceProcess;

namespace Rallato.CommunicationServer
{
    public class RallatoCommServer : ServiceBase
    {
        readonly System.Diagnostics.EventLog evlog;
        readonly string EventLog_SourceStr = "PelneroCommServer";
        readonly string EventLog_LogFile = "PelneroCommLog";
        System.ComponentModel.IContainer components;

        public RallatoCommServer()
        {
            //Create Event Log if needed
            if (!System.Diagnostics.EventLog.SourceExists(this.EventLog_SourceStr))
            {
                System.Diagnostics.EventLog.CreateEventSource(this.EventLog_SourceStr, this.EventLog_LogFile);
            }

            this.evlog = new System.Diagnostics.EventLog(this.EventLog_LogFile, ".", this.EventLog_SourceStr);

            // This call is required by the Windows.NET Component Designer.
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                ServiceMgr.LoadAndStartServices(this.evlog);
            }
            catch (Exception ex)
            {
                WriteToLog("Exception caught: " + ex.Message);
            }
        }

        //When the service is stopped close the hosts and unload their domains
        protected override void OnStop()
        {
            WriteToLog("Closing Hosts");

            ServiceMgr.StopAndUnloadServices();
        }

        private void WriteToLog(string message)
        {
            this.evlog.WriteEntry(message);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <remarks> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            // 
            // RallatoCommServer
            // 
            this.AutoLog = false;
            this.ServiceName = "PelroVelr";

        }
        #endregion
    }
}
