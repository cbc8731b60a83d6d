using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace QuickBillStatusesPlugin.Tests
{
    /// <summary>
    /// The status message as 010's socket service hands it on: the plug-in runs 077's QuickBill
    /// container, stores the status (database stand-in, db/setup.sh) and acknowledges it with the
    /// socket's token.
    /// </summary>
    public class StatusMessageTests
    {
        [Fact]
        public void StatusIsStoredAndAcknowledged()
        {
            int submissionId = new Random().Next(100000000, 200000000);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var http = new HttpListener();
            listener.Stop();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var ack = http.GetContextAsync();
            string message = "{\"serviceDataType\":\"StatementStatusUpdate\",\"data\":{\"submissionId\":" + submissionId +
                ",\"referenceId\":77,\"statusDate\":\"2026-03-01T10:00:00\",\"statusType\":2,\"status\":7,\"message\":\"opened\"}," +
                "\"acknowledgeUrls\":[\"http://127.0.0.1:" + port + "/ack/" + submissionId + "\"]}";
            try
            {
                var plugin = new QuickBillStatusesPlugin();
                Assert.True(plugin.CanHandleType("StatementStatusUpdate"));
                var run = Task.Run(() => plugin.Execute(message, () => Task.FromResult("tok")));
                Assert.True(ack.Wait(20000));
                Assert.Equal("/ack/" + submissionId, ack.Result.Request.Url.AbsolutePath);
                Assert.Equal("Bearer tok", ack.Result.Request.Headers["Authorization"]);
                ack.Result.Response.Close();
                Assert.True(run.Wait(20000));
                using (Connection con = Manager.GetNewConnection())
                {
                    Assert.Equal("7 2 opened", con.ExecuteSQLScalarQuery("SELECT status || ' ' || statustype || ' ' || message FROM admin.accountsubmissionstatus WHERE submissionid = ?", new SPParamTuple("@id", submissionId))?.ToString());
                    con.ExecuteSQLNonQuery("DELETE FROM admin.accountsubmissionstatus WHERE submissionid = ?", new SPParamTuple("@id", submissionId));
                }
            }
            finally
            {
                http.Stop();
            }
        }
    }
}
