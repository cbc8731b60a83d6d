using System;
using System.Linq;
using Rallato.Controls.Core.DataProviders;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.Controls.Core.DataProviders.Tests
{
    /// <summary>The staff lists over the practice database stand-in (db/setup.sh must have run).</summary>
    public class DataProvidersTests
    {
        [Fact]
        public void DentistsMarkedForReportsComeFirstAndTimeClockKeepsReportedEmployees()
        {
            string p = "Q" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname, mi) VALUES " +
                    "(?,1,0,'Zed','Ann','M'), (?,1,1,'Old','Bob',''), (?,1,0,'Hyg','Dee',''), (?,2,0,'Hy','Hal',''), (?,3,0,'In','Sue',''), (?,3,0,'Out','Tim','')",
                    new Rallato.Persist.Common.SPParamTuple("@d1", p + "D1"), new Rallato.Persist.Common.SPParamTuple("@d2", p + "D2"), new Rallato.Persist.Common.SPParamTuple("@d3", p + "D3"), new Rallato.Persist.Common.SPParamTuple("@h1", p + "H1"), new Rallato.Persist.Common.SPParamTuple("@s1", p + "S1"), new Rallato.Persist.Common.SPParamTuple("@s2", p + "S2"));
                con.ExecuteSQLNonQuery("INSERT INTO admin.tcsetup (attach2id, includeinreports) VALUES (?, true), (?, false)", new Rallato.Persist.Common.SPParamTuple("@s1", p + "S1"), new Rallato.Persist.Common.SPParamTuple("@s2", p + "S2"));
            }
            string before = RegFuncs.GetInfString("Report", "AssignDentist", string.Empty);
            string beforeHyg = RegFuncs.GetInfString("Report", "AssignHygienest", string.Empty);
            try
            {
                // An id that no user holds is skipped.
                RegFuncs.WriteInfString("Report", "AssignDentist", $"{p}D1,NOSUCH");
                // A dentist that the reports count as a hygienist is left off the dentists.
                RegFuncs.WriteInfString("Report", "AssignHygienest", $"{p}D3");
                var dentists = new DentistDataProvider();
                dentists.RefreshCache();
                var ids = dentists.GetData().Select(d => d.ProviderId).ToList();
                Assert.Equal(ids.OrderBy(i => i, StringComparer.Ordinal), ids);
                Assert.Equal("Zed, Ann M", dentists.GetData().Single(d => d.ProviderId == $"{p}D1").Name_LFM);
                Assert.DoesNotContain($"{p}D3", ids);
                Assert.DoesNotContain($"{p}D2", ids);
                Assert.DoesNotContain("NOSUCH", ids);
                Assert.DoesNotContain($"{p}H1", ids);

                var employees = new TimeClockEmployeeDataProvider().GetData().Select(d => d.ProviderId).ToList();
                Assert.Contains($"{p}S1", employees);
                Assert.DoesNotContain($"{p}S2", employees);
                Assert.DoesNotContain($"{p}D1", employees);
            }
            finally
            {
                RegFuncs.WriteInfString("Report", "AssignDentist", before);
                RegFuncs.WriteInfString("Report", "AssignHygienest", beforeHyg);
                using (Connection con = Manager.GetNewConnection())
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.rsc WHERE rscid LIKE ?", new Rallato.Persist.Common.SPParamTuple("@p", p + "%"));
                    con.ExecuteSQLNonQuery("DELETE FROM admin.tcsetup WHERE attach2id LIKE ?", new Rallato.Persist.Common.SPParamTuple("@p", p + "%"));
                }
            }
        }
    }
}
