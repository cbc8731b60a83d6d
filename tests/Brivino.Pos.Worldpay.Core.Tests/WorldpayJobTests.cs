using System;
using System.Linq;
using Brivino.Core;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Gui.WinForms;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices.SaveSettings;
using Brivino.Pos.Worldpay.Core.DeleteSavedCard;
using Brivino.Pos.Worldpay.Core.Express;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Refund;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.SignatureDevices;
using Brivino.Pos.Worldpay.Core.Signatures;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.Pos.Worldpay.Core.TokenizeCreditCard;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Brivino.Pos.Worldpay.Core.Void;
using Brivino.Pos.Core.Date;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.ResponseModels;
using TriPosStandIn;
using Xunit;

namespace Brivino.Pos.Worldpay.Core.Tests
{
    /// <summary>
    /// Each job of the Worldpay core, run as the practice program joins it, against the loopback
    /// triPOS/Express stand-in, which declines every payment unless a test approves.
    /// </summary>
    [Collection("Worldpay")]
    public class WorldpayJobTests : IDisposable
    {
        private readonly PaymentStandIn standIn = new PaymentStandIn(47816);
        private readonly Host host = new Host();
        private readonly LocalTriPos triPos;
        private readonly ExpressService express = new ExpressService();
        private readonly PatientData patient = new PatientData { PatientId = 5, PatientName = "Ann Lee", ZipCode = "30301" };

        /// <summary>
        /// Status window of voids and refunds: Mono's WinForms Binding throws on the processing
        /// view's empty texts, so these two jobs run without the window.
        /// </summary>
        private class QuietStatus : IDeviceStatusPresenter
        {
            public void PresentDeviceStatus() { }
            public void CloseDeviceStatus() { }
            public void DeviceConnecting() { }
            public void DeviceIsSettingUp() { }
            public void DeviceIsReadyForPayment(DeviceReadyModel deviceReadyModel) { }
            public void DeviceIsReadyForRefund(DeviceReadyModel deviceReadyModel) { }
            public void DeviceIsReadyForVoidTransaction(DeviceReadyModel deviceReadyModel) { }
            public void DeviceIsReadyForPreAuthorization() { }
            public void DeviceIsUpdating() { }
            public void Processing() { }
            public void SetUserInputButtonCommand(Action action) { }
        }

        private class StatusViews : IFactory<IDeviceStatusView>
        {
            public IDeviceStatusView Make() => new DeviceStatusView();
        }

        public WorldpayJobTests()
        {
            triPos = new LocalTriPos(host);
            Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
            DeviceStatusPresenter.Factory = new StatusViews();
            ConvertMonerisToWorldpayTokenService.Factory = new Factory<ConvertMonerisToWorldpayTokenService>(() => new ConvertMonerisToWorldpayTokenService(host, express, host, host));
            // A cloud lane (1) holding a card, as the lane a payment is made on.
            new CloudLaneUseCase(new GlobalWorldpaySettingsService(host, host), triPos, host, host, host, host).Create(host, "Front desk", "Welcome", "123456");
            standIn.PresentCard(1, "4111111111111111", 7, 29);
        }

        public void Dispose() => standIn.Dispose();

        private class Factory<T> : IFactory<T>
        {
            private readonly Func<T> make;
            public Factory(Func<T> make) => this.make = make;
            public T Make() => make();
        }

        private TransactionReceiptResponse Sale(decimal amount) =>
            new SaleService(triPos, new DeviceStatusPresenter(), host, host, new OrderIdGeneratorBase(), host, host, host, new DateProviderService())
                .Execute(new TransactionRequest { Amount = amount, DataId = host, NamedReceiptEntityData = patient });

        [Fact]
        public void CardSaleIsDeclinedUntilTheTestApprovesAndThenGivesAReceipt()
        {
            var declined = Sale(42.50m);
            Assert.Equal(TransactionResultType.NotApproved, declined.ResultType);
            Assert.Equal("Declined", declined.ResponseMessage);
            standIn.Approve = true;
            var approved = Sale(42.50m);
            Assert.Equal(TransactionResultType.Approved, approved.ResultType);
            Assert.Equal("APPROVED - THANK YOU", approved.ApprovedReceipt.GetValue(ReceiptTypes.ResultMessage));
            Assert.Equal("1111", approved.ApprovedReceipt.LastFour);
            Assert.StartsWith("Ann Lee ", approved.ApprovedReceipt.ReferenceNumber);
            Assert.Equal(TransactionResultType.Error, Sale(0m).ResultType);
        }

