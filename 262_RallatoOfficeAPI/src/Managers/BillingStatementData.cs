/*
 * Holds the billing statement settings that are stored as XML for a scheduled task, and builds the
 * short summary shown for a scheduled line. BuildLineDescription walks the ranges, filters and
 * print options in a fixed order and adds a comma-separated fragment for each one that applies,
 * collapsing "<ALL>" or empty ranges to "All". The final ", " is trimmed, so a settings object
 * with every range open and StatementDateOffset set to Today and no options gives "Guar:All,
 * Prov:All, BT:All, Date:Today".
 */
using System;
using Rallato.Common.RecurringTasks;

namespace Rallato.Office.API.Managers
{
    public class BillingStatementData
    {
        public string GuarFrom { get; set; }
        public string GuarTo { get; set; }

        public int GuarIdFrom { get; set; }
        public int GuarIdTo { get; set; }

        public string ProviderFrom { get; set; }
        public string ProviderTo { get; set; }

        public byte? BillingTypeFrom { get; set; }
        public byte? BillingTypeTo { get; set; }

        public string MinBalToBill { get; set; }
        public bool IncludeCreditBal { get; set; }

        public bool SkipAccountsWOIC { get; set; }
        public string PatPortionLessThan { get; set; }
        public bool UnlessClaimPartiallyPaid { get; set; }

        public bool IncludeOutstandingProcs { get; set; }

        public bool InsEstimate { get; set; }
        public bool AgreedPayment { get; set; }
        public bool PracticeInfo { get; set; }

        public bool MailingLabels { get; set; }
        public int NumCollumns { get; set; }

        public bool AccountAging { get; set; }
        public bool CreditCard { get; set; }

        public bool ExcludeOutstanding { get; set; }

        public bool NotBeenBilledSince { get; set; }

        public bool OnlyBillAccountsAging { get; set; }
        public string AccountsAging { get; set; }

        public bool SortByPatientName { get; set; }
        public bool PrintDueDate { get; set; }
        public bool OnlyPayPlans { get; set; }
        public int DaysFromStatementDate { get; set; }

        public string ReportName { get; set; }

        public ERelativeDateOffset NotBilledSinceOffset { get; set; }
        public ERelativeDateOffset StatementDateOffset { get; set; }
        public ERelativeDateOffset BalanceForwardOffset { get; set; }

        public int NotBilledSinceUnits { get; set; }
        public int StatementDateUnits { get; set; }
        public int BalanceForwardUnits { get; set; }

        public bool PrintStatements { get; set; }

        /// <summary>
        /// Deserialized objects keep UseDefaultData false unless the XML says otherwise;
        /// BillingStatementManager sets it to true when there are no saved settings.
        /// </summary>
        public BillingStatementData()
        {
            this.UseDefaultData = false;
        }
        public bool UseDefaultData { get; set; }

