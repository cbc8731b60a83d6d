/*
 * Wraps a procedure log record as a transaction entry, with most properties reading and writing
 * the record's fields directly. Id maps to the record's procedure id and reaches ITransactionEntry
 * as ProcedureId through a protected read-only alias. Amount and the linked patient id can only be
 * read.
 */
namespace ProviderCreditBalancesManager.Models {
    using Rallato.Common.Finance;
    using Rallato.Common.Progress;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.Production;
    using System;
    public class Transaction : PersistentWrapperBase<ProcLogRecord>, ITransactionEntry {


        public Transaction(ProcLogRecord record) {
            Record = record;
        }

        /// <summary>
        /// Setting Id writes the record's ProcedureId, so the ProcedureId that ITransactionEntry
        /// sees changes with it.
        /// </summary>
        public int Id
        {
            get => Record.ProcedureId;
            set => Record.ProcedureId = value;
        }

        /// <summary>
        /// A read-only alias of Id for derived classes; the explicit implementation below forwards
        /// to it.
        /// </summary>
        protected int ProcedureId => Id;

        /// <summary>
        /// Reachable only through an ITransactionEntry reference, not through a Transaction one.
        /// </summary>
        int ITransactionEntry.ProcedureId => ProcedureId;

        /// <summary>
        /// Read-only: the amount comes from the record and cannot be changed through this wrapper.
        /// </summary>
        public decimal Amount => Record.Amount;

        public DateTime CreateDate
        {
            get => Record.CreateDate;
            set => Record.CreateDate = value;
        }

        public DateTime Date
        {
            get => Record.Date;
            set => Record.Date = value;
        }

        public int GuarantorId
        {
            get => Record.GuarId;
            set => Record.GuarId = value;
        }

        public int PatientId
        {
            get => Record.PatId;
            set => Record.PatId = value;
        }

        public string ProviderId
        {
            get => Record.ProviderId;
            set => Record.ProviderId = value;
        }

        /// <summary>
        /// Read from the record's payment/adjustment patient field, which is separate from the
        /// PatId field behind PatientId.
        /// </summary>
        public int LinkedToPatientID => Record.Pay_Adj_PatientID;

        public EProcLogClass ProcLogClass
        {
            get => Record.ProcLogClass;
            set => Record.ProcLogClass = value;
        }

        public EChartStatus ChartStatus
        {
            get => Record.ChartStatus;
            set => Record.ChartStatus = value;
        }

        public byte ProcLogOrder
        {
            get => Record.ProcLogOrder;
            set => Record.ProcLogOrder = value;
        }
    }
}
