/*
 * Drives the import screen. Execute reads the pending payments with patient data and checks the
 * saved settings, then builds a presenter and hands it a model holding both. RemovePayment and
 * IsPaymentTypeValid answer later calls from the controller against the same DAOs.
 */
namespace Rallato.PaymentImport.ImportOnlinePayments
{
    using Brivino.Core;
    using Brivino.Gui.Mvvm;
    using Entities.Daos;
    using Rallato.PaymentImport.Entities;

    public class ImportOnlinePaymentsUseCase
    {
        private readonly IImportOnlinePaymentsView importOnlinePaymentsView;
        private readonly IOnlinePaymentDao onlinePaymentDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly IGeneralSettingsDao generalSettingsDao;
        private ICommandFactory commandFactory;

        public ImportOnlinePaymentsUseCase(
            IImportOnlinePaymentsView importOnlinePaymentsView,
            IOnlinePaymentDao onlinePaymentDao, 
            IMessagePresenter messagePresenter, 
            IGeneralSettingsDao generalSettingsDao,
            ICommandFactory commandFactory)
        {
            this.importOnlinePaymentsView = importOnlinePaymentsView;
            this.onlinePaymentDao = onlinePaymentDao;
            this.messagePresenter = messagePresenter;
            this.generalSettingsDao = generalSettingsDao;
            this.commandFactory = commandFactory;
        }

        public void Execute()
        {
            // Falls back to the WPF command factory when none was injected. The field keeps it, so
            // later calls reuse the same factory.
            if (commandFactory == null)
            {
                commandFactory = new Rallato.Common.Mvvm.CommandFactoryWpf();
            }

            var onlinePayments = onlinePaymentDao.LoadPaymentsAndPatientData();
            var isPaymentTypeValid = IsPaymentTypeValid();

            var presenter = new ImportOnlinePaymentsPresenter(importOnlinePaymentsView, messagePresenter, commandFactory);
            var importOnlinePaymentsModel = new ImportOnlinePaymentsModel { ImportOnlinePayments = onlinePayments, IsPaymentTypeValid = isPaymentTypeValid };
            presenter.Present(importOnlinePaymentsModel);
        }

        public bool RemovePayment(OnlinePayment selectedPayment)
        {
            return onlinePaymentDao.Remove(selectedPayment);
        }

        public bool IsPaymentTypeValid()
        {
            // The null-conditional turns a missing settings record into null, and a lifted
            // comparison of null with 0 is false. So no settings gives false, id 0 gives false and
            // id 3 gives true.
            var selectedPaymentDefinitionTypeId = generalSettingsDao.LoadSettings()?.SelectedPaymentDefinitionTypeId;
            return selectedPaymentDefinitionTypeId > 0;
        }
    }
}
