/*
 * Supplies the receipt print choices shown in settings and the stored default choice. Load returns
 * a fixed list of the three receipt options. The insurance variant offers only the merchant copy.
 * The default is read from the global settings for a given data id.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class PrintOptionsService : IPrintOptionsService
    {
        private readonly IGlobalSettingsService _globalSettingsService;

        public PrintOptionsService(IGlobalSettingsService globalSettingsService)
        {
            _globalSettingsService = globalSettingsService;
        }

        public List<PrintOptionsViewModel> Load()
        {
            // The order here is the order the options are listed in. The list does not depend on
            // any stored setting.
            return new List<PrintOptionsViewModel>(3)
            {
                new PrintOptionsViewModel {Description = "Merchant & Cardholder Copies", PrintOption = PrintReceiptOption.MerchantAndCardholder},
                new PrintOptionsViewModel {Description = "Merchant Copy Only", PrintOption = PrintReceiptOption.MerchantOnly},
                new PrintOptionsViewModel {Description = "Cardholder Copy Only", PrintOption = PrintReceiptOption.CardholderOnly}
            };
        }

        /// <summary>
        /// The single entry takes its option from GetInsurancePaymentOption, so it is MerchantOnly.
        /// Its description matches the MerchantOnly entry in Load.
        /// </summary>
        public List<PrintOptionsViewModel> GetBatchInsuranceReceiptOptionOnly()
        {
            return new List<PrintOptionsViewModel>(1)
            {
                new PrintOptionsViewModel {Description = "Merchant Copy Only", PrintOption = GetInsurancePaymentOption},
            };
        }

        public PrintReceiptOption GetDefaultOption(IDataId dataId)
        {
            // There is no null check, so a null result from the settings service throws when its
            // option is read.
            var globalSettings = _globalSettingsService.GetGlobalSettings(dataId);
            return globalSettings.PrintReceiptOption;
        }

        /// <summary>
        /// Always MerchantOnly, whatever the settings hold.
        /// </summary>
        public PrintReceiptOption GetInsurancePaymentOption => PrintReceiptOption.MerchantOnly;
    }
}
