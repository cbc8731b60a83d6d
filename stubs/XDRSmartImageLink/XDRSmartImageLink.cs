// Stand-in for the XDR SDK's link: exams are folders <client>\Patients\<patient id>\<exam id>\ holding
// <image id>.png, with optional <image id>.txt listing Universal tooth numbers; launches start <client>\XDR.exe.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Xdr
{
	public class SmartImagePatient
	{
		public string ID { get; set; }
		public string FirstName { get; set; }
		public string MidleName { get; set; }
		public string LastName { get; set; }
		public string BirthDate { get; set; }
		public string Sex { get; set; }
	}

	public class XdrImageMetaData
	{
		public string ID { get; set; }
		public string ExamId { get; set; }
		public string CaptureDate { get; set; }
		public List<int> ToothNumbers { get; set; } = new List<int>();
	}

	public static class XDRSmartImageLink
	{
		private static string _clientPath;

		public static void Initalize(string clientPath) => _clientPath = clientPath;

		private static string PatientsPath => Path.Combine(_clientPath ?? throw new InvalidOperationException("XDRSmartImageLink is not initialized."), "Patients");

		public static List<XdrImageMetaData> GetPatientExamMetaData(string patientId)
		{
			var result = new List<XdrImageMetaData>();
			string patientPath = Path.Combine(PatientsPath, patientId);
			if (!Directory.Exists(patientPath))
				return result;
			foreach (string exam in Directory.GetDirectories(patientPath).OrderBy(d => d))
				foreach (string image in Directory.GetFiles(exam, "*.png").OrderBy(f => f))
				{
					string teeth = Path.ChangeExtension(image, ".txt");
					result.Add(new XdrImageMetaData
					{
						ID = Path.GetFileNameWithoutExtension(image),
						ExamId = Path.GetFileName(exam),
						CaptureDate = File.GetLastWriteTime(image).ToString(CultureInfo.CurrentCulture),
						ToothNumbers = File.Exists(teeth) ? File.ReadAllText(teeth).Split(new[] { ',', ' ', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList() : new List<int>()
					});
				}
			return result;
		}

		public static Bitmap GetImage(string imageId)
		{
			string file = Directory.GetFiles(PatientsPath, imageId + ".png", SearchOption.AllDirectories).FirstOrDefault()
				?? throw new FileNotFoundException("No XDR image " + imageId);
			using (var stream = new MemoryStream(File.ReadAllBytes(file)))
				return new Bitmap(stream);
		}

		public static void LaunchXDR(string examId) => Launch("/exam:\"" + examId + "\"");

		public static void LaunchXDR(SmartImagePatient patient) => Launch(PatientArguments(patient));

		public static void LaunchXDRCapture(SmartImagePatient patient) => Launch("/capture " + PatientArguments(patient));

		private static string PatientArguments(SmartImagePatient p) =>
			$"/id:\"{p.ID}\" /first:\"{p.FirstName}\" /last:\"{p.LastName}\" /middle:\"{p.MidleName}\" /dob:\"{p.BirthDate}\" /sex:{p.Sex}";

		private static void Launch(string arguments)
		{
			Process.Start(new ProcessStartInfo(Path.Combine(_clientPath, "XDR.exe"), arguments) { UseShellExecute = false });
		}
	}
}
