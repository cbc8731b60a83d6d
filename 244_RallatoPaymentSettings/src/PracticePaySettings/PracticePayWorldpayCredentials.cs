/*
 * Practice Pay version of WorldpayMerchantCredentialsUseCase. When the credentials list is loaded,
 * it first requires that data services credentials exist, and warns and stops if they don't.
 * Otherwise it takes the register flag from the stored Practice Pay settings and drops Practice
 * Pay's own entry from the list.
 */
using Rallato.Common.Security;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.WorldpaySettings;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;
using System.Collections.Generic;

namespace Rallato.PaymentSettings.PracticePaySettings
{
    public class PracticePayWorldpayCredentials : WorldpayMerchantCredentialsUseCase
    {
        private readonly IMessagePresenter messagePresenter;
        private readonly IDataServicesCredentialsDao eTransCredentialsDao;

        public PracticePayWorldpayCredentials(IWorldpaySettingsUserControl worldpaySettingsView, IGlobalWorldpaySettingsService globalWorldpaySettingsService, ICredentialSourcesService credentialSourcesService, IPracticePaySettingsDao practicePaySettingsDao, SaveWorldpaySettingsUseCase saveWorldpaySettingsUseCase, RemoveWorldpaySettingsUseCase removeWorldpaySettingsUseCase, ICommandFactory commandFactory, IMessagePresenter messagePresenter, IDataServicesCredentialsDao dataServicesCredentialsDao, IPermissionsUseCase permissionsUseCase) :
            base(worldpaySettingsView, globalWorldpaySettingsService, credentialSourcesService, practicePaySettingsDao, saveWorldpaySettingsUseCase, removeWorldpaySettingsUseCase, commandFactory, permissionsUseCase)
        {
            this.messagePresenter = messagePresenter;
            // This DAO is kept only for the existence check in LoadCredentialsList.
            eTransCredentialsDao = dataServicesCredentialsDao;
        }

        public override void LoadCredentialsList(IDataId dataId, List<ImportCredentialsData> credentialsDataList)
        {
            // On the warning path, RegisterWorldpayCredentials and the list are left exactly as
            // they were.
            if (!eTransCredentialsDao.Exists())
            {
                messagePresenter.DisplayWarnMessage(new MessageDetails()
                {
                    Title = ProductNames.PracticePay,
                    Message = "eTrans must be set up in Pelnero in order to enable the Practice Pay feature. To enter your eTrans User ID and password in Pelnero, navigate to Office Manager > Maintenance > Practice Setup > Electronic Claims Setup. Once your eTrans User ID and password have been entered, return to Online Payment Setup to configure your settings for Practice Pay."
                });
                return;
            }
            // practicePaySettingsDao is the DAO that was passed to the base class.
            var practicePaySettings = practicePaySettingsDao.Load();
            RegisterWorldpayCredentials = practicePaySettings.RegisterWorldpayCredentials;

            // Removes every entry named "Practice Pay". Null entries are skipped by the
            // null-conditional check, and a null list is left alone.
            credentialsDataList?.RemoveAll(x => x?.Name == "Practice Pay");
        }
    }
}
