using System;

namespace ValtaNix
{
	internal partial class Resolver
	{
		/// <summary>
		/// Points the native DLL search at the install folder, keeping the folder it replaces for CleanUp.
		/// </summary>
		private void SetDLLDirectory()
		{
			char[] buffer = new char[1024];
			uint length = Module1.GetDllDirectory((uint)buffer.Length, buffer);
			_restoreDLLPath = new string(buffer, 0, (int)length);
			Module1.SetDllDirectory(HelperStuff.GetPelneroExePath());
		}

		/// <summary>
		/// Unhooks the assembly fallback and restores the DLL folder; runs once.
		/// </summary>
		private void CleanUp()
		{
			if (_cleanUpDone)
				return;
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			Module1.SetDllDirectory(string.IsNullOrEmpty(_restoreDLLPath) ? null : _restoreDLLPath);
			_cleanUpDone = true;
		}
	}
}
