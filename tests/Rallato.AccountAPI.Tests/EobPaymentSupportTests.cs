using System;
using System.Linq;
using AccountAPI.Data;
using Rallato.AccountAPI.Payment.Batch;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>
    /// The batch insurance posting's matching of a remittance's lines to the claim's procedure codes, read
    /// from the practice database stand-in (the test's own remittance claim).
    /// </summary>
    public class EobPaymentSupportTests
    {
        const int EobClaim = 944801;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        [Fact]
        public void EachLinePaysOneProcedureByItsCodeAndAMissingAllowedAmountIsNull()
        {
            Sql("DELETE FROM admin.eobclaimproc WHERE eobclaimid = ?", EobClaim);
            Sql("DELETE FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim);
            Sql("INSERT INTO admin.eobclaim (eobclaimid, eobid, estatus, statuscode, claimpayamt, eobclaimamt) VALUES (?, 0, 0, 1, 110, 200)", EobClaim);
            Sql("INSERT INTO admin.eobclaimproc (eobclaimid, eobclaimprocorder, eobproccode, proccharge, procpmtamt, allowedamount) VALUES (?, 1, 'D1110', 100, 80, 90), (?, 2, 'D0120', 60, 30, -1)", EobClaim, EobClaim);
            try
            {
                var support = new EobPaymentSupportClass(new ClaimData { EOBClaimID = EobClaim });

                Assert.Equal(90m, support.GetEOB_AllowedAmount("d1110"));
                Assert.Null(support.GetEOB_AllowedAmount("D0120"));
                decimal paid;
                Assert.True(support.GetEOB_PaymentAmount(out paid, "D1110"));
                Assert.Equal(80m, paid);
                Assert.False(support.GetEOB_PaymentAmount(out paid, "D1110"));
                Assert.True(support.GetEOB_PaymentAmount(out paid, "D0120"));
                Assert.Equal(30m, paid);
            }
            finally
            {
                Sql("DELETE FROM admin.eobclaimproc WHERE eobclaimid = ?", EobClaim);
                Sql("DELETE FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim);
            }
        }

        // A downgraded procedure: the zero-charge line of the billed code carries the payment and allowed amount of the
        // code paid instead, which the billed line names as its second code.
        [Fact]
        public void ADowngradedLinePaysTheSecondCodeWithItsZeroChargeLinesAmounts()
        {
            Sql("DELETE FROM admin.eobclaimproc WHERE eobclaimid = ?", EobClaim + 1);
            Sql("DELETE FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim + 1);
            Sql("INSERT INTO admin.eobclaim (eobclaimid, eobid, estatus, statuscode, claimpayamt, eobclaimamt) VALUES (?, 0, 0, 1, 70, 150)", EobClaim + 1);
            Sql("INSERT INTO admin.eobclaimproc (eobclaimid, eobclaimprocorder, eobproccode, eobproccode2, proccharge, procpmtamt, allowedamount) VALUES (?, 1, 'D2392', '', 0, 70, 75), (?, 2, 'D2392', 'D2391', 150, 0, -1)", EobClaim + 1, EobClaim + 1);
            try
            {
                var support = new EobPaymentSupportClass(new ClaimData { EOBClaimID = EobClaim + 1 });

                Assert.Equal(75m, support.GetEOB_AllowedAmount("D2391"));
                decimal paid;
                Assert.True(support.GetEOB_PaymentAmount(out paid, "D2391"));
                Assert.Equal(70m, paid);
            }
            finally
            {
                Sql("DELETE FROM admin.eobclaimproc WHERE eobclaimid = ?", EobClaim + 1);
                Sql("DELETE FROM admin.eobclaim WHERE eobclaimid = ?", EobClaim + 1);
            }
        }
    }
}
