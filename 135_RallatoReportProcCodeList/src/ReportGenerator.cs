using System;
using System.Linq;
using Rallato.Persist;
using System.Collections.Generic;
using System.Text;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;

namespace Rallato.Report.ProcCodeList
{
    public class ReportGenerator
    {
        private readonly DateTime _reportDate;
        private readonly string _procCodeStart;
        private readonly string _procCodeEnd;
        private readonly bool _listDiagnostic;
        private readonly bool _listAMA;
        private readonly BasicRallatoDao _dao;
        /// <summary>
        /// BuildProcedureLine clears this builder on entry and returns it, so PopulateTable must
        /// append its contents before the next row overwrites it.
        /// </summary>
        private readonly StringBuilder _returnValueBuildProcedureLine = new StringBuilder(5000);
        /// <summary>
        /// Holds the cross-code block for the current procedure; it is appended into the
        /// procedure-row builder before it is cleared for the next procedure.
        /// </summary>
        private readonly StringBuilder _returnValueBuildCrossCodeLines = new StringBuilder(5000);
        /// <summary>
        /// Holds the rows of the nested cross-code table; BuildCrossCodeLines interpolates it into
        /// a string at once, which copies the text before the next call clears it.
        /// </summary>
        private readonly StringBuilder _returnValuePopulateCrossCodeTable = new StringBuilder(5000);
        public ReportGenerator(ProcCodeListSettings mySettings)
        {
            // Opens a fresh connection for this generator; all report queries go through this DAO.
            _dao = new BasicRallatoDao(Manager.GetNewConnection());
            _reportDate = mySettings.ReportDate;
            _procCodeStart = mySettings.FromCode;
            _procCodeEnd = mySettings.ToCode;
            _listDiagnostic = mySettings.ListDiagnostic;
            _listAMA = mySettings.ListAMA;
        }
        //======================================//
        private string GetPracticeName()
        //======================================//
        // GetPracticeName
        {
            // Read from RallatoSysCache rather than through _dao.
            return RallatoSysCache.Practice.Title;
        }
        //======================================//
        public bool Generate(out object data)
        //======================================//
        {
            // The print rules pin the footer to the bottom of the page and set page margins. thead
            // and tfoot display as header and footer groups, so a browser can repeat the column
            // headings on each printed page.
            var css = @"<meta http-equiv=""X-UA-Compatible"" content=""IE=edge"">" +
                      "<html>" +
                      "<head>" +
                      "<style>" +
                      "body {font-size: 8pt;}" +
                      "@media print {" +
                        "h1 {" +
                            "line-height: 0;" +
                            "font-family: sans-serif;" +
                            "font-size: 16pt;" +
                            "padding: 2px;" +
                        "}" +
                        " footer {" +
                            "position: fixed;" +
                            "bottom: 0;" +
                            "padding:8px;" +
                        "}" +
                        "body{" +
                            "margin: 0mm 13mm 13mm 13mm;" +
                        "}" +
                      "}" +
                      "h1   " +
                      "{" +
                      "line-height: 0;" +
                      "font-family: sans-serif;" +
                      "font-size: 16pt;" +
                      "padding: 2px;" +
                      "}" +
                      "h2   " +
                      "{" +
                      "line-height: 0;" +
                      "font-family: sans-serif;" +
                      "font-size: 12pt;" +
                      "padding: 2px;" +
                      "}" +
                      "h4   " +
                      "{" +
                      "line-height: 0;" +
                      "font-family: sans-serif;" +
                      "font-size: 10pt;" +
                      "padding: 2px;" +
                      "}" +
                      "h5   " +
                      "{" +
                      "line-height: 0;" +
                      "font-family: sans-serif;" +
                      "font-size: 6pt;" +
                      "}" +
                      ".proc_table {" +
                      "box-decoration-break: clone;" +
                      " width:100%;" +
                      " border-collapse: separate;" +
                      "page-break-inside: auto;" +
                      "border: 2px solid rgb(200, 200, 200);" +
                      "letter-spacing: 1px;" +
                      "font-family: sans-serif;" +
                      "font-size: 6pt;" +
                      "table {" +
                        "border:solid #000;" +
                        "border-width:1px 0 0 1px;" +
                        "}" +
                      "}" +
                      ".proc_table th {" +
                      "border: 1px solid rgb(190, 190, 190);" +
                      "padding: 1px;" +
                      "text-align: left;" +
                      "}" +
                      ".proc_table td {" +
                      "text-align: left;" +
                      "}" +
                      ".xcode_table {" +
                      "box-decoration-break: clone;" +
                      " width:100%;" +
                      "page-break-inside:auto collapse;" +
                      "letter-spacing: 1px;" +
                      "font-family: sans-serif;" +
                      "font-size: 6pt;" +
                      "}" +
                      ".xcode_table th {" +
                      "border: 1px solid rgb(190, 190, 190);" +
                      "padding: 1px;" +
                      "text-align: left;" +
                      "padding-left: 20px;" +
                      "}" +
                      ".xcode_table tr {" +
                      "page-break-inside: avoid;" +
                      "page-break-after: auto;" +
                      "}" +
                      ".xcode_table td {" +
                      "page-break-inside:avoid; page-break-after:auto; text-align: left;" +
                      "padding-left: 20px;" +
                      "}" +
                      ".alnright {" +
                      "text-align: right;" +
                      "padding-right: 10px;" +
                      "}" +
                      "thead { display: table-header-group;}" +
                      " tfoot { display: table-footer-group;}" +
                      "</style>" +
                      "</head>" +
                      "<body>";
            
            // Returns true once building completes. A failure while loading procedures propagates
            // as an exception, while a failure in one row's cross codes is handled inside
            // BuildProcedureLine.
            data = string.Concat(css, BuildHeader(), BuildTable(), BuildFooter(), "</html></body>");
            return true;
        }
        //======================================//
        private string BuildHeader()
        //======================================//
        {
            // The literal '<ALL>' marks an open end of the range, and the branches differ only in
            // the range line under the practice name. For example, From '<ALL>' with To 'D2999'
            // adds 'Codes <ALL> - D2999'.
            if (_procCodeStart.Equals("<ALL>") && _procCodeEnd.Equals("<ALL>"))
            {
                return $@"<center><h1>PROCEDURE CODE LIST</h1><h2>{GetPracticeName()}</h2></center><h4>Date: {_reportDate.Date:MM/dd/yyyy}</h4>";
            }
            else if (_procCodeStart.Equals("<ALL>"))
            {
                return      $@"<center><h1>Procedure Code List</h1><h2>{GetPracticeName()}</h2>" +
                            $@"<h2>Codes &ltALL&gt - {_procCodeEnd}</h2></center><h4>Date: {_reportDate.Date:MM/dd/yyyy}</h4>";
            }
            else if (_procCodeEnd.Equals("<ALL>"))
            {
                return $@"<center><h1>Procedure Code List</h1><h2>{GetPracticeName()}</h2>" +
                       $@"<h2>Codes {_procCodeStart} - &ltALL&gt</h2></center><h4>Date: {_reportDate.Date:MM/dd/yyyy}</h4>";
            }
            else
            {
                return $@"<center><h1>Procedure Code List</h1><h2>{GetPracticeName()}</h2>" +
                       $@"<h2>Codes {_procCodeStart} - {_procCodeEnd}</h2></center><h4>Date: {_reportDate.Date:MM/dd/yyyy}</h4>";
            }
        }
        //======================================//
        private string BuildFooter()
        //======================================//
        {
            return "<footer>" +
                        "<tr>" +
                            @"<td><center><h5>" +
                                "Current Dental Terminology (CDT) Copyright(C)  American Dental Association (ADA). All rights reserved.</center></h5></td>" +
                        "</tr>" +
                    "</footer>";
        }
        //======================================//
        private string BuildTable()
        //======================================//
        {
            // The rows from PopulateTable are interpolated after the header cells, so all
            // procedure queries run before this string is formed.
            string tableData = $@"
                <table class=""proc_table"">
                  <thead>
                  <tr>
                    <th>CODE</th>
                    <th>DESCRIPTION</th> 
                    <th>ABBREV DESC</th>
                    <th>CODE 3</th>
                    <th>CODE 4</th>
                    <th>CODE 5</th>
                    <th>TIME</th>
                    <th>APPT Type</th>
                    <th>PAINT TYPE</th>
                    <th>TREAT.</th>
                    <th>INS?</th>
                    {PopulateTable()}
                  </tr>
                  </thead>
                </table>";

            return tableData;
        }
        //======================================//
        private string PopulateTable()
        //======================================//
        {
            // Pre-sized to 500000 characters to limit reallocations while every row is appended.
            var sb = new StringBuilder(500000);
            List<ProcCodeListRecord> list;

            // Each branch loads every procedure row and filters in memory with ordinal comparison,
            // and a bound equal to a code is included. So 'D0120' to 'D0999' keeps 'D0150': it
            // sorts above 'D0120' at the fourth character and below 'D0999' at the third. An open
            // start uses '0' as the lower bound and an open end uses 'z' as the upper bound, so in
            // those cases codes ordering below '0' or above 'z' are left out.
            if (_procCodeStart.Equals("<ALL>") && _procCodeEnd.Equals("<ALL>"))
            {
                list = _dao.LoadAll<ProcCodeListRecord>().ToList();
            }
            else if (_procCodeStart.Equals("<ALL>") && !_procCodeEnd.Equals("<ALL>"))
            {
                list = _dao.LoadAll<ProcCodeListRecord>().Where(x => string.Compare(x.ADACode, "0", StringComparison.Ordinal) >= 0 &&
                                                                     string.Compare(x.ADACode, _procCodeEnd, StringComparison.Ordinal) <= 0).ToList();
            }
            else if (!_procCodeStart.Equals("<ALL>") && _procCodeEnd.Equals("<ALL>"))
            {
                list = _dao.LoadAll<ProcCodeListRecord>().Where(x =>
                    string.Compare(x.ADACode, _procCodeStart, StringComparison.Ordinal) >= 0 &&
                    string.Compare(x.ADACode, "z", StringComparison.Ordinal) <= 0).ToList();
            }
            else
            {
                list =  _dao.LoadAll<ProcCodeListRecord>().Where(x => 
                    (string.Compare(x.ADACode, _procCodeStart, StringComparison.Ordinal) >= 0 && string.Compare(x.ADACode, _procCodeEnd, StringComparison.Ordinal) <= 0)).ToList();
            }

            // Cross-code tables are loaded once for the whole report, and only when their option
            // is on. A disabled list stays null and is never read, because BuildCrossCodeLines
            // checks the same flags first.
            var diagCodeList = _listDiagnostic ? _dao.LoadAll<DiagxCodeListRecord>() : null;
            var medxCodeList = _listAMA ? _dao.LoadAll<MedxCodeListRecord>() : null;
            
            foreach (var record in list)
            {
                // Appending at once matters: the returned builder is the shared field that the
                // next call clears.
                sb.Append(BuildProcedureLine(record, diagCodeList, medxCodeList));
            }

            return sb.ToString();
        }
        
