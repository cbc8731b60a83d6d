using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using Rallato.Common.PartnerComponents;
using Rallato.Common.SocketService;
using Rallato.Common.Timer;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.PORep.Partners;
using Rallato.SocketService;
using Xunit;

/// <summary>The message-handler plug-in that the tests register in admin.partnercomp.</summary>
public class TestAppointmentHandler : IMessageHandler
{
    public static readonly ConcurrentQueue<string> Handled = new ConcurrentQueue<string>();

    public string GUID => "socketservice-tests";

    public bool CanHandleType(string type) => type == "TestAppointment";

    public void Execute(string message, Func<Task<string>> getToken)
    {
        var token = getToken().Result;
        Thread.Sleep(800);   // still running when the service is told to stop
        // The handler gets the bearer value itself (the access token), not the token response.
        Handled.Enqueue(message + "|" + (token.Length > 0 && !token.Contains("access_token") ? "token" : token));
    }
}

/// <summary>
/// 010's socket service on the practice database stand-in and the data-services stand-in (port 8797). Both
/// signature checks on its path stay in force (HSWebSocket's of PritaRex.WebSocketClient.dll, FDD_SFSK of each
/// plug-in); the dispatch test runs from just behind them: the socket without the constructor's check, and each
/// registered plug-in loaded as InstantiatePartnerComponent loads it once the check has passed.
/// </summary>
public class DataServicesSocketTests : IDisposable
{
    private const string Settings = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
    private readonly Process service;
    private readonly object installType;

    private class BehindWrapper : SocketWrapper
    {
        protected override IWebSocket GetWebSocket() => (IWebSocket)FormatterServices.GetUninitializedObject(typeof(HSWebSocket));
    }

    private class BehindManager : SocketManager
    {
        public BehindManager(IDataServicesConnectionDao dao) : base(dao, new TestableTimer()) { }

        protected override ISocketWrapper GetSocketWrapper()
        {
            if (wrapper == null)
            {
                wrapper = new BehindWrapper();
                wrapper.OnMessageReceived += Wrapper_OnMessageReceived;
                wrapper.OnConnectionMessageReceived += WrapperOnConnectionMessageReceived;
            }
            return wrapper;
        }
    }

    private class BehindSocket : DataServicesSocket
    {
        private IGenerationConnection conn;
        public int Unhandled;
        public int DbInitCalls;

        public override IGenerationConnection GetConnection() => conn = base.GetConnection();

        public override IDllHelper GetDllHelper()
        {
            DbInitCalls++;
            return base.GetDllHelper();
        }

        public override ISocketManager GetSocketManager(EServicesUserType typeKey) => new BehindManager(new DataServicesConnectionDao(conn, typeKey));

        public override IMessageHandler GetDefaultMessageHandler()
        {
            Interlocked.Increment(ref Unhandled);
            return base.GetDefaultMessageHandler();
        }