        /// <summary>
        /// Each section appends "Label:value, " and the trailing separator is removed at the end,
        /// so the order of the sections fixes the order in the summary.
        /// </summary>
        public string BuildLineDescription()
        {
            string lineDescription = String.Empty;
            string ALL = "<ALL>";
            string from = "All";
            string to = "All";
            // The name is odd but the value is the text "All", used in place of whichever
            // guarantor bound equals "<ALL>".
            string zero = "All";

            // One open end does not collapse the range: GuarFrom "<ALL>" with GuarTo "Smith" gives
            // "Guar:All-Smith, ".
            if ((GuarFrom == ALL) && (GuarTo == ALL))
            {
                lineDescription += "Guar:All, ";
            }
            else
            {
                from = (GuarFrom == ALL) ? zero : GuarFrom;
                to = (GuarTo == ALL) ? zero : GuarTo;
                lineDescription += "Guar:" + from + "-" + to + ", ";
            }

            // Provider ends are mapped one at a time and the pair collapses to "Prov:All, " only
            // when both became "All"; for example "<ALL>" and "12" give "Prov:All-12, ".
            if (ProviderFrom == ALL)
            {
                from = "All";
            }
            else
            {
                from = ProviderFrom;
            }
            if (ProviderTo == ALL)
            {
                to = "All";
            }
            else
            {
                to = ProviderTo;
            }
            if (from == "All" && to == "All")
            {
                lineDescription += "Prov:All, ";
            }
            else
            {
                lineDescription += "Prov:" + from + "-" + to + ", ";
            }

            // A billing type counts as "All" when it is null or 0; otherwise its number is
            // printed, so 3 and null give "BT:3-All, ".
            if (BillingTypeFrom == null || (int)BillingTypeFrom == 0)
            {
                from = "All";
            }
            else
            {
                from = BillingTypeFrom.ToString();
            }
            if (BillingTypeTo == null || (int)BillingTypeTo == 0)
            {
                to = "All";
            }
            else
            {
                to = BillingTypeTo.ToString();
            }
            if ((BillingTypeFrom == null || (int)BillingTypeFrom == 0) && (BillingTypeTo == null || (int)BillingTypeTo == 0))
            {
                lineDescription += "BT:All, ";
            }
            else
            {
                lineDescription += "BT:" + from + "-" + to + ", ";
            }

            // MinBalToBill must not be null here, because its Length is read directly; an empty
            // string adds nothing.
            if (MinBalToBill.Length > 0)
            {
                lineDescription += "Min Bal:" + MinBalToBill + ", ";
            }

            if (SkipAccountsWOIC == true)
            {
                // PatPortionLessThan is printed as given, with " Unless Partial Paid" appended
                // when that option is also set.
                lineDescription += "Skip<" + PatPortionLessThan;
                if (UnlessClaimPartiallyPaid == true)
                {
                    lineDescription += " Unless Partial Paid";
                }
                lineDescription += ", ";
            }

            if (NotBeenBilledSince == true)
            {
                lineDescription += "Bill every " + NotBilledSinceUnits.ToString() + " ";
                // An offset outside Days, Weeks, Months and Years is described as days, so 2 with
                // Weeks gives "Bill every 2 Week(s), ".
                switch (NotBilledSinceOffset)
                {
                    case ERelativeDateOffset.Days:
                        lineDescription += "Day(s), ";
                        break;
                    case ERelativeDateOffset.Weeks:
                        lineDescription += "Week(s), ";
                        break;
                    case ERelativeDateOffset.Months:
                        lineDescription += "Month(s), ";
                        break;
                    case ERelativeDateOffset.Years:
                        lineDescription += "Year(s), ";
                        break;
                    default:
                        lineDescription += "Day(s), ";
                        break;

                }
            }

            if (OnlyBillAccountsAging == true)
            {
                // Only the codes "0", "1" and "2" are described, as more than 30, 60 and 90 days;
                // any other value adds nothing even when the option is on.
                if (AccountsAging == "0")
                {
                    lineDescription += "Aging>30 Days, ";
                }
                else if (AccountsAging == "1")
                {
                    lineDescription += "Aging>60 Days, ";
                }
                else if (AccountsAging == "2")
                {
                    lineDescription += "Aging>90 Days, ";
                }
            }

            // Any offset other than Today is shown as units ago, with Days and unknown values
            // falling to the default, so 1 with Months gives "Date:1 Month(s) ago, ".
            if (StatementDateOffset == ERelativeDateOffset.Today)
            {
                lineDescription += "Date:Today, ";
            }
            else
            {
                lineDescription += "Date:" + StatementDateUnits.ToString() + " ";
                switch (StatementDateOffset)
                {
                    case ERelativeDateOffset.Weeks:
                        lineDescription += "Week(s) ago, ";
                        break;
                    case ERelativeDateOffset.Months:
                        lineDescription += "Month(s) ago, ";
                        break;
                    case ERelativeDateOffset.Years:
                        lineDescription += "Year(s) ago, ";
                        break;
                    default:
                        lineDescription += "Day(s) ago, ";
                        break;

                }
            }

            if (AgreedPayment == true)
            {
                lineDescription += "Agreed Pmt, ";
            }
            if (PrintDueDate == true)
            {
                lineDescription += "Due Date, ";
            }
            if (InsEstimate == true)
            {
                lineDescription += "Ins Est, ";
            }
            if (AccountAging == true)
            {
                lineDescription += "Acc Aging, ";
            }
            if (MailingLabels == true)
            {
                lineDescription += "Labels, ";
            }
            if (CreditCard == true)
            {
                lineDescription += "Credit Cards, ";
            }

            // The print options are appended in this fixed order, each only when its flag is true.
            if (IncludeOutstandingProcs != false)
            {
                lineDescription += "Include Procs, ";
            }

            // The check guards the trim so an empty description is returned unchanged instead of
            // being cut.
            if (lineDescription.EndsWith(", "))
                lineDescription = lineDescription.Substring(0, lineDescription.Length - 2);

            return lineDescription;
        }
    }
}