        //======================================//
        private StringBuilder BuildProcedureLine(ProcCodeListRecord r, List<DiagxCodeListRecord> diagList, List<MedxCodeListRecord> medList)
        //======================================//
        {
            // Right-aligns the minute length through the alnright class.
            string lineDataOpen = @"<td class=""alnright"">";

            _returnValueBuildProcedureLine.Clear();
            
            _returnValueBuildProcedureLine.Append(
                "<tr>" +
                $@"<td>{r.ADACode}</td>" +
                $@"<td>{r.Description}</td>" +
                $@"<td>{r.AbbrevDesc}</td>" +
                $@"<td>{r.AltCode1}</td>" +
                $@"<td>{r.AltCode2}</td>" +
                $@"<td>{r.AltCode3}</td>" +
                $@"{lineDataOpen}{r.MinuteLength}</td>" +
                $@"<td>{r.ApptType}</td>" +
                $@"<td>{r.PaintType}</td>" +
                $@"<td>{r.TreatmentArea}</td>" +
                $@"<td>{r.Billable}</td>" +
                $@"</tr>");

            try
            {
                // Skips the cross-code lookup when neither list is requested.
                if (_listDiagnostic || _listAMA)
                {
                    _returnValueBuildProcedureLine.Append(BuildCrossCodeLines(r, diagList, medList));
                }

                return _returnValueBuildProcedureLine;
            }
            catch (Exception e)
            {
                // A failure while building cross codes is logged to the console. The method then
                // returns a new builder with only the code and an **Error** cell, so this
                // procedure's built row is dropped rather than the whole report failing.
                Console.WriteLine(@"Error building procedure line : " + e.Message);
                return new StringBuilder($@"<td>{r.ADACode}</td><td>**Error**</td>");
            }
        }

