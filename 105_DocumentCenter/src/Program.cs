/*
 * Starts the document center by asking Startup.LaunchForm for the main form. Only a non-null form
 * leads on to pruning an old backup folder, publishing an open event and running the message loop.
 * Any exception on that path is written to the console, shown in a message box and sent to the
 * tracker, and the form then never runs.
 */
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.EventTracking.Pendo.Enums;
using Brivino.Logging;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.Common.Security;
using Rallato.Shared.Nondb;
using Rallato.Splash;
using Rallato.TcDiagnostics;

namespace DocumentCenter
{
    static class Program
    {
        private static readonly ILog log = Logging.MakeLogger(typeof(DocCtrForm));

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var errorLog = new GenericErrorLog("Document Center", false);
            try
            {
                Application.EnableVisualStyles();
                // Both calls must come before any window is created, so they precede LaunchForm.
                Application.SetCompatibleTextRenderingDefault(false);

                DocCtrForm form =
                    (DocCtrForm)
                        Startup.LaunchForm(EPelneroModule.DocumentCenter,
                            EPermission.DocCenter, typeof (DocCtrForm), args);
                if (form != null)
                {
                    //code to delete the previous G2 Backups which are older than 90 days
                    String strPath = RegFuncs.GetAppSettingsString("DocCenter", "DocPath",
                                     RegFuncs.GetDatabasePath() + @"DocFiles\");
                    // The folder name is appended with no separator, so a DocPath setting must end
                    // in a backslash: the default "...\DocFiles\" gives "...\DocFiles\G2Backups".
                    strPath = strPath + @"G2Backups";
                    if (Directory.Exists(strPath))
                    {  
                        // Age comes from the folder's own creation time, not from its files, and
                        // the whole folder is deleted at once. TimeSpan.Days truncates, so a
                        // folder created 90.5 days before today's midnight gives 90 and is kept.
                        var diffInDays = DateTime.Today.Subtract(Directory.GetCreationTime(strPath));

                        if (diffInDays.Days > 90)
                            Directory.Delete(strPath, true);
                    }

                    // Runs inside the try before Application.Run, so a publish failure keeps the
                    // form from opening.
                    PublishOpenTrackingEvent();

                    Application.Run(form);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error launching document center : " + ex.Message + "\r\n" + ex.StackTrace);
                Console.WriteLine("------Stack Trace ------ ");
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine("------------------------ ");
                MessageBox.Show("Unable to launch Document Center.  \n If the problem persists please contact Pelnero Support.", "Pelnero Dental Systems, Inc.", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Spaces are stripped to form the event name, so "Access denied" becomes
                // "Err_Accessdenied".
                Rallato.Common.Tracker.Tracker.TrackEvent("Err_" + ex.Message.Replace(" ", string.Empty), ex.StackTrace);
            }

            // Reached after the form closes or after an error has been reported.
            errorLog?.Dispose();
        }

        private static void PublishOpenTrackingEvent()
        {
            ITrackingEventService trackingEventService =
                new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.DocumentCenter);
            var trackingEvent = trackingEventService.GetEventBuilder()
                .SetEventName(PendoTrackingEventEnum.OpenDocumentCenter.GetDescription()).Build();
            trackingEventService.Publish(trackingEvent);
        }
    }
}
