/*
 * Runs one copy per login session and then either records an account check or opens a WebSync
 * window, depending on the arguments. Main initializes the container and claims a named mutex, and
 * only the owner of that mutex constructs Worker, whose constructor does all the work. With no
 * arguments, Worker starts the legacy connection without UI and, unless the data mode reads 1,
 * writes ValidAccount as 1 or 0 under the current user's WebSync registry key, depending on
 * whether user info is found. With a first argument, it parses that argument as a Boolean and
 * passes it to ShowWebSync after the same startup, reporting failures in message boxes.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Pelnero.Common.Main;
using Rallato.BridaTo.BraroTix;
using Microsoft.Win32;

namespace WebSyncReminderExe
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Any exception during setup is swallowed and leaves this false, so no Worker runs.
            bool grantedMutexOwnership = false;
            System.Threading.Mutex mutex = null;
            try
            {
                IocContainerBridaTo.Initialize();
                // The Local\ prefix scopes the single-instance check to the current login session.
                // The mutex is kept alive and never released, so it stays owned until the process
                // exits; a second copy started meanwhile gets ownership false and does nothing.
                mutex = new System.Threading.Mutex(false, "Local\\" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, out grantedMutexOwnership);
            }
            catch
            {
            }
            if (grantedMutexOwnership) new Worker(args);
            GC.KeepAlive(mutex);
        }
    }

    internal class Worker
    {
        [DllImport("Dtxdb32.dll",
            EntryPoint = "DDB_GetDataMode",
            CharSet = CharSet.Ansi,
            CallingConvention = CallingConvention.StdCall)]
        static extern int DDB_GetDataMode();

        internal Worker(string[] args)
        {
            if (args.Length == 0)
            {
                if (Rallato.Shared.Legacy.LegacyFuncs.InitRallato32WithoutUIStartup())
                {
                    if (DDB_GetDataMode() != 1)
                    {
                        RegistryKey keyWebSync = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Pelnero Dental Systems, Inc.\Pelnero\IDENT\WebSync", true);
                        // If the key is absent, nothing is written and the process just exits.
                        if (keyWebSync != null)
                        {
                            string s1 = null, s2 = null;
                            if (UserFuncs.GetUserInfo(out s1, out s2))
                            {
                                keyWebSync.SetValue("ValidAccount", 1);
                                return;
                            }
                            keyWebSync.SetValue("ValidAccount", 0);
                            return;
                        }
                    }
                }
                return;
            }
            // Only the first argument is read, and a blank one means nothing is done.
            if (string.IsNullOrWhiteSpace(args[0])) return;
            bool forSaveClose = true;
            try
            {
                // Accepts only true or false in any letter case, so "False" yields false, while
                // "1" throws FormatException.
                forSaveClose = Convert.ToBoolean(args[0]);
            }
            catch (FormatException e)
            {
                MessageBox.Show(e.ToString(), e.Message);
                return;
            }
            // Startup happens only after parsing succeeds, so a bad argument never reaches the
            // database connection.
            if (!Rallato.Shared.Legacy.LegacyFuncs.InitRallato32WithoutUIStartup())
            {
                MessageBox.Show("Failed to connect to database");
                return;
            }

            ((IBraroTixClass)new BraroTixClass()).ShowWebSync(forSaveClose);
        }
    }
}
