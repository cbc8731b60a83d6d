/*
 * Carries one merchant account's credentials, its devices and its save state between the use case
 * that fills it, the presenter and the view model that edits it.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class WorldpaySettingsModel : IMerchantSettingsModel
    {
        public string Name { get; set; }
        public string AccountId { get; set; }
        public string AcceptorId { get; set; }
        public string AccountToken { get; set; }
        public bool TriPosInstalled { get; set; }
        public List<DeviceViewModel> Devices { get; set; }
        /// <summary>
        /// Replaced by the view model after a successful save.
        /// </summary>
        public IDataId DataId { get; set; }
        /// <summary>
        /// Holds the result of the most recent save attempt.
        /// </summary>
        public SaveSettingsResult MerchantSettingsSaved { get; set; }
        public bool IsTriPosCloud { get; set; }
    }
}
