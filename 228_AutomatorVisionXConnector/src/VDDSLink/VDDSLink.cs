/*
 * Drives the external imaging program through a file exchange. Each request writes its keys into
 * one INI file in the temp folder and starts a program module found through a system-wide INI,
 * passing that file as the argument. It then polls the file until the program sets READY to 1.
 * After that it checks ERRORLEVEL and reads results from the same file, turning timeouts and error
 * levels into exceptions. All state lives in that shared file, so the methods must not run
 * concurrently, and Connector calls them under its lock.
 */
#region Using Directives

using Automator.Utility;

using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using Automator.Connector;
using System.Globalization;
using System.Threading;
using System.Text;

#endregion

namespace Automator.VisionXConnector.VDDSLink
{
    public class VDDSLink
    {
		#region Static Properities

		/// <summary>
		/// The single exchange file used by every request. It is overwritten section by section, so
		/// one call's results stay in it until a later call overwrites them or SelectPatient
		/// deletes it.
		/// </summary>
		public static readonly string VddsFile = Path.Combine(Path.GetTempPath(), "VISIONX.INI");
		private const int SleepTime = 50; // ms
		/// <summary>
		/// Evaluated once, when the type is first used. With the default 30000 ms and SleepTime 50,
		/// a request polls about 600 times before giving up.
		/// </summary>
		private static readonly TimeSpan Timeout = TimeSpan.FromMilliseconds(ConnectorSettings.VDDSLinkTimeout);

		#endregion

        #region Patient Methods

        public static void RegisterPatient(Patient patient)
		{
			// READY and ERRORLEVEL are reset to 0 before launching, so a value left from an
			// earlier exchange cannot end the wait early.
			WriteINI("PATIENT", "PVS", "EVTATOR");
			WriteINI("PATIENT", "BVS", "DUERR_DENTAL_VISTASOFT");
			WriteINI("PATIENT", "PATID", patient.Guid);
			WriteINI("PATIENT", "LASTNAME", patient.LastName);
			WriteINI("PATIENT", "FIRSTNAME", patient.FirstName);
			WriteINI("PATIENT", "BIRTHDAY", patient.DateOfBirth.ToString("yyyyMMdd"));
			WriteINI("PATIENT", "Sex", patient.Gender.ToString());
			WriteINI("PATIENT", "MAKEMMOS", "1");
			WriteINI("PATIENT", "THUMBNAILS", "1");
			WriteINI("PATIENT", "THUMBNAILSX", "640");
			WriteINI("PATIENT", "THUMBNAILSY", "480");
			WriteINI("PATIENT", "INFO", "0");
			WriteINI("PATIENT", "READY", "0");
			WriteINI("PATIENT", "ERRORLEVEL", "0");
			WriteINI("PATIENT", "ERRORTEXT", "An error has occurred");
			RunVdds("PATDATIMPORT");
			int ready;
			var timeStarted = DateTime.Now;
			do
			{
				Thread.Sleep(SleepTime);
				// A missing READY key reads as the default "0". A non-numeric value makes
				// int.Parse throw, ending the wait with a FormatException.
				ready = int.Parse(ReadINI("PATIENT", "READY", 3, "0", VddsFile));
			} while (ready != 1 && DateTime.Now - timeStarted < Timeout);
			// Throws only when the loop ended by timeout; a finished run goes on to the
			// error-level check.
			CheckTimeout(nameof(RegisterPatient), ready);
			var errorLevel = int.Parse(ReadINI("PATIENT", "ERRORLEVEL", 3, "0", VddsFile));
			if (errorLevel > 0)
			{
				CheckErrorLevel("PATIENT", nameof(RegisterPatient), errorLevel);
			}
		}

		/// <summary>
		/// Same wait-and-check pattern in the PATID section, with thumbnails off. The result list
		/// is read from the MMOS and MMOn sections that the program writes back.
		/// </summary>
		public static VisionXImage[] RequestImageDescriptions(string patientGuid)
		{
			WriteINI("PATID", "PVS", "EVTATOR");
			WriteINI("PATID", "BVS", "DUERR_DENTAL_VISTASOFT");
			WriteINI("PATID", "PATID", patientGuid);
			WriteINI("PATID", "THUMBNAILS", "0");
			WriteINI("PATID", "READY", "0");
			WriteINI("PATID", "ERRORLEVEL", "0");
			WriteINI("PATID", "ERRORTEXT", "An error has occurred");
			RunVdds("MMOINFEXPORT");
			int ready;
			var timeStarted = DateTime.Now;
			do
			{
				Thread.Sleep(SleepTime);
				ready = int.Parse(ReadINI("PATID", "READY", 3, "0", VddsFile));
			} while (ready != 1 && DateTime.Now - timeStarted < Timeout);
			CheckTimeout(nameof(RequestImageDescriptions), ready);
			var errorLevel = int.Parse(ReadINI("PATID", "ERRORLEVEL", 3, "0", VddsFile));
			if (errorLevel > 0)
			{
				CheckErrorLevel("PATID", nameof(RequestImageDescriptions), errorLevel);
			}
			return ReadImageDescriptions();
		}