        //======================================//
        private StringBuilder BuildCrossCodeLines(ProcCodeListRecord r, List<DiagxCodeListRecord> diagList, List<MedxCodeListRecord> medList)
        //======================================//
        {
            List<DiagxCodeListRecord> dList = null;
            List<MedxCodeListRecord> mList = null;
            var hasDiag = false;
            var hasMed = false;
            
            // Cleared for each procedure because the builder is a shared field.
            _returnValueBuildCrossCodeLines.Clear();

            if (_listDiagnostic)
            {
                // Matches by exact, case-sensitive equality on the procedure code; with no matches
                // the flag stays false.
                dList = diagList.Where(x => x.AdaCode == r.ADACode).ToList();
                if (dList.Count > 0) hasDiag = true;
            }

            if (_listAMA)
            {
                mList = medList.Where(x => x.AdaCode == r.ADACode).ToList();
                if (mList.Count > 0) hasMed = true;
            }

            // The nested table is written only when a requested list has matches; a procedure
            // without any gets no extra row.
            if ((_listDiagnostic && hasDiag) || (_listAMA && hasMed))
            {
                _returnValueBuildCrossCodeLines.Append(@"<tr><td colspan=""100 %"">");

                // Both column headings are written even when only one list is requested or
                // matched; the other side's cells are then blank or absent.
                var line = $@"                
                <table class=""xcode_table"">
                  <tr>
                    <th colspan=""3"">CROSS CODED DIAGNOSTIC CODES</th>
                     <th colspan=""2"">CROSS CODED AMA CPT CODES</th>                    
                    {PopulateCrossCodeTable(hasDiag, dList, hasMed, mList)}
                  </tr>
                </table>";

                _returnValueBuildCrossCodeLines.Append(line);

                _returnValueBuildCrossCodeLines.Append("</tr></td>");
            }

            return _returnValueBuildCrossCodeLines;
        }

