using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.PORep;
using Rallato.Persist.Core;
using Rallato.PORep.SearchPayment;

namespace SearchPayments
{
    /// <summary>
    /// Search Payments: finds the patient and insurance payments of a date range (payment or entry
    /// date) whose check number, bank number and amount match what is typed, lists them with the
    /// patient, payment type and insurance carrier, and prints the list as a report.
    /// </summary>
    public class SearchPaymentsForm : Form
    {
        private const string Caption = "Search Payments";
        private readonly DateTimePicker dateFrom = new DateTimePicker { Name = "dateFrom", Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly DateTimePicker dateTo = new DateTimePicker { Name = "dateTo", Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly CheckBox checkAllDatesFrom = new CheckBox { Name = "checkAllDatesFrom", Text = "All", AutoSize = true };
        private readonly CheckBox checkAllDatesTo = new CheckBox { Name = "checkAllDatesTo", Text = "All", AutoSize = true };
        private readonly RadioButton radioEntryDate = new RadioButton { Name = "radioEntryDate", Text = "Entry date", AutoSize = true };
        private readonly TextBox textCheckNum = new TextBox { Name = "textCheckNum", Width = 100 };
        private readonly TextBox textBankNum = new TextBox { Name = "textBankNum", Width = 100 };
        private readonly TextBox textAmountFrom = new TextBox { Name = "textAmountFrom", Width = 70 };
        private readonly TextBox textAmountTo = new TextBox { Name = "textAmountTo", Width = 70 };
        private readonly CheckBox checkDental = new CheckBox { Name = "checkDental", Text = "Dental carriers", Checked = true, AutoSize = true };
        private readonly CheckBox checkMedical = new CheckBox { Name = "checkMedical", Text = "Medical carriers", Checked = true, AutoSize = true };
        private readonly CheckBox checkHistory = new CheckBox { Name = "checkHistory", Text = "Include history", AutoSize = true };
        private readonly ListView listPayments = new ListView { Name = "listPayments", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly Label labelCount = new Label { Name = "labelCount", AutoSize = true };
        private readonly SearchPaymentCache cache = new SearchPaymentCache();
        private List<SearchPaymentHybrid> found = new List<SearchPaymentHybrid>();
        private int printedRows;
        /// <summary>A printed row: measured to fit, so not clipped (Mono's print surface draws no clipped text).</summary>
        private static readonly StringFormat RowFormat = new StringFormat(StringFormatFlags.NoClip);

        public SearchPaymentsForm()
        {
            Text = Caption;
            ClientSize = new Size(900, 560);
            var criteria = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70, Padding = new Padding(4) };
            criteria.Controls.AddRange(new Control[]
            {
                new Label { Text = "From:", AutoSize = true }, dateFrom, checkAllDatesFrom,
                new Label { Text = "To:", AutoSize = true }, dateTo, checkAllDatesTo,
                new RadioButton { Name = "radioProcDate", Text = "Payment date", AutoSize = true, Checked = true }, radioEntryDate,
                new Label { Text = "Check #:", AutoSize = true }, textCheckNum,
                new Label { Text = "Bank/Branch:", AutoSize = true }, textBankNum,
                new Label { Text = "Amount from:", AutoSize = true }, textAmountFrom,
                new Label { Text = "to:", AutoSize = true }, textAmountTo,
                checkDental, checkMedical, checkHistory,
            });
            foreach (var column in new[] { "Proc Date", "Entry Date", "Name", "Subscriber", "Description", "Insurance Carrier", "Bank/Branch", "Check #", "Amount", "Prov" })
            {
                listPayments.Columns.Add(column, column == "Name" || column == "Description" || column == "Insurance Carrier" ? 140 : 80);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var buttonClose = new Button { Name = "buttonClose", Text = "Close" };
            buttonClose.Click += (sender, e) => Close();
            var buttonPrint = new Button { Name = "buttonPrint", Text = "&Print" };
            buttonPrint.Click += (sender, e) => Print();
            var buttonSearch = new Button { Name = "buttonSearch", Text = "&Search" };
            buttonSearch.Click += (sender, e) => Search();
            buttons.Controls.AddRange(new Control[] { buttonClose, buttonPrint, buttonSearch, labelCount });
            AcceptButton = buttonSearch;
            CancelButton = buttonClose;
            Controls.Add(listPayments);
            Controls.Add(criteria);
            Controls.Add(buttons);
            dateFrom.Value = dateTo.Value = DateTime.Today;
        }

        /// <summary>The criteria as typed.</summary>
        internal SearchPaymentInfo Criteria
        {
            get
            {
                return new SearchPaymentInfo
                {
                    DateFrom = dateFrom.Value.Date,
                    AllDatesFrom = checkAllDatesFrom.Checked,
                    DateTo = dateTo.Value.Date,
                    AllDatesTo = checkAllDatesTo.Checked,
                    ReportDate = DateTime.Today,
                    CheckNum = textCheckNum.Text.Trim(),
                    BankNum = textBankNum.Text.Trim(),
                    AmountFrom = textAmountFrom.Text.Trim(),
                    AmountTo = textAmountTo.Text.Trim(),
                    IncludeDentalCarriers = checkDental.Checked,
                    IncludeMedicalCarriers = checkMedical.Checked,
                    IncludeHistory = checkHistory.Checked,
                };
            }
        }

        /// <summary>The payments that match the criteria, in date order.</summary>
        internal List<SearchPaymentHybrid> FindPayments(SearchPaymentInfo criteria)
        {
            decimal amountFrom, amountTo;
            bool hasFrom = decimal.TryParse(criteria.AmountFrom, NumberStyles.Currency, CultureInfo.CurrentCulture, out amountFrom);
            bool hasTo = decimal.TryParse(criteria.AmountTo, NumberStyles.Currency, CultureInfo.CurrentCulture, out amountTo);
            DateTime from = criteria.AllDatesFrom ? new DateTime(1900, 1, 1) : criteria.DateFrom;
            DateTime to = criteria.AllDatesTo ? new DateTime(2999, 12, 31) : criteria.DateTo.AddDays(1).AddTicks(-1);
            bool useProcDate = !radioEntryDate.Checked;
            Func<decimal, string, string, bool, bool> matches = (amount, check, bank, history) =>
                (criteria.IncludeHistory || !history)
                && (criteria.CheckNum.Length == 0 || string.Equals((check ?? string.Empty).Trim(), criteria.CheckNum, StringComparison.OrdinalIgnoreCase))
                && (criteria.BankNum.Length == 0 || string.Equals(bank.Trim(), criteria.BankNum, StringComparison.OrdinalIgnoreCase))
                && (!hasFrom || amount >= amountFrom) && (!hasTo || amount <= amountTo);
            cache.PurgeCaches();
            var rows = new List<SearchPaymentHybrid>();
            using (Connection con = Manager.GetNewConnection())
            {
                foreach (SearchPaymentRecord payment in SearchPaymentRecord.LoadByDateRange(con, from, to, useProcDate))
                {
                    if (matches(payment.Amount, payment.CheckNum, payment.BankNumber, payment.History))
                    {
                        rows.Add(Row(payment.Date, payment.CreateDate, payment.ProviderId, payment.Amount, payment.CheckNum, payment.BankNumber, payment.History,
                            cache.PatientName(payment.PatientNameCacheId), payment.PatientNameCacheId, string.Empty, cache.PaymentDescription(payment.PaymentDescriptionCacheId), string.Empty));
                    }
                }
                foreach (InsPaymentRecord payment in InsPaymentRecord.LoadByDateRange(con, from, to, useProcDate))
                {
                    EInsCarrierFlag flag = cache.InsFlag(payment.InsFlagCacheId);
                    bool carrierWanted = flag == EInsCarrierFlag.Medical ? criteria.IncludeMedicalCarriers : criteria.IncludeDentalCarriers;
                    if (carrierWanted && matches(payment.Amount, payment.CheckNum, payment.BankNumber, payment.History))
                    {
                        SearchPaymentHybrid row = Row(payment.Date, payment.CreateDate, payment.ProviderId, payment.Amount, payment.CheckNum, payment.BankNumber, payment.History,
                            cache.PatientName(payment.PatientNameCacheId), payment.PatientNameCacheId, cache.SubscriberName(payment.SubscriberNameCacheId), payment.PaymentDescription,
                            cache.InsuranceCarrier(payment.InsuranceCarrierCacheId));
                        row.InsFlag = (short)flag;
                        row.InsPayType = payment.InsPayType;
                        rows.Add(row);
                    }
                }
            }
            return rows.OrderBy(r => r.Date).ThenBy(r => r.PatientName).ToList();
        }

        private static SearchPaymentHybrid Row(DateTime date, DateTime entered, string provider, decimal amount, string check, string bank, bool history,
            string name, int patientId, string subscriber, string description, string carrier)
        {
            return new SearchPaymentHybrid
            {
                Date = date, CreateDate = entered, ProviderId = provider, AmountF = (float)amount, Amount = amount.ToString("N2"),
                CheckNum = check, BankNumber = bank, History = history, PatientName = name, PatientId = patientId,
                SubscriberName = subscriber, PaymentDescription = description, InsuranceCarrier = carrier,
            };
        }

        private void Search()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                found = FindPayments(Criteria);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            listPayments.BeginUpdate();
            listPayments.Items.Clear();
            foreach (SearchPaymentHybrid row in found)
            {
                listPayments.Items.Add(new ListViewItem(Cells(row)));
            }
            listPayments.EndUpdate();
            labelCount.Text = found.Count + " payment(s), total " + found.Sum(r => (decimal)r.AmountF).ToString("N2");
        }

        private static string[] Cells(SearchPaymentHybrid row)
        {
            return new[]
            {
                row.Date.ToShortDateString(), row.CreateDate.ToShortDateString(), row.PatientName, row.SubscriberName, row.PaymentDescription,
                row.InsuranceCarrier, row.BankNumber.TrimEnd('\0'), row.CheckNum, row.Amount, row.ProviderId,
            };
        }

        /// <summary>Prints the payments found, with the criteria's date range, to the default printer.</summary>
        private void Print()
        {
            if (found.Count == 0)
            {
                MessageBox.Show("There are no payments to print.", Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (var document = new PrintDocument { DocumentName = Caption })
            {
                printedRows = 0;
                document.PrintPage += PrintPage;
                document.Print();
            }
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            using (var font = new Font("Arial", 8))
            {
                // Drawn in points (the margins are in hundredths of an inch): Mono's print surface draws text where it measures it only in points.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                var margins = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
                float y = margins.Top;
                SearchPaymentInfo criteria = Criteria;
                e.Graphics.DrawString(Caption + "  " + (criteria.AllDatesFrom ? "All" : criteria.DateFrom.ToShortDateString()) + " - " + (criteria.AllDatesTo ? "All" : criteria.DateTo.ToShortDateString()), font, Brushes.Black, margins.Left, y);
                y += font.GetHeight(e.Graphics) * 2;
                while (printedRows < found.Count)
                {
                    // The row wraps within the margins; one that would pass the bottom margin goes on the next page.
                    string row = string.Join("  ", Cells(found[printedRows]));
                    float height = e.Graphics.MeasureString(row, font, (int)margins.Width, RowFormat).Height;
                    if (y + height > margins.Bottom)
                    {
                        break;
                    }
                    e.Graphics.DrawString(row, font, Brushes.Black, new RectangleF(margins.Left, y, margins.Width, height), RowFormat);
                    y += height;
                    printedRows++;
                }
                e.HasMorePages = printedRows < found.Count;
            }
        }
    }
}
