/*
 * Sets each flag when any argument merely contains ADMIN, /silent or /verify_files, the forms
 * ElevatePermissions passes. After constructing RALLATO_FileReplacer with these flags, it pumps
 * Windows messages with a 1 ms sleep until Closing turns true.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Updater_OnWorkComplete.BL;

namespace Updater_OnWorkComplete
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isAdmin = args.Any(x => x.Contains("ADMIN"));
            bool isSilentMode = args.Any(x => x.Contains("/silent"));
            bool isVerifyFiles = args.Any(x => x.Contains("/verify_files"));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            RALLATO_FileReplacer r = new RALLATO_FileReplacer(isAdmin, isSilentMode, isVerifyFiles);            
            while (!r.Closing)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
        }
    }
}
