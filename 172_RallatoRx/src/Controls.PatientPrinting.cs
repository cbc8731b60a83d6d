/*
 * Builds and prints a prescriptions report grouped by patient. Callers set the filter properties
 * (dates, a patient range or a single patient id, a drug list and provider ids) before printing.
 * OnBeginPrint clears the run state and calls PullPrescriptions, which builds one SQL select from
 * those filters and turns each result row into a PatRx in _rxObjects. OnPrintPage then walks that
 * list from _rxIndex, drawing a report header, a heading block per patient, one line per
 * prescription and per-patient counts, and stops when a row nears the bottom margin so the next
 * call resumes at the following row. The index, the counters and the current patient name are
 * fields, so they carry across page calls within one print run.
 */
namespace Rallato.Rx
{
    using Rallato.Persist.Core;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;


    /// <summary>
    /// The filter properties are read both by the query and by the page header, so they should be
    /// set before Print is called.
    /// </summary>
    public class ReportPatientPrinting : PrintDocument
    {
        /// <summary>
        /// Rows fetched for the current print run, kept in the query's sort order; the grouping on
        /// the page depends on that order.
        /// </summary>
        private List<PatRx> _rxObjects = new List<PatRx>();
        private string _fromDate;
        private string _toDate;
        private string _fromPatLastName;
        private string _fromPatFirstName;
        private string _toPatLastName;
        private string _toPatFirstName;
        /// <summary>
        /// Comma-separated list that goes verbatim inside an SQL IN clause.
        /// </summary>
        private string _druglist;
        private string _providerId;
        /// <summary>
        /// Formatted name of the patient whose group is open on the page; it stays empty until the
        /// first group starts.
        /// </summary>
        private string _headerPat = string.Empty;
        /// <summary>
        /// Index of the next row in _rxObjects to draw; it is kept as a field so a new page picks
        /// up where the last one stopped.
        /// </summary>
        private int _rxIndex;
        /// <summary>
        /// _rxTotalCount counts rows across the whole report, while _rxCount counts rows for the
        /// current patient and is reset at each new patient but not at a page break.
        /// </summary>
        private int _rxTotalCount;
        private int _rxCount;
        /// <summary>
        /// Incremented once per OnPrintPage call that draws at least one row; OnBeginPrint does not
        /// reset it.
        /// </summary>
        public int PageCount = 1;
        public string ClinicName { get; set; }

        public bool UseRange { get; set; }

        /// <summary>
        /// Patient id used as a filter when UseRange is false; zero means no patient filter.
        /// </summary>
        public int SpecifcPat { get; set; }


        public string FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public string ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public string FromPatLastName
        {
            get { return _fromPatLastName; }
            set { _fromPatLastName = value; }
        }

        public string FromPatFirstName
        {
            get { return _fromPatFirstName; }
            set { _fromPatFirstName = value; }
        }

        public string ToPatLastName
        {
            get { return _toPatLastName; }
            set { _toPatLastName = value; }
        }

        public string ToPatFirstName
        {
            get { return _toPatFirstName; }
            set { _toPatFirstName = value; }
        }

        public string ProvIDs
        {
            get { return _providerId; }
            set { _providerId = value; }
        }

        public string SelectedDrugs
        {
            get { return _druglist; }
            set { _druglist = value; }
        }

      /// <summary>
      /// Second name for ClinicName; both names read and write the same value.
      /// </summary>
      public string clinicName
      {
      get { return this.ClinicName; }
      set { this.ClinicName = value; }
      }



