using System;
using System.IO;
using System.Linq;
using System.Text;
using Rallato.Document.Unfiled;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Xunit;
using static SqlParameters.TestParameters;

namespace interop.Tests
{
    /// <summary>
    /// The bridge's functions as the native modules call them: C strings in, caller-owned buffers out,
    /// against the practice database stand-in. Every row is the test's own.
    /// </summary>
    public unsafe class InteropTests
    {
        private static string Call(Action<IntPtr, int> fill, int size = 256)
        {
            byte[] buffer = new byte[size];
            fixed (byte* p = buffer)
                fill((IntPtr)p, size);
            int end = Array.IndexOf(buffer, (byte)0);
            return Encoding.ASCII.GetString(buffer, 0, end < 0 ? size : end);
        }

        private static sbyte* C(string s, byte[] keep)
        {
            Encoding.ASCII.GetBytes(s, 0, s.Length, keep, 0);
            fixed (byte* p = keep)
                return (sbyte*)p;
        }

        [Fact]
        public void BuildDocumentUnfiledInfo_WritesTheSidecarThatDocumentCenterFiles()
        {
            byte[] desc = new byte[64], cat = new byte[64];
            var d = System.Runtime.InteropServices.GCHandle.Alloc(desc, System.Runtime.InteropServices.GCHandleType.Pinned);
            var c = System.Runtime.InteropServices.GCHandle.Alloc(cat, System.Runtime.InteropServices.GCHandleType.Pinned);
            try
            {
                string name = Call((buf, size) => Module1.BuildDocumentUnfiledInfo(4711, 1, 2, C("Walkout statement", desc), C("Ledger", cat), 0, 1, (sbyte*)buf, size));
                string path = Path.Combine(Path.GetTempPath(), name + ".XML");   // the name 204's DocumentCreator looks for
                Assert.True(Guid.TryParse(name, out _));
                FilingInfo info = FilingInfo.ReadFromFile(path);
                File.Delete(path);
                Assert.Equal("Ledger", info.Category);
                Assert.Equal("Walkout statement", info.Description);
                Assert.Equal(Rallato.Common.Documents.EDocumentFormat.PDF, info.Format);
                Assert.False(info.OpenDocCenter);
                Assert.True(info.ShowPrintPreview);
                Assert.Equal(4711, info.Attachments[0].IdKey);

                // A buffer too small for the name gets no partial name.
                Assert.Equal("", Call((buf, size) => Module1.BuildDocumentUnfiledInfo(4711, 1, 2, C("x", desc), C("Ledger", cat), 0, 0, (sbyte*)buf, size), 8));
            }
            finally
            {
                d.Free();
                c.Free();
            }
        }

        [Fact]
        public void GetClaimStatusString_UsesTheLowSixteenBitsAndTruncatesToTheBuffer()
        {
            Assert.Equal("eSent", Call((buf, size) => Module1.GetClaimStatusString(0x10003, (sbyte*)buf, size)));
            Assert.Equal("eVal", Call((buf, size) => Module1.GetClaimStatusString(4, (sbyte*)buf, size), 5));
        }

        [Fact]
        public void FeatureFlags_AreSetAndReadPerDatabase()
        {
            string feature = "InteropTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] name = new byte[64];
            var h = System.Runtime.InteropServices.GCHandle.Alloc(name, System.Runtime.InteropServices.GCHandleType.Pinned);
            try
            {
                sbyte* n = C(feature, name);
                Assert.Equal(0, Module1.IsFeatureEnabled(n));
                Module1.EnableFeature(n);
                Assert.Equal(1, Module1.IsFeatureEnabled(n));
                Module1.DisableFeature(n);
                Assert.Equal(0, Module1.IsFeatureEnabled(n));
            }
            finally
            {
                h.Free();
                using (Connection con = Manager.GetNewConnection())
                    con.ExecuteSQLNonQuery("DELETE FROM admin.featureflipper WHERE featurename = ?", Parameters(feature));
            }
        }

        [Fact]
        public void CareCreditAdjustmentType_MatchesTheStoredDefinitionId()
        {
            string old = new OptionsRecord("CareCredit", "AdjustmentType", string.Empty).Optionvalue;
            try
            {
                OptionsRecord.SetOptionsValue("CareCredit", "AdjustmentType", "42");
                Assert.Equal(1, Module1.IsCareCreditAdjustmentType(42));
                Assert.Equal(0, Module1.IsCareCreditAdjustmentType(7));
            }
            finally
            {
                OptionsRecord.SetOptionsValue("CareCredit", "AdjustmentType", old ?? string.Empty);
            }
        }

