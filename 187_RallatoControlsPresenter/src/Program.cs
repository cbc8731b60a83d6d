using System;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Presenter.exe, as the Launcher (149) starts it and the Treatment Planner (053) starts it with
	/// "/ID&lt;patient&gt; /CHND&lt;window&gt;/DATE0 /CASEID&lt;case&gt;" (LaunchShow for the show mode).
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			PresenterMainForm.LaunchMainWindow(args);
		}
	}
}
