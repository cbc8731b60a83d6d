/*
 * Loads, maps and saves the online payment settings. Execute reads the general settings and the
 * payment type list, maps them into a model and presents it. The save methods go the other way:
 * they read the view's view model back into a GeneralSettings record and write it through the DAO.
 * Storage names differ from screen names: AutoPost is shown as AutomaticallyImportOnlinePayments,
 * and ApplyAsPostedDate as AsPostedDate.
 */
namespace Rallato.PaymentImport.ImportSettings
{
    using Pelnero.BillingStatements.Settings;
    using Brivino.Gui.Mvvm;
    using Brivino.Pos.Core.Settings;
    using Rallato.PaymentImport.Entities;
    using Brivino.Pos.Entities;
    using Entities.Daos;

    public class OnlinePaymentSettingsUseCase : IOnlinePaymentSettingsUseCase
    {
        private readonly IOnlinePaymentSettingsUserControl onlinePaymentSettingsView;
        private readonly IGeneralSettingsDao generalSettingsDao;
        private readonly IPaymentTypeService paymentTypeService;
        private readonly IUserInfoDao userInfoDao;
        private ICommandFactory commandFactory;

        public OnlinePaymentSettingsUseCase(IOnlinePaymentSettingsUserControl onlinePaymentSettingsView, IGeneralSettingsDao generalSettingsDao, IPaymentTypeService paymentTypeService, IUserInfoDao userInfoDao, ICommandFactory commandFactory)
        {
            this.onlinePaymentSettingsView = onlinePaymentSettingsView;
            this.generalSettingsDao = generalSettingsDao;
            this.paymentTypeService = paymentTypeService;
            this.userInfoDao = userInfoDao;
            this.commandFactory = commandFactory;
        }

        public void Execute()
        {
            // Falls back to the WPF command factory if none was injected, and keeps it in the
            // field for later calls.
            if (commandFactory == null)
            {
                commandFactory = new Rallato.Common.Mvvm.CommandFactoryWpf();
            }
            
            var automaticSettings = generalSettingsDao.LoadSettings();

            var dataId = new Rallato.Common.DorroRixDataId(false);
            var paymentTypes = paymentTypeService.GetPaymentTypes(false, dataId);

            var presenter = new OnlinePaymentSettingsPresenter(onlinePaymentSettingsView, commandFactory);

            var onlinePaymentSettingsModel = BuildOnlinePaymentSettingsModel(automaticSettings, paymentTypes);
            presenter.Present(onlinePaymentSettingsModel);
        }

        public OnlinePaymentSettingsModel BuildOnlinePaymentSettingsModel(GeneralSettings onlinePaymentSettings, System.Collections.Generic.List<IPaymentType> paymentTypes)
        {
            // onlinePaymentSettings must not be null, since each of its properties is read
            // directly. The eTrans warning is shown when the user info lookup for the eTransLogon
            // user type returns no entries: a count of 0 gives true, a count of 1 gives false.
            return new OnlinePaymentSettingsModel
            {
                AutomaticallyImportOnlinePayments = onlinePaymentSettings.AutoPost,
                ApplyToPaymentAgreement = onlinePaymentSettings.ApplyToPaymentAgreement,
                PaymentTypes = paymentTypes,
                SelectedPaymentDefinitionTypeId = onlinePaymentSettings.SelectedPaymentDefinitionTypeId,
                AsPostedDate = onlinePaymentSettings.ApplyAsPostedDate,
                ShowEtransWarningMessage = userInfoDao.Load((short)Rallato.PORep.Misc.EServicesUserType.eTransLogon).Count <= 0,
                DisplayOnlinePaymentsNotificationOnThisMachine = onlinePaymentSettings.DisplayOnlinePaymentsNotificationOnThisMachine
            };
        }

        public bool SaveSettings()
        {
            var onlinePaymentSettingsViewModel = onlinePaymentSettingsView.GetViewModel();

            // A zero id means no payment type is chosen. Setting the flag makes the view model's
            // error panel 25 high, and nothing is saved.
            if (onlinePaymentSettingsViewModel.SelectedPaymentDefinitionTypeId == 0)
            {
                onlinePaymentSettingsViewModel.ShowNoSelectedPaymentTypeError = true;
                return false;
            }

            var automaticSettings = new GeneralSettings
            {
                AutoPost = onlinePaymentSettingsViewModel.AutomaticallyImportOnlinePayments,
                ApplyToPaymentAgreement = onlinePaymentSettingsViewModel.ApplyToPaymentAgreement,
                SelectedPaymentDefinitionTypeId = onlinePaymentSettingsViewModel.SelectedPaymentDefinitionTypeId,
                ApplyAsPostedDate = onlinePaymentSettingsViewModel.AsPostedDate,
                DisplayOnlinePaymentsNotificationOnThisMachine = onlinePaymentSettingsViewModel.DisplayOnlinePaymentsNotificationOnThisMachine
            };

            // Unlike Save_Command in the view model, this path leaves OriginalSettings as it was.
            // After a successful save, the view model still compares against the values it was
            // loaded with.
            return SaveSettings(automaticSettings);
        }

        public bool SaveSettings(GeneralSettings generalSettings)
        {
            try
            {
                // Any exception from the DAO is caught and reported as false, so callers see only
                // success or failure.
                generalSettingsDao.SaveSettings(generalSettings);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public bool HasUnsavedChanges()
        {
            var onlinePaymentSettingsViewModel = onlinePaymentSettingsView.GetViewModel();
            return onlinePaymentSettingsViewModel.HasUnsavedChanges();
        }
    }
}
