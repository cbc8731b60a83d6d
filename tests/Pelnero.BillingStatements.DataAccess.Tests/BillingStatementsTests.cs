using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Submission;
using Pelnero.Common.Entities.Worldpay;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Pelnero.BillingStatements.DataAccess.Tests
{
    /// <summary>
    /// Guarantor 904301 (Stan Statement) in the practice database stand-in: a prophylaxis of 300 done 40 days
    /// ago and a check payment of 100 ten days ago. The statement jobs run as 026's use cases call them (077's
    /// factories, not in the build, bind these classes); QuickBill is the loopback stand-in
    /// (stubs/QuickBillStandIn, port 47861 from QuickBill.txt).
    /// </summary>
    public class BillingStatementsTests : IDisposable
    {
        const int Guar = 904301;
        readonly Process quickBill;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static void Clean()
        {
            foreach (var t in new[] { "patient:patid", "fullproclog:procid", "address:addrid", "aging:guarid", "proccode:proccodeid", "contact:patid",
                                      "insured:insuredid", "inscarrier:insid", "instab2:instabid", "guestimatepatientx_view:patid" })
                Sql($"DELETE FROM admin.{t.Split(':')[0]} WHERE {t.Split(':')[1]} BETWEEN 904300 AND 904399");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = 9301");
            Sql("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'");
        }

        public BillingStatementsTests()
        {
            Clean();
            Sql("INSERT INTO admin.address (addrid, street1, street2, city, state, zipcode) VALUES (904302, '1 Main St', '', 'Springfield', 'IL', '62701')");
            Sql(@"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, mi, addrid, emailaddr, pager, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid)
                  VALUES (?, ?, ?, true, 0, 'Statement', 'Stan', '', 904302, 'stan@example.org', '', 0, 0, 0, 0)", Guar, Guar, Guar);
            Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 1)", Guar);
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript) VALUES (904350, 'D1110', 'Prophylaxis - adult')");
            Sql("INSERT INTO admin.fulldef (defid, deftype, descript) VALUES (9301, 6, 'Check payment')");
            Sql(@"INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, amt, claimid, txcaseid, proclogclass, proclogorder, provid, surfm, checknum, history)
                  VALUES (904340, ?, ?, 102, CURRENT_DATE - 40, 904350, 300, 0, 0, 9, 0, 'DDS1', 0, '', false),
                         (904341, ?, ?, 90, CURRENT_DATE - 10, 0, -100, 0, 0, 1, 9301, 'DDS1', 0, '1234', false)", Guar, Guar, Guar, Guar);
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "QuickBillStandIn", "quickbill_service.py");
            quickBill = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 47861") { UseShellExecute = false });
            for (int i = 0; i < 50 && !Listening(); i++) Thread.Sleep(100);
        }

        static bool Listening()
        {
            try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 47861)) return true; } catch { return false; }
        }

        public void Dispose()
        {
            quickBill.Kill();
            quickBill.WaitForExit();
            Clean();
        }

        static BillingStatement Statement() =>
            new BillingStatementsDao().Load(new BillingStatementsRequest
            {
                // Billing types 1 to 5: the guarantor's aging row has billing type 1.
                StartLastName = "Statement", EndLastName = "Statement", BillingCodeStart = 1, BillingCodeEnd = 5,
                BalanceForwardDate = DateTime.Today.AddYears(-1), ReportDate = DateTime.Today, StatementDate = DateTime.Today
            }).Single();

        static List<LineItem> Lines(BillingStatement statement) =>
            new LineItemsDao().Load(new LoadLineItemsRequest { BillingStatement = statement, ShowAdaCodeInDescription = true });

        [Fact]
        public void FindsTheGuarantorsStatementAndAgesItsBalance()
        {
            var statement = Statement();
            Assert.Equal(Guar, statement.PatientId);
            Assert.Equal(200m, statement.Total);
            Assert.Equal(300m, statement.Balance31to60Days);    // the fee, 40 days old
            Assert.Equal(0m, statement.Balance0to30Days);       // a payment is not aged
            Assert.Equal(-100m, statement.StatementCredit);
            Assert.Throws<ArgumentNullException>(() => new BillingStatementsDao().Load(null));
        }

        [Fact]
        public void LineItemsDescribeTheFeeAndThePayment()
        {
            var lines = Lines(Statement());
            Assert.Equal(new[] { "D1110:Prophylaxis - adult", "Check payment Ch # 1234" }, lines.Select(l => l.Description));
            Assert.Equal(new[] { false, true }, lines.Select(l => l.IsPaymentType));
            Assert.Equal(new[] { 300m, -100m }, lines.Select(l => l.TotalAmount));
        }

        // A finance charge as 144's charge task writes it and an adjustment posted through the ledger's Adjustment_View
        // (p_sp_AddTransaction) are lines of the family's statement.
        [Fact]
        public void FinanceChargeAndAdjustmentAreStatementLines()
        {
            Sql("INSERT INTO admin.fulldef (defid, deftype, descript) VALUES (93, 9, '-Courtesy credit')");
            // What a charge is posted against: the family's aging of the day and the provider's current totals.
            Sql("UPDATE admin.aging SET agingdate = CURRENT_DATE WHERE guarid = ?", Guar);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'T188', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            try
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    Assert.True(new Rallato.PORep.Finance.ChargesRecord { Patid = Guar, ChargeId = Guar, GuarantorId = Guar, PatientId = Guar, ChargeDate = DateTime.Today, Amount = 6m, ProviderId = "T188",
                        ChargeClass = Rallato.Common.Progress.EProcLogClass.FinanceCharge, Chart_Status = Rallato.Common.Progress.EChartStatus.Financial }.Insert(con));
                    Assert.True(new Rallato.PORep.Finance.AdjustmentRecord { PatId = Guar, Date = DateTime.Today, Amount = -25m, ProviderId = "T188", DefinitionId = 93 }.Insert(con));
                }
                var lines = Lines(Statement()).Skip(2).ToList();
                Assert.Equal(new[] { "Finance Charge", "Courtesy credit" }, lines.Select(l => l.Description));
                Assert.Equal(new[] { 6m, -25m }, lines.Select(l => l.TotalAmount));
            }
            finally
            {
                Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guar);
                Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 93");
                Sql("DELETE FROM admin.totals WHERE provid = 'T188'");
            }
        }

        [Fact]
        public void RendersTheStatementFromTheHtmlTemplate()
        {
            var statement = Statement();
            statement.LineItemGroups.Add(new[] { new LineItem() }.Concat(Lines(statement)).ToList());   // the first line is the group's heading
            var sender = new Sender { Name = "Statement Test Dental", Address = new Address { Line1 = "9 Elm St", City = "Springfield", State = "IL", Zip = "62702" }, Phone = "(217) 555-0100" };
            string html = new HtmlStatementFormatService(new HtmlTemplateDao()).FormatStatement(statement, sender, 42, StatementType.EStatement, "#336699", true);
            Assert.Contains("Statement for Stan Statement", html);
            Assert.Contains("Check payment Ch # 1234", html);
            Assert.Contains("Amount due 200.00", html);
            Assert.Contains("31-60 300.00", html);
            Assert.Contains("1 Main St", new HtmlStatementFormatService(new HtmlTemplateDao()).FormatStatement(statement, sender, 42, StatementType.DLSTM1, "#336699", true));
        }

        [Fact]
        public void SubmitsTheStatementToQuickBill()
        {
            Sql("UPDATE admin.rsc SET practicename = 'Statement Test Dental', street1 = '9 Elm St', street2 = '', city = 'Springfield', state = 'IL', zipcode = '62702', phone = '2175550100', statementinfo = 0 WHERE rscid = '-PR-'");
            Brivino.Pos.Entities.BrivinoProductFactory.Instance = new QuickBillProductFactory();   // as the statements host sets it
            var service = new BillingStatementsSubmissionService(new QuickBillService(new QuickBillAccountSettingsDao(), new EncryptRsa()), new TutorDao());
            var sender = new SenderService(new PracticeSettingsDao(), new ProviderInfoDao());
            var account = new QuickBillAccount { AccountId = "12", Password = "secret" };

            var sent = service.Execute(new List<BillingStatement> { Statement() }, sender, account, "1", StatementType.EStatement);
            Assert.True(sent.SubmissionId > 1000, string.Join("; ", sent.MessageDetails?.Select(m => m.Message) ?? new string[0]));

            var refused = service.Execute(new List<BillingStatement> { Statement() }, sender, new QuickBillAccount { AccountId = "12" }, "1", StatementType.EStatement);
            Assert.Equal(0, refused.SubmissionId);   // no password: the service refuses the account
        }

        [Fact]
        public void MerchantCredentialsStopAtTheLockedRsaComponent()
        {
            var service = new QuickBillService(new QuickBillAccountSettingsDao(), new EncryptRsa());
            var request = new RegisterWorldpayCredentialsRequest
            {
                DataId = new QuickBillDataId { AccountId = "12", Password = "secret" },
                WorldpaySettings = new GlobalWorldpaySettings { AccountId = "1001", AccountToken = "TOKEN", AcceptorId = "3928907", TerminalId = "01" }
            };
            // Chilkat's RSA works only with a purchased unlock code: nothing is encrypted, so the service finds no credentials.
            Assert.Equal(WorldpaySettingsResult.InvalidData, service.RegisterWorldpayCredentials(request));
            Assert.Equal(WorldpaySettingsResult.Success, service.UnregisterWorldpayCredentials(request.DataId));
        }

        class Progress : IMultiStatusPresenter
        {
            public int Steps;
            public void Show() { }
            public void Increment(int key) => Steps++;
            public void Close() { }
            public void Initialize() { }
            public int Add(string status, int total) => 0;
        }

        [Fact]
        public void SentStatementGoesIntoTheOfficeJournal()
        {
            var statement = Statement();
            statement.PaymentDueNow = 50m;
            var response = new SaveToOfficeJournalService(new JournalDao(), new ConnectionDao())
                .Execute(new SaveStatementServicesRequest { BillingStatements = new List<BillingStatement> { statement } }, null, new Progress());
            Assert.True(response.Result);
            string note = (string)Scalar("SELECT title FROM admin.contact WHERE patid = ?", Guar);
            Assert.Equal("Billing Statement", note);
        }

        [Fact]
        public void StatementCopyIsFiledInTheDocumentCenter()
        {
            var statement = Statement();
            string html = new HtmlStatementFormatService(new HtmlTemplateDao()).FormatStatement(statement, new Sender { Name = "Statement Test Dental", Address = new Address() }, 1, StatementType.DLSTM1, "#000000", true);
            new SaveToDocumentCenterDao().Save(html, Guar);
            int docId = Convert.ToInt32(Scalar("SELECT MAX(docid) FROM admin.docattach WHERE attachtoentityid = ?", Guar));
            try
            {
                Assert.Equal("Billing Statement", Scalar("SELECT descript FROM admin.document WHERE docid = ?", docId));
                Assert.StartsWith("This Billing Statement was generated on", (string)Scalar("SELECT notetext FROM admin.fullnotes WHERE notetype = 41 AND noteid = ?", docId));
                Assert.Contains("Stan Statement", File.ReadAllText(Rallato.POAssist.Documents.DCDocument.GetPageFile(docId, Rallato.Common.Documents.EDocumentFormat.RTF)));
            }
            finally
            {
                File.Delete(Rallato.POAssist.Documents.DCDocument.GetPageFile(docId, Rallato.Common.Documents.EDocumentFormat.RTF));
                Sql("DELETE FROM admin.docattach WHERE docid = ?", docId);
                Sql("DELETE FROM admin.document WHERE docid = ?", docId);
                Sql("DELETE FROM admin.fullnotes WHERE notetype = 41 AND noteid = ?", docId);
            }
        }

        [Fact]
        public void EstimatesTheInsurancePortionOfTheBalance()
        {
            Sql("UPDATE admin.patient SET priminsuredid = 904310 WHERE patid = ?", Guar);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, fambenefits, famstddedmet, famprvdedmet, famotherdedmet) VALUES (904310, 904320, 904301, 0, 0, 0, 0)");
            Sql(@"INSERT INTO admin.inscarrier (insid, insconame, instableid, maxcovperson, maxcovfam, renewmon, inscov, stddedperperson, prvdedperperson, otherdedperperson, insflag, instype)
                  VALUES (904320, 'Test Dental', 904330, 1000, 3000, 1, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.instab2 (instabid, begproc, endproc, percentpay, dedtype, copayment, preauthreq, cutoffage) VALUES (904330, 'D0000', 'D9999', 80, 0, 0, 0, 0)");
            Sql(@"INSERT INTO admin.guestimatepatientx_view (patid, guarid, famid, priminsuredid, priminsuredinsplanid, primicinstableid, primicmaxcovperson, primicmaxcovfam, primicrenewmon, primicinscov, primicstddedperson, primbenefits, primstdded, secinsuredid)
                  VALUES (?, ?, ?, 904310, 904320, 904330, 1000, 3000, 1, 0, 0, 0, 0, 0)", Guar, Guar, Guar);
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, amt, claimid, txcaseid, proclogclass, proclogorder, provid, surfm, history) VALUES (904342, ?, ?, 102, CURRENT_DATE, 904350, 100, 0, 0, 9, 0, 'DDS1', 0, false)", Guar, Guar);

            var estimator = new InsuranceEstimator();
            estimator.Initialize();
            try
            {
                Assert.Equal(80m, estimator.GetInsuranceEstimate(Guar, false));   // 80 % of today's 100; the older fee is not billed to insurance
                Assert.False(estimator.HasOutstandingMedicalClaims);
            }
            finally { estimator.UnInitialize(); }
        }
    }

    public class QuickBillAmountTests
    {
        [Fact]
        public void AmountsAreSentWithAPeriodWhateverTheCulture()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("\"1234.50\"", Newtonsoft.Json.JsonConvert.SerializeObject(1234.5m, new QuickBillService.DecimalFormatConverter()));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
