/*
 * Lays out a patient's health history across printed pages using a queue of section tasks:
 * allergies, conditions, medications, a spacer, the free-text note and contact details.
 * OnBeginPrint fills the queue and OnPrintPage drains it. On each page the header is drawn first,
 * then the task at the front runs until it completes and is dequeued, or throws
 * PageFinishedException, which leaves it queued and requests another page. Per-section counters
 * and the note offset persist between pages so a task resumes where it stopped, and OnEndPrint
 * resets them. All drawing moves the shared printPoint cursor and is checked against
 * printPageSize.
 */
using Rallato.PORep.HealthHistory;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using Rallato.POAssist;
using System.Drawing;
using System.Linq;

namespace HealthHistory
{

    public class HealthHistoryReport : PrintDocument
    {
        public delegate void PrintPageEventHandler(object sender, PrintPageEventArgs e);

        /// <summary>
        /// Frame padding: marginXSize widens a section frame sideways, and marginYSize adds
        /// vertical space above and below a list section's content.
        /// </summary>
        Size marginSize = new Size(5, 5);
        Size marginXSize = new Size(5, 0);
        Size marginYSize = new Size(0, 5);

        Font bodyTextFont = new Font("Arial", 9);
        Font headerTextFont = new Font("Arial", 10);
        Font headerTextBoldFont = new Font("Arial", 10, FontStyle.Bold);

        private HHFormViewModel _viewModel;

        /// <summary>
        /// Pending sections in print order; a task that returns true is removed, and one that
        /// throws stays at the front so the next page runs it again.
        /// </summary>
        Queue<Func<Graphics, bool>> _printTaskQueue;
        /// <summary>
        /// List entries already consumed per section, printed or skipped as inactive, used as the
        /// GetRange start when a section resumes on a later page.
        /// </summary>
        int conditionsPrinted = 0;
        int allergiesPrinted = 0;
        int medicationsPrinted = 0;
        /// <summary>
        /// Offset into the LF-normalised note of the text printed on earlier pages; split text is
        /// taken from here.
        /// </summary>
        int _noteCharactersPrinted = 0;
        /// <summary>
        /// Set by PrintPageHeader and cleared by the conditions, medications, spacer and contact
        /// tasks. Since the spacer always runs before the note, it is still true in the note task
        /// only when the note is the first task on the page, which is when the note may be split
        /// instead of deferred.
        /// </summary>
        bool _isNewPage = false;
        int _pageNumber = 0;
        int _pageYAfterHeader = 0;

        /// <summary>
        /// Printable area, which is the paper size minus only the left and top margins; every fit
        /// test compares against its Height.
        /// </summary>
        public Size printPageSize;
        /// <summary>
        /// Shared drawing cursor: each drawing helper starts here and moves Y down by what it drew.
        /// </summary>
        public Point printPoint;

        /// <summary>
        /// Table header shared by all three lists; the first cell is blank because each section
        /// task draws its own label at that spot.
        /// </summary>
        List<string> HH_HEADER = new List<string>() { "", "Reported Date", "Inactivated Date", "Note" };
        List<int> HH_COLUMN_WIDTHS;

        public HealthHistoryReport(HHFormViewModel viewModel)
        {
            _viewModel = viewModel;
        }
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            // Rebuilt for every print run, so printing the document again starts over from
            // allergies.
            _printTaskQueue = new Queue<Func<Graphics, bool>>();
            _printTaskQueue.Enqueue(PrintAllergiesTask);
            _printTaskQueue.Enqueue(PrintConditionsTask);
            _printTaskQueue.Enqueue(PrintMedicationsTask);
            _printTaskQueue.Enqueue(PutLineBreakTask);
            _printTaskQueue.Enqueue(PrintPatientNoteTask);
            _printTaskQueue.Enqueue(PrintContactInfoTask);

