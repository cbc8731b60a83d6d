/*
 * Loads and saves the automatic pre-payment allocation settings: an on/off switch and a chosen
 * provider. Load first builds Providers from the user cache, then resolves the stored provider id
 * to one entry of that list, so after Load the chosen provider is either an object from Providers
 * or null. Save writes the switch, and the provider's id only when one is chosen.
 */
using System.Collections.Generic;
using System.Linq;

using Rallato.Common;
using Rallato.POAssist;


namespace Rallato.AccountAPI.Settings.Models
{
    public class AutoPrepaymentAllocationSource
        : SettingsDataSourceBaseModel, IAutoPrepaymentAllocationSource
    {
        #region Constructors

        public AutoPrepaymentAllocationSource()
            : base( OptionsProvider.Default )
        {            
        }

        public AutoPrepaymentAllocationSource( IOptionsProviderService optionsProviderService )
            : base( optionsProviderService )
        {
        }

        public override void Load()
        {
            // Must run before the lookup below, because Providers is null until this runs and
            // FirstOrDefault would throw on a null source.
            LoadProviders();

            string providerId = OptionsProviderService.GetOptionValue(
                OptionKey.AutoPrePaymentAllocationProvider, string.Empty );

            // Ids are compared with case-sensitive string equality; an empty or unknown stored id
            // leaves the provider null.
            AutoPrepaymentAllocationProvider = 
                Providers.FirstOrDefault( p => p.ProviderId == providerId );

            IsPrepaymentAllocationEnabled =
                OptionsProviderService.GetOptionValue(
                    OptionKey.IsPrePaymentAllocationEnabled, false );
        }

        #endregion Constructors

        #region Public Properties

        #region IAutoPrepaymentAllocationSource Members

        public bool IsPrepaymentAllocationEnabled { get; set; }

        public IProviderModel AutoPrepaymentAllocationProvider { get; set; }

        /// <summary>
        /// Replaced by a fresh list on every Load, so provider objects from an earlier Load are not
        /// members of the new list.
        /// </summary>
        public IList<IProviderModel> Providers { get; private set; }

        #endregion IAutoPrepaymentAllocationSource Members

        #endregion Public Properties

        #region Public Methods

        public override void Save()
        {
            OptionsProviderService.SetOptionValue(
                OptionKey.IsPrePaymentAllocationEnabled, IsPrepaymentAllocationEnabled );
            // With no provider (none stored, or the stored one no longer listed) the stored value
            // is kept.
            if (AutoPrepaymentAllocationProvider != null)
                OptionsProviderService.SetOptionValue(
                    OptionKey.AutoPrePaymentAllocationProvider,
                    AutoPrepaymentAllocationProvider.ProviderId );
        }

        #endregion Public Methods

        #region Private Methods

        private void LoadProviders()
        {
            // Takes primary and secondary users and copies their five name fields into new
            // ProviderModel objects; OfType only retypes the list to the interface.
            Providers = RallatoSysCache.Users.LoadByFilter( Common.Progress.EUserFilter.PrimaryAndSecondary )
                .Select( prov => new ProviderModel {
                    FirstName = prov.FirstName,
                    LastName = prov.LastName,
                    Initial = prov.Initial,
                    ProviderId = prov.ProviderId,
                    Title = prov.Title } ).OfType<IProviderModel>().ToList();
        }
        #endregion Private Methods
    }
}
