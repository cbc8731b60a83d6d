/*
 * Holds static helpers for reports. They format money and dates and build the images and tmp
 * folder paths under the path from RegFuncs, creating missing folders. They also name, clear and
 * copy temp image files, mask private phone numbers, and pad empty cells. The file-system helpers
 * catch exceptions, log them to the console and return an empty path, a partial path or false.
 */
using System;
using System.IO;
using Rallato.Common.Reports.TxPlanner;
using Rallato.Shared.Nondb;

namespace Rallato.ReportBase
{
    public class Utilities
    {
        public Utilities() { }

        public static string GetMoneyString(decimal money)
        {
            return GetMoneyString(money, false);
        }

        /// <summary>
        /// Rounds to two places with decimal.Round, which rounds midpoints to even. It then pads
        /// the string to two decimals: 5 becomes "5.00" and 5.5 becomes "5.50".
        /// </summary>
        public static string GetMoneyString(decimal money, bool useCommas)
        {
            string str = string.Empty;

            str = decimal.Round(money, 2).ToString();

            if (str.LastIndexOf('.') < 0) str += ".00";
            // After the ".00" step, a value that has no point yet becomes at least four
            // characters, and the length check keeps the Length - 2 index valid.
            if (str.Length > 2)
                if (str[str.Length - 2] == '.') str += "0";

            //we only want the commas for screen display.
            if (useCommas)
            {
                string moneyString = str;
                int i = 0;
                int trimDigits = 1;
                if (money < 0)
                    trimDigits = 2;
                // Starts six characters from the end, past ".dd" and three digits, and steps left
                // by three. "1234567.89" becomes "1,234,567.89". For negatives trimDigits is 2, so
                // no comma follows the minus sign: "-123456.00" becomes "-123,456.00".
                for (i = (moneyString.Length - 6); i >= trimDigits; i -= 3)
                {
                    moneyString = moneyString.Insert(i, ",");
                }
                str = moneyString;
            }
            return str;
        }

        /// <summary>
        /// Formats as MM/dd/yyyy only for years 1800 through 4999, since 9999 / 2 in integer
        /// division is 4999. Other dates, such as DateTime.MinValue, give an empty string.
        /// </summary>
        public static string GetDateString(DateTime date)
        {
            string dateString = string.Empty;

            if (date.Year >= 1800 && date.Year <= DateTime.MaxValue.Year / 2)
            {
                dateString = DateUtilities.DateToString(date, "MM/dd/yyyy"); 
            }
            else
            {
                dateString = string.Empty;
            }

            return dateString;
        }

        /// <summary>
        /// Returns the images path with \tmp appended, creating the folder. If creation throws, the
        /// error is logged and the path is still returned.
        /// </summary>
        public static string GetTmpPath()
        {
            string sTmpPath = string.Empty;

            try
            {
                sTmpPath = GetImagePath() + "\\tmp";
                CreateFolder(sTmpPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return sTmpPath;
        }

        /// <summary>
        /// "Print\Data\images" is appended straight to the RegFuncs path with no separator. The
        /// result is only well formed if that path ends in a backslash.
        /// </summary>
        public static string GetImagePath()
        {
            string sPath = string.Empty;

            try
            {
                sPath = RegFuncs.GetPelneroExePath();
                sPath += "Print\\Data\\images";
                CreateFolder(sPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return sPath;
        }

        /// <summary>
        /// Creates missing parent folders first by recursion, which stops at the first ancestor
        /// that exists. Returns true whether the folder existed or was created; exceptions pass to
        /// the caller.
        /// </summary>
        public static bool CreateFolder(string folderName)
        {
            bool returnVal = Directory.Exists(folderName);

            if (!returnVal)
            {
                string sFolderName = folderName;
                // The trailing separator is trimmed so LastIndexOf finds the parent boundary, for
                // example "C:\a\b\" gives the parent "C:\a".
                sFolderName = sFolderName.TrimEnd(Path.DirectorySeparatorChar);

                int lastLevelPos = sFolderName.LastIndexOf(Path.DirectorySeparatorChar);
                CreateFolder(sFolderName.Substring(0, lastLevelPos));
                Directory.CreateDirectory(sFolderName);
                returnVal = true;
            }

            return returnVal;
        }

        /// <summary>
        /// Builds "TmpImage" plus the count, a yyMMddHHmmss timestamp, a dot and the extension, so
        /// the extension is passed without its dot. Two calls in the same second give different
        /// names only if their counts differ.
        /// </summary>
        public static string GetUniqueFileName(int imageFileCount, string extention)
        {
            string baseName = DateTime.Now.ToString("yyMMddHHmmss");

            return string.Format("TmpImage{0}{1}.", imageFileCount, baseName) + extention;
        }

        /// <summary>
        /// Makes sure tmp exists under the images path and deletes the files in it, but not its
        /// subfolders. The first exception stops the deletion and is logged.
        /// </summary>
        public static void PrepareTempFolder()
        {
            string sPath = GetImagePath();
            DirectoryInfo dirInfo = new DirectoryInfo(sPath);

            try
            {
                dirInfo.CreateSubdirectory("tmp");

                DirectoryInfo tmpDirInfo = new DirectoryInfo(sPath + "\\tmp");

                foreach (FileInfo fInfo in tmpDirInfo.GetFiles())
                {
                    fInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Bit 1 of PrivacyFlags marks the number private: flags 3 give "[PRIVATE]", and flags 2
        /// give the number unchanged.
        /// </summary>
        public static string CheckForPrivatePhone(byte PrivacyFlags, string sPhoneNumber)
        {
            string temp = sPhoneNumber;
            if ((PrivacyFlags & 1) == 1) { temp = "[PRIVATE]"; }
            return temp;
        }

        /// <summary>
        /// Copies the file into the tmp folder, overwriting any file of the same name. Any
        /// exception is logged and gives false.
        /// </summary>
        public static bool CopyFileToXMLTempPath(string fileToCopy, string newFileName)
        {
            try
            {
                string tempPath = GetTmpPath();
                FileInfo fInfo = new FileInfo(fileToCopy);
                string newPath = tempPath + "\\" + newFileName;
                fInfo.CopyTo(newPath, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }

        public static string PaddedReportString(string inputString)
        {
            // This method takes an input string, and pads it with a 
            // non-breaking space character if the string is empty.
            // This fixes an issue that can appear with tabular data columns
            // -- it is also useful if we wish to hit an insertion point element 
            // for later replacement if this input is empty.

            string outputString;
            if (inputString.Length > 0)
            {
                outputString = inputString;
            }
            else
            {
                outputString = "\u00A0"; // a non-breaking space
            }
            return outputString;
        }

    }//end Utilities 
} //end namespace Rallato.ReportBase
