using System;
using Rallato.Common.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// The agreement's terms and standing as the ledger and the agreement window use them (admin.pmtagree),
    /// its guarantor, and the day's agreement note (admin.fullnotes, note type 32).
    /// </summary>
    public partial class PaymentAgreement
    {
        public int PAID => record.PAID;
        public byte Type { get => record.Type; set => record.Type = value; }
        public int GuarId { get => record.GuarId; set => record.GuarId = value; }
        public DateTime PADate { get => record.PADate; set => record.PADate = value; }
        public decimal PABalance { get => record.PABalance; set => record.PABalance = value; }
        public decimal PmtAmount { get => record.PmtAmount; set => record.PmtAmount = value; }
        public DateTime FirstPmtDate { get => record.FirstPmtDate; set => record.FirstPmtDate = value; }
        public EPaymentAgreementInterval Interval { get => record.Interval; set => record.Interval = value; }
        public short PmtCount { get => record.PmtCount; set => record.PmtCount = value; }
        public decimal MinBalanceToCharge { get => record.MinBalanceToCharge; set => record.MinBalanceToCharge = value; }
        public decimal FinanceCharge { get => record.FinanceCharge; set => record.FinanceCharge = value; }
        public decimal LateCharge { get => record.LateCharge; set => record.LateCharge = value; }
        public decimal MinLateCharge { get => record.MinLateCharge; set => record.MinLateCharge = value; }
        public byte GracePeriod { get => record.GracePeriod; set => record.GracePeriod = value; }
        public string Description { get => record.Description; set => record.Description = value; }

        public decimal AmtPastDue => record.AmtPastDue;
        public int NumberOfPaymentsMissed => record.NumberOfPaymentsMissed;
        public decimal AmountDue => record.AmountDue;
        public decimal RemainingBalance => record.RemainingBalance;
        public int RemainingPaymentCount => record.RemainingPaymentCount;
        public DateTime NextPaymentDate => record.NextPaymentDate;
        public string AgreementString => record.AgreementString;

        /// <summary>The guarantor the agreement belongs to.</summary>
        public Patient Patient => new Patient(record.GuarId);

        /// <summary>Reads the agreement again, as another workstation may have changed it.</summary>
        public void Reload()
        {
            record = PmtAgreeRecord.GetPmtAgreementForGuar(record.GuarId) ?? new PmtAgreeRecord { GuarId = record.GuarId };
        }

        /// <summary>Recomputes the standing (amount due, past due, missed and remaining payments).</summary>
        public void RefreshAuxiliaryData()
        {
            record.RefreshPaymentAgreementInfo();
        }

        public DBOpResult DbAdd(IConnection connection = null)
        {
            DBOpResult invalid = Validate();
            if (invalid != null)
                return invalid;
            return new DBOpResult(record.Insert(connection) ? EDBResult.Success : EDBResult.Failed);
        }

        public DBOpResult DbDelete(IConnection connection = null)
        {
            return new DBOpResult(record.Delete(connection) ? EDBResult.Success : EDBResult.Failed);
        }

        private string _todaysNote;

        /// <summary>
        /// Adds text to the guarantor's agreement note of today (a new note when there is none yet);
        /// with save set the note is written at once, else on SaveTodaysNote.
        /// </summary>
        public void AppendToTodaysNote(string text, bool save)
        {
            PaymentAgreementNotesRecord note = PaymentAgreementNotesRecord.GetPmtAgreementNoteForGuar(record.GuarId, DateTime.Today);
            string current = _todaysNote ?? note?.Notetext ?? string.Empty;
            _todaysNote = string.IsNullOrEmpty(current) ? text : current + "\n" + text;
            if (save)
                SaveTodaysNote();
        }

        public bool SaveTodaysNote(IConnection connection = null)
        {
            if (_todaysNote == null)
                return true;
            PaymentAgreementNotesRecord note = PaymentAgreementNotesRecord.GetPmtAgreementNoteForGuar(record.GuarId, DateTime.Today);
            bool isNew = note == null;
            if (isNew)
                note = new PaymentAgreementNotesRecord { Notetype = PaymentAgreementNotesRecord.PaymentAgreementNoteType, Noteid = record.GuarId, Notedate = DateTime.Today };
            note.Notetext = _todaysNote;
            bool saved = isNew ? note.Insert(connection) : note.Update(connection);
            if (saved)
                _todaysNote = null;
            return saved;
        }
    }
}
