/*
 * Represents one claim behind the report's rows. The default constructor starts with empty nested
 * carrier and secondary-claim objects, so a new claim has no null children. The persistence
 * constructor copies claim columns from one flat TransactionPersistent row and passes that same
 * row to InsuranceCarrier and SecondaryClaim, which read their own columns from it.
 */
using System;
using Rallato.Common.Claims;
using Report.Common.Models;
using Report.InsuranceTransactionAnalysis.Data;
using IClaim = Report.Common.Models.IClaim;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public class Claim : IClaim
    {
        #region Public Constructor

        public Claim()
        {
            // Both children start non-null, so a default-built claim's carrier and secondary-claim
            // members can be read without null checks.
            InsuranceCarrier = new InsuranceCarrier();
            SecondaryClaim = new SecondaryClaim();
        }

        /// <summary>
        /// Persistence constructor
        /// </summary>
        /// <param name="record"></param>
        public Claim(TransactionPersistent record)
        {
            // The record is dereferenced at once, so it must not be null.
            Id = record.ClaimId;
            PartiallyPaid = record.PartiallyPaid;

            // One row supplies claim, carrier and secondary-claim columns, so every nested object
            // reflects the same transaction record.
            InsuranceCarrier = new InsuranceCarrier(record);
            SecondaryClaim = new SecondaryClaim(record);

            SecondaryInsuranceId = record.SecondaryInsuranceId;
            PrimaryClaimId = record.PrimaryClaimId;
            RenderProvId = record.RenderProvId;
            TotalBilled = record.TotalBilled;
            Estimated = record.Estimated;
            DateSent = record.DateSent;
            DateReceived = record.DateReceived;
            DateOfClaim = record.DateOfClaim;
            ClaimStatus = record.ClaimStatus;
        }

        #endregion

        #region Public Properties

        public int Id { get; set; }

        public bool PartiallyPaid { get; set; }
       
        public InsuranceCarrier InsuranceCarrier { get; set; }
        
        public SecondaryClaim SecondaryClaim { get; set; }

        public int SecondaryInsuranceId { get; set; }

        public int PrimaryClaimId { get; set; }

        public string RenderProvId { get; set; }

        public decimal TotalBilled { get; set; }

        public decimal Estimated { get; set; }

        public DateTime DateSent { get; set; }

        public DateTime DateReceived { get; set; }

        public DateTime DateOfClaim { get; set; }

        public EClaimStatus ClaimStatus { get; set; }

        #endregion
    }
}
