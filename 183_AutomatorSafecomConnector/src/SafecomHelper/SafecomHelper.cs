/*
 * Reads the install path and patient-data root from an ini file beside the executing assembly and
 * builds per-patient folder paths from them. It parses the [Cool_SmartImage] section of each
 * thumbnail's .tmpl template, matched by file name with the extension swapped, into viewset names,
 * rectangles and a template size. It reads asset category, acquisition time and tooth numbers from
 * marker text in thumbnail file names. It starts the external application after writing a command
 * into a temp file and putting a patient prefix plus that file's path on the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Utility;

namespace Automator.SafecomConnector.SafecomHelper
{
	/// <summary>
	/// This file contains all the helper methods that are used to translate data that is given to us by the smart image format
	/// i.e. parse it and convert it into usable form for our own representation
	/// </summary>
	public static class SafecomHelper
	{
		/// <summary>
		/// Both the StringBuilder capacity and the size passed to GetPrivateProfileString, so a
		/// longer ini value comes back cut to fit this buffer.
		/// </summary>
		private const Int32 MaxEntryLength = 256;

		/// <summary>
		/// Thirty-two FDI tooth numbers as two rows of 16 (upper arch, then lower). GetToothNumbers
		/// relies on this shape: index % 16 is the column and index / 16 is the row.
		/// </summary>
		private static readonly Int32[] FdiPermanents = new[]
		{
			18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28,
			48, 47, 46, 45, 44, 43, 42, 41, 31, 32, 33, 34, 35, 36, 37, 38
		};

		/// <summary>
		/// Same 2×16 shape as FdiPermanents, but columns 3 to 12 hold primary teeth (quadrants 5 to
		/// 8). The three outer columns on each side keep their permanent molars.
		/// </summary>
		private static readonly Int32[] FdiPrimaries = new[]
		{
			18, 17, 16, 55, 54, 53, 52, 51, 61, 62, 63, 64, 65, 26, 27, 28,
			48, 47, 46, 85, 84, 83, 82, 81, 71, 72, 73, 74, 75, 36, 37, 38
		};

		/// <summary>
		/// Set once by the static constructor and used as the executable every launch method
		/// starts.
		/// </summary>
		private static readonly String SafecomAppPath;
		private static readonly String SafecomPatientsPath;

		/// <summary>
		/// Static constructor
		/// </summary>
		static SafecomHelper()
		{
			// The ini must sit in the same directory as the loaded assembly, not the current
			// working directory.
			var safecomConfigurationFile = Path.Combine(
				Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
				"SMART IMAGE_SAFECOMIMAGE.ini");

			SafecomAppPath = ReadIni("General", "SCI_APP_Path", @"C:\Program Files (x86)\WelveNex Canada\Safecom Image\ImaginIT.exe", safecomConfigurationFile);
			// If the key is missing, the root falls back to a single space, and every patient path
			// is built from that.
			SafecomPatientsPath = ReadIni("General", "SCI_PatientsData_PATH", " ", safecomConfigurationFile);
		}

		/// <summary>
		/// Get the subfolder from the root of the safecom store for a specified patient
		/// </summary>
		/// <param name="patient">The patient</param>
		/// <returns>Patient subfolder</returns>
		public static String GetPatientFolder(Patient patient)
		{
			// Folder name is last name, first name and Guid joined by single spaces; the launch
			// methods and GetClipboardStartText use the same three values.
			return Path.Combine(SafecomPatientsPath, patient.LastName + " " + patient.FirstName + " " + patient.Guid);
		}

		/// <summary>
		/// Gets the folder that contains all the thumbs
		/// </summary>
		/// <param name="patient">The patient</param>
		/// <returns>Patient subfolder</returns>
		public static String GetPatientThumbsFolder(Patient patient)
		{
			return Path.Combine(GetPatientFolder(patient), @"Images\Thumbs");
		}

		public static String GetPatientImagesFolder(Patient patient)
		{
			return Path.Combine(GetPatientFolder(patient), @"Images");
		}

		public static String GetPatientTemplatesFolder(Patient patient)
		{
			return Path.Combine(GetPatientFolder(patient), @"Templates");
		}

		/// <summary>
		/// Gets all the thumb files present in the thumbs folder
		/// </summary>
		/// <param name="patient">The patient</param>
		/// <returns>An array of thumbnail file names</returns>
		public static String[] GetPatientThumbFiles(Patient patient)
		{
			var thumbsPath = GetPatientThumbsFolder(patient);

			if (!Directory.Exists(thumbsPath))
			{
				return new String[0];
			}

			// Only bare file names are returned. They are the thumbFile values the template
			// readers accept.
			return Directory.GetFiles(thumbsPath).Select(Path.GetFileName).ToArray();
		}

		/// <summary>
		/// Returns null when no template exists and an empty array when it has no [Cool_SmartImage]
		/// section. Each section adds entries, so a template with several sections yields them all
		/// in file order.
		/// </summary>
		public static String[] GetViewsetAssetGuids(Patient patient, String thumbFile)
		{
			var templateFilePath = Path.Combine(GetPatientTemplatesFolder(patient), thumbFile);

			templateFilePath = Path.ChangeExtension(templateFilePath, ".tmpl");

			if (!File.Exists(templateFilePath))
			{
				return null;
			}

			// List of viewsets found in the template source file
			var markers = new List<String>();

			using (StreamReader sr = new StreamReader(templateFilePath))
			{
				while (!sr.EndOfStream)
				{
					String line = sr.ReadLine();

					if (line.Equals("[Cool_SmartImage]"))
					{
						// Skips two lines after the header; GetTemplateSize reads the first of
						// them as the size line.
						line = sr.ReadLine();
						line = sr.ReadLine();

						while (line != null && !line.Equals("[Cool_Close]"))
						{
							// Name is everything before the first colon; an entry line without a
							// colon makes Substring throw ArgumentOutOfRangeException.
							var fullViewset = line.Substring(0, line.IndexOf(':'));

							// Entries with this exact name are skipped here and in
							// GetAssetRectangles, so both arrays stay index-aligned.
							if (!fullViewset.Equals(@"ge\test"))
							{
								markers.Add(fullViewset);
							}

							line = sr.ReadLine();
						}
					}
				}
			}

			return markers.ToArray();
		}

		/// <summary>
		/// Uses the same scan, skip rules and order as GetViewsetAssetGuids, so rectangle i belongs
		/// to viewset i. Returns null when the template is missing.
		/// </summary>
		public static Rectangle[] GetAssetRectangles(Patient patient, String thumbFile)
		{
			var templateFilePath = Path.Combine(GetPatientTemplatesFolder(patient), thumbFile);

			templateFilePath = Path.ChangeExtension(templateFilePath, ".tmpl");

			if (!File.Exists(templateFilePath))
			{
				return null;
			}

			// List of marker geometries found in the template source file
			var markers = new List<String>();

			using (StreamReader sr = new StreamReader(templateFilePath))
			{
				while (!sr.EndOfStream)
				{
					String line = sr.ReadLine();

					if (line.Equals("[Cool_SmartImage]"))
					{
						line = sr.ReadLine();
						line = sr.ReadLine();

						while (line != null && !line.Equals("[Cool_Close]"))
						{
							var index = line.IndexOf(':');

							var fullViewset = line.Substring(0, index);
							if (!fullViewset.Equals(@"ge\test"))
							{
								// Keeps the part from the colon onward, so letters in the viewset
								// name cannot match the 'X' and 'Y' searches below.
								markers.Add(line.Substring(index, line.Length - index));
							}

							line = sr.ReadLine();
						}
					}
				}
			}

			var rectangles = new List<Rectangle>();

			foreach (var marker in markers)
			{
				var rect = new Rectangle();

				// Traced on ":Height120_Width80_X15_Y40": idx1=7 and idx2=10 give Height "120".
				// idx3=16 and idx4=18 give Width "80". idx5=20 and idx6=22 give X "15". idx7=24
				// gives Y "40". One separator character must come before X and before Y, and any
				// non-numeric slice makes Int32.Parse throw.
				var idx1 = marker.IndexOf("Height", StringComparison.InvariantCulture) + 6;
				var idx2 = marker.IndexOf("_Width", StringComparison.InvariantCulture);
				var idx3 = idx2 + 6;
				var idx4 = marker.IndexOf('X') - 1;
				var idx5 = idx4 + 2;
				var idx6 = marker.IndexOf('Y') - 1;
				var idx7 = idx6 + 2;

				rect.Height = Int32.Parse(marker.Substring(idx1, idx2 - idx1));
				rect.Width = Int32.Parse(marker.Substring(idx3, idx4 - idx3));
				rect.X = Int32.Parse(marker.Substring(idx5, idx6 - idx5));
				rect.Y = Int32.Parse(marker.Substring(idx7, marker.Length - idx7));
				rectangles.Add(rect);
			}

			return rectangles.ToArray();
		}

        /// <summary>
        /// Returns (0,0) when the template is missing, lacks the header, or the header is the last
        /// or is followed by an empty line.
        /// </summary>
        public static Size GetTemplateSize(Patient patient, String thumbFile)
        {
            String strFile = Path.Combine(GetPatientTemplatesFolder(patient), thumbFile);

            strFile = Path.ChangeExtension(strFile, ".tmpl");

            if (!File.Exists(strFile))
            {
				return new Size(0,0);
            }

            String strSize = String.Empty;

            using (StreamReader sr = new StreamReader(strFile))
            {
                while (!sr.EndOfStream)
                {
                    String line = sr.ReadLine();

                    if (line.Equals("[Cool_SmartImage]"))
                    {
                        strSize = sr.ReadLine();
                        break;
                    }
                }
            }

            if (String.IsNullOrEmpty(strSize))
            {
				return new Size(0,0);
            }

            // Text from the first colon; e.g. ":Width1024_Height768" gives iRes1=6 and iRes2=10,
            // so width "1024", then iRes3=17 skips "_Height" to give height "768".
            strSize = strSize.Substring(strSize.IndexOf(':'));

            var iRes1 = strSize.IndexOf("Width", StringComparison.InvariantCulture) + 5;
            var iRes2 = strSize.IndexOf("_");
            var iRes3 = iRes2 + 7;
            var iWidthRes = Int32.Parse(strSize.Substring(iRes1, iRes2 - iRes1));
            var iHeightRes = Int32.Parse(strSize.Substring(iRes3, strSize.Length - iRes3));

            return new Size(iWidthRes, iHeightRes);
        }

        /// <summary>
        /// The type code is the text between the first and last "I#", so "…I#PNI#…" yields "PN".
        /// With fewer than two occurrences the length is negative and Substring throws.
        /// </summary>
        public static AssetCategory GetAssetCategory(String filename)
		{
			var iFirst = filename.IndexOf("I#", StringComparison.InvariantCulture);
			var iSecond = filename.LastIndexOf("I#", StringComparison.InvariantCulture);

			var iTypeStartIndex = iFirst + 2;
			var iTypeLength = iSecond - iTypeStartIndex;
			var sType = filename.Substring(iTypeStartIndex, iTypeLength);

			switch (sType)
			{
				case "IC":
				case "VD":
				case "DC":
				case "I":
					return AssetCategory.IntraOralCamera;

				case "IX":
					return AssetCategory.Intraoral;

				case "PN":
				case "CP":
					return AssetCategory.Panoramic;

				case "DI":
				case "3D":
					return AssetCategory.ThreeD;

				case "ST":
					return AssetCategory.Other;

				// Unrecognised codes fall back to Other, the same as "ST".
				default:
					return AssetCategory.Other;
			}
		}

		public static DateTime GetAcquisitionDate(String filename)
		{
			// The name must begin with a 19-character stamp in this exact pattern, read as local
			// time. The result is converted to UTC.
			var localTime = DateTime.ParseExact(filename.Substring(0, 19), "yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal);
			return localTime.ToUniversalTime();
		}

		public static Int32[] GetToothNumbers(String filename)
		{
			var firstIdentifier = filename.IndexOf("T#", StringComparison.InvariantCulture);
			var secondIdentifier = filename.LastIndexOf("T#", StringComparison.InvariantCulture);

			// No "T#" marker means no teeth. A single marker makes the Substring length negative
			// and throws.
			if (firstIdentifier == -1)
			{
				return new Int32[0];
			}

			var value = filename.Substring(firstIdentifier + 2, secondIdentifier - firstIdentifier - 2);
			value = value.Trim('_');

			Int32 firstTooth, secondTooth;
			// Range form is exactly five characters with two-digit numbers at positions 0 and 3;
			// the middle character is not checked. Anything else is looked up as a label.
			if (value.Length != 5 ||
				!Int32.TryParse(value.Substring(0, 2), out firstTooth) ||
				!Int32.TryParse(value.Substring(3, 2), out secondTooth))
			{
				return GetTeethFromLabel(value);
			}

			if (firstTooth == secondTooth)
			{
				return new[] { firstTooth };
			}

			// Primary tooth numbers start at 51 in this table, so both ends below 51 select the
			// permanent layout; any primary tooth selects the mixed layout whose molars stay
			// permanent.
			var dentalArch = firstTooth < 51 && secondTooth < 51 ? FdiPermanents : FdiPrimaries;

			var firstIndex = Array.IndexOf(dentalArch, firstTooth);
			var secondIndex = Array.IndexOf(dentalArch, secondTooth);

			// Worked example "14-24" on the permanent table: indices 4 and 11 give columns 4 to 11
			// in row 0, so 14,13,12,11,21,22,23,24. Ends "16" and "46" give column 2 in rows 0 and
			// 1, so 16,46.
			var xFirst = firstIndex % 16;
			var yFirst = firstIndex / 16;
			var xSecond = secondIndex % 16;
			var ySecond = secondIndex / 16;

			// Columns and rows are ordered separately, so the result is the grid rectangle between
			// the two ends whichever end comes first. A number missing from the chosen table gives
			// index -1, and the lookup below then throws.
			if (xFirst > xSecond)
			{
				var temp = xFirst;
				xFirst = xSecond;
				xSecond = temp;
			}

			if (yFirst > ySecond)
			{
				var temp = yFirst;
				yFirst = ySecond;
				ySecond = temp;
			}

			var positions = new List<Int32>();

			for (var y = yFirst; y <= ySecond; y++)
			{
				for (var x = xFirst; x <= xSecond; x++)
				{
					positions.Add(dentalArch[y * 16 + x]);
				}
			}

			return positions.ToArray();
		}

		public static bool IsDiagnosticAvailable(String thumbFile)
		{
			var extension = Path.GetExtension(thumbFile);

			// Only .jpg and .tif (any case) count; .jpeg, .tiff and names with no extension return
			// false.
			return extension.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase)
				|| extension.Equals(".tif", StringComparison.InvariantCultureIgnoreCase);
		}

		public static void OpenSafecomImage(Patient patient, String imageFile)
		{
			Connector.Logger.LogInfo("Running Safecom at: " + SafecomAppPath + " invoking Open Image: " + imageFile);

			// Fixed temp file name, so each call overwrites the previous command file.
			String filename = Path.Combine(Path.GetTempPath(), "SCI_SmartI_temp#SCI_FileS_.txt");
			// The content gives the thumbnail path relative to the patients root: the patient
			// folder name, then Images\Thumbs, then the file.
			File.WriteAllText(filename, "#SCI_FileS_" + patient.LastName + " " + patient.FirstName + " " + patient.Guid + @"\Images\Thumbs\" + imageFile);

			// Clear, then set the clipboard, then start the process. Clipboard.SetText runs on the
			// caller's thread, which must be STA or it throws ThreadStateException.
			DeleteClipboardText();
			Clipboard.SetText(GetClipboardStartText(patient) + filename);

			Process.Start(SafecomAppPath);
		}

		public static void BridgePatient(Patient patient)
		{
			Connector.Logger.LogInfo("Running Safecom at: " + SafecomAppPath + " invoking BridgePatient");

			String filename = Path.Combine(Path.GetTempPath(), "SCI_SmartI_temp#SCI_FullP_.txt");
			File.WriteAllText(filename, "#SCI_FullP");

			DeleteClipboardText();
			Clipboard.SetText(GetClipboardStartText(patient) + filename);

			Process.Start(SafecomAppPath);
		}


		public static void LaunchAcquisition(Patient patient, string acquisitionType)
		{
			Connector.Logger.LogInfo("Running Safecom at: " + SafecomAppPath + " invoking LaunchAcquisition: " + acquisitionType);

			// acquisitionType goes into both the file name and its content, so it must be valid in
			// a file name.
			String filename = Path.Combine(Path.GetTempPath(), "SCI_SmartI_temp#SCI_" + acquisitionType + "##_.txt");
			File.WriteAllText(filename, "#SCI_" + acquisitionType + "##_");

			DeleteClipboardText();
			Clipboard.SetText(GetClipboardStartText(patient) + filename);

			Process.Start(SafecomAppPath);
		}

        /// <summary>
        /// This function reads an ini file
        /// </summary>
        /// <param name="section">The section of the ini to read from</param>
        /// <param name="key">The key to return</param>
        /// <param name="defaultValue">The default value</param>
        /// <param name="fileName">The path to the ini file</param>
        /// <returns>The value at the specified section and key</returns>
        private static String ReadIni(String section, string key, string defaultValue, string fileName)
		{
			// The value is copied out of this buffer; when the key is missing, defaultValue is
			// returned in its place.
			var returnString = new StringBuilder(MaxEntryLength);
			Kernel32.GetPrivateProfileString(section, key, defaultValue, returnString, MaxEntryLength, fileName);
			return returnString.ToString();
		}

		private static int[] GetTeethFromLabel(string label)
		{
			switch (label)
			{
				// Full-arch labels return all 32 permanent teeth in FdiPermanents order; bitewing
				// labels return six teeth; unknown labels return none.
				case "Ceph":
				case "Pan":
					return new[]
					{
						18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28,
						48, 47, 46, 45, 44, 43, 42, 41, 31, 32, 33, 34, 35, 36, 37, 38
					};
				case "BWR_1":
					return new[] { 16, 15, 14, 46, 45, 44 };
				case "BWR_2":
					return new[] { 18, 17, 16, 48, 47, 46 };
				case "BWL_1":
					return new[] { 24, 25, 26, 34, 35, 36 };
				case "BWL_2":
					return new[] { 26, 27, 28, 36, 37, 38 };
				default:
					return new int[0];
			}
		}

		private static string GetClipboardStartText(Patient patient)
		{
			// The temp file path is appended right after the trailing "_CNFG#" marker.
			return "SIMSCI_LN#" + patient.LastName + "_FN#" + patient.FirstName + "_PTID#" + patient.Guid + "_CNFG#";
		}

		private static void DeleteClipboardText()
		{
			try
			{
				// Clipboard.Clear runs on a new STA thread, and Join blocks until it finishes. The
				// try covers starting and joining that thread, not exceptions thrown inside the
				// worker.
				Thread thread = new Thread(ClearClipboardText);
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				thread.Join();
			}
			catch (Exception e)
			{
				Connector.Logger.LogError(String.Format("DeleteClipboardText encountered an error:{0}", e));
			}
		}

		private static void ClearClipboardText()
		{
			Clipboard.Clear();
		}
	}
}