        /// <summary>
        /// Pulls the prescriptions from the DB
        /// </summary>
        private void PullPrescriptions(string fromDate, string toDate)
        {
            // Each filter fragment starts with " and " so that any combination can be appended
            // after the fixed WHERE conditions; an empty fragment drops that filter.
            var selectStatement = string.Empty;
            var fromString = string.Empty;
            var toString = string.Empty;
            var drugString = string.Empty;
            var providerIDString = string.Empty;
            // UseRange takes priority, so SpecifcPat is ignored while it is set. "<ALL>" in either
            // last-name bound (any case) leaves that side open, so "<ALL>" to "M" yields only
            // LASTNAME <= 'M'. Single quotes in names are doubled to keep them inside the SQL
            // literal.
            if (UseRange == true)
            {
                if (!_fromPatLastName.Equals("<ALL>", StringComparison.OrdinalIgnoreCase))
                {
                    fromString = " and P.LASTNAME >='" + _fromPatLastName.Replace("'", "''") + "' ";
                }
                else
                {
                    fromString = string.Empty;
                }
                if (!_toPatLastName.Equals("<ALL>", StringComparison.OrdinalIgnoreCase))
                {
                    toString = " and P.LASTNAME <='" + _toPatLastName.Replace("'", "''") + "' ";
                }
                else
                {
                    toString = string.Empty;
                }
            }
            else if (SpecifcPat != 0)
            {
                // For example, SpecifcPat 42 adds " and P.patid = 42 ".
                fromString = " and P.patid = " + SpecifcPat.ToString() + " ";
            }

            // I need to check and see if all drugs were selected
            if (SelectedDrugs == string.Empty)
            {
                drugString = string.Empty;
            }
            else
            {
                // The list is inserted as written, so it must already be SQL-ready:
                // "'DrugA','DrugB'" gives " and D.DrugName in ('DrugA','DrugB') ".
                drugString = " and D.DrugName in (" + SelectedDrugs + ") ";
            }

            // Do ProviderIDs here
            if (ProvIDs != string.Empty)
            {
                // The provider list is inserted the same way; OnPrintPage strips its quotes again
                // for the page header.
                providerIDString = " and D.ProvId in (" + ProvIDs + ") ";
            }
            else
            {
                providerIDString = string.Empty;
            }
            // The connection is disposed when the using block ends, even if the query fails.
            using (var conn = new Rallato.Persist.Core.Manager().CreateConnection())
            {
                try
                {
                    // The date strings are parsed with the current culture and rewritten as
                    // MM/dd/yyyy for the SQL literal. A string that fails to parse throws here and
                    // is caught below, which leaves the list empty.
                    DateTime fromTime = DateTime.Parse(fromDate);
                    DateTime toTime = DateTime.Parse(toDate);

                    // Template rows are excluded. The ORDER BY puts each patient's prescriptions
                    // together, and the page code relies on that to start a new group only when
                    // the name changes.
                    selectStatement = "select D.Provid, P.LASTNAME as PatLastName, P.FIRSTNAME as PatFirstName, P.mi as PatMI, " +
                                              "D.DrugName as DrugName, D.Descript as Description, D.RXDATE, D.Dispense as Disp, D.Refills " +
                                      " from admin.rxrec D left outer join admin.patient P on P.PATID = D.PATID " +
                                      "where D.RXDATE >= '" + fromTime.ToString("MM/dd/yyyy") + "' and D.RXDATE <= '" +
                                           toTime.ToString("MM/dd/yyyy") + "' " + "AND D.istemplate = 0 " + fromString + toString + drugString + providerIDString +
                                               "order by P.LASTNAME, P.FIRSTNAME,DrugName, D.RxDate ";
                    // Each row is a list of column values in SELECT order, so the indexes below
                    // follow the column list above.
                    var tempResults = (List<object>)conn.ExecuteSQLQuerySelect(selectStatement);
                    foreach (List<object> row in tempResults)
                    {
                        PatRx currentPrescription = new PatRx();
                        currentPrescription.ProviderId = row[0].ToString();
                        // The name becomes "LAST, FIRST", with a trailing " M." only when the
                        // middle initial is non-blank.
                        currentPrescription.PatName = row[1].ToString().Trim() + ", " + row[2].ToString().Trim();
                        if (row[3].ToString().Trim().Length > 0)
                        {
                            currentPrescription.PatName = currentPrescription.PatName + " " + row[3].ToString().Trim() + ".";
                        }
                        currentPrescription.DrugName = row[4].ToString();
                        currentPrescription.DrugDesc = row[5].ToString();
                        // The date is reparsed and reformatted as the current culture's short
                        // date, which drops any time part.
                        currentPrescription.RxDate = DateTime.Parse(row[6].ToString()).ToShortDateString();
                        currentPrescription.Disp = row[7].ToString();
                        currentPrescription.Refills = row[8].ToString();
                        _rxObjects.Add(currentPrescription);
                    }
                }
                catch
                {
                    // Any failure, including a bad value in one row, is only written to the
                    // console. Rows added before the failure stay in the list and are still
                    // printed.
                    System.Console.WriteLine("There was a problem executing the select command in " +
                                             "ReportPatientPrinting.PullPrescriptions");
                }
            }
        }

