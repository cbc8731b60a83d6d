using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using PritaRex.WebSocketClient;
using Xunit;

/// <summary>
/// 191's STOMP client against the data-services stand-in's notification socket (port 8796, heartbeats every 1 s).
/// </summary>
public class WebSocketConnectorTests : IDisposable
{
    private const string Token = "http://127.0.0.1:8796/ds/accesstoken";
    private const string Socket = "ws://127.0.0.1:8796/connect";
    private readonly Process service;

    public WebSocketConnectorTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "DataServicesStandIn", "dataservices_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8796 1000") { UseShellExecute = false, RedirectStandardError = true });
        service.BeginErrorReadLine();
        Thread.Sleep(1000);
    }

    public void Dispose()
    {
        service.Kill();
        service.WaitForExit();
    }

    private static void Deliver(string user, string body)
    {
        using (var client = new WebClient())
            client.UploadString("http://127.0.0.1:8796/ds/deliver?username=" + user, body);
    }

    [Fact]
    public void SignsInSubscribesAndRaisesMessagesHeartbeatsAndClose()
    {
        var events = new BlockingCollection<StompMessage>();
        var heartbeats = 0;
        var connector = new WebSocketConnector(new UserConnectionInfo("ws-user", "pa&ss", "KEY", Token, Socket),
            (s, m) => events.Add(m), (s, m) => events.Add(new StompMessage("Open")), (s, m) => events.Add(m), (s, m) => events.Add(m));
        connector.ClientHeartBeatElapsed += (s, e) => Interlocked.Increment(ref heartbeats);

        Assert.Contains("access_token", connector.RequestJwtAsync().Result);
        Assert.Equal("Connected", connector.ConnectAsync().Result);
        Assert.Equal("Open", Take(events).Command);
        var connected = Take(events);
        Assert.Equal("CONNECTED", connected.Command);
        Assert.Equal("1000,500", connected["heart-beat"]);

        Thread.Sleep(300);   // the SUBSCRIBE frame follows CONNECT
        Deliver("ws-user", "{\"serviceDataType\":\"Demo\"}");
        StompMessage message;
        while ((message = Take(events)).Command == "") { }   // server heartbeats come as empty frames
        Assert.Equal("MESSAGE", message.Command);
        Assert.Equal("{\"serviceDataType\":\"Demo\"}", message.Body);
        Assert.Equal("/queue/pm-delivery", message["destination"]);

        Thread.Sleep(1500);
        Assert.True(heartbeats > 0);
        Assert.True(connector.Connected);

        Assert.False(connector.Close());
        while ((message = Take(events)).Command != "Close") { }
        Assert.Equal("1000", message.Body);
        Assert.False(connector.Connected);
    }

    [Fact]
    public void RefusedSignInReturnsTheGatewaysTitleAndDoesNotConnect()
    {
        var connector = new WebSocketConnector(new UserConnectionInfo("ws-user", "", "", Token, Socket));
        Assert.Equal("invalid_grant", connector.ConnectAsync().Result);
        Assert.False(connector.Connected);

        var noGateway = new WebSocketConnector(new UserConnectionInfo("ws-user", "pw", "", "", Socket));
        Assert.Throws<ArgumentException>(() => noGateway.RequestJwtAsync().GetAwaiter().GetResult());
    }

    [Fact]
    public void SecondConnectionOfTheAccountGetsTheServersErrorFrameAndIsClosed()
    {
        var first = new WebSocketConnector(new UserConnectionInfo("dup-user", "pw", "", Token, Socket));
        Assert.Equal("Connected", first.ConnectAsync().Result);
        var events = new BlockingCollection<StompMessage>();
        var second = new WebSocketConnector(new UserConnectionInfo("dup-user", "pw", "", Token, Socket),
            (s, m) => events.Add(m), null, (s, m) => events.Add(m));
        second.ConnectAsync().Wait();

        var error = Take(events);
        Assert.Equal("ERROR", error.Command);
        Assert.Contains("\"4001\"", error.Body);
        Assert.Equal("1008", Take(events).Body);
        first.Close();
    }

    [Fact]
    public void SerializerKeepsFramesAndHeadersWhoseValueHoldsAColon()
    {
        var serializer = new StompMessageSerializer();
        var frame = new StompMessage("SEND", "{\"a\":1}");
        frame["destination"] = "/queue/x";
        frame["url"] = "http://host";
        var text = serializer.Serialize(frame);
        Assert.EndsWith("{\"a\":1}\0", text);

        var back = serializer.Deserialize(text);
        Assert.Equal("SEND", back.Command);
        Assert.Equal("{\"a\":1}", back.Body);
        Assert.Equal("/queue/x", back["destination"]);
        Assert.Equal("http://host", back["url"]);
    }

    private static StompMessage Take(BlockingCollection<StompMessage> events)
    {
        Assert.True(events.TryTake(out var message, 5000), "no event within 5 s");
        return message;
    }
}
