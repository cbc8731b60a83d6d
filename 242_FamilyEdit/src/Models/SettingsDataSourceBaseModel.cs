namespace FamilyEdit.Models
{
    using Rallato.Common;

    /// <summary>
    /// Represents a base class for all app options data source classes.
    /// </summary>
    public abstract class SettingsDataSourceBaseModel
    {
        /// <summary>
        /// The provider is fixed at construction and has a private setter, so subclasses cannot
        /// replace it.
        /// </summary>
        protected SettingsDataSourceBaseModel(IOptionsProviderService optionsProviderService)
        {
            OptionsProviderService = optionsProviderService;
        }

        /// <summary>
        /// Gets options provider service.
        /// </summary>
        protected IOptionsProviderService OptionsProviderService { get; private set; }

        /// <summary>
        /// Loads setting data.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Saves data source options.
        /// </summary>
        public virtual void Save()
        {
        }
    }
}
