using Rallato.POAssist.Repository;
using Rallato.Persist.Core;

namespace Pelnero.Family.Data
{
    /// <summary>
    /// Concrete <see cref="IPatientArchiveUnitOfWork"/> object
    /// </summary>
    internal class PatientArchiveUnitOfWork : PersistentUnitOfWork, IPatientArchiveUnitOfWork
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PatientArchiveUnitOfWork() : this(Manager.GetNewConnection())
        {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">The connection the repositories work with</param>
        public PatientArchiveUnitOfWork(Rallato.Persist.Common.IConnection connection) : base(connection)
        {
            // All repositories except Providers share one connection. Patients is also assigned on
            // this line.
            AddRepository(Patients = new PatientRepository(connection));
            AddRepository(WebPatients = new WebPatientRepository(connection));
            AddRepository(Notes = new NotesRepository(connection));
            AddRepository(RecallPendings = new RecallPendingRepository(connection));
            AddRepository(Employers = new EmployerRepository(connection));
            AddRepository(Referrals = new ReferralRepository(connection));
            AddRepository(Insurances = new InsuranceRepository(connection));
            AddRepository(Appointments = new AppointmentRepository(connection));
            AddRepository(Transactions = new TransactionRepository(connection));
            AddRepository(OfficeJournalEntries = new OfficeJournalEntryRepository(connection));
            AddRepository(Adjustments = new AdjustmentRepository(connection));
            AddRepository(AdjustmentTypes = new AdjustmentTypeRepository(connection));
            AddRepository(EntityLink = new EntityLinkRepository(connection));

            // The provider repository takes no connection because it reads from the system user
            // cache.
            AddRepository(Providers = new ProviderRepository());
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the patient repository.
        /// </summary>
        public PatientRepository Patients { get; private set; }

        /// <summary>
        /// Gets the web patient repository
        /// </summary>
        public WebPatientRepository WebPatients { get; private set; }


        /// <summary>
        /// Gets the Notes repository
        /// </summary>
        public NotesRepository Notes { get; private set; }

        /// <summary>
        /// Gets the Recall Pending Repository
        /// </summary>
        public RecallPendingRepository RecallPendings { get; private set; }

        /// <summary>
        /// Gets the Employer repository
        /// </summary>
        public EmployerRepository Employers { get; private set; }

        /// <summary>
        /// Gets the Appointment repository
        /// </summary>
        public AppointmentRepository Appointments { get; private set; }

        /// <summary>
        /// Gets the Referral repository
        /// </summary>
        public ReferralRepository Referrals { get; private set; }

        /// <summary>
        /// Gets the Insurance repository
        /// </summary>
        public InsuranceRepository Insurances { get; private set; }

        /// <summary>
        /// Gets the Transaction Repository
        /// </summary>
        public TransactionRepository Transactions { get; private set; }

        /// <summary>
        /// Gets the Insurance Repository
        /// </summary>
        public InsuranceRepository InsuranceRepository { get; private set; }
        
        /// <summary>
        /// Gets the Office Journal Entry repository
        /// </summary>
        public OfficeJournalEntryRepository OfficeJournalEntries { get; private set; }

        /// <summary>
        /// Gets the provider repository
        /// </summary>
        public ProviderRepository Providers { get; private set; }

        /// <summary>
        /// Gets the adjustment repository
        /// </summary>
        public AdjustmentRepository Adjustments { get; private set; }

        /// <summary>
        /// Gets the adjustment type repository
        /// </summary>
        public AdjustmentTypeRepository AdjustmentTypes { get; private set; }

        /// <summary>
        /// Gets the entity link respository
        /// </summary>
        public EntityLinkRepository EntityLink { get; private set; }

        #endregion
    }
}
