using System;
using System.IO;
using Xunit;

namespace Worldpay.PosDevice.Tests
{
    /// <summary>
    /// The plug-in as its host loads it: by path, through Rallato.Shared.Nondb's signature device registry.
    /// </summary>
    public class SignatureDeviceTests
    {
        [Fact]
        public void TheHostLoadsThePluginAndNoTerminalServiceMeansNotConnected()
        {
            string driver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Worldpay.PosDevice.dll");
            var device = new Rallato.Shared.Nondb.SignatureDevice().CreateDeviceInstance(driver);
            Assert.IsType<SignatureDevice>(device);
            // No triPOS service answers on this machine's configured port, so the terminal is reported as not connected.
            Assert.False(device.Connected);
        }
    }
}