            printPageSize = new Size(DefaultPageSettings.PaperSize.Width - DefaultPageSettings.Margins.Left, DefaultPageSettings.PaperSize.Height - DefaultPageSettings.Margins.Top);
            _pageNumber = 0;
            // Columns take 27, 15, 15 and 43 percent of the printable width; a width of 800 gives
            // 216, 120, 120 and 344, which fill the full width.
            HH_COLUMN_WIDTHS = new List<int>() { printPageSize.Width * 27 / 100, printPageSize.Width * 15 / 100, printPageSize.Width * 15 / 100, printPageSize.Width * 43 / 100 };
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            // Clears resume state so the next run starts with nothing printed; the queue itself is
            // rebuilt in OnBeginPrint.
            conditionsPrinted = 0;
            allergiesPrinted = 0;
            medicationsPrinted = 0;
            _pageNumber = 0;
            _noteCharactersPrinted = 0;
            _isNewPage = true;
        }
        public void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            // Incremented before the header is drawn, so the first page shows 1.
            _pageNumber++;
            // Each page starts the cursor at half the left and top margins.
            printPoint = new Point(DefaultPageSettings.Margins.Left / 2, DefaultPageSettings.Margins.Top / 2);
            PrintPageHeader(e.Graphics);
            _pageYAfterHeader = printPoint.Y;
            try
            {
                // Runs once per task queued when the page began, each pass executing whatever is
                // at the front, so after a task completes the next pass runs the following one.
                for (var i  = _printTaskQueue.Count; i != 0; i--)
                {
                    ExecuteTask(_printTaskQueue.Peek(), e.Graphics);
                }
            }
            catch(PageFinishedException)
            {
                // A task reached the page bottom and is still queued, so it runs first on the
                // requested next page. If the loop ends without this, HasMorePages keeps its
                // default of false and printing stops.
                e.HasMorePages = true;
                return;
            }
        }
        private void ExecuteTask(Func<Graphics, bool> printTask, Graphics graphics)
        {
            // A thrown exception skips the Dequeue, keeping the task for the next page.
            if (printTask.Invoke(graphics))
                _printTaskQueue.Dequeue();
        }
        /// <summary>
        /// Prints the table header row, then each record until a row doesn't fit, and returns how
        /// many records were consumed. Inactive records hidden by ViewInactive are still counted so
        /// the caller's offset moves past them. For example, [active, inactive, active] with
        /// ViewInactive false and enough room returns 3 after drawing two rows.
        /// </summary>
        int PrintHealthHistoryList(List<HealthHistLinkRecord> hhList, Graphics printGraphics)
        {
            int i = 0;
            Font font = new Font(bodyTextFont, FontStyle.Bold);
            PrintRow(HH_HEADER, HH_COLUMN_WIDTHS, printGraphics, font);
            foreach (var hhRecord in hhList)
            {
                if (!_viewModel.ViewInactive && !hhRecord.Status)
                {
                    i++;
                    continue;
                }
                if (!PrintHealthHistoryRecord(hhRecord, printGraphics, bodyTextFont))
                    break;
                i++;
            }
            return i;
        }
        private bool PrintHealthHistoryRecord(HealthHistLinkRecord hhRecord, Graphics printGraphics, Font font)
        {
            // The description is tab-indented to sit under the section label, and the third column
            // stays blank for active records.
            List<string> columns = new List<string>()
                    {
                        "\t" + hhRecord.Description,
                        hhRecord.Reporteddate.ToShortDateString(),
                        FormatEndDate(hhRecord),
                        hhRecord.Note,
                    };
            return PrintRow(columns, HH_COLUMN_WIDTHS, printGraphics, font);
        }
        /// <summary>
        /// Draws a row only if its tallest cell fits above printPageSize.Height; otherwise it
        /// returns false and draws nothing. All cells share that height so they line up, and the
        /// cursor then drops by it.
        /// </summary>
        private bool PrintRow(List<string> columns, List<int> columnWidths, Graphics printGraphics, Font font)
        {
            if (columns.Count != columnWidths.Count)
                throw new ArgumentException("Column number is not equal");
            var maxCellHeight = CalculateRowHeight(printGraphics, columns, columnWidths, font);
            if (printPoint.Y + maxCellHeight > printPageSize.Height)
                return false;
            int i = 0;
            // Point is a struct, so stepping cellPoint across the columns leaves printPoint's X
            // unchanged.
            var cellPoint = printPoint;
            foreach (var column in columns)
            {
                Rectangle cell = new Rectangle(cellPoint, new Size(columnWidths[i], maxCellHeight));
                printGraphics.DrawString(column, font, Brushes.Black, cell);
                cellPoint.X = cell.Right;
                i++;
            }
            printPoint.Y += maxCellHeight;
            return true;
        }
        /// <summary>
        /// Drawing counterpart of MeasureText with the same signature: it wraps the text to the
        /// printable width, draws it and moves the cursor down by its height.
        /// </summary>
        private SizeF PrintText(Graphics printGraphics, string textToPrint, Font printFont)
        {
            StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
            SizeF textSize = printGraphics.MeasureString(textToPrint, printFont, printPageSize, format);
            RectangleF rect = new RectangleF(printPoint.X, printPoint.Y, printPageSize.Width, textSize.Height);
            printGraphics.DrawString(textToPrint, printFont, Brushes.Black, rect);
            printPoint.Y += Convert.ToInt32(rect.Height);
            return textSize;
        }
        /// <summary>
        /// With MeasureText this gives the height of the heading and note without moving the
        /// cursor; with PrintText it draws them. SizeF addition sums the two heights.
        /// </summary>
        SizeF PrintPatientNote(string patientNote, Graphics printGraphics,
           Func<Graphics, string, Font, SizeF> DrawTextFunc)
        {
            return DrawTextFunc(printGraphics, "Health History Notes:\n", headerTextBoldFont) +
                    DrawTextFunc(printGraphics, patientNote, bodyTextFont);
        }
        private void PrintPageHeader(Graphics printGraphics)
        {
            StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Near;

            Rectangle textArea = new Rectangle(printPoint, printPageSize);
            Font titleFont = new Font("Arial", 18, FontStyle.Bold);
            printGraphics.DrawString("Health History", titleFont, Brushes.Black, textArea, format);
            printPoint.Y += TextRenderer.MeasureText("Health History", titleFont).Height;

            RectangleF computerName = new RectangleF(printPoint, printPageSize);
            printGraphics.DrawString(RallatoSysCache.Practice.Title, new Font("Arial", 14), Brushes.Black, computerName, format);
            printPoint.Y += TextRenderer.MeasureText(RallatoSysCache.Practice.Title, new Font("Arial", 14)).Height;

            RectangleF patientInformation = new RectangleF(printPoint, printPageSize);
            // This line's height doesn't advance the cursor; only the line break below moves it.
            printGraphics.DrawString(_viewModel.CurrentPatient.FirstName + " " + _viewModel.CurrentPatient.LastName + ", DOB: " + _viewModel.CurrentPatient.BirthDate.ToShortDateString(), new Font("Arial", 10), Brushes.Black, patientInformation, format);

            PutLineBreak();

            Rectangle printDate = new Rectangle(printPoint, printPageSize);
            format.Alignment = StringAlignment.Near;
            printGraphics.DrawString("Date: ", headerTextBoldFont, Brushes.Black, printDate, format);
            // The date is drawn in the same rectangle, shifted right by the measured width of the
            // bold label.
            int pageN = Convert.ToInt32(MeasureText(printGraphics, "Date: ", headerTextBoldFont).Width);
            printDate.X += pageN;
            printDate.Width -= pageN;

            printGraphics.DrawString(System.DateTime.Today.ToShortDateString(), headerTextFont, Brushes.Black, printDate);

            // The page number is right-aligned, then the rectangle is narrowed by the number's
            // width so the right-aligned "Page: " label ends just before it.
            format.Alignment = StringAlignment.Far;
            printGraphics.DrawString(_pageNumber.ToString(), headerTextFont, Brushes.Black, printDate, format);
            pageN = Convert.ToInt32(MeasureText(printGraphics, _pageNumber.ToString(), headerTextFont).Width);
            printDate.Width -= pageN;
            printGraphics.DrawString("Page: ", headerTextBoldFont, Brushes.Black, printDate, format);
            PutLineBreak();
            PutLineBreak();

            _isNewPage = true;
        }
        private void PutLineBreak()
        {
            // Fixed 15-unit gap, the same as the minimum row height in CalculateRowHeight.
            printPoint.Y += 15;
        }
        /// <summary>
        /// Lays out the whole contact block through the given function; it is called once with
        /// MeasureText to test the fit and once with PrintText to draw.
        /// </summary>
        private SizeF PrintContactInfo(Graphics printGraphics, Func<Graphics, string, Font, SizeF> DrawTextFunc)
        {
              return DrawTextFunc(printGraphics, "Emergency Contact", headerTextBoldFont) +
                    DrawTextFunc(printGraphics, "\tName: " + _viewModel.EmergencyContactName, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tRelationship: " + _viewModel.EmergencyContactRelationship, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tPhone: " + _viewModel.EmergencyContactPhone, headerTextFont) +
                    DrawTextFunc(printGraphics, "Physician Contact", headerTextBoldFont) +
                    DrawTextFunc(printGraphics, "\tName: " + _viewModel.PrimaryCarePhysicianName, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tPhone: " + _viewModel.PrimaryCarePhysicianPhone, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tSpecialty: " + _viewModel.PrimaryCarePhysicianSpeciality, headerTextFont) +
                    DrawTextFunc(printGraphics, "Preferred Pharmacy", headerTextBoldFont) +
                    DrawTextFunc(printGraphics, "\tName: " + _viewModel.PharmacyName, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tPhone: " + _viewModel.PharmacyPhone, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tFax: " + _viewModel.PharmacyFax, headerTextFont) +
                    DrawTextFunc(printGraphics, "\tLocation: " + _viewModel.PharmacyLocation + "\n", headerTextFont);
        }

        private SizeF MeasureText(Graphics printGraphics, string textToPrint, Font printFont)
        {
            StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
            SizeF textArea = printGraphics.MeasureString(textToPrint, printFont, printPageSize, format);
            return textArea;
        }

        /// <summary>
        /// Returns the tallest cell height when each column is wrapped to its own width, never less
        /// than 15, so an empty row still takes space.
        /// </summary>
        private int CalculateRowHeight(
            Graphics printGraphics, List<string> columns, List<int> columnWidths, Font font)
        {
            int maxHeight = 15;
            int i = 0;
            foreach (var column in columns)
            {
                StringFormat format = new StringFormat(StringFormatFlags.LineLimit);
                SizeF textArea = printGraphics.MeasureString(column, font, columnWidths[i], format);
                maxHeight = Math.Max(maxHeight, Convert.ToInt32(textArea.Height));
                i++;
            }
            return maxHeight;
        }

        private string FormatEndDate(HealthHistLinkRecord hhRecord)
        {
            string endDate = hhRecord.Enddate.ToShortDateString();
            if (hhRecord.Status)
            {
                endDate = "";
            }

            return endDate;
        }
        /// <summary>
        /// Throws when content of this height would pass the bottom of the printable area;
        /// OnPrintPage catches it and asks for a new page.
        /// </summary>
        public void CheckEndOfPage(SizeF sizeToPut)
        {
            if (printPoint.Y + sizeToPut.Height > printPageSize.Height)
            {
                throw new PageFinishedException("Reached end of the printing page");
            }
        }
        public void CheckEndOfPage(bool condition)
        {
            if (condition)
            {
                throw new PageFinishedException("Reached end of the printing page");
            }
        }
        /// <summary>
        /// Greedily collects pieces of the unprinted rest of the note, split on the separator,
        /// while the heading plus the collected text still fits below the cursor. Each piece is
        /// added with the separator in front, so for "a\nb" the result grows to "\na", then
        /// "\na\nb". An empty result means not even the first piece fits.
        /// </summary>
        private string GetPatientNoteWordsThatFitOnPageSplitBy(Graphics graphics,
            string patientNote, char seperator)
        {
            string patientNoteWordsThatFitOnPage = "";
            var notePartitions = patientNote.Substring(_noteCharactersPrinted).Split(seperator);
            foreach (var notePartition in notePartitions)
            {
                var textInfo = PrintPatientNote(patientNoteWordsThatFitOnPage + seperator + notePartition,
                    graphics, MeasureText);
                if (IsNotEnoughSpaceOnCurrentPage(textInfo))
                    break;
                patientNoteWordsThatFitOnPage += seperator + notePartition;
            }
            return patientNoteWordsThatFitOnPage;
        }
        public bool IsNotEnoughSpaceOnCurrentPage(SizeF sizeOfPatientNote)
        {
            return printPoint.Y + sizeOfPatientNote.Height > printPageSize.Height;
        }
        /// <summary>
        /// Draws the label and as many remaining rows as fit, or one line when the list is empty,
        /// then frames what was drawn. If rows remain it throws after framing. For example, with 10
        /// allergies and room for 6, page two gets GetRange(6, 4).
        /// </summary>
        private bool PrintAllergiesTask(Graphics graphics)
        {
            var allergies = _viewModel.AllergyList;
            Rectangle sectionRectangle = new Rectangle(printPoint - marginXSize, printPageSize);

            if (allergiesPrinted != allergies.Count)
            {
                printPoint += marginYSize;
                // The label doesn't move the cursor, so it lands in the blank first cell of the
                // header row printed next.
                graphics.DrawString("Allergies:", headerTextBoldFont, Brushes.Black, printPoint);
                allergiesPrinted += PrintHealthHistoryList(
                    allergies.GetRange(allergiesPrinted, allergies.Count - allergiesPrinted), graphics);
                printPoint += marginYSize;
            }
            else if (allergies.Count == 0)
            {
                printPoint += marginYSize;
                PrintText(graphics, "Allergies:\tNo Reported Allergies", headerTextBoldFont);
                printPoint += marginYSize;
            }
            // The frame runs from the section's start to the current cursor, widened by 5 on each
            // side.
            sectionRectangle.Height = printPoint.Y - sectionRectangle.Y;
            sectionRectangle.Size += marginXSize + marginXSize;
            graphics.DrawRectangle(new Pen(Brushes.Black), sectionRectangle);

            CheckEndOfPage(allergiesPrinted != allergies.Count);
            return true;
        }
        private bool PutLineBreakTask(Graphics printGraphics)
        {
            // When even a 15-unit gap doesn't fit, the spacer moves to the next page.
            CheckEndOfPage(new SizeF(printPageSize.Width, 15));
            PutLineBreak();
            _isNewPage = false;
            return true;
        }
        private bool PrintContactInfoTask(Graphics printGraphics)
        {
            // The block is measured first and never split; if it doesn't fit, nothing is drawn and
            // the task runs again on the next page.
            CheckEndOfPage(PrintContactInfo(printGraphics, MeasureText));
            Rectangle sectionRectangle = new Rectangle(printPoint - marginSize, printPageSize);
            PrintContactInfo(printGraphics, PrintText);
            sectionRectangle.Height = printPoint.Y - sectionRectangle.Y;
            sectionRectangle.Size += marginSize + marginSize;
            printGraphics.DrawRectangle(new Pen(Brushes.Black), sectionRectangle);
            _isNewPage = false;
            return true;
        }

        /// <summary>
        /// Prints the note in a frame. If it doesn't fit and other content is already on the page,
        /// it throws to retry on a fresh page. When it is the first task on the page, it prints
        /// what fits, split on lines or, when no whole line fits, on spaces. It then advances
        /// _noteCharactersPrinted and throws if text remains.
        /// </summary>
        private bool PrintPatientNoteTask(Graphics graphics)
        {
            var endOfNote = true;

            // Windows line endings become LF so the '\n' split and the character offsets work on
            // one-character breaks.
            var patientNote = _viewModel.MedAlertNote.Replace("\r\n", "\n");
            var patientNoteToPrint = patientNote;

            // The fit test measures the whole note with its heading, while any split works on the
            // text after _noteCharactersPrinted.
            var noteRegionSize = PrintPatientNote(patientNote, graphics, MeasureText);
            if (IsNotEnoughSpaceOnCurrentPage(noteRegionSize) && _isNewPage == false)
            {
                CheckEndOfPage(noteRegionSize);
                return false;
            }
            if (IsNotEnoughSpaceOnCurrentPage(noteRegionSize) && _isNewPage == true)
            {
                patientNoteToPrint = GetPatientNoteWordsThatFitOnPageSplitBy(graphics, patientNote, '\n');
                if (patientNoteToPrint.Length == 0)
                    patientNoteToPrint = GetPatientNoteWordsThatFitOnPageSplitBy(graphics, patientNote, ' ');
                _noteCharactersPrinted += patientNoteToPrint.Length;
                endOfNote = _noteCharactersPrinted >= patientNote.Length;
            }
            Rectangle sectionRectangle = new Rectangle(printPoint - marginSize, printPageSize);
            // PrintText draws the heading and text and returns their combined height, which sets
            // the frame's height.
            sectionRectangle.Height = Convert.ToInt32(PrintPatientNote(patientNoteToPrint, graphics, PrintText).Height);
            sectionRectangle.Size += marginSize + marginSize;
            graphics.DrawRectangle(new Pen(Brushes.Black), sectionRectangle);
            PutLineBreak();

            if (!endOfNote)
                throw new PageFinishedException("Reached end of the printing page");
            return true;
        }
        /// <summary>
        /// Same flow as the allergies task, for conditions; it also clears _isNewPage.
        /// </summary>
        private bool PrintConditionsTask(Graphics graphics)
        {
            var conditions = _viewModel.CondList;
            Rectangle sectionRectangle = new Rectangle(printPoint - marginXSize, printPageSize);
            if (conditionsPrinted != conditions.Count)
            {
                printPoint += marginYSize;
                graphics.DrawString("Conditions:", headerTextBoldFont, Brushes.Black, printPoint);
                conditionsPrinted += PrintHealthHistoryList(
                    conditions.GetRange(conditionsPrinted, conditions.Count - conditionsPrinted), graphics);
                printPoint += marginYSize;
            }
            else if (conditions.Count == 0)
            {
                printPoint += marginYSize;
                PrintText(graphics, "Conditions:\tNo Reported Conditions", headerTextBoldFont);
                printPoint += marginYSize;
            }
            sectionRectangle.Height = printPoint.Y - sectionRectangle.Y;
            sectionRectangle.Size += marginXSize + marginXSize;
            graphics.DrawRectangle(new Pen(Brushes.Black), sectionRectangle);

            CheckEndOfPage(conditionsPrinted != conditions.Count);
            _isNewPage = false;
            return true;
        }
        /// <summary>
        /// Same flow as the conditions task, for medications.
        /// </summary>
        private bool PrintMedicationsTask(Graphics graphics)
        {
            var medications = _viewModel.MedList;
            Rectangle sectionRectangle = new Rectangle(printPoint - marginXSize, printPageSize);
            if (medicationsPrinted != medications.Count)
            {
                printPoint += marginYSize;
                graphics.DrawString("Medications:", headerTextBoldFont, Brushes.Black, printPoint);
                medicationsPrinted += PrintHealthHistoryList(
                    medications.GetRange(medicationsPrinted, medications.Count - medicationsPrinted), graphics);
                printPoint += marginYSize;
            }
            else if (medications.Count == 0)
            {
                printPoint += marginYSize;
                PrintText(graphics, "Medications:\tNo Reported Medications", headerTextBoldFont);
                printPoint += marginYSize;
            }
            sectionRectangle.Height = printPoint.Y - sectionRectangle.Y;
            sectionRectangle.Size += marginXSize + marginXSize;
            graphics.DrawRectangle(new Pen(Brushes.Black), sectionRectangle);

            CheckEndOfPage(medicationsPrinted != medications.Count);
            _isNewPage = false;
            return true;
        }
    }
}
