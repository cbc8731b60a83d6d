/*
 * Reads the configuration file path from an application-settings collection,
 * ConfigurationManager.AppSettings by default, under the key name held by the key-names object,
 * and lets the inherited FilePathIsValid decide whether the path counts as found.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;

namespace Brivino.TriPos.Api.ConfigPath
{
    public class TriPosConfigPathApplicationConfigReader : TriPosConfigPathReader
    {
        private readonly NameValueCollection appSettings;

        /// <summary>
        /// Sets up to use default key values for "TriPosConfigurationKeyNames.CreateWithDefaults".
        /// </summary>
        public TriPosConfigPathApplicationConfigReader()
            : this(TriPosConfigurationKeyNames.CreateWithDefaults(), ConfigurationManager.AppSettings)
        {
        }

        /// <summary>
        /// Initialize with a custom key values for "TriPosConfigurationKeyNames" and a custom NameValueCollection object
        /// </summary>
        /// <param name="triPosConfigurationKeyNames"></param>
        /// <param name="appSettings"></param>
        public TriPosConfigPathApplicationConfigReader(
            TriPosConfigurationKeyNames triPosConfigurationKeyNames, 
            NameValueCollection appSettings)
            : base(triPosConfigurationKeyNames)
        {
            // A null collection is rejected here, so TryGetTriPosConfigPath can call HasKeys
            // without its own null check.
            if (appSettings == null)
            {
                throw new ArgumentNullException(nameof(appSettings));
            }
            this.appSettings = appSettings;
        }

        public override bool TryGetTriPosConfigPath(out string validPathResult)
        {
            validPathResult = null;

            // A collection with no keys at all returns false with a null result, skipping both the
            // lookup and the validation.
            if (!appSettings.HasKeys())
            {
                return false;
            }

            // A missing key makes the indexer return null, which still goes to FilePathIsValid;
            // the out value keeps whatever was read even when the method returns false.
            validPathResult = appSettings[TriPosConfigurationKeyNames.ApplicationConfigurationKeyForTriPosConfig];
            return FilePathIsValid(validPathResult);
        }
    }
}
