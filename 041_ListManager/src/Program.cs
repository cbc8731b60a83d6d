/*
 * Starts the application as a single instance, with a named mutex deciding whether this process
 * shows the main form or defers to one already running. A second launch whose first argument is
 * /BRINGTOFRONT broadcasts a registered window message and exits; any other second launch shows a
 * notice. The log and session objects wrap everything, so they stay open for the form's whole
 * life.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Rallato.Shared.Nondb;
using Rallato.Common.WinInvoke;
using Rallato.Splash;
using Rallato.TcDiagnostics;

namespace ListManager
{
    internal static class Program
    {
        /// <summary>
        /// The Local\ prefix scopes the mutex to the current session, so separate sessions can each
        /// run an instance.
        /// </summary>
        static string _mutexID = @"Local\RallatoListManagerMutex";


        /// <summary>
        /// Registered at type initialisation; the receiving window gets the same message number
        /// only by registering the same string.
        /// </summary>
        internal static UInt32 RallatoBringlistmanagertofrontMsg = Win32.RegisterWindowMessage(RegisteredMessageConstants.BRINGLISTMANAGERTOFRONT_MSG);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            using (GenericErrorLog log = new GenericErrorLog("ListManager", false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                using (new OpenDummySession())
                {
                    bool createdNew;
                    // The mutex must stay alive for the whole Run call; disposing it earlier would
                    // let a second launch start another instance.
                    using (new Mutex(true, Program._mutexID, out createdNew))
                    {
                        if (createdNew)
                        {
                            Application.Run(new ListManagerForm());
                        }
                        else
                        {
                            if (args != null && args.Length > 0 && args[0].Equals("/BRINGTOFRONT"))
                            {
                                Win32.MessageBroadcastRecipients recipient = Win32.MessageBroadcastRecipients.BROADCAST_MSG_TO_LIST_MANAGER;
                                Win32.BroadcastSystemMessage(Win32.MessageBroadcastFlags.BSF_FORCEIFHUNG | Win32.MessageBroadcastFlags.BSF_IGNORECURRENTTASK,
                                                             ref recipient, Program.RallatoBringlistmanagertofrontMsg, IntPtr.Zero, IntPtr.Zero);
                                return;
                            }
                            else
                                MessageBox.Show("An instance of List Manager is already running.", "Pelnero List Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
        }
    }
}
