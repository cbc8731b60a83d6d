/*
 * Gathers the Worldpay merchant credential sets that can be offered for import, one per payment
 * source. LoadAll calls LoadMerchantCredentials for each source in a fixed order: Pelnero Pay
 * first, then Practice Pay and Request to Pay when their flags are on, then one entry per
 * QuickBill account. LoadMerchantCredentials reads the global settings for a data id and wraps
 * them with a display name. It returns null when the acceptor id, account id or token is blank,
 * and LoadAll drops those sources.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.DataAccess;
using Rallato.Common;
using Rallato.PaymentImport.Entities.Daos;
using FeatuerFlipperHelper;
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using System.Collections.Generic;

namespace Rallato.WorldpaySettings
{
    public class CredentialSourcesService : ICredentialSourcesService
    {
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly IDataServicesCredentialsDao dataServicesCredentialsDao;
        private readonly IPracticePayFlipperDao practicePayFlipperDao;

        public CredentialSourcesService(IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            IQuickBillAccountSettingsDao quickBillAccountSettingsDao,
            IDataServicesCredentialsDao dataServicesCredentialsDao, IPracticePayFlipperDao practicePayFlipperDao)
        {
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.dataServicesCredentialsDao = dataServicesCredentialsDao;
            this.practicePayFlipperDao = practicePayFlipperDao;
        }

        /// <summary>
        /// The list order follows the calls below. Sources with incomplete settings are skipped, so
        /// the result can be empty but is never null.
        /// </summary>
        public List<ImportCredentialsData> LoadAll()
        {
            var result = new List<ImportCredentialsData>();

            var dorroRixCredentials = LoadMerchantCredentials("Pelnero Pay", new DorroRixDataId());

            if (dorroRixCredentials != null)
            {
                result.Add(dorroRixCredentials);
            }

            // Practice Pay takes its data id from the credentials DAO rather than from a fixed id
            // type like the other sources.
            if (practicePayFlipperDao.IsPracticePayEnabled())
            {
                var practicePayCredentials = LoadMerchantCredentials("Practice Pay",
                    dataServicesCredentialsDao.Load());

                if (practicePayCredentials != null)
                {
                    result.Add(practicePayCredentials);
                }
            }
            // This flag is read through the static feature helper at each call, not through an
            // injected dependency.
            if (FeatureFlipperHelper.IsFeatureEnabled("TextToPayFeatureAvailable"))
            {
                var textToPayCredentials = LoadMerchantCredentials("Request to Pay", new RequestToPayDataId());
                if (textToPayCredentials != null)
                {
                    result.Add(textToPayCredentials);
                }
            }
            // Each QuickBill account gets its own entry named after its id; for example, account 7
            // becomes "QuickBill (7)". An empty account list adds nothing.
            var quickBillAccountSettings = quickBillAccountSettingsDao.Load();

            foreach (var account in quickBillAccountSettings.QuickBillAccounts)
            {
                var quickBillCredentials = LoadMerchantCredentials("QuickBill (" + account.AccountId + ")",
                    new QuickBillDataId { AccountId = account.AccountId });

                if (quickBillCredentials != null)
                {
                    result.Add(quickBillCredentials);
                }
            }

            return result;
        }

        /// <summary>
        /// Public so callers can check a single source. An incomplete source returns null rather
        /// than throwing.
        /// </summary>
        public ImportCredentialsData LoadMerchantCredentials(string sourceName, IDataId dataId)
        {
            var globalSettings = globalWorldpaySettingsService.GetGlobalWorldpaySettings(dataId);

            if (WorldpaySettingsAreValid(globalSettings))
            {
                return new ImportCredentialsData { Name = sourceName, Settings = globalSettings };
            }

            return null;
        }

        /// <summary>
        /// True only when all three identifiers are non-null and contain a non-whitespace
        /// character. For example, AccountToken "  " makes the whole set invalid.
        /// </summary>
        private static bool WorldpaySettingsAreValid(GlobalWorldpaySettings globalWorldpaySettings)
        {
            return !string.IsNullOrWhiteSpace(globalWorldpaySettings.AcceptorId) &&
                                     !string.IsNullOrWhiteSpace(globalWorldpaySettings.AccountId) &&
                                     !string.IsNullOrWhiteSpace(globalWorldpaySettings.AccountToken);
        }
    }
}
