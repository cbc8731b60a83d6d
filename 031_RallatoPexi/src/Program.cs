/*
 * Entry point: inside a session, imports the XML file named by the first argument and returns the
 * EIntergratorValue as exit code. A missing argument gives -3 and an exception gives -1.
 */
using System;
using Rallato.Splash;
using Rallato.Persist.Core;

namespace Rallato.Pexi
{
	class Program
	{
		static int Main(string[] args)
		{
			int exitCode = -1;
			try
			{
				using (new OpenDummySession())
				{
					Integrator  integrator = new Integrator();

					if (args.Length > 0)
						exitCode = (int)integrator.IntergrateXML(args[0]);
					else
						exitCode = -3;
				}
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc.Message);
			}
			Environment.ExitCode = exitCode;
			return exitCode;
		}
	}
}