        [Fact]
        public void SaleReferredToTheAuthorizationCenterTellsTheCashierToCallIt()
        {
            var failed = new SaleResponse { StatusCode = StatusCode.Failed, ProcessorResponse = new Processor { HostResponseCode = HostResponseCode.CallAuthorizationCenter } };
            var response = new TriPosReceiptConverter(new SignatureConverter(host), host, host).ConvertSalesResponse(failed, host, patient);
            Assert.Equal(TransactionResultType.NotApproved, response.ResultType);
            Assert.Equal("Please contact the card issuer's authorization center for instructions on how to proceed.", response.ErrorMessageDetails.ActionStep);
        }

        private TransactionReceiptResponse ApprovedSale(decimal amount)
        {
            standIn.Approve = true;
            var sale = Sale(amount);
            standIn.Approve = false;
            return sale;
        }

        private string Tokenize(TransactionReceiptResponse sale) =>
            new WorldpayTokenizeCreditCardUseCase(express, host, host, host, host, host)
                .TokenizeCard(host, new TokenizeTransactionRequest { TransactionId = sale.ApprovedReceipt.TransactionNumber, LastFour = sale.ApprovedReceipt.LastFour, OrderId = "P7", PatientData = patient }).Token;

        [Fact]
        public void SavedCardPurchaseIsDeclinedUntilTheTestApproves()
        {
            var token = Tokenize(ApprovedSale(10m));
            var service = new SavedCardPurchaseService(triPos, host, host, new OrderIdGeneratorBase(), host, host, host);
            Assert.NotEqual(TransactionResultType.Approved, service.ExecutePurchaseOnToken(new SavedCardPurchaseRequest { Token = token, Amount = "25.00", PatientData = patient, DataId = host }).ResultType);
            standIn.Approve = true;
            var approved = service.ExecutePurchaseOnToken(new SavedCardPurchaseRequest { Token = token, Amount = "25.00", PatientData = patient, DataId = host });
            Assert.Equal(TransactionResultType.Approved, approved.ResultType);
            Assert.Equal(25m, approved.ApprovedReceipt.Amount);
            Assert.NotEqual(TransactionResultType.Approved, service.ExecutePurchaseOnToken(new SavedCardPurchaseRequest { Token = new string('0', 32), Amount = "25.00", PatientData = patient, DataId = host }).ResultType);
        }

        [Fact]
        public void VoidOfASaleIsDeclinedUntilTheTestApproves()
        {
            var sale = ApprovedSale(30m).ApprovedReceipt;
            var service = new VoidService(triPos, new QuietStatus(), host, host, new OrderIdGeneratorBase(), host, host, host);
            Assert.NotEqual(TransactionResultType.Approved, service.Execute(new VoidRequest { Receipt = sale, PatientData = patient }).ResultType);
            standIn.Approve = true;
            var voided = service.Execute(new VoidRequest { Receipt = sale, PatientData = patient });
            Assert.Equal(TransactionResultType.Approved, voided.ResultType);
            Assert.Equal(sale.TransactionNumber, voided.ApprovedReceipt.TransactionNumber);
            sale.TransactionNumber = "";
            Assert.NotEqual(TransactionResultType.Approved, service.Execute(new VoidRequest { Receipt = sale, PatientData = patient }).ResultType);
        }

        [Fact]
        public void RefundOfASaleIsDeclinedUntilTheTestApproves()
        {
            var sale = ApprovedSale(30m).ApprovedReceipt;
            sale.Amount = 12m;
            var service = new RefundService(triPos, host, new QuietStatus(), host, host, new OrderIdGeneratorBase(), host, host);
            Assert.NotEqual(TransactionResultType.Approved, service.Execute(new RefundRequest { CreditCardReceipt = sale, PatientData = patient }).ResultType);
            standIn.Approve = true;
            var refund = service.Execute(new RefundRequest { CreditCardReceipt = sale, PatientData = patient });
            Assert.Equal(TransactionResultType.Approved, refund.ResultType);
            Assert.Equal(12m, refund.ApprovedReceipt.Amount);
            var debit = new CreditCardReceipt { TransactionNumber = sale.TransactionNumber, DataId = host, Amount = 12m };
            debit.AddValue(ReceiptTypes.PaymentType, "Debit");
            Assert.Equal("Unable to refund Debit Card transaction.", service.Execute(new RefundRequest { CreditCardReceipt = debit, PatientData = patient }).ErrorMessageDetails.Message);
        }

