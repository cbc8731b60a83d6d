/*
 * Validates Worldpay merchant settings in two stages, first by format and then against the live
 * service. AreSettingsValid rejects models that are not Worldpay models and checks each field with
 * the public static validators. Only when all of those pass does it run the Express health check
 * with the model's credentials. Each validator logs a reason when it fails.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Express;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class ValidateWorldpaySettingsUseCase : IValidateMerchantSettingsUseCase
    {
        private readonly WorldpayExpressHealthCheckUseCase worldpayExpressHealthCheckUseCase;

        private static readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof(ValidateWorldpaySettingsUseCase));

        public ValidateWorldpaySettingsUseCase(WorldpayExpressHealthCheckUseCase worldpayExpressHealthCheckUseCase)
        {
            this.worldpayExpressHealthCheckUseCase = worldpayExpressHealthCheckUseCase;
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits left to right, so a blank name or a malformed token
        /// stops evaluation before any health-check request is made.
        /// </summary>
        public bool AreSettingsValid(IMerchantSettingsModel settingsModel)
        {
            var model = settingsModel as WorldpaySettingsModel;
            return model != null && IsNameValid(model.Name) && IsAccountTokenValid(model.AccountToken) && IsAccountIdValid(model.AccountId) && IsAcceptorIdValid(model.AcceptorId) &&
                   worldpayExpressHealthCheckUseCase.Execute(model.DataId, model.AccountId, model.AccountToken, model.AcceptorId).IsSuccessful;
        }

        public static bool IsNameValid(string name)
        {
            var result = !string.IsNullOrWhiteSpace(name);
            if (!result)
            {
                log.Info("Invalid name: [" + name + "]");
            }
            return result;
        }

        /// <summary>
        /// Requires a non-blank value made only of digits. For example, "12345" passes, while "12
        /// 45" and "12a" fail.
        /// </summary>
        public static bool IsAccountIdValid(string accountId)
        {
            var result = !string.IsNullOrWhiteSpace(accountId) && IsNumeric(accountId);
            if (!result)
            {
                log.Info("Invalid accountId");
            }
            return result;
        }

        public static bool IsAcceptorIdValid(string acceptorId)
        {
            var result = !string.IsNullOrWhiteSpace(acceptorId) && IsNumeric(acceptorId);
            if (!result)
            {
                log.Info("Invalid acceptorId");
            }
            return result;
        }

        /// <summary>
        /// Requires hex digits between the regex anchors. For example, "1A2b" passes, while "0x1A"
        /// and "1G" fail.
        /// </summary>
        public static bool IsAccountTokenValid(string accountToken)
        {
            var result = !string.IsNullOrWhiteSpace(accountToken) && IsHex(accountToken);
            if (!result)
            {
                log.Info("Invalid accountToken");
            }
            return result;
        }

        /// <summary>
        /// All returns true for an empty string, so callers check for blank input first.
        /// </summary>
        private static bool IsNumeric(string alphaNumericString)
        {
            var isNumeric = alphaNumericString.All(char.IsDigit);
            if (!isNumeric)
            {
                log.Info("Value not numeric only");
            }
            return isNumeric;
        }

        private static bool IsHex(string hexString)
        {
            var isHex = Regex.IsMatch(hexString, @"\A\b[0-9a-fA-F]+\b\Z");
            if (!isHex)
            {
                log.Info("Invalid Hex value");
            }
            return isHex;
        }
    }
}
