/*
 * Hooks assembly resolution for the app domain on construction. Missing dependencies are looked
 * for first among loaded assemblies, then as DLLs in the program folder from GetPelneroExePath.
 * Disposing calls CleanUp through the standard dispose pattern.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	internal partial class Resolver : IDisposable
	{
		private bool _cleanUpDone;

		private string _restoreDLLPath;

		internal Resolver()
		{
			_cleanUpDone = false;
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
			_restoreDLLPath = null;
			SetDLLDirectory();
		}

		private void ReleaseResources()
		{
			CleanUp();
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			try
			{
				string[] array = args.Name.Split(',');
				// Requests for names ending in ".resources" are left unresolved by returning null.
				if (!array[0].EndsWith(".resources"))
				{
					Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
					foreach (Assembly assembly in assemblies)
					{
						if (assembly.FullName.Equals(args.Name))
						{
							return assembly;
						}
					}
					// "Foo, Version=..." loads Foo.dll from the GetPelneroExePath folder; any load
					// failure is swallowed and null returned.
					return Assembly.LoadFrom(HelperStuff.GetPelneroExePath() + array[0] + ".dll");
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
