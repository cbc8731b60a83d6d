/*
 * Reads the /silent and /verify_files switches by substring match on any argument, then creates
 * the file replacer, whose constructor starts the work. It pumps Windows messages every
 * millisecond until the replacer reports Closing, which happens once its wait form has been
 * released.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Updater_ReplaceOnReboot
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isSilentMode = args.Any(x => x.Contains("/silent"));
            bool isVerifyFiles = args.Any(x => x.Contains("/verify_files"));
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var fileReplacer = new Updater_ReplaceOnReboot.RALLATO_FileReplacer(isSilentMode, isVerifyFiles);
            while (!fileReplacer.Closing)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }
    }
}
