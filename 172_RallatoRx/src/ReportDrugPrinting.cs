/*
 * Prints a prescriptions report grouped by drug. The caller sets the filter properties, then
 * OnBeginPrint resets the paging state and loads matching rows from admin.rxrec joined to
 * admin.patient into _rxObjects, and OnPrintPage draws them page by page. OnPrintPage is not an
 * override of PrintDocument's OnPrintPage, so it draws only once it is attached to the PrintPage
 * event. _rxIndex, _rxCount, _rxTotalCount and _headerDrug carry position, group count and running
 * total from one page to the next, so every print run must begin with OnBeginPrint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Rallato.Persist.Core;

namespace Rallato.Rx
{
    public class ReportDrugPrinting : PrintDocument
    {
        #region Public Properties

        public string ProvName { get; set; }
        public string ClinicName { get; set; }

        /// <summary>
        /// When true, the patients are limited to the last-name range FromPatLastName to
        /// ToPatLastName. When false, SpecifcPat selects one patient by id, and 0 leaves patients
        /// unfiltered.
        /// </summary>
        public bool UseRange { get; set; }

        public int SpecifcPat { get; set; }

        private string _fromDate;
        /// <summary>
        /// Parsed with DateTime.Parse and sent to the query as yyyy-MM-dd. The report header prints
        /// the string as given.
        /// </summary>
        public string FromDate
        {
            get { return this._fromDate; }
            set 
			{
                _fromDate = value; 
			}
        }

        private string _toDate;
        public string ToDate
        {
        get { return this._toDate; }
        set { _toDate = value; }
        }

        private string _fromPatLastName;
       /// <summary>
       /// Either bound may be "&lt;ALL&gt;" in any case, which drops that side of the range. Both
       /// must be non-null when UseRange is true, because Equals is called on them.
       /// </summary>
       public string FromPatLastName
        {
         get {return this._fromPatLastName; }
        set {_fromPatLastName = value;}
        }

        private string _toPatLastName;
       public string ToPatLastName
        {
         get { return this._toPatLastName; }
        set {_toPatLastName = value;}
        }

        private string _provs;

        /// <summary>
        /// A comma-separated list placed as is inside an IN clause on D.ProvId, so the caller
        /// supplies any quoting; empty means all providers. The page header strips single quotes,
        /// so "'3','7'" prints as "Provider: 3,7".
        /// </summary>
        public string ProvIDs{
            get { return this._provs; }
            set { this._provs = value; }
        }

        private string _druglist;

        /// <summary>
        /// Also placed as is inside an IN clause, on D.DrugName, so the names must arrive already
        /// quoted and comma-separated. Empty means every drug.
        /// </summary>
        public string SelectedDrugs
        {
            get { return this._druglist; }
            set { this._druglist = value; }
        }

        /// <summary>
        /// Lower-case alias that reads and writes ClinicName.
        /// </summary>
        public string clinicName
        {
            get { return this.ClinicName; }
            set { this.ClinicName = value; }
        }

        #endregion

        #region Private variables
        /// <summary>
        /// Index of the next row to print. It survives between OnPrintPage calls, so each page
        /// resumes where the previous one stopped.
        /// </summary>
        private int _rxIndex;
        private int _rxTotalCount;
        /// <summary>
        /// Counts the rows in the current drug group and is reset at each drug change.
        /// _rxTotalCount counts every row in the run.
        /// </summary>
        private int _rxCount;
        private List<PatRx> _rxObjects = new List<PatRx>();
        private string _headerDrug = string.Empty;
        /// <summary>
        /// Starts at 1 and rises once for each page that prints a row. OnBeginPrint does not reset
        /// it.
        /// </summary>
        public int PageCount = 1;
        #endregion

        /// <summary>
        /// Nested delegate with the framework's PrintPageEventHandler shape. Inside this class, the
        /// bare name refers to this type.
        /// </summary>
        public delegate void PrintPageEventHandler(object sender, PrintPageEventArgs e);

        #region Private Methods
        private void PullPrescriptions(string fromDate, string toDate)
        {
            string strFromPatLastName = string.Empty;
            string strToPatLastName = string.Empty;
            string provFilter = string.Empty;
            string drugFilter = string.Empty;

            if (this.UseRange)
            {
                if (!this._fromPatLastName.Equals("<ALL>",StringComparison.OrdinalIgnoreCase))
                {
                // Single quotes are doubled so that a name such as O'Neil stays inside its SQL
                // string literal.
                strFromPatLastName = " and P.LASTNAME >='" + this._fromPatLastName.Replace("'", "''") + "' ";
                }
                if (!this._toPatLastName.Equals("<ALL>", StringComparison.OrdinalIgnoreCase))
                {
                strToPatLastName = " and P.LASTNAME <='" + this._toPatLastName.Replace("'", "''") + "' ";
                }
            }
            else
            {
                // Without a range, a nonzero patient id narrows the report to that patient, using
                // strFromPatLastName as its slot in the WHERE clause.
                if (this.SpecifcPat != 0)
                    strFromPatLastName = " and P.patid = " + SpecifcPat.ToString() + " ";
            }

            if (this.SelectedDrugs != string.Empty)
            {
                drugFilter = " and D.DrugName in (" + this.SelectedDrugs + ")";
            }

            if (this.ProvIDs != string.Empty)
            {
                provFilter = " and D.ProvId in (" + this.ProvIDs + ") ";
            }

            using (Connection conn2 = new Manager().CreateConnection())
            {
                // Any failure in parsing or in the query is written to the console. _rxObjects
                // then keeps whatever rows were added before the failure, and the report still
                // prints them.
                try {
                // Both dates are parsed in the current culture and rewritten as yyyy-MM-dd for the
                // SQL comparison.
                DateTime dtfrom = DateTime.Parse(fromDate);
                DateTime dtto = DateTime.Parse(toDate);
                string sql2 = string.Format("SELECT D.ProvId, P.FIRSTNAME as PatFirstName, P.LASTNAME as PatLastName, P.MI as PatMI ,D.DrugName as DrugName, " +
                              "D.Descript as Description, D.RXDATE, D.Dispense as Disp, D.Refills from admin.rxrec D " +
                              "LEFT OUTER JOIN admin.patient P on P.PATID = D.PATID " +
                              "WHERE D.RXDATE >= '{0}' and D.RXDATE <= '{1}'  AND D.istemplate = 0 {2}{3}{4}{5}",
                              dtfrom.ToString("yyyy-MM-dd"),dtto.ToString("yyyy-MM-dd"),strFromPatLastName, strToPatLastName,
                              drugFilter,provFilter);
                // Sorting by drug name first lets OnPrintPage open a new group whenever the drug
                // name changes.
                sql2 += "ORDER BY DrugName, D.RxDate, P.LASTNAME, P.FIRSTNAME";
                List<object> lstPrescriptions = (List<object>) conn2.ExecuteSQLQuerySelect(sql2);

                // Each row arrives in SELECT order: 0 ProvId, 1 first name, 2 last name, 3 middle
                // initial, 4 drug, 5 description, 6 date, 7 dispense, 8 refills.
                foreach (List<object> rowPrescription in lstPrescriptions)
                {
                    PatRx rx = new PatRx();
                    rx.ProviderId = rowPrescription[0].ToString();
                    // Builds "Last, First" and appends the middle initial only when it is
                    // non-blank, for example "Smith, Ann B".
                    rx.PatName = rowPrescription[2].ToString().Trim() + ", " + rowPrescription[1].ToString().Trim();
                    if (rowPrescription[3].ToString().Trim().Length > 0)
                        rx.PatName += " " + rowPrescription[3].ToString().Trim();
                    rx.DrugName = rowPrescription[4].ToString();
                    rx.DrugDesc = rowPrescription[5].ToString();
                    rx.RxDate = DateTime.Parse(rowPrescription[6].ToString()).ToShortDateString();
                    rx.Disp = rowPrescription[7].ToString();
                    rx.Refills = rowPrescription[8].ToString();
                    this._rxObjects.Add(rx);
                }
                  }
            catch (Exception ex) { Console.WriteLine("Unable to pull prescriptions : " + ex.Message); }
            }
            return;

        }

        #endregion

        #region Overriden Methods
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Clearing the list and counters lets the same document print again without stale rows
            // or totals.
            this._rxIndex = 0;
            this._rxCount = 0;
            this._rxTotalCount = 0;
            this._headerDrug = string.Empty;
            this._rxObjects.Clear();
            this.PullPrescriptions(this._fromDate, this._toDate);
            base.OnBeginPrint(e);
        }
        
        internal void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            int pageHeight;
            int pageWidth;

            // pageHeight & pageWidth already adjust for the margins

            Pen lnPen = new Pen(Brushes.Black);

            
            // Reset on every call, so the title block is drawn at the top of every page.
            bool firstTime = true;

            StringFormat strFormat = new StringFormat(StringFormatFlags.LineLimit);
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Near;

            float leftMargin;
            float tmpY;

            using (Font rptFont = new Font("Courier", 18))
            using (Font rptFontBold = new Font("Courier", 10))
            using (Font rptFontSmall = new Font("Courier", 9))
            using (Font rptFontRefSmall = new Font("Courier", 8))
            {
                // pageHeight only sizes the title rectangles. The page break is decided by
                // e.MarginBounds.Bottom.
                pageHeight = this.DefaultPageSettings.PaperSize.Height - this.DefaultPageSettings.Margins.Top - this.DefaultPageSettings.Margins.Bottom;
                pageWidth = this.DefaultPageSettings.PaperSize.Height - this.DefaultPageSettings.Margins.Left - this.DefaultPageSettings.Margins.Top;
                // must be able to reflect all four margin values
                int rightMargin = this.DefaultPageSettings.Margins.Left;
                int leftMarginPage = this.DefaultPageSettings.Margins.Right;

                leftMargin = 30;
                tmpY = 25;

                // account from point of data being in landscape mode
                if (this.DefaultPageSettings.Landscape == true)
                {
                    int swap = pageHeight;
                    pageHeight = pageWidth;
                    pageWidth = swap;
                }

                string provName;
                if (this.ProvIDs.Length > 0)
                {
                    provName = "Provider: " + this.ProvIDs.Replace("'", string.Empty);
                }
                else
                {
                    provName = "Provider: <ALL>";
                }

                // Starts at _rxIndex rather than 0, so a later page continues with the first row
                // not yet printed.
                while (_rxIndex < this._rxObjects.Count)
                {

                    PatRx rx = this._rxObjects[_rxIndex];

                    if (firstTime == true)
                    {
                        RectangleF rectangleTitle = new RectangleF(0, tmpY, 850, pageHeight);
                        strFormat.Alignment = StringAlignment.Center;
                        e.Graphics.DrawString("Prescriptions Report", rptFont, Brushes.Black, rectangleTitle, strFormat);
                        tmpY += 30;

                        RectangleF rectangleProviderName = new RectangleF(0, tmpY, 850, pageHeight);
                        e.Graphics.DrawString(provName, rptFontBold, Brushes.Black, rectangleProviderName, strFormat);
                        tmpY += 15;
                        RectangleF rectanglePatRange = new RectangleF(0, tmpY, 850, pageHeight);
                        e.Graphics.DrawString("Patient Range:  " + this.FromPatLastName + " - " + this.ToPatLastName, rptFontBold,
                            Brushes.Black, rectanglePatRange, strFormat);

                        tmpY += 15;

                        RectangleF rectangleDateRange = new RectangleF(0, tmpY, 850, pageHeight);
                        e.Graphics.DrawString("Date Range:  " + this.FromDate + " - " + this.ToDate, rptFontBold,
                            Brushes.Black, rectangleDateRange, strFormat);

                        tmpY += 15;

                        strFormat.Alignment = StringAlignment.Near;
                        e.Graphics.DrawString("Date: " + System.DateTime.Today.ToShortDateString(), rptFontBold, Brushes.Black,
                            leftMargin - 15, tmpY);

                        firstTime = false;
                        this.PageCount++;
                        // When a page opens in the middle of a drug group, the group heading and
                        // column titles are repeated. No subtotal is printed, because the group
                        // has not ended.
                        if (_headerDrug != string.Empty && _headerDrug == rx.DrugName)
                        {
                            tmpY += 15;
                            e.Graphics.DrawString("Drug Description: " + rx.DrugName, rptFontSmall, Brushes.Black, leftMargin, tmpY);
                            e.Graphics.DrawLine(lnPen, leftMargin, tmpY + 15, leftMargin + 800, tmpY + 15);
                            tmpY += 15;
                            e.Graphics.DrawString("Date", rptFontSmall, Brushes.Black, leftMargin + 50, tmpY);
                            e.Graphics.DrawString("Patient Name", rptFontSmall, Brushes.Black, leftMargin + 115, tmpY);
                            e.Graphics.DrawString("Drug Name", rptFontSmall, Brushes.Black, leftMargin + 310, tmpY);
                            e.Graphics.DrawString("Dispense", rptFontSmall, Brushes.Black, leftMargin + 550, tmpY);
                            e.Graphics.DrawString("Refills", rptFontSmall, Brushes.Black, leftMargin + 625, tmpY);
                            e.Graphics.DrawString("Provider", rptFontSmall, Brushes.Black, leftMargin + 675, tmpY);
                            e.Graphics.DrawLine(lnPen, leftMargin + 50, tmpY + 15, leftMargin + 800, tmpY + 15);
                        }
                    }
                    // A drug change closes the previous group with its subtotal, which is skipped
                    // for the first group while _headerDrug is empty, and then opens a new
                    // heading. For rows A, A, B: A's heading, two rows, "Number of Prescriptions:
                    // 2", then B's heading.
                    if (this._headerDrug != rx.DrugName)
                    {
                        tmpY += 15;
                        if (this._headerDrug != String.Empty)
                        {
                            e.Graphics.DrawLine(lnPen, leftMargin + 50, tmpY, leftMargin + 800, tmpY);
                            e.Graphics.DrawString("Number of Prescriptions:  ", rptFontSmall, Brushes.Black, leftMargin + 50, tmpY);
                            e.Graphics.DrawString(this._rxCount.ToString(), rptFontRefSmall, Brushes.Black, leftMargin + 195, tmpY);
                            tmpY += 10;
                        }
                        this._rxCount = 0;
                        tmpY += 15;
                        e.Graphics.DrawString("Drug Description: " + rx.DrugName, rptFontSmall, Brushes.Black, leftMargin, tmpY);
                        e.Graphics.DrawLine(lnPen, leftMargin, tmpY + 15, leftMargin + 800, tmpY + 15);
                        tmpY += 15;
                        e.Graphics.DrawString("Date", rptFontSmall, Brushes.Black, leftMargin + 40, tmpY);
                        e.Graphics.DrawString("Patient Name", rptFontSmall, Brushes.Black, leftMargin + 115, tmpY);
                        e.Graphics.DrawString("Drug Name", rptFontSmall, Brushes.Black, leftMargin + 310, tmpY);
                        e.Graphics.DrawString("Dispense", rptFontSmall, Brushes.Black, leftMargin + 550, tmpY);
                        e.Graphics.DrawString("Refills", rptFontSmall, Brushes.Black, leftMargin + 625, tmpY);
                        e.Graphics.DrawString("Provider", rptFontSmall, Brushes.Black, leftMargin + 675, tmpY);
                        e.Graphics.DrawLine(lnPen, leftMargin + 50, tmpY + 15, leftMargin + 800, tmpY + 15);
                        _headerDrug = rx.DrugName;
                    }

                    tmpY += 15;
                    e.Graphics.DrawString(rx.RxDate, rptFontSmall, Brushes.Black, leftMargin + 40, tmpY);
                    e.Graphics.DrawString(rx.PatName, rptFontSmall, Brushes.Black, leftMargin + 115, tmpY);

                    // Long values are cut to fit their columns: 25 characters for the drug name,
                    // 10 for dispense and 5 for refills.
                    if (rx.DrugName.Length > 25)
                        e.Graphics.DrawString(rx.DrugName.Substring(0, 25), rptFontSmall, Brushes.Black, leftMargin + 310,
                            tmpY);
                    else
                        e.Graphics.DrawString(rx.DrugName, rptFontSmall, Brushes.Black, leftMargin + 310, tmpY);

                    if (rx.Disp.Length > 10)
                        e.Graphics.DrawString(rx.Disp.Substring(0, 10), rptFontSmall, Brushes.Black, leftMargin + 550, tmpY);
                    else
                        e.Graphics.DrawString(rx.Disp, rptFontSmall, Brushes.Black, leftMargin + 550, tmpY);

                    if (rx.Refills.Length > 5)
                        e.Graphics.DrawString(rx.Refills.Substring(0, 5), rptFontSmall, Brushes.Black, leftMargin + 625, tmpY);
                    else
                        e.Graphics.DrawString(rx.Refills, rptFontSmall, Brushes.Black, leftMargin + 625, tmpY);
                    e.Graphics.DrawString(rx.ProviderId, rptFontSmall, Brushes.Black, leftMargin + 675, tmpY);
                    _rxCount++;
                    this._rxTotalCount++;
                    this._rxIndex++;
                    // The row is already drawn and counted, so this test only decides whether
                    // another row fits. Returning with HasMorePages true makes printing call again
                    // with _rxIndex on the next row.
                    if (tmpY + 15 > e.MarginBounds.Bottom)
                    {
                        e.HasMorePages = true;
                        return;
                    }
                }
                // Reached only after the last row: it closes the final group and prints the grand
                // total. With no rows, the loop never runs, so no title is drawn and both counts
                // print 0.
                e.HasMorePages = false;
                tmpY += 15;
                e.Graphics.DrawLine(lnPen, leftMargin + 50, tmpY, leftMargin + 800, tmpY);
                e.Graphics.DrawString("Number of Prescriptions:  ", rptFontSmall, Brushes.Black, leftMargin + 50, tmpY);
                e.Graphics.DrawString(this._rxCount.ToString(), rptFontRefSmall, Brushes.Black, leftMargin + 195, tmpY);
                tmpY += 15;
                e.Graphics.DrawString("Total Prescriptions: " + this._rxTotalCount.ToString(), rptFontSmall, Brushes.Black,
                    leftMargin, tmpY);
            }

            lnPen.Dispose();
        
        }

        #endregion
    }

    /// <summary>
    /// One report row, with every field formatted as a string by PullPrescriptions. ProvName is not
    /// filled there.
    /// </summary>
    public class PatRx
    {
        public string ProviderId { get; set; }
        public string PatName { get; set; }
        public string ProvName { get; set; }
        public string DrugName { get; set; } 
        public string DrugDesc { get; set; }
        public string RxDate { get; set; }
        public string Disp { get; set; }
        public string Refills { get; set; }
    }

}
