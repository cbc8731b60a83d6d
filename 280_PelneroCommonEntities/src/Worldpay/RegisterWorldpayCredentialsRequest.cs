/*
 * Bundles the global Worldpay settings with the data id they are registered under.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.Common.Entities.Worldpay
{
    public class RegisterWorldpayCredentialsRequest
    {
        public GlobalWorldpaySettings WorldpaySettings { get; set; }
        public IDataId DataId { get; set; }
    }
}
