/*
 * Holds one patient's statement data: identity, contact details and address, aged balances,
 * totals, delivery flags and grouped line items. Submission.Statement wraps an instance and
 * serializes most of these values. The checks below decide whether the statement can go by email,
 * mail or text. Every check reads Address without a null test, so Address must be set before any
 * of them is called.
 */
using System;
using System.Collections.Generic;
using Pelnero.BillingStatements.Entities.Responses;
using Rallato.Common.QuickBill;

namespace Pelnero.BillingStatements.Entities
{
    using Rallato.Common.Patient;

    public class BillingStatement
    {
        /// <summary>
        /// Starts with an empty outer list, so groups can be added without a null check. Each inner
        /// list is one group of line items.
        /// </summary>
        public BillingStatement() => LineItemGroups = new List<List<LineItem>>();

        public int PatientId { get; set; }
        public string PatientGuid { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MI { get; set; }
        public string ChartNumber { get; set; }

        /// <summary>
        /// Reference number that will render on Statement PDF / Report. Different from statement ID
        /// created by eTrans db.
        /// </summary>
        public long ReferenceNumber { get; set; }

        public DateTime DateOfBirth { get; set; }

        public string Email { get; set; }

        public bool SendByEmail { get; set; }

        /// <summary>
        /// Electronic and mail delivery default to on, while SendByEmail and SendByText default to
        /// off.
        /// </summary>
        public bool SendElectronically { get; set; } = true;

        public bool SendByMail { get; set; } = true;

        public Address Address { get; set; }

        public DateTime LastVisitDate { get; set; }

        public DateTime BalanceForwardDate { get; set; }

        public decimal BalanceForwardAmount { get; set; }

        public decimal Balance0to30Days { get; set; }

        public decimal Balance31to60Days { get; set; }

        public decimal Balance61to90Days { get; set; }

        public decimal BalanceOver90Days { get; set; }

        /// <summary>
        /// Amount due at the time statement was pulled
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// This is 'Procedure Charges' on the statement.
        /// </summary>
        public decimal TotalPatientAmount { get; set; }

        public decimal StatementCredit { get; set; }
        public decimal StatementDebit { get; set; }
        public decimal Credit { get; set; }
        public decimal Debit { get; set; }

        public string ProviderId { get; set; }

        public DateTime LastPayDate { get; set; }

        public decimal LastPaymentAmount { get; set; }

        public DateTime LastBillingDate { get; set; }

        public int PrimaryInsuranceId { get; set; }

        /// <summary>
        /// Nullable. Submission.Statement sends a null value as 0 through GetValueOrDefault.
        /// </summary>
        public decimal? TotalInsuranceEstimate { get; set; }

        public decimal PaymentDueNow { get; set; }

        public string PaymentDueDate { get; set; }

        public DateTime ReportDate { get; set; }

        public string StatementMessage { get; set; }

        public string DunningMessage { get; set; }

        public string GuarantorNote { get; set; }

        public string StatementDetailsFooter { get; set; }

        public List<List<LineItem>> LineItemGroups { get; set; }

        public bool SendByText { get; set; }

        public bool UseTitle { get; set; }

        public string Title { get; set; }

        public ElectronicStatementUpdateResponse UpdateResponse { get; set; }

        public DeliveryMethod GuarantorBillingPreference { get; set; }  

        public bool PhoneTextConsent { get; set; }

        public bool AllClaimsPartiallyPaid { get; set; }

        /// <summary>
        /// Returns the first failing reason in a fixed order: address fields, then zip validity,
        /// then email and date of birth, then a generic fallback. Example: a full, valid address
        /// with a blank Email and a date of birth set gives "Missing email address". Both statement
        /// and its Address must be non-null.
        /// </summary>
        public static string GetSubmissionFailReason(BillingStatement statement)
        {
            if (string.IsNullOrWhiteSpace(statement.Address.Line1) ||
                string.IsNullOrWhiteSpace(statement.Address.City) ||
                string.IsNullOrWhiteSpace(statement.Address.State) ||
                string.IsNullOrWhiteSpace(statement.Address.Zip))
            {
                return "Missing address information";
            }

            // This check is reached only when all four address fields are non-blank. That makes it
            // the place where a zip that is present but rejected by the IsValidZip extension gets
            // reported.
            if (statement.Address.Zip == null || !(statement.Address.Zip.IsValidZip()))
            {
                return "Invalid zip code";
            }

            // We need both for SendByEmail to be true
            if (string.IsNullOrWhiteSpace(statement.Email) &&
                statement.DateOfBirth == DateTime.MinValue)
            {
                return "Missing email and date of birth";
            }

            if (string.IsNullOrWhiteSpace(statement.Email))
            {
                return "Missing email address";
            }

            if (statement.DateOfBirth == DateTime.MinValue)
            {
                return "Missing date of birth";
            }

            // Reached when every check above passes, so the statement met these conditions but was
            // not picked for sending.
            return "Not selected to be sent";
        }

        /// <summary>
        /// Uses the same conditions GetSubmissionFailReason tests. A false result here therefore
        /// always maps to one of that method's specific reasons.
        /// </summary>
        public bool IsValidForSendEmail()
        {
            return !string.IsNullOrWhiteSpace(this.Email) &&
                   this.DateOfBirth != DateTime.MinValue &&
                   this.IsValidAddress();
        }

        public bool IsValidForSendMail()
        {
            return IsValidAddress();
        }

        public bool IsValidForSendText()
        {
            // Requires a non-blank mobile phone on top of the full postal address. The phone's
            // format is not checked here.
            return !string.IsNullOrWhiteSpace(this.Address.MobilePhone) &&
                   this.IsValidAddress();
        }

        private bool IsValidAddress()
        {
            // The && chain short-circuits, so IsValidZip only ever runs on a non-blank zip.
            return !string.IsNullOrWhiteSpace(this.Address.Line1) &&
                   !string.IsNullOrWhiteSpace(this.Address.City) &&
                   !string.IsNullOrWhiteSpace(this.Address.State) &&
                   !string.IsNullOrWhiteSpace(this.Address.Zip) &&
                   this.Address.Zip.IsValidZip();
        }
    }
}
