using System;
using System.Windows.Forms;
using Rallato.Splash;

namespace ChangeFees
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                // Open Dummy session to ensure database
                // server completes initialization before running tool
                using (new OpenDummySession())
                {
                        Application.Run(new MainForm());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Canada Update Fees Utility");
            }
        }
    }
}
