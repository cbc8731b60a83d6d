/*
 * Load reads the DisplayCreditAmount option into IsDisplayCreditAmountEnabled, false when not
 * stored, and Save writes the property back under the same key.
 */
using Rallato.Common;

namespace Rallato.AccountAPI.Settings.Models
{
	public class FamilyPortionOfBalanceSettingSource : SettingsDataSourceBaseModel,
		IFamilyPortionOfBalanceSettingSource
    {
        #region Constructors

        /// <summary>
        /// Uses the shared default options provider; the second constructor accepts another
        /// service.
        /// </summary>
        public FamilyPortionOfBalanceSettingSource()
            : base( OptionsProvider.Default )
        {           
        }

        public FamilyPortionOfBalanceSettingSource( IOptionsProviderService optionsProviderService )
            : base( optionsProviderService )
        {
        }

		#endregion Constructors

		#region Public Properties 

		#region IFamilyPortionOfBalanceSettingSource Members
		
		public bool IsDisplayCreditAmountEnabled { get; set; }

        #endregion IFamilyPortionOfBalanceSettingSource Members

        #endregion Public Properties

        #region Public Methods

        public override void Load()
        {
            IsDisplayCreditAmountEnabled = OptionsProviderService.GetOptionValue(
                OptionKey.DisplayCreditAmount, false );
        }

        /// <summary>
        /// Writes whatever the property holds, so calling Save without a prior Load stores false.
        /// </summary>
        public override void Save()
        {
            OptionsProviderService.SetOptionValue(
                OptionKey.DisplayCreditAmount, IsDisplayCreditAmountEnabled );
        }

        #endregion Public Methods
    }
}
