/*
 * Carries what the settings screen shows from the use case to the presenter: the current global
 * settings, the importable credential sources and the registered flag. Only the flag can be
 * changed after construction.
 */
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Pos.Worldpay.Core.Settings;
using System.Collections.Generic;

namespace Rallato.WorldpaySettings
{
    public class WorldpayCredentialsSettingsModel
    {
        public bool IsWorldpayCredentialsRegistered { get; set; }
        public GlobalWorldpaySettings GlobalWorldpaySettings { get; }
        public List<ImportCredentialsData> CredentialSources { get; }

        public WorldpayCredentialsSettingsModel(GlobalWorldpaySettings globalWorldpaySettings, List<ImportCredentialsData> credentialSources, bool isWorldpayCredentialsRegistered )
        {
            CredentialSources = credentialSources;
            GlobalWorldpaySettings = globalWorldpaySettings;
            IsWorldpayCredentialsRegistered = isWorldpayCredentialsRegistered;
        }
    }
}
