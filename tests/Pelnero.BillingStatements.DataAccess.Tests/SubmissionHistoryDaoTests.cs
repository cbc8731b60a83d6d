using System;
using System.Linq;
using Pelnero.BillingStatements.DataAccess.Daos;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.BillingStatements.DataAccess.Tests
{
    /// <summary>The statement history of all guarantors: each guarantor's latest submission (guarantor 904390's rows).</summary>
    public class SubmissionHistoryDaoTests
    {
        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        [Fact]
        public void AllGuarantorsHistoryListsEachGuarantorsLatestSubmission()
        {
            Sql("DELETE FROM admin.accountsubmissions WHERE guarid = 904390");
            Sql("INSERT INTO admin.accountsubmissions (submissionid, statementrefnum, submissiondate, guarid, billed) VALUES (904391, 904391, '2026-11-01', 904390, 10), (904392, 904392, '2026-12-01', 904390, 20)");
            try
            {
                var rows = new SubmissionHistoryDao().LoadSubmissionsForAllGuarantors(false).Where(s => s.GuarantorId == 904390).ToList();
                Assert.Equal(new[] { 904392 }, rows.Select(s => s.SubmissionId));
            }
            finally
            {
                Sql("DELETE FROM admin.accountsubmissions WHERE guarid = 904390");
            }
        }
    }
}
