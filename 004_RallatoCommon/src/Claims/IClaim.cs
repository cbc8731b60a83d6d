/*
 * Read-only view of one claim: its procedures, patient and subscriber, providers, insurance slot
 * and carrier, totals, dates, signature flags and diagnostic codes. Only CombineTaxProcedures and
 * AdjustFeeForTaxDiscounts are methods; every other member is a getter.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Patient;

namespace Rallato.Common.Claims
{
    public interface IClaim
    {
        IEnumerable<IClaimProcedureContainer> ClaimProcedures { get; }
        IClaimPatient ClaimPatient { get; }
        IClaimPatient ClaimSubscriber { get; }
        int ClaimInfoId { get; }
        EClaimInsType InsType { get; }
        string ClaimGUID { get; }
        decimal TotalBilled { get; }
        decimal TotalReceived { get; }
        string ClaimRenderingProvider { get; }
        string ClaimPayToProvider { get; }
        string ClaimBillingProvider { get; }
        EClaimType ClaimType { get; }
        DateTime DateCreated { get; }
        string Note { get; }
        DateTime ReSentDate { get; }
        DateTime VoidedDate { get; }
        byte ClaimProviderSignatureOnFile { get; }
        bool SignatureOnFile_AssignmentOfBenefits { get; }
        bool SignatureOnFile_ReleaseOfInformation { get; }
        int PatientId { get; }
        int ClaimID { get; }
        int PrimClaimID { get; }
        bool IsDental { get; }
        void CombineTaxProcedures();
        bool AdjustFeeForTaxDiscounts(int procCodeId);
        /// <summary>
        /// Dental and medical diagnostic codes each come in four string slots, while
        /// DiagnoticCodesType is a separate byte.
        /// </summary>
        string DentalDiagnosticCodes1 { get; }
        string DentalDiagnosticCodes2 { get; }
        string DentalDiagnosticCodes3 { get; }
        string DentalDiagnosticCodes4 { get; }
        string MedicalDiagnosticCodes1 { get; }
        string MedicalDiagnosticCodes2 { get; }
        string MedicalDiagnosticCodes3 { get; }
        string MedicalDiagnosticCodes4 { get; }
        IInsuranceCarrier Insurance { get; }
        byte DiagnoticCodesType { get; }
        string SubscriberID { get; }
        /// <summary>
        /// Secondary insurance is carried as three separate integer ids, not as an
        /// IInsuranceCarrier.
        /// </summary>
        int SecInsPartyId { get; }
        int SecInsId { get; }
        int SecInsuredId { get; }
        /// <summary>
        /// The relation is a raw short here, not the ERelationToPatient enum that IClaimPatient
        /// uses.
        /// </summary>
        short RelationToSubscriber { get; }
    }

}
