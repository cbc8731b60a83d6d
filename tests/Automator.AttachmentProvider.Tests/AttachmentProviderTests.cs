using System.IO;
using System.Linq;
using Automator;
using Automator.AttachmentProvider;
using Rallato.Common.Broker;
using Xunit;

// The provider as the Pelnero broker drives it. Its connectors load only when signed and licensed
// (091's checks stay in force), so here no connector and no premier connector is available.
public class AttachmentProviderTests
{
    class Broker : StandardBroker { }

    [Fact]
    public void SettingsAreOfferedAndAutoAttachStopsWithoutAPremierLicence()
    {
        Directory.CreateDirectory(AutomatorSettings.AutomatorPath);
        var broker = new Broker();
        var provider = new AttachmentProvider();
        provider.SetBroker(broker);
        Assert.Contains("Settings", broker.Dictionary());
        // Without a licensed premier connector nothing is asked of the broker (it has no TargetData
        // handler, so a query would throw).
        provider.ProcessAutoAttachmentRequest();
        // The harmless mistake: a key that was never handed out gives no data.
        Assert.Null(provider.GetData("no-such-key"));
    }
}
