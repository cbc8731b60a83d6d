using System;
using System.Linq;
using Brivino.Pos.Entities;
using Pelnero.DataAccess.Faircom;
using Pelnero.DorroRix.DataAccess;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.PaymentImport.DataAccess;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;
using static SqlParameters.TestParameters;

namespace Rallato.AccountAPI.Tests
{
    /// <summary>
    /// The ledger account jobs against the practice database stand-in (db/setup.sh).
    /// </summary>
    public class AccountApiTests
    {
        const int Guar = 944101, Child = 944102;
        const byte PayType = 104;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Parameters(values));
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Parameters(values));
        }

        /// <summary>
        /// A family as the practice database holds it: the patients (and their view rows), the
        /// guarantor's aging and the current totals of its provider.
        /// </summary>
        static void Family()
        {
            Clean();
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, ?, 'Online Card Payment')", PayType);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 100, 0, 0, 0, 0, 0)", Guar);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'T144', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, 1, 1, 'Ledgerton', 'Gus', 'T144'), (?, ?, ?, 0, 1, 'Ledgerton', 'Kit', 'T144')",
                Guar, Guar, Guar, Child, Guar, Guar);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES (?, ?, 1, 'Ledgerton', 'Gus', 'T144', 'T144'), (?, ?, 1, 'Ledgerton', 'Kit', 'T144', 'T144')",
                Guar, Guar, Child, Guar);
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.creditcardreceiptlink WHERE receiptid IN (SELECT creditcardreceiptid FROM admin.creditcardreceipt WHERE patientid IN (?, ?))", Guar, Child);
            Sql("DELETE FROM admin.creditcardreceipt WHERE patientid IN (?, ?)", Guar, Child);
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 1 AND noteid IN (SELECT procid FROM admin.fullproclog WHERE guarid = ?)", Guar);
            Sql("DELETE FROM admin.entitylink WHERE patientid IN (SELECT procid FROM admin.fullproclog WHERE guarid = ?)", Guar);
            Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.pmtagree WHERE guarid = ?", Guar);
            Sql("DELETE FROM admin.totals WHERE provid = 'T144'");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = ?", PayType);
            Sql("DELETE FROM admin.options WHERE optionsection = 'OnlinePaymentSettings'");
            // The allocation's adjustment types as set up by the office (options default to type 1).
            Sql("DELETE FROM admin.options WHERE optionsection = 'Ledger' AND optionkey LIKE 'DefaultAllocation%'");
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", Guar, Child);
            Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", Guar, Child);
        }

        static PostOnlinePaymentController Controller()
        {
            return new PostOnlinePaymentController(new PostOnlinePaymentUseCase(new GeneralSettingsDao(), new PaymentAgreementForPatient(),
                new SaveRefundCreditCardReceiptService(new CreditCardReceiptDao(), new AdjustmentDao(), new PaymentAgreementPaymentDao())));
        }

        static PaymentResponse PostOnlinePayment(decimal amount)
        {
            var controller = Controller();
            var receipt = new CreditCardReceipt { Amount = amount, TransactionDateTime = DateTime.Today, TransactionType = CreditCardTransactionType.Payment, TransactionNumber = "QB-7731" };
            receipt.AddValue(ReceiptTypes.TransactionId, "QB-7731");
            var patient = new PatientData { PatientId = Guar, GuarantorId = Guar, GuarantorName = "Ledgerton, Gus", PatientName = "Ledgerton, Gus" };
            return controller.Execute(receipt, patient, "T144", SourceFieldType.QuickBill, null, null, "web");
        }

        [Fact]
        public void FamilyCreditBalanceIsListedPerProviderForAllocation()
        {
            Family();
            try
            {
                // A completed procedure of provider T145 and a payment that went to provider T144.
                Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, amt, chartstatus, proclogclass, procdate, createdate) VALUES (?, ?, 'T145', 40, 102, 9, current_date - 10, current_date - 10), (?, ?, 'T144', -40, 90, 1, current_date - 5, current_date - 5)",
                    Guar, Guar, Guar, Guar);
                var manager = new Rallato.AccountAPI.AllocateCreditBalances.Managers.CreditBalanceManager(
                    new Rallato.AccountAPI.AllocateCreditBalance.Models.PatientsModel(Guar), new Rallato.AccountAPI.AllocateCreditBalance.Models.ProvidersModel());
                var list = manager.GetCreditBalanceList();
                var balances = list.ToDictionary(b => b.ProviderId, b => b.Balance);
                Assert.Equal(-40m, balances["T144"]);
                Assert.Equal(40m, balances["T145"]);
                // Allocating: a charge adjustment to the provider in credit, a credit adjustment to the other (c-tree's p_sp_AddTransaction).
                foreach (var b in list)
                    b.Adjustment = -b.Balance;
                Assert.True(manager.CreateAdjustments(list, DateTime.Today));
                using (Connection con = Manager.GetNewConnection())
                    Assert.Equal("T144 40.0000 T145 -40.0000", con.ExecuteSQLScalarQuery("SELECT string_agg(provid || ' ' || amt, ' ' ORDER BY provid) FROM admin.adjustment_view WHERE guarid = ?", new SPParamTuple("@g", Guar)));
                // Read back from the ledger, as the window opened again lists them: no provider is left in credit; the provider's
                // current totals take the charge adjustment (the transaction's own work).
                Assert.All(new Rallato.AccountAPI.AllocateCreditBalances.Managers.CreditBalanceManager(new Rallato.AccountAPI.AllocateCreditBalance.Models.PatientsModel(Guar),
                    new Rallato.AccountAPI.AllocateCreditBalance.Models.ProvidersModel()).GetCreditBalanceList(), b => Assert.Equal(0m, b.Balance));
                Assert.Equal(40m, Convert.ToDecimal(Scalar("SELECT chargesadj FROM admin.totals WHERE provid = 'T144' AND totalstype = 0")));
            }
            finally
            {
                Clean();
            }
        }

        // The payment window's OK (PostPaymentUseCase) for a family whose agreement is 900.00 in weekly 100.00 payments,
        // two of them due; the agreement's standing is the native core's (DTXUTIL_GetPAData).
        [Fact]
        public void PaymentAppliedToTheAgreementLowersItsStanding()
        {
            Family();
            Sql("INSERT INTO admin.pmtagree (guarid, agreementtype, agreementdate, pabalance, paymentamt, firstpaymentdate, interval, paymentcount, financecharge, latecharge, minbalancetocharge, minlatecharge, graceperiod, creditcardtokenid) " +
                "VALUES (?, 1, current_date - 12, 900, 100, current_date - 10, 3, 9, 0, 0, 0.01, 0, 0, 0)", Guar);
            try
            {
                var agreement = new Rallato.POAssist.Finance.PaymentAgreement(Guar);
                Assert.Equal(200m, agreement.AmtPastDue);
                var manager = (Payments.Business.PaymentManager)typeof(Payments.Business.PaymentManager).GetMethod("ConstructInstanceForNewPayment",
                    System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { Child, 150m, 0 });
                Assert.True(manager.ApplyToPaymentAgreement);
                new PostPaymentUseCase(manager).Execute();
                agreement.Reload();
                Assert.Equal(750m, agreement.RemainingBalance);
                Assert.Equal(50m, agreement.AmtPastDue);
                Assert.Equal(1, agreement.NumberOfPaymentsMissed);
                Assert.Equal(DateTime.Today.AddDays(4), agreement.NextPaymentDate);
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void AllocateWindowOpensOnTheFamilysProviderBalances()
        {
            Family();
            const string Limits = "DELETE FROM admin.options WHERE optionsection = 'Ledger' AND optionkey LIKE 'PatientBalanceStatementPatient%AllocationLimit'";
            Sql(Limits);
            Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('Ledger', 'PatientBalanceStatementPatientOtherCreditAllocationLimit', '100'), ('Ledger', 'PatientBalanceStatementPatientMinGuarPercentAllocationLimit', '50')");
            try
            {
                Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, amt, chartstatus, proclogclass, procdate, createdate) VALUES (?, ?, 'T145', 40, 102, 9, current_date - 10, current_date - 10), (?, ?, 'T144', -40, 90, 1, current_date - 5, current_date - 5)",
                    Guar, Guar, Guar, Guar);
                var balances = new System.Collections.Generic.List<decimal>();
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += delegate
                {
                    var form = System.Windows.Forms.Application.OpenForms.OfType<Rallato.AccountAPI.AllocateCreditBalances.View.AllocateCreditBalanceForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    timer.Stop();
                    balances.AddRange(form.GetListValues().Select(b => b.Balance));
                    form.Close();
                };
                timer.Start();
                Rallato.AccountAPI.AllocateCreditBalances.View.AllocateCreditBalanceForm.Launch(Guar);
                Assert.Equal(new[] { -40m, 40m }, balances.OrderBy(b => b));
            }
            finally
            {
                Sql(Limits);
                Clean();
            }
        }

        [Fact]
        public void PostedOnlinePaymentIsDeletedWithItsCardReceipt()
        {
            Family();
            new GeneralSettingsDao().SaveSettings(new Rallato.PaymentImport.Entities.GeneralSettings { SelectedPaymentDefinitionTypeId = PayType });
            try
            {
                PaymentResponse posted = PostOnlinePayment(25m);
                Assert.True(posted.Status);
                var paymentDao = new Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao();
                var payment = paymentDao.LoadDorroRixment(posted.PaymentRecordId);
                Assert.NotNull(payment.CreditCardReceipt);

                new Pelnero.Finance.DataAccess.DeletePaymentService(paymentDao, new CreditCardReceiptDao()).DeletePayment(payment);

                // The ledger row itself is removed by the native core (DTXUTILS_DeletePayment), which
                // is not here; the service's own part is the card receipt and its link.
                Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.creditcardreceiptlink WHERE procedurelinkid = ?", posted.PaymentRecordId)));
                Assert.Null(Rallato.PORep.Finance.CreditCardReceiptRecord.LoadFromPaymentId(posted.PaymentRecordId));
            }
            finally
            {
                Clean();
            }
        }

        [Fact]
        public void ImportedOnlinePaymentIsPostedToTheGuarantorsLedger()
        {
            Family();
            // The practice's online payment settings name the payment type that imported payments get.
            new GeneralSettingsDao().SaveSettings(new Rallato.PaymentImport.Entities.GeneralSettings { SelectedPaymentDefinitionTypeId = PayType, AdjustmentPaymentType = 4 });
            try
            {
                // 079 posts an imported payment through the ledger's online payment controller, as 077's factories join them.
                var useCase = new Rallato.PaymentImport.PostPayment.PostImportedPaymentsUseCase(new PatientDao(), Controller(), new Pelnero.Common.DataAccess.StatementStatusDao(),
                    new AccountSubmissionDao(), new Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao(), new GeneralSettingsDao());
                var payment = new Rallato.PaymentImport.Entities.OnlinePayment
                {
                    PatientGuid = Child.ToString(), PatientName = "Ledgerton, Kit", TransactionAmount = 40m, TransactionDate = DateTime.Today,
                    TransactionId = "QB-7731", ReferenceNumber = "118-000417", ApprovalNumber = "A1", SourceField = SourceFieldType.PracticePay
                };
                var posted = useCase.Execute(payment);
                Assert.True(posted.Result, posted.MessageDetails?.Message);
                Assert.Equal(-40m, Convert.ToDecimal(Scalar("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ?", Guar)));
                // The family's balance as the ledger tools (allocation, archive) compute it from the posted entries.
                using (Connection con = Manager.GetNewConnection())
                    Assert.Equal(-40m, Rallato.AccountAPI.Calculators.TransactionBalanceCalculator.CalculateForFamily(
                        Rallato.PORep.Production.ProcLogRecord.ByGuarIdNoZeroForProvider(Guar, "T144", con).Cast<Rallato.Common.Finance.ITransactionEntry>()));
                // The same payment sent again is recognised and not posted twice.
                Assert.True(useCase.Execute(payment).Result);
                Assert.Equal(-40m, Convert.ToDecimal(Scalar("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ?", Guar)));
            }
            finally
            {
                Clean();
            }
        }

        // A family-account payment (no paying member linked) is loaded, as the card void and refund windows read it, with
        // the patient it was posted to.
        [Fact]
        public void FamilyAccountPaymentIsLoadedWithItsPatient()
        {
            Family();
            try
            {
                Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, amt, chartstatus, proclogclass, procdate, createdate, proccodeid) VALUES (?, ?, 'T144', -40, 90, 1, current_date, current_date, 0)", Guar, Guar);
                int paymentId = Convert.ToInt32(Scalar("SELECT procid FROM admin.fullproclog WHERE guarid = ? AND proclogclass = 1", Guar));
                var payment = new Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentDao().LoadPayment(new Rallato.Common.DorroRixDataId(false) { PaymentRecordId = paymentId });
                Assert.Equal(Guar, payment.PatientId);
                Assert.Equal(40m, payment.Amount);
            }
            finally
            {
                Clean();
            }
        }

        // The finance charge task charges a family owing 400.00 for 31-60 days 18% a year (6.00), once a day.
        [Fact]
        public void FinanceChargeTaskChargesTheFamilysPastDueBalance()
        {
            Family();
            Sql("UPDATE admin.patient SET patguid = ? WHERE patid = ?", "G" + Guar, Guar);
            Sql("UPDATE admin.aging SET aging0to30 = 0, aging31to60 = 400, agingdate = CURRENT_DATE WHERE guarid = ?", Guar);
            try
            {
                var settings = new Finance_Charges.Managers.ApplyFinanceChargesData { MinDaysPastDue = 1, FinChgPercent = "18", ProvidersString = "T144", BillTypesList = new System.Collections.Generic.List<byte>(), SelAllBillTypes = true };
                var task = new Finance_Charges.Managers.ApplyFinanceChargesManager();
                Assert.True(task.ProcessTask(settings.Serialize(), (level, text) => { }, () => { }));
                // A second run the same day finds today's charge and charges nothing more.
                Assert.True(task.ProcessTask(settings.Serialize(), (level, text) => { }, () => { }));
                Assert.Equal(6m, Convert.ToDecimal(Scalar("SELECT SUM(amt) FROM admin.fullproclog WHERE guarid = ?", Guar)));
            }
            finally
            {
                Clean();
            }
        }

        // The split method control starts with the caption that it declares as its default, which the
        // designer leaves out of the code it writes.
        [Fact]
        public void SplitMethodControlStartsWithItsDeclaredCaption()
        {
            using (var control = new Payments.Views.SplitPaymentMethodControl())
            {
                var text = System.ComponentModel.TypeDescriptor.GetProperties(control)["Text"];
                Assert.Equal(((System.ComponentModel.DefaultValueAttribute)text.Attributes[typeof(System.ComponentModel.DefaultValueAttribute)]).Value, control.Text);
            }
        }

        // Automatic prepayment allocation is switched on while the stored provider is no longer listed:
        // the switch is saved and the stored provider kept.
        [Fact]
        public void PrepaymentAllocationIsSavedWhenItsStoredProviderIsGone()
        {
            const string Options = "DELETE FROM admin.options WHERE optionsection = 'Ledger' AND optionkey IN ('IsPrePaymentAllocationEnabled', 'AutoPrePaymentAllocationProvider')";
            Sql(Options);
            Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('Ledger', 'AutoPrePaymentAllocationProvider', 'T9Z')");
            try
            {
                var source = new Settings.Models.AutoPrepaymentAllocationSource();
                source.Load();
                source.IsPrepaymentAllocationEnabled = true;
                source.Save();
                Assert.Equal("1", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'Ledger' AND optionkey = 'IsPrePaymentAllocationEnabled'"));
                Assert.Equal("T9Z", Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = 'Ledger' AND optionkey = 'AutoPrePaymentAllocationProvider'"));
            }
            finally
            {
                Sql(Options);
            }
        }
    }
}
