/*
 * Service contract for the insurance screens. It loads and saves patient benefits, maximums,
 * deductibles, exceptions, participating providers, coverage and payment tables, claims, and
 * default coverage table names. Unlike the DAO interfaces, no method takes a connection; the
 * InsuranceService built in the factories receives a ConnectionDao along with its other DAOs. Most
 * saves return ServiceResults<T>, while SaveCoverages returns bool and SaveInsurancePayment an
 * int.
 */
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Rallato.Common.Insurance;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceService
    {
        InsurancePatientBenefits GetInsurancePatientBenefits(int patientId, EInsurancePosition insurancePosition);
        
        /// <summary>
        /// updateSecondary travels with the benefits. The benefit view model exposes an
        /// UpdateSecondary flag of the same name.
        /// </summary>
        ServiceResults<InsurancePatientBenefits> SaveBenefits(InsurancePatientBenefits insuranceBenefits,
            bool updateSecondary);
        
        InsuranceMaximumCoverages GetMaximums(int carrierId, MaximumDeductibleConditions conditions);
        
        ServiceResults<InsuranceMaximumCoverages> SaveMaximums(
            InsuranceMaximumCoverages maximums, 
            MaximumDeductibleConditions conditions);

        InsuranceDeductibleCoverages GetDeductibles(int carrierId, MaximumDeductibleConditions conditions);

        ServiceResults<InsuranceDeductibleCoverages> SaveDeductibles(
            InsuranceDeductibleCoverages deductibles, 
            MaximumDeductibleConditions conditions);
        
        /// <summary>
        /// This overload returns a flat DedMaxAmount list, chosen by network, tracking mode, and
        /// plan and subscriber ids. The overload above returns InsuranceDeductibleCoverages for a
        /// condition set.
        /// </summary>
        List<DedMaxAmount> GetDeductibles(
            int carrierId, 
            bool outOfNetwork, 
            bool trackedByPerson, 
            int planId, 
            int subscriberId,
            bool includeCustomDefinitionIndicator);
        
        List<InsException> GetExceptions(int recCarrierId, bool outOfNetwork);
        
        ServiceResults<IEnumerable<InsException>> SaveExceptions(int recCarrierId,
            bool isOutOfNetwork, IEnumerable<InsException> exceptions);

        List<ParticipatingProvider> GetParticipatingProviders(int carrierId);
        
        ServiceResults<ICollection<ParticipatingProvider>> SaveParticipatingProviders(int carrierId, bool usingList, ICollection<ParticipatingProvider> participatingProviders);

        List<CoverageModel> GetCoverages(int recCarrierId);
        
        /// <summary>
        /// One method serves both networks; outOfNetWorkCoverage picks which table is written.
        /// </summary>
        bool SaveCoverages(int carrierId, bool outOfNetWorkCoverage, List<CoverageModel> coverageRecords);

        bool DeleteInsurancePayment(int paymentTableId);

        /// <summary>
        /// Returns an int, unlike DeleteInsurancePayment, which returns bool.
        /// </summary>
        int SaveInsurancePayment(int paymentTableId, int carrierId, List<InsurancePayment> payments);

        InsuranceCarrier LoadCarrier(int carrierId);
        
        List<ProcedureCode> LoadProcedureCodes();
        
        List<InsurancePayment> LoadInsurancePaymentTable(int paymentTableId, int recCarrierId);
        
        bool CarrierHasExceptions(int recCarrierId, bool outOfNetwork);

        InsuranceCoverageAlerts GetInsuranceCoverageAlerts(int patientId, int carrierId, EInsurancePosition position);

        List<string> GetDefaultCoverageTableNames();

        bool PatientHasClaims(int patId, int insId);
        
        List<Claim> LoadClaimsByPatIdAndInsId(int patId, int insId);

		/// <summary>
		/// The timestamp here is an int, while DeleteExceptionsByCarrierId takes a DateTime.
		/// </summary>
		bool InsCarrierSyncTimestampModified(int carrierId, int timestamp);

		ServiceResults<Claim> SaveClaim(Claim claim);

		void DeleteExceptionsByCarrierId(int carrierId, System.DateTime automodified);

		string GetDefaultCoverageTableNameById(int id);

		void SaveDefaultCoverageTableName(int id, string coverageTableName);
	}
}
