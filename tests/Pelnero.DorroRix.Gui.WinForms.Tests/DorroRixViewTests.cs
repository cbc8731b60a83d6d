using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brivino.Core;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tests;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Pelnero.Common.Entities;
using Pelnero.DataAccess.File;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Rallato.Controls.Welvavel;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Core;
using TriPosStandIn;
using Xunit;

namespace Pelnero.DorroRix.Gui.WinForms.Tests
{
    /// <summary>
    /// The agreements window as 077 joins it (Xvfb): 155's presenter shows it, Process runs 155's use
    /// cases through 147's saved-card purchase to the loopback triPOS stand-in, which declines. The
    /// ledger posting (144, not built) is the test's.
    /// </summary>
    public class DorroRixViewTests : IDisposable, IPostPaymentAgreementTransactionUseCase, IFactory<ProcessListOfPaymentAgreementsController>
    {
        private readonly PaymentStandIn standIn = new PaymentStandIn(47817);
        private readonly Host host = new Host();
        private readonly LocalTriPos triPos;
        private readonly GlobalSettingsDao settings = new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper());

        public DorroRixViewTests()
        {
            triPos = new LocalTriPos(host);
            new CloudLaneUseCase(new GlobalWorldpaySettingsService(host, host), triPos, host, host, host, host).Create(host, "Front desk", "Welcome", "123456");
        }

        public void Dispose() => standIn.Dispose();

        public ProcessListOfPaymentAgreementsController Make() =>
            new ProcessListOfPaymentAgreementsController(new ProcessListOfPaymentAgreementsUseCase(new PostPaymentForPaymentAgreementUseCase(
                new ProcessSavedCardPurchaseUseCase(new SavedCardPurchaseService(triPos, host, host, new OrderIdGeneratorBase(), host, host, host), new GlobalSettingsService(settings, new PowerPayLeSettingsDao(new WorldpaySettingsLocator()))),
                this, host)), new UpdateStatusPresenter());

        [Fact]
        public void ProcessingTheListedAgreementsShowsEachOutcome()
        {
            settings.Save(new DorroRixDataId(false), new GlobalSettings { PaymentAgreementPaymentType = 4 });
            try
            {
                Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
                ProcessListOfPaymentAgreementsController.Factory = this;
                var view = new PaymentAgreementsWithCreditCardsToProcess();
                var list = (WelvavelControl)view.Controls.Find("paymentAgreementList", true).Single();
                var before = new List<string>();
                var after = new List<string>();
                view.Shown += async (s, e) =>
                {
                    before.AddRange(list.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(c => c.Text))));
                    view.Controls.Find("processButton", true).Single().Select();
                    ((Button)view.Controls.Find("processButton", true).Single()).PerformClick();
                    while (!view.Controls.Find("cancelButton", true).Single().Visible)
                    {
                        await System.Threading.Tasks.Task.Delay(50);
                    }
                    after.AddRange(list.Items.Cast<ListViewItem>().Select(i => i.SubItems[i.SubItems.Count - 1].Text));
                    view.Close();
                };
                var agreements = new List<PaymentAgreementToProcess>
                {
                    new PaymentAgreementToProcess { AgreementId = 1, Guarid = 5, Name_LFM = "Lee, Ann", CardType = (int)CreditCardType.Visa, LastFour = "1111", Expiration = new DateTime(2029, 7, 1), DueDate = new DateTime(2026, 12, 1), PaymentAmount = 25m, AmountToCharge = 25m, Token = "4A1B2C3D" },
                    // The card was removed from the account: declined without asking the processor.
                    new PaymentAgreementToProcess { AgreementId = 2, Guarid = 6, Name_LFM = "Roe, Bo", CardType = (int)CreditCardType.MasterCard, LastFour = "4444", Expiration = new DateTime(2029, 1, 1), DueDate = new DateTime(2026, 12, 1), PaymentAmount = 30m, AmountToCharge = 30m, Token = "" },
                };

                var outcome = new ShowCreditCardPaymentAgreementsToProcessPresenter(view).ShowDialog(agreements);

