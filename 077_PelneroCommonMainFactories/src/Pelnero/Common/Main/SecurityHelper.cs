using System.Net;

namespace Pelnero.Common.Main
{
    /// <summary>
    /// Run before the payment entry points (IocContainer.Initialize, DorroRix's settings and enable, 118's
    /// payment agreements): the card processor and data services take TLS 1.2 only, which .NET 4.x does not
    /// offer by default. The protocol is added to those already allowed, as the suite's other web callers do.
    /// </summary>
    public static class SecurityHelper
    {
        public static void Setup()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }
    }
}
