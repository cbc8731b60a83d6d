using System;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Report.Common.Models;
using Report.Common.Services;
using Report.ProviderAging.Data;

namespace Report.ProviderAging.Models
{
    public class Transaction : IAgingSourceTransaction, IAgingSourceInitialBalance
    {
        public Transaction()
        {
            Patient = new Patient();
            FamilyInformation = new FamilyInformation();
        }

        #region Constructors.

        public Transaction(TransactionPersistent record)
        {
            if (record == null)
            {
                throw new ArgumentNullException(nameof(record));
            }

            CloneHelper.ShallowClone(record, this);

            Patient = new Patient(record.Patient);

            Guarantor = new Patient(record.Guarantor);

            FamilyInformation = new FamilyInformation(record.Aging);

            // An offsetting adjustment needs all three together: SurfM equal to 1, a financial
            // chart status and the adjustment procedure class.
            IsOffsettingAdjustment = record.SurfM == 1
                                     && record.ChartStatus == EChartStatus.Financial
                                     && record.ProcedureLogClass == EProcLogClass.Adjustment;

            // A claim id of 0 means there is no claim, so the claim stays null.
            PrimaryClaim = record.PrimaryClaimId != 0 ? new Claim(record, false) : null;

            SecondaryClaim = record.SecondaryClaimId != 0 ? new Claim(record, true) : null;
        } // Transaction()

        #endregion

        public byte ProcedureLogOrder { get; set; }

        public Patient Guarantor { get; set; }

        public int Id { get; set; }

        public decimal Amount { get; set; }

        public bool IsInitialBalance { get; set; }

        public decimal Bank0to30 { get; set; }

        public decimal Bank31to60 { get; set; }

        public decimal Bank61to90 { get; set; }

        public decimal Bank91AndHigher { get; set; }

        public DateTime ProcedureDate { get; set; }

        DateTime IAgingSourceTransaction.Date => ProcedureDate;

        public EChartStatus ChartStatus { get; set; }

        public EProcLogClass ProcedureLogClass { get; set; }

        public string ProviderId { get; set; }

        public Patient Patient { get; set; }

        /// <summary>
        /// Patient and Guarantor must not be null here; the parameterless constructor never sets
        /// Guarantor, so reading FamilyId through the interface would throw.
        /// </summary>
        int IAgingSourceTransaction.PatientId => Patient.Id;

        int IAgingSourceTransaction.FamilyId => Guarantor.Id;

        public bool IsOffsettingAdjustment { get; }

        public FamilyInformation FamilyInformation { get; set; }
        
        public Claim PrimaryClaim { get; set; }
        
        public Claim SecondaryClaim { get; set; }

        /// <summary>
        /// A completed charge counts as billed while its primary claim is not paid in full, or while a
        /// secondary claim exists alongside a primary one and is not paid in full; a secondary
        /// claim without a primary never counts.
        /// </summary>
        public bool IsBilledToInsurance =>
            ChartStatus == EChartStatus.Completed
            && (this.PrimaryClaim != null && this.PrimaryClaim.Status != Rallato.Common.Claims.EClaimStatus.Paid
                || this.PrimaryClaim != null && this.SecondaryClaim != null
                   && this.SecondaryClaim.Status != Rallato.Common.Claims.EClaimStatus.Paid);
    }
}
