namespace Rallato.Office.API.InactivateProvider.Data
{
    using System.Collections.Generic;
    using System.Linq;

    using Rallato.Common.Progress;
    using Rallato.POAssist;
    using Provider = Rallato.Office.API.InactivateProvider.Models.Provider;
    using Rallato.POAssist.Repository;
    using Rallato.Office.API.InactivateProvider.Models;
    using Rallato.PORep.Practice;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Repository for interacting with <see cref="Staff"/>.
    /// </summary>
    public class StaffRepository : PersistentBaseRepository<Staff, ProviderRecord>
    {
        private IReadOnlyCollection<Staff> _cachedEntities;

        /// <summary>
        /// Initializes a new instance of the <see cref="StaffRepository" /> class.
        /// </summary>
        /// <param name="connection">The connection the repository should use.</param>
        public StaffRepository(IConnection connection)
            : base(connection)
        {
        }

        /// <inheritdoc />
        /// <remarks>Always true, because entities come from cache</remarks>
        public override bool IsAllLoaded { get => true; protected set { } }

        /// <inheritdoc />
        public override IReadOnlyCollection<Staff> CachedEntities => this._cachedEntities ??=
                RallatoSysCache.Users.All
                    .OfType<IPersistentWrapper<ProviderRecord>>()
                    .Select(p => this.Convert(p.GetPersistent())).ToList().AsReadOnly();

        /// <summary>
        /// Returns the Staff with ProviderType set to Other.
        /// </summary>
        /// <returns>A list of Staff with ProviderType Other.</returns>
        public virtual IEnumerable<Staff> LoadNonProviders()
        {
            var allProviders = base.LoadAll();
            foreach (var provider in allProviders.Where(p => p.ProviderType == EProviderType.Staff))
            {
                yield return provider;
            }
        }

        /// <summary>
        /// Loads a list of providers for scheduling.
        /// </summary>
        /// <returns>A list of <see cref="Provider"/>s.</returns>
        public virtual IEnumerable<Provider> LoadProviders()
        {
            var providers = base.LoadAll()
                .Where(p => p.ProviderType == EProviderType.PrimaryProvider || p.ProviderType == EProviderType.SecondaryProvider);

            foreach (var provider in providers)
            {
                // Each record is wrapped again as a Provider over the same ProviderRecord.
                // CurrentTotals has to be copied across, because the new wrapper starts without
                // it.
                yield return new Provider(provider.GetPersistent())
                             {
                                 CurrentTotals = provider.CurrentTotals
                             };
            }
        }

        /// <inheritdoc cref="RepositoryBase{IEntity}.Convert(object)" />
        protected override Staff Convert(ProviderRecord persistentObject)
        {
            return new Staff(persistentObject);
        }
    }
}
