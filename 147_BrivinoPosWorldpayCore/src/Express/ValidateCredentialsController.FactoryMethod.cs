/*
 * Holds a settable static factory for building these controllers; it stays null until something
 * assigns it.
 */
using Brivino.Core;

namespace Brivino.Pos.Worldpay.Core.Express
{
    public partial class ValidateCredentialsController
    {
        public static IFactory<ValidateCredentialsController> Factory { get; set; }
    }
}
