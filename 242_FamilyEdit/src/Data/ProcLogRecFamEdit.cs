/*
 * Exposes a production procedure log record to family edit code through the IProcLogRecFamEdit
 * interface, reading and writing each field straight through to the held record. One constructor
 * takes an existing record and holds it for the wrapper's lifetime; the other starts from a new,
 * empty ProcLogRecord. Update and Delete hand the connection to the record and return its boolean
 * result. IsOffsettingAdjustment, ADAcode and Description have getters only, so they can be read
 * but not changed here.
 */
using System;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Production;

namespace FamilyEdit.Data
{
	public class ProcLogRecFamEdit : IProcLogRecFamEdit
	{
        /// <summary>
        /// Readonly, so the wrapper stays bound to one record for its whole life, and every
        /// property reads or writes that record.
        /// </summary>
        private readonly ProcLogRecord rec;

        public ProcLogRecFamEdit(ProcLogRecord copyFromMe)
        {
            // Keeps the record passed in rather than building a new one, so reads reflect whatever
            // the caller loaded into it.
            rec = copyFromMe;
        }

        public ProcLogRecFamEdit()
        {
            // A fresh record whose fields keep their default values until set.
            rec = new ProcLogRecord();
        }

        /// <summary>
        /// AdjustmentFlag
        /// </summary>
        public byte AdjustmentFlag
        {
            // Like every setter here, this changes only the held record; nothing is saved until
            // Update.
            set { rec.AdjustmentFlag = value; }
            get { return rec.AdjustmentFlag; }
        }
        /// <summary>
        /// Amount
        /// </summary>
        public decimal Amount
        {
            set { rec.Amount = value; }
            get { return rec.Amount; }
        }

        /// <summary>
        /// ChartStatus
        /// </summary>
        public EChartStatus ChartStatus
        {
            set { rec.ChartStatus = value; }
            get { return rec.ChartStatus; }
        }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime CreateDate
        {
            set { rec.CreateDate = value; }
            get { return rec.CreateDate; }
        }
        /// <summary>
        /// Date
        /// </summary>
        public DateTime Date
        {
            set { rec.Date = value; }
            get { return rec.Date; }
        }
        /// <summary>
        /// GuarId
        /// </summary>
        public int GuarId
        {
            // GuarId and PatId write straight into the record, so moving a log line to another
            // guarantor or patient takes effect only after Update.
            set { rec.GuarId = value; }
            get { return rec.GuarId; }
        }
        /// <summary>
        /// History
        /// </summary>
        public bool History
        {
            set { rec.History = value; }
            get { return rec.History; }
        }
        /// <summary>
        /// IsOffsettingAdjustment
        /// </summary>
        public bool IsOffsettingAdjustment
        {
            // There is no setter; the value comes from the record itself.
            get { return rec.IsOffsettingAdjustment; }
        }
        /// <summary>
        /// PatId
        /// </summary>
        public int PatId
        {
            set { rec.PatId = value; }
            get { return rec.PatId; }
        }
        /// <summary>
        /// Pay_Adj_PatientID
        /// </summary>
        public int Pay_Adj_PatientID
        {
            set { rec.Pay_Adj_PatientID = value; }
            get { return rec.Pay_Adj_PatientID; }
        }
        /// <summary>
        /// ProcCodeId
        /// </summary>
        public int ProcCodeId
        {
            set { rec.ProcCodeId = value; }
            get { return rec.ProcCodeId; }
        }
        /// <summary>
        /// ProcedureId
        /// </summary>
        public int ProcedureId
        {
            set { rec.ProcedureId = value; }
            get { return rec.ProcedureId; }
        }
        /// <summary>
        /// ProcLogClass
        /// </summary>
        public EProcLogClass ProcLogClass
        {
            set { rec.ProcLogClass = value; }
            get { return rec.ProcLogClass; }
        }
        /// <summary>
        /// ProcLogOrder
        /// </summary>
        public byte ProcLogOrder
        {
            set { rec.ProcLogOrder = value; }
            get { return rec.ProcLogOrder; }
        }
        /// <summary>
        /// ProviderId
        /// </summary>
        public string ProviderId
        {
            set { rec.ProviderId = value; }
            get { return rec.ProviderId; }
        }
        /// <summary>
        /// SurfM
        /// </summary>
        public byte SurfM
        {
            set { rec.SurfM = value; }
            get { return rec.SurfM; }
        }
        /// <summary>
        /// TpDate
        /// </summary>
        public DateTime TpDate
        {
            set { rec.TpDate = value; }
            get { return rec.TpDate; }
        }
        /// <summary>
        /// AmtPInsPaid
        /// </summary>
        public decimal AmtPInsPaid
        {
            // The property names differ from the record's: AmtPInsPaid maps to AmtPrimInsPaid and
            // AmtSInsPaid maps to AmtSecInsPaid.
            set { rec.AmtPrimInsPaid = value; }
            get { return rec.AmtPrimInsPaid; }
        }
        /// <summary>
        /// AmtSInsPaid
        /// </summary>
        public decimal AmtSInsPaid
        {
            set { rec.AmtSecInsPaid = value; }
            get { return rec.AmtSecInsPaid; }
        }
        /// <summary>
        /// Material
        /// </summary>
        public decimal Material
        {
            // Material maps to the record's MaterialCost field.
            set { rec.MaterialCost = value; }
            get { return rec.MaterialCost; }
        }
        /// <summary>
        /// LabExpense
        /// </summary>
        public decimal LabExpense
        {
            set { rec.LabExpense = value; }
            get { return rec.LabExpense; }
        }
        /// <summary>
        /// ADAcode
        /// </summary>
        public string ADAcode
        {
            // ADAcode and Description come from the record as loaded and cannot be set through
            // this wrapper.
            get { return rec.ADAcode; }
        }
        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return rec.Description; }
        }

        public bool Update(IConnection con)
        {
            // Returns the record's own success flag.
            return rec.Update(con);
        }

        public bool Delete(IConnection con)
        {
            // Returns the record's own success flag from the delete.
            return rec.Delete(con);
        }
	}
}
