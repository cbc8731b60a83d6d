/*
 * Payment row model filled from a persistent record. PatientTransactionData reads ProcedureClass,
 * ProcedureDate, Id and Amount to find the latest patient or insurance payment, and the two
 * insurance ids to decide when to show NA.
 */
using System;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Report.ProviderAging.Data;

namespace Report.ProviderAging.Models
{
    public class LastPaymentsInfo
    {
        public LastPaymentsInfo()
        {
        }

        public LastPaymentsInfo(LastPaymentsInfoPersistent record)
        {
            CloneHelper.ShallowClone(record, this);
        }

        public int Id { get; set; }
        public DateTime ProcedureDate { get; set; }
        public int PatientId { get; set; }
        public int GuarantorId { get; set; }
        public EProcLogClass ProcedureClass { get; set; }
        /// <summary>
        /// PatientTransactionData negates this amount before showing it as currency.
        /// </summary>
        public decimal Amount{ get; set; }
        public string ProviderId { get; set; }
        public int PatientMedicalInsuranceId { get; set; }
        public int PatientDentalInsuranceId { get; set; }
    }
}
