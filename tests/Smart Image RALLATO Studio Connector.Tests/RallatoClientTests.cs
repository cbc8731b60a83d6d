using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Automator.Connector;
using Automator.RALLATOStudioConnector;
using Automator.RALLATOStudioConnector.OPPWebAPI;
using Xunit;

public class RallatoClientTests
{
    /// <summary>
    /// A loopback service answering each PUT from its operation; it records the Bearer headers seen.
    /// </summary>
    private static (HttpListener, List<string>) StartService(int port, int connectReturnCode)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://localhost:{port}/");
        listener.Start();
        var tokens = new List<string>();
        Task.Run(() =>
        {
            var jss = new JavaScriptSerializer();
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                var request = jss.Deserialize<Dictionary<string, object>>(new StreamReader(context.Request.InputStream).ReadToEnd());
                var message = (Dictionary<string, object>)request["message"];
                var operation = (string)message["operation"];
                tokens.Add(context.Request.Headers["Authorization"]);
                var reply = new Dictionary<string, object> { ["contract"] = message["contract"], ["operation"] = operation.Replace("request", "response"), ["returnCode"] = 0 };
                if (operation == "challenge.request") reply["challenge"] = "X42";
                if (operation == "connect.request") { reply["messageURL"] = $"http://localhost:{port}/session"; reply["returnCode"] = connectReturnCode; }
                if (operation == "images.request")
                    reply["images"] = new[] { new Dictionary<string, object> { ["id"] = message["patientId"] + "-1", ["modality"] = "INTRAORAL" } };
                var bytes = Encoding.UTF8.GetBytes(jss.Serialize(new Dictionary<string, object> { ["header"] = new { version = "1.0" }, ["message"] = reply }));
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        });
        return (listener, tokens);
    }

    private static int FreePort()
    {
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var port = ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        return port;
    }

    [Fact]
    public async Task ConnectSignsWithChallengeTokenAndRequestsImages()
    {
        ConnectorSettings.FixNumericalIds = true;
        ConnectorSettings.RallatoPort = FreePort();
        var (listener, tokens) = StartService(ConnectorSettings.RallatoPort, 0);
        try
        {
            var client = new RallatoClient();
            await client.Connect(CancellationToken.None);
            var images = await client.RequestImages("-1", CancellationToken.None);

            string expected;
            using (var md5 = MD5.Create())
                expected = string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes("YOUR-RALLATO-CLIENT-ID" + "X42")).Select(b => b.ToString("x2")));
            Assert.Null(tokens[0]);
            Assert.Equal("Bearer " + expected, tokens[2]);
            Assert.Equal("4294967295-1", images.images.Single().id);
            Assert.Equal(AssetCategory.IntraoralXray, RallatoClient.RallatoModalityToAssetCategory(images.images[0].modality, false));
        }
        finally { listener.Stop(); }
    }

    [Fact]
    public async Task NonZeroReturnCodeFailsConnect()
    {
        ConnectorSettings.RallatoPort = FreePort();
        var (listener, _) = StartService(ConnectorSettings.RallatoPort, 7);
        try
        {
            var client = new RallatoClient();
            var e = await Assert.ThrowsAsync<Exception>(() => client.Connect(CancellationToken.None));
            Assert.Contains("returned 7", e.Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => RallatoClient.RallatoModalityToAssetCategory("picture", true));
        }
        finally { listener.Stop(); }
    }
}
