using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Rallato.Updater.MiscClasses
{
	/// <summary>
	/// The install steps for one package: a program run first, a program run last, and a list of
	/// entries to purge from the settings file.
	/// </summary>
	public class ManifestInfoForInstall
	{
		public string ProductName { get; set; }          // The name to write into Add/Remove Programs
		public string ProductVersion { get; set; }       // The version to write into Add/Remove Programs

		public string RequiredVersion { get; set; }      // The version that is required to be installed first
		public string CompatibleDBnum { get; set; }      // DB# of the DB that is compatible with this upgrade   // not used anymore

		public Executable InitRun { get; set; }          // First Program to Run (Shell Programs)
		public Executable PostRun { get; set; }          // Last Program to Run (FileDropper.exe)

		public List<string> PurgeEntries { get; set; }   // Entries to Purge from AutoDNLDSettings.ini

		public ManifestInfoForInstall()
		{
			InitRun = new Executable();
			PostRun = new Executable();
			PurgeEntries = new List<string>();
		}

		internal static ManifestInfoForInstall CreateFromFile(string xmlFileName)
		{
			var serializer = new XmlSerializer(typeof(ManifestInfoForInstall));
			// If deserialization throws, the stream is left open.
			Stream xmlStream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			var mInfo = (ManifestInfoForInstall)serializer.Deserialize(xmlStream);
			xmlStream.Close();
			return mInfo;
		}

		internal static void WriteToFile(string xmlFileName, ManifestInfoForInstall package)
		{
			var serializer = new XmlSerializer(typeof(ManifestInfoForInstall));
			Stream xmlStream = new FileStream(xmlFileName, FileMode.Create);
			serializer.Serialize(xmlStream, package);
			xmlStream.Close();
		}
	}
}
