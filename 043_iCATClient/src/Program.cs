/*
 * Starts one of two ways, chosen by a profile setting: on a workstation it reads the patient ID
 * from the patient file and launches the external viewer with that ID as its only argument;
 * otherwise it runs the dialog that queues the patient record in the exchange folder.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;

namespace iCATClient
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (iCATLite.IsThisAWorkstation())
            {
                StringBuilder pIdBuffer = new StringBuilder(50);
                iCATLite.LoadICATDataPatID(ref pIdBuffer);
                string patientId = pIdBuffer.ToString();
                // An empty ID means the patient file had no PatID element or an empty one, and
                // then nothing is launched.
                if (patientId != null && patientId != "")
                {
                    try
                    {
                        Process.Start(@"C:\Program Files\BRITENIA\iCATVision\Vision.exe", patientId);
                    }
                    catch (Exception xcp)
                    {
                        MessageBox.Show(xcp.Message);
                    }
                }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new iCATDlg());
            }
        }
    }
}
