/*
 * Maps rows of the SelectLastPaymentInfo resource query to a procedure's date, patient, guarantor,
 * class, amount, provider and primary insured ids. The unit of work wraps each row in a
 * LastPaymentsInfo model, and ReportPartData treats a zero in both insured ids as having no
 * insurance.
 */
using System;
using Rallato.Common.Progress;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.Common.Models;
using Report.ProviderAging.Properties;

namespace Report.ProviderAging.Data
{
    [DynamicQueryStatement(queryBuilderName: nameof(SelectLastPaymentInfoQuery))]
    public class LastPaymentsInfoPersistent : Rallato.Persist.Persistent
    {
        /// <summary>
        /// The DynamicQueryStatement attribute names this method, so the persistence layer calls it
        /// to get the SQL text for loading these rows.
        /// </summary>
        public static string SelectLastPaymentInfoQuery()
        {
            return Resources.SelectLastPaymentInfo;
        }
        [ColumnMapping("ProcId")]
        public int Id { get; set; }

        [ColumnMapping("ProcDate")]
        public DateTime ProcedureDate { get; set; }

        [ColumnMapping("PatId")]
        public int PatientId { get; set; }
    
        [ColumnMapping("GuarId")]
        public int GuarantorId { get; set; }
    
        [ColumnMapping("ProcLogClass")]
        public EProcLogClass ProcedureClass { get; set; }

        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }
        
        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }
        
        [ColumnMapping("PrimMedInsuredId")]
        public int PatientMedicalInsuranceId { get; set; }
        
        [ColumnMapping("PrimInsuredId")]
        public int PatientDentalInsuranceId { get; set; }
    }
}
