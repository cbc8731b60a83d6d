/*
 * Creates the settings view model for a Worldpay model, loads its device list, and opens it in
 * edit mode when the stored credentials fail validation.
 */
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class WorldpaySettingsPresenter : IMerchantSettingsPresenter
    {
        private readonly IMessagePresenter messagePresenter;
        private readonly ISupportedPinPadsDao supportedPinPadsDao;
        private WorldpayMerchantAccountSettingsViewModel viewModel;

        public WorldpaySettingsPresenter(IMessagePresenter messagePresenter, ISupportedPinPadsDao supportedPinPadsDao)
        {
            this.messagePresenter = messagePresenter;
            this.supportedPinPadsDao = supportedPinPadsDao;
        }

        /// <summary>
        /// The model is cast to WorldpaySettingsModel, so any other implementation throws
        /// InvalidCastException here. The view model field stays null until this has run.
        /// </summary>
        public void Present(IInvoker invoker, IMerchantSettingsModel merchantSettingsModel)
        {
            viewModel = new WorldpayMerchantAccountSettingsViewModel(invoker, (WorldpaySettingsModel)merchantSettingsModel, messagePresenter);
            viewModel.SetDeviceViewModels(((WorldpaySettingsModel)merchantSettingsModel).Devices);
            // Runs after the view model exists, so invalid stored credentials open ready for
            // correction instead of read-only.
            EnableEditingIfSettingsAreNotValid();
        }

        private void EnableEditingIfSettingsAreNotValid()
        {
            if (!viewModel.AreSettingsValid())
            {
                viewModel.EnableEditing = true;
            }
        }

        public IMerchantSettingsViewModel GetViewModel()
        {
            return viewModel;
        }
    }
 }
