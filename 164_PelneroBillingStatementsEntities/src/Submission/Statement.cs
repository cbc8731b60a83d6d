/*
 * Serialized form of one statement: it wraps a BillingStatement and exposes its fields under the
 * submission's member names. Address, MailToName, the line item groups and both message blocks are
 * set separately by the caller, while ReferenceId writes back to the wrapped statement.
 * StatementGroup holds a list of these, and BillingStatements holds the groups.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Rallato.Common.Patient;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract(Name = "statement")]
    public class Statement
    {
        private readonly BillingStatement billingStatement;

        /// <summary>
        /// Keeps the reference rather than copying values, so serialized output reflects the
        /// BillingStatement as it stands at serialization time, not at construction.
        /// </summary>
        public Statement(BillingStatement billingStatement) => this.billingStatement = billingStatement;

        /// <summary>
        /// The integer PatientId goes out as legacyRecipientId, while PatientGuid becomes
        /// recipientId.
        /// </summary>
        [DataMember(Name = "legacyRecipientId")]
        public int PatientId => this.billingStatement.PatientId;

        [DataMember(Name = "recipientId")]
        public string PatientGuid => this.billingStatement.PatientGuid;

        [DataMember(Name = "recipientLastName")]
        public string LastName => this.billingStatement.LastName;

        [DataMember(Name = "recipientFirstName")]
        public string FirstName => this.billingStatement.FirstName;

        [DataMember(Name = "recipientName")]
        public string MailToName { get; set; }

        [DataMember(Name = "recipientDateOfBirth")]
        public DateTime DateOfBirth => this.billingStatement.DateOfBirth;

        [DataMember(Name = "recipientEmailAddress")]
        public string Email => this.billingStatement.Email;

        [DataMember(Name = "recipientCellPhone")]
        public string MobilePhone { 
            // Reads Address.MobilePhone and formats it with FormatPhone, so the wrapped
            // statement's Address must be non-null when serialized.
            get { return this.billingStatement.Address.MobilePhone.FormatPhone(); }
        }

        [DataMember(Name = "recipientAddress")]
        public AddressSubmission Address { get; set; }

        [DataMember(Name = "accountNumber")]
        public string AccountNumber => this.billingStatement.ChartNumber;

        /// <summary>
        /// This member is also writable: assigning it sets ReferenceNumber on the wrapped
        /// BillingStatement, so both objects share one value.
        /// </summary>
        [DataMember(Name = "referenceId")]
        public long ReferenceId { get => this.billingStatement.ReferenceNumber; set => this.billingStatement.ReferenceNumber = value; }

        [DataMember(Name = "balanceForwardDate")]
        public DateTime BalanceForwardDate => this.billingStatement.BalanceForwardDate;

        [DataMember(Name = "balanceForwardAmount")]
        public decimal BalanceForwardAmount => this.billingStatement.BalanceForwardAmount;

        [DataMember(Name = "balance0To30Days")]
        public decimal Balance0to30Days => this.billingStatement.Balance0to30Days;

        [DataMember(Name = "balance31To60Days")]
        public decimal Balance31to60Days => this.billingStatement.Balance31to60Days;

        [DataMember(Name = "balance61To90Days")]
        public decimal Balance61to90Days => this.billingStatement.Balance61to90Days;

        [DataMember(Name = "balanceOver90Days")]
        public decimal BalanceOver90Days => this.billingStatement.BalanceOver90Days;

        /// <summary>
        /// Total is sent as totalBalance, and StatementCredit and StatementDebit are sent as
        /// totalCredits and totalDebits. The plain Credit and Debit properties of BillingStatement
        /// are not serialized.
        /// </summary>
        [DataMember(Name = "totalBalance")]
        public decimal Total => this.billingStatement.Total;

        [DataMember(Name = "totalPatientAmount")]
        public decimal TotalPatientAmount => this.billingStatement.TotalPatientAmount;

        [DataMember(Name = "totalCredits")]
        public decimal StatementCredit => this.billingStatement.StatementCredit;

        [DataMember(Name = "totalDebits")]
        public decimal StatementDebit => this.billingStatement.StatementDebit;

        /// <summary>
        /// A null estimate is sent as 0.
        /// </summary>
        [DataMember(Name = "totalInsuranceEstimate")]
        public decimal TotalInsuranceEstimate => this.billingStatement.TotalInsuranceEstimate.GetValueOrDefault();

        [DataMember(Name = "paymentDueAmount")]
        public decimal PaymentDueNow => this.billingStatement.PaymentDueNow;

        [DataMember(Name = "paymentDueDate")]
        public string PaymentDueDate => this.billingStatement.PaymentDueDate;

        [DataMember(Name = "statementDate")]
        public DateTime ReportDate => this.billingStatement.ReportDate;

        /// <summary>
        /// The delivery flags are passed through unchanged. Nothing here applies the
        /// BillingStatement IsValidFor checks.
        /// </summary>
        [DataMember(Name = "sendByMail")]
        public bool SendByMail => this.billingStatement.SendByMail;

        [DataMember(Name = "sendElectronically")]
        public bool SendElectronically => this.billingStatement.SendElectronically;

        [DataMember(Name = "sendByText")]
        public bool SendByText => this.billingStatement.SendByText;

        /// <summary>
        /// Not filled from the wrapped statement's LineItemGroups; the caller builds the
        /// LineItemSubmission lists.
        /// </summary>
        [DataMember(Name = "lineItemGroups")]
        public List<List<LineItemSubmission>> LineItemGroups { get; set; }

        /// <summary>
        /// Both message blocks are left out of the output while they are null.
        /// </summary>
        [DataMember(Name = "statementMessage", EmitDefaultValue = false)]
        public StatementMessages StatementMessage { get; set; }

        [DataMember(Name = "dunningMessage", EmitDefaultValue = false)]
        public DunningMessages DunningMessage { get; set; }

        /// <summary>
        /// Omitted from the output when the footer is null.
        /// </summary>
        [DataMember(Name = "statementDetailsFooter", EmitDefaultValue = false)]
        public string StatementDetailsFooter => this.billingStatement.StatementDetailsFooter;
    }
}
