using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using ERA;
using Newtonsoft.Json.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

/// <summary>
/// 001's remittance handler as 010's socket service calls it (Execute with the message and the token source), on the
/// practice database stand-in and the data-services stand-in (port 8843), which answers the acknowledgements.
/// </summary>
public class EraProcessorTests : IDisposable
{
    private readonly Process service;
    private readonly int eobId = new Random().Next(100000, 999999);
    private readonly int claimId = new Random().Next(800000, 899999);
    private readonly int lastDocId;
    private string Guid => "ERA-TEST-" + eobId;

    public EraProcessorTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "DataServicesStandIn", "dataservices_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8843") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        service.ErrorDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("/ds/ack/")) Acks.Add(e.Data); };
        service.BeginErrorReadLine();
        using (Connection con = Manager.GetNewConnection())
        {
            lastDocId = Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT COALESCE(MAX(docid), 0) FROM admin.document"));
            con.ExecuteSQLNonQuery("INSERT INTO admin.claim (claimid, claimguid, insid, patid, dateofclaim, instype) VALUES (?, ?, 0, 0, ?, 0)",
                new SPParamTuple("@c", claimId), new SPParamTuple("@g", Guid), new SPParamTuple("@d", new DateTime(2026, 11, 2)));
            con.ExecuteSQLNonQuery("INSERT INTO admin.claimproceduresx_view (theclaimsclaimid, procid, adacode) VALUES (?, ?, 'D0120'), (?, ?, 'D1110')",
                new SPParamTuple("@a", claimId), new SPParamTuple("@b", claimId + 1), new SPParamTuple("@c", claimId), new SPParamTuple("@d", claimId + 2));
        }
        Thread.Sleep(700);
    }

    private readonly System.Collections.Concurrent.ConcurrentBag<string> Acks = new System.Collections.Concurrent.ConcurrentBag<string>();

    public void Dispose()
    {
        using (Connection con = Manager.GetNewConnection())
        {
            foreach (object doc in con.ExecuteSQLQuerySelect("SELECT docid FROM admin.document WHERE descript = 'Electronic EOB' AND docid > ?", new SPParamTuple("@d", lastDocId)))
            {
                int docId = Convert.ToInt32(doc);
                File.Delete(Rallato.POAssist.Documents.DCDocument.GetPageFile(docId, Rallato.Common.Documents.EDocumentFormat.HTML));
                con.ExecuteSQLNonQuery("DELETE FROM admin.docattach WHERE docid = ?", new SPParamTuple("@d", docId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.fullnotes WHERE noteid = ?", new SPParamTuple("@d", docId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.document WHERE docid = ?", new SPParamTuple("@d", docId));
            }
            con.ExecuteSQLNonQuery("DELETE FROM admin.eobclaimadj WHERE eobclaimid IN (SELECT eobclaimid FROM admin.eobclaim WHERE claimguid = ?)", new SPParamTuple("@g", Guid));
            con.ExecuteSQLNonQuery("DELETE FROM admin.eobclaimproc WHERE eobclaimid IN (SELECT eobclaimid FROM admin.eobclaim WHERE claimguid = ?)", new SPParamTuple("@g", Guid));
            con.ExecuteSQLNonQuery("DELETE FROM admin.eobclaim WHERE claimguid = ?", new SPParamTuple("@g", Guid));
            con.ExecuteSQLNonQuery("DELETE FROM admin.eobclaimbatch WHERE refnum = ?", new SPParamTuple("@r", eobId.ToString()));
            con.ExecuteSQLNonQuery("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", new SPParamTuple("@c", claimId));
            con.ExecuteSQLNonQuery("DELETE FROM admin.claim WHERE claimid = ?", new SPParamTuple("@c", claimId));
        }
        service.Kill();
        service.WaitForExit();
    }

    private string Message() =>
        "{\"serviceDataType\":\"ERA\",\"acknowledgeUrls\":[\"http://127.0.0.1:8843/ds/ack/" + eobId + "\"],\"data\":{\"eobId\":" + eobId + "," +
        "\"financialInfo\":{\"transactionHandleCode\":\"I\",\"paymentAmount\":120.0,\"paymentMethodCode\":\"CHK\",\"paymentEffectiveDate\":\"20261128\",\"traceNumber\":\"T1\",\"splitPaymentAmount\":120.0}," +
        "\"payer\":{\"payerName\":\"Test Dental Payer\",\"payerNationalPlanId\":\"TDP\"}," +
        "\"claimInfo\":[{\"pmsClaimId\":\"" + Guid + "\",\"claimStatusCode\":\"1\",\"billedAmount\":150.0,\"claimPaymentAmount\":120.0,\"patient\":{\"patientLastName\":\"Rivera\",\"patientFirstName\":\"Ana\",\"insuredId\":\"SUB1\"}," +
        "\"claimAdjustments\":[{\"claimAdjustmentGroupCode\":\"OA\",\"claimAdjustmentDetailList\":[{\"claimAdjustmentReasonCode\":\"23\",\"claimAdjustmentAmount\":5.0}]}]," +
        "\"serviceInfo\":[{\"procedureCode\":\"D0120\",\"chargeAmount\":50.0,\"paymentAmount\":40.0,\"quantityPaid\":1,\"claimAdjustments\":[{\"claimAdjustmentGroupCode\":\"CO\",\"claimAdjustmentDetailList\":[{\"claimAdjustmentReasonCode\":\"45\",\"claimAdjustmentAmount\":10.0}]}]}," +
        "{\"procedureCode\":\"D1110\",\"chargeAmount\":100.0,\"paymentAmount\":80.0,\"quantityPaid\":2}]}]}}";

    [Fact]
    public void StoresTheBatchMatchesTheClaimsProceduresFilesTheRemittanceAndAcknowledgesOnceMoreWhenResent()
    {
        string token = (string)JObject.Parse(new WebClient().UploadString("http://127.0.0.1:8843/ds/accesstoken?grant_type=password&username=office&password=pw", ""))["access_token"];
        var processor = new ERA_Processor();
        Assert.True(processor.CanHandleType("eob"));

        processor.Execute(Message(), () => Task.FromResult(token));
        processor.Execute(Message(), () => Task.FromResult(token));   // sent again: a duplicate, acknowledged but not stored twice
        processor.Execute("{\"data\":", () => Task.FromResult(token));  // unreadable: nothing stored, no acknowledgement

        using (Connection con = Manager.GetNewConnection())
        {
            var batch = con.ExecuteSQLQuerySelect("SELECT dcattachid FROM admin.eobclaimbatch WHERE refnum = ?", new SPParamTuple("@r", eobId.ToString()));
            Assert.Single(batch);
            Assert.NotEqual(0, Convert.ToInt32(batch[0]));   // the combined page filed in the Document Center
            var procs = con.ExecuteSQLQuerySelect("SELECT p.eobproccode, p.rallatoprocid, p.procpmtamt FROM admin.eobclaimproc p JOIN admin.eobclaim c ON c.eobclaimid = p.eobclaimid WHERE c.claimguid = ? AND c.dtxclaimid = ? ORDER BY p.eobclaimprocorder",
                new SPParamTuple("@g", Guid), new SPParamTuple("@c", claimId)).Cast<System.Collections.Generic.List<object>>().ToList();
            Assert.Equal(new[] { "D0120|" + (claimId + 1) + "|40", "D1110|" + (claimId + 2) + "|40", "D1110|0|40" },
                procs.Select(p => p[0] + "|" + p[1] + "|" + Convert.ToDecimal(p[2]).ToString("0")));
            var adjs = con.ExecuteSQLQuerySelect("SELECT a.claimadjreason FROM admin.eobclaimadj a JOIN admin.eobclaim c ON c.eobclaimid = a.eobclaimid WHERE c.claimguid = ? ORDER BY a.eobadjid", new SPParamTuple("@g", Guid));
            Assert.Equal(new[] { "23", "45" }, adjs.Cast<string>());
        }
        Thread.Sleep(300);
        Assert.Equal(2, Acks.Count(a => a.Contains("/ds/ack/" + eobId + " HTTP/1.1\" 200")));
    }

    [Fact]
    public void ClaimWithAShortPracticeCodeIsStillLinkedAndAcknowledged()
    {
        using (Connection con = Manager.GetNewConnection())
            con.ExecuteSQLNonQuery("INSERT INTO admin.claimproceduresx_view (theclaimsclaimid, procid, adacode) VALUES (?, ?, '9910')",
                new SPParamTuple("@a", claimId), new SPParamTuple("@b", claimId + 3));
        string token = (string)JObject.Parse(new WebClient().UploadString("http://127.0.0.1:8843/ds/accesstoken?grant_type=password&username=office&password=pw", ""))["access_token"];

        new ERA_Processor().Execute(Message(), () => Task.FromResult(token));

        using (Connection con = Manager.GetNewConnection())
            Assert.Equal(claimId + 1, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT p.rallatoprocid FROM admin.eobclaimproc p JOIN admin.eobclaim c ON c.eobclaimid = p.eobclaimid WHERE c.claimguid = ? AND p.eobproccode = 'D0120'",
                new SPParamTuple("@g", Guid))));
        Thread.Sleep(300);
        Assert.Single(Acks, a => a.Contains("/ds/ack/" + eobId + " HTTP/1.1\" 200"));
    }

    [Fact]
    public void ClaimPageWithoutProviderAdjustmentsHasNoAdjustmentSection()
    {
        string page = ERA.Html.HtmlDocFuncs.CreateSingleClaimForm(new ERA_Processor().ParseJson(Message()).Data, 0);
        Assert.DoesNotContain("Provider Adjustments", page);
    }

    [Fact]
    public void FinancialSectionShowsTheProviderBankIdOnItsRow()
    {
        string message = Message().Replace("\"traceNumber\":\"T1\"", "\"traceNumber\":\"T1\",\"payerBankRoutingNumber\":\"011000015\",\"providerBankRoutingNumber\":\"021000021\"");
        string page = ERA.Html.HtmlDocFuncs.CreateSingleClaimForm(new ERA_Processor().ParseJson(message).Data, 0);
        Assert.Contains("Provider Bank ID Number</th><td>021000021<", page);
    }

    [Fact]
    public void AllowedAmountReadsTheSentDecimalPointUnderACommaLocale()
    {
        string message = Message().Replace("\"quantityPaid\":1,", "\"quantityPaid\":1,\"serviceLineSupplementalInfoAmounts\":[{\"amountQualifierCode\":\"B6\",\"monetaryAmount\":\"45.50\"}],");
        var culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string page = ERA.Html.HtmlDocFuncs.CreateSingleClaimForm(new ERA_Processor().ParseJson(message).Data, 0);
            Assert.Contains("<td class=\"col5\">$45,50</td>", page);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
