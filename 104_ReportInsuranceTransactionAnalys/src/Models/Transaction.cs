/*
 * Report-side form of one transaction row. The record constructor splits a TransactionPersistent
 * into section objects (procedure code, patient, linked patient, definition, claim) and copies the
 * remaining identifying columns. The parameterless constructor creates empty sections but leaves
 * LinkedPatient null. Description is built from the raw surface bytes rather than read from a
 * column.
 */
using Rallato.Common.Claims;
using Rallato.Common.Finance;
using Rallato.Common.Mouth;
using Rallato.Common.Patient;
using Rallato.Common.Progress;
using Report.Common.Models;
using Report.InsuranceTransactionAnalysis.Data;
using System;
using System.Text;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class Transaction : ITransaction<Claim>
    {
        public Transaction()
        {
            ProcedureCode = new ProcedureCode();
            Patient = new Patient();
            Definition = new Definition();
            Claim = new Claim();
        }

        public Transaction(TransactionPersistent record)
        {
            ProcedureCode = new ProcedureCode(record);
            Patient = new Patient(record);
            // The same record is read a second time, with the flag true, to build the linked
            // patient.
            LinkedPatient = new Patient(record, true);
            Definition = new Definition(record);
            Claim = new Claim(record);
            Id = record.Id;
            PatientId = record.PatientId;
            ProcedureCodeId = record.ProcedureCodeId;
            ProvId = record.ProvId;
            ChartStatus = record.ChartStatus;
            ProcLogClass = record.ProcLogClass;
            ToothRangeStart = record.ToothRangeStart;
            ToothRangeEnd = record.ToothRangeEnd;
            Check = record.CheckNumber;
            IsInactiveProvider = record.IsInactiveProviderTransaction;
            Amount = record.Amount;
            ProcedureDate = record.ProcedureDate;
            AuthStatus = record.AuthStatus;
            SurfaceString = record.SurfaceString;
            // Encoding.ASCII turns any byte above 127 into '?', and Trim removes NULs only at the
            // ends. SurfaceString must be non-null here, since GetString throws on null.
            Description = Encoding.ASCII.GetString(record.SurfaceString).Trim('\0'); //CString data type contains a null truncation character, we trim it in the description according db convention.
        }


        //Transaction identifiers
        public int ProcedureCodeId { get; set; }
        public int PatientId { get; set; }
        public decimal Amount { get; set; }
        public DateTime ProcedureDate { get; set; }
        public EPaymentType AuthStatus { get; set; }
        public Byte[] SurfaceString { get; set; }

        //How we will display the transaction string
        public string Description { get; set; }
        public int Id { get; set; }
        public bool IsInactiveProvider { get; set; }

        //Report Sections
        public ProcedureCode ProcedureCode { get; set; }
        public Patient Patient { get; set; }
        public Patient LinkedPatient { get; set; }
        public Definition Definition { get; set; }
        public Claim Claim { get; set; }

        //Extra propierties
        public string ProvId { get; set; }
        public EChartStatus ChartStatus { get; set; }
        public EProcLogClass ProcLogClass { get; set; }
        public ERallatoToothNumber ToothRangeStart { get; set; }
        public ERallatoToothNumber ToothRangeEnd { get; set;  }
        public string Check { get; set; }
    }
}
