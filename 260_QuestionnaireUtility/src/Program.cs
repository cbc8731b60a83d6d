/*
 * Launches the utility by starting usage tracking, preparing Windows Forms and opening the
 * database; the main form opens only when the current user holds the AdminUtilities permission.
 * Tracking is stopped in every path.
 */
using Rallato.Shared.Legacy;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Common.Tracker;
using Rallato.Common.Security;
using System.Data.SqlClient;

namespace QuestionnaireUtility
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Tracker.Start("Questionnaire Form Utility", LegacyFuncs.GetSerialNumber());
                Tracker.TrackEvent("Open", null);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // A failed database initialization shows an error box, but failing the rights
                // check below exits without any message.
                if (LegacyFuncs.InitRallato32ForAutoLaunch())
                {
                    if (Password.CheckRights(EPermission.AdminUtilities))
                    {
                        Application.Run(new QUtilityForm());
                    }
                }
                else
                {
                    MessageBox.Show("Unable to open the database.", "Pelnero Questionnaire Form Utility", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception e)
            {
                // Spaces are removed so the exception message forms a single event name, and the
                // stack trace travels after the serial number, joined by the tracker's delimiter.
                Tracker.TrackEvent("Err_" + e.Message.Replace(" ", string.Empty),
                                       LegacyFuncs.GetSerialNumber() + Tracker.TrackDelimeter + e.StackTrace, true);
            }
            finally
            {
                Tracker.StopTracking();
            }
        }
    }
}
