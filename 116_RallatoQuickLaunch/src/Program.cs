using System;
using System.Windows.Forms;

namespace Rallato.QuickLaunch
{
    // Start of RallatoQuickLaunch.exe (the tree holds only its form): shows the tray toolbar.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
