namespace Rallato.Office.API.InactivateProvider.Models
{
    using Rallato.Common.Progress;
    using Rallato.PORep.Practice;

    /// <summary>
    /// A <see cref="Staff"/> member that is a provider. Can be primary, secondary, or other.
    /// </summary>
    public class Provider : Staff
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Provider"/> class.
        /// </summary>
        /// <param name="record">The record to base the instance.</param>
        public Provider(ProviderRecord record)
            : base(record)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the provider is the primary (default) providers for the practice.
        /// </summary>
        public virtual bool IsPrimary => (EProviderType)this.Record.Type == EProviderType.PrimaryProvider;

        /// <summary>
        /// Gets a value indicating whether the provider is the secondary (default) providers for the practice.
        /// </summary>
        public virtual bool IsSecondary => (EProviderType)this.Record.Type == EProviderType.SecondaryProvider;
    }
}
