using System;
using System.Windows.Forms;

namespace eDex
{
    static class Program
    {
        /// <summary>eDex.exe [/ID &lt;patient id&gt;]: the directory window, behind the user's password check.</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new EDexForm(false));
        }
    }
}
