using System;
using System.Collections.Generic;
using System.Text;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Submission;
using Rallato.Common.Patient;

namespace Pelnero.BillingStatements.Submission
{
    /// <summary>
    /// Build order matters: StartSenderSection, the Add calls, EndSenderSection per sender, then
    /// GenerateReport to add the skipped part and return the text.
    /// </summary>
    public class FormatEBillSubmissionReport : IFormatEBillSubmissionReport
    {
        /// <summary>
        /// The builder and totals are never reset, so one instance builds one report; reuse would
        /// repeat earlier sections.
        /// </summary>
        private readonly StringBuilder report = new StringBuilder();
        private string successfullySentSection;
        private int statementsSentSuccessfullyCount;
        private decimal totalAmount;
        private string skippedSection;
        private int statementsSkippedCount;
        /// <summary>
        /// Column widths for the sent table add up to maxWidth: 30 + 28 + 16 + 15 = 89.
        /// </summary>
        private const int maxWidth = 89;
        private const int col1Length = 30;
        private const int col2Length = 28;
        private const int col3Length = 16;
        private const int col4Length = 15;
        /// <summary>
        /// Skipped table: 30 + 15 + 12 + 32 = 89, matching maxWidth.
        /// </summary>
        private const int col2SkippedLength = 15;
        private const int col3SkippedLength = 12; 
        private const int col4SkippedLength = 32;
        /// <summary>
        /// Padding is headerLength minus the text length, so a date or time longer than 25
        /// characters just gets no padding.
        /// </summary>
        private const int headerLength = 25;
        private bool hasReportHeader;

        public string GenerateReport()
        {
            // With nothing skipped the whole skipped section, header and totals, is left out.
            if (statementsSkippedCount > 0)
            {
                report.Append(BuildSkippedStatementsBeginSection());
                report.Append(skippedSection);
                report.Append(BuildSkippedTotal(statementsSkippedCount));
            }

            return report.ToString();
        }

        /// <summary>
        /// Uses totals and rows added so far, which are never cleared between senders, so each
        /// sender's section includes all earlier rows.
        /// </summary>
        private void BuildStatementGroupSection()
        {
            report.Append(BuildSuccessfullySentBeginSection());
            report.Append(successfullySentSection);
            report.Append(BuildSuccessfulTotals(totalAmount, statementsSentSuccessfullyCount));
        }

        public void StartSenderSection(List<BillingStatement> statements, int submissionId, Sender sender, string quickBillUserId)
        {
            // The report header is added once, before the first sender section.
            if (!hasReportHeader)
            {
                report.Append(BuildBillingReportHeader());
                hasReportHeader = true;
            }
            
            // A sender with no statements gets no heading block; EndSenderSection still appends
            // the table.
            if (statements.Count > 0)
            {
                report.Append(BuildSenderStartSection(sender, submissionId, quickBillUserId));
            }
        }

        public void EndSenderSection()
        {
                BuildStatementGroupSection();
        }

        private string BuildBillingReportHeader()
        {
            var date = DateTime.Now.Date.ToString("d");
            var time = DateTime.Now.ToString("t");

            return "\r\n"
                   +"Date: "
                   + date
                   + AddSpaces(headerLength - date.Length)
                   + "QuickBill Submission Detail"
                   + AddSpaces(headerLength - time.Length)
                   + "Time: "
                   + time + "\r\n";
        }

        private string BuildSenderStartSection(Sender sender, int correlationId, string quickBillUserId)
        {
            return
                "_________________________________________________________________________________________" 
                + "\r\n" +
                "\r\n" +
                "Practice:       "
                + sender.Name
                + "\r\n" +
                "                "
                + sender.Address.Line1
                + sender.Address.Line2
                + "\r\n" +
                "                "
                + sender.Address.City
                + ", "
                + sender.Address.State
                + " "
                + sender.Address.Zip
                + "\r\n" +
                "\r\n" +
                "QuickBill ID:   "
                + quickBillUserId
                + "\r\n" +
                string.Format("Submission ID:  {0}\r\n", correlationId)
                +
                "_________________________________________________________________________________________" + "\r\n" +
                "\r\n";
        }

        private string BuildSuccessfullySentBeginSection()
        {
            // Each header cell is one column less than its width so that the "|" separator fills
            // the last character.
            return "\r\n" 
                   + CenterText("Email Statements Successfully Sent", maxWidth) + "\r\n"
                   + "\r\n"
                   + CenterText("Guarantor", col1Length -1) + "|"
                   + CenterText("Phone", col2Length -1) + "|"
                   + CenterText("Chart Number", col3Length -1) + "|"
                   + CenterText("Amount", col4Length) + "\r\n"
                   + AddMinus(col1Length -1) + "+" + AddMinus(col2Length -1) + "+" + AddMinus(col3Length -1) + "+" + AddMinus(col4Length) + "\r\n";
        }

