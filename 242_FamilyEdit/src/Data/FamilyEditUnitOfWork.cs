/*
 * Gathers the data-access objects a family edit needs and runs them over one shared connection.
 * The constructor takes every DAO from the repository once. The Fill methods load the patient info
 * for two families, and HasSharedInsurance compares those loaded lists with the Mod lists to find
 * patients that moved between families. StartSession opens the connection and may begin a
 * transaction. Commit and Rollback act only when a transaction is open, and EndSession commits
 * before it closes. The Update* methods pass this same connection, so their writes join any open
 * transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Patient;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using FamilyEdit.DTO;
using FamilyEdit.Interfaces;
using IConnection = Rallato.Persist.Common.IConnection;

namespace FamilyEdit.Data
{
    using System;

    public class FamilyEditUnitOfWork : IFamilyEditUnitOfWork, Rallato.Common.Repository.IUnitOfWork {
        public IFamilyEditWarningDao FamilyEditWarningDao { get; }

        public IFamilyBalance FamilyProcLogRecords { get; }
        public IOptionsProviderService OptionsProviderService { get; set; }


        /// <summary>
        /// FillPatientInfoList replaces this field with the guarantor's info object, so
        /// LoadPatientInfo and GetLoadedPatientProvId depend on which family was filled last.
        /// </summary>
        private IPatientInfoDao _patientInfoDao;
        /// <summary>
        /// FillPatientInfoList clears and refills these lists rather than replacing them, so
        /// Family1InfoList and Family2InfoList always return the same instances.
        /// </summary>
        private readonly List<IPatientInfoDao> _family1InfoList = new List<IPatientInfoDao>();
        private readonly List<IPatientInfoDao> _family2InfoList = new List<IPatientInfoDao>();
        private readonly IPaymentAgreementDao _paymentAgreementDao;

        private readonly IConnection _connection;
        /// <summary>
        /// The interface's Family1Mod and Family2Mod hand out these same List instances, so callers
        /// fill them in place.
        /// </summary>
        private readonly List<IPatientTileEllenia> _family1Mod = new List<IPatientTileEllenia>();
        private readonly List<IPatientTileEllenia> _family2Mod = new List<IPatientTileEllenia>();

        /// <summary>
        /// Starts empty and is never null. LoadPatientClaims replaces it, and
        /// ClearAllPatientClaimRecords resets it to an empty list.
        /// </summary>
        public IEnumerable<IPatientClaimRecord> AllPatientClaimRecords { get; private set; } = new List<IPatientClaimRecord>();

        public FamilyEditUnitOfWork(
            IDaoRepository daoRepository,
            DateTime today,
            Rallato.Persist.Common.IConnection connection) {
            // Today is fixed at construction, so every check in this unit of work uses the same
            // date.
            Today = today;
            _connection = connection;
            this.FamilyEditWarningDao = daoRepository.FamilyEditWarningI;
            this.FamilyProcLogRecords = daoRepository.FamilyProcLogRecordsI;

            _patientInfoDao = daoRepository.PatientInfoI;
            this.PatientClaimDao = daoRepository.PatientClaimI;
            _paymentAgreementDao = daoRepository.PaymentAgreementI;

            this.TotalsRecord = daoRepository.TotalsRecordI;
            this.AdjustmentRec = daoRepository.AdjustmentRecI;
            this.InsuredRecordDao = daoRepository.InsuredRecordDaoI;
            this.AgingRecord = daoRepository.AgingRecordDaoI;
            this.AddressRecord = daoRepository.AddressRecDaoI;
            this.PatAlertLinkDao = daoRepository.PatAlertLinkDaoI;
            this.PatientAlertsRecordDao = daoRepository.PatientAlertsRecordDaoI;
            this.EntityLinkRecordDao = daoRepository.EntityLinkRecordDaoI;
            this.WebPatientRecDao = daoRepository.WebPatientRecDaoI;
            this.PatientAlertNoteRecordDao = daoRepository.PatientAlertNoteRecordDaoI;
            this.GenericNoteRecordDao = daoRepository.GenericNoteRecordDaoI;
            this.PaymentAgreementNotesRecDao = daoRepository.PaymentAgreementNotesRecDaoI;
            this.GuarNoteRecordDao = daoRepository.GuarNoteRecordDaoI;
            this.AdjustmentNoteRecordDao = daoRepository.AdjustmentNoteRecordDaoI;
            this.RecallPendingDao = daoRepository.RecallPendingDaoI;
            this.PatientRecDao = daoRepository.PatientRecDaoI;
            this.PayPlanRecordDao = daoRepository.PayPlanRecordDaoI;
            this.HistPatRecordDao = daoRepository.HistPatRecordDaoI;
            this.CreditCardTokenDao = daoRepository.CreditCardTokenDaoI;
            this.AccountSubmissionsDao = daoRepository.AccountSubmissionsDaoI;
            this.OnlinePaymentQueueDao = daoRepository.OnlinePaymentQueueDaoI;
            this.OptionsProviderService = daoRepository.OptionsProviderServiceI;
        }

        public IConnection Connection => _connection;

        public DateTime Today { get; }

        public void FillFamily1PatientInfoList(int guarId) {
            FillPatientInfoList(_family1InfoList, guarId, _connection);
        }

        public void FillFamily2PatientInfoList(int guarId) {
            FillPatientInfoList(_family2InfoList, guarId, _connection);
        }

        public void FillPatientInfoList(List<IPatientInfoDao> infoList, int guarId, IConnection con) {
            infoList.Clear();
            // The guarantor's info object supplies FamilyList, the member patient ids, and each id
            // gets its own info object.
            _patientInfoDao = _patientInfoDao.CreatePatientInfoDao(guarId);
            foreach (var pairs in _patientInfoDao.FamilyList) {
                var patId = pairs;
                var patientInfoDao = _patientInfoDao.CreatePatientInfoDao(patId);
                infoList.Add(patientInfoDao);
            }

            // Each fill also reloads the guarantor's family balance in FamilyProcLogRecords on the
            // given connection.
            FamilyProcLogRecords.LoadFamilyBalance(guarId,con);
        }

        public IPatientInfoDao LoadPatientInfo(int patId) {
            return _patientInfoDao.CreatePatientInfoDao(patId);
        }

        public void LoadPatientClaims(int patId, IConnection con = null) {
            AllPatientClaimRecords = this.PatientClaimDao.SelectClaimByPatId(patId, con);
        }

        public void ClearAllPatientClaimRecords() {
            AllPatientClaimRecords = new List<IPatientClaimRecord>();
        }
        public string GetLoadedPatientProvId() {
            // After a fill this is ProvId1 of the guarantor of the family filled last, not of a
            // patient loaded through LoadPatientInfo.
            return _patientInfoDao.ProvId1;
        }

        public ITotalsRecordDao TotalsRecord { get; set; }

        public IAdjustmentRecDao AdjustmentRec { get; }

        public IInsuredRecordDao InsuredRecordDao { get;  }

        public IAgingRecordDao AgingRecord { get;  }

        public IAddressRecDao AddressRecord { get; }

        public IPatAlertLinkDao PatAlertLinkDao { get; }

        public IPatientAlertsRecordDao PatientAlertsRecordDao { get; }

        public IEntityLinkRecordDao EntityLinkRecordDao { get; }

        public IWebPatientRecDao WebPatientRecDao { get;  }

        public IPatientAlertNoteRecordDao PatientAlertNoteRecordDao { get; }

        public IPaymentAgreementNotesRecDao PaymentAgreementNotesRecDao { get;   }

        public IGuarNoteRecordDao GuarNoteRecordDao { get;  }
        public IAdjustmentNoteRecordDao AdjustmentNoteRecordDao { get;  }

        public IGenericNoteRecordDao GenericNoteRecordDao { get;  }

        public IHistPatRecordDao HistPatRecordDao { get; }

        public ICreditCardTokenDao CreditCardTokenDao { get; }
        public IAccountSubmissionsDao AccountSubmissionsDao { get; }
        public IOnlinePaymentQueueDao OnlinePaymentQueueDao { get; }

        public IRecallPendingDao RecallPendingDao { get;  }

        public IPatientRecDao GetNewPatientRecord(int patId, IConnection con) {
            // A fresh DAO is taken from PatientRecDao, so each call returns a separate loaded
            // instance.
            var patRecDao = this.PatientRecDao.GetNewPatientRecDao();
            patRecDao.LoadPatientRecord(patId, con);
            return patRecDao;
        }

        public IPayPlanRecordDao PayPlanRecordDao { get; }
        public  IEnumerable<IPatientInfoDao> Family1InfoList => _family1InfoList;
        public  IEnumerable<IPatientInfoDao> Family2InfoList => _family2InfoList;

        public IEnumerable<IPatientTileEllenia> Family1Mod => _family1Mod;
        public IEnumerable<IPatientTileEllenia> Family2Mod
        {
          get { return _family2Mod; }
          set
          {

          }
        }

        List<IPatientTileEllenia> IFamilyEditUnitOfWork.Family1Mod {
          get { return _family1Mod; } 
          set
          {
          
          }
        }
        List<IPatientTileEllenia> IFamilyEditUnitOfWork.Family2Mod
        {
          get { return _family2Mod; }
          set
          {

          }
        }
        public void BeginTransaction() {
            // With a null connection the comparison is true but the call does nothing. Otherwise a
            // transaction is begun only when none is open, so repeated calls start no second one.
            if (_connection?.IsTransactionOpened() != true) {
                _connection?.BeginTransaction();
            }
        }

        public void Commit() {
            // `?? false` treats a null connection as having no open transaction, so Commit then
            // does nothing.
            if (_connection?.IsTransactionOpened() ?? false) {
                _connection.Commit();
            }
        }

        public void EndSession() {
            // Commits first, so an open transaction's work is committed before the connection
            // closes.
            Commit();
            CloseConnection();
        }

        protected void OpenConnection() {
            if (_connection?.IsConnectionOpen() != true) {
                _connection?.Open();
            }
        }

        public virtual void CloseConnection() {
            if (_connection?.IsConnectionOpen() ?? false) {
                _connection?.Close();
            }
        }

        public IRepository<TEntity> GetRepository<TEntity>() where TEntity : class {
            // DAOs are exposed as properties instead of generic repositories, so this IUnitOfWork
            // member always throws.
            throw new NotSupportedException();
        }

        public void Rollback() {
            if (_connection?.IsTransactionOpened() ?? false) {
                _connection.Rollback();
            }
        }

        /// <summary>
        /// The connection is opened before any transaction is begun. The return value is always
        /// null, so callers keep using this unit of work itself.
        /// </summary>
        public IUnitOfWorkSession StartSession(bool beginTransaction) {
            OpenConnection();
            if (beginTransaction) {
                BeginTransaction();
            }

            return null;
        }

        public IPaymentAgreementRecord PaymentAgreementRecord(int guarId, IConnection con) {
            return _paymentAgreementDao.LoadPaymentAgreementRecord(guarId, con);
        }

        public bool HasSharedInsurance() {
            // A patient has moved into a family when it is in that family's Mod list but not in
            // its loaded info list. Example: family 1 loaded {1,2}, family 2 loaded {3}, and
            // Family2Mod is {2,3}. Patient 2 has moved into family 2, so it is checked against
            // every Family1Mod entry.
            var movedDatums1 = Family1Mod.Where(p => Family1InfoList.All(p2 => p2.PatId != p.Patid));
            // Returns true at the first patient moved into family 2 whose insurance is linked with
            // that of any entry in Family1Mod.
            foreach (var movedEllenia in Family2Mod.Where(p => Family2InfoList.All(p2 => p2.PatId != p.Patid))) {
                if (
                    Family1Mod.Any(
                        s =>
                            s.InsuranceIdDto.HasLinkedInsurance(movedEllenia.InsuranceIdDto))) {
                    return true;
                }
            }

            // Runs the same check the other way, against Family2Mod. movedDatums1 is lazy and is
            // evaluated only here.
            foreach (var movedEllenia in movedDatums1) {
                if (
                    Family2Mod.Any(
                        s =>
                            s.InsuranceIdDto.HasLinkedInsurance(movedEllenia.InsuranceIdDto))) {
                    return true;
                }
            }

            return false;
        }
        public bool HasWebPatientLogin(int PatId, int GuarId) {
            IWebPatientRecDao patWebRec = this.WebPatientRecDao.LoadWebPatientRec(PatId);
            IWebPatientRecDao guarWebRec = this.WebPatientRecDao.LoadWebPatientRec(GuarId);
            // A login exists when either the patient's or the guarantor's web record loads with a
            // nonzero Patid.
            return (patWebRec != null && patWebRec.Patid != 0) ||
                   (guarWebRec != null && guarWebRec.Patid != 0);
        }
        public bool HasPaymentAgreement(int guarId) {
            // A missing agreement record counts as no agreement.
            var rec = this.PaymentAgreementRecord(guarId, Connection);
            return rec != null && rec.HasAgreement;
        }

        public bool HasGuarNote {
            get {
                var rec = FamilyGuarPatientInfoDao(Family2InfoList);
                return rec != null && rec.HasGuarNote;
            }
        }

        private IPatientInfoDao FamilyGuarPatientInfoDao(IEnumerable<IPatientInfoDao> familyInfoList) {
            IPatientInfoDao infoDao = null;
            // Returns the first member flagged IsHofH, or null when the list is empty or no member
            // is flagged.
            foreach (var familyInfo in familyInfoList) {
                if (familyInfo.IsHofH) {
                    infoDao = familyInfo;
                    break;
                }
            }

            return infoDao;
        }

        public bool HasBillingStatementNote {
            get {
                // True when either family's head of household has a billing statement note. A
                // family with no head of household counts as false.
                var rec1 = FamilyGuarPatientInfoDao(Family1InfoList);
                var rec2 = FamilyGuarPatientInfoDao(Family2InfoList);
                var bol1 = rec1 != null && rec1.HasBillingStatementNote;
                var bol2 = rec2 != null && rec2.HasBillingStatementNote;
                return bol1 || bol2;
            }
        }

        public bool MoveFamily1BalanceToNewFamily { get; set; }

        public bool MoveFamily2BalanceToNewFamily { get; set; }

        public FamilyEdit.Business.EPatientEditFlavor MergeType { get; set; }
        public IPatientClaimDao PatientClaimDao { get; }

        public IPatientRecDao PatientRecDao { get; set; }

        public IProcLogRecFamEdit LoadBalanceForwardRec(int guarId) {
            return FamilyProcLogRecords.BalanceForwardRec(guarId, Connection);
        }

        public IProcLogRecFamEdit LoadInitialBalanceRec(int guarId) {
            return FamilyProcLogRecords.InitialBalanceRec(guarId, Connection);
        }

        public List<IFullDefDto> GetPayAndAdjDef() {
            List<IFullDefDto> list = new List<IFullDefDto>();
            // Adjustment definitions get Deftype 9 and payment types get 6. The lambdas capture
            // the variable num itself, so the tags are right only because AddRange enumerates each
            // Select before num is reassigned. If enumeration were deferred, both sets would be
            // tagged 6.
            int num = 9;
            List<Rallato.PORep.Misc.DefAdjustmentRecord> adjs = _connection.GetEntities<Rallato.PORep.Misc.DefAdjustmentRecord>();
            list.AddRange(adjs.Select(rec => new FullDefRecDto() { Defid = rec.DefId, Deftype = num, Descript = rec.Description }));

            num = 6;
            List<Rallato.PORep.Finance.PaymentTypeRecord> pays = _connection.GetEntities<Rallato.PORep.Finance.PaymentTypeRecord>();
            list.AddRange(pays.Select(rec => new FullDefRecDto() { Defid = rec.Id, Deftype = num, Descript = rec.Description }));

            return list;
        }

        public bool UpdateCreditCardTokenGuarId(int destinationGuaratorId, int guarId) {
            // These guarantor-id updates run on this unit's connection, so they commit or roll
            // back with the rest of the edit when a transaction is open.
            return CreditCardTokenDao.UpdateCreditCardTokenGuarId(destinationGuaratorId, guarId,Connection);
        }

        public bool UpdateAccountSubmissions(int newGuarantorId, int oldGuarantorId) {
            return AccountSubmissionsDao.UpdateAccoutSubmissionsGuarId(newGuarantorId, oldGuarantorId,Connection);
        }

        public bool UpdateOnlinePaymentQueue(int newGuarId, int oldGuarId) {
            return OnlinePaymentQueueDao.UpdateOnlinePaymentQueueGuarId(newGuarId, oldGuarId, Connection);
        }
    }
}
