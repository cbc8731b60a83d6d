// Stand-in for VALDETIA.Pelnero.SmartImageConnector: cases received through the exchange are read from
// CaseFolder (practice.txt holds the practice id; <patient guid>\<case id>\ holds each case's files), and
// StartValdetia starts CaseFolder\VALDETIA.exe.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace VALDETIA.Pelnero.SmartImageConnector
{
	public class Patient
	{
		public string Guid;
		public string FirstName;
		public string LastName;
		public DateTime DateOfBirth;
	}

	public class Case
	{
		public string Id;
		public string Folder;
		public int Files;
	}

	public class CaseFileDetails
	{
		public string PracticeId;
		public string CaseId;
		public string Src;
		public string Remote;

		public string ToGuid()
		{
			using (var md5 = MD5.Create())
				return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(PracticeId + "/" + CaseId + "/" + Src))).ToString();
		}
	}

	public class CaseFile
	{
		public CaseFileDetails Details;
		public string Created;
		public string Path;
	}

	public class ConnectorInterface
	{
		/// <summary>Root of the received cases; VALDETIA_CASES in the environment overrides the default.</summary>
		public static string CaseFolder => Environment.GetEnvironmentVariable("VALDETIA_CASES")
			?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VALDETIA", "Cases");

		public Task<string> GetPracticeId()
		{
			return Task.Run(() => File.ReadAllText(System.IO.Path.Combine(CaseFolder, "practice.txt")).Trim());
		}

		public Task<Case[]> GetCaseList(string patientGuid, CancellationToken token)
		{
			return Task.Run(() =>
			{
				string folder = System.IO.Path.Combine(CaseFolder, patientGuid);
				if (!Directory.Exists(folder))
					return new Case[0];
				return Directory.GetDirectories(folder).OrderBy(d => d)
					.Select(d => new Case { Id = System.IO.Path.GetFileName(d), Folder = d, Files = Directory.GetFiles(d).Length }).ToArray();
			}, token);
		}

		public Task<CaseFile[]> GetCaseFiles(string practiceId, Case @case, CancellationToken token)
		{
			return Task.Run(() => Directory.GetFiles(@case.Folder).OrderBy(f => f).Select(f => new CaseFile
			{
				Details = new CaseFileDetails { PracticeId = practiceId, CaseId = @case.Id, Src = System.IO.Path.GetFileName(f) },
				Created = File.GetLastWriteTime(f).ToString("s"),
				Path = f
			}).ToArray(), token);
		}

		/// <summary>Copies the case file to the temp folder; the caller deletes the copy.</summary>
		public Task<string> GetCaseFilePreview(CaseFile caseFile, CancellationToken token) => Download(caseFile, "preview_", token);

		public Task<string> GetCaseFileDiagnostic(CaseFile caseFile, CancellationToken token) => Download(caseFile, "diagnostic_", token);

		private static Task<string> Download(CaseFile caseFile, string prefix, CancellationToken token)
		{
			return Task.Run(() =>
			{
				string target = System.IO.Path.Combine(System.IO.Path.GetTempPath(), prefix + caseFile.Details.ToGuid() + System.IO.Path.GetExtension(caseFile.Path));
				File.Copy(caseFile.Path, target, true);
				return target;
			}, token);
		}

		public void StartValdetia(CaseFile caseFile) => Start($"/case:\"{caseFile.Details.CaseId}\" /file:\"{caseFile.Details.Src}\"");

		public void StartValdetia(Patient patient) => Start($"/patient:\"{patient.Guid}\" /first:\"{patient.FirstName}\" /last:\"{patient.LastName}\" /dob:{patient.DateOfBirth:yyyy-MM-dd}");

		private static void Start(string arguments)
		{
			Process.Start(new ProcessStartInfo(System.IO.Path.Combine(CaseFolder, "VALDETIA.exe"), arguments) { UseShellExecute = false });
		}
	}
}
