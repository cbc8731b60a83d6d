/*
 * Assembles a PrintCreditCardReceiptModel for a receipt. Practice settings and global settings are
 * both loaded by the receipt's DataId. The signature is fetched only when the receipt references
 * one, and the entity name and identifier come from the caller's dictionary. Derived print use
 * cases call the protected BuildPrintRequestModel and pass the model on to a presenter.
 */
using System;
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintReceiptBaseUseCase
    {
        private readonly IGlobalSettingsService globalSettingsService;
        private readonly Brivino.Core.IPracticeSettingsDao practiceSettingsDao;
        private readonly ISignatureDao signatureDao;

        /// <summary>
        /// Required keys in the caller's dictionary. A missing key makes the indexer throw
        /// KeyNotFoundException while the model is built.
        /// </summary>
        public const String EntityName = "EntityName";
        public const String EntityNameIdentifier = "EntityNameIdentifier";

        protected PrintReceiptBaseUseCase(IGlobalSettingsService globalSettingsService, Brivino.Core.IPracticeSettingsDao practiceSettingsDao, ISignatureDao signatureDao)
        {
            this.globalSettingsService = globalSettingsService;
            this.practiceSettingsDao = practiceSettingsDao;
            this.signatureDao = signatureDao;
        }

        protected PrintCreditCardReceiptModel BuildPrintRequestModel(CreditCardReceipt receipt, Dictionary<string, string> receiptEntityDictionary)
        {
            // Both lookups use the same DataId, so the practice details and footer settings are
            // keyed by the same value as the receipt.
            var practiceInformation = practiceSettingsDao.Load(receipt.DataId);
            var globalSettings = globalSettingsService.GetGlobalSettings(receipt.DataId);
            var signatureData = GetSignatureData(receipt);
            
            return BuildPrintRequestModel(receipt, practiceInformation, globalSettings, signatureData, receiptEntityDictionary);
        }

        private SignatureData GetSignatureData(CreditCardReceipt receipt)
        {
            SignatureData signatureData = null;
            // With no signature id, the model's SignatureData stays null, and the presenter then
            // writes an empty image source.
            if (receipt.SignatureDataId != null)
            {
                signatureData = signatureDao.GetSignature(receipt.SignatureDataId);
            }

            return signatureData;
        }

        private static PrintCreditCardReceiptModel BuildPrintRequestModel(CreditCardReceipt receipt, PracticeSettings practiceInformation, GlobalSettings globalSettings, 
                                                                          SignatureData signatureData, Dictionary<string, string> receiptEntityDictionary)
        {
            // globalSettings must not be null, because its footer properties are read directly.
            return new PrintCreditCardReceiptModel
            {
                Receipt = receipt,
                PracticeInformation = practiceInformation,
                PrintCustomFooter = globalSettings.PrintCustomReceiptFooter,
                CustomFooter = globalSettings.CustomReceiptFooter,
                EntityName = receiptEntityDictionary[EntityName],
                EntityNameIdentifier = receiptEntityDictionary[EntityNameIdentifier],
                SignatureData = signatureData
            };
        }
    }
}
