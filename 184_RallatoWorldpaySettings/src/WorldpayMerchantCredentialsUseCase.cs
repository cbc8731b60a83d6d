/*
 * Base class behind the Worldpay settings screen; it loads credentials for display and routes
 * saves. Load gathers the importable credential sources and passes them to the subclass's
 * LoadCredentialsList. It then reads the current global settings and shows everything through a
 * new presenter. Save sends the request to the save use case when the registered flag is true and
 * to the remove use case otherwise, and any exception becomes Error. HasUnsavedChanges reads the
 * view model held by the view, which Load supplies through the presenter.
 */
using Pelnero.Common.Entities.Worldpay;
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using System;
using System.Collections.Generic;

namespace Rallato.WorldpaySettings
{
    public abstract class WorldpayMerchantCredentialsUseCase : IWorldpayMerchantCredentialsUseCase
    {
        private readonly IWorldpaySettingsUserControl worldpaySettingsView;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly ICredentialSourcesService credentialSourcesService;
        protected readonly IPracticePaySettingsDao practicePaySettingsDao;
        private readonly ILog log = Logging.MakeLogger(typeof(WorldpayMerchantCredentialsUseCase));
        private readonly SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase;
        private readonly RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase;
        /// <summary>
        /// Not readonly because Load fills it with a WPF command factory when the constructor
        /// received null.
        /// </summary>
        private ICommandFactory commandFactory;
        private readonly IPermissionsUseCase permissionsUseCase;


        /// <summary>
        /// Subclasses get the loaded source list before it is presented. Because the same list is
        /// then put into the model, any change they make to it, or to RegisterWorldpayCredentials,
        /// shows up in the view.
        /// </summary>
        public abstract void LoadCredentialsList(IDataId dataId,
            List<ImportCredentialsData> credentialsDataList);

        /// <summary>
        /// Reset on every Load. Its value after LoadCredentialsList becomes the registered state
        /// that the view shows.
        /// </summary>
        protected bool RegisterWorldpayCredentials { get; set; }

        protected WorldpayMerchantCredentialsUseCase(
            IWorldpaySettingsUserControl worldpaySettingsView,
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            ICredentialSourcesService credentialSourcesService,
            IPracticePaySettingsDao practicePaySettingsDao,
            SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase,
            RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, ICommandFactory commandFactory, IPermissionsUseCase permissionsUseCase)
        {
            this.worldpaySettingsView = worldpaySettingsView;
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.credentialSourcesService = credentialSourcesService;
            this.practicePaySettingsDao = practicePaySettingsDao;
            this.saveWorldpaySettingsUseCase = saveWorldpaySettingsUseCase;
            this.removeWorldpaySettingsUseCase = removeWorldpaySettingsUseCase;
            this.commandFactory = commandFactory;
            this.permissionsUseCase = permissionsUseCase;
        }

        public void Load(IDataId dataId)
        {
            if (commandFactory == null)
            {
                commandFactory = new CommandFactoryWpf();
            }

            // The reset must come before LoadCredentialsList; otherwise a value from an earlier
            // Load would carry into this one unless the subclass set it again.
            RegisterWorldpayCredentials = false;

            var credentialsSettingsModel = credentialSourcesService.LoadAll();

            LoadCredentialsList(dataId, credentialsSettingsModel);

            // A new presenter is built on each Load, using whichever command factory is current.
            var worldpaySettingsPresenter = new WorldpaySettingsPresenter(worldpaySettingsView, commandFactory, permissionsUseCase);
            var globalWorldpaySettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);

            worldpaySettingsPresenter.Present(new WorldpayCredentialsSettingsModel(
                globalWorldpaySettings,
                credentialsSettingsModel,
                RegisterWorldpayCredentials));
        }

        /// <summary>
        /// True runs the full check, register and store path; false unregisters and deletes the
        /// record. Exceptions from either path are logged and reported as Error instead of
        /// propagating.
        /// </summary>
        public WorldpaySettingsResult Save(bool isWorldpayCredentialsRegistered, GlobalWorldpaySettings worldPaySettings, IDataId dataId)
        {
            try
            {
                return isWorldpayCredentialsRegistered
                    ? saveWorldpaySettingsUseCase.Execute(dataId, worldPaySettings)
                    : removeWorldpaySettingsUseCase.Execute(dataId);
            }
            catch (Exception e)
            {
                log.Error("Could not save Worldpay settings.", e);
                return WorldpaySettingsResult.Error;
            }
        }

        public bool HasUnsavedChanges()
        {
            return worldpaySettingsView.GetViewModel().HasUnsavedChanges();
        }
    }
}
