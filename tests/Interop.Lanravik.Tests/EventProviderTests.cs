using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Lanravik;
using Xunit;

public class EventProviderTests
{
    /// <summary>
    /// The application's connection point as the COM server would hand it out: it keeps the advised sink.
    /// </summary>
    private class Server : IConnectionPointContainer, IConnectionPoint
    {
        public Guid AskedFor;
        public readonly Dictionary<int, IApplicationEvents> Sinks = new Dictionary<int, IApplicationEvents>();
        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { AskedFor = riid; ppCP = this; }
        public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = Sinks.Count + 1; Sinks[pdwCookie] = (IApplicationEvents)pUnkSink; }
        public void Unadvise(int dwCookie) => Sinks.Remove(dwCookie);
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }

    [Fact]
    public void MacroEventsReachHandlersThroughTheProvider()
    {
        var server = new Server();
        var providerType = typeof(IApplicationEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
        var events = (IApplicationEvents_Event)Activator.CreateInstance(providerType, server);

        object recorded = null, deleted = null;
        events.OleMacroRecordedEvent += (nr, name, body) => recorded = name;
        events.OleMacroDeletedEvent += name => deleted = name;
        foreach (var sink in server.Sinks.Values)
            sink.OleMacroRecordedEvent(3, "Rotate", "body");

        Assert.Equal(typeof(IApplicationEvents).GUID, server.AskedFor);
        Assert.Equal("Rotate", recorded);
        Assert.Null(deleted);
        ((IDisposable)events).Dispose();
        Assert.Empty(server.Sinks);
    }
}