        /// <summary>
        /// Before printing
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Resetting every field here lets the same document be printed again without rows or
            // counts from an earlier run. Rows are fetched once per print run, not once per page.
            _rxIndex = 0;
            _rxObjects.Clear();
            _rxTotalCount = 0;
            _rxCount = 0;
            _headerPat = string.Empty;
            this.PullPrescriptions(_fromDate, _toDate);
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// Prints the page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Each call draws one page, and the signature matches PrintPageEventHandler.
            var pageHeight = 0;
            var pageWidth = 0;
            var marginTop = 0;
            var marginRight = 0;
            Pen lpen = new Pen(Brushes.Black);

            // firstPage is a local, so it is true at the start of every call and the report header
            // is drawn at the top of each page, not only the first.
            bool firstPage = true;
            var nextY = 0F;
            var xValue = 0F;
            Font printFontHeader = new Font("Courier", 18);
            Font headerFont = new Font("Courier", 10);
            Font printFont = new Font("Courier", 9);
            Font smallPrintFont = new Font("Courier", 8);

            //Go ahead and get our margins and stuff from the printer
            pageHeight = this.DefaultPageSettings.PaperSize.Height - this.DefaultPageSettings.Margins.Top -
                                            this.DefaultPageSettings.Margins.Bottom;
            pageWidth = this.DefaultPageSettings.PaperSize.Height - this.DefaultPageSettings.Margins.Left -
                this.DefaultPageSettings.Margins.Top;
            marginTop = this.DefaultPageSettings.Margins.Left;
            marginRight = this.DefaultPageSettings.Margins.Right;

            // line stuff
            xValue = 30;
            nextY = 25;
            // In landscape the height and width values are swapped; pageHeight only sizes the
            // header rectangles.
            if (this.DefaultPageSettings.Landscape)
            {
                int i = pageHeight;  // flip it flip it real good
                pageHeight = pageWidth;
                pageWidth = i;
            }

            string providerString;
            if (ProvIDs != string.Empty)
            {
                providerString = "Provider: " + ProvIDs.Replace("'", string.Empty);
            }
            else
            {
                providerString = "Provider: " + "<ALL>";
            }