        protected override List<IMessageHandler> GetPlugins()
        {
            var handlers = new List<IMessageHandler>();
            foreach (var c in PartnerComponentBaseRecord.GetComponentList<PartnerComponentRecord>(Environment.MachineName, EPartnerComponentType.SocketMessage, true, conn))
            {
                try
                {
                    if (Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(c.AssemblyDirectory, c.AssemblyName)).GetType(c.ClassName)) is IMessageHandler h)
                        handlers.Add(h);
                }
                catch (Exception)
                {
                    // as InstantiatePartnerComponent: a row that cannot be created gives no handler
                }
            }
            return handlers;
        }
    }

    private class FailingOnceSocket : BehindSocket
    {
        private bool failed;

        public override IGenerationConnection GetConnection()
        {
            if (!failed)
            {
                failed = true;
                throw new InvalidOperationException("connection not ready");
            }
            return base.GetConnection();
        }

        public void Retry() => InitializeTimer_TimerElapsed(null, EventArgs.Empty);
    }

    public DataServicesSocketTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "DataServicesStandIn", "dataservices_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8797 1000") { UseShellExecute = false, RedirectStandardError = true });
        service.BeginErrorReadLine();
        using (var key = Registry.CurrentUser.CreateSubKey(Settings))
        {
            installType = key.GetValue("Install Type");
            key.SetValue("Install Type", "Server");
        }
        Clean();
        using (Connection con = Manager.GetNewConnection())
        {
            con.ExecuteSQLNonQuery("INSERT INTO admin.esuserinfo (usertype, username, password, api_token) VALUES (?, ?, ?, ?)",
                new SPParamTuple("@t", (short)EServicesUserType.DataSocket), new SPParamTuple("@u", "socket-tests"), new SPParamTuple("@p", "pw"), new SPParamTuple("@k", "KEY"));
            con.ExecuteSQLNonQuery("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('DataServices', 'UrlToken', ?), ('DataServices', 'UrlSocket', ?)",
                new SPParamTuple("@a", "http://127.0.0.1:8797/ds/accesstoken"), new SPParamTuple("@b", "ws://127.0.0.1:8797/connect"));
            con.ExecuteSQLNonQuery("INSERT INTO admin.partnercomp (guid, machinename, assemblyname, assemblydir, classname, componenttype, componentstate, title) VALUES ('socketservice-tests', ?, 'SocketService.Tests.dll', ?, 'TestAppointmentHandler', ?, 0, 'test handler')",
                new SPParamTuple("@m", Environment.MachineName), new SPParamTuple("@d", AppDomain.CurrentDomain.BaseDirectory), new SPParamTuple("@c", (int)EPartnerComponentType.SocketMessage));
        }
        Thread.Sleep(700);
    }

    public void Dispose()
    {
        Clean();
        using (var key = Registry.CurrentUser.CreateSubKey(Settings))
        {
            if (installType == null) key.DeleteValue("Install Type", false);
            else key.SetValue("Install Type", installType);
        }
        service.Kill();
        service.WaitForExit();
    }

    private static void Clean()
    {
        using (Connection con = Manager.GetNewConnection())
        {
            con.ExecuteSQLNonQuery("DELETE FROM admin.esuserinfo WHERE usertype = ?", new SPParamTuple("@t", (short)EServicesUserType.DataSocket));
            con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = 'DataServices'");
            con.ExecuteSQLNonQuery("DELETE FROM admin.partnercomp WHERE guid = 'socketservice-tests'");
        }
    }

    private static void Deliver(string body)
    {
        using (var client = new WebClient())
            client.UploadString("http://127.0.0.1:8797/ds/deliver?username=socket-tests", body);
    }

    [Fact]
    public void LogsInDispatchesToTheRegisteredHandlerLogsTheUnhandledTypeAndDrainsOnStop()
    {
        while (TestAppointmentHandler.Handled.TryDequeue(out _)) { }
        var socket = new BehindSocket();
        socket.StartProcessing();
        Thread.Sleep(500);
        Deliver("{\"serviceDataType\":\"TestAppointment\",\"id\":7}");
        Deliver("{\"serviceDataType\":\"NoSuchType\",\"id\":8}");
        Thread.Sleep(300);
        socket.StopProcessing();

        Assert.Equal(new[] { "{\"serviceDataType\":\"TestAppointment\",\"id\":7}|token" }, TestAppointmentHandler.Handled.ToArray());
        Assert.Equal(1, socket.Unhandled);
    }

    [Fact]
    public void AStartThatFailsAfterTheDatabaseStartsOnTheRetry()
    {
        while (TestAppointmentHandler.Handled.TryDequeue(out _)) { }
        var socket = new FailingOnceSocket();
        socket.StartProcessing();
        socket.Retry();
        Thread.Sleep(500);
        Deliver("{\"serviceDataType\":\"TestAppointment\",\"id\":9}");
        Thread.Sleep(300);
        socket.StopProcessing();
        Assert.Single(TestAppointmentHandler.Handled);
    }

    [Fact]
    public void OutsideTheServerInstallNothingStarts()
    {
        using (var key = Registry.CurrentUser.CreateSubKey(Settings))
            key.SetValue("Install Type", "Workstation");
        var socket = new BehindSocket();
        socket.StartProcessing();
        Assert.Equal(0, socket.DbInitCalls);
        socket.StopProcessing();
    }

    [Fact]
    public void TheSignatureChecksOfTheSocketLibraryAndOfThePluginStayInForce()
    {
        Assert.Equal("SocketAPI not signed correctly", Assert.Throws<InvalidOperationException>(() => new HSWebSocket()).Message);
        var row = PartnerComponentBaseRecord.GetComponentList<PartnerComponentRecord>(Environment.MachineName, EPartnerComponentType.SocketMessage, true)
            .Single(c => c.ClassName == "TestAppointmentHandler");
        Assert.False(row.Instantiate());
    }

    [Fact]
    public void ErrorFramesBecomeConnectionMessagesByTheirCodes()
    {
        var socket = (HSWebSocket)FormatterServices.GetUninitializedObject(typeof(HSWebSocket));
        var seen = new List<ConnectionMessage>();
        socket.OnConnectionMessageReceived += (s, e) => seen.Add(e.ConnectionData);

        socket.ReceiveMessage(new PritaRex.WebSocketClient.StompMessage("ERROR", "{\"statusCode\":1008,\"errors\":[{\"code\":\"4001\",\"description\":\"second\"},{\"code\":\"4004\",\"description\":\"other\"}]}"));
        socket.ReceiveMessage(new PritaRex.WebSocketClient.StompMessage("ERROR", "{\"statusCode\":500}"));
        socket.ReceiveMessage(new PritaRex.WebSocketClient.StompMessage("Invalid Credentials", ""));
        socket.ReceiveMessage(new PritaRex.WebSocketClient.StompMessage("", ""));   // a heartbeat

        Assert.Equal(new[] { ConnectionMessageTypes.MultipleConnections, ConnectionMessageTypes.GeneralError, ConnectionMessageTypes.GeneralError, ConnectionMessageTypes.InvalidCredentials },
            seen.Select(m => m.ConnectionMessageTypes).ToArray());
        Assert.Equal("second", seen[0].Message);
        Assert.Equal("{\"statusCode\":500}", seen[2].Message);
    }
}
