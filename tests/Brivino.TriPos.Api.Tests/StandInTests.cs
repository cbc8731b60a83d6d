using System;
using System.Collections.Generic;
using System.IO;
using Brivino.TriPos.Api.ConfigPath.Exceptions;
using Brivino.TriPos.Api.Express;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using Brivino.TriPos.Api.Settings;
using Brivino.TriPos.Api.Tokenize;
using Microsoft.Win32;
using TriPosStandIn;
using Xunit;

namespace Brivino.TriPos.Api.Tests
{
    /// <summary>Jobs run through the real clients against the loopback stand-in named in App.config.</summary>
    [Collection("TriPos")]
    public class StandInTests : IDisposable
    {
        private readonly PaymentStandIn standIn = new PaymentStandIn(47815);
        private readonly TriPosCloudService triPos = new TriPosCloudService(new TriPosTests.Settings());
        private readonly HeaderData header = new HeaderData { ApplicationId = "1", AccountId = "acct", AccountToken = "tok", AcceptorId = "acc" };

        public void Dispose() => standIn.Dispose();

        [Fact]
        public void TriPosConfigIsFoundThroughTheRegistryAndOneWithoutKeyIsRefused()
        {
            Assert.Throws<UnableToFindTriPosConfigurationException>(() => new TriPosSettingsService().GetSettings());
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var key = Registry.LocalMachine.CreateSubKey(@"Software\Vantiv\triPOS");
            try
            {
                key.SetValue("InstallFolder", folder);
                File.WriteAllText(Path.Combine(folder, "triPOS.config"), "<tripos><developerKey>k</developerKey><developerSecret>s</developerSecret><port>47815</port></tripos>");
                Assert.Equal("47815", new TriPosSettingsService().GetSettings().Port);
                File.WriteAllText(Path.Combine(folder, "triPOS.config"), "<tripos><developerSecret>s</developerSecret><port>47815</port></tripos>");
                Assert.Throws<ArgumentException>(() => new TriPosCloudService(new TriPosSettingsService()).GetSignatureDevices(header));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Vantiv", false);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CardSaleAndRefundDeclineUntilTheTestApproves()
        {
            triPos.CreateCloudLaneRequest(new CloudLaneRequest { ActivationCode = "123456" }, header);
            var sale = triPos.Sale(new SaleRequest { LaneId = 1, TransactionAmountDecimal = 12.5m }, header);
            Assert.False(sale.IsApproved);
            Assert.Equal(StatusCode.Failed, sale.StatusCode);
            Assert.Equal(12.5m, sale.TotalAmount);
            standIn.Approve = true;
            Assert.True(triPos.IndependentRefund(new RequestModels.RefundRequest { LaneId = 1, TransactionAmountDecimal = 3m }, header).IsApproved);
            Assert.NotEmpty(triPos.Sale(new SaleRequest { LaneId = 9, TransactionAmountDecimal = 1m }, header).Errors);
        }

        [Fact]
        public void AmountsGoOutWithADotWhereTheMachineWritesDecimalsWithAComma()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                triPos.CreateCloudLaneRequest(new CloudLaneRequest { ActivationCode = "123456" }, header);
                Assert.Equal(12.5m, triPos.Sale(new SaleRequest { LaneId = 1, TransactionAmountDecimal = 12.5m }, header).TotalAmount);
                standIn.Approve = true;
                Assert.Equal(5.25m, triPos.Return(new ExpressReturnRequest { TransactionId = "T9", TransactionAmount = 5.25m }, header).TotalAmount);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ExpressVoidReturnAndReversalsEchoTheTransactionAndDeclineByDefault()
        {
            var request = new ExpressVoidRequest { TransactionId = "T9", TransactionAmount = 5m, ReferenceNumber = "R1" };
            var declined = triPos.Void(request, header);
            Assert.Equal(new object[] { false, "T9", ExpressResponseCode.Declined }, new object[] { declined.IsApproved, declined.TransactionId, declined.ProcessorResponse.ExpressResponseCode });
            standIn.Approve = true;
            Assert.Equal(5m, triPos.Return(new ExpressReturnRequest { TransactionId = "T9", TransactionAmount = 5m }, header).TotalAmount);
            Assert.True(triPos.Reversal(request, header).IsApproved);
            Assert.Equal("R1", triPos.DebitReversal(request, header).OrderId);
            Assert.Equal(StatusCode.Failed, triPos.Void(new ExpressVoidRequest { TransactionAmount = 5m }, header).StatusCode);
        }

        [Fact]
        public void TokenizedCardIsQueriedSoldAndDeleted()
        {
            var express = new ExpressService();
            var token = express.TokenizeCreditCard(new ExpressTokenizeRequest { Transaction = new Transaction { TransactionID = "1001" }, PaymentAccount = new PaymentAccount { PaymentAccountReferenceNumber = "P7" } })
                .Response.PaymentAccount.PaymentAccountID;
            var query = new ExpressPaymentAccountQueryRequest { PaymentAccount = new PaymentAccount { PaymentAccountReferenceNumber = "P7" } };
            Assert.Equal(token, express.TokenQueryData(query).Response.QueryData.Items[0].PaymentAccountID);
            var sale = new SaleRequest { TransactionAmountDecimal = 20m };
            Assert.Equal(ExpressResponseCode.Declined, triPos.PaymentAccountSale(token, sale, header).ProcessorResponse.ExpressResponseCode);
            Assert.Equal(ExpressResponseCode.InvalidAccount, triPos.PaymentAccountSale("nope", sale, header).ProcessorResponse.ExpressResponseCode);
            var delete = new ExpressDeleteTokenRequest { PaymentAccount = new PaymentAccount { PaymentAccountID = token } };
            Assert.Equal(ExpressResponseCode.Approved, express.DeleteToken(delete).Response.ExpressResponseCode);
            Assert.Equal(ExpressResponseCode.InvalidRequest, express.DeleteToken(delete).Response.ExpressResponseCode);
        }

        [Fact]
        public void SerialAndCloudLanesAreCreatedUpdatedListedAndDeleted()
        {
            int serial = triPos.CreateSerialLaneRequest(new SerialLane { Description = "Desk", Driver = "IngenicoRba" }, header).LaneId;
            Assert.True(triPos.UpdateSerialLaneRequest(new SerialLane { LaneId = serial, Description = "Desk 2" }, header).LaneUpdated);
            int cloud = triPos.CreateCloudLaneRequest(new CloudLaneRequest { Description = "Front", ActivationCode = "123456" }, header).LaneId;
            // The cloud service lists its own lanes, not the serial (USB) one.
            Assert.Equal("Front", Assert.Single(triPos.GetConfiguredDevices<List<CloudLaneResponse>>(header)).Description);
            Assert.NotEqual("123456", triPos.GetNewActivationCode(cloud, header).ActivationCode);
            Assert.Equal("Front", triPos.GetConfiguredDevice(cloud, header).Description);
            Assert.True(triPos.DeleteLane(cloud, header).LaneDeleted);
            Assert.False(triPos.DeleteLane(cloud, header).LaneDeleted);
        }

        [Fact]
        public void DeviceStatusIdleMessageAndSignatureGoToTheLane()
        {
            int lane = triPos.CreateCloudLaneRequest(new CloudLaneRequest { ActivationCode = "123456" }, header).LaneId;
            Assert.Null(triPos.GetDeviceStatus(lane, header).Errors);
            Assert.NotEmpty(triPos.GetDeviceStatus(lane + 1, header).Errors);
            Assert.Null(triPos.SetIdleScreenMessage("Welcome", lane, header).Errors);
            Assert.Equal(SignatureStatusCode.SignatureRequiredNotSupportedByPinPad, triPos.GetSignature(lane, header).Signature.SignatureStatusCode);
        }
    }
}
