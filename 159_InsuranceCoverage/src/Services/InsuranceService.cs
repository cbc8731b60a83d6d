using System;
using System.Collections.Generic;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;
using InsuranceCoverage.Helper;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Services
{
    /// <summary>
    /// The insurance screens' single entry point: each call runs its DAO on a connection of its own,
    /// or, between StartTransaction and CommitTransaction/AbortTransaction, on the one transaction.
    /// </summary>
    public class InsuranceService : IInsuranceService
    {
        private readonly IInsuranceWithPatientDao _withPatientDao;
        private readonly IInsuranceExceptionsDao _exceptionsDao;
        private readonly IInsuranceCoverageDeductibleDao _deductibleDao;
        private readonly IInsuranceCoverageMaximumsDao _maximumsDao;
        private readonly IParticipatingProvidersDao _providersDao;
        private readonly Pelnero.Common.DataAccess.IProcedureCodeDao _procedureCodeDao;
        private readonly IConnectionDao _connectionDao;
        private readonly ICoveragesTableDao _coveragesDao;
        private readonly IPaymentTableDao _paymentTableDao;
        private readonly IClaimDao _claimDao;
        private IConnection _transaction;

        public InsuranceService(IInsuranceWithPatientDao withPatientDao, IInsuranceExceptionsDao exceptionsDao,
            IInsuranceCoverageDeductibleDao deductibleDao, IInsuranceCoverageMaximumsDao maximumsDao,
            IParticipatingProvidersDao providersDao, Pelnero.Common.DataAccess.IProcedureCodeDao procedureCodeDao, IConnectionDao connectionDao,
            ICoveragesTableDao coveragesDao, IPaymentTableDao paymentTableDao, IClaimDao claimDao)
        {
            _withPatientDao = withPatientDao;
            _exceptionsDao = exceptionsDao;
            _deductibleDao = deductibleDao;
            _maximumsDao = maximumsDao;
            _providersDao = providersDao;
            _procedureCodeDao = procedureCodeDao;
            _connectionDao = connectionDao;
            _coveragesDao = coveragesDao;
            _paymentTableDao = paymentTableDao;
            _claimDao = claimDao;
        }

        public void StartTransaction()
        {
            if (_transaction != null)
                return;
            _transaction = _connectionDao.Get();
            _transaction.Open(true);
        }

        public void CommitTransaction() => EndTransaction(true);

        public void AbortTransaction() => EndTransaction(false);

        private void EndTransaction(bool commit)
        {
            var connection = _transaction;
            _transaction = null;
            if (connection == null)
                return;
            try
            {
                if (connection.IsTransactionOpened())
                {
                    if (commit) connection.Commit();
                    else connection.Rollback();
                }
            }
            finally
            {
                connection.Dispose();
            }
        }

        private T Run<T>(Func<IConnection, T> work)
        {
            if (_transaction != null)
                return work(_transaction);
            using (var connection = _connectionDao.Get())
            {
                connection.Open(true);
                try
                {
                    T result = work(connection);
                    if (connection.IsTransactionOpened())
                        connection.Commit();
                    return result;
                }
                catch
                {
                    if (connection.IsTransactionOpened())
                        connection.Rollback();
                    throw;
                }
            }
        }

        private void Run(Action<IConnection> work) => Run<bool>(connection => { work(connection); return true; });

        public List<ProcedureCode> GetProcedureCodes() => _procedureCodeDao.GetProcedureCodes();

        public List<InsException> GetExceptions(int recCarrierId, bool outOfNetwork) =>
            Run(c => _exceptionsDao.GetExceptions(c, recCarrierId, outOfNetwork));

        public bool CarrierHasExceptions(int recCarrierId, bool outOfNetwork) =>
            Run(c => _exceptionsDao.CarrierHasExceptions(c, recCarrierId, outOfNetwork));

        public void WriteExceptionsForCarrier(int carrierId, List<InsException> exceptionsList, bool isOutOfNetwork) =>
            Run(c => _exceptionsDao.WriteExceptionsForCarrier(c, carrierId, exceptionsList, isOutOfNetwork));

        public InsuranceDeductibleCoverages GetDeductibles(MaximumDeductibleConditions deductiblesConditions) =>
            Run(c => _deductibleDao.GetDeductibles(c, deductiblesConditions));

        public void AddDeductible(List<InsPlanCoverageDeductibleAmounts> deductiblesToAdd, MaximumDeductibleConditions deductiblesConditions) =>
            Run(c => _deductibleDao.AddDeductible(c, deductiblesToAdd, deductiblesConditions));

        public void DeleteDeductibles(List<InsPlanCoverageDeductibleAmounts> deductiblesToRemove) =>
            Run(c => _deductibleDao.DeleteDeductibles(c, deductiblesToRemove));

        public void UpdateDeductible(List<InsPlanCoverageDeductibleAmounts> deductiblesToUpdate, MaximumDeductibleConditions deductiblesConditions) =>
            Run(c => _deductibleDao.UpdateDeductible(c, deductiblesToUpdate, deductiblesConditions));

        public bool LoadInsurance(int carrierId) => Run(c => _providersDao.LoadInsurance(c, carrierId));

        public List<ParticipatingProvider> GetParticipatingProvidersList() => Run(c => _providersDao.GetParticipatingProvidersList(c));

        public List<ParticipatingProvider> GetNonParticipatingProvidersList() => Run(c => _providersDao.GetNonParticipatingProvidersList(c));

        public List<ParticipatingProvider> GetAllProvidersList() => Run(c => _providersDao.GetAllProvidersList(c));

        public bool Save(int carrierId, bool useList, List<ParticipatingProvider> participating) =>
            Run(c => _providersDao.Save(c, carrierId, useList, participating));

        public void SaveClaim(Claim claim) => Run(c => _claimDao.Save(c, claim));

        public void SaveData(InsurancePatient insurancePatient, InsuranceSubscriber insuranceSubscriber) =>
            Run(c => _withPatientDao.SaveData(c, insurancePatient, insuranceSubscriber));

        public void SaveCarrier(InsuranceCarrier insuranceCarrier) => Run(c => _withPatientDao.SaveCarrier(c, insuranceCarrier));

        public void SaveCarrierNote(InsuranceCarrier carrier) => Run(c => _withPatientDao.SaveCarrierNote(c, carrier));

        public InsurancePatient LoadPatient(int patientId) => Run(c => _withPatientDao.LoadPatient(c, patientId));

        public InsuranceSubscriber LoadInsured(int insuredId) => Run(c => _withPatientDao.LoadSubscriber(c, insuredId));

        public InsuranceCarrier LoadCarrier(int carrierId) => Run(c => _withPatientDao.LoadCarrier(c, carrierId));

        public List<string> GetProvStaffList() => Run(c => _withPatientDao.GetProvStaffList(c));

        public InsuranceMaximumCoverages GetMaximums(MaximumDeductibleConditions maximumConditions) =>
            Run(c => _maximumsDao.GetMaximums(c, maximumConditions));

        public void AddMaximum(List<InsPlanCoverageMaximumAmounts> maximumsToAdd, MaximumDeductibleConditions maximumConditions) =>
            Run(c => _maximumsDao.AddMaximum(c, maximumsToAdd, maximumConditions));

        public void DeleteMaximums(List<InsPlanCoverageMaximumAmounts> maximumsToDelete) =>
            Run(c => _maximumsDao.DeleteMaximums(c, maximumsToDelete));

        public void UpdateMaximum(List<InsPlanCoverageMaximumAmounts> maximumsToUpdate, MaximumDeductibleConditions maximumConditions) =>
            Run(c => _maximumsDao.UpdateMaximums(c, maximumsToUpdate, maximumConditions));

        public List<CoverageModel> GetCoverageTableEntries(int carrierId, bool getFromOutOfNetwork) =>
            Run(c => getFromOutOfNetwork ? _coveragesDao.GetOutOfNetworkCoverageTableEntries(c, carrierId) : _coveragesDao.GetCoverageTableEntries(c, carrierId));

        /// <summary>
        /// The carrier's rows of the network are replaced by the list, in one transaction.
        /// </summary>
        public void SaveCoverageTableEntries(int carrierId, List<CoverageModel> listToWrite, DateTime OrigAutomodified, bool saveToOutOfNetwork) =>
            Run(c =>
            {
                if (saveToOutOfNetwork)
                {
                    _coveragesDao.DeleteOutOfNetworkCoveragesByCarrierId(c, carrierId, OrigAutomodified);
                    _coveragesDao.AddOutOfNetworkCoverageTableEntries(c, carrierId, listToWrite);
                }
                else
                {
                    _coveragesDao.DeleteCoveragesByCarrierId(c, carrierId, OrigAutomodified);
                    _coveragesDao.AddCoverageTableEntries(c, carrierId, listToWrite);
                }
            });

        public List<PaymentTableEntry> LoadPaymentTable(int carrierId, bool isOutOfNetwork) =>
            Run(c => _paymentTableDao.LoadPaymentTableEntries(c, carrierId, isOutOfNetwork));

        public bool SavePaymentTable(int carrierId, List<PaymentTableEntry> entries, List<PaymentTableEntry> deleted, bool isOutOfNetwork) =>
            Run(c => _paymentTableDao.SavePaymentTableEntries(c, carrierId, entries, deleted, isOutOfNetwork));

        public List<string> LoadDefaultCoverageTableNamesFromDef() => Run(c => _coveragesDao.GetTableNames(c));

        public List<PaymentTableEntry> LoadPaymentTableFromFeeSchedule(int feeScheduleId, int applyCoverageForCarrierId) =>
            Run(c => _paymentTableDao.MakePaymentTableEntriesFromFeeSchedule(c, feeScheduleId, applyCoverageForCarrierId));

        public Claim LoadClaim(int claimId) => Run(c => _claimDao.LoadClaim(c, claimId));

        public string GetCoverageTableNameByID(int id) => Run(c => _coveragesDao.GetCoverageTableNameByID(c, id));

        public void SaveDefaultCoverageTableName(int id, string coverageTableName) =>
            Run(c => _coveragesDao.SaveDefaultCoverageTableName(c, id, coverageTableName));
    }
}
