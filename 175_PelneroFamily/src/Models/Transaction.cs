using System;

using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.PORep.Production;
using Rallato.POAssist.Repository;

namespace Pelnero.Family.Models
{
    /// <summary>
    /// Represents an individual Procedure or Adjustment in Pelnero
    /// </summary>
    public class Transaction : PersistentWrapperBase<ProcLogRecord>, ITransactionEntryAging, ITransactionEntry
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="record">The persistent record</param>
        public Transaction(ProcLogRecord record)
        {
            // The record is kept as given, and every property below reads and writes straight
            // through to it, so changes show up on the record without a separate copy step.
            Record = record;
        }

        /// <summary>
        /// Gets or sets the Id of the object
        /// </summary>
        public int Id 
        {
            // Id and the explicit ITransactionEntry.ProcedureId both resolve to
            // Record.ProcedureId, so setting Id also changes what the interface reports.
            get { return Record.ProcedureId; }
            set { Record.ProcedureId = value; }
        }

        /// <summary>
        /// Gets the Id of the object
        /// </summary>
        protected int ProcedureId { get { return Id; } }

        /// <summary>
        /// Gets the Id of the object
        /// </summary>
        int ITransactionEntry.ProcedureId { get { return ProcedureId; } }

        /// <summary>
        /// Gets the amount of the item.
        /// </summary>
        public decimal Amount { get { return Record.Amount; } }

        /// <summary>
        /// Gets / Sets the date and time inwhich the item was created
        /// </summary>
        public DateTime CreateDate
        {
            get { return Record.CreateDate; }
            set { Record.CreateDate = value; }
        }
        
        /// <summary>
        /// Gets the start date and time of the transaction.
        /// </summary>
        /// <remarks>Not to be confused with the date in which the procedure has been finalized</remarks>
        public DateTime Date
        {
            // This is the start date held on the record, not the date the procedure was finalized,
            // so aging based on it counts from when the procedure began.
            get { return Record.Date; }
            set { Record.Date = value; }
        }

        /// <summary>
        /// Gets or Sets the Id of the guarantor associated with this item.
        /// </summary>
        public int GuarantorId
        {
            get { return Record.GuarId; }
            set { Record.GuarId = value; }
        }

        /// <summary>
        /// Gets / Sets the Id of the patient associated with this transaction
        /// </summary>
        public int PatientId
        {
            get { return Record.PatId; }
            set { Record.PatId = value; }
        }

        /// <summary>
        /// Gets / Sets the providers Id associated with this transaction
        /// </summary>
        public string ProviderId
        {
            get { return Record.ProviderId; }
            set { Record.ProviderId = value; }
        }

        /// <summary>
        /// Gets the PkPatId of the selected Pay_Adj entry
        /// </summary>
        public int LinkedToPatientID
        {
            // This is read-only here and comes from the linked Pay_Adj entry, so it can differ
            // from PatientId.
            get { return Record.Pay_Adj_PatientID; }
        }

        /// <summary>
        /// Gets / Sets the class in which the procedure is represented
        /// </summary>
        public EProcLogClass ProcLogClass
        {
            get { return Record.ProcLogClass; }
            set { Record.ProcLogClass = value; }
        }

        /// <summary>
        /// Gets / Sets the current chart status of the procedure
        /// </summary>
        public EChartStatus ChartStatus
        {
            get { return Record.ChartStatus; }
            set { Record.ChartStatus = value; }
        }

        /// <summary>
        /// Gets / Sets the procedure log order.
        /// </summary>
        public Byte ProcLogOrder
        {
            // Stored as a byte, so the order only covers 0 to 255, and a larger value will not
            // fit.
            get { return Record.ProcLogOrder; }
            set { Record.ProcLogOrder = value; }
        }

        /// <summary>
        /// Gets / Sets a flag indicating whether or not a procedure is a history procedure.
        /// </summary>
        public Boolean History
        {
            get { return Record.History; }
            set { Record.History = value; }
        }

        /// <summary>
        /// Gets / Sets the amount paid by primary insurance.
        /// </summary>
        public decimal AmtPrimInsPaid
        {
            // The primary and secondary insurance amounts are held separately, so a total paid
            // must add the two.
            get { return Record.AmtPrimInsPaid; }
            set { Record.AmtPrimInsPaid = value; }
        }

        /// <summary>
        /// Gets / Sets the amount paid by secondary insurance.
        /// </summary>
        public decimal AmtSecInsPaid
        {
            get { return Record.AmtSecInsPaid; }
            set { Record.AmtSecInsPaid = value; }
        }

        /// <summary>
        /// Gets the material cost of a procedure.
        /// </summary>
        public decimal MaterialCost
        {
            get { return Record.MaterialCost; }
            set { Record.MaterialCost = value; }
        }

        /// <summary>
        /// Gets the amount of money to be paid to lab.
        /// </summary>
        public decimal LabExpense
        {
            get { return Record.LabExpense; }
            set { Record.LabExpense = value; }
        }
    }
}
