using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.DataAccess.Faircom;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.PaymentImport.DataAccess;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.RequestToPay.DataAccess;
using Rallato.RequestToPay.Entities;
using Xunit;

namespace Rallato.RequestToPay.Tests
{
    /// <summary>
    /// The request-to-pay dialog's send, as the program joins it (077's factories, here done by the
    /// test), against the data-services and payments stand-ins on loopback; the test plays the
    /// windows, which are WPF's (055). Needs the practice database stand-in (db/setup.sh).
    /// </summary>
    public class RequestToPayTests : IDisposable, ISendPaymentRequestByTextWindow, IRequestToPayEnrollmentWindow,
        IPaymentRequestSentConfirmationWindow, IMessagePresenter
    {
        private const int Guarantor = 931001;
        private readonly List<Process> services = new List<Process>();
        private readonly List<object> shown = new List<object>();
        private MessageDetails error;
        private bool closed;

        private class Factory<T> : IFactory<T>
        {
            private readonly Func<T> make;
            public Factory(Func<T> make) { this.make = make; }
            public T Make() => make();
        }

        public RequestToPayTests()
        {
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs");
            services.Add(Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stubs, "DataServicesStandIn", "dataservices_service.py")}\" 8792") { UseShellExecute = false }));
            services.Add(Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stubs, "RequestToPayStandIn", "requesttopay_service.py")}\" 8805") { UseShellExecute = false }));
            Thread.Sleep(1000);
            Clean();
            Sql("INSERT INTO admin.esuserinfo (usertype, username, password, api_token) VALUES (?, 'etrans-931', 'pw', '')", (short)EServicesUserType.DataServices);
            Sql("INSERT INTO admin.patient (patid, guarid, isguar, lastname, firstname, mi, patguid) VALUES (?, ?, true, 'Lee', 'Ann', '', 'guid-931001')", Guarantor, Guarantor);

            SendPaymentRequestService.Factory = new Factory<SendPaymentRequestService>(() => new SendPaymentRequestService(
                new DataServicesDao(), new DataServicesCredentialsDao(), null, new PatientRecordDao(), new GlobalWorldpaySettingsService(null, null)));
            ShowSendPaymentRequestResultService.Factory = new Factory<ShowSendPaymentRequestResultService>(() => new ShowSendPaymentRequestResultService(this, this));
        }

        public void Dispose()
        {
            Clean();
            foreach (var service in services)
            {
                if (!service.HasExited)
                    service.Kill();
                service.WaitForExit();
            }
        }

        private static void Clean()
        {
            Sql("DELETE FROM admin.esuserinfo WHERE usertype = ?", (short)EServicesUserType.DataServices);
            Sql("DELETE FROM admin.patient WHERE patid = ?", Guarantor);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                var parameters = new SPParamTuple[values.Length];
                for (int i = 0; i < values.Length; i++)
                    parameters[i] = new SPParamTuple("@p" + i, values[i]);
                con.ExecuteSQLNonQuery(sql, parameters);
            }
        }

        private SendPaymentRequestByTextViewModel Dialog(string phone)
        {
            return new SendPaymentRequestByTextViewModel(this, new CommandFactoryWpf())
            {
                GuarantorId = Guarantor,
                GuarantorName = "Ann Lee",
                GuarantorFamilyPortion = 80m,
                PaymentAmount = 80m,
                PhoneNumberToSendTextTo = phone,
                FamilyList = new List<PatientPhones>(),
                DataId = new RequestToPayDataId { PatientId = Guarantor }
            };
        }

        [Fact]
        public void SentRequestIsDeclinedByDefaultAndAMissingNumberIsNotSent()
        {
            var dialog = Dialog("8015550123");
            Assert.Equal("(801)555-0123", dialog.PhoneNumberToSendTextTo);
            dialog.SendPaymentRequestCommand.Execute(this);

            // The stand-in declined the request: the error names the two service addresses.
            Assert.True(closed);
            Assert.Empty(shown);
            Assert.Equal("Could not send payment request.", error.Message);
            Assert.Contains(" http://127.0.0.1:8805\n http://127.0.0.1:8792\n", error.ActionStep);

            // No number chosen: stopped before anything is sent.
            closed = false;
            Dialog("").SendPaymentRequestCommand.Execute(this);
            Assert.True(closed);
            Assert.Equal("No phone number provided.", error.Message);
        }

        [Fact]
        public void WithoutTextToPayEnrolmentTheEnrolmentPromptIsShown()
        {
            var useCase = new SendPaymentRequestByTextUseCase(this, new CommandFactoryWpf(), null, new RequestToPayService(), this, new PatientRecordDao());
            useCase.Execute(Guarantor);
            Assert.IsType<RequestToPayEnrollmentViewModel>(Assert.Single(shown));
        }

        [Fact]
        public void AnEnrolledAccountThatIsNotEnabledIsNotTakenAsEnabled()
        {
            string file = Path.Combine(Rallato.Shared.Nondb.RegFuncs.GetPelneroExePath(), "TextToPay.txt");
            File.WriteAllText(file, "Enrolled=True\r\nEnabled=False\r\n");
            try
            {
                var settings = new RequestToPayService().GetAccountSettings(Guarantor);
                Assert.True(settings.TextToPayEnrolled);
                Assert.False(settings.TextToPayEnabled);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private class NoRights : Rallato.Common.Security.IPermissionsUseCase
        {
            public bool ArePasswordsEnabled() => true;
            public bool CheckPermissions(Rallato.Common.Security.EPermission permission) => false;
            public bool CheckPermissionsDuringProgramStartup(Rallato.Common.Security.EPermission permission) => false;
            public string GetLoggedInUser() => "";
            public bool DoesUserHaveRight(string userId, Rallato.Common.Security.EPermission permission) => false;
            public bool CanDeleteUser(string userId, Rallato.Common.Security.UserType type) => false;
        }

        [Fact]
        public void LeavingTheSettingsPageWithoutTheSetupRightFindsNoUnsavedChanges()
        {
            var page = new Settings.RequestToPaySettingsController(new Settings.RequestToPaySettingsUseCase(null, null, null, null, null, null), new NoRights());
            page.LoadSettings();
            Assert.False(page.HasUnsavedChanges());
        }

        private class Credentials : Settings.RequestToPayWorldpayCredentials
        {
            public Credentials() : base(null, null, null, null, new RequestToPaySettingsDao(), null, null, null, null) { }
            public bool Registered => RegisterWorldpayCredentials;
        }

        [Fact]
        public void RegistrationIsReadBackForTheSettingsPageWithoutItsOwnCredentialSource()
        {
            try
            {
                new RequestToPayRegistrationService(new RequestToPaySettingsDao()).RegisterWorldpayCredentials(new Pelnero.Common.Entities.Worldpay.RegisterWorldpayCredentialsRequest());
                var list = new List<PaymentImport.Entities.Daos.ImportCredentialsData>
                    { new PaymentImport.Entities.Daos.ImportCredentialsData { Name = "QuickBill" }, new PaymentImport.Entities.Daos.ImportCredentialsData { Name = "Request to Pay" }, null };
                var credentials = new Credentials();
                credentials.LoadCredentialsList(null, list);
                Assert.True(credentials.Registered);
                Assert.Equal(new[] { "QuickBill", null }, list.ConvertAll(c => c?.Name));

                // Not registered, and no list handed in.
                new RequestToPayRegistrationService(new RequestToPaySettingsDao()).UnregisterWorldpayCredentials(null);
                credentials.LoadCredentialsList(null, null);
                Assert.False(credentials.Registered);
            }
            finally
            {
                Sql("DELETE FROM admin.options WHERE optionsection = 'RequestToPaySettings'");
            }

            var page = new Settings.RequestToPaySettingsViewModel { RequestToPayEnum = RequestToPayServicesEnabledStatus.NoETransId };
            Assert.Equal(new[] { 0, 210, 0, 0 }, new[] { page.DorroRixNotEnabled, page.NoETransId, page.RequestToPayNotEnabled, page.AllEnabled });
        }

        [Fact]
        public void ChoosingAFamilyMemberShowsTheirNumbersAndClearsTheChosenOne()
        {
            var dialog = Dialog("8015550123");
            dialog.FamilyList = new List<PatientPhones>
            {
                new PatientPhones { Name = "<Select from Patient>" },
                new PatientPhones { Id = 7, Name = "Ben Lee", MobilePhoneNumber = "8015550177", WorkPhoneNumber = "8015550100" }
            };
            dialog.SelectedPatientId = 7;
            Assert.Equal("8015550177", dialog.MobilePhoneNumber);
            Assert.Equal("8015550100", dialog.WorkPhoneNumber);
            Assert.Equal(string.Empty, dialog.PhoneNumberToSendTextTo);

            // An amount above the family portion warns; zero cannot be sent.
            dialog.PaymentAmount = 95m;
            Assert.True(dialog.ShowPaymentAmountExceededFamilyPortion);
            dialog.PaymentAmount = 0m;
            Assert.False(dialog.SendButtonIsEnabled);
            dialog.ShowOtherNumbersCommand.Execute(null);
            Assert.Equal(140, dialog.RowHeight);
        }

        public void View(SendPaymentRequestByTextViewModel vm) => shown.Add(vm);
        public void View(RequestToPayEnrollmentViewModel vm) => shown.Add(vm);
        public void View(object vm) => shown.Add(vm);
        public void ViewModeless(SendPaymentRequestByTextViewModel vm) => shown.Add(vm);
        public void ViewModeless(RequestToPayEnrollmentViewModel vm) => shown.Add(vm);
        public void CloseView() => closed = true;
        public void ExecuteOrInvoke(Action method) => method();
        public void DisplayErrorMessage(MessageDetails errorDetails) => error = errorDetails;
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails) => throw new InvalidOperationException();
        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails) => throw new InvalidOperationException();
        public void DisplayInfoMessage(MessageDetails messageDetails) => throw new InvalidOperationException();
    }
}
