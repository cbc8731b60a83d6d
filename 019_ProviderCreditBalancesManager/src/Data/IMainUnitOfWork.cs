/*
 * Unit of work that exposes the patient, transaction, provider and billing type repositories
 * through one object.
 */
using Rallato.Common.Repository;

namespace ProviderCreditBalancesManager.Data
{
    public interface IMainUnitOfWork : IUnitOfWork
    {
        PatientRepository Patients { get; }

        TransactionRepository Transactions { get; }

        ProviderRepository Providers { get; }

        BillingTypeRepository BillingTypes { get; }
    }
}
