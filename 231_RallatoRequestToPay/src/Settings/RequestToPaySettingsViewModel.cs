/*
 * Wraps the Worldpay settings view model for the request-to-pay settings screen. RequestToPayEnum
 * chooses which of four status panels shows. Each panel property returns a fixed height for its
 * own status and 0 otherwise, and all four are notified on every change. Saving forwards to the
 * Worldpay view model's save command and copies back its registration status for the use case to
 * read.
 */
using Rallato.RequestToPay.Entities;
using Rallato.WorldpaySettings;
using Brivino.Gui.Mvvm;
using System.Windows.Input;

namespace Rallato.RequestToPay.Settings
{
    public class RequestToPaySettingsViewModel : BaseViewModel
    {
        public WorldpaySettingsViewModel WorldpaySettingsViewModel { get; set; }
        public RequestToPaySettingsViewModel(IInvoker invoker, ICommandFactory commandFactory) : base(invoker)
        {
            CommandFactory = commandFactory;
        }
        public RequestToPaySettingsViewModel()
            : base(null)
        { }
        private RequestToPayServicesEnabledStatus requestToPayEnum;
        public RequestToPayServicesEnabledStatus RequestToPayEnum
        {
            get
            {
                return requestToPayEnum;
            }
            set
            {
                if (value != requestToPayEnum)
                {
                    requestToPayEnum = value;
                    NotifyPropertyChanged(nameof(RequestToPayEnum));
                    NotifyPropertyChanged(nameof(DorroRixNotEnabled));
                    NotifyPropertyChanged(nameof(NoETransId));
                    NotifyPropertyChanged(nameof(RequestToPayNotEnabled));
                    NotifyPropertyChanged(nameof(AllEnabled));
                }
            }
        }

        /// <summary>
        /// For each of the four statuses only its own panel is nonzero; NoETransId, for example,
        /// gives 210 here and 0 in the other three.
        /// </summary>
        public int DorroRixNotEnabled => (RequestToPayEnum == RequestToPayServicesEnabledStatus.DorroRixNotEnabled) ? 200 : 0;
        public int NoETransId => (RequestToPayEnum == RequestToPayServicesEnabledStatus.NoETransId) ? 210 : 0;
        public int RequestToPayNotEnabled => (RequestToPayEnum == RequestToPayServicesEnabledStatus.RequestToPayNotEnabled)
                                                    ? 200 : 0;
        public int AllEnabled => (RequestToPayEnum == RequestToPayServicesEnabledStatus.AllEnabled)
                                                    ?  430 : 0;

        private ICommand saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                return saveCommand ?? (saveCommand = CommandFactory.Make<SaveWorldpayParameters>(Save));
            }
        }

        /// <summary>
        /// The status is copied after the Worldpay save command returns;
        /// RequestToPaySettingsUseCase.Save reads it.
        /// </summary>
        private void Save(SaveWorldpayParameters parameters)
        {
            WorldpaySettingsViewModel.SaveCommand.Execute(parameters);
            WorldpayRegistrationStatus = WorldpaySettingsViewModel.RegistrationStatus;
        }

        public RegistrationStatus WorldpayRegistrationStatus { get; set; }
    }
}
