using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CareCreditAPI;
using Xunit;

/// <summary>
/// 179's controller against the CareCredit stand-in (stubs/CareCreditStandIn, port 8814). The caller
/// trust check stays in force (nothing here is signed): the other jobs start just behind it.
/// </summary>
public class ControllerTests : IDisposable
{
    private readonly Process service;

    public ControllerTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "CareCreditStandIn", "carecredit_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 8814") { UseShellExecute = false });
        Thread.Sleep(1000);
    }

    public void Dispose()
    {
        service.Kill();
        service.WaitForExit();
    }

    private static void SetSecure(bool secure)
    {
        typeof(CareCreditController).GetField("_secure", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, secure);
    }

    /// <summary>A controller from just behind the trust check, with the practice's credentials.</summary>
    private static CareCreditController Behind(string secret = "s3cret")
    {
        SetSecure(true);
        return new CareCreditController(new AuthenticationInfo { GrantType = "client_credentials", Scope = "default", ClientId = "practice-1015", ClientSecret = secret });
    }

    private static CareCreditController Prefilled(PrefillData data)
    {
        var controller = Behind();
        OAuthResponse token = null;
        controller.ResetOAuthToken(ref token);
        Assert.True(controller.PrefillService(data));
        return controller;
    }

    private static string ReferenceId(CareCreditController controller)
    {
        return controller.GetPrefillLogString().Split('"').SkipWhile(s => s != "referenceId").ElementAt(2);
    }

    private static List<string> ClosingMessageBoxes(Action call)
    {
        var texts = new List<string>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    texts.Add(form.Text);
                    form.Close();
                }
            };
            timer.Start();
            call();
        }
        return texts;
    }

    [Fact]
    public void UnsignedHostIsNotTrustedAndGetsAnEmptyController()
    {
        SetSecure(false);
        Assert.False(CareCreditController.SecurityCheck());
        var controller = new CareCreditController(new AuthenticationInfo { ClientId = "practice-1015", InTestMode = true });
        Assert.False(controller.SecurityIsValid);
        Assert.False(controller.InTestMode);
    }

    [Fact]
    public void TokenIsRequestedOnlyWhenNoneOrExpiredAndRefusedWithoutSecret()
    {
        var controller = Behind();
        OAuthResponse token = null;
        Assert.True(controller.ResetOAuthToken(ref token));
        Assert.False(string.IsNullOrEmpty(token.AccessToken));
        Assert.Equal(3600, token.ExpiresIn);

        var kept = new OAuthResponse { AccessToken = "kept", ExpiresIn = 0 };
        Assert.False(controller.ResetOAuthToken(ref kept));
        Assert.Equal("kept", kept.AccessToken);

        var expired = new OAuthResponse { AccessToken = "old", ExpiresIn = -1 };
        Assert.True(controller.ResetOAuthToken(ref expired));
        Assert.NotEqual("old", expired.AccessToken);

        var refused = Behind(secret: "");
        OAuthResponse none = null;
        refused.ResetOAuthToken(ref none);
        Assert.Null(none);
        Assert.Contains("invalid_client", refused.GetOAuthLogString());
        Assert.DoesNotContain("s3cret", controller.GetOAuthLogString());
    }

    [Fact]
    public void PrefillAndLoginGiveTheApplicationPageAddress()
    {
        var controller = Prefilled(new PrefillData { MerchantNumber = "1234567890123456", ClientFName = "Ann", ClientLName = "Lee", PurchaseAmount = 120.25 });
        controller.Authenticate();
        Uri page = controller.GetCareCreditUri();
        Assert.Equal("127.0.0.1:8814", page.Authority);
        Assert.Equal("/ccpage/home", page.AbsolutePath);
        Assert.Contains("&rfID=" + ReferenceId(controller), page.Query);
        Assert.Contains("\"purchaseAmount\":120.25", controller.GetPrefillLogString());
    }

    [Fact]
    public void RefusedPrefillIsReportedAndFails()
    {
        var controller = Behind();
        OAuthResponse token = null;
        controller.ResetOAuthToken(ref token);
        bool accepted = true;
        var boxes = ClosingMessageBoxes(() => accepted = controller.PrefillService(new PrefillData { MerchantNumber = "1234567890123456", ClientLName = "O'Brien" }));
        Assert.False(accepted);
        Assert.Contains("Pelnero Dental Systems", boxes);
        Assert.Contains("Invalid input", controller.GetPrefillLogString());

        // A token the service no longer knows.
        var unauthorized = Behind();
        var stale = new OAuthResponse { AccessToken = "stale", TokenType = "Bearer", ExpiresIn = 100 };
        unauthorized.ResetOAuthToken(ref stale);
        boxes = ClosingMessageBoxes(() => accepted = unauthorized.PrefillService(new PrefillData { MerchantNumber = "1234567890123456" }));
        Assert.False(accepted);
        Assert.Contains("Unauthorized", unauthorized.GetPrefillLogString());
    }

    [Fact]
    public void UnreachableServiceGivesNoTokenAndAReportedFailedPrefill()
    {
        // Nothing listens there, so the calls end without any HTTP response.
        Environment.SetEnvironmentVariable("CareCreditTestServiceUrl", "http://127.0.0.1:9");
        try
        {
            var controller = Behind();
            controller.InTestMode = true;
            OAuthResponse none = null;
            Assert.True(controller.ResetOAuthToken(ref none));
            Assert.Null(none);

            var token = new OAuthResponse { AccessToken = "kept", TokenType = "Bearer", ExpiresIn = 100 };
            controller.ResetOAuthToken(ref token);
            bool accepted = true;
            var boxes = ClosingMessageBoxes(() => accepted = controller.PrefillService(new PrefillData { MerchantNumber = "1234567890123456" }));
            Assert.False(accepted);
            Assert.Contains("Pelnero Dental Systems", boxes);
        }
        finally
        {
            Environment.SetEnvironmentVariable("CareCreditTestServiceUrl", null);
        }
    }

    [Fact]
    public void PullbackGivesNoFinancingUntilThePatientFinishes()
    {
        var controller = Prefilled(new PrefillData { MerchantNumber = "1234567890123456", PurchaseAmount = 310.5 });
        string referenceId = ReferenceId(controller);
        controller.CareCreditClosureHandler(null, null);
        Assert.False(controller.GetCareCreditResponse().TransactionExecuted());
        Assert.Equal(0.0, controller.PurchaseAmt);

        // The patient's financing is approved on the page (the stand-in is told so by this test).
        using (var client = new WebClient())
        {
            client.Headers[HttpRequestHeader.ContentType] = "application/json";
            client.UploadString("http://127.0.0.1:8814/standin/decision", "{\"referenceId\":\"" + referenceId + "\",\"transactionStatus\":\"Approved\",\"promoCode\":\"12M\"}");
        }
        controller.CareCreditClosureHandler(null, null);
        TransactionDetails details = controller.GetCareCreditResponse().TransactionDetails.Single();
        Assert.True(details.IsTransactionApproved(LandingPage.Purchase));
        Assert.False(details.IsTransactionApproved(LandingPage.Refund));
        Assert.Equal("12M", details.PromoCode);
        Assert.Equal(310.5, controller.PurchaseAmt);
        Assert.Contains("Pullback Response", controller.GetPullbackLogString());

        Assert.Equal(404, controller.GetPullback("RF-unknown").ResponseCode);
    }
}
