/*
 * Turns fee schedule data into delimited text for a file or the clipboard, and turns a user-chosen
 * CSV file into an AutoFeeChangeSettings object. Each export writes a dated title line, a line
 * naming the selected schedules and a column heading line, appends the rows the view model
 * formats, then sends the text to its destination. Import loads the CSV into a DataTable, asks the
 * user in a dialog for the first data row and the procedure and fee columns, then matches
 * procedure codes to ids and records each fee with its office-fee flag. Errors are shown in
 * message boxes, and failed or cancelled imports return null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.PORep.Finance;
using Rallato.PORep.ViewModels;
using System.IO;
using System.Text;
using FeeSchedule.Forms;

namespace FeeSchedule
{
    public static class ImporterExporter
    {
        /// <summary>
        /// Marker prefixes for cells of an import data header; LocateHeaderRow searches rows for
        /// the procedure one.
        /// </summary>
        private const string ProcedureColumnHeader = "PROCEDURE_COLUMN:";
        private const string FeeColumnHeader = "FEE_COLUMN:";
        private const string LabFeeColumnHeader = "LABFEE_COLUMN:";
        private const string LabFeeMaterialColumnHeader = "LABMATERIAL_COLUMN:";

        public static void ExportFSCompare(ICompareFeeScheduleViewModel viewModel, ExportType type)
        {
            StringBuilder outText = new StringBuilder();
            // Clipboard text is tab-separated and file text comma-separated; the same delimiter
            // goes to the column line and to the report rows.
            string delimter = GetDelimter(type == ExportType.Clipboard ? ExportDelimiter.Tab : ExportDelimiter.Comma);
            outText.AppendLine(string.Format(m_FSExportDateHeader, m_FSComparisonHeader));
            // The two names are joined by a comma inside a single quoted field whatever the
            // delimiter is.
            outText.AppendLine(BuildOrigNewFSHeader(viewModel.OriginalFeeName, viewModel.NewFeeName));
            outText.AppendLine(BuildOrigNewFSColumnLine(viewModel.OriginalFeeName, viewModel.NewFeeName, delimter));
            outText.Append(viewModel.FeeScheduleCompareReport(delimter));
            WriteOutput(type, outText.ToString());
        }

        private static void WriteOutput(ExportType type, string outText)
        {
            // Any other ExportType value writes nothing.
            switch (type)
            {
                case ExportType.File:
                    CreateCSVFile(outText);
                    break;
                case ExportType.Clipboard:
                    SetClipboardText(outText);
                    break;
                default:
                    break;
            }
        }
        
        private static string GetDelimter(ExportDelimiter type)
        {
            switch (type)
            {
                case ExportDelimiter.Tab:
                    return "\t";
                default:
                    return ",";
            }
        }

        private static void SetClipboardText(string text)
        {
            // Clipboard access needs a single-threaded apartment thread, so the call is run
            // through ThreadHelper.
            ThreadHelper.RunInSTAThread(() => Clipboard.SetText(text));
        }

        public static void ExportFSGroup(IFeeScheduleListViewModel viewModel, List<int> selectedFeeSchedules, string exportFileName = null)
        {
            StringBuilder outText = new StringBuilder();
            string delimiter = ",";
            // An empty argument leaves a space before the closing quote of the title line.
            outText.AppendLine(string.Format(m_FSExportDateHeader, ""));
            outText.AppendLine(BuildGroupFSHeader(viewModel.GetFeeScheduleNames(selectedFeeSchedules)));
            outText.AppendLine(BuildGroupFSColumnLine(viewModel.GetFeeScheduleNames(selectedFeeSchedules), delimiter));
            outText.Append(viewModel.FeeScheduleReport(selectedFeeSchedules, delimiter));
            // No file name means the user is asked for a file in a dialog.
            CreateCSVFile(outText.ToString(), exportFileName);
        }

        private static string BuildOrigNewFSHeader(string origName, string newName)
        {
            return "\"Selected Fee Schedules: " + origName + "," + newName + "\"";
        }

        private static string BuildImportDataHeader(int feeExportCount, string delimiter)
        {
            // Example: feeExportCount 2 and delimiter "," give "PROCEDURE_COLUMN:1" and
            // "FEE_COLUMN:4,5" as two quoted fields; fee columns are numbered from 4.
            string headerText = "\"" + ProcedureColumnHeader + "1\"" + delimiter + "\"" + FeeColumnHeader;
            for (int i = 4; i < (4 + feeExportCount); i++)
            {
                headerText += i.ToString() + ",";
            }
            headerText = headerText.TrimEnd(',');
            headerText += "\"";
            return headerText;
        }

        private static string BuildGroupFSHeader(List<string> feeScheduleNames)
        {
            string headerText = "\"Selected Fee Schedules: ";
            foreach (string nm in feeScheduleNames)
            {
                headerText += nm + ",";
            }
            headerText = headerText.TrimEnd(',');
            headerText += "\"";
            return headerText;
        }

        private static string BuildOrigNewFSColumnLine(string origName, string newName, string delimiter)
        {
            string feeField1 = "Fee #1(" + origName + ")";
            string feeField2 = "Fee #2(" + newName + ")";
            string colText = string.Empty;
            // These three leading columns match the order of the first three fields the compare
            // report writes for each row.
            colText = "Procedure Code" + delimiter + "Abbrev Description" + delimiter + "Description";
            return colText + delimiter + feeField1 + delimiter + feeField2 + delimiter + "Difference";
        }

        private static string BuildGroupFSColumnLine(List<string> feeScheduleNames, string delimiter)
        {
            string colText = "Procedure Code" + delimiter + "Abbrev Description" + delimiter + "Description" + delimiter;
            foreach (string name in feeScheduleNames)
            {
                colText += name + delimiter;
            }
            // Example: names "A" and "B" with "," give "Procedure Code,Abbrev
            // Description,Description,A,B"; with no names the comma after Description is trimmed
            // too.
            return colText.TrimEnd(delimiter[0]);
        }

        private static void CreateCSVFile(string textToFile, string exportFilename = null)
        {
            try
            {
                FileInfo saveFile = null;
                // If the user cancels the dialog, saveFile stays null and nothing is written or
                // reported.
                if (exportFilename == null)
                {
                    FileDialogResult result = ImportExportDialogHelper.SelectExportFile();
                    if (result.ReturnValue == DialogResult.OK)
                    {
                        saveFile = result.File;
                    }
                }
                else
                {
                    saveFile = new FileInfo(exportFilename);
                }
                if (saveFile != null)
                {
                    if (saveFile.Exists)
                        saveFile.Delete();
                    using (StreamWriter outFile = saveFile.CreateText())
                    {
                        outFile.Write(textToFile);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a file held open by another program, is shown and logged
                // but not rethrown, so callers cannot tell the export failed.
                MessageBox.Show(
                    "An error occured exporting: "
                    + e.Message
                    + "\nEnsure the file is not open by another program and try again.",
                    "Fee Schedule Maintenance",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                Console.WriteLine("An unknown error occured while exporting data: " + e.Message);
            }
        }

        public static AutoFeeChangeSettings ImportFromFile(string file)
        {
            // A missing file, like a cancelled dialog, ends in the null return at the bottom
            // without a message.
            if (File.Exists(file))
            {
                try
                {
                    DataTable dt = CSVReader.GetData(file);
                    FeeScheduleImportManual userConfig = new FeeScheduleImportManual();
                    userConfig.SetDataSource(dt);
                    if (DialogResult.OK == userConfig.ShowDialog())
                    {
                        int feeDataRow;
                        int adaColNum;
                        int feeColNum;
                        bool parseFail = false;
                        // All three entries are parsed before any is used, so one message covers
                        // any mix of bad entries.
                        if (!int.TryParse(userConfig.FirstDataRow, out feeDataRow))
                        {
                            parseFail = true;
                        }
                        // Column ids in the form "F" plus a number lose the leading F: "F3"
                        // becomes 3, and the call below passes 2 because ItemArray indexes start
                        // at 0.
                        if (!int.TryParse(userConfig.ProcColID.TrimStart('F'), out adaColNum))
                        {
                            parseFail = true;
                        }
                        if (!int.TryParse(userConfig.FeeColID.TrimStart('F'), out feeColNum))
                        {
                            parseFail = true;
                        }
                        if (parseFail)
                        {
                            MessageBox.Show(
                                "There was an error reading the import data: Not enough info provided",
                                "Fee Schedule Maintenance",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return null;
                        }
                        // The first data row is passed as entered and used as a zero-based index
                        // into dt.Rows.
                        AutoFeeChangeSettings feeSettings = CreateSettingsObject(adaColNum - 1, feeColNum - 1, feeDataRow, dt);
                        if(feeSettings != null)
                        { 
                            return feeSettings;
                        }
                        else
                        {
                            // Reached only when CreateSettingsObject caught an exception;
                            // execution then falls through to the null return.
                            MessageBox.Show(
                                "An error occured while parsing the import file: " + file,
                                "Fee Schedule Maintenance",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    MessageBox.Show(
                        "There was an error reading the file [" + file +  "]:\n\n" + e.Message,
                        "Fee Schedule Maintenance",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Console.WriteLine("User Parse CSV has failed: " + e.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the index of the first row with any cell containing the procedure marker, or the
        /// passed-in index when no row has it.
        /// </summary>
        private static int LocateHeaderRow(DataTable dt, int headerRowIndex)
        {
            bool foundHeader = false;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                foreach (object item in dt.Rows[i].ItemArray)
                {
                    if (item.ToString().Contains(ProcedureColumnHeader))
                    {
                        foundHeader = true;
                        headerRowIndex = i;
                        break;
                    }
                }
                if (foundHeader)
                {
                    break;
                }
            }
            return headerRowIndex;
        }

        private static AutoFeeChangeSettings CreateSettingsObject(int procColumn, int feeColumn, int firstRowIndex, DataTable dt)
        {
            AutoFeeChangeSettings feeSettings;
            try
            {
                feeSettings = new AutoFeeChangeSettings();
                // The three dictionaries come back untyped and are cast here; a cast failure lands
                // in the catch and yields null.
                Tuple<object, object, object> dicts = feeSettings.GetProcToADADict();
                var settingDicts = Tuple.Create((Dictionary<int, string>)dicts.Item1, (Dictionary<int, decimal>)dicts.Item2, (Dictionary<int, bool>)dicts.Item3);
                // Inverted so the code text read from the file can be looked up; cells are
                // upper-cased first, so only upper-case map keys can match.
                Dictionary<string, int> procADAToIDDict = BuildADAtoIDDict(settingDicts.Item1);
                Dictionary<int, decimal> feeImportDict = settingDicts.Item2;
                Dictionary<int, bool> officeImportDict = settingDicts.Item3;
                List<string> importedADACodes = new List<string>();

                for (int i = firstRowIndex; i < dt.Rows.Count; i++)
                {
                    if (i < dt.Rows.Count)
                    {
                        DataRow row = dt.Rows[i];
                        int rowCol_N = row.ItemArray.GetLength(0);
                        // Rows too short to hold both chosen columns are skipped rather than
                        // failing.
                        if (procColumn < rowCol_N && feeColumn < rowCol_N)
                        {
                            string myProc = row.ItemArray[procColumn].ToString().ToUpper();
                            if (myProc != "" && procADAToIDDict.ContainsKey(myProc))
                            {
                                var procID = procADAToIDDict[myProc];
                                decimal someFee;
                                var localCurr = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                                // Currency symbol characters are trimmed from both ends, so
                                // "$12.50" becomes "12.50"; decimal.TryParse also accepts group
                                // separators, so an exported "1,234.50" reads back as 1234.50.
                                var testFee = row.ItemArray[feeColumn].ToString().Trim(localCurr.ToCharArray());
                                // fee - straight up decimal value
                                if (decimal.TryParse(testFee, out someFee))
                                {
                                    // A code listed again later in the file overwrites the earlier
                                    // fee, and it then appears twice in importedADACodes.
                                    feeImportDict[procID] = someFee;
                                    officeImportDict[procID] = false;
                                    importedADACodes.Add(myProc);
                                }
                                // fee - marked with "*" denoting it was changed in the office fee schedule
                                else if (testFee.Contains("*") && decimal.TryParse(testFee.Replace("*", ""), out someFee))
                                {
                                    feeImportDict[procID] = someFee;
                                    officeImportDict[procID] = true;
                                    importedADACodes.Add(myProc);
                                }
                            }
                        }
                    }
                }
                feeSettings.SetImportDictionaries(feeImportDict, officeImportDict);
                // Only codes whose fee parsed are listed, in file order; ApplySettings then drops
                // every other row.
                feeSettings.ProcCodesInRange = importedADACodes;
                feeSettings.ImportedFromFile = true;
                return feeSettings;
            }
            catch (System.Exception e)
            {
                Console.WriteLine("Error Populating settings object: " + e.Message);
                feeSettings = null;
            }
            return feeSettings;
        }

        /// <summary>
        /// Example: {5: "D0120", 9: "D0120"} becomes {"D0120": 9} or {"D0120": 5}, as a later key
        /// overwrites an earlier one in enumeration order.
        /// </summary>
        private static Dictionary<string, int> BuildADAtoIDDict(Dictionary<int, string> procIDtoADADict)
        {
            Dictionary<string, int> procADAtoIDDict = new Dictionary<string, int>();
            foreach (int procID in procIDtoADADict.Keys)
            {
                procADAtoIDDict[procIDtoADADict[procID]] = procID;
            }
            return procADAtoIDDict;
        }

        /// <summary>
        /// Built once when the class is first used, so a session that stays open past midnight
        /// keeps the earlier date in its export titles.
        /// </summary>
        private static string m_FSExportDateHeader = "\"Pelnero Fee Schedule Export - " + System.DateTime.Today.ToLongDateString() + " {0}\"";
        private static string m_FSComparisonHeader = "Comparison";
    }
}
