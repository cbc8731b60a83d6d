/*
 * Moneris host addresses, merchant site URL and button image, exposed through
 * IMerchantHostSettings.
 */
using Brivino.Pos.Entities;
using System.Drawing;

namespace Brivino.Pos.Moneris.Core.Settings
{
    public class MonerisHostSettings : IMerchantHostSettings
    {
        public string Host { get; set; }
        public string TransactionHost { get; set; }
        public string SiteUrl { get; set; }
        public Image ButtonImage { get; set; }
    }
}