        [Fact]
        public void IndependentRefundIsDeclinedUntilTheTestApprovesAndAZeroAmountIsRefused()
        {
            var service = new IndependentRefundService(triPos, new DeviceStatusPresenter(), host, host, host, new OrderIdGeneratorBase(), host, host, new DateProviderService());
            TransactionReceiptResponse Refund(decimal amount) => service.Execute(new TransactionRequest { Amount = amount, DataId = host, NamedReceiptEntityData = patient });
            Assert.Equal(TransactionResultType.NotApproved, Refund(8m).ResultType);
            standIn.Approve = true;
            Assert.Equal(TransactionResultType.Approved, Refund(8m).ResultType);
            Assert.Equal(TransactionResultType.Error, Refund(0m).ResultType);
        }

        [Fact]
        public void UsbLaneIsCreatedListedAndUnlinkedAndAnUnsupportedPinPadIsRefused()
        {
            var create = new CreateSerialLaneUseCase(triPos, host, host, host, host, host);
            var device = new Device { Description = "Ingenico iPP320", Driver = "IngenicoRba", ComPort = "COM3", LaneId = 7, TerminalId = "T1", IdleScreenMessage = "Hello" };
            Assert.Equal(SaveSettingsResult.Saved, create.Execute(host, device, new DeviceStatusPresenter()));
            Assert.Equal(7, host.Local.LaneId);
            var listed = new DeviceService(triPos, host, host, host).GetSerialDevice(host, 7);
            Assert.Equal(new[] { "COM3", "Hello" }, new[] { listed.ComPort, listed.IdleScreenMessage });
            Assert.Throws<SaveDeviceException>(() => create.Execute(host, new Device { Description = "Other", Driver = "Unknown", LaneId = 8 }, new DeviceStatusPresenter()));
            Assert.Equal(RemoveDeviceResult.Removed, new DeleteDeviceUseCase(triPos, host, host).Execute(host, 7));
            Assert.Null(new DeviceService(triPos, host, host, host).GetSerialDevice(host, 7));
        }

        // Asked for no lane number (0), the service gives the lane the next free one (2): the wait
        // is for that lane.
        [Fact]
        public void UsbLaneGivenAnotherNumberByTheServiceIsSavedUnderIt()
        {
            host.Local.TimeToWaitForLogUpdateStatus = 0;
            var device = new Device { Description = "Ingenico iPP320", Driver = "IngenicoRba", ComPort = "COM3", LaneId = 0, TerminalId = "T1" };
            Assert.Equal(SaveSettingsResult.Saved, new CreateSerialLaneUseCase(triPos, host, host, host, host, host).Execute(host, device, new DeviceStatusPresenter()));
            Assert.Equal(2, host.Local.LaneId);
        }

        [Fact]
        public void CloudLaneIsRegisteredWithItsIdleMessageAndOneWithoutActivationCodeIsRefused()
        {
            var cloud = new CloudDeviceService(triPos, host).GetCloudDevice(host, 1);
            Assert.Equal(new[] { "Front desk", "Welcome", "Connected" }, new[] { cloud.Description, cloud.IdleMessage, cloud.Status });
            var useCase = new CloudLaneUseCase(new GlobalWorldpaySettingsService(host, host), triPos, host, host, host, host);
            Assert.False(useCase.Create(host, "Back office", "Hi", " "));
            Assert.Contains("activation code", host.Errors.Last().Message);
        }

        [Fact]
        public void MerchantSettingsAreValidatedWithExpressAndSavedEncrypted()
        {
            var validate = new ValidateWorldpaySettingsUseCase(new WorldpayExpressHealthCheckUseCase(express, host, host));
            var model = new WorldpaySettingsModel { Name = "Main", AccountId = "1012345", AcceptorId = "3928907", AccountToken = "4C9D2E", DataId = host };
            Assert.True(validate.AreSettingsValid(model));
            var saved = new SaveWorldpayMerchantSettingsUseCase(new GlobalWorldpaySettingsService(host, host)).Execute(model);
            Assert.Equal(SaveSettingsResult.Saved, saved.Result);
            Assert.NotEqual("4C9D2E", host.Global.AccountToken);
            Assert.Equal("4C9D2E", new GlobalWorldpaySettingsService(host, host).GetGlobalWorldpaySettings(host).AccountToken);
            model.AccountId = "10-12345";
            Assert.False(validate.AreSettingsValid(model));
        }

