/*
 * Starts the appointment list window. After enabling visual styles, it asks Startup.LaunchForm,
 * inside a GenericErrorLog scope, for an AppointmentListForm under the Chart module and the
 * ChartModule permission. The IoC container is initialized and the message loop run only when a
 * form comes back; a null result ends Main quietly, and any exception is written to the console.
 */
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Splash;
using Rallato.TcDiagnostics;  // For GenericErrorLog
using Rallato.Shared.Nondb;
using System;
using System.Windows.Forms;
using Pelnero.Common.Main;

namespace Rallato.ApptList
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // This call must happen before any window is created, which is why it comes before
            // LaunchForm.
            Application.SetCompatibleTextRenderingDefault(false);

            using (new GenericErrorLog("ApptList", false))
            {
                try
                {
                    AppointmentListForm frm = (AppointmentListForm)Startup.LaunchForm(EPelneroModule.Chart, EPermission.ChartModule, typeof(AppointmentListForm), null, false); 
                    if (frm != null)
                    {
                        IocContainer.Initialize();
                        Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.NonClientAreaEnabled;
                        Application.Run(frm);
                    }
                }

                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }
    }
}
