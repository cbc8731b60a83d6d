using System;
using System.Windows.Forms;

namespace eServicesRegistrationWizard
{
    static class Program
    {
        /// <summary>
        /// The wizard's start; its desktop shortcut (made when the wizard is cancelled) points here.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RegistrationWizard());
        }
    }
}
