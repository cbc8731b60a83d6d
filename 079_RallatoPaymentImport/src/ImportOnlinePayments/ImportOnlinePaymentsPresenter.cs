/*
 * Turns the use case's model into a view model and shows it through ViewModeless. Each loaded
 * payment is wrapped for display. The view, message presenter and command factory this presenter
 * was built with are handed on to the new view model.
 */
namespace Rallato.PaymentImport.ImportOnlinePayments
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using Brivino.Core;
    using Brivino.Gui.Mvvm;
    using Rallato.PaymentImport.Entities;

    public class ImportOnlinePaymentsPresenter
    {
        private readonly IImportOnlinePaymentsView _importOnlinePaymentsView;
        private readonly IMessagePresenter _messagePresenter;
        private readonly ICommandFactory _commandFactory;

        public ImportOnlinePaymentsPresenter(IImportOnlinePaymentsView importOnlinePaymentsView,
            IMessagePresenter messagePresenter, ICommandFactory commandFactory)
        {
            _importOnlinePaymentsView = importOnlinePaymentsView;
            _messagePresenter = messagePresenter;
            _commandFactory = commandFactory;
        }

        public void Present(ImportOnlinePaymentsModel importOnlinePaymentsModel)
        {
            _importOnlinePaymentsView.ViewModeless(BuildViewModel(importOnlinePaymentsModel));
        }

        private ImportOnlinePaymentsViewModel BuildViewModel(ImportOnlinePaymentsModel importOnlinePaymentsModel)
        {
            // Select is lazy, so the wrappers are created when the ObservableCollection below
            // copies the sequence. ImportOnlinePayments must not be null, because Select throws on
            // a null source.
            var test = importOnlinePaymentsModel.ImportOnlinePayments.Select(x => new OnlinePaymentWithPatientDataWrapper(x));
            var viewModel = new ImportOnlinePaymentsViewModel(_importOnlinePaymentsView, _messagePresenter, _commandFactory);
            viewModel.IsPaymentTypeValid = importOnlinePaymentsModel.IsPaymentTypeValid;
            viewModel.ImportOnlinePayments = new ObservableCollection<OnlinePaymentWithPatientDataWrapper>(test);

            return viewModel;
        }
    }
}
