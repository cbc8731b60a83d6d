/*
 * Launches Practice Optimizer by single sign-on and falls back to its login page when that fails.
 * Execute first requires saved eTrans credentials. It then gathers the JWT, customer id and base
 * URL and hashes the JWT with the customer id. The service's DoAuth exchanges these for an access
 * token, and the signed-in page is opened. The service's test mode, read from a local file,
 * switches both the customer id and the base URL.
 */
namespace Pelnero.BillingStatements.PracticeOptimizer
{
    using Pelnero.BillingStatements.Entities;
    using Pelnero.BillingStatements.Entities.Daos;
    using Rallato.Common;
    using Rallato.PaymentImport.Entities.Daos;
    using Brivino.Core;
    using Brivino.Core.Entities;
    using Brivino.Core.UI;
    using Brivino.Logging;
    using Org.BouncyCastle.Utilities.Encoders;
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class LaunchPracticeOptimizerUseCase
    {
        private readonly ILog log = Logging.MakeLogger(typeof(LaunchPracticeOptimizerUseCase));
        private readonly ILaunchPracticeOptimizerService launchPracticeOptimizerService;
        private readonly IDataServicesCredentialsDao dataServicesCredentialsDao;
        private readonly IOptionsProviderService optionsProviderService;
        private readonly IMessagePresenter messagePresenter;

        public LaunchPracticeOptimizerUseCase(ILaunchPracticeOptimizerService launchPracticeOptimizerService, IDataServicesCredentialsDao dataServicesCredentialsDao, IOptionsProviderService optionsProviderService, IMessagePresenter messagePresenter)
        {
            this.launchPracticeOptimizerService = launchPracticeOptimizerService;
            this.dataServicesCredentialsDao = dataServicesCredentialsDao;
            this.optionsProviderService = optionsProviderService;
            this.messagePresenter = messagePresenter;
        }

        public void Execute(string startPage)
        {
            try
            {
                // Only the user name is checked; an empty or null name stops the launch with a
                // setup warning and no network call.
                if (string.IsNullOrEmpty(dataServicesCredentialsDao.Load().UserName))
                {
                    messagePresenter.DisplayWarnMessage(new MessageDetails {Title = "Pelnero RCM Dashboard", 
                        Message = "eTrans account not found.\r\n\r\neTrans must be set up in order to open the RCM Dashboard from Pelnero. An eTrans User ID and password is provided when registering for eClaims or is automatically generated and entered when setting up QuickBill in Pelnero.\r\n\r\nIf you are registered as an eClaims user and know your eTrans User ID and password, you can manually enter them in Office Manager > Maintenance > Practice Setup > Electronic Claims Setup.\r\n\r\nIf you are not an eClaims customer but are registered for QuickBill, verify that your QuickBill User ID and password are saved in Office Manager > Maintenance > Practice Setup > Electronic Billing Setup.\r\n\r\nIf you continue to receive this message after taking the above steps, contact Pelnero Support at 1-800-555-0100 and press the option for Support."});
                    return; }
                var jwt = launchPracticeOptimizerService.GetJwt();
                var customerId = GetCustomerId();
                var url = GetUrl();
                // The hash is built from the same jwt and customerId that are sent alongside it,
                // so all three must come from this one pass.
                var hashCheckData = Encrypt(customerId, jwt);
                var access_token = launchPracticeOptimizerService.DoAuth(startPage, url, jwt, customerId, hashCheckData);
                launchPracticeOptimizerService.OpenPracticeOptimizerWebpage(url, access_token);
            }
            catch (Exception exception)
            {
                // Any exception in the try block, from loading credentials through opening the
                // page, lands here: the user is warned with the product's support details and the
                // error is logged.
                var factory =
                    new QuickBillProductFactory();

                var result = messagePresenter.DisplayWarnMessage(new MessageDetails
                {
                    Title = factory.ApplicationName,
                    Message = string.Format("Please check your Internet connection on this computer and try again. " +
                                            "If the problem persists, please contact the support team at {0} and press the option for {1}.",
                        factory.SupportPhoneNumber, factory.SupportName)
                });

                log.Error("Unable to use Single Sign On to login to Practice Optimizer.", exception);
                // Cancel ends the launch; any other dialog result opens the plain login page with
                // the same start page.
                if (result == BrivinoDialogResult.Cancel)
                {
                    return;
                }
                // GetUrl runs again here, so an exception from it at this point leaves Execute.
                launchPracticeOptimizerService.OpenPracticeOptimizerLoginWebpage(GetUrl(), startPage);
            }
        }

        private string GetCustomerId()
        {
            // IsInTestMode is evaluated first because it is what fills TestCustomerId. The stored
            // test id is returned only in test mode and when it is not blank; otherwise the
            // DatabaseGUID option is used, with an empty string as default.
            if (!launchPracticeOptimizerService.IsInTestMode() || string.IsNullOrWhiteSpace(launchPracticeOptimizerService.TestCustomerId))
            {
                return optionsProviderService.GetOptionValue(OptionKey.DatabaseGUID, string.Empty);
            }
            return launchPracticeOptimizerService.TestCustomerId;
        }

        private string GetUrl()
        {
            // App setting PracticeOptimizerHost (the host's config) points the sign-on elsewhere (e.g. at this
            // machine), as DataServicesHost does the token's.
            var host = System.Configuration.ConfigurationManager.AppSettings["PracticeOptimizerHost"];
            if (!string.IsNullOrEmpty(host))
            {
                // Trailing slashes are removed, so a configured value ending in '/' still yields a
                // single slash when "/sso-request" is appended.
                return host.TrimEnd('/');
            }
            // Without the override, test mode picks the second fixed address and normal mode the
            // first.
            if (!launchPracticeOptimizerService.IsInTestMode())
            {
                return "https://optimizer.example";
            }
            return "https://optimizer-qa.example";
        }

        private string Encrypt(string customerId, string jwt)
        {
            // Produces a one-way check value: jwt, customerId and a fixed suffix are joined in
            // that order, hashed with SHA-256 and returned as Base64.
            var decodeValue = jwt + customerId + "<HASH_SALT>";

            using (var sha256Hash = SHA256.Create())
            {
                byte[] SourceBytes = Encoding.UTF8.GetBytes(decodeValue);
                byte[] Hash = sha256Hash.ComputeHash(SourceBytes);
                // The 32-byte digest encodes to a 44-character Base64 string ending in one '=',
                // which is what DoAuth sends as check_data.
                byte[] hashDecodeByte = Base64.Encode(Hash);
                return Encoding.UTF8.GetString(hashDecodeByte); 
            }
        }
    }
}
