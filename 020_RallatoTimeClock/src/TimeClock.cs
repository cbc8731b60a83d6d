/*
 * Application entry point. It opens a session and an error log, allows only one running instance
 * through a named mutex, and brings an existing instance to the front if one is found. It then
 * opens either the setup form or the punch dialog, depending on the first command-line argument.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Security;

using Rallato.POAssist;
using Rallato.SettingsEngine;
using Rallato.Common.Progress;
using Rallato.PORep.TimeClock;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Common.TimeClock;
using Rallato.TimeClock.Properties;
using Rallato.Shared.Forms;
using Rallato.Splash;
using Rallato.Shared.Forms.SelectProvider;

using Rallato.Common.Tracker;
using Rallato.Common.Helpers;
using Rallato.TcDiagnostics;

namespace Rallato.TimeClock
{
	///-------------------------------------------------------------------------------------------------
	/// <summary>	A time clock. </summary>
	///-------------------------------------------------------------------------------------------------
	public class TimeClock
	{
		///-------------------------------------------------------------------------------------------------
		/// <summary>	The main entry point for the application. </summary>
		/// <param name="a_Args">	The arguments. </param>
		///-------------------------------------------------------------------------------------------------
		[STAThread]
		static void Main(string[] a_Args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			using(var session = new OpenDummySession())
			using (var exlog = new GenericErrorLog("TimeClock"))
			{
				// Nothing is shown and no mutex is taken when the session is not viable.
				if (session.IsViable)
				{
					// The named mutex is visible to other processes, so a second launch waits up
					// to 500 ms and then defers to the instance that owns it.
					Mutex singlerun = new Mutex(false, "RallatoTimeClockMutex");
					if (!singlerun.WaitOne(500, false))
					{
						// already running?
						Process dup = ProcessHelper.SearchForAnotherInstance();
						if (null == dup)
						{
							return;
						}
						ProcessHelper.MakeForeground(dup);
						return; //we don't want to run more then one instance of dtxtimeclock
					}

					// Tracking starts only after this process owns the mutex, and it is stopped
					// below.
					Tracker.Start("TimeClock", LegacyFuncs.GetSerialNumber());

					Application.EnableVisualStyles();

					// Only the first argument counts; with no argument, or one that matches no
					// case, no form is run and the method goes straight to cleanup.
					var incomingMessage = a_Args.Length == 0 ? "" : a_Args[0];

					try
					{
						switch (incomingMessage)
						{
							case "/RALLATOSetupDialog":
								// Application.Run blocks until the form closes, so the mutex stays
								// held for the whole life of the window.
								Tracker.TrackEvent("Open.Setup"); Application.Run(new TimeClockSetup());
								break;
							case "/RALLATOPunchInDialog":
								Tracker.TrackEvent("Open.PunchIn.RgtClk"); Application.Run(new TimeClockDialog());
								break;
						}
                    }
                    catch { } // Eat it
					// Released on the same thread that acquired it, after the switch finishes or
					// any exception it threw has been caught.
					singlerun.ReleaseMutex();

					Tracker.StopTracking();
				}
			}
		}
	}
}
