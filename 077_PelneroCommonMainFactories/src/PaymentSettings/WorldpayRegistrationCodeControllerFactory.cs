/*
 * Declares a Ninject-based factory for WorldpayRegistrationCodeController whose Configure override
 * registers no bindings of its own.
 */
using Rallato.WorldpaySettings;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.PaymentSettings
{
    public class WorldpayRegistrationCodeControllerFactory : NinjectFactory<WorldpayRegistrationCodeController>, IFactory<WorldpayRegistrationCodeController>
    {
        protected override void Configure()
        {
        }
    }    
}
