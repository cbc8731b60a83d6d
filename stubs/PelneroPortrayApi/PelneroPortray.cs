// Stand-in for PORTRAY's PelneroPortrayApi: Launch starts the program at PORTRAY_EXE (default Portray.exe beside this assembly) with the patient's details.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PelneroPortrayApi
{
	public enum EStatus { SUCCESS, INVALID_PATIENT, NOT_INSTALLED, LAUNCH_FAILED }

	public static class PelneroPortray
	{
		public static EStatus Launch(string patientId, string firstName, string middleInitial, string lastName, string preferredName, DateTime dateOfBirth, string gender, out Process process)
		{
			process = null;
			if (string.IsNullOrWhiteSpace(patientId) || string.IsNullOrWhiteSpace(lastName))
				return EStatus.INVALID_PATIENT;
			string exe = Environment.GetEnvironmentVariable("PORTRAY_EXE")
				?? Path.Combine(Path.GetDirectoryName(typeof(PelneroPortray).Assembly.Location), "Portray.exe");
			if (!File.Exists(exe))
				return EStatus.NOT_INSTALLED;
			string args = string.Join(" ", new[] { patientId, firstName, middleInitial, lastName, preferredName, dateOfBirth.ToString("yyyy-MM-dd"), gender }.Select(a => "\"" + a + "\""));
			try
			{
				process = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false });
				return EStatus.SUCCESS;
			}
			catch (Exception)
			{
				return EStatus.LAUNCH_FAILED;
			}
		}
	}
}
