using System;
using System.IO;
using System.Linq;
using DxConnectApi;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using Db = Rallato.Persist.Core.Manager;

namespace DxConnectApi.Tests
{
    /// <summary>
    /// 214's EOB import (Manager.SaveEOBDocumentsEx, its acknowledgement to the Digital Highway left out) of an 835
    /// that the X12 reader stand-in (stubs/Edidev.FrameworkEDI) reads, on the practice database stand-in.
    /// </summary>
    public class EobImportTests : IDisposable
    {
        private readonly int transactionId = new Random().Next(100000, 999999);
        private readonly int claimId = new Random().Next(700000, 799999);
        private readonly int lastDocId;
        private string Guid => "DX-" + transactionId;

        public EobImportTests()
        {
            using (Connection con = Db.GetNewConnection())
            {
                lastDocId = Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT COALESCE(MAX(docid), 0) FROM admin.document"));
                con.ExecuteSQLNonQuery("INSERT INTO admin.claim (claimid, claimguid, insid, patid, dateofclaim, instype) VALUES (?, ?, 0, 0, ?, 0)",
                    new SPParamTuple("@c", claimId), new SPParamTuple("@g", Guid), new SPParamTuple("@d", new DateTime(2026, 11, 2)));
                con.ExecuteSQLNonQuery("INSERT INTO admin.claimproceduresx_view (theclaimsclaimid, procid, adacode) VALUES (?, ?, 'D0120'), (?, ?, 'D1110')",
                    new SPParamTuple("@a", claimId), new SPParamTuple("@b", claimId + 1), new SPParamTuple("@c", claimId), new SPParamTuple("@d", claimId + 2));
            }
        }

