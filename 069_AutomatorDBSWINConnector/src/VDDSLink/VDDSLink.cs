/*
 * Drives DBSWIN through the VDDS INI exchange. Each request writes its inputs plus reset output
 * keys into DBSWIN.INI in the temp folder, then starts the DBSWIN module registered in
 * C:\Windows\VDDS_MMI.INI with that file as its argument. It polls READY every 50 ms until it
 * reads 1 or the timeout passes. It then throws on a timeout or a positive ERRORLEVEL, and
 * otherwise reads the results back from the same file. All methods are static and share that one
 * file without locking, so Connector wraps each call in its _locker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Automator.Connector;
using Automator.Utility;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Automator.DBSWINConnector.VDDSLink
{
    public class VDDSLink
    {
        /// <summary>
        /// The shared exchange file. SelectPatient deletes it, and WriteINI recreates it on the
        /// next write.
        /// </summary>
        public static readonly string VddsFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DBSWIN.INI");

        /// <summary>
        /// Poll interval in milliseconds. With the default timeout of 30000 ms, a call polls at
        /// most about 600 times.
        /// </summary>
        private const int SleepTime = 50;

        /// <summary>
        /// Read once when the class is first used, so a changed VDDSLinkTimeout only applies after
        /// the process restarts.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromMilliseconds(ConnectorSettings.VDDSLinkTimeout);

        /// <summary>
        /// Writes the patient into the PATIENT section and runs PATDATIMPORT. It returns only after
        /// DBSWIN sets READY to 1 with an ERRORLEVEL of 0 or below; otherwise it throws.
        /// </summary>
        public static void RegisterPatient(Patient patient)
        {
            WriteINI("PATIENT", "PVS", "SMARTIMAGE");
            WriteINI("PATIENT", "BVS", "DUERR_DBSWIN");
            WriteINI("PATIENT", "PATID", patient.Guid);
            WriteINI("PATIENT", "LASTNAME", patient.LastName);
            WriteINI("PATIENT", "FIRSTNAME", patient.FirstName);
            // The birth date goes out as eight digits, year first.
            WriteINI("PATIENT", "BIRTHDAY", patient.DateOfBirth.ToString("yyyyMMdd"));
            WriteINI("PATIENT", "Sex", patient.Gender.ToString());
            WriteINI("PATIENT", "MAKEMMOS", "1"); // Create MMO's
            WriteINI("PATIENT", "THUMBNAILS", "1"); // Create thumbnails
            WriteINI("PATIENT", "THUMBNAILSX", "640"); // Thumbnail size x
            WriteINI("PATIENT", "THUMBNAILSY", "480"); // Thumbnail size y
            WriteINI("PATIENT", "INFO", "0");
            // OUTPUT:
            WriteINI("PATIENT", "READY", "0"); // Output parameter, indicates status, 1 == ready
            WriteINI("PATIENT", "ERRORLEVEL", "0"); // Output parameter, Function status, <=0 okay
            WriteINI("PATIENT", "ERRORTEXT", "An error has occurred"); // Output parameter, status description

            RunVdds("PATDATIMPORT");

            int ready;
            var watch = DateTime.Now;
            // The do-while makes the first read happen after one 50 ms sleep. The loop ends on
            // READY 1 or when the elapsed time reaches Timeout, and CheckTimeout tells the two
            // cases apart. A non-numeric READY makes int.Parse throw FormatException.
            do
            {
                Thread.Sleep(SleepTime);
                ready = int.Parse(ReadINI("PATIENT", "READY", 2, "0", VddsFile));
            } while (ready != 1 && DateTime.Now - watch < Timeout);

            CheckTimeout("RegisterPatient", ready);

            // A buffer of 3 returns at most two characters, so values such as -1 or 99 fit.
            var errorlevel = int.Parse(ReadINI("PATIENT", "ERRORLEVEL", 3, "0", VddsFile));
            if (errorlevel > 0)
            {
                CheckErrorLevel("PATIENT", "RegisterPatient", errorlevel);
            }
        }


        /// <summary>
        /// Runs the same PATID exchange with thumbnails switched off. Connector uses this listing
        /// for metadata only.
        /// </summary>
        public static DBSWINImage[] RequestImageDescriptions(string patientGuid)
        {
            WriteINI("PATID", "PVS", "SMARTIMAGE");
            WriteINI("PATID", "BVS", "DUERR_DBSWIN");
            WriteINI("PATID", "PATID", patientGuid);
            WriteINI("PATID", "DATE", "");
            WriteINI("PATID", "THUMBNAILS", "0");
            // OUTPUT:
            WriteINI("PATID", "READY", "0");
            WriteINI("PATID", "ERRORLEVEL", "0");
            WriteINI("PATID", "ERRORTEXT", "An error has occurred");

            RunVdds("MMOINFEXPORT");

            int ready;
            var watch = DateTime.Now;
            do
            {
                Thread.Sleep(SleepTime);
                ready = int.Parse(ReadINI("PATID", "READY", 2, "0", VddsFile));
            } while (ready != 1 && DateTime.Now - watch < Timeout);

            CheckTimeout("RequestImageDescriptions", ready);

            var errorlevel = int.Parse(ReadINI("PATID", "ERRORLEVEL", 3, "0", VddsFile));
            if (errorlevel > 0)
            {
                CheckErrorLevel("PATID", "RequestImageDescriptions", errorlevel);
            }

            return ReadImageDescriptions();
        }


        /// <summary>
        /// Runs the same listing with thumbnails switched on at 640 by 480. The THUMBNAIL key of
        /// each MMO section, which is read into Path, then names the image file that the preview
        /// worker loads.
        /// </summary>
        public static DBSWINImage[] RequestThumbnailDescriptions(string patientGuid)
        {
            WriteINI("PATID", "PVS", "SMARTIMAGE");
            WriteINI("PATID", "BVS", "DUERR_DBSWIN");
            WriteINI("PATID", "PATID", patientGuid);
            WriteINI("PATID", "THUMBNAILS", "1");
            WriteINI("PATID", "THUMBNAILSX", "640");
            WriteINI("PATID", "THUMBNAILSY", "480");
            // OUTPUT:
            WriteINI("PATID", "READY", "0");
            WriteINI("PATID", "ERRORLEVEL", "0");
            WriteINI("PATID", "ERRORTEXT", "An error has occurred");

            RunVdds("MMOINFEXPORT");

            int ready;
            var watch = DateTime.Now;
            do
            {
                Thread.Sleep(SleepTime);
                ready = int.Parse(ReadINI("PATID", "READY", 2, "0", VddsFile));
            } while (ready != 1 && DateTime.Now - watch < Timeout);

            CheckTimeout("RequestThumbnailDescriptions", ready);

            var errorlevel = int.Parse(ReadINI("PATID", "ERRORLEVEL", 3, "0", VddsFile));
            if (errorlevel > 0)
            {
                CheckErrorLevel("PATID", "RequestThumbnailDescriptions", errorlevel);
            }

            return ReadImageDescriptions();
        }


        /// <summary>
        /// Exports one object per call (COUNT 1 and MMOID1) and returns the file path DBSWIN writes
        /// under MMOPATH. A missing key returns the single-space default instead.
        /// </summary>
        public static string RequestPatientImage(string guid)
        {
            WriteINI("MMOIDS", "PVS", "SMARTIMAGE");
            WriteINI("MMOIDS", "COUNT", "1");
            WriteINI("MMOIDS", "MMOID1", guid);
            // OUTPUT:
            WriteINI("MMOIDS", "READY", "0");
            WriteINI("MMOIDS", "ERRORLEVEL", "0");
            WriteINI("MMOIDS", "ERRORTEXT", "An error has occurred");

            RunVdds("MMOEXPORT");

            int value;
            var watch = DateTime.Now;
            do
            {
                Thread.Sleep(SleepTime);
                value = int.Parse(ReadINI("MMOIDS", "READY", 2, "0", VddsFile));
            } while (value != 1 && DateTime.Now - watch < Timeout);

            CheckTimeout("RequestPatientImage", value);

            var errorlevel = int.Parse(ReadINI("MMOIDS", "ERRORLEVEL", 3, "0", VddsFile));
            if (errorlevel > 0)
            {
                CheckErrorLevel("MMOIDS", "RequestPatientImage", errorlevel);
            }

            return ReadINI("MMOPATH", "MMOID1", 260, " ", VddsFile);
        }


        /// <summary>
        /// Starts the viewer registered as MMOVIEW in VDDS_MMI.INI with the guid as its argument.
        /// It uses no exchange file and does not wait.
        /// </summary>
        public static void OpenImage(string guid)
        {
            Process.Start(ReadINI(@"DUERR_DBSWIN", "MMOVIEW", 260, "", "C:\\Windows\\VDDS_MMI.INI"), guid);
        }

        /// <summary>
        /// Example: TypeNR 3 with teeth gives Radiograph and without teeth gives CameraPhoto, and
        /// TypeNR 7 gives Notes or Document in the same way. Values without a case throw
        /// ArgumentOutOfRangeException, which is why Connector skips the other TypeNR values before
        /// calling.
        /// </summary>
        public static AssetCategory DBSWINTypeToCategory(int typeNR, bool hasTeeth)
        {
            switch (typeNR)
            {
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
                    return hasTeeth ? AssetCategory.Radiograph : AssetCategory.CameraPhoto;

                case 6:
                case 7:
                case 8:
                case 9:
                    return hasTeeth ? AssetCategory.Notes : AssetCategory.Document;
                    
                case 33:
                    return AssetCategory.Consent;

                case 34:
                    return AssetCategory.Other;

                case 23:
                    return AssetCategory.ThreeD;

                default:
                    throw new ArgumentOutOfRangeException($"Unknown typeNR: {typeNR}");
            }
        }

        /// <summary>
        /// Accepts one form at a time, testing for a range first. "11-13" gives [11,12,13]. "13-11"
        /// gives an empty array, because the length is clamped to 0 and the loop never runs.
        /// "31,31" keeps both entries. A mixed value such as "11-13,21" splits into "11" and
        /// "13,21", and int.Parse throws FormatException.
        /// </summary>
        public static int[] ParseToothNumbers(string toothNumbers)
        {
            // Test for range ("11-35")
            if (toothNumbers.Contains("-"))
            { 
                var toothNumbersParts = toothNumbers.Split('-');
                var first = int.Parse(toothNumbersParts[0]);
                var last = int.Parse(toothNumbersParts[1]);

                var result = new int[Math.Max(0, last - first + 1)];
                for (var number = first; number <= last; ++number)
                {
                    result[number - first] = number;
                }

                return result;
            }

            // Test for list ("11,13,23,31,31,33")
            if (toothNumbers.Contains(","))
            {
                var toothNumbersParts = toothNumbers.Split(',');

                var result = new int[toothNumbersParts.Length];
                for (var i = 0; i < toothNumbersParts.Length; ++i)
                {
                    result[i] = int.Parse(toothNumbersParts[i]);
                }

                return result;
            }

            // "0" is also the default that ReadImageDescriptions passes for a missing TEETH key,
            // so missing teeth read as none.
            if (toothNumbers.Equals("0") || toothNumbers.Equals(string.Empty))
            {
                return new int[] { };
            }

            // Single value
            return new int[] { int.Parse(toothNumbers) };
        }

        /// <summary>
        /// Reads the results DBSWIN left for the last listing: COUNT in section MMOS, then the
        /// 1-based sections MMO1 to MMOn, stored into a 0-based array.
        /// </summary>
        private static DBSWINImage[] ReadImageDescriptions()
        {
            // A buffer of 5 returns at most four digits, so counts up to 9999 are read correctly.
            var numberOfMMOs = int.Parse(ReadINI("MMOS", "COUNT", 5, "0", VddsFile));
            var imageDescriptions = new DBSWINImage[numberOfMMOs];

            for (var i = 0; i < numberOfMMOs; ++i)
            {
                var mmoIndex = i + 1;

                imageDescriptions[i] = new DBSWINImage();
                imageDescriptions[i].Guid = ReadINI($"MMO{mmoIndex}", "MMOID", 200, "0", VddsFile);
                imageDescriptions[i].Type = ReadINI($"MMO{mmoIndex}", "TYPE", 15, "0", VddsFile);
                imageDescriptions[i].TypeNR = int.Parse(ReadINI($"MMO{mmoIndex}", "TYPENR", 3, "0", VddsFile));
                imageDescriptions[i].ToothNumbers = ReadINI($"MMO{mmoIndex}", "TEETH", 96, "0", VddsFile);

                // DATE (yyyyMMdd) and TIME (HH:mm) are joined with ':' to match the ParseExact
                // pattern, read as local time and stored as UTC. A missing key leaves the default
                // "0", and the parse throws FormatException, which fails the whole listing.
                var dateTime = ReadINI($"MMO{mmoIndex}", "DATE", 10, "0", VddsFile) + ":" + ReadINI($"MMO{mmoIndex}", "TIME", 8, "0", VddsFile);

                imageDescriptions[i].Date = DateTime.ParseExact(dateTime, "yyyyMMdd:HH:mm",
                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal)
                    .ToUniversalTime();

                imageDescriptions[i].Path = ReadINI($"MMO{mmoIndex}", "THUMBNAIL", 300, "0", VddsFile);
            }

            return imageDescriptions;
        }

        /// <summary>
        /// The module path comes from the key named by module in the DUERR_DBSWIN section of
        /// VDDS_MMI.INI. The exchange file is passed in quotes so a temp path with spaces stays one
        /// argument. The process is not waited on; the caller's READY poll does the waiting.
        /// </summary>
        private static void RunVdds(string module)
        {
            var vddsModuleFilePath = ReadINI("DUERR_DBSWIN", module, 260, "", @"C:\Windows\VDDS_MMI.INI");

            var startInfo = new ProcessStartInfo();
            startInfo.FileName = vddsModuleFilePath;
            startInfo.Arguments = "\"" + VddsFile + "\"";
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;

            Connector.Logger.LogInfo($"Running VDDS {vddsModuleFilePath} at: {VddsFile}");

            Process.Start(startInfo);
        }

        /// <summary>
        /// ready is the last polled value, so anything other than 1 means the poll loop ended on
        /// the timeout.
        /// </summary>
        private static void CheckTimeout(string functionName, int ready)
        {
            if (ready == 1)
            {
                // All good
                return;
            }

            var errorMessage = $"{functionName} timed out.";
            Connector.Logger.LogError(errorMessage);
            throw new Exception(errorMessage);
        }

        /// <summary>
        /// The caller preset ERRORTEXT, so when DBSWIN leaves it untouched, the message carries
        /// that placeholder text.
        /// </summary>
        private static void CheckErrorLevel(string section, string functionName, int errorLevel)
        {
            var errortext = ReadINI(section, "ERRORTEXT", 256, "", VddsFile);
            var errorMessage = $"VDDS {functionName} returned {errorLevel}, {errortext}";
            Connector.Logger.LogInfo(errorMessage);
            throw new Exception(errorMessage);
        }

        /// <summary>
        /// Writes one key, creating the file and section if they do not exist. A false return
        /// becomes a Win32Exception built from the last Win32 error code.
        /// </summary>
        private static void WriteINI(string section, string key, string value)
        {
            bool success = Kernel32.WritePrivateProfileString(section, key, value, VddsFile);
            if (!success)
            {
                var errorInfo = new Win32Exception(Marshal.GetLastWin32Error());
                throw errorInfo;
            }
        }

        /// <summary>
        /// maxLength is the buffer size including the terminating null, so at most maxLength-1
        /// characters come back. Only the text before the first null character is kept.
        /// </summary>
        private static string ReadINI(string section, string key, uint maxLength, string defaultValue, string fileName)
        {
            var stringBuilder = new StringBuilder((int)maxLength);
            Kernel32.GetPrivateProfileString(section, key, defaultValue, stringBuilder, maxLength, fileName);
            return stringBuilder.ToString().Split('\0')[0];
        }
    }
}
