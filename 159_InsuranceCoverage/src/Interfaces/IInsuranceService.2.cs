/*
 * Contract for the insurance data service. It extends IProcedureCodeDao and adds explicit
 * transaction calls. It loads and saves patients, subscribers, carriers, claims, participating
 * providers, coverage tables, payment tables and exceptions. Deductibles and maximums are handled
 * as add, update and delete batches, with reads and the add and update calls scoped by
 * MaximumDeductibleConditions. Several calls take an out-of-network flag, so a carrier's
 * in-network and out-of-network data are read and written separately.
 */
using Pelnero.Common.DataAccess;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Models;

using System;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces {
    public interface IInsuranceService : Pelnero.Common.DataAccess.IProcedureCodeDao {
        /// <summary>
        /// The transaction calls come as a trio of start, commit and abort, and the interface ties
        /// none of the other members to them.
        /// </summary>
        void StartTransaction();
        void CommitTransaction();
        void AbortTransaction();
        List<InsException> GetExceptions(int recCarrierId, bool outOfNetwork);
        bool CarrierHasExceptions(int recCarrierId, bool outOfNetwork);
        void WriteExceptionsForCarrier(int carrierId, List<InsException> exceptionsList, bool isOutOfNetwork);
        InsuranceDeductibleCoverages GetDeductibles(MaximumDeductibleConditions deductiblesConditions);
        void AddDeductible(List<InsPlanCoverageDeductibleAmounts> deductiblesToAdd, MaximumDeductibleConditions deductiblesConditions);
        void DeleteDeductibles(List<InsPlanCoverageDeductibleAmounts> deductiblesToRemove);
        void UpdateDeductible(List<InsPlanCoverageDeductibleAmounts> deductiblesToUpdate, MaximumDeductibleConditions deductiblesConditions);
        /// <summary>
        /// The three provider-list getters that follow take no carrier id, so their signatures do
        /// not name the carrier they describe. LoadInsurance is the member here that takes one.
        /// </summary>
        bool LoadInsurance(int carrierId);
        List<ParticipatingProvider> GetParticipatingProvidersList();
        List<ParticipatingProvider> GetNonParticipatingProvidersList();
        List<ParticipatingProvider> GetAllProvidersList();
        bool Save(int carrierId, bool useList, List<ParticipatingProvider> participating);
        void SaveClaim(Claim claim);
        void SaveData(InsurancePatient insurancePatient, InsuranceSubscriber insuranceSubscriber);
        void SaveCarrier(InsuranceCarrier insuranceCarrier);
        void SaveCarrierNote(InsuranceCarrier carrier);
        InsurancePatient LoadPatient(int patientId);
        InsuranceSubscriber LoadInsured(int insuredId);
        InsuranceCarrier LoadCarrier(int carrierId);
        List<String> GetProvStaffList();
        InsuranceMaximumCoverages GetMaximums(MaximumDeductibleConditions maximumConditions);
        void AddMaximum(List<InsPlanCoverageMaximumAmounts> maximumsToAdd, MaximumDeductibleConditions maximumConditions);
        void DeleteMaximums(List<InsPlanCoverageMaximumAmounts> maximumsToDelete);
        void UpdateMaximum(List<InsPlanCoverageMaximumAmounts> maximumsToUpdate, MaximumDeductibleConditions maximumConditions);
        List<CoverageModel> GetCoverageTableEntries(int carrierId, bool getFromOutOfNetwork);
        /// <summary>
        /// Unlike the other save calls here, this one takes a timestamp next to the rows it writes.
        /// </summary>
        void SaveCoverageTableEntries(int carrierId, List<CoverageModel> listToWrite, DateTime OrigAutomodified, bool saveToOutOfNetwork);
        List<PaymentTableEntry> LoadPaymentTable(int carrierId, bool isOutOfNetwork);
        /// <summary>
        /// Deleted rows are passed as their own list, apart from the entries to keep, and the call
        /// reports a bool.
        /// </summary>
        bool SavePaymentTable(int carrierId, List<PaymentTableEntry> entries, List<PaymentTableEntry> deleted, bool isOutOfNetwork);
        List<string> LoadDefaultCoverageTableNamesFromDef();
        /// <summary>
        /// Builds payment table rows from a fee schedule id and a carrier id, rather than reading a
        /// stored table by network flag.
        /// </summary>
        List<PaymentTableEntry> LoadPaymentTableFromFeeSchedule(int feeScheduleId, int applyCoverageForCarrierId);
        Claim LoadClaim(int claimId);
        string GetCoverageTableNameByID(int id);
        void SaveDefaultCoverageTableName(int id, string coverageTableName);
    }
}
