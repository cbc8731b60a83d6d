using System.Net;
using Pelnero.Common.Main;
using SignatureManager;
using Xunit;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The composition root as the programs start it (154, 118, 161, ...): the provider check runs against the
    /// stand-in database (db/setup.sh), then the signature manager's service resolves through its Ninject factory.
    /// </summary>
    public class IocContainerTests
    {
        [Fact]
        public void InitializeWiresTheSignatureManagerOverTls12()
        {
            IocContainer.Initialize();

            Assert.IsType<SignatureManagerService>(SignatureManagerService.Factory.Make());
            Assert.True(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12));
        }
    }
}
