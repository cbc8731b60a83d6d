using System;
using System.Linq;
using ProviderCreditBalancesManager.Business.ProviderBalances;
using ProviderCreditBalancesManager.Data;
using Rallato.AccountAPI.Calculators;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace ProviderCreditBalancesManager.Tests
{
    /// <summary>
    /// The manager's listing (019's repositories over the practice database stand-in, db/setup.sh): the guarantors
    /// that the filter keeps, and each family's balance per provider.
    /// </summary>
    public class ProviderCreditBalancesTests
    {
        const int CreditGuar = 919101, CreditChild = 919102, ChargeGuar = 919201;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.fullproclog WHERE guarid IN (?, ?)", CreditGuar, ChargeGuar);
            Sql("DELETE FROM admin.aging WHERE guarid IN (?, ?)", CreditGuar, ChargeGuar);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?, ?)", CreditGuar, CreditChild, ChargeGuar);
        }

        /// <summary>
        /// Two families: one paid 100 to DDS9 for 40 of work (a credit of 60, billing type 3), one owes 50 (billing type 5).
        /// </summary>
        static void Families()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, true, 1, 'Zcredit', 'Ann', 'DDS9'), (?, ?, ?, false, 1, 'Zcredit', 'Bo', 'DDS9'), (?, ?, ?, true, 1, 'Zcharge', 'Cy', 'DDS9')",
                CreditGuar, CreditGuar, CreditGuar, CreditChild, CreditGuar, CreditGuar, ChargeGuar, ChargeGuar, ChargeGuar);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, billingtype) VALUES (?, -60, 0, 0, 0, 3), (?, 50, 0, 0, 0, 5)", CreditGuar, ChargeGuar);
            Sql(@"INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, amt, claimid, txcaseid, proclogclass, proclogorder, provid, history) VALUES
                (919301, ?, ?, 102, CURRENT_DATE, 0, 40, 0, 0, 9, 0, 'DDS9', false),
                (919302, 0, ?, 90, CURRENT_DATE, 0, -100, 0, 0, 1, 0, 'DDS9', false),
                (919303, ?, ?, 102, CURRENT_DATE, 0, 50, 0, 0, 9, 0, 'DDS9', false)", CreditChild, CreditGuar, CreditGuar, ChargeGuar, ChargeGuar);
        }

        [Fact]
        public void FilterKeepsTheFamiliesWithACreditAndTheFamilyBalanceIsPerProvider()
        {
            Families();
            try
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    var patients = new PatientRepository(con);
                    var creditOnly = new ProviderCreditBalancesSettings(true, true, false, false) { GuarantorFrom = "Zc", GuarantorTo = "Zd" };
                    var listed = patients.LoadGuarantorsByFilter(creditOnly).Select(p => p.Id).ToList();
                    Assert.Equal(new[] { CreditGuar }, listed);

                    var billingType5 = new ProviderCreditBalancesSettings(true) { GuarantorFrom = "Zc", GuarantorTo = "Zd", BillingTypeFrom = 5, BillingTypeTo = 5 };
                    var byType = patients.LoadGuarantorsByFilter(billingType5).ToList();
                    Assert.Equal(new[] { ChargeGuar }, byType.Select(p => p.Id));
                    Assert.Equal(5, byType[0].BillingType);

                    var transactions = new TransactionRepository(con).LoadForFamily(CreditGuar).ToList();
                    var balances = TransactionBalanceCalculator.CalculateForFamilyByProvider(transactions, true);
                    Assert.Equal(-60m, balances["DDS9"]);
                }
            }
            finally
            {
                Clean();
            }
        }
    }
}
