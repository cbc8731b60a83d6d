/*
 * Base class for the settings sources: it keeps the options service passed by a subclass
 * constructor, and its Load and Save do nothing until a subclass overrides them.
 */
using Rallato.Common;

namespace Rallato.AccountAPI.Settings.Models
{
	public abstract class SettingsDataSourceBaseModel
	{
        #region Public Properties

        /// <summary>
        /// Assigned only in the constructor and read by subclasses in Load and Save.
        /// </summary>
        protected IOptionsProviderService OptionsProviderService{ get; private set; }

        #endregion Public Properties

        #region Constructors

        protected SettingsDataSourceBaseModel( IOptionsProviderService optionsProviderService )
		{
			OptionsProviderService = optionsProviderService;
        }

        #endregion Constructors

        #region Public Methods

        public virtual void Load()
        {
        }

        public virtual void Save()
        {
        }
        #endregion Public Methods
    }
}
