/*
 * Builds a printable summary of post-dated cheques grouped by calendar month, with a subtotal for
 * each year and grand totals at the end. Assigning PrintSet copies and sorts the records, resets
 * every running counter and collapses the records into MonthLine rows. OnPrintPage then takes
 * those rows from the front, drawing one line each and going on to further pages when the margin
 * is reached. Counters, the current year and the page number live in fields so they survive from
 * one page event to the next. Printed rows are removed, so PrintSet has to be assigned again
 * before the document is printed a second time.
 */
using Rallato.PORep.Finance;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Shared.Forms;
using System.ComponentModel;

namespace AccountAPI.CanadaPostDatedChecks
{
    /// <summary>
    /// One report row: the month and year of a cheque date, its display name, and the running count
    /// and amount for that month.
    /// </summary>
    internal class MonthLine : IComparable
    {
        public int Month { get; set; }
        public int Year { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Seeds the row from its first cheque, so Count starts at 1 and Amt at that cheque's
        /// amount; the name is the full month name and four-digit year in the current culture.
        /// </summary>
        public MonthLine(PostDatedChequeExRecord rec)
        {
            Month = rec.ChequeDate.Month;
            Year = rec.ChequeDate.Year;
            Name = rec.ChequeDate.ToString("MMMM yyyy");
            Amt = rec.ChequeAmount;
            Count = 1;
        }
        public int Count { get; set; }
        public decimal Amt { get; set; }
        /// <summary>
        /// Orders rows by Year, then Month, ignoring Count and Amt; obj is cast to MonthLine, so
        /// another type throws InvalidCastException and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (this.Year < ((MonthLine)obj).Year)
                return -1;
            else if (this.Year > ((MonthLine)obj).Year)
                return 1;
            else
            {
                if (this.Month < ((MonthLine)obj).Month)
                    return -1;
                else if (this.Month > ((MonthLine)obj).Month)
                    return 1;
                else
                    return 0;
            }
        }
    }
    public class PostDatedChequeSummaryReport : PrintDocument
    {
        /// <summary>
        /// The caller's list as assigned; it is kept as given and only copied into _WorkingSet.
        /// </summary>
        private List<PostDatedChequeExRecord> _PrintSet;
        /// <summary>
        /// Copy of the print set, sorted by cheque date, that PopulateMonthLines reads.
        /// </summary>
        private List<PostDatedChequeExRecord> _WorkingSet;
        /// <summary>
        /// Rows still to print; OnPrintPage removes each one as it is drawn, so the list shrinks
        /// across pages.
        /// </summary>
        private List<MonthLine> _MonthLines = new List<MonthLine>();
        private int monthChequeCount = 0;
        private decimal monthChequeTotal = 0;
        /// <summary>
        /// Running count and amount for the year being printed; they move into the grand totals
        /// when the year changes and once more at the end of the report.
        /// </summary>
        private int yearChequeCount = 0;
        private decimal yearChequeTotal = 0;
        private int totalChequeCount = 0;
        private decimal totalChequeTotal = 0;
        /// <summary>
        /// Page number shown in the header; it starts at 1 and goes up after each header is drawn.
        /// </summary>
        private int pagecnt = 1;
        /// <summary>
        /// Year of the rows being printed, compared with each row to decide when a subtotal is due.
        /// </summary>
        private int year = 0;
        private IContainer components;
        private StringFormat strCenterFormat = new StringFormat();
        private StringFormat strRightFormat = new StringFormat();
        /// <summary>
        /// Sets up the component container and the two string formats: centered for titles and
        /// far-aligned for the number columns.
        /// </summary>
        public PostDatedChequeSummaryReport()
        {
            InitializeComponent();
            strCenterFormat.Alignment = StringAlignment.Center;
            strRightFormat.Alignment = StringAlignment.Far;
        }
        public List<PostDatedChequeExRecord> PrintSet
        {
            get { return _PrintSet; }
            set
            {
                // Assigning a list restarts the report: the working copy is rebuilt and sorted by
                // cheque date, all totals and the page number are reset, and the month rows are
                // made again.
                _PrintSet = value;
                if (_WorkingSet == null)
                    _WorkingSet = new List<PostDatedChequeExRecord>();
                else
                    _WorkingSet.Clear();
                _WorkingSet.AddRange(_PrintSet);
                PostDatedChequeSorter s = new PostDatedChequeSorter();
                s.SortBy = "ChequeDate";
                _WorkingSet.Sort(s);
                // Clearing the old rows first keeps a second assignment from adding to rows left
                // from an earlier set.
                _MonthLines.Clear();
                monthChequeCount = 0;
                monthChequeTotal = 0;
                yearChequeCount = 0;
                yearChequeTotal = 0;
                totalChequeCount = 0;
                totalChequeTotal = 0;
                pagecnt = 1;
                this.PopulateMonthLines();
            }
        }
        /// <summary>
        /// Merges cheques into month rows with a linear search: a cheque whose month and year match
        /// an existing row adds to its Count and Amt, otherwise it starts a new row. Rows appear in
        /// the order their month first occurs in the sorted working set. For example, two cheques
        /// of 100 and 50 in the same month and year give one row with Count 2 and Amt 150. An empty
        /// set gives no rows.
        /// </summary>
        private void PopulateMonthLines()
        {
            bool FoundFlag;
            foreach (PostDatedChequeExRecord rec in _WorkingSet)
            {
                FoundFlag = false;
                foreach (MonthLine line in _MonthLines)
                {
                    // Both month and year must match, so the same month in different years stays
                    // on separate rows.
                    if (line.Month == rec.ChequeDate.Month)
                    {
                        if (line.Year == rec.ChequeDate.Year)
                        {
                            line.Count++;
                            line.Amt += rec.ChequeAmount;
                            FoundFlag = true;
                            break;
                        }
                    }
                }
                if (FoundFlag == false)
                {
                    MonthLine ml = new MonthLine(rec);
                    _MonthLines.Add(ml);
                }
            }
        }
        /// <summary>
        /// Draws one page: the header, a column heading, then rows until they run out or the next
        /// row would cross the bottom margin. On an early stop it sets HasMorePages and returns,
        /// leaving the remaining rows and the open year totals in fields for the next call. On the
        /// last page it adds the open year to the grand totals and draws the footer.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // Area Size
            int iHeight, iWidth, iMarginLeft, iMarginRight;
            Pen pen = new Pen(Brushes.Black);
            bool bFirstPage;
            float iX, iY;
            Font FontHeaderLg = new Font("Courier", 18.0F);
            Font FontHeaderSm = new Font("Courier", 10);
            Font FontRptBody = new Font("Courier", 8);
            Font FontRptHeader = new Font("Courier", 9);

