using System;
using System.Windows.Forms;

namespace ElveNia
{
    /// <summary>
    /// The start of the WebSync log viewer (the tree holds no Main): the viewer's form, as a
    /// WinForms program starts it.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ViewWebSyncHistory());
        }
    }
}
