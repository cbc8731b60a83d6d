using System;
using System.Linq;
using System.Windows.Forms;
using AccountAPI;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>
    /// 144's find-claim picker (FindClaim.Launch): the patient's guarantor's unpaid claims are listed (a paid one
    /// only with a sent-since date), and OK hands back the highlighted claim's id and GUID.
    /// </summary>
    public class FindClaimTests
    {
        const int Guar = 945201, Unpaid = 945202, Paid = 945203, Carrier = 945204;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.claim WHERE claimid IN (?, ?)", Unpaid, Paid);
            Sql("DELETE FROM admin.patient WHERE patid = ?", Guar);
            Sql("DELETE FROM admin.inscarrier WHERE insid = ?", Carrier);
        }

        [Fact]
        public void ListsTheGuarantorsUnpaidClaimsAndHandsBackThePickedOne()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid) VALUES (?, ?, ?, true, 1, 'Findley', 'Fay', 0, 0, 0, 0)", Guar, Guar, Guar);
            Sql("INSERT INTO admin.inscarrier (insid, insconame) VALUES (?, 'Find Dental Co')", Carrier);
            Sql("INSERT INTO admin.claim (claimid, claimtype, status, sentclaimstatus, instype, guarid, patid, inspartyid, insid, secinsid, datesent, dateofclaim, totalbilled, est, claimguid) VALUES (?, 2, 1, 3, 0, ?, ?, ?, ?, 0, current_date - 5, current_date - 6, 90, 60, ?), (?, 2, 2, 3, 0, ?, ?, ?, ?, 0, current_date - 50, current_date - 51, 40, 30, ?)",
                Unpaid, Guar, Guar, Guar, Carrier, "G" + Unpaid, Paid, Guar, Guar, Guar, Carrier, "G" + Paid);
            int listed = -1;
            string carrierShown = null;
            var timer = new Timer { Interval = 400 };
            timer.Tick += delegate
            {
                var f = Application.OpenForms.OfType<FindClaim>().LastOrDefault();
                if (f == null)
                    return;
                timer.Stop();
                f.LoadClaimsByPatId(Guar);
                var grid = (DataGridView)f.Controls.Find("ClaimsLST", true)[0];
                listed = grid.Rows.Count;
                grid.CurrentCell = grid.Rows[0].Cells[0];
                carrierShown = f.Controls.Find("SelectInsTXT", true)[0].Text;
                ((Button)f.Controls.Find("OkBTN", true)[0]).PerformClick();
            };
            try
            {
                timer.Start();
                int claimId = 0;
                string guid = null;
                DialogResult result = FindClaim.Launch("", EEOBClaimType.EOBClaimDental, ref claimId, ref guid);

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(1, listed);
                Assert.Equal("Find Dental Co", carrierShown);
                Assert.Equal(Unpaid, claimId);
                Assert.Equal("G" + Unpaid, guid);
            }
            finally
            {
                timer.Dispose();
                Clean();
            }
        }
    }
}