            // Set to true just above the check, so the header is drawn on every page.
            bFirstPage = true;
            iHeight = DefaultPageSettings.PaperSize.Height - DefaultPageSettings.Margins.Top - DefaultPageSettings.Margins.Bottom;
            iWidth = DefaultPageSettings.PaperSize.Height -       // Width will be height for landscape printing
                     DefaultPageSettings.Margins.Left - DefaultPageSettings.Margins.Top;  // Width minus margins
            iMarginLeft = DefaultPageSettings.Margins.Left;
            iMarginRight = DefaultPageSettings.Margins.Right;

            iX = 30;
            iY = 25;

            // If landscape printing, then switch around the height and the width values.
            if (DefaultPageSettings.Landscape == true)
            {
                int iSwitch = iHeight;
                iHeight = iWidth;
                iWidth = iSwitch;
            }
            RectangleF printArea = new RectangleF(iMarginLeft, iMarginRight, iWidth, iHeight);
            if (bFirstPage == true)
            {
                this.PrintHeader(e, pen, iX, ref iY, FontHeaderLg, FontHeaderSm, FontRptHeader, ref printArea);
                // Incremented after drawing, so the first page reads "Page: 1" and each later page
                // one more.
                pagecnt++;
                iY = iY + 15;
            }
            if (_MonthLines.Count > 0)
            {
                // Traced from the top: iY starts at 25, PrintHeader leaves it at 85, the gap makes
                // it 100, and the column heading returns 135 for the first row.
                iY = this.PrintMonthHeaderLine(e, pen, iY, FontRptHeader);
                // Starts the year tracker at the first line's year, so the first line does not
                // trigger an empty subtotal; a year still open from the previous page keeps its year.
                year = yearChequeCount == 0 ? _MonthLines[0].Year : year;
            }
            while (_MonthLines.Count > 0)
            {
                MonthLine line = _MonthLines[0];
                // The row is removed before it is drawn, so a page break never prints it twice.
                _MonthLines.RemoveAt(0);
                // A new year closes the previous one: its subtotal is drawn and a fresh column
                // heading follows. Its count and amount then move into the grand totals before the
                // year counters are zeroed.
                if (year != line.Year)
                {
                    year = line.Year;
                    iY = this.PrintSubtotalLine(e, pen, iY, FontRptHeader, yearChequeTotal, yearChequeCount);
                    iY = this.PrintMonthHeaderLine(e, pen, iY, FontRptHeader);
                    totalChequeCount += yearChequeCount;
                    totalChequeTotal += yearChequeTotal;
                    yearChequeCount = 0;
                    yearChequeTotal = 0;
                }
                iY = this.PrintMonthLine(e, iY, FontRptBody, line.Amt, line.Count, line.Name);
                yearChequeCount += line.Count;
                yearChequeTotal += line.Amt;
                // Checks for room for one more 15-unit row; if there is none, a rule is drawn
                // under the last row and the page ends with the current year still open.
                if ((iY + 15) > e.MarginBounds.Bottom)
                {
                    e.Graphics.DrawLine(pen, 0, iY + 15, printArea.Right, iY + 15);
                    e.HasMorePages = true;
                    return;
                }
            }
            // The last year never meets a year change, so its totals are added to the grand totals
            // here, before the footer shows them.
            totalChequeCount += yearChequeCount;
            totalChequeTotal += yearChequeTotal;
            PrintFooter(e, pen, ref iY, FontRptHeader, ref printArea);
        }
        /// <summary>
        /// Ends the print job by clearing HasMorePages, then draws the last year's subtotal, a
        /// full-width rule, and the grand totals in the same three columns as the month rows,
        /// closing with another rule.
        /// </summary>
        private void PrintFooter(PrintPageEventArgs e, Pen pen, ref float iY, Font FontRptHeader, ref RectangleF printArea)
        {
            e.HasMorePages = false;
            iY = this.PrintSubtotalLine(e, pen, iY, FontRptHeader, yearChequeTotal, yearChequeCount);
            iY = iY + 5;
            e.Graphics.DrawLine(pen, 0, iY, printArea.Right, iY);
            iY = iY + 5;

            // Create rectangle for drawing.
            RectangleF rectDraw2 = new RectangleF(75, iY, 150, 18);
            RectangleF rectDraw3 = new RectangleF(225, iY, 150, 18);
            RectangleF rectDraw4 = new RectangleF(375, iY, 150, 18);

            e.Graphics.DrawString("GRAND TOTALS:  ", FontRptHeader, Brushes.Black, rectDraw2);
            e.Graphics.DrawString("Number of Cheques:  " + totalChequeCount.ToString(), FontRptHeader, Brushes.Black, rectDraw3, strRightFormat);
            e.Graphics.DrawString("Total:  " + totalChequeTotal.ToString("N"), FontRptHeader, Brushes.Black, rectDraw4, strRightFormat);

            iY = iY + 20;
            e.Graphics.DrawLine(pen, 0, iY, printArea.Right, iY);

        }
        /// <summary>
        /// Draws the centered title, the practice title from the shared cache, today's date on the
        /// left, the page number on the right and a rule under them; iY comes back 60 units lower.
        /// </summary>
        private void PrintHeader(PrintPageEventArgs e, Pen pen, float iX, ref float iY, Font FontHeaderLg, Font FontHeaderSm, Font FontRptHeader, ref RectangleF printArea)
        {
            RectangleF rectDraw = new RectangleF(iX, iY, 800, 30);
            String headerString = "Post-dated Cheques Report (Summary)";
            e.Graphics.DrawString(headerString, FontHeaderLg, Brushes.Black, rectDraw, strCenterFormat);

            iY = iY + 30;
            RectangleF rectDraw2 = new RectangleF(iX, iY, 800, 15);
            e.Graphics.DrawString(Rallato.POAssist.RallatoSysCache.Practice.Title, FontHeaderSm, Brushes.Black, rectDraw2, strCenterFormat);

            iY = iY + 30;
            e.Graphics.DrawString("Date: " + DateTime.Today.ToShortDateString(), FontRptHeader, Brushes.Black, iX - 15, iY);
            e.Graphics.DrawString("Page: " + pagecnt.ToString(), FontRptHeader, Brushes.Black, iX + 650, iY);
            e.Graphics.DrawLine(pen, 0, iY + 15, printArea.Right, iY + 15);
        }

