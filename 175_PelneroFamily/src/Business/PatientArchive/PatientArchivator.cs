/*
 * Archives one patient. It loads a snapshot of the patient's data into a context, then runs a
 * fixed list of steps against that context. The context is built on first use inside its own
 * session and then cached, so every step sees the same data and the same growing note text.
 * Archive registers the steps, runs the main steps in a transactional session, and then runs the
 * option-saving step in a session without a transaction. While it loads the default offsetting
 * types, it also records whether the stored defaults must be rewritten, and the final step reads
 * that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnero.Family.Business.PatientArchive.Commands;
using Pelnero.Family.Data;
using Pelnero.Family.Models;
using Rallato.AccountAPI.Calculators;
using Rallato.Common;
using Rallato.Common.Finance;
using RallatoSysCache = Rallato.POAssist.RallatoSysCache;
using AdjustmentType = Pelnero.Family.Models.AdjustmentType;

namespace Pelnero.Family.Business.PatientArchive
{
    public class PatientArchivator : IPatientArchivator
    {
        private    readonly int                         _patientId;
        private    readonly IPatientArchiveUnitOfWork   _unitOfWork;
        /// <summary>
        /// This stays null until GetArchivationContext first succeeds, and after that it is reused.
        /// </summary>
        private    IPatientArchiveContext               _context;
        /// <summary>
        /// Zero means no override; DefaultCreditAdjustmentId then falls back to the practice value.
        /// </summary>
        private    int                                  _defaultCreditAdjustmentId;
        private    int                                  _defaultChargeAdjustmentId;
        /// <summary>
        /// Set while the offsetting types load, when a stored archive option is zero or names a
        /// type of the wrong kind. The context initializer copies it, so
        /// SaveAllocationOptionsCommand will write the options back.
        /// </summary>
        private    bool                                 _forceOffsettingOptionsToSave;
        /// <summary>
        /// SetupCommands fills this list with the steps that run in one transactional session.
        /// </summary>
        private    readonly List<ICommand>              _archivationCommands;
        private    readonly List<ICommand>              _postArchivationCommands;
        private    readonly IOptionsProviderService     _optionsProvider;

        /// <summary>
        /// Uses a new PatientArchiveUnitOfWork and OptionsProvider.Default.
        /// </summary>
        public PatientArchivator( int patientId )
            : this( patientId, new PatientArchiveUnitOfWork() )
        {
        }

        public PatientArchivator( int patientId, IPatientArchiveUnitOfWork unitOfWork )
            : this( patientId, unitOfWork, OptionsProvider.Default )
        {
        }

        public PatientArchivator( int patientId, IPatientArchiveUnitOfWork unitOfWork, IOptionsProviderService optionsProvider )
        {
            _archivationCommands     = new List<ICommand>();
            _postArchivationCommands = new List<ICommand>();
            _patientId               = patientId;
            _unitOfWork              = unitOfWork;
            _optionsProvider         = optionsProvider;
        }

        #region  Properties
        
        /// <summary>
        /// Returns the override when it is nonzero, else the practice's prepay credit adjustment id
        /// from the system cache. Setting 0 brings the fallback back.
        /// </summary>
        public int DefaultCreditAdjustmentId
        {
            get
            {
                if ( _defaultCreditAdjustmentId != 0 )
                    return _defaultCreditAdjustmentId;
                return RallatoSysCache.Practice.PrePayAdjCreditID;
            }
            set { _defaultCreditAdjustmentId = value; }
        }

        /// <summary>
        /// Works the same way as DefaultCreditAdjustmentId, but falls back to the prepay debit id.
        /// </summary>
        public int DefaultChargeAdjustmentId
        {
            get
            {
                if ( _defaultChargeAdjustmentId != 0 )
                    return _defaultChargeAdjustmentId;
                return RallatoSysCache.Practice.PrePayAdjDebitID;
            }
            set { _defaultChargeAdjustmentId = value; }
        }

        /// <summary>
        /// Every read goes through GetArchivationContext, so the first read loads the data and
        /// later reads return the cached context.
        /// </summary>
        protected IPatientArchiveContext Context
        {
            get { return GetArchivationContext(); }
        }

        #endregion

        /// <summary>
        /// SetupCommands must run first to fill both lists. The main steps share one transaction,
        /// so a failure rolls all of them back. The options step runs after them with no
        /// transaction, and any failure in it is reported as non-critical.
        /// </summary>
        public void Archive()
        {
            SetupCommands();
            ExecuteArchiveCommands( _archivationCommands, true );
            ExecuteArchiveCommands( _postArchivationCommands, false );
        }

        /// <summary>
        /// If loading throws, nothing is cached and the error is wrapped in
        /// PatientArchiveException, so the next call tries the load again.
        /// </summary>
        public IPatientArchiveContext GetArchivationContext()
        {
            if ( _context == null )
            {
                try
                {
                    // The session is opened with false, so no transaction, and it is disposed once
                    // the context is built.
                    using ( _unitOfWork.StartSession( false ) )
                    {
                        Patient              patient              = _unitOfWork.Patients.LoadByID( _patientId );
                        Patient              guarantor            = _unitOfWork.Patients.LoadByID( patient.GuarantorId );
                        Employer             employer             = _unitOfWork.Employers.LoadByID( patient.EmployerId );
                        IEnumerable<RecallPending> continuingCare = _unitOfWork.RecallPendings.LoadAllForPatient( _patientId );
                        IEnumerable<Referral> referrals    = _unitOfWork.Referrals.LoadAllForPatient( _patientId );
                        IEnumerable<Insurance> insurances          = LoadInsurances( patient );
                        IEnumerable<Patient> insuranceUsers  = LoadInsuranceUsers( patient );

                        // A guarantor gets no transactions, so their provider balances, family
                        // balances and offsetting adjustments are all empty and their balance is
                        // 0. Anyone else gets the whole family's transactions, loaded by the
                        // guarantor id.
                        IEnumerable<Transaction> transactions        = patient.IsGuarantor
                                                                        ? Enumerable.Empty<Transaction>()
                                                                        : _unitOfWork.Transactions.LoadForFamily( patient.GuarantorId );
                        // Both balance sequences are lazy: providers are loaded by id each time a
                        // sequence is enumerated, not here.
                        IEnumerable<ProviderBalance> patientBalances = CalculateProviderBalances( patient, transactions );
                        IEnumerable<ProviderBalance> familyBalances  = CalculateFamilyProviderBalances( transactions );
                            
                        // This sum enumerates patientBalances. For example, provider balances of
                        // 40 and -15 give 25.
                        decimal balance = patientBalances.Sum( b => b.Balance );

                        // These two loads must come before the context is created, because they
                        // set _forceOffsettingOptionsToSave, which the initializer below copies.
                        IAdjustmentType chargeType      = LoadDefaultOffsettingChargeAdjustmentType();
                        IAdjustmentType creditType      = LoadDefaultOffsettingCreditAdjustmentType();

                        IEnumerable<OffsettingAdjustmentInfo> offsettingAdjustments 
                            = CalculateOffsettingAdjustments( patient, guarantor, patientBalances );
                            
                        _context = new PatientArchiveContext( patient,
                            ContextParameters.New()
                                .WithGuarantor( guarantor )
                                .WithPatientEmployer( employer )
                                .WithContinuingCare( continuingCare )
                                .WithReferrals( referrals )
                                .WithInsurances( insurances )
                                .WithInsuranceUsers( insuranceUsers )
                                .WithProviderBalances( patientBalances )
                                .WithFamilyProviderBalances( familyBalances )
                                .WithPatientBalance( balance )
                                .WithOffsettingAdjustments( offsettingAdjustments )
                                .WithOffsettingChargeAdjustmentType( chargeType )
                                .WithOffsettingCreditAdjustmentType( creditType ) )
                            {
                                ForceOffsettingOptionsToSave = _forceOffsettingOptionsToSave
                            };
                    }
                }
                catch ( Exception ex )
                {
                    throw new PatientArchiveException( ex );
                }
            }
            return _context;
        }

        /// <summary>
        /// Reads the archive charge type id first. If it is 0, the method flags the options for
        /// saving and falls back to the allocation charge id, returning null when that is 0 too. A
        /// type that is missing or not a charge type also sets the flag and gives null. The id is
        /// cast to sbyte for the lookup.
        /// </summary>
        private IAdjustmentType LoadDefaultOffsettingChargeAdjustmentType()
        {
            int optionValue = _optionsProvider.GetOptionValue( OptionKey.DefaultArchiveOffsettingChargeAdjustmentTypeId, default( int ) );
            if ( optionValue == 0 )
            {
                _forceOffsettingOptionsToSave = true;
                optionValue = _optionsProvider.GetOptionValue( OptionKey.DefaultAllocationChargeAdjustmentTypeId, default( int ) );
                if ( optionValue == 0 )
                    return null;
            }
            AdjustmentType adjustmentType = _unitOfWork.AdjustmentTypes.LoadByID( (sbyte) optionValue );
            if ( adjustmentType?.IsChargeType != true )
            {
                _forceOffsettingOptionsToSave = true;
                return null;
            }
            return adjustmentType;
        }

        /// <summary>
        /// Works like the charge loader, except the type must not be a charge type. A lookup that
        /// returns null passes that check and comes back as null without setting the flag there.
        /// </summary>
        private IAdjustmentType LoadDefaultOffsettingCreditAdjustmentType()
        {
            int optionValue = _optionsProvider.GetOptionValue( OptionKey.DefaultArchiveOffsettingCreditAdjustmentTypeId, default( int ) );
            if ( optionValue == 0 )
            {
                _forceOffsettingOptionsToSave = true;
                optionValue = _optionsProvider.GetOptionValue( OptionKey.DefaultAllocationCreditAdjustmentTypeId, default( int ) );
                if ( optionValue == 0 )
                    return null;
            }
            AdjustmentType adjustmentType = _unitOfWork.AdjustmentTypes.LoadByID( (sbyte) optionValue );
            if ( adjustmentType?.IsChargeType == true )
            {
                _forceOffsettingOptionsToSave = true;
                return null;
            }
            return adjustmentType;
        }

        /// <summary>
        /// Gathers up to four insurances, one for each nonzero insured id, in this order: primary,
        /// secondary, primary medical, secondary medical. A zero id adds nothing for that slot.
        /// </summary>
        private IEnumerable<Insurance> LoadInsurances( Patient patient )
        {
            var insurances = new List<Insurance>();
            if ( patient.PrimaryInsuredId != 0 )
                insurances.Add( _unitOfWork.Insurances.LoadByInsuredId( patient.PrimaryInsuredId ) );
            if ( patient.SecondaryInsuredId != 0 )
                insurances.Add( _unitOfWork.Insurances.LoadByInsuredId( patient.SecondaryInsuredId ) );
            if ( patient.PrimaryMedicalInsuredId != 0 )
                insurances.Add( _unitOfWork.Insurances.LoadByInsuredId( patient.PrimaryMedicalInsuredId ) );
            if ( patient.SecondaryMedicalInsuredId != 0 )
                insurances.Add( _unitOfWork.Insurances.LoadByInsuredId( patient.SecondaryMedicalInsuredId ) );
            return insurances;
        }

        /// <summary>
        /// Yields the other members of the same family whose insurances list this patient as
        /// PartyId. It runs lazily, so the family and their insurances load only when the result is
        /// enumerated.
        /// </summary>
        private IEnumerable< Patient > LoadInsuranceUsers( Patient patient )
        {
            IEnumerable< Patient > family = _unitOfWork.Patients.LoadFamily( patient.GuarantorId );
            foreach ( Patient item in family.Where( m => m.Id != patient.Id ) )
                if ( LoadInsurances( item ).Any( i => i.PartyId == patient.Id ) )
                    yield return item;
        }

        /// <summary>
        /// The calculator returns this patient's balance for each provider, keyed by provider id.
        /// Zero balances are dropped, and each provider is loaded by id as the sequence is
        /// enumerated.
        /// </summary>
        private IEnumerable<ProviderBalance> CalculateProviderBalances( Patient patient , IEnumerable<Transaction> transactions )
        {
            IDictionary<string, decimal> balances = TransactionBalanceCalculator.CalculateForPatientByProvider( transactions, patient.Id );

            foreach ( KeyValuePair<string, decimal> item in balances.Where( b => b.Value != decimal.Zero ) )
                yield return new ProviderBalance
                {
                    Balance  = item.Value,
                    Provider = _unitOfWork.Providers.LoadByID( item.Key )
                };
        }

        /// <summary>
        /// Works like CalculateProviderBalances but for the whole family, and zero balances are
        /// kept.
        /// </summary>
        private IEnumerable<ProviderBalance> CalculateFamilyProviderBalances( IEnumerable<Transaction> transactions )
        {
            IDictionary<string, decimal> balances = TransactionBalanceCalculator.CalculateForFamilyByProvider( transactions );

            foreach ( KeyValuePair<string, decimal> item in balances )
                yield return new ProviderBalance
                {
                    Balance  = item.Value,
                    Provider = _unitOfWork.Providers.LoadByID( item.Key )
                };
        }

        /// <summary>
        /// Each provider balance becomes a pair that moves it from the patient to the guarantor. A
        /// balance of 30 gives -30 for the patient and +30 for the guarantor. The bool is true when
        /// the amount is zero or above, so here it is false for the patient and true for the
        /// guarantor. The result is a list built now, so the context's type setters update these
        /// same objects later.
        /// </summary>
        private IEnumerable< OffsettingAdjustmentInfo > CalculateOffsettingAdjustments( Patient patient, Patient guarantor, IEnumerable< ProviderBalance > providerBalances )
        {
            var result = new List< OffsettingAdjustmentInfo >();

            foreach ( ProviderBalance item in providerBalances )
            {
                decimal patientAdjAmount        = item.Balance * -1;
                decimal guarantorAdjAmount      = item.Balance;

                result.Add( new OffsettingAdjustmentInfo( patient, item.Provider, patientAdjAmount >= 0, patientAdjAmount ) );
                result.Add( new OffsettingAdjustmentInfo( guarantor, item.Provider, guarantorAdjAmount >= 0, guarantorAdjAmount ) );
            }

            return result;
        }

        /// <summary>
        /// Steps run in the order they are added here. The note steps append their sections to
        /// ArchiveNote in this order, before WritePatientNoteCommand. SaveAllocationOptionsCommand
        /// is the only post-archive step.
        /// </summary>
        private void SetupCommands()
        {
            _archivationCommands.Add( new AppendPatientArchivedNoteCommand( _unitOfWork ) );
            _archivationCommands.Add( new AppendEmployerInfoNoteCommand() );
            _archivationCommands.Add( new AppendReferralInfoNoteCommand() );
            _archivationCommands.Add( new AppendInsuranceInfoNoteCommand() );
            _archivationCommands.Add( new AppendContinuingCareInfoNoteCommand() );
            _archivationCommands.Add( new CleanupPatientReferralsCommand( _unitOfWork ) );
            _archivationCommands.Add( new CleanupInsuranceUsersCommand( _unitOfWork ) );
            _archivationCommands.Add( new CleanupPatientInsurancesCommand( _unitOfWork ) );
            _archivationCommands.Add( new CleanupPatientCommand( _unitOfWork ) );
            _archivationCommands.Add( new CleanupPatientContinuingCareCommand( _unitOfWork ) );
            _archivationCommands.Add( new WritePatientNoteCommand( _unitOfWork ) );
            _archivationCommands.Add( new ClearAppointmentsCommand( _unitOfWork ) );
            _archivationCommands.Add( new ApplyOffsettingAdjustments( _unitOfWork ) );
            _archivationCommands.Add( new UpdateWebPatientsCommand( _unitOfWork ) );
            _postArchivationCommands.Add( new SaveAllocationOptionsCommand( _optionsProvider ) );
        }

        /// <summary>
        /// Runs, in order, each step whose CanExecute returns true, all in one session. On any
        /// failure the session is rolled back and the error is rethrown. A PatientArchiveException,
        /// such as one from loading the context, passes through unchanged. Any other exception is
        /// wrapped with the failing step and with withTransaction as its critical flag.
        /// </summary>
        private void ExecuteArchiveCommands( IEnumerable< ICommand > commands, bool withTransaction )
        {
            using ( _unitOfWork.StartSession( withTransaction ) )
            {
                IStepNameAware command = null;
                try
                {
                    foreach ( ICommand item in commands )
                    {
                        // The step is recorded before CanExecute runs, so a failure in either
                        // CanExecute or Execute is reported with this step's name. It is null when
                        // the item does not implement IStepNameAware.
                        command = item as IStepNameAware;
                        if ( item.CanExecute( Context ) )
                            item.Execute( Context );
                    }
                }
                catch ( PatientArchiveException )
                {
                    _unitOfWork.Rollback();
                    throw;
                }
                catch ( Exception ex )
                {
                    _unitOfWork.Rollback();
                    throw new PatientArchiveException( command, ex, withTransaction );
                }
            }
        }
    }
}