                Assert.Equal("Lee, Ann|VISA *********1111|07/2029|12/1/2026|25.00|0.00|25.00", before[0].Replace(new DateTime(2026, 12, 1).ToShortDateString(), "12/1/2026"));
                Assert.Equal(new[] { ProcessStatus.Error, ProcessStatus.Unsuccessful }, outcome.Select(o => o.Status).ToArray());
                Assert.Equal("Declined. Credit card has been removed and is no longer saved for this account.", after[1]);
                Assert.NotEqual("", after[0]);
            }
            finally
            {
                using (Connection con = Manager.GetNewConnection())
                    con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings'");
            }
        }

        [Fact]
        public void TheRefundDetailTakesOnlyAPartialAmountThatWasPaid()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            var view = new ReceiptDetailView();
            var split = (WelvavelControl)view.Controls.Find("splitControl", true).Single();
            var payments = new List<Payment>
            {
                new Payment { PatientName = "Ann Lee", ProviderId = "DDS1", Amount = 60m, RefundAmount = 60m },
                new Payment { PatientName = "Bo Lee", ProviderId = "DDS1", Amount = 40m, RefundAmount = 40m },
            };
            var shown = new List<string>();
            view.Shown += (s, e) =>
            {
                var refundColumn = split.AllColumns.Single(c => c.AspectName == "RefundAmount");
                shown.Add(string.Join(",", split.Items.Cast<ListViewItem>().Select(i => i.SubItems[3].Text)));
                refundColumn.OnValueChanged(payments[0], "25");
                // Mistakes the view and its model check: text that is no amount, more than was paid.
                refundColumn.OnValueChanged(payments[1], "ten");
                refundColumn.OnValueChanged(payments[1], "45");
                ((Button)view.Controls.Find("cancelButton", true).Single()).PerformClick();
            };

            var result = new Brivino.Pos.Core.ReceiptDetail.ReceiptDetailPresenter(view).ShowReceiptDetail(CreditCardTransactionType.Refund,
                new CreditCardReceipt { Amount = 100m, CardType = CreditCardType.Visa, LastFour = "1111" }, payments,
                new List<IAdjustmentType> { new AdjustmentType { Id = 7, Description = "Card refund" } });

            Assert.Equal("60.00,40.00", shown[0]);
            Assert.Equal(new[] { 25m, 40m }, payments.Select(p => p.RefundAmount));
            // Cancel closes through its DialogResult: nothing was refunded.
            Assert.NotEqual(ViewReceiptResult.Adjustment, result);
        }

        [Fact]
        public void TheSettingsListThePaymentTypesButCareCreditsAndTickThemOnTheModel()
        {
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            var types = new List<IPaymentType>
            {
                new PaymentType { Id = 1, Description = "Cash" },
                new PaymentType { Id = 4, Description = "Credit card", DorroRixPayment = true },
                new PaymentType { Id = 9, Description = "CareCredit" },
            };
            var merchant = new Brivino.Pos.Moneris.Core.Settings.MonerisSettingsPresenter();
            var view = new SettingsView(new Brivino.Pos.Moneris.Gui.WinForms.MonerisMerchantSettingsView());
            merchant.Present(view, new Brivino.Pos.Moneris.Core.Settings.MonerisSettingsModel { StoreId = "monca00392", EcrIdAndSerialNumberPairs = new List<SerialNumberEcrIdPair>() });
            var presenter = new Brivino.Pos.Core.Settings.SettingsPresenter(merchant, new Pelnero.Common.Services.PayFeatureService());
            presenter.PresentSettings(view, new Brivino.Pos.Core.Settings.SettingsModel
            {
                AvailablePrinters = new[] { "PDF" }, PrintReceiptOptions = new List<Brivino.Pos.Core.Settings.PrintOptionsViewModel>(),
                PaymentTypes = types, PaymentAgreementPaymentType = 4,
            });
            var list = (WelvavelControl)view.Controls.Find("paymentTypeListBox", true).Single();
            var shown = new List<string>();
            view.Shown += (s, e) =>
            {
                shown.Add(string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text + (i.Checked ? "+" : ""))));
                shown.Add(((ComboBox)view.Controls.Find("paymentAgreeementPaymentTypeComboBox", true).Single()).Text);
                // The features tab shows where the practice's InsurancePay switch is on: not here.
                shown.Add(((TabControl)view.Controls.Find("PayFeatureTabControl", true).Single()).TabPages.Count.ToString());
                list.Items[0].Checked = true;
                view.BeginInvoke(new Action(view.Close));
            };
            Execute("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('CareCredit', 'PaymentType', '9')");
            try
            {
                view.View(presenter.GetViewModel());
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection = 'CareCredit' AND optionkey = 'PaymentType'");
            }

            Assert.Equal(new[] { "Cash,Credit card+", "Credit card", "2" }, shown);
            Assert.True(types[0].DorroRixPayment);
            Assert.DoesNotContain(types, t => t.Id == 9);
        }

        private static void Execute(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        // The ledger (144's PostPaymentAgreementTransactionUseCase): nothing is approved here.
        public bool IsValidPaymentAmount(int patientId, decimal amount) => amount > 0;
        public bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient) => throw new InvalidOperationException("declined payments are not posted");
    }
}