        public void Dispose()
        {
            using (Connection con = Db.GetNewConnection())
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
                con.ExecuteSQLNonQuery("DELETE FROM admin.eobclaimbatch WHERE refnum IN (?, ?)", new SPParamTuple("@r", transactionId.ToString()), new SPParamTuple("@s", (transactionId + 1).ToString()));
                con.ExecuteSQLNonQuery("DELETE FROM admin.claimproceduresx_view WHERE theclaimsclaimid = ?", new SPParamTuple("@c", claimId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.claim WHERE claimid = ?", new SPParamTuple("@c", claimId));
            }
        }

        private string Documents(int id, string cas) =>
            "<EOBDocuments><TransactionID>" + id + "</TransactionID><DB>PelneroSQL</DB><X12Doc>" +
            "ISA*00*          *00*          *ZZ*TESTPAYER      *ZZ*PRACTICE       *261201*1200*U*00401*000000001*0*P*:~" +
            "GS*HP*TESTPAYER*PRACTICE*20261201*1200*1*X*004010X091A1~ST*835*0001~" +
            "BPR*I*120.00*C*CHK************20261128~TRN*1*CHK778*1512345678~DTM*405*20261130~" +
            "N1*PR*TEST DENTAL PAYER*XV*TDP01~REF*2U*TDP01~N1*PE*SMILE DENTAL*XX*1234567890~" +
            "LX*1~CLP*" + Guid + "*1*150.00*120.00*30.00*12*PCN1~CAS*OA*23*5.00~" +
            "NM1*QC*1*RIVERA*ANA*M***MI*SUB1~NM1*IL*1*RIVERA*LUIS****MI*SUB1~" +
            "SVC*AD:D0120*50.00*40.00~DTM*472*20261102~CAS*CO*45*10.00~AMT*B6*40.00~" +
            "SVC*AD:D1110*100.00*80.00~DTM*472*20261102~" + cas + "~" +
            "SE*20*0001~GE*1*1~IEA*1*000000001~" +
            "</X12Doc><DocCenterDoc>&lt;html&gt;&lt;body&gt;EOB " + transactionId + "&lt;/body&gt;&lt;/html&gt;</DocCenterDoc><DocCenterDocType>HTML</DocCenterDocType></EOBDocuments>";

        [Fact]
        public void TheRemittanceIsStoredMatchedToItsClaimAndFiledOnceAndABrokenOneStoresNothing()
        {
            var manager = new Manager();
            // A second reason without its amount: the whole remittance is rolled back.
            Assert.False(manager.SaveEOBDocumentsEx(Documents(transactionId + 1, "CAS*PR*1*15.00*2*5.00"), true));
            Assert.True(manager.SaveEOBDocumentsEx(Documents(transactionId, "CAS*PR*1*15.00**2*5.00"), true));
            Assert.True(manager.SaveEOBDocumentsEx(Documents(transactionId, "CAS*PR*1*15.00**2*5.00"), true));   // sent again: a duplicate, not stored twice

            using (Connection con = Db.GetNewConnection())
            {
                Assert.Equal(0, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.eobclaimbatch WHERE refnum = ?", new SPParamTuple("@r", (transactionId + 1).ToString()))));
                var batch = con.ExecuteSQLQuerySelect("SELECT payorname || '|' || payorid || '|' || method || '|' || transcode || '|' || hasdcattach FROM admin.eobclaimbatch WHERE refnum = ?", new SPParamTuple("@r", transactionId.ToString()));
                Assert.Equal(new object[] { "TEST DENTAL PAYER|TDP01|2|3|true" }, batch.ToArray());
                var claim = con.ExecuteSQLQuerySelect("SELECT statuscode || '|' || dtxclaimid || '|' || patlastname || '|' || subscfirstname || '|' || claimtype || '|' || (dcattachid > 0) FROM admin.eobclaim WHERE claimguid = ?", new SPParamTuple("@g", Guid));
                Assert.Equal(new object[] { "1|" + claimId + "|RIVERA|LUIS|1|true" }, claim.ToArray());
                var procs = con.ExecuteSQLQuerySelect("SELECT p.eobproccode || '|' || p.rallatoprocid FROM admin.eobclaimproc p JOIN admin.eobclaim c ON c.eobclaimid = p.eobclaimid WHERE c.claimguid = ? ORDER BY p.eobclaimprocorder", new SPParamTuple("@g", Guid));
                Assert.Equal(new object[] { "D0120|" + (claimId + 1), "D1110|" + (claimId + 2) }, procs.ToArray());
                var adjs = con.ExecuteSQLQuerySelect("SELECT a.claimadjgroup || a.claimadjreason || '=' || a.claimadjamt FROM admin.eobclaimadj a JOIN admin.eobclaim c ON c.eobclaimid = a.eobclaimid WHERE c.claimguid = ? ORDER BY a.eobadjid", new SPParamTuple("@g", Guid));
                Assert.Equal(new object[] { "223=5.0000", "045=10.0000", "41=15.0000", "42=5.0000" }, adjs.ToArray());
            }
        }

        private static string TransactionSet(string claim, string claimSegments, string serviceSegments) =>
            "ST*835*0001~BPR*I*40.00*C*CHK************20261128~TRN*1*CHK" + claim + "*1512345678~N1*PR*TEST DENTAL PAYER*XV*TDP01~" +
            "N1*PE*SMILE DENTAL*XX*1234567890~LX*1~CLP*" + claim + "*1*50.00*40.00*10.00*12*PCN1~NM1*QC*1*RIVERA*ANA*M***MI*SUB1~" +
            claimSegments + "SVC*AD:D0120*50.00*40.00~DTM*472*20261102~" + serviceSegments + "SE*11*0001~";

        [Fact]
        public void EveryGroupOfAnInterchangeIsReadAndClaimSegmentsOutOfPlaceArePassedOver()
        {
            string x12 = "ISA*00*          *00*          *ZZ*TESTPAYER      *ZZ*PRACTICE       *261201*1200*U*00401*000000001*0*P*:~" +
                "GS*HP*TESTPAYER*PRACTICE*20261201*1200*1*X*004010X091A1~" + TransactionSet("A1", "", "") + "GE*1*1~" +
                "GS*HP*TESTPAYER*PRACTICE*20261201*1200*2*X*004010X091A1~" + TransactionSet("B2", "NM1*GB*1*RIVERA*LUIS****MI*SUB2~", "NM1*82*1*PARK*RUTH****XX*1234567890~") + "GE*1*2~" +
                "IEA*2*000000001~";
            var read = System.Threading.Tasks.Task.Run(() => new X12.Read835().Read(x12));
            Assert.True(read.Wait(TimeSpan.FromSeconds(30)));
            var claims = read.Result.SelectMany(d => d.Details).SelectMany(d => d.aClaimPaymentInfo).Select(c => c.ClaimPaymentInfo.sClaimSubmittersId);
            Assert.Equal(new[] { "A1", "B2" }, claims);
        }
    }
}