        [Fact]
        public void CardIsTokenizedFromASaleAndDeletedFromTheVault()
        {
            var token = Tokenize(ApprovedSale(5m));
            Assert.True(host.SavedCards.Count == 1, string.Join("|", host.Errors.Select(e => e.Message + " " + e.ActionStep)));
            Assert.Equal(token, host.SavedCards.Single().Token);
            var delete = new DeleteWorldpaySavedCardTokenUseCase(host, host, new GlobalWorldpaySettingsService(host, host), express, host);
            Assert.True(delete.Execute(host, token, 1).Success);
            var query = express.TokenQueryData(new Brivino.TriPos.Api.Tokenize.ExpressPaymentAccountQueryRequest { PaymentAccount = new PaymentAccount { PaymentAccountID = token } });
            Assert.Equal(ExpressResponseCode.Undefinded, query.Response.ExpressResponseCode);
            Assert.Null(Tokenize(new TransactionReceiptResponse { ApprovedReceipt = new CreditCardReceipt() }));
        }

        [Fact]
        public void MonerisTokenIsConvertedToTheWorldpayAccountHoldingItsReference()
        {
            var sale = ApprovedSale(5m);
            var created = express.TokenizeCreditCard(new Brivino.TriPos.Api.Tokenize.ExpressTokenizeRequest
            {
                Transaction = new Brivino.TriPos.Api.RequestModels.Transaction { TransactionID = sale.ApprovedReceipt.TransactionNumber },
                PaymentAccount = new PaymentAccount { PaymentAccountReferenceNumber = "MON77" }
            }).Response.PaymentAccount.PaymentAccountID;
            host.Tokens["MON77"] = null;
            var service = ConvertMonerisToWorldpayTokenService.Factory.Make();
            Assert.Equal(created, service.Execute(host, "MON77"));
            Assert.Equal(created + " 1111 2029-07", host.Tokens["MON77"]);
            Assert.Equal(created, service.Execute(host, created));
            Assert.Throws<TokenConversionException>(() => service.Execute(host, "MON78"));
        }

        [Fact]
        public void SignatureIsTakenFromTheLanePadAndALaneWithoutPadIsReported()
        {
            var signature = new GetLaneSignatureUseCase(host, triPos, host, new SignatureConverter(host));
            Assert.Throws<GetLaneSignatureUseCaseException>(() => signature.Execute(host));
            Assert.False(new GetSignatureDevicesUseCase(host, triPos, host).Execute(host));
            // Two strokes: (10,10)-(60,40), pen up, (70,10)-(90,40).
            short[] points = { 10, 10, 60, 40, -1, -1, 70, 10, 90, 40 };
            standIn.SetSignature(1, points.SelectMany(BitConverter.GetBytes).ToArray());
            Assert.True(new GetSignatureDevicesUseCase(host, triPos, host).Execute(host));
            var data = signature.Execute(host);
            Assert.Equal(new[] { 100, 50 }, new[] { data.Width, data.Height });
            Assert.Equal((byte)'B', data.Data[0]);
        }

        // The processor lists a pad on lane 12 only (its link ends in "/12"): lane 1 has none.
        [Fact]
        public void PadOfLaneTwelveIsNotReportedForLaneOne()
        {
            new CreateSerialLaneUseCase(triPos, host, host, host, host, host).Execute(host,
                new Device { Description = "Ingenico iPP320", Driver = "IngenicoRba", ComPort = "COM3", LaneId = 12 }, new DeviceStatusPresenter());
            host.Local.LaneId = 1;
            standIn.SetSignature(12, new byte[] { 10, 0, 10, 0 });
            Assert.False(new GetSignatureDevicesUseCase(host, triPos, host).Execute(host));
        }