		/// <summary>
		/// Differs from RequestImageDescriptions only by asking for 640x480 thumbnails, whose file
		/// paths come back in each entry's THUMBNAIL key.
		/// </summary>
		public static VisionXImage[] RequestThumbnailDescriptions(string patientGuid)
		{
			WriteINI("PATID", "PVS", "EVTATOR");
			WriteINI("PATID", "BVS", "DUERR_DENTAL_VISTASOFT");
			WriteINI("PATID", "PATID", patientGuid);
			WriteINI("PATID", "THUMBNAILS", "1");
			WriteINI("PATID", "THUMBNAILSX", "640");
			WriteINI("PATID", "THUMBNAILSY", "480");
			WriteINI("PATID", "READY", "0");
			WriteINI("PATID", "ERRORLEVEL", "0");
			WriteINI("PATID", "ERRORTEXT", "An error has occurred");
			RunVdds("MMOINFEXPORT");
			int ready;
			var timeStarted = DateTime.Now;
			do
			{
				Thread.Sleep(SleepTime);
				ready = int.Parse(ReadINI("PATID", "READY", 3, "0", VddsFile));
			} while (ready != 1 && DateTime.Now - timeStarted < Timeout);
			CheckTimeout(nameof(RequestThumbnailDescriptions), ready);
			int errorLevel = int.Parse(ReadINI("PATID", "ERRORLEVEL", 3, "0", VddsFile));
			if (errorLevel > 0)
			{
				CheckErrorLevel("PATID", nameof(RequestThumbnailDescriptions), errorLevel);
			}
			return ReadImageDescriptions();
		}

		/// <summary>
		/// Exports one image by id. The program writes the exported file's path under
		/// MMOPATH/MMOID1, which is returned; if that key is absent, a single space is returned.
		/// </summary>
		public static string RequestPatientImage(string guid)
		{
			WriteINI("MMOIDS", "PVS", "EVTATOR");
			WriteINI("MMOIDS", "COUNT", "1");
			WriteINI("MMOIDS", "MMOID1", guid);
			WriteINI("MMOIDS", "READY", "0");
			WriteINI("MMOIDS", "ERRORLEVEL", "0");
			WriteINI("MMOIDS", "ERRORTEXT", "An error has occurred");
			RunVdds("MMOEXPORT");
			int ready;
			var timeStarted = DateTime.Now;
			do
			{
				Thread.Sleep(SleepTime);
				ready = int.Parse(ReadINI("MMOIDS", "READY", 3, "0", VddsFile));
			} while (ready != 1 && DateTime.Now - timeStarted < Timeout);
			CheckTimeout(nameof(RequestPatientImage), ready);
			var errorLevel = int.Parse(ReadINI("MMOIDS", "ERRORLEVEL", 3, "0", VddsFile));
			if (errorLevel > 0)
			{
				CheckErrorLevel("MMOIDS", nameof(RequestPatientImage), errorLevel);
			}
			return ReadINI("MMOPATH", "MMOID1", 260, " ", VddsFile);
		}

		public static void OpenImage(string guid)
		{
			// Starts the viewer named by MMOVIEW with the guid as its argument. It neither touches
			// the exchange file nor waits for the viewer.
			var path = ReadINI("DUERR_DENTAL_VISTASOFT", "MMOVIEW", 260, "", $"C:\\Windows\\VDDS_MMI.INI");
			Process.Start(path, guid);
		}

        #endregion
        
        #region Convert Methods

        /// <summary>
        /// The case groups follow the labels in the switch. Tooth presence decides intraoral versus
        /// extraoral only for patient images and PIPO. Any other number throws, and Connector
        /// reports that per image.
        /// </summary>
        public static AssetCategory VisionXTypeToCategory(int typeNR, bool hasTeeth)
		{
			switch (typeNR)
			{
				// Patient image
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 19:
				case 20:
				case 29:
				case 30:
				case 32:
					return hasTeeth ? AssetCategory.IntraOralStill : AssetCategory.ExtraOralStill;
				// PIPO
				case 6:
				case 7:
				case 8:
				case 9:
					return hasTeeth ? AssetCategory.IntraOralPipo : AssetCategory.ExtraOralPipo;
				// Metadata
				case 33:
					return AssetCategory.Report;
				// Video
				case 34:
					return AssetCategory.Video;
				// Intraoral camera
				case 23:
					return AssetCategory.IntraOralCamera;
				default:
					throw new ArgumentOutOfRangeException($"Unknown typeNR: {typeNR}");
			}
		}

