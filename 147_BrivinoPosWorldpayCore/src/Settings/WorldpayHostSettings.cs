/*
 * Holds host addresses, a site URL and a button image for the Worldpay merchant host, with no
 * behaviour.
 */
using System.Drawing;

namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class WorldpayHostSettings : Entities.IMerchantHostSettings
    {
        public string Host { get ; set ; }
        public string TransactionHost { get ; set ; }
        public string SiteUrl { get ; set ; }
        public Image ButtonImage { get; set; }
    }
}
