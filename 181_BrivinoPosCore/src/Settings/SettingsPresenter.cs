/*
 * Turns a loaded SettingsModel into the SettingsViewModel the settings view binds to.
 * PresentSettings takes the merchant settings view model from the merchant presenter. It then
 * builds the printer list and keeps the stored printer only if that printer is still available.
 * GetViewModel returns what the last PresentSettings built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.PayFeatureService;

namespace Brivino.Pos.Core.Settings
{
    public class SettingsPresenter : ISettingsPresenter
    {
        private readonly IMerchantSettingsPresenter merchantSettingsPresenter;
        private readonly IPayFeatureService payFeatureService;
        private SettingsViewModel viewModel;

        public SettingsPresenter(IMerchantSettingsPresenter merchantSettingsPresenter, IPayFeatureService payFeatureService)
        {
            this.merchantSettingsPresenter = merchantSettingsPresenter;
            this.payFeatureService = payFeatureService;
        }

        public void PresentSettings(IInvoker invoker, SettingsModel settings)
        {
            // The merchant presenter must already hold its view model. SettingsUseCase runs the
            // merchant use case before calling PresentSettings for this reason.
            var merchantSettingsViewModel = merchantSettingsPresenter.GetViewModel();
            BuildSettingsViewModel(invoker, settings, merchantSettingsViewModel);
        }

        private void BuildSettingsViewModel(IInvoker invoker, SettingsModel settings, 
            IMerchantSettingsViewModel merchantSettingsViewModel)
        {
            viewModel = new SettingsViewModel(invoker, settings, 
                GetAvailablePrintersPresentation(settings.AvailablePrinters), 
                settings.PrintReceiptOptions,
                merchantSettingsViewModel, payFeatureService);
            // Runs after construction, so the check reads the printer list the view model now
            // holds.
            SetSelectedPrinter(viewModel);
        }

        private static void SetSelectedPrinter(SettingsViewModel viewModel)
        {
            // Compares ignoring case under the current culture, so a stored "HP1" matches an
            // available "hp1". A null stored name never matches, so it is reset as well.
            bool printerExistsInAvailablePrinters = viewModel.AvailablePrinters.Any(
                printer => printer.Name.Equals(viewModel.ReceiptPrinter, StringComparison.CurrentCultureIgnoreCase));

            if (!printerExistsInAvailablePrinters)
            {
                // Setting the empty name selects the "Default Printer" entry. The view model
                // writes through to the model, so a later save stores the empty name.
                viewModel.ReceiptPrinter = string.Empty;
            }
        }

        private static List<PrinterViewModel> GetAvailablePrintersPresentation(IEnumerable<string> availablePrinters)
        {
            var printerItems = availablePrinters.Select(printer => new PrinterViewModel
            {
                Name = printer, Description = printer
            }).ToList();
           
            // The default entry is inserted at index 0 so it comes first; for example ["A", "B"]
            // becomes ["", "A", "B"]. Its empty name is what an unknown stored printer is reset
            // to.
            printerItems.Insert(0, new PrinterViewModel {Name = "", Description = "Default Printer"});
            return printerItems;
        }

        /// <summary>
        /// Returns null until PresentSettings has run.
        /// </summary>
        public SettingsViewModel GetViewModel()
        {
            return viewModel;
        }
    }
}
