/*
 * Bundles the patient, transaction, provider and billing type repositories into one persistent
 * unit of work built on a single connection. The constructors register each repository once, and
 * the typed properties fetch them back by entity type.
 */
namespace ProviderCreditBalancesManager.Data {
    using Rallato.Persist.Common;
    using Rallato.Persist.Core;
    using Rallato.POAssist.Repository;
    using Rallato.PORep.Production;
    using Models;
    internal class MainUnitOfWork : PersistentUnitOfWork, IMainUnitOfWork {

        public MainUnitOfWork()
            : this(Manager.GetNewConnection())
        {
        }

        public MainUnitOfWork(IConnection connection)
            : base(connection)
        {
            AddRepository(new PatientRepository(connection));
            AddRepository(new TransactionRepository(connection));
            AddRepository(new ProviderRepository());
            AddRepository(new BillingTypeRepository(connection));
        }

        /// <summary>
        /// The lookup is keyed by entity type, and the as cast yields null rather than throwing if
        /// the repository registered for that type is not of this class.
        /// </summary>
        public PatientRepository Patients => this.GetRepository<Patient>() as PatientRepository;

        public TransactionRepository Transactions => this.GetRepository<Transaction>() as TransactionRepository;

        public ProviderRepository Providers => this.GetRepository<Provider>() as ProviderRepository;

        public BillingTypeRepository BillingTypes => this.GetRepository<BillingType>() as BillingTypeRepository;
    }
}
