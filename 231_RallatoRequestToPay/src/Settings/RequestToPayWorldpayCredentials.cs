/*
 * Worldpay merchant credentials use case specialized for request-to-pay. When loading the
 * credentials list, it drops entries named "Request to Pay" and takes the register-credentials
 * flag from the stored request-to-pay settings. Everything else comes from
 * WorldpayMerchantCredentialsUseCase, which receives all the other dependencies.
 */
using Rallato.PaymentImport.Entities.Daos;
using Rallato.WorldpaySettings;
using Brivino.Core.Entities;
using Rallato.RequestToPay.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using System.Collections.Generic;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;

namespace Rallato.RequestToPay.Settings
{
    public class RequestToPayWorldpayCredentials : WorldpayMerchantCredentialsUseCase
    {
        private readonly IRequestToPaySettingsDao requestToPaySettingsDao;

        public RequestToPayWorldpayCredentials(IWorldpaySettingsUserControl worldpaySettingsView, IGlobalWorldpaySettingsService globalWorldpaySettingsService, ICredentialSourcesService credentialSourcesService, IPracticePaySettingsDao practicePaySettingsDao, IRequestToPaySettingsDao requestToPaySettingsDao, SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase, RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, ICommandFactory commandFactory, IPermissionsUseCase permissionsUseCase) : base(worldpaySettingsView, globalWorldpaySettingsService, credentialSourcesService, practicePaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase, commandFactory, permissionsUseCase)
        {
            this.requestToPaySettingsDao = requestToPaySettingsDao;
        }

        public override void LoadCredentialsList(IDataId dataId, List<ImportCredentialsData> credentialsDataList)
        {
            // Tolerates a null list and null entries; the name match is exact and case-sensitive.
            credentialsDataList?.RemoveAll(x => x?.Name == "Request to Pay");
            var settings = requestToPaySettingsDao.Load();

            // Sets the inherited RegisterWorldpayCredentials from the request-to-pay settings just
            // loaded.
            RegisterWorldpayCredentials = settings.RegisterWorldpayCredentials;
        }
    }
}
