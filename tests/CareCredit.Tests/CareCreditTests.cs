using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CareCredit;
using CareCreditAPI;
using Rallato.POAssist;
using Rallato.Persist.Core;
using Xunit;

/// <summary>
/// 007 over the practice database stand-in and the CareCredit stand-in (port 8815). The portal's
/// trust check stays in force (nothing here is signed): the portal jobs start just behind it, as
/// the public constructor goes on after the check. Mono's WebBrowser has no engine, so the page is
/// not drawn; the window stands for the patient's session until it is closed.
/// </summary>
public class CareCreditTests : IDisposable
{
    private const int PatId = 917007;
    private readonly Process service;

    public CareCreditTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "CareCreditStandIn", "carecredit_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8815") { UseShellExecute = false });
        Sql("DELETE FROM admin.options WHERE optionsection = 'CareCredit'");
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
        Sql("DELETE FROM admin.fulldef WHERE defid = 251 AND deftype IN (6, 9)");
        Thread.Sleep(1000);
    }

    public void Dispose()
    {
        service.Kill();
        service.WaitForExit();
        Sql("DELETE FROM admin.options WHERE optionsection = 'CareCredit'");
        Sql("DELETE FROM admin.patient WHERE patid = ?", PatId);
        Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", PatId);
        Sql("DELETE FROM admin.fulldef WHERE defid = 251 AND deftype IN (6, 9)");
    }

    private static void Sql(string sql, params object[] values)
    {
        using (Connection connection = Manager.GetNewConnection())
        {
            connection.ExecuteSQLNonQuery(sql, values.Select((v, i) => new Rallato.Persist.Common.SPParamTuple("@p" + i, v)).ToArray());
        }
    }

    private static void AddPatient(string state, string zip)
    {
        Sql("INSERT INTO admin.patient (patid, lastname, firstname, mi) VALUES (?, ?, ?, ?)", PatId, "O'Brien-Smith", "Ann", "Q");
        Sql("INSERT INTO admin.v_patient (patient_id, address_line1, address_line2, city, state, zipcode, birth_date, email, home_phone, mobile_phone) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
            PatId, "12 Main St.", "Apt #4", "Boise", state, zip, new DateTime(1980, 4, 5), "ann@example.org", "(208) 555-0101", "208 FLO WERS");
    }

    private static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>Runs the call; each tick hands the open windows to the action (which closes them); gives their titles.</summary>
    private static List<string> WithWindows(Action call, Action<Form> onWindow = null)
    {
        var titles = new List<string>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 400 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    titles.Add(form.Text);
                    if (onWindow != null) onWindow(form); else form.Close();
                }
            };
            timer.Start();
            call();
        }
        return titles;
    }

    /// <summary>The portal window as the public constructor makes it once the trust check has passed.</summary>
    private static LaunchCareCreditSite BehindTrustCheck(LandingPage landingPage)
    {
        var site = (LaunchCareCreditSite)typeof(LaunchCareCreditSite).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null)
            .Invoke(new object[] { "about:blank" });
        typeof(CareCreditController).GetField("_secure", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        var authInfo = (AuthenticationInfo)typeof(LaunchCareCreditSite).GetMethod("GetAuthenticationInfo", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        typeof(LaunchCareCreditSite).GetField("controller", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(site, new CareCreditController(authInfo));
        site.FormClosed += (FormClosedEventHandler)Delegate.CreateDelegate(typeof(FormClosedEventHandler), site, "FormClosedHandler");
        typeof(LaunchCareCreditSite).GetField("landingPage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(site, landingPage);
        Assert.True(WinInetHelper.SupressCookiePersist());
        site.SecurityIsValid = true;
        return site;
    }

    private static void Credentials()
    {
        CareCreditHelper.SaveValueToOptionsTable("CLIENT_ID", "practice-1015");
        CareCreditHelper.SaveValueToOptionsTable("CLIENT_SECRET", "s3cret");
        CareCreditHelper.SaveValueToOptionsTable(CareCreditHelper.MID, "1234567890123456");
    }

    [Fact]
    public void PortalStopsAtTheTrustCheck()
    {
        Credentials();
        var titles = WithWindows(() => LaunchCareCreditSite.SetupForm(0));
        Assert.Equal(new[] { "Security Error" }, titles);
    }

    [Fact]
    public void PrefillTakesThePatientsCleanedData()
    {
        AddPatient("ID", "83702-1234");
        CareCreditHelper.SaveValueToOptionsTable(CareCreditHelper.MID, "1234567890123456");
        PrefillData prefill = CareCreditHelper.PreparePrefillRecord(new Patient(PatId), LandingPage.Transaction, 99.5);
        Assert.Equal("1234567890123456", prefill.MerchantNumber);
        Assert.Equal("OBrienSmith", prefill.ClientLName);
        Assert.Equal("12 Main St.", prefill.MailingAddress1);
        Assert.Equal("Apt #4", prefill.AptNumber);
        Assert.Equal("83702-1234", prefill.Zipcode);
        Assert.Equal("ID", prefill.State);
        Assert.Equal("1980-04-05", prefill.DateOfBirth);
        Assert.Equal("ann@example.org", prefill.EMail);
        Assert.Equal("2085550101", prefill.HomePhone);
        Assert.Equal("2083569377", prefill.CellPhone);
        Assert.Equal(99.5, prefill.PurchaseAmount);
        Assert.Null(prefill.RefundAmount);

        // A state that is not two letters and a zip with letters are left blank; a return carries the refund amount.
        Sql("UPDATE admin.v_patient SET state = ?, zipcode = ? WHERE patient_id = ?", "I", "8370A", PatId);
        prefill = CareCreditHelper.PreparePrefillRecord(new Patient(PatId), LandingPage.Return, 40);
        Assert.Null(prefill.State);
        Assert.Null(prefill.Zipcode);
        Assert.Equal(40, prefill.RefundAmount);
        Assert.Null(prefill.PurchaseAmount);
    }

    [Fact]
    public void PaymentIsValidatedByTheFinancingResult()
    {
        AddPatient("ID", "83702");
        Credentials();
        var site = BehindTrustCheck(LandingPage.Purchase);
        TransactionDetails details = null;
        bool approved = false;
        WithWindows(() => approved = site.ValidatePaymentWithCareCredit(PatId, 250.5, out details), form =>
        {
            // The patient finishes the financing on the page (the stand-in is told by this test), then the window closes.
            var controller = Field<CareCreditController>(site, "controller");
            string referenceId = controller.GetPrefillLogString().Split('"').SkipWhile(s => s != "referenceId").ElementAt(2);
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.UploadString("http://127.0.0.1:8815/standin/decision", "{\"referenceId\":\"" + referenceId + "\",\"transactionStatus\":\"Approved\"}");
            }
            form.Close();
        });
        Assert.True(approved);
        Assert.Equal("PURCHASE", details.TransactionType);
        Assert.Equal(250.5, details.PurchaseAmt);

        // Without the patient's approval there is no financing.
        site = BehindTrustCheck(LandingPage.Refund);
        WithWindows(() => approved = site.ValidatePaymentWithCareCredit(PatId, 80, out details));
        Assert.False(approved);
        Assert.Null(details);
    }

    [Fact]
    public void PaymentWithoutMerchantIdShowsHowToEnroll()
    {
        CareCreditHelper.SaveValueToOptionsTable("CLIENT_ID", "practice-1015");
        var site = BehindTrustCheck(LandingPage.Purchase);
        TransactionDetails details = null;
        bool approved = true;
        var titles = WithWindows(() => approved = site.ValidatePaymentWithCareCredit(PatId, 10, out details));
        Assert.False(approved);
        Assert.Contains("CareCredit", titles);
    }

    [Fact]
    public void MerchantIdMustHaveSixteenDigits()
    {
        var form = new CareCreditPracticeSetupForm();
        var box = Field<TextBox>(form, "MidTextBox");
        var ok = Field<Button>(form, "OkButton");
        int step = 0;
        var titles = new List<string>();
        WithWindows(() => form.ShowDialog(), window =>
        {
            if (window != form) { titles.Add(window.Text); window.Close(); return; }
            if (step++ == 0) { box.Text = "12345"; form.BeginInvoke((Action)(() => ok.PerformClick())); }
            else if (step == 3) { box.Text = "1234567890123456"; form.BeginInvoke((Action)(() => ok.PerformClick())); }
        });
        Assert.Equal(new[] { "Pelnero Dental Systems" }, titles.Distinct());
        Assert.True(CareCreditHelper.IsMidInDatabase());
        Assert.Equal("1234567890123456", CareCreditHelper.GetValuesFromOptionsTable(CareCreditHelper.MID));
    }

    [Fact]
    public void PastedMerchantIdWithLettersIsCleared()
    {
        var box = Field<TextBox>(new CareCreditPracticeSetupForm(), "MidTextBox");
        box.Text = "12345678901234AB";
        Assert.Equal("", box.Text);
    }

    [Fact]
    public void OptionsStoreTheChosenTypes()
    {
        Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (?, ?, ?), (?, ?, ?)", 6, 251, "CareCredit", 9, 251, "CareCredit Refund");
        CareCreditHelper.SaveValueToOptionsTable(CareCreditHelper.PaymentType, "3");
        var form = new CareCreditSetupForm();
        WithWindows(() => form.ShowDialog(), window =>
        {
            foreach (ComboBox combo in window.Controls.OfType<ComboBox>())
                combo.SelectedItem = combo.Items.Cast<Rallato.PORep.FullDefRecord>().First(d => d.Defid == 251);
            window.BeginInvoke((Action)(() => ((Button)window.AcceptButton).PerformClick()));
        });
        Assert.Equal("251", CareCreditHelper.GetValuesFromOptionsTable(CareCreditHelper.PaymentType));
        Assert.Equal("251", CareCreditHelper.GetValuesFromOptionsTable(CareCreditHelper.AdjustmentType));
    }
}
