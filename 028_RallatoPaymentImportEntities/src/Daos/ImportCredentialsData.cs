/*
 * Pairs a name with its Worldpay settings, as ICredentialSourcesService returns them.
 */
using Brivino.Pos.Worldpay.Core.Settings;

namespace Rallato.PaymentImport.Entities.Daos
{
    public class ImportCredentialsData
    {
        public string Name { get; set; }
        public GlobalWorldpaySettings Settings { get; set; }
    }
}
