using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Entities;
using Pelnero.DorroRix.DataAccess;
using Rallato.Common;
using Rallato.Persist.Core;
using TriPosStandIn;
using Xunit;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The card payment jobs as the program joins them: IocContainer.Initialize sets the factories (the Worldpay
    /// set, the provider the feature switch names), each job runs from the code its host calls over the stand-in
    /// database (db/setup.sh) and the loopback triPOS stand-in (stubs/TriPosStandIn, found through the triPOS.config
    /// that App.config names), which declines. The windows run on the test's display and are answered here.
    /// </summary>
    public class CardPaymentFactoryTests : IDisposable
    {
        const int Guar = 940601, NewGuar = 940602, PaymentId = 940611, CardId = 940621, Port = 47843;
        static readonly string Config = Path.Combine(Environment.CurrentDirectory, "CardPaymentFactoryTests", "triPOS.config");
        readonly PaymentStandIn standIn = new PaymentStandIn(Port);
        readonly List<string> seen = new List<string>();
        readonly Timer timer = new Timer { Interval = 200 };

        public CardPaymentFactoryTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Config));
            File.WriteAllText(Config, $"<tripos><developerKey>k</developerKey><developerSecret>s</developerSecret><port>{Port}</port></tripos>");
            Clean();
            Sql($"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES ({Guar}, {Guar}, {Guar}, 1, 1, 'Cardholder', 'Cass', 'T940'), ({NewGuar}, {NewGuar}, {Guar}, 1, 1, 'Cardholder', 'Nell', 'T940')");
            IocContainer.Initialize();
        }

        public void Dispose()
        {
            timer.Dispose();
            standIn.Dispose();
            Clean();
        }

        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        static void Clean()
        {
            Sql($"DELETE FROM admin.creditcardreceiptlink WHERE procedurelinkid = {PaymentId}");
            Sql($"DELETE FROM admin.creditcardreceipt WHERE patientid = {Guar}");
            Sql($"DELETE FROM admin.fullproclog WHERE guarid = {Guar}");
            Sql($"DELETE FROM admin.creditcardtokens WHERE creditcardtokenid = {CardId}");
            Sql($"DELETE FROM admin.patient WHERE patid IN ({Guar}, {NewGuar})");
        }

        /// <summary>A card payment of 25.00 as the payment window leaves it: its receipt, and the ledger payment linked to it when linked.</summary>
        static DorroRixDataId Receipt(bool linked)
        {
            var id = new DorroRixDataId { PatientId = Guar };
            var receipt = new CreditCardReceipt(PosProvider.Worldpay) { Amount = 25m, TransactionType = CreditCardTransactionType.Payment, CardType = CreditCardType.Visa, LastFour = "1111", TransactionNumber = "TX940", OrderId = "940", TransactionDateTime = DateTime.Now };
            receipt.AddValue(ReceiptTypes.TransactionId, "TX940");
            new CreditCardReceiptDao().Create(receipt, id);
            if (linked)
            {
                Sql($"INSERT INTO admin.fullproclog (procid, patid, guarid, amt, proclogclass, chartstatus, procdate, createdate, provid, isdorrorix) VALUES ({PaymentId}, {Guar}, {Guar}, -25, 1, 90, current_date, current_date, 'T940', true)");
                Sql($"INSERT INTO admin.creditcardreceiptlink (procedurelinkid, receiptid) VALUES ({PaymentId}, {id.ReceiptId})");
            }
            return id;
        }

        /// <summary>
        /// Answers the windows the job opens, in order: each is recorded (title, and a message box's text) and
        /// given to the handler of its type, a message box is closed with its first button.
        /// </summary>
        void Answer(Dictionary<string, Action<Form>> handlers)
        {
            var done = new HashSet<Form>();
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !done.Contains(f)).ToList())
                {
                    done.Add(form);
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
                    seen.Add(form.GetType().Name + ":" + (text ?? form.Text));
                    if (handlers.TryGetValue(form.GetType().Name, out var handle))
                        handle(form);
                    else if (text != null)
                        All(form).OfType<Button>().First().PerformClick();
                }
            };
            timer.Start();
        }

        static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // Mono's bindings do not listen to the view model's PropertyChanged, so the button reads its bound Enabled again first.
        static void ClickText(Form form, string text) => All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        static void Click(Form form, string name)
        {
            var button = (Button)All(form).First(c => c.Name == name);
            foreach (Binding binding in button.DataBindings)
                binding.ReadValue();
            button.PerformClick();
        }

        [Fact]
        public void VoidFromThePaymentWindowChecksTheReceiptAndOffersTheAdjustmentTypes()
        {
            var offered = new List<string>();
            Answer(new Dictionary<string, Action<Form>>
            {
                ["ReceiptDetailView"] = f =>
                {
                    // The user sees the split and the adjustment types, and cancels (the processor leg: see the README).
                    offered.AddRange(All(f).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>()).Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))));
                    Click(f, "cancelButton");
                }
            });
            // The mistake its check catches: the receipt's payments no longer add up to its amount (none is linked).
            Assert.Equal(ViewReceiptResult.Cancel, ReceiptDetailController.Factory.Make().Execute(CreditCardTransactionType.Payment, Receipt(false)));
            Assert.Contains(seen, s => s.Contains("This void cannot be processed because the amount specified for the void differs"));

            Sql($"DELETE FROM admin.creditcardreceipt WHERE patientid = {Guar}");
            Assert.NotEqual(ViewReceiptResult.Adjustment, ReceiptDetailController.Factory.Make().Execute(CreditCardTransactionType.Payment, Receipt(true)));
            Assert.Contains("ReceiptDetailView:Void Credit Card Payment", seen);
            Assert.Contains(offered, o => o.Contains("T940|25.00"));
        }

        [Fact]
        public void ReprintShowsTheStoredReceiptAndAMissingOneIsReported()
        {
            string preview = null;
            Answer(new Dictionary<string, Action<Form>>
            {
                ["ReprintReceiptView"] = f =>
                {
                    preview = All(f).OfType<TextBox>().First().Text;
                    ClickText(f, "Cancel");
                }
            });
            // The mistake it reports: a receipt that is not stored.
            ReprintReceiptController.Factory.Make().Execute(new DorroRixDataId { PatientId = Guar, ReceiptId = 940699 });
            Assert.Equal(new[] { "MessageBoxForm:An error occurred printing credit card receipt" }, seen);

            ReprintReceiptController.Factory.Make().Execute(Receipt(false));
            Assert.Contains("Patient NameCardholder, Cass", preview);
            Assert.Contains("CardVISA ************1111", preview);
            Assert.Contains("Amount$25.00", preview);
        }

        [Fact]
        public void CreditCardManagerListsTheGuarantorsSavedCards()
        {
            Sql($"INSERT INTO admin.creditcardtokens (creditcardtokenid, guarid, lastfour, token, cardtype, expirationdate, consentid, createdate) VALUES ({CardId}, {Guar}, '4242', 'TK940', 1, '2029-07-01', 0, current_date)");
            var cards = new List<string>();
            Answer(new Dictionary<string, Action<Form>>
            {
                ["CreditCardManagerView"] = f =>
                {
                    cards.AddRange(All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
                    ClickText(f, "Close");
                }
            });
            CreditCardManagerController.Factory.Make().Execute(new DorroRixDataId { PatientId = Guar });
            Assert.Equal(new[] { "************4242|AmericanExpress|07/2029|Active" }, cards);
            Assert.Equal(new[] { "CreditCardManagerView:Saved Credit Cards - Family of Cardholder, Cass" }, seen);
        }

        [Fact]
        public void HeadOfHouseChangeWarnsOfTheFormerGuarantorsSavedCards()
        {
            Sql($"INSERT INTO admin.creditcardtokens (creditcardtokenid, guarid, lastfour, token, cardtype, expirationdate, consentid, createdate) VALUES ({CardId}, {Guar}, '4242', 'TK940', 1, '2029-07-01', 0, current_date)");
            string warning = null;
            Answer(new Dictionary<string, Action<Form>> { ["HeadOfHouseChangeWarningDlg"] = f => { warning = All(f).OfType<Label>().First().Text; ClickText(f, "OK"); } });
            var controller = Rallato.Controls.HeadOfHouseChange.ShowHeadOfHouseChangeController.Factory.Make();
            Assert.False(controller.Execute(Guar, Guar));
            Assert.True(controller.Execute(Guar, NewGuar));
            Assert.Equal(new[] { "HeadOfHouseChangeWarningDlg:Head of Household Change" }, seen);
            Assert.Contains("0 payment agreement(s) and 1 saved card(s) stay with Cardholder, Cass and are not moved to Cardholder, Nell", warning);
        }
    
        [Fact]
        public void DueAgreementsAreCheckedBeforeTheyAreCharged()
        {
            var outcome = new List<string>();
            Answer(new Dictionary<string, Action<Form>>
            {
                ["PaymentAgreementsWithCreditCardsToProcess"] = f =>
                {
                    Click(f, "processButton");
                    // The run is over when the window offers to close; each agreement's outcome is then in its row.
                    var poll = new Timer { Interval = 100 };
                    int ticks = 0;
                    poll.Tick += (s, e) =>
                    {
                        if (!All(f).First(c => c.Name == "cancelButton").Visible && ++ticks < 300)
                            return;
                        poll.Dispose();
                        outcome.AddRange(All(f).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.SubItems[i.SubItems.Count - 1].Text));
                        f.Close();
                    };
                    poll.Start();
                }
            });
            var agreements = new List<Pelnero.Common.Entities.PaymentAgreementToProcess>
            {
                new Pelnero.Common.Entities.PaymentAgreementToProcess { AgreementId = 940631, Guarid = Guar, Name_LFM = "Cardholder, Cass", CardType = (int)CreditCardType.Visa, LastFour = "4242", Expiration = new DateTime(2029, 7, 1), DueDate = DateTime.Today, PaymentAmount = 25m, AmountToCharge = 25m, Token = "TK940" },
                // The mistake it checks: the card was removed from the account, so nothing is sent.
                new Pelnero.Common.Entities.PaymentAgreementToProcess { AgreementId = 940632, Guarid = NewGuar, Name_LFM = "Cardholder, Nell", CardType = (int)CreditCardType.Visa, LastFour = "1111", Expiration = new DateTime(2029, 1, 1), DueDate = DateTime.Today, PaymentAmount = 30m, AmountToCharge = 30m, Token = "" },
            };
            var statuses = Pelnero.DorroRix.Core.PaymentAgreements.ShowCreditCardPaymentAgreementsToProcessController.Factory.Make().Execute(agreements);

            // The first stops at 144's check of the payment against the guarantor's account (no payment type or balance
            // set up for it here), before the processor; the second at the removed card.
            Assert.Equal(new[] { Pelnero.Common.Entities.ProcessStatus.Error, Pelnero.Common.Entities.ProcessStatus.Unsuccessful }, statuses.Select(x => x.Status).ToArray());
            Assert.Equal(new[] { "Unable to process Payment Agreement with default payment settings. Please process the Payment Agreement through the Enter Payment window.",
                "Declined. Credit card has been removed and is no longer saved for this account." }, outcome);
            Assert.Equal(new[] { "PaymentAgreementsWithCreditCardsToProcess:Process Due Amounts" }, seen);
        }
    }
}
