/*
 * Gathers everything the settings dialog needs for a data id and hands it to the presenter. The
 * merchant settings use case runs first so the merchant presenter is ready. Stored settings and
 * payment types are then loaded, along with the printer list and the print options. They are put
 * into one SettingsModel, which PresentSettings turns into the view model.
 */
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.Printers;

namespace Brivino.Pos.Core.Settings
{
    public class SettingsUseCase : ISettingsUseCase
    {
        private readonly DorroRixSettingsService pelneroSettingsService;
        private readonly IPrinterLocatorService printerLocatorService;
        private readonly IPrintOptionsService printOptionsService;
        private readonly IPaymentTypeService paymentTypeService;
        private readonly IMerchantSettingsUseCase merchantSettingsUseCase;

        public SettingsUseCase(DorroRixSettingsService dorroRixSettingsService, IPrinterLocatorService printerLocatorService, IPrintOptionsService printOptionsService, IPaymentTypeService paymentTypeService, IMerchantSettingsUseCase merchantSettingsUseCase)
        {
            pelneroSettingsService = dorroRixSettingsService;
            this.printerLocatorService = printerLocatorService;
            this.printOptionsService = printOptionsService;
            this.paymentTypeService = paymentTypeService;
            this.merchantSettingsUseCase = merchantSettingsUseCase;
        }

        public void EditDorroRixSettings(IDataId dataId, IInvoker invoker, ISettingsPresenter settingsPresenter, IMerchantSettingsPresenter merchantSettingsPresenter)
        {
            // Must run first: PresentSettings reads the merchant presenter's view model, which
            // this call produces.
            merchantSettingsUseCase.Execute(dataId, invoker, merchantSettingsPresenter);

            var dorroRixSettings = pelneroSettingsService.GetDorroRixSettings(dataId);
            // Passing true makes the payment type service mark the types listed in the global
            // PaymentTypeIDs, so the dialog opens with the stored selections ticked.
            var paymentTypes = paymentTypeService.GetPaymentTypes(true, dataId);

            // Values come from the terminal, global and merchant host sections of the stored
            // settings. None of them is null-checked, so a missing section throws here.
            var settingsModel = new SettingsModel
            {
                AvailablePrinters = printerLocatorService.GetAvailablePrinters(),
                ReceiptPrinter = dorroRixSettings.TerminalSettings.ReceiptPrinter,
                PrintCustomReceiptFooter = dorroRixSettings.GlobalSettings.PrintCustomReceiptFooter,
                CustomReceiptFooter = dorroRixSettings.GlobalSettings.CustomReceiptFooter,
                PrintReceiptOptions = printOptionsService.Load(),
                SelectedPrintReceiptOption = dorroRixSettings.GlobalSettings.PrintReceiptOption,
                PaymentTypes = paymentTypes,
                SignTransaction = dorroRixSettings.TerminalSettings.SignTransaction,
                PaymentAgreementPaymentType = dorroRixSettings.GlobalSettings.PaymentAgreementPaymentType,
                ButtonImage = dorroRixSettings.MerchantHostSettings.ButtonImage,
                DataId = dataId,
            };

            settingsPresenter.PresentSettings(invoker, settingsModel);
        }
    }
}