            // Layout on the first page: nextY starts at 25, and the title, provider, patient
            // range, date range and today's date take it to 100. The first patient heading then
            // adds 15 (there is no count block because _headerPat is empty), 15 for the name and
            // 15 for the column titles, so the first row lands at 160.
            while (_rxIndex < _rxObjects.Count)
            {
                // Lets grab our prescriptions
                PatRx curPrescription = _rxObjects[_rxIndex];

                if (firstPage == true)
                {
                    // Header lines are centered inside a fixed 850-unit-wide rectangle rather than
                    // across the page width.
                    RectangleF headerString = new RectangleF(0, nextY, 850, pageHeight);
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    e.Graphics.DrawString("Prescriptions Report", printFontHeader, Brushes.Black, headerString, format);
                    nextY = nextY + 30;
                    RectangleF printString = new RectangleF(0, nextY, 850, pageHeight);
                    e.Graphics.DrawString(providerString, headerFont, Brushes.Black, printString, format);
                    nextY = nextY + 15;
                    RectangleF patientRangeString = new RectangleF(0, nextY, 850, pageHeight);
                    if (UseRange == true)
                    {
                        e.Graphics.DrawString("Patient Range:  " + FromPatLastName + ", " + FromPatFirstName + " - " +
                            ToPatLastName + ", " + ToPatFirstName, headerFont, Brushes.Black, patientRangeString, format);
                    }
                    else
                    {
                        // With UseRange off, the header shows ToPatLastName as the patient rather
                        // than the SpecifcPat id.
                        e.Graphics.DrawString("Specific Patient:  " + ToPatLastName, headerFont, Brushes.Black,
                            patientRangeString, format);
                    }
                    nextY = nextY + 15;
                    RectangleF fromtoString = new RectangleF(0, nextY, 850, pageHeight);
                    e.Graphics.DrawString("Date Range:  " + FromDate + " - " + ToDate, headerFont, Brushes.Black,
                        fromtoString, format);
                    nextY = nextY + 15;
                    format.Alignment = StringAlignment.Near;
                    e.Graphics.DrawString("Date: " + DateTime.Today.ToShortDateString(), headerFont, Brushes.Black, xValue - 15,
                                            nextY, format);

                    firstPage = false;
                    this.PageCount++;
                    // On a continuation page where the same patient carries over from the previous
                    // page, the patient name and column titles are repeated under the header. The
                    // block further down does not fire in that case, because _headerPat already
                    // matches.
                    if (_headerPat != string.Empty && _headerPat == curPrescription.PatName)
                    {
                        nextY += 15;
                        e.Graphics.DrawString("Patient Name: " + curPrescription.PatName, printFont, Brushes.Black, xValue, nextY);
                        e.Graphics.DrawLine(lpen, xValue, nextY + 15, xValue + 800, nextY + 15);
                        nextY += 15;
                        e.Graphics.DrawString("Date", printFont, Brushes.Black, xValue + 50, nextY);
                        e.Graphics.DrawString("Drug Name", printFont, Brushes.Black, xValue + 115, nextY);
                        e.Graphics.DrawString("Drug Description", printFont, Brushes.Black, xValue + 310, nextY);
                        e.Graphics.DrawString("Dispense", printFont, Brushes.Black, xValue + 550, nextY);
                        e.Graphics.DrawString("Refills", printFont, Brushes.Black, xValue + 625, nextY);
                        e.Graphics.DrawString("Provider", printFont, Brushes.Black, xValue + 675, nextY);
                        e.Graphics.DrawLine(lpen, xValue + 50, nextY + 15, xValue + 800, nextY + 15);
                    }
                }
                // A name change closes the previous patient's group with its count line, which is
                // skipped for the first group, and opens a new heading.
                if (_headerPat != curPrescription.PatName)
                {
                    nextY += 15;

                    if (_headerPat != string.Empty)
                    {
                        e.Graphics.DrawLine(lpen, xValue + 50, nextY, xValue + 800, nextY);
                        e.Graphics.DrawString("Number of Prescriptions:  ", printFont, Brushes.Black, xValue + 50, nextY);
                        e.Graphics.DrawString(_rxCount.ToString(), smallPrintFont, Brushes.Black, xValue + 195, nextY);

                        nextY += 10;
                    }

                    // The count is reset before the new patient's first row so it covers only that
                    // patient.
                    _rxCount = 0; // reset our prescription count
                    nextY += 15;
                    e.Graphics.DrawString("Patient Name: " + curPrescription.PatName, printFont, Brushes.Black, xValue, nextY);
                    e.Graphics.DrawLine(lpen, xValue, nextY + 15, xValue + 800, nextY + 15);
                    nextY += 15;
                    e.Graphics.DrawString("Date", printFont, Brushes.Black, xValue + 40, nextY);
                    e.Graphics.DrawString("Drug Name", printFont, Brushes.Black, xValue + 115, nextY);
                    e.Graphics.DrawString("Drug Description", printFont, Brushes.Black, xValue + 310, nextY);
                    e.Graphics.DrawString("Dispense", printFont, Brushes.Black, xValue + 550, nextY);
                    e.Graphics.DrawString("Refills", printFont, Brushes.Black, xValue + 625, nextY);
                    e.Graphics.DrawString("Provider", printFont, Brushes.Black, xValue + 675, nextY);
                    e.Graphics.DrawLine(lpen, xValue + 50, nextY + 15, xValue + 800, nextY + 15);
                    _headerPat = curPrescription.PatName;
                }
                nextY += 15;

                e.Graphics.DrawString(curPrescription.RxDate, printFont, Brushes.Black, xValue + 40, nextY);
                // Long text fields are cut to fit their columns: the drug name at 25 characters,
                // dispense at 10 and refills at 5.
                if (curPrescription.DrugName.Length > 25)
                {
                    e.Graphics.DrawString(curPrescription.DrugName.Substring(0, 25), printFont, Brushes.Black, xValue + 115, nextY);
                }
                else
                {
                    e.Graphics.DrawString(curPrescription.DrugName, printFont, Brushes.Black, xValue + 115, nextY);
                }

                if (curPrescription.DrugDesc.Length > 30)
                {
                    e.Graphics.DrawString(curPrescription.DrugDesc.Substring(0, 25), printFont, Brushes.Black, xValue + 310, nextY);
                }
                else
                {
                    e.Graphics.DrawString(curPrescription.DrugDesc, printFont, Brushes.Black, xValue + 310, nextY);
                }

                if (curPrescription.Disp.Length > 10)
                {
                    e.Graphics.DrawString(curPrescription.Disp.Substring(0, 10), printFont, Brushes.Black, xValue + 550, nextY);
                }
                else
                {
                    e.Graphics.DrawString(curPrescription.Disp, printFont, Brushes.Black, xValue + 550, nextY);
                }
                if (curPrescription.Refills.Length > 5)
                {
                    e.Graphics.DrawString(curPrescription.Refills.Substring(0, 5), printFont, Brushes.Black, xValue + 625, nextY);
                }
                else
                {
                    e.Graphics.DrawString(curPrescription.Refills, printFont, Brushes.Black, xValue + 625, nextY);
                }
                e.Graphics.DrawString(curPrescription.ProviderId, printFont, Brushes.Black, xValue + 675, nextY);

                // The index advances before the page check, so the row just drawn is never
                // repeated on the next page.
                _rxCount++;
                _rxTotalCount++;
                this._rxIndex++;
                // After each row, the page ends here if the next row would pass the bottom margin.
                // The open patient's count line is not printed until that patient's group finishes
                // on a later page.
                if ((nextY + 15) > e.MarginBounds.Bottom)
                {
                    e.HasMorePages = true;
                    return;
                }
            }
            // This point is reached only after every row is drawn, and the last patient's count
            // and the report total close the final page. With no rows at all, the page shows only
            // these lines with counts of 0 and no header, because the header is drawn inside the
            // loop.
            e.HasMorePages = false;
            nextY += 15;
            e.Graphics.DrawLine(lpen, xValue + 50, nextY, xValue + 800, nextY);
            e.Graphics.DrawString("Number of Prescriptions:  ", printFont, Brushes.Black, xValue + 50, nextY);
            e.Graphics.DrawString(_rxCount.ToString(), smallPrintFont, Brushes.Black, xValue + 195, nextY);
            nextY += 15;
            e.Graphics.DrawString("Total Prescriptions: " + _rxTotalCount.ToString(), printFont, Brushes.Black, xValue, nextY);
        }
    }
}