        private string AddMinus(int n)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < n; i++)
            {
                sb.Append("-");
            }
            return sb.ToString();
        }

        public void AddToStatementsSuccessfullySentSection(BillingStatement billingStatement)
        {
            totalAmount += billingStatement.TotalPatientAmount;
            statementsSentSuccessfullyCount++;
            var guarantor = GetGuarantorName(billingStatement);
            // Cut to one less than the column so at least one space remains before the phone
            // column.
            guarantor = guarantor.Substring(0, Math.Min(guarantor.Length, col1Length-1)).Trim();
            var phone = billingStatement.Address.Phone;
            // Formatting is only tried when the number leaves more than two spare characters; e.g.
            // 10 digits in 28 gives "(555)123-4567".
            if ((col2Length  - phone.Length) > 2)
            {
                phone = FormatPhoneNumber(phone);
            }
            phone = phone.Substring(0, Math.Min(phone.Length, col2Length));
            var chartNumber = billingStatement.ChartNumber;
            chartNumber = chartNumber.Substring(0, Math.Min(chartNumber.Length, col3Length-1));
            var total = billingStatement.TotalPatientAmount.ToString("C");
            // Amount is right-aligned, padded on the left to col4Length; trimmed so at least one
            // leading space remains.
            total = total.Substring(0, Math.Min(total.Length,col4Length-1));

            successfullySentSection = successfullySentSection + guarantor + AddSpaces(col1Length - guarantor.Length) + phone
                                      + AddSpaces(col2Length - phone.Length) + chartNumber + AddSpaces(col3Length - chartNumber.Length)
                                      + AddSpaces(col4Length - total.Length)+ total + "\r\n";
            
        }

        private static string GetGuarantorName(BillingStatement billingStatement)
        {
            return billingStatement.LastName + ", " + billingStatement.FirstName;
        }

        /// <summary>
        /// Padding is maxWidth minus both parts so the total ends on column 89; a negative count
        /// gives no spaces.
        /// </summary>
        private string BuildSuccessfulTotals(decimal totalAmount, int statementsSentSuccessfully)
        {
            var statementsSent = "Totals:" + AddSpaces(23) + string.Format("{0} Statements Sent", statementsSentSuccessfully);
            var total = totalAmount.ToString("C");
            return
                "-----------------------------------------------------------------------------------------" + "\r\n"
                + statementsSent
                + AddSpaces(maxWidth - total.Length - statementsSent.Length)
                + total + "\r\n";

        }

        private string BuildSkippedStatementsBeginSection()
        {
           return "\r\n" +
                  "_________________________________________________________________________________________" +
                  "\r\n" +
                  "\r\n" +
                  CenterText("Email Statements Not Sent", maxWidth) + "\r\n" +
                  "\r\n" +
                  CenterText("Guarantor", col1Length-1) + "|" +
                  CenterText("Phone", col2SkippedLength-1) + "|" +
                  CenterText("Chart #", col3SkippedLength-1) + "|" +
                  CenterText("Reason Not Sent", col4SkippedLength) + "\r\n" +
                  AddMinus(col1Length-1) + "+" + AddMinus(col2SkippedLength-1) + "+" + AddMinus(col3SkippedLength-1) + "+" + AddMinus(col4SkippedLength) + "\r\n";

        }

        public void AddToStatementsSkippedSection(BillingStatement billingStatement, string reason)
        {
            statementsSkippedCount++;
            var guarantor = GetGuarantorName(billingStatement);
            guarantor = guarantor.Substring(0, Math.Min(guarantor.Length, col1Length-1)).Trim();
            var phone = billingStatement.Address.Phone;
            if ((col2SkippedLength - phone.Length) > 2)
            {
                phone = FormatPhoneNumber(phone);
            }
            phone = phone.Substring(0, Math.Min(phone.Length, col2SkippedLength));
            var chartNumber = billingStatement.ChartNumber;
            chartNumber = chartNumber.Substring(0, Math.Min(chartNumber.Length, col3SkippedLength-1));
            reason = reason.Substring(0, Math.Min(reason.Length, col4SkippedLength));
            // Each new skipped row goes in front, so rows come out newest first, unlike the sent
            // rows.
            skippedSection =  guarantor + AddSpaces(col1Length - guarantor.Length) + phone + AddSpaces(col2SkippedLength - phone.Length)
                             + chartNumber + AddSpaces(col3SkippedLength - chartNumber.Length)  + reason + AddSpaces(col4SkippedLength - reason.Length) + "\r\n" + skippedSection;
            
        }

        private string BuildSkippedTotal(int statementsNotSent)
        {
            var statementsNotSent1 = "Totals:" + AddSpaces(23) + string.Format("{0} Statements Not Sent", statementsNotSent);
            return
                "-----------------------------------------------------------------------------------------" + "\r\n"
                + statementsNotSent1
                + AddSpaces(maxWidth - statementsNotSent1.Length)
                + "\r\n" 
                +"_________________________________________________________________________________________" 
                + "\r\n" +
                "\r\n";
        }

        /// <summary>
        /// Zero or negative n returns an empty string.
        /// </summary>
        private static string AddSpaces(int n)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < n; i++)
            {
                sb.Append(" ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// An odd leftover space goes on the left; e.g. "Phone" in 27 gives 12 spaces before and 11
        /// after.
        /// </summary>
        private string CenterText(string text, int maxSpace)
        {
            var returnString = "";
            text = text.Substring(0, Math.Min(text.Length, maxSpace));
            var extraSpace = maxSpace - text.Length;
            var extra = extraSpace / 2;
            if (extraSpace % 2 == 1)
            {
                returnString += AddSpaces(extra + 1);
            }
            else
            {
                returnString += AddSpaces(extra);
            }
            returnString += text;
            returnString += AddSpaces(extra);
            return returnString;
        }

        private string FormatPhoneNumber(string phone)
        {
            try
            {
                // Any value that does not parse as a number is returned as given.
                return string.Format("{0:(###)###-####}", double.Parse(phone));
            }
            catch
            {
                return phone;
            }
        }
    }
}
