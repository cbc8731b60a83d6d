/*
 * Plain holder for the Moneris store ID, the API token and the list of serial number and ECR ID
 * pairs that the settings screen edits.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class MonerisSettingsModel : IMerchantSettingsModel
    {
        public string StoreId { get; set; }
        public string ApiToken { get; set; }
        public List<SerialNumberEcrIdPair> EcrIdAndSerialNumberPairs { get; set; }
    }
}