        /// <summary>
        /// Draws a short rule, then the count and total of a finished year under the Count and
        /// Total columns, and returns iY 20 units lower. It also adds the month counters to the
        /// grand totals and zeroes them.
        /// </summary>
        private float PrintSubtotalLine(PrintPageEventArgs e, Pen pen, float iY, Font FontRptHeader, decimal total, int guarChequeCount)
        {
            e.Graphics.DrawLine(pen, 75, iY, 600, iY);
            iY = iY + 5;
            RectangleF rectDraw3 = new RectangleF(225, iY, 150, 18);
            RectangleF rectDraw4 = new RectangleF(375, iY, 150, 18);
            e.Graphics.DrawString("Number of Cheques:  " + guarChequeCount.ToString(), FontRptHeader, Brushes.Black, rectDraw3, strRightFormat);
            e.Graphics.DrawString("Total:  " + total.ToString("N"), FontRptHeader, Brushes.Black, rectDraw4, strRightFormat);
            totalChequeCount += monthChequeCount;
            totalChequeTotal += monthChequeTotal;
            monthChequeCount = 0;
            monthChequeTotal = 0;
            iY = iY + 15;
            return iY;
        }

        /// <summary>
        /// Draws the Month, Count and Total headings with a rule beneath and returns iY 35 units
        /// lower than it received.
        /// </summary>
        private float PrintMonthHeaderLine(PrintPageEventArgs e, Pen pen, float iY, Font FontRptHeader)
        {
            iY = iY + 15;
            RectangleF rectDraw20 = new RectangleF(75, iY, 150, 18);
            RectangleF rectDraw21 = new RectangleF(225, iY, 150, 18);
            RectangleF rectDraw22 = new RectangleF(375, iY, 150, 18);
            e.Graphics.DrawString("Month", FontRptHeader, Brushes.Black, rectDraw20);
            e.Graphics.DrawString("Count", FontRptHeader, Brushes.Black, rectDraw21, strRightFormat);
            e.Graphics.DrawString("Total", FontRptHeader, Brushes.Black, rectDraw22, strRightFormat);
            iY = iY + 15;
            e.Graphics.DrawLine(pen, 75, iY, 600, iY);
            iY = iY + 5;
            return iY;
        }


        /// <summary>
        /// Draws one month row in columns starting at x 75, 225 and 375, with the count and amount
        /// right-aligned and the amount in number format with group separators; returns iY 15 units
        /// lower.
        /// </summary>
        private float PrintMonthLine(PrintPageEventArgs e, float iY, Font FontRptBody, decimal total, int guarChequeCount, string month)
        {
            // Create rectangle for drawing.
            RectangleF rectDraw2 = new RectangleF(75, iY, 150, 18);
            RectangleF rectDraw3 = new RectangleF(225, iY, 150, 18);
            RectangleF rectDraw4 = new RectangleF(375, iY, 150, 18);
            e.Graphics.DrawString(month, FontRptBody, Brushes.Black, rectDraw2);
            e.Graphics.DrawString(guarChequeCount.ToString(), FontRptBody, Brushes.Black, rectDraw3, strRightFormat);
            e.Graphics.DrawString(total.ToString("N"), FontRptBody, Brushes.Black, rectDraw4, strRightFormat);

            iY = iY + 15;
            return iY;
        }
        /// <summary>
        /// Disposes the component container only on an explicit dispose, then lets PrintDocument
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
