/*
 * Row shape for a statement submission, each property filled from the column named in its
 * ColumnMapping attribute. Besides submission id, statement reference number, date, guarantor id
 * and billed amount, it holds a parallel group of status type, status, message and status date for
 * each of mail, email and text delivery, then name, note, sender, data payload and format id.
 */
using Pelnero.Common.Entities;
using Rallato.Persist;
using System;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class MyAccountSubmissionsRecord
    {
        [ColumnMapping("Submissionid")]
        public int SubmissionId { get; set; }
        /// <summary>
        /// The reference number is a long, wider than the int ids.
        /// </summary>
        [ColumnMapping("Statementrefnum")]
        public long StatementRefNum { get; set; }
        [ColumnMapping("submissiondate")]
        public DateTime SubmissionDate { get; set; }
        [ColumnMapping("guarid")]
        public int GuarantorId { get; set; }
        [ColumnMapping("billed")]
        public decimal Billed { get; set; }
        /// <summary>
        /// The status type uses the AccountSubmissionStatusType enum while the status itself stays
        /// a raw byte; the email and text groups below repeat this split.
        /// </summary>
        [ColumnMapping("mailedstatustype")]
        public AccountSubmissionStatusType MailType { get;set; }
        [ColumnMapping("mailedstatus")]
        public byte MailStatus { get; set; }
        [ColumnMapping("mailedmessage")]
        public string MailStatusMessage { get; set; }
        [ColumnMapping("mailedstatusdate")]
        public DateTime MailStatusDate { get; set; }
        [ColumnMapping("emailedstatustype")]
        public AccountSubmissionStatusType EMailType {  get; set; }
        [ColumnMapping("emailedstatus")]
        public byte EMailStatus { get; set; }
        [ColumnMapping("emailedmessage")]
        public string EMailStatusMessage {  get; set; }
        [ColumnMapping("emailedstatusdate")]
        public DateTime EMailStatusDate { get; set; }
        [ColumnMapping("textedstatustype")]
        public AccountSubmissionStatusType TextType { get; set; }
        [ColumnMapping("textedstatus")]
        public byte TextStatus { get; set; }
        [ColumnMapping("textedmessage")]
        public string TextStatusMessage { get; set; }
        [ColumnMapping("textedstatusdate")]
        public DateTime TextStatusDate { get; set; }
        [ColumnMapping("firstname")]
        public string FirstName { get; set; }
        [ColumnMapping("lastname")]
        public string LastName { get; set; }
        [ColumnMapping("note")]
        public string Note { get;set; }
        [ColumnMapping("qbaccountid")]
        public int QbAccountId { get;set; }
        [ColumnMapping("senderid")]
        public string SenderId { get; set; }

        /// <summary>
        /// Data is held as an unparsed string; FormatId next to it is kept as a byte.
        /// </summary>
        [ColumnMapping("data")]
        public string Data { get; set; }
        [ColumnMapping("formatid")]
        public byte FormatId { get; set; }
    }
}
