using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Pelnero.Common.Main;
using Rallato.AccountAPI.PaymentAgreements.Forms;
using Rallato.Controls.Welvavel;
using Rallato.POAssist.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace PaymentAgreementManager.Tests
{
    /// <summary>
    /// The Payment Agreement Manager's jobs on agreements of the practice database stand-in (db/setup.sh):
    /// the window is created as Program.Main does after IocContainer.Initialize, and its menu items are
    /// handled as a click does; the agreement window (144) is created as its Launch does.
    /// </summary>
    public class PaymentAgreementManagerTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private const int Paula = 911801, Zed = 911803, Newt = 911804;

        static PaymentAgreementManagerTests()
        {
            IocContainer.Initialize();
        }

        public PaymentAgreementManagerTests()
        {
            Clean();
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, 1, 1, 'Agreeman', 'Paula', 'T118'), (?, ?, ?, 1, 1, 'Zerobal', 'Zed', 'T118'), (?, ?, ?, 1, 1, 'Newterms', 'Nora', 'T118')",
                Paula, Paula, Paula, Zed, Zed, Zed, Newt, Newt, Newt);
            Sql("INSERT INTO admin.v_patient (patient_id, guar_id, status, last_name, first_name, provider_id, pri_provider_id, mobile_phone) VALUES (?, ?, 1, 'Agreeman', 'Paula', 'T118', 'T118', '5550118'), (?, ?, 1, 'Zerobal', 'Zed', 'T118', 'T118', NULL), (?, ?, 1, 'Newterms', 'Nora', 'T118', 'T118', NULL)",
                Paula, Paula, Zed, Zed, Newt, Newt);
            Sql("INSERT INTO admin.aging (guarid, billingtype, aging0to30, aging31to60, aging61to90, aging91plus, lastpayamt, lastinspayamt) VALUES (?, 1, 600, 300, 0, 0, 0, 0), (?, 1, 0, 0, 0, 0, 0, 0), (?, 1, 1000, 0, 0, 0, 0, 0)", Paula, Zed, Newt);
            Sql("INSERT INTO admin.pmtagree (guarid, agreementtype, agreementdate, pabalance, paymentamt, firstpaymentdate, interval, paymentcount, financecharge, latecharge, minbalancetocharge, minlatecharge, graceperiod, creditcardtokenid) VALUES " +
                "(?, 1, date_trunc('day', now()) - interval '70 days', 900, 100, date_trunc('day', now()) - interval '60 days', 0, 9, 0, 0, 0.01, 0, 0, 0), " +
                "(?, 1, date_trunc('day', now()) - interval '70 days', 0, 100, date_trunc('day', now()) - interval '60 days', 0, 1, 0, 0, 0.01, 0, 0, 0)", Paula, Zed);
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            object[] ids = { Paula, Zed, Newt };
            Sql("DELETE FROM admin.pmtagree WHERE guarid IN (?, ?, ?)", ids);
            Sql("DELETE FROM admin.aging WHERE guarid IN (?, ?, ?)", ids);
            Sql("DELETE FROM admin.fullnotes WHERE notetype = 32 AND noteid IN (?, ?, ?)", ids);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?, ?)", ids);
            Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?, ?)", ids);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, Private).GetValue(form);

        private static object Call(object form, string method, params object[] args) => form.GetType().GetMethod(method, Private).Invoke(form, args);

        private static WelvavelControl List(Form form) => Field<WelvavelControl>(form, "PaymentAgreementListWelvavelCtrl");

        private static IPaymentAgreementWithData[] Ours(Form form) =>
            List(form).Objects.Cast<IPaymentAgreementWithData>().Where(a => a.Guarid == Paula || a.Guarid == Zed).ToArray();

        private static ViewCreatePaymentAgreement AgreementWindow(int guarId) =>
            (ViewCreatePaymentAgreement)typeof(ViewCreatePaymentAgreement).GetConstructor(Private, null, new[] { typeof(PaymentAgreement) }, null)
                .Invoke(new object[] { new PaymentAgreement(guarId) });

        /// <summary>Runs a click that ends in a message box and closes the box as the user does; true when one came.</summary>
        private static bool AnswerMessageBox(Action click)
        {
            bool shown = false;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    if (box == null)
                        return;
                    shown = true;
                    box.Close();
                };
                timer.Start();
                click();
            }
            return shown;
        }

        [Fact]
        public void ListShowsTheAgreementsWithWhatIsDueSortedByNextPayment()
        {
            using (var form = new global::PaymentAgreementManager.PaymentAgreementManager())
            {
                IPaymentAgreementWithData[] rows = Ours(form);
                var paula = rows.Single(r => r.Guarid == Paula);
                Assert.Equal("Agreeman, Paula", ((PaymentAgreementWithDataRecord)paula).Name_LFM);
                Assert.Equal("555-0118", ((PaymentAgreementWithDataRecord)paula).MobilePhoneStr);
                Assert.Equal(900m, paula.RemainingBalance);
                Assert.Equal(2, paula.NumberofPaymentsMissed);
                var all = List(form).Objects.Cast<IPaymentAgreementWithData>().Select(r => r.NextPaymentDate).ToList();
                Assert.Equal(all.OrderBy(d => d), all);
            }
        }
        [Fact]
        public void HideZeroBalancesAndHideAccountTakeRowsOffTheList()
        {
            using (var form = new global::PaymentAgreementManager.PaymentAgreementManager())
            {
                Assert.Equal(2, Ours(form).Length);
                var hideZero = Field<ToolStripMenuItem>(form, "hideAgreementsWithZeroBalancesToolStripMenuItem");
                hideZero.PerformClick();
                Assert.Equal(new[] { Paula }, Ours(form).Select(r => r.Guarid));
                hideZero.PerformClick();
                Assert.Equal(2, Ours(form).Length);

                List(form).SelectedObject = Ours(form).Single(r => r.Guarid == Paula);
                Call(form, "HandleItemClick", "Hide Account");
                Assert.Equal(new[] { Zed }, Ours(form).Select(r => r.Guarid));
            }
        }

        [Fact]
        public void CopyToClipboardPutsTheShownRowsAsTabSeparatedText()
        {
            using (var form = new global::PaymentAgreementManager.PaymentAgreementManager())
            {
                Call(form, "HandleItemClick", "Copy to Clipboard");
                string[] lines = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.StartsWith("Guarantor\t", lines[0]);
                Assert.Contains(lines, l => l.StartsWith("Agreeman, Paula\t"));
            }
        }

        [Fact]
        public void PrintListPrintsTheShownRows()
        {
            using (var form = new global::PaymentAgreementManager.PaymentAgreementManager())
            {
                var printer = Field<System.Drawing.Printing.PrintDocument>(form, "listViewPrinter");
                var pages = new System.Drawing.Printing.PreviewPrintController();
                printer.PrintController = pages;
                printer.Print();
                Assert.NotEmpty(pages.GetPreviewPageInfo());
            }
        }

        [Fact]
        public void AgreementWindowShowsTheTermsAndCopiesThemToTheAgreementNote()
        {
            using (ViewCreatePaymentAgreement window = AgreementWindow(Paula))
            {
                Assert.Equal("Monthly", Field<ComboBox>(window, "IntervalCB").SelectedItem.ToString());
                Assert.Equal(900m, Field<Rallato.Controls.Core.Text.DecimalControl>(window, "TotalAgreedAmtDecimalControl").Value);
                Assert.True(AnswerMessageBox(() => Call(window, "CopyAgreementBtn_Click", window, EventArgs.Empty)));
            }
            string note = (string)Scalar("SELECT notetext FROM admin.fullnotes WHERE notetype = 32 AND noteid = ?", Paula);
            Assert.StartsWith("***COPIED***", note);
            Assert.Contains("900", note);
        }

        [Fact]
        public void NewAgreementIsWorkedOutFromBalanceAndCountAndSaved()
        {
            using (ViewCreatePaymentAgreement window = AgreementWindow(Newt))
            {
                Field<Rallato.Controls.Core.Text.DecimalControl>(window, "TotalAgreedAmtDecimalControl").Value = 1000m;
                Field<NumericUpDown>(window, "PaymentCountUpDown").Value = 4;
                Call(window, "SetPaymentAmount");
                Assert.Equal(250m, Field<Rallato.Controls.Core.Text.DecimalControl>(window, "PmtAmtDecimalControl").Value);
                Call(window, "OKBtn_Click", window, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, window.DialogResult);
            }
            Assert.Equal(250m, Convert.ToDecimal(Scalar("SELECT paymentamt FROM admin.pmtagree WHERE agreementtype = 1 AND guarid = ?", Newt)));
        }

        [Fact]
        public void NewAgreementWithoutTermsIsNotSaved()
        {
            using (ViewCreatePaymentAgreement window = AgreementWindow(Newt))
            {
                Call(window, "OKBtn_Click", window, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, window.DialogResult);
            }
            Assert.Null(Scalar("SELECT guarid FROM admin.pmtagree WHERE guarid = ?", Newt));
        }
        [Fact]
        public void NewAgreementWithFirstPaymentBeforeTheAgreementDateIsRefused()
        {
            using (ViewCreatePaymentAgreement window = AgreementWindow(Newt))
            {
                Field<Rallato.Controls.Core.Text.DecimalControl>(window, "TotalAgreedAmtDecimalControl").Value = 1000m;
                Field<NumericUpDown>(window, "PaymentCountUpDown").Value = 4;
                Call(window, "SetPaymentAmount");
                var firstPayment = Field<Rallato.Controls.RallatoDateTimePicker>(window, "FirstPmtDueDTP");
                firstPayment.Value = DateTime.Today.AddDays(-10);
                Assert.True(AnswerMessageBox(() => Call(window, "OKBtn_Click", window, EventArgs.Empty)));
                Assert.NotEqual(DialogResult.OK, window.DialogResult);
            }
            Assert.Null(Scalar("SELECT guarid FROM admin.pmtagree WHERE guarid = ?", Newt));
        }
        [Fact]
        public void EnterPaymentOpensThePaymentWindowForTheAmountDue()
        {
            using (var form = new global::PaymentAgreementManager.PaymentAgreementManager())
            {
                var paula = Ours(form).Single(r => r.Guarid == Paula);
                List(form).SelectedObject = paula;
                decimal? offered = null;
                using (var timer = new Timer { Interval = 300 })
                {
                    timer.Tick += (s, e) =>
                    {
                        Form payment = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "PaymentForm");
                        if (payment == null)
                            return;
                        offered = ((Rallato.AccountAPI.Payments.IPaymentManager)payment.GetType().GetField("_manager", Private).GetValue(payment)).GetPaymentAmount();
                        payment.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    Call(form, "HandleItemClick", "Enter Payment");
                }
                Assert.Equal(paula.AmountDue, offered);
                Assert.Equal(300m, offered);
            }
        }
    }
}
