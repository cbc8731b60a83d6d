/*
 * Starts and stops an external executable from a working directory, passing it a local net.tcp
 * address and an ID on the command line. Running is judged by process name, so instances not
 * started here count too.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Legacy
{
	public class LegacyLauncher
	{
		private Process legacyProcess;

		public string Executable
		{
			get;
			private set;
		}

		public string WorkingDirectory
		{
			get;
			private set;
		}

		public LegacyLauncher(string executable, string workingDirectory)
		{
			Executable = executable;
			WorkingDirectory = workingDirectory;
		}

		public void Start()
		{
			// No new process is started while any process with the same name exists.
			if (!IsRunning()) legacyProcess = Process.Start(Path.Combine(WorkingDirectory, Executable), "URL=net.tcp://localhost/BRIVINO/DigitalHighway.svc ID=legacy_32_bit_Application");
		}

		public void Stop()
		{
			// Only a process started by this instance is killed, and the method waits at most 500
			// ms for it to exit.
			if (IsRunning() && legacyProcess != null)
			{
				legacyProcess.Kill();
				legacyProcess.WaitForExit(500);
			}
		}

		public bool IsRunning()
		{
			foreach (var p in Process.GetProcesses())
			{
				try
				{
					// Names are compared in lower case with ".exe" removed; a process whose name
					// cannot be read is ignored by the empty catch.
					if (p.ProcessName.ToLower() == Executable.Replace(".exe", "").ToLower())
					{
						return true;
					}
				}
				catch
				{ 
				}
			}
			return false;
		}
	}
}
