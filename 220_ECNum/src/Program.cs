/*
 * Entry point with two modes. With /INST as first argument it reads the next claim number from the
 * old system file under the INI DatabasePath, raises the stored NxtClaim option to it when larger,
 * and reports the outcome in Environment.ExitCode; on codes 0 or 10 it then deletes the old
 * database files, with no window shown. Otherwise it allows one running instance, bringing an
 * existing window forward, and runs MainForm once the database layer initializes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;
using ECNum.Properties;

namespace ECNum
{
    internal static class Program
    {
        /// <summary>
        /// Win32 imports used only to find and surface an already running instance's window;
        /// SW_RESTORE is the ShowWindow command that restores a minimized window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private const int SW_RESTORE = 9;
        
        [DllImport("kernel32", SetLastError = true)]
        private static extern int GetPrivateProfileString( string pSection, string pKey,  string pDefault, StringBuilder prReturn, int pBufferLen, string pFile);
        
        [STAThread]
		private static void Main(string[] args)
		{
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
			Environment.ExitCode = 0;

			if (args.Length > 0)
			{
                // string.Compare is case-sensitive here, so only the exact text /INST selects this
                // mode.
                if (string.Compare(args[0], "/INST") == 0)
                {
                    var fileName = new StringBuilder(500);
                    GetPrivateProfileString("GENERAL", "DatabasePath", "", fileName, 256, "cdanet1.ini");

                    // An empty DatabasePath skips the claim number step but leaves ExitCode at 0,
                    // so the file cleanup below still runs.
                    if (fileName.Length != 0)
                    {
                        if (!fileName.ToString().EndsWith("\\"))
                        {
                            fileName.Append("\\");
                        }
                        fileName.Append("sysinfo.dbf");

                        //Let's figure out what the next claim # is
                        try
                        {
                            var fileStream = new FileStream(fileName.ToString(), FileMode.Open, FileAccess.Read);
                            // The number is six ASCII characters at offset 101, so the file must
                            // hold at least 101 + 6 = 107 bytes; shorter files end with exit code
                            // 13.
                            if (fileStream.Length < 107)
                            {
                                Environment.ExitCode = 13;
                                fileStream.Close();    
                            }
                            else
                            {
                                try
                                {
                                    int newClaimNum = 0;
                                    var buffer = new byte[20];
                                    fileStream.Seek(101, SeekOrigin.Begin);
                                    fileStream.Read(buffer, 0, 6);
                                    fileStream.Close();
                                    var nextClaimString = Encoding.ASCII.GetString(buffer, 0, 6);
                                    try
                                    {
                                        // Convert.ToInt32 accepts surrounding spaces, so "  1250"
                                        // gives 1250; other non-digit text gives exit code 14, and
                                        // the return leaves Main before the cleanup.
                                        newClaimNum = Convert.ToInt32(nextClaimString);
                                    }
                                    catch
                                    {
                                        Environment.ExitCode = 14;
                                        return;
                                    }

                                    if (LegacyFuncs.InitRallato32WithoutUIStartup())
                                    {
                                        // Only raises the stored value: with NxtClaim 1100 and
                                        // file value 1250 it becomes 1250; with NxtClaim already
                                        // 1250 or more nothing changes and the exit code is 10.
                                        if (OptionsRecord.GetOptionsValue("CDACLM", "NxtClaim", 1) < newClaimNum)
                                        {
                                            OptionsRecord.SetOptionsValue("CDACLM", "NxtClaim", newClaimNum);
                                        }
                                        else
                                        {
                                            Environment.ExitCode = 10;
                                        }
                                    }
                                    else
                                    {
                                        // Code 12 covers a failed database initialization and any
                                        // other read or update error; 11 below means the file does
                                        // not exist.
                                        Environment.ExitCode = 12;
                                    }
                                }
                                catch (Exception)
                                {
                                    Environment.ExitCode = 12;
                                }
                            }
                        }
                        catch (FileNotFoundException)
                        {
                            Environment.ExitCode = 11;
                        }
                        catch (Exception) //other various read errors - file open for someone else, etc.
                        {
                            Environment.ExitCode = 12;
                        }
                    }

                    // Only success (0) and the no-change case (10) remove the old files; codes 11
                    // to 14 leave them in place.
                    if (Environment.ExitCode == 0 || Environment.ExitCode == 10)
                    {
                        FindDeleteDBFFiles.FindAndDeleteOldDBFiles();
                    }
                    return;
                }
			}

			// The count includes this process, so more than one means another copy is running;
			// this copy then surfaces that window by its title and exits.
			if (Process.GetProcessesByName("_ECNum").Count() > 1)
			{
				//_ECNum app is already running
				var hWnd = FindWindow(null, "Electronic Claim Reference Number");

				if (hWnd != IntPtr.Zero)
				{
					/*   Only restore if window is minmized   */
					if (IsIconic(hWnd))
					{
						ShowWindowAsync(hWnd, SW_RESTORE);
					}

					/*    Bring the window to the foreground   */
					SetForegroundWindow(hWnd);
				}

				return;
			}

            // The form runs only when the database layer initializes; otherwise the user sees an
            // error box and Main ends.
            if (LegacyFuncs.InitRallato32StandardCalling())
            {
                Application.Run(new MainForm());
            }
            else
            {
                MessageBox.Show("Unable to initialize the DB", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
		}
    }
}