        [Fact]
        public void CloudDeviceIsEditedInItsWindowAndSavedToTheLane()
        {
            var useCase = new CloudLaneUseCase(new GlobalWorldpaySettingsService(host, host), triPos, host, host, host, host);
            CloudLaneController.Factory = new Factory<CloudLaneController>(() => new CloudLaneController(useCase));
            var view = new Brivino.Pos.Worldpay.Gui.WinForms.TriPosCloudDeviceView();
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                // What the user does: read the form, change the idle message, press OK.
                timer.Stop();
                var boxes = Controls(view).OfType<System.Windows.Forms.TextBox>().ToList();
                shown = string.Join("|", boxes.Where(b => b.Visible).Select(b => b.Text).OrderBy(t => t));
                boxes.Single(b => b.Name == "textBoxIdleScreenMessage").Text = "Please insert card";
                Controls(view).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "buttonOk").PerformClick();
            };
            timer.Start();
            var result = new TriPosCloudDevicesUseCase(view, new CloudDeviceService(triPos, host), host).EditDevice(view, host, 1);
            Assert.Equal("1|Front desk|Welcome", shown);
            Assert.Equal(SaveSettingsResult.Saved, result.Result);
            Assert.Equal("Please insert card", new CloudDeviceService(triPos, host).GetCloudDevice(host, 1).IdleMessage);
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control parent) =>
            parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        [Fact]
        public void ApprovedSaleIsShownInTheReceiptWindow()
        {
            standIn.Approve = true;
            var sale = Sale(42.50m);
            var view = new CreditCardTransactionReceiptView();
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (o, e) =>
            {
                timer.Stop();
                shown = string.Join("|", new[] { "labelResponseMessage", "labelAmount", "labelCardInfo" }.Select(n => Controls(view).Single(c => c.Name == n).Text));
                Controls(view).OfType<System.Windows.Forms.Button>().Single(b => b.Name == "buttonClose").PerformClick();
            };
            timer.Start();
            var options = new System.Collections.Generic.List<Brivino.Pos.Core.Settings.PrintOptionsViewModel> { new Brivino.Pos.Core.Settings.PrintOptionsViewModel { PrintOption = PrintReceiptOption.MerchantAndCardholder, Description = "Merchant and cardholder" } };
            new Brivino.Pos.Core.CreditCardTransactionReceipt.CreditCardTransactionReceiptPresenter(view, new Brivino.Pos.Core.FeatureFlipper.FeatureFlipperService(host))
                .DisplayTransactionResults(sale, options, PrintReceiptOption.MerchantAndCardholder, patient);
            Assert.Matches(@"^Approved\|.*42\.50.*\|.*1111", shown);
        }

        [Fact]
        public void DeviceOfThisPcIsListedAndUnlinkedFromItsGrid()
        {
            new CreateSerialLaneUseCase(triPos, host, host, host, host, host).Execute(host,
                new Device { Description = "Ingenico iPP320", Driver = "IngenicoRba", ComPort = "COM3", LaneId = 7 }, new DeviceStatusPresenter());
            DeleteDeviceController.Factory = new Factory<DeleteDeviceController>(() => new DeleteDeviceController(new DeleteDeviceUseCase(triPos, host, host)));
            var form = new System.Windows.Forms.Form();
            var viewModel = new WorldpayMerchantAccountSettingsViewModel(null, new WorldpaySettingsModel { DataId = host }, host);
            viewModel.SetDeviceViewModels(new DeviceService(triPos, host, host, host).GetDevices(host));
            var grid = new Brivino.Pos.Worldpay.Gui.WinForms.ConfiguredDevices { Dock = System.Windows.Forms.DockStyle.Fill };
            grid.SetViewModel(viewModel);
            form.Controls.Add(grid);
            grid.BindConfiguredDevices(viewModel.BoundDeviceViewModels);
            form.Show();
            var table = Controls(grid).OfType<System.Windows.Forms.DataGridView>().Single();
            Assert.Equal("Ingenico iPP320", table.Rows[0].Cells["descriptionColumn"].Value);
            // The user clicks the unlink picture of the row.
            typeof(System.Windows.Forms.DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(table, new object[] { new System.Windows.Forms.DataGridViewCellEventArgs(table.Columns["columnUnlink"].Index, 0) });
            form.Close();
            Assert.Empty(viewModel.BoundDeviceViewModels);
            Assert.Empty(new DeviceService(triPos, host, host, host).GetDevices(host));
        }
    }
}
