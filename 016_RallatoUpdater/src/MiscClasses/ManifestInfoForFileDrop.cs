/*
 * Describes a file-drop package as XML: programs to run, files to drop, registry keys to write,
 * items to remove and extra files. CreateFromFile reads an instance from a file opened for shared
 * reading, and WriteToFile creates or overwrites a file with the serialized instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Rallato.Updater.MiscClasses
{
	public class ManifestInfoForFileDrop
	{
		// Used for FileDropper.exe
		public string ProductName { get; set; }              // The name to write into Add/Remove Programs
		public string ProductVersion { get; set; }           // The version to write into Add/Remove Programs

		public string RequiredVersion { get; set; }          // The version that is required to be installed first
		public string CompatibleDBnum { get; set; }          // DB# of the DB that is compatible with this upgrade

		public List<ProgramInfo> ProgramsToRun { get; set; }
		public List<FileDropInfo> FilesToDrop { get; set; }
		public List<RegistryKeyInfo> RegKeysToWrite { get; set; }
		public List<RemovalInfo> RemoveFilesAndSettings { get; set; }
		public List<FileDropInfo> ExtraFiles { get; set; }

		/// <summary>
		/// Sums four of the lists, leaving out ExtraFiles. The constructor creates each list empty,
		/// so a new instance gives 0.
		/// </summary>
		public int TotalInstructionCount => (ProgramsToRun?.Count + FilesToDrop?.Count + RegKeysToWrite?.Count + RemoveFilesAndSettings?.Count).Value;

		public ManifestInfoForFileDrop()
		{
			ProgramsToRun = new List<ProgramInfo>();
			FilesToDrop = new List<FileDropInfo>();
			RegKeysToWrite = new List<RegistryKeyInfo>();
			RemoveFilesAndSettings = new List<RemovalInfo>();
			ExtraFiles = new List<FileDropInfo>();
		}

		internal static ManifestInfoForFileDrop CreateFromFile(string xmlFileName)
		{
			var serializer = new XmlSerializer(typeof(ManifestInfoForFileDrop));
			Stream xmlStream = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			var mInfo = (ManifestInfoForFileDrop)serializer.Deserialize(xmlStream);
			xmlStream.Close();
			return mInfo;
		}

		internal static void WriteToFile(string xmlFileName, ManifestInfoForFileDrop package)
		{
			var serializer = new XmlSerializer(typeof(ManifestInfoForFileDrop));
			// FileMode.Create truncates an existing file before the new XML is written.
			Stream xmlStream = new FileStream(xmlFileName, FileMode.Create);
			serializer.Serialize(xmlStream, package);
			xmlStream.Close();
		}
	}
}