        [Fact]
        public void CreateArchiveAuditReport_QueuesTheInactivatedProvidersAuditTrail()
        {
            byte[] id = new byte[16];
            var h = System.Runtime.InteropServices.GCHandle.Alloc(id, System.Runtime.InteropServices.GCHandleType.Pinned);
            using (Connection con = Manager.GetNewConnection())
            {
                var last = EntityCollection<ReportBasicRecord>.LoadBySqlStatement(con, "SELECT * FROM admin.reports ORDER BY rptid DESC LIMIT 1", new object[0]).FirstOrDefault();
                int lastId = last == null ? 0 : last.Rptid;
                try
                {
                    Module1.CreateArchiveAuditReport(C("ZQ9", id));
                    var queued = EntityCollection<ReportBasicRecord>.LoadBySqlStatement(con, "SELECT * FROM admin.reports WHERE rptid > ?", new object[] { lastId }).Single();
                    Assert.Equal("Prov Staff Audit", queued.Rptname);
                    var doda = queued.GetCopyOfDodaRec();
                    Assert.Equal(8 | 16, doda.flag1 & (8 | 16));
                }
                finally
                {
                    h.Free();
                    con.ExecuteSQLNonQuery("DELETE FROM admin.reports WHERE rptid > ?", Parameters(lastId));
                }
            }
        }

        [Fact]
        public void ShowDocumentForCategoriesForm_ListsThePatientsDocumentsOfThatCategory()
        {
            int category = 90000 + new Random().Next(9999);
            string name = "Interop Cat " + category;
            byte[] cat = new byte[32];
            var h = System.Runtime.InteropServices.GCHandle.Alloc(cat, System.Runtime.InteropServices.GCHandleType.Pinned);
            using (Connection con = Manager.GetNewConnection())
            {
                try
                {
                    con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname) VALUES (987001, 987001, 987001, true, 1, 'Docs', 'Dora')");
                    con.ExecuteSQLNonQuery("INSERT INTO admin.doccat (dcdoctypeid, name, isreserved) VALUES (?, ?, 0)", Parameters(category, name));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.document (descript, docfmt, doctypeid, pages, createdate) VALUES ('Bitewing', 1, ?, 1, CURRENT_TIMESTAMP)", Parameters(category));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.docattach (attachtoentityid, attachtotype, docid, modifieddate) SELECT 987001, 1, docid, CURRENT_TIMESTAMP FROM admin.document WHERE doctypeid = ?", Parameters(category));
                    Module1._ShowDocumentForCategoriesForm(987001, C(name, cat));
                    var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.Text.Contains(name));
                    var list = form.Controls.Find("listBox1", true).OfType<System.Windows.Forms.ListBox>().Single();
                    Assert.Contains("Bitewing", list.Items[0].ToString());
                    form.Close();
                }
                finally
                {
                    h.Free();
                    con.ExecuteSQLNonQuery("DELETE FROM admin.docattach WHERE docid IN (SELECT docid FROM admin.document WHERE doctypeid = ?)", Parameters(category));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.document WHERE doctypeid = ?", Parameters(category));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.doccat WHERE dcdoctypeid = ?", Parameters(category));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid = 987001");
                }
            }
        }
        [Fact]
        public void TxGetFutureDate_IsTheNextStartOfThePrimaryPlansRenewalMonth()
        {
            int id = 7950000 + new Random(Guid.NewGuid().GetHashCode()).Next(40000);
            DateTime today = DateTime.Today;
            var saved = Rallato.Controls.TxPresenter.TxCaseHelper.CurrentFDR;
            using (Connection con = Manager.GetNewConnection())
            {
                try
                {
                    con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, guarid, lastname, firstname) VALUES (?, ?, 'Renew', 'Rita'), (?, ?, 'Renew', 'Ned')", Parameters(id, id, id + 1, id + 1));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.v_patient (patient_id, primdentalinsuredid, secdentalinsuredid) VALUES (?, ?, 0), (?, 0, 0)", Parameters(id, id, id + 1));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.v_insured (insured_id, ins_plan_id) VALUES (?, ?)", Parameters(id, id));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name) VALUES (?, 'Renewal Dental')", Parameters(id));
                    con.ExecuteSQLNonQuery("INSERT INTO admin.inscarrier (insid, insconame, renewmon) VALUES (?, 'Renewal Dental', ?)", Parameters(id, today.Month));
                    Rallato.Controls.TxPresenter.TxCaseHelper.CurrentFDR = Rallato.Common.TxPresenter.EFutureDateRange.PrimInsBenRenewalMonth;
                    // The plan renews this month, which has begun: the next renewal is a year on; no plan: a year from today.
                    Assert.Equal(new DateTime(today.Year + 1, today.Month, 1).ToRallatoDate(), Module1._TxGetFutureDate(id));
                    Assert.Equal(today.AddYears(1).ToRallatoDate(), Module1._TxGetFutureDate(id + 1));
                }
                finally
                {
                    Rallato.Controls.TxPresenter.TxCaseHelper.CurrentFDR = saved;
                    con.ExecuteSQLNonQuery("DELETE FROM admin.inscarrier WHERE insid = ?", Parameters(id));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.v_insurance_plans WHERE ins_id = ?", Parameters(id));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.v_insured WHERE insured_id = ?", Parameters(id));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", Parameters(id, id + 1));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid IN (?, ?)", Parameters(id, id + 1));
                }
            }
        }
    }
}
