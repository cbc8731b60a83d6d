using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Brivino.Pos.Entities;
using Rallato.Persist.Core;
using Xunit;

namespace OnlinePaymentImportPlugin.Tests
{
    /// <summary>
    /// An online payment message as 010's socket service hands it on: the plug-in runs 077's
    /// container; with no payment type set up (the practice's settings) the payment is queued in
    /// the database stand-in (db/setup.sh), its QuickBill source refined by the delivery type, and
    /// acknowledged as queued.
    /// </summary>
    public class OnlinePaymentMessageTests
    {
        [Fact]
        public void PaymentWithoutPaymentTypeIsQueuedAndAcknowledged()
        {
            string transactionId = "T" + Guid.NewGuid().ToString("N");
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var ack = http.GetContextAsync();
            string message = "{\"serviceDataType\":\"OnlinePayment\",\"data\":{\"posprovider\":1,\"transactionid\":\"" + transactionId +
                "\",\"transactiondate\":\"2026-03-01T10:00:00\",\"transactionamount\":42.50,\"lastfour\":\"1111\",\"patientid\":\"0\"," +
                "\"patientname\":\"Ann Doe\",\"sourcefield\":1,\"deliveryType\":\"EMAIL\"},\"acknowledgeUrls\":[\"http://127.0.0.1:" + port + "/ack\"]}";
            try
            {
                var plugin = new OnlinePaymentPlugin();
                var run = Task.Run(() => plugin.Execute(message, () => Task.FromResult("tok")));
                Assert.True(ack.Wait(30000));
                Assert.Equal("?success=true&message=Queued", ack.Result.Request.Url.Query);
                ack.Result.Response.Close();
                Assert.True(run.Wait(30000));
                using (Connection con = Manager.GetNewConnection())
                {
                    Assert.Equal(((int)SourceFieldType.QuickBillEmail) + " 42.5000", con.ExecuteSQLScalarQuery("SELECT sourcefield || ' ' || transactionamount FROM admin.onlinepayment WHERE transactionid = ?", new Rallato.Persist.Common.SPParamTuple("@id", transactionId))?.ToString());
                    con.ExecuteSQLNonQuery("DELETE FROM admin.onlinepayment WHERE transactionid = ?", new Rallato.Persist.Common.SPParamTuple("@id", transactionId));
                }
            }
            finally
            {
                http.Stop();
            }
        }
    }
}
