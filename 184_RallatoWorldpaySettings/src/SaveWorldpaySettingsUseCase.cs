/*
 * Checks, registers and then stores Worldpay merchant credentials for a data id. Execute returns
 * Failed when any of the three identifiers is blank or the Express health check is unsuccessful.
 * Otherwise it registers a copy of the settings with the data id's terminal id added, and only on
 * Success writes the caller's settings through the global settings service. A failed write is
 * logged and becomes Error, while a registration result other than Success is returned as is. The
 * health check replaces the static product factory around its call, which is shared state that
 * other code also reads.
 */
using Pelnero.Common.Entities.Worldpay;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Express;
using Brivino.Pos.Worldpay.Core.Settings;
using System;

namespace Rallato.WorldpaySettings
{
    public class SaveWorldpaySettingsUseCase
    {
        private readonly IRegisterWorldpayCredentialsService registerWorldpayCredentialsService;
        private readonly ILog log = Logging.MakeLogger(typeof(SaveWorldpaySettingsUseCase));
        private readonly WorldpayExpressHealthCheckUseCase worldpayExpressHealthCheckUseCase;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;

        public SaveWorldpaySettingsUseCase(IRegisterWorldpayCredentialsService registerWorldpayCredentialsService, WorldpayExpressHealthCheckUseCase worldpayExpressHealthCheckUseCase, IGlobalWorldpaySettingsService globalWorldpaySettingsService)
        {
            this.registerWorldpayCredentialsService = registerWorldpayCredentialsService;
            this.worldpayExpressHealthCheckUseCase = worldpayExpressHealthCheckUseCase;
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
        }

        /// <summary>
        /// Each step gates the next: local field check, then the remote health check, then
        /// registration, then the write. For example, AcceptorId "" returns Failed before any
        /// remote call.
        /// </summary>
        public WorldpaySettingsResult Execute(IDataId dataId, GlobalWorldpaySettings worldpaySettings)
        {
            if (InvalidCredentials(worldpaySettings))
            {
                return WorldpaySettingsResult.Failed;
            }

            if (!RunHealthCheck(worldpaySettings, dataId).IsSuccessful)
            {
                return WorldpaySettingsResult.Failed;
            }

            var worldpaySettingsResult = RegisterCredentials(dataId, worldpaySettings);

            // On Success the stored object is the caller's settings, not the copy with TerminalId
            // that was sent for registration.
            return worldpaySettingsResult != WorldpaySettingsResult.Success
                ? worldpaySettingsResult
                : SaveCredentials(dataId, worldpaySettings, worldpaySettingsResult);
        }

        /// <summary>
        /// True if any one of the three identifiers is null, empty or whitespace only.
        /// </summary>
        private static bool InvalidCredentials(GlobalWorldpaySettings worldpaySettings)
        {
            return string.IsNullOrWhiteSpace(worldpaySettings.AccountToken) ||
                   string.IsNullOrWhiteSpace(worldpaySettings.AcceptorId) ||
                   string.IsNullOrWhiteSpace(worldpaySettings.AccountId);
        }

        /// <summary>
        /// On success this passes the incoming result through; from Execute that result is always
        /// Success.
        /// </summary>
        private WorldpaySettingsResult SaveCredentials(IDataId dataId, GlobalWorldpaySettings worldpaySettings,
            WorldpaySettingsResult result)
        {
            try
            {
                globalWorldpaySettingsService.SaveGlobalWorldpaySettings(dataId, worldpaySettings);
                return result;
            }
            catch (Exception e)
            {
                log.Error("Merchant Credential not written to Options table", e);
                return WorldpaySettingsResult.Error;
            }
        }

        private WorldpaySettingsResult RegisterCredentials(IDataId dataId, GlobalWorldpaySettings worldpaySettings)
        {
            var request = BuildWorldpayCredentialsRequest(dataId, worldpaySettings);
            return registerWorldpayCredentialsService.RegisterWorldpayCredentials(request);
        }

        /// <summary>
        /// The request carries a new settings object, so the caller's settings are not changed by
        /// adding the terminal id.
        /// </summary>
        private RegisterWorldpayCredentialsRequest BuildWorldpayCredentialsRequest(IDataId dataId, GlobalWorldpaySettings worldpaySettings)
        {
            var settings = AddTerminalIdToWorldpaySettings(worldpaySettings, dataId);
            return new RegisterWorldpayCredentialsRequest { WorldpaySettings = settings, DataId = dataId };
        }

        /// <summary>
        /// The health check runs with the QuickBill product factory in place, and the Pelnero Pay
        /// factory is set afterwards. If Execute throws, the second assignment never runs and the
        /// QuickBill factory stays in place.
        /// </summary>
        private HealthCheckResponse RunHealthCheck(GlobalWorldpaySettings worldpaySettings, IDataId dataId)
        {
            BrivinoProductFactory.Instance = new Pelnero.BillingStatements.Entities.QuickBillProductFactory();
            var response = worldpayExpressHealthCheckUseCase.Execute(dataId, worldpaySettings.AccountId, worldpaySettings.AccountToken, worldpaySettings.AcceptorId);
            BrivinoProductFactory.Instance = new Pelnero.Common.Entities.DorroRixProductFactory();

            return response;
        }

        /// <summary>
        /// Only these four properties are set on the new object; TerminalId comes from the data id
        /// converter.
        /// </summary>
        private GlobalWorldpaySettings AddTerminalIdToWorldpaySettings(GlobalWorldpaySettings worldpaySettings, IDataId dataId)
        {
            return new GlobalWorldpaySettings
            {
                AccountId = worldpaySettings.AccountId,
                AccountToken = worldpaySettings.AccountToken,
                AcceptorId = worldpaySettings.AcceptorId,
                TerminalId = Rallato.WorldpaySettings.DataAccess.WorldpayDataIdConverter.GetTerminalId(dataId),
            };
        }
    }
}
