/*
 * Loads and saves the request-to-pay settings screen, which embeds the Worldpay settings. Execute
 * loads the Worldpay settings through a WorldpaySettingsController made for both views, works out
 * which prerequisite services are ready, and presents the combined view model. HasUnsavedChanges
 * relies on the controller that Execute stores, so Execute has to run first. Save runs the
 * settings view model's save command with both views and reports success from the resulting
 * Worldpay registration status.
 */
using System;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Pelnero.Common.Services;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.RequestToPay.Entities;
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.FeatureFlipper;
using Pelnero.DorroRix.DataAccess;
using FeatuerFlipperHelper;
using Microsoft.IdentityModel.Tokens;

namespace Rallato.RequestToPay.Settings
{
    public class RequestToPaySettingsUseCase
    {
        private readonly IRequestToPaySettingsUserControl requestToPaySettingsView;
        private readonly IWorldpaySettingsUserControl worldPaySettingsView;
        private readonly IPosFeatureFlipperService featureFlipperService;
        private readonly IDataServicesCredentialsDao eTransCredentialsDao;
        private readonly IDataServicesDao dataServicesDao;
        private ICommandFactory commandFactory;
        /// <summary>
        /// Set only by Execute and kept for HasUnsavedChanges.
        /// </summary>
        private WorldpaySettingsController worldpaySettingsController;

        public RequestToPaySettingsUseCase(IRequestToPaySettingsUserControl requestToPaySettingsView,
            IWorldpaySettingsUserControl worldPaySettingsView,
            IPosFeatureFlipperService featureFlipperService,
            IDataServicesCredentialsDao eTransCredentialsDao,
            IDataServicesDao dataServicesDao, ICommandFactory commandFactory)
        {
            this.requestToPaySettingsView = requestToPaySettingsView;
            this.worldPaySettingsView = worldPaySettingsView;
            this.featureFlipperService = featureFlipperService;
            this.eTransCredentialsDao = eTransCredentialsDao;
            this.dataServicesDao = dataServicesDao;
            this.commandFactory = commandFactory;
        }

        public void Execute()
        {
            // Falls back to a WPF command factory when none was injected.
            if(commandFactory == null)
            {
                commandFactory = new CommandFactoryWpf();
            }
            
            // The same new id is used both to load the Worldpay settings and to tag the view model
            // the presenter builds.
            var specificPracticeSettingDataId = new RequestToPayDataId();
            worldpaySettingsController = WorldpaySettingsController.Factory.Make(worldPaySettingsView, requestToPaySettingsView);
            worldpaySettingsController.LoadSettings(specificPracticeSettingDataId);
           
            var requestToPayServicesEnabledStatus = GetRequestToPayServicesEnabledStatus();

            var presenter = new RequestToPaySettingsPresenter(requestToPaySettingsView, commandFactory);
            presenter.Present(worldPaySettingsView.GetViewModel(), requestToPayServicesEnabledStatus, specificPracticeSettingDataId);
        }

        /// <summary>
        /// Reports the first missing prerequisite, in this order: DorroRix, then stored eTrans
        /// credentials, then the text-to-pay scope in the token. For example, DorroRix on with no
        /// credentials gives NoETransId without reading the token.
        /// </summary>
        private RequestToPayServicesEnabledStatus GetRequestToPayServicesEnabledStatus()
        {
            bool isDorroRixEnabled = GetIsDorroRixEnabled();
            bool isETransIdAvailable = eTransCredentialsDao.Exists();
            bool isRequestEnabled = false;

            // The token is read only when both earlier checks pass.
            if (isDorroRixEnabled && isETransIdAvailable)
            {
                isRequestEnabled = GetIsRequestToPayEnabled();
            }

            if (!isDorroRixEnabled)
            {
                return RequestToPayServicesEnabledStatus.DorroRixNotEnabled;
            }
            if (!isETransIdAvailable)
            {
                return RequestToPayServicesEnabledStatus.NoETransId;
            }
            if (!isRequestEnabled)
            {
                return RequestToPayServicesEnabledStatus.RequestToPayNotEnabled;
            }
           
            return RequestToPayServicesEnabledStatus.AllEnabled;
        }

        private bool GetIsRequestToPayEnabled()
        {
            var jwt = dataServicesDao.GetJWT();
            // No token means request-to-pay is not enabled.
            if (jwt.IsNullOrEmpty()) return false;
            var scope = new JsonWebTokenService().GetDecodedJwtData(jwt, "scope");
            // Enabled when the decoded scope claim contains texttopay:enabled.
            return scope.Contains("texttopay:enabled");
        }

        private bool GetIsDorroRixEnabled()
        {
            var service = OptionsDao.Factory.Make();
            // Needs both the stored DorroRix activation option and the feature flipper to agree.
            return service.IsDorroRixActivated && featureFlipperService.IsDorroRixFeatureAvailable();
        }

        public bool HasUnsavedChanges()
        {
            return worldpaySettingsController.HasUnsavedChanges();
        }

        public bool Save()
        {
            var viewModel =requestToPaySettingsView.GetViewModel();
            viewModel.SaveCommand.Execute(new SaveWorldpayParameters 
            { WorldpaySettingsUserControl = worldPaySettingsView , ParentUserControl = requestToPaySettingsView});
            // Success is judged only from the registration status that the save command stored on
            // the view model.
            return viewModel.WorldpayRegistrationStatus == RegistrationStatus.Success;
        }
    }
}
