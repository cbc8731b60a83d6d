using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Rallato.HttpBase;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Xunit;

/// <summary>
/// The token and acknowledgement of 108 against the data-services stand-in (port 8792, App.config), with the
/// credentials in the practice database stand-in's esuserinfo (db/setup.sh must have run).
/// </summary>
public class DataServicesTests : IDisposable
{
    private class AckClient : HttpBaseDataServices
    {
        protected override bool IsTestMode() => false;
        public HttpResponseMessage Ack(string url) => SendAcknowledgement(url);
    }

    private readonly Process service;

    public DataServicesTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "DataServicesStandIn", "dataservices_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8792") { UseShellExecute = false });
        Thread.Sleep(1000);
        SetAccount(null);
    }

    public void Dispose()
    {
        SetAccount(null);
        service.Kill();
        service.WaitForExit();
    }

    private static void SetAccount(string user)
    {
        using (Connection con = Manager.GetNewConnection())
        {
            var type = new SPParamTuple("@t", (short)EServicesUserType.DataServices);
            con.ExecuteSQLNonQuery("DELETE FROM admin.esuserinfo WHERE usertype = ?", type);
            if (user != null)
                con.ExecuteSQLNonQuery("INSERT INTO admin.esuserinfo (usertype, username, password, api_token) VALUES (?, ?, ?, ?)",
                    type, new SPParamTuple("@u", user), new SPParamTuple("@p", "s&cret=1"), new SPParamTuple("@k", "KEY-42"));
        }
    }

    [Fact]
    public async Task StoredAccountGetsATokenThatTheAcknowledgementCarries()
    {
        SetAccount("practice 7");
        using (var response = new AckClient().Ack("http://127.0.0.1:8792/ack/batch/17"))
        {
            string body = await response.Content.ReadAsStringAsync();
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("\"acknowledged\": \"/ack/batch/17\"", body);
            Assert.Contains("\"user\": \"practice 7\"", body);
        }
    }

    [Fact]
    public void WithoutAStoredAccountTheAcknowledgementGoesWithAnEmptyTokenAndIsRefused()
    {
        using (var response = new AckClient().Ack("http://127.0.0.1:8792/ack/batch/18"))
            Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }
}
