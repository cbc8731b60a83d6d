/*
 * Represents one posted transaction, exposed as ITransaction<Claim> and built from a single
 * TransactionPersistent row. The record constructor copies the scalar columns and passes the same
 * row to Patient, LinkedPatient, Aging, ProcedureCode and Claim, each of which takes its own
 * columns. It also wraps the payment and adjustment descriptions in Definition objects. The
 * parameterless constructor instead creates an empty instance of each of those parts.
 */
using System;
using Rallato.Common.Finance;
using Rallato.Common.Mouth;
using Rallato.Common.Progress;
using Report.Common.Models;
using Report.DailyProviderTransactions.Data;

namespace Report.DailyProviderTransactions.Models
{
    public class Transaction : ITransaction<Claim>
    {
        /// <summary>
        /// Every nested object is created, so a default Transaction can be navigated, e.g.
        /// Patient.Address.Phone, without null checks.
        /// </summary>
        public Transaction()
        {
            Patient = new Patient();
            LinkedPatient = new LinkedPatient();
            Aging = new Aging();
            ProcedureCode = new ProcedureCode();
            Claim = new Claim();
            PayDefinition = new Definition();
            AdjustmentDefinition = new Definition();
        }

        public Transaction(TransactionPersistent record)
        {
            // Checking here reports the null under this constructor's parameter name before any
            // nested constructor receives the record.
            if (record == null)
                throw new ArgumentNullException(nameof(record));

            Id = record.Id;
            ProviderId = record.ProvId;
            ChartStatus = record.ChartStatus;
            ToothRangeStart = record.ToothRangeStart;
            ToothRangeEnd = record.ToothRangeEnd;
            SurfaceString = record.SurfaceString;
            Amount = record.Amount;
            ProcLogClass = record.ProcLogClass;
            SurfaceM = record.SurfaceM;
            AuthStatus = record.AuthStatus;
            PatientId = record.PatientId;
            ProcedureCodeId = record.ProcedureCodeId;
            CreateDate = record.CreateDate;
            ProcedureDate = record.ProcedureDate;
            ProcedureCode = new ProcedureCode(record);
            Patient = new Patient(record);
            LinkedPatient = new LinkedPatient(record);
            Aging = new Aging(record);
            Claim = new Claim(record);
            // Both descriptions use the Definition type but are kept in separate properties, one
            // for payments and one for adjustments.
            PayDefinition = new Definition {Description = record.PaymentDescription};
            AdjustmentDefinition = new Definition {Description = record.AdjustmentDescription};
        }

        public decimal Amount { get; set; }
        public DateTime ProcedureDate { get; set; }
        public EPaymentType AuthStatus { get; set; }
        public byte[] SurfaceString { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public string ProviderId { get; set; }

        public EChartStatus ChartStatus { get; set; }
        public ERallatoToothNumber ToothRangeStart { get; set; }
        public ERallatoToothNumber ToothRangeEnd { get; set; }
        public EProcLogClass ProcLogClass { get; set; }
        public byte SurfaceM { get; set; }

        public int PatientId { get; set; }
        public int ProcedureCodeId { get; set; }
        public DateTime CreateDate { get; set; }

        public Patient Patient { get; set; }
        public LinkedPatient LinkedPatient { get; set; }
        public Aging Aging { get; set; }
        public ProcedureCode ProcedureCode { get; set; }
        public Claim Claim { get; set; }
        public Definition PayDefinition { get; set; }
        public Definition AdjustmentDefinition { get; set; }

        public int CompareTo(Transaction other)
        {
            // Orders transactions by Id only. other is dereferenced, so it must be non-null.
            return Id.CompareTo(other.Id);
        }
    }
}
