namespace RptAdvisor
{
	#region Using Directives

	using System;
	using System.Threading;
	using System.Windows.Forms;

	using Rallato.Common.Security;
	using Rallato.Common.Tracker;
	using Rallato.Shared.Legacy;
	using Rallato.Splash;

	#endregion Using Directives

	internal static class Program
	{
		#region Imports

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)] // Lets the focus go back to the window if we try to launch another instance
        public static extern IntPtr SetFocus(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)] // Lets the focus go back to the window if we try to launch another instance
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);
		#endregion Imports

		#region Methods

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			bool passedAlreadyRunPrevention = false;
			Mutex runningProcessMutex = new Mutex(false, "RptAdvisorMutex");
			if (!runningProcessMutex.WaitOne(500, false))
			{
                IntPtr hWnd = GetCurrentInstanceWindowHandle();
                SetForegroundWindow(hWnd);  // Do not launch another instance, bring the existing instance to the front
                SetFocus(hWnd);
                SetActiveWindow(hWnd);
				return; //There can only be one copy running at a time.
			}

			if (args.Length == 0)
			{
				MessageBox.Show("Practice Advisor cannot be run outside of Pelnero.", "Practice Advisor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			Mutex runningReportMutex = new Mutex(false, "RptPracticeDiagnosticMutexPassword");
			bool acquiredMutex = false;

			// If mutex RptPracticeDiagnosticMutexPassword can be acquired, another process has already checked the user's rights,
			// so there is no need to ask for them again.
			if (runningReportMutex.WaitOne(500, false))
			{
				acquiredMutex = true;
				runningReportMutex.ReleaseMutex();
			}
			// If not acquired then this is the only process and the user's rights are checked.
			else
			{
				passedAlreadyRunPrevention = true;
			}
			
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			OpenDummySession dummy = new OpenDummySession();
			if (dummy != null && dummy.IsViable)
			{
				try
				{
					//To save time the first process checks to see if the user has rights to run the report.
					bool passedSecurityRights = false;
					if (passedAlreadyRunPrevention)
					{
						passedSecurityRights = Rallato.Shared.Legacy.Password.CheckRights(EPermission.ReportsOpen);
					}
					// If the current process is the child, do not require a user's rights be checked. The parent process has already checked the password
					else
					{
						passedSecurityRights = true;
					}

					if (passedSecurityRights)
					{
						Tracker.Start("PracticeAdvisor", LegacyFuncs.GetSerialNumber());
						Tracker.TrackEvent("Open", null);
						try
						{
							Application.Run(new RptAdvisorForm());
						}
						catch (Exception ex)
						{
							System.Console.WriteLine(ex.Message);
							Tracker.TrackEvent("Err_" + ex.Message.Replace(" ", string.Empty), ex.StackTrace);
							throw ex;
						}
					}

				}
				finally
				{
					Tracker.StopTracking();
					dummy.Dispose();
				}
			}
			else
			{
				MessageBox.Show("Unable to Create Database Session");
			}
 
			runningProcessMutex.ReleaseMutex();
		}

        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hwnd = IntPtr.Zero;
            System.Diagnostics.Process standAlonePracticeAdvisor = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] PracticeAdvisors = System.Diagnostics.Process.GetProcessesByName(standAlonePracticeAdvisor.ProcessName);

            foreach (System.Diagnostics.Process practiceAdvisor in PracticeAdvisors)
            {
                // allow for the fact that we may start the app... be sure it's not the same instance
                if (practiceAdvisor.Id != standAlonePracticeAdvisor.Id)
                {
                    // check if this process is RptAdvisor.exe then focus ....
                    if (practiceAdvisor.MainModule.FileName == standAlonePracticeAdvisor.MainModule.FileName)
                    {
                        if (practiceAdvisor.MainWindowHandle != System.IntPtr.Zero)
                        {
                            hwnd = practiceAdvisor.MainWindowHandle;
                            break;
                        }
                    }
                }
            }
            return hwnd;
        }

        #endregion Methods
	}
}
