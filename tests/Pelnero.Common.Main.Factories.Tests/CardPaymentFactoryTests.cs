using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Brivino.Pos.Core.CreditCardManager;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Reprint;
using Brivino.Pos.Entities;
using Pelnero.DorroRix.DataAccess;
using Rallato.Common;
using Rallato.Persist.Common;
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
        const int Guar = 940601, NewGuar = 940602, Payer = 940603, PaymentId = 940611, CardId = 940621, Port = 47843, Lane = 9406;
        const byte PayType = 177;
        static readonly string Config = Path.Combine(Environment.CurrentDirectory, "CardPaymentFactoryTests", "triPOS.config");
        readonly PaymentStandIn standIn = new PaymentStandIn(Port);
        readonly List<string> seen = new List<string>();
        readonly Timer timer = new Timer { Interval = 200 };
        readonly List<Tuple<string, string, object>> kept = new List<Tuple<string, string, object>>();

        public CardPaymentFactoryTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Config));
            File.WriteAllText(Config, $"<tripos><developerKey>k</developerKey><developerSecret>s</developerSecret><port>{Port}</port></tripos>");
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, 1, 1, 'Cardholder', 'Cass', 'T940'), (?, ?, ?, 1, 1, 'Cardholder', 'Nell', 'T940'), (?, ?, ?, 1, 1, 'Payer', 'Pia', 'T940')",
                Guar, Guar, Guar, NewGuar, NewGuar, Guar, Payer, Payer, Payer);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id) VALUES (?, ?, 1, 'Payer', 'Pia', 'T940', 'T940')", Payer, Payer);
            Sql("INSERT INTO admin.aging (guarid, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 100, 0, 0, 0, 0, 0)", Payer);
            Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments, paymentsytd, paymentsadj, paymentsadjytd, chargesadj, chargesadjytd, rec0, rec30, rec60, rec90, currentcreditbalance, payplan) VALUES (0, 0, 0, 'T940', 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0)");
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (6, ?, 'Pelnero Pay Card')", PayType);
            IocContainer.Initialize();
        }

        public void Dispose()
        {
            timer.Dispose();
            standIn.Dispose();
            foreach (var option in kept)
            {
                Sql("DELETE FROM admin.options WHERE optionsection = ? AND optionkey = ?", option.Item1, option.Item2);
                if (option.Item3 is string old)
                    Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES (?, ?, ?)", option.Item1, option.Item2, old);
            }
            Clean();
        }

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.creditcardreceiptlink WHERE procedurelinkid = ?", PaymentId);
            Sql("DELETE FROM admin.creditcardreceiptlink WHERE receiptid IN (SELECT creditcardreceiptid FROM admin.creditcardreceipt WHERE patientid IN (?, ?))", Guar, Payer);
            Sql("DELETE FROM admin.creditcardreceipt WHERE patientid IN (?, ?)", Guar, Payer);
            Sql("DELETE FROM admin.signedconsent WHERE signedconsentid IN (SELECT consentid FROM admin.creditcardtokens WHERE guarid = ?)", Payer);
            Sql("DELETE FROM admin.creditcardtokens WHERE guarid = ?", Payer);
            Sql("DELETE FROM admin.consent WHERE consentformid = 940660");
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Payer);
            Sql("DELETE FROM admin.totals WHERE provid = 'T940'");
            Sql("DELETE FROM admin.fulldef WHERE deftype = 6 AND defid = ?", PayType);
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", Payer);
            Sql("DELETE FROM admin.fullproclog WHERE guarid IN (?, ?)", Guar, Payer);
            Sql("DELETE FROM admin.creditcardtokens WHERE creditcardtokenid = ?", CardId);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?, ?)", Guar, NewGuar, Payer);
        }

        static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        /// <summary>Sets an office setting as its settings window keeps it; the office's own value is put back at the end.</summary>
        void Option(string section, string key, string value)
        {
            if (!kept.Any(k => k.Item1 == section && k.Item2 == key))
                kept.Add(Tuple.Create(section, key, Scalar("SELECT optionvalue FROM admin.options WHERE optionsection = ? AND optionkey = ?", section, key)));
            Sql("DELETE FROM admin.options WHERE optionsection = ? AND optionkey = ?", section, key);
            Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES (?, ?, ?)", section, key, value);
        }

        static string Post(string path, string body) => new WebClient().UploadString($"http://127.0.0.1:{Port}/{path}", body);

        static object Member(object o, string name, params object[] args)
        {
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var method = o.GetType().GetMethod(name, flags);
            return method != null ? method.Invoke(o, args) : o.GetType().GetField(name, flags).GetValue(o);
        }

        static string Texts(Form form) => string.Join(" / ", All(form).Where(c => c.Visible && (c is Label || c is TextBoxBase) && c.Text != "").Select(c => c.Text));

        /// <summary>144's payment window for the guarantor's account, as 118's Enter Payment opens it for an amount due.</summary>
        static void PaymentWindow(decimal amount) => Rallato.AccountAPI.Payment.Standard_and_Split.Business.PaymentController.LaunchForNewFromPaymentAgreement(Payer, amount);

        /// <summary>A card payment of 25.00 as the payment window leaves it: its receipt, and the ledger payment linked to it when linked.</summary>
        static DorroRixDataId Receipt(bool linked)
        {
            var id = new DorroRixDataId { PatientId = Guar };
            var receipt = new CreditCardReceipt(PosProvider.Worldpay) { Amount = 25m, TransactionType = CreditCardTransactionType.Payment, CardType = CreditCardType.Visa, LastFour = "1111", TransactionNumber = "TX940", OrderId = "940", TransactionDateTime = DateTime.Now };
            receipt.AddValue(ReceiptTypes.TransactionId, "TX940");
            new CreditCardReceiptDao().Create(receipt, id);
            if (linked)
            {
                Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, amt, proclogclass, chartstatus, procdate, createdate, provid, isdorrorix) VALUES (?, ?, ?, -25, 1, 90, current_date, current_date, 'T940', true)", PaymentId, Guar, Guar);
                Sql("INSERT INTO admin.creditcardreceiptlink (procedurelinkid, receiptid) VALUES (?, ?)", PaymentId, id.ReceiptId);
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

            Sql("DELETE FROM admin.creditcardreceipt WHERE patientid = ?", Guar);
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
            Assert.DoesNotContain("-->", preview);
        }

        [Fact]
        public void CreditCardManagerListsTheGuarantorsSavedCards()
        {
            Sql("INSERT INTO admin.creditcardtokens (creditcardtokenid, guarid, lastfour, token, cardtype, expirationdate, consentid, createdate) VALUES (?, ?, '4242', 'TK940', 1, '2029-07-01', 0, current_date)", CardId, Guar);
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
            Assert.Equal(new[] { "CreditCardManagerView:Saved Credit Cards - Family of Cardholder, Cass " }, seen);
        }

        [Fact]
        public void HeadOfHouseChangeWarnsOfTheFormerGuarantorsSavedCards()
        {
            Sql("INSERT INTO admin.creditcardtokens (creditcardtokenid, guarid, lastfour, token, cardtype, expirationdate, consentid, createdate) VALUES (?, ?, '4242', 'TK940', 1, '2029-07-01', 0, current_date)", CardId, Guar);
            string warning = null;
            Answer(new Dictionary<string, Action<Form>> { ["HeadOfHouseChangeWarningDlg"] = f => { warning = All(f).OfType<Label>().First().Text; ClickText(f, "OK"); } });
            var controller = Rallato.Controls.HeadOfHouseChange.ShowHeadOfHouseChangeController.Factory.Make();
            Assert.False(controller.Execute(Guar, Guar));
            Assert.True(controller.Execute(Guar, NewGuar));
            Assert.Equal(new[] { "HeadOfHouseChangeWarningDlg:Head of Household Change" }, seen);
            Assert.Contains("0 payment agreement(s) and 1 saved card(s) stay with Cardholder, Cass  and are not moved to Cardholder, Nell ", warning);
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

            // The first passes 144's check of the payment against the guarantor's account and stops at the agreements'
            // payment type (none set up here), before the processor; the second at the removed card.
            Assert.Equal(new[] { Pelnero.Common.Entities.ProcessStatus.Error, Pelnero.Common.Entities.ProcessStatus.Unsuccessful }, statuses.Select(x => x.Status).ToArray());
            Assert.Equal(new[] { $"Payment type has not been selected in {BrivinoProductFactory.ApplicationName} Setup. ",
                "Declined. Credit card has been removed and is no longer saved for this account." }, outcome);
            Assert.Equal(new[] { "PaymentAgreementsWithCreditCardsToProcess:Process Due Amounts" }, seen);
        }

        [Fact]
        public void CardPaymentFromThePaymentWindowStopsAtTheTriPosServiceCheck()
        {
            bool? zeroCanBeCharged = null;
            Action<Form> atPayment = f => zeroCanBeCharged = ((Control)Member(f, "_processCardBtn")).Enabled;
            Answer(new Dictionary<string, Action<Form>>
            {
                ["PaymentForm"] = f => f.BeginInvoke((Action)(() => { atPayment(f); f.DialogResult = DialogResult.Cancel; }))
            });
            // The mistake its check catches: a $0 card payment (Process Card stays disabled).
            PaymentWindow(0m);
            Assert.False(zeroCanBeCharged);

            // Process Card (offered while DorroRix is activated): the device status window shows while the sale asks
            // the local triPOS, a Windows service that Mono's ServiceController cannot query: triPOS's own message.
            atPayment = f => Member(f, "ProcessNewCreditCardPayment");
            PaymentWindow(25m);
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:Unable to communicate with triPOS."));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT count(*) FROM admin.fullproclog WHERE guarid = ?", Payer)));
        }

        [Fact]
        public void SavedCardPurchaseFromThePaymentWindowPostsTheApprovedPayment()
        {
            // A card saved earlier: its payment account at the processor.
            string token = System.Xml.Linq.XElement.Parse(Post("", "<PaymentAccountCreateWithTransID xmlns=\"https://transaction.elementexpress.com\"><TransactionID>77</TransactionID></PaymentAccountCreateWithTransID>"))
                .Descendants().First(x => x.Name.LocalName == "PaymentAccountID").Value;
            string receipt = null;
            Answer(new Dictionary<string, Action<Form>>
            {
                ["PaymentForm"] = f => f.BeginInvoke((Action)(() =>
                {
                    var manager = Member(f, "_manager");
                    manager.GetType().GetProperty("PaymentType").SetValue(manager, (short)PayType);
                    var card = new ToolStripMenuItem { Tag = new CreditCardTokenData { CardType = CreditCardType.Visa, LastFour = "4242", Token = token } };
                    Member(f, "savedCardsContextMenuStrip_ItemClicked", f, new ToolStripItemClickedEventArgs(card));
                    if (f.Visible)
                        f.DialogResult = DialogResult.Cancel;
                })),
                ["CreditCardTransactionReceiptView"] = f => { receipt = Texts(f); ClickText(f, "Close"); }
            });
            // The mistake its check catches: no payment type chosen for card payments in the Pelnero Pay settings.
            Option("DorroRixGlobalSettings", "DorroRix", "{\"PaymentAgreementPaymentType\":-1}");
            PaymentWindow(25m);
            // (The product's name in it is the last one the host set: the billing statements set theirs.)
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:Payment type has not been selected in "));
            Assert.Null(receipt);

            Option("DorroRixGlobalSettings", "DorroRix", $"{{\"PaymentAgreementPaymentType\":{PayType}}}");
            standIn.Approve = true;
            PaymentWindow(25m);
            Assert.Contains("Approved", receipt);
            Assert.Equal(-25m, Convert.ToDecimal(Scalar("SELECT p.amt FROM admin.fullproclog p JOIN admin.creditcardreceiptlink l ON l.procedurelinkid = p.procid JOIN admin.creditcardreceipt r ON r.creditcardreceiptid = l.receiptid WHERE p.guarid = ? AND p.isdorrorix AND r.lastfour = '4242'", Payer)));
        }

        [Fact]
        public void IndependentRefundFromTheLedgerStopsAtTheTriPosServiceCheck()
        {
            Answer(new Dictionary<string, Action<Form>>());
            // As 278's DorroRixProcessRefund hands on the native adjustment record.
            var adjustment = new Adjustment { Amount = 15m, PatientId = Payer, GuarantorId = Payer, IsDorroRix = true, ProviderId = "T940", AdjustmentTypeId = 1 };
            Assert.Equal(DorroRix.DorroRixTransactionResult.Error, DorroRix.ProcessRefund(false, Payer, "Pia Payer", adjustment));
            Assert.Contains(seen, s => s.StartsWith("MessageBoxForm:Unable to communicate with triPOS."));
        }

        [Fact]
        public void CardSavedWithConsentIsListedAndItsConsentShownInTheCardManager()
        {
            Sql("INSERT INTO admin.consent (consentformid, consenttype, active, name, consenttext, version) VALUES (940660, 2, true, 'Card on file', 'I authorize the practice to charge my card on file.', 1)");
            Option("PaymentMerchantCredentials", "DorroRix", "{\"AccountId\":\"1049940\",\"AcceptorId\":\"3928907\",\"AccountToken\":\"TK940\"}");
            // The approved sale whose card the receipt window's Save Card keeps (its transaction is handed on).
            Post("api/v1/configuration/lanes/serial", $"{{\"laneId\":{Lane},\"driver\":\"IngenicoRba\"}}");
            standIn.PresentCard(Lane, "4111111111111111", 7, 29);
            standIn.Approve = true;
            string transaction = (string)Newtonsoft.Json.Linq.JObject.Parse(Post("api/v1/sale", $"{{\"laneId\":{Lane},\"transactionAmount\":\"25.00\"}}"))["transactionId"];
            string consentButton = "Cancel", consent = null;
            var cards = new List<string>();
            Answer(new Dictionary<string, Action<Form>>
            {
                ["CreditCardConsentForm"] = f => ClickText(f, consentButton),
                ["CreditCardManagerView"] = f => f.BeginInvoke((Action)(() =>
                {
                    var grid = All(f).OfType<DataGridView>().Single();
                    cards.AddRange(grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
                    grid.CurrentCell = grid.Rows[0].Cells[0];
                    ClickText(f, "View Consent");
                    ClickText(f, "Close");
                })),
                ["SignedConsentForm"] = f => { consent = Texts(f); f.Close(); }
            });
            var request = new TokenizeTransactionRequest { OrderId = "940", TransactionId = transaction, LastFour = "1111", CardType = CreditCardType.Visa, PatientData = new PatientData { PatientId = Payer, GuarantorId = Payer, PatientName = "Pia Payer", GuarantorName = "Pia Payer" } };
            var tokenize = Brivino.Pos.Core.TokenizeCreditCard.TokenizeCreditCardController.Factory;
            // The mistake it checks: the cardholder's consent is cancelled, so nothing is saved.
            Assert.False(tokenize.Make().Execute(new DorroRixDataId { PatientId = Payer }, request).IsSuccessful);
            consentButton = "OK";
            Assert.True(tokenize.Make().Execute(new DorroRixDataId { PatientId = Payer }, request).IsSuccessful);

            DorroRix.LaunchCreditCardManager(Payer);
            Assert.Equal(new[] { "************1111|Unknown|07/2029|Active" }, cards);
            Assert.Contains("I authorize the practice to charge my card on file.", consent);
        }

        [Fact]
        public void WebSyncPaymentIsPostedToTheLedgerWithItsReceipt()
        {
            var receipt = new CreditCardReceipt(PosProvider.Worldpay) { Amount = 30m, TransactionType = CreditCardTransactionType.Payment, CardType = CreditCardType.Visa, LastFour = "4444", TransactionNumber = "WS940", TransactionDateTime = DateTime.Now };
            var payer = new PatientData { PatientId = Payer, GuarantorId = Payer, PatientName = "Pia Payer", GuarantorName = "Pia Payer" };
            var post = Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment.PostOnlinePaymentController.Factory;
            // The mistake its check catches: no payment type set up for online payments, so nothing is written.
            Option("OnlinePaymentSettings", "Data", "{\"SelectedPaymentDefinitionTypeId\":0}");
            Assert.False(post.Make().Execute(receipt, payer, "T940", SourceFieldType.Pelnero, "", "", "Paid online").Status);

            Option("OnlinePaymentSettings", "Data", $"{{\"SelectedPaymentDefinitionTypeId\":{PayType}}}");
            var posted = post.Make().Execute(receipt, payer, "T940", SourceFieldType.Pelnero, "", "", "Paid online");
            Assert.True(posted.Status);
            Assert.Equal("-30.0000 4444", Scalar("SELECT p.amt || ' ' || r.lastfour FROM admin.fullproclog p JOIN admin.creditcardreceiptlink l ON l.procedurelinkid = p.procid JOIN admin.creditcardreceipt r ON r.creditcardreceiptid = l.receiptid WHERE p.procid = ? AND p.isdorrorix", posted.PaymentRecordId));
        }
    }
}
