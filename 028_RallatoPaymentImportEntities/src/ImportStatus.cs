/*
 * Import state of a payment, with display text kept in Description attributes.
 */
using System.ComponentModel;

namespace Rallato.PaymentImport.Entities
{
    public enum ImportStatus
    {
        [Description("Not Imported")]
        NotImported = 0,

        [Description("Imported")]
        Imported = 1
    }
}