        //======================================//
        private StringBuilder PopulateCrossCodeTable(bool hasDiag, List<DiagxCodeListRecord> diagxCodeListRecords, bool hasMed, List<MedxCodeListRecord> medxCodeListRecords)
        //======================================//
        {
            // Walks both lists side by side, one table row per step, until both are used up. With
            // three diagnostic codes and one AMA code it writes diag1 with AMA1, then diag2 and
            // diag3 alone. The do-while reads an item on its first pass, which is valid because
            // BuildCrossCodeLines sets a has-flag only for a non-empty list and calls only when
            // one is set.
            var diagIndex = 0;
            var medIndex = 0;
            string diagString;
            String medString = string.Empty;

            _returnValuePopulateCrossCodeTable.Clear();

            do
            {
                _returnValuePopulateCrossCodeTable.Append(@"<tr>");

                if (hasDiag)
                {
                    var r = diagxCodeListRecords[diagIndex++];
                    diagString = $@"<td>{r.DiagCode}</td><td>{r.CodeType}</td><td>{r.Description}</td>";
                    // Clearing the flag after the last item stops reads past the end of the list.
                    if (diagIndex == diagxCodeListRecords.Count) hasDiag = false;
                }
                else
                {
                    // Fills the three diagnostic columns with empty cells so AMA codes stay under
                    // their own heading.
                    diagString = @"<td></td><td></td><td></td>";
                }

                if (hasMed)
                {
                    var m = medxCodeListRecords[medIndex++];
                    medString = $@"<td>{m.Code}</td><td>{m.Description}</td>";
                    if (medIndex == medxCodeListRecords.Count) hasMed = false;
                }

                _returnValuePopulateCrossCodeTable.Append(diagString + medString + "</tr>");

                // Reset each pass so an exhausted AMA list adds no cells instead of repeating its
                // last code.
                medString = string.Empty;

            } while (hasDiag || hasMed);

            return _returnValuePopulateCrossCodeTable;
        }
    }
}