		/// <summary>
		/// Accepts a range such as "11-14", giving [11, 12, 13, 14]; a list such as "11,21", giving
		/// [11, 21]; a single number; or "0" or empty for none. A reversed range such as "14-11"
		/// yields an empty array through Math.Max. A string with both separators takes the range
		/// branch, where int.Parse on the remainder throws FormatException.
		/// </summary>
		public static int[] ParseToothNumbers(string toothNumbers)
		{
			if (toothNumbers.Contains("-"))
			{
				var temp = toothNumbers.Split(new char[] { '-' });
				int first = int.Parse(temp[0]), second = int.Parse(temp[1]);
				int[] toothNumArray = new int[Math.Max(0, second - first + 1)];
				for (int i = first; i <= second; i++)
					toothNumArray[i - first] = i;
				return toothNumArray;
			}
			else if (toothNumbers.Contains(","))
			{
				var temp = toothNumbers.Split(new char[] { ',' });
				var toothNumArray = new int[temp.Length];
				for (int i = 0; i < temp.Length; i++)
					toothNumArray[i] = int.Parse(temp[i]);
				return toothNumArray;
			}
			else
			{
				if (toothNumbers.Equals("0") || toothNumbers.Equals(string.Empty))
				{
					return new int[0];
				}
				return new int[] { int.Parse(toothNumbers) };
			}
		}

        #endregion

		#region VDDS Utility Methods

		private static VisionXImage[] ReadImageDescriptions()
		{
			// Entries are numbered from 1 in the file but stored from index 0, hence j = i + 1. A
			// missing COUNT reads as 0 and gives an empty array.
			var count = int.Parse(ReadINI("MMOS", "COUNT", 5, "0", VddsFile));
			var images = new VisionXImage[count];
			for (int i = 0; i < count; i++)
			{
				int j = i + 1;
				images[i] = new VisionXImage();
				images[i].Guid = ReadINI($"MMO{j}", "MMOID", 200, "0", VddsFile);
				images[i].Type = ReadINI($"MMO{j}", "TYPE", 20, "0", VddsFile);
				images[i].TypeNR = int.Parse(ReadINI($"MMO{j}", "TYPENR", 4, "0", VddsFile));
				images[i].ToothNumbers = ReadINI($"MMO{j}", "TEETH", 100, "0", VddsFile);
				// DATE and TIME are joined with a colon to match yyyyMMdd:HH:mm, read as local
				// time and stored as UTC. Missing keys fall back to "0", which does not match the
				// format, so ParseExact throws.
				var dateString = (ReadINI($"MMO{j}", "DATE", 12, "0", VddsFile) + ":" + ReadINI($"MMO{j}", "TIME", 10, "0", VddsFile));
				images[i].Date = DateTime.ParseExact(dateString, "yyyyMMdd:HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal).ToUniversalTime();
				images[i].Path = ReadINI($"MMO{j}", "THUMBNAIL", 300, "0", VddsFile);
			}
			return images;
		}

		/// <summary>
		/// Starts the module's program with the quoted exchange file path as its only argument and
		/// does not wait for it to exit; completion is seen only through the READY key. If the
		/// module key is missing, the empty path makes Process.Start throw.
		/// </summary>
		private static void RunVdds(string module)
		{
			var path = ReadINI("DUERR_DENTAL_VISTASOFT", module, 260, "", $"C:\\Windows\\VDDS_MMI.INI");
			var startInfo = new ProcessStartInfo();
			startInfo.FileName = path;
			startInfo.Arguments = "\"" + VddsFile + "\"";
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			Connector.Logger.LogInfo($"Running VDDS {path} at: {VddsFile}");
			Process.Start(startInfo);
		}

		private static void CheckTimeout(string functionName, int ready)
		{
			if (ready == 1)
			{
				return;
			}

			var message = $"{functionName} timed out.";
			Connector.Logger.LogError(message);
			throw new Exception(message);
		}

		/// <summary>
		/// Called only for ERRORLEVEL above 0. The message carries the program's ERRORTEXT, or the
		/// placeholder written before the run if the program left it unchanged.
		/// </summary>
		private static void CheckErrorLevel(string section, string functionName, int errorLevel)
		{
			var errorText = ReadINI(section, "ERRORTEXT", 256, "", VddsFile);
			var exceptionMessage = $"VDDS {functionName} returned {errorLevel}, {errorText}";
			Connector.Logger.LogInfo(exceptionMessage);
			throw new Exception(exceptionMessage);
		}

		#endregion

		#region INI Methods

		private static void WriteINI(string section, string key, string value)
		{
			// A false return from the Win32 call is turned into a Win32Exception built from the
			// last error code.
			if (!Kernel32.WritePrivateProfileString(section, key, value, VddsFile))
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
		}

		private static string ReadINI(string section, string key, uint maxLength, string defaultValue, string fileName)
		{
			// maxLength sizes the buffer and is also passed to the Win32 call, so longer values
			// come back cut short. new char[1] holds a single '\0', so the split keeps only the
			// text before any embedded null character.
			var returnBuffer = new StringBuilder((int)maxLength);
			Kernel32.GetPrivateProfileString(section, key, defaultValue, returnBuffer, maxLength, fileName);
			return returnBuffer.ToString().Split(new char[1])[0];
		}

		#endregion
	}

	/// <summary>
	/// Plain holder filled by ReadImageDescriptions. Path holds the THUMBNAIL value, and
	/// ToothNumbers holds the raw TEETH string, which ParseToothNumbers parses later.
	/// </summary>
	public class VisionXImage
    {
        public string Guid { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public int TypeNR { get; set; }
        public string ToothNumbers { get; set; }
        public DateTime Date { get; set; }
    }
}
