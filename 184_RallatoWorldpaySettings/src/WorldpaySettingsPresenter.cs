/*
 * Turns a WorldpayCredentialsSettingsModel into a WorldpaySettingsViewModel and hands it to the
 * view. The view model receives the three identifiers as text, the import source list, the
 * registered flag and a registration status. It also gets the same settings and flag as its saved
 * values. Editing is enabled only when all three identifiers are empty. The status is Success only
 * when the credentials are registered and at least one identifier is present.
 */
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Rallato.WorldpaySettings
{
    public class WorldpaySettingsPresenter
    {
        private readonly IWorldpaySettingsUserControl worldpaySettingsView;
        private readonly ICommandFactory commandFactory;
        private readonly IPermissionsUseCase permissionsUseCase;

        public WorldpaySettingsPresenter(IWorldpaySettingsUserControl worldpaySettingsView, ICommandFactory commandFactory, IPermissionsUseCase permissionsUseCase)
        {
            this.worldpaySettingsView = worldpaySettingsView;
            this.commandFactory = commandFactory;
            this.permissionsUseCase = permissionsUseCase;
        }

        public void Present(WorldpayCredentialsSettingsModel worldpayCredentialsSettingsModel)
        {
            worldpaySettingsView.View(BuildViewModel(worldpayCredentialsSettingsModel));
        }

        private WorldpaySettingsViewModel BuildViewModel(WorldpayCredentialsSettingsModel worldpayCredentialsSettingsModel)
        {
            var credentials = worldpayCredentialsSettingsModel.GlobalWorldpaySettings;
            var credentialSources = worldpayCredentialsSettingsModel.CredentialSources;

            // The Saved values come from the same model as the editable ones, so at load time both
            // sets agree.
            return new WorldpaySettingsViewModel(worldpaySettingsView, commandFactory)
            {
                AccountTokenText = credentials.AccountToken,
                AccountIdText = credentials.AccountId,
                AcceptorIdText = credentials.AcceptorId,
                RegisterWorldpayCredentials = worldpayCredentialsSettingsModel.IsWorldpayCredentialsRegistered,
                ImportCredentialsSource = credentialSources,
                IsEditingEnabled = AreMerchantCredentialsEmpty(credentials),
                RegistrationStatus = GetRegistrationStatus(worldpayCredentialsSettingsModel, credentials),
                SavedGlobalWorldpaySettings = credentials,
                SavedRegisterWorldpayCredentials = worldpayCredentialsSettingsModel.IsWorldpayCredentialsRegistered,
                PermissionsUseCase = permissionsUseCase
            };
        }

        private static RegistrationStatus GetRegistrationStatus(WorldpayCredentialsSettingsModel worldpayCredentialsSettingsModel, GlobalWorldpaySettings credentials)
        {
            // Examples: registered with only AccountId "123" gives Success; not registered gives
            // Undefined whatever the identifiers hold.
            if (!worldpayCredentialsSettingsModel.IsWorldpayCredentialsRegistered ||
                AreMerchantCredentialsEmpty(credentials))
            {
                return RegistrationStatus.Undefined;
            }

            return RegistrationStatus.Success;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, so a whitespace-only value counts as present. All three must be
        /// empty for this to be true, so partial credentials lock editing.
        /// </summary>
        private static bool AreMerchantCredentialsEmpty(GlobalWorldpaySettings credentials)
        {
            return string.IsNullOrEmpty(credentials.AcceptorId) && string.IsNullOrEmpty(credentials.AccountId) && string.IsNullOrEmpty(credentials.AccountToken);
        }
    }
}
