/*
 * Runs a card sale on the terminal by supplying the hooks of BaseTransactionService. Those hooks
 * build the sale request, send it through triPosService, show the payment-ready dialog and convert
 * the response into a receipt. The request carries a fresh order id as its ticket number, the
 * stored lane id (also used as the clerk number) and optional billing data taken from patient
 * data. ExecuteTransaction copies the ticket number onto the response as its order id. The
 * converted receipt then gets the request's reference number, and the dataId as well when
 * approved.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.TransactionService
{
    public class SaleService : BaseTransactionService<SaleRequest, SaleResponse>, IPurchaseService
    {
        private readonly ITriPosService triPosService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;

        public SaleService(
            ITriPosService triPosService,
            IDeviceStatusPresenter deviceStatusPresenter,
            ITriPosHeaderData triPosHeaderData,
            ILocalWorldpaySettingsDao localWorldpaySettingsDao,
            IOrderIdGenerator orderIdGenerator,
            IJsonConvertService jsonConvertService,
            ISignatureDao signatureDao,
            IPosFeatureFlipperDao posFeatureFlipperDao,
            IDateProviderService dateProviderService
        )
            : base(deviceStatusPresenter, jsonConvertService, typeof(SaleService), dateProviderService)
        {
            this.triPosService = triPosService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.triPosHeaderData = triPosHeaderData;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.orderIdGenerator = orderIdGenerator;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
        }

        /// <summary>
        /// Called once per sale through BuildTransactionRequest. The lane id is loaded from local
        /// settings for the request's dataId.
        /// </summary>
        private SaleRequest BuildSaleRequest(TransactionRequest transactionRequest)
        {
            var orderId = orderIdGenerator.GenerateOrderId();
            var laneId = localWorldpaySettingsDao.Load(transactionRequest.DataId).LaneId;
            // ClerkNumber is the lane id as text, so lane 3 gives "3". Configuration is a new
            // default RequestConfiguration.
            var saleRequest = new SaleRequest
            {
                TransactionAmountDecimal = transactionRequest.Amount,
                LaneId = laneId,
                ReferenceNumber = BuildReferenceNumber(orderId, transactionRequest),
                TicketNumber = orderId,
                InvokeManualEntry = transactionRequest.DoManualCardEntry,
                ClerkNumber = laneId.ToString(),
                Configuration = new RequestConfiguration()
            };

            // The as cast yields null for non-PatientData entities, so no billing address is added
            // in that case.
            AddAvsData(saleRequest, transactionRequest.NamedReceiptEntityData as PatientData);

            return saleRequest;
        }

        /// <summary>
        /// Billing data is added only when patient data exists and its zip or name is non-blank.
        /// Both formatted values are then assigned, even when one source is blank.
        /// </summary>
        private static void AddAvsData(SaleRequest saleRequest, PatientData patientData)
        {
            if (patientData != null &&
                (!string.IsNullOrWhiteSpace(patientData.ZipCode) || !string.IsNullOrWhiteSpace(patientData.PatientName)))
            {
                saleRequest.Address = new Address
                {
                    BillingPostalCode = FormatUtility.FormatZip(patientData.ZipCode),
                    BillingName = FormatUtility.FormatPatientName(patientData.PatientName)
                };
            }
        }

        protected override SaleRequest BuildTransactionRequest(TransactionRequest transactionRequest)
        {
            return BuildSaleRequest(transactionRequest);
        }

        protected override SaleResponse ExecuteTransaction(IDataId dataId, SaleRequest transactionRequest)
        {
            HeaderData headerData = triPosHeaderData.GetHeaderData(dataId);
            var saleResponse = triPosService.Sale(transactionRequest, headerData);
            // The response's order id is the request's ticket number, which is the id generated in
            // BuildSaleRequest.
            saleResponse.OrderId = transactionRequest.TicketNumber;

            return saleResponse;
        }

        protected override void ShowTransactionDialog(DeviceReadyModel deviceReadyModel)
        {
            deviceStatusPresenter.DeviceIsReadyForPayment(deviceReadyModel);
        }

        protected override TransactionReceiptResponse ConvertTransactionResponseToTransactionReceiptResponse(
            IDataId dataId, SaleResponse response, NamedReceiptBase namedReceiptEntity, SaleRequest request)
        {
            int laneId = localWorldpaySettingsDao.Load(dataId).LaneId;
            var transactionReceiptResponse =
                new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao)
                    .ConvertSalesResponse(response, dataId, namedReceiptEntity);
            // Only approved receipts are stamped with the dataId. The request's reference number
            // is written afterwards regardless of the result type.
            if (transactionReceiptResponse.ResultType == TransactionResultType.Approved)
            {
                transactionReceiptResponse.ApprovedReceipt.DataId = dataId;
            }

            transactionReceiptResponse.ApprovedReceipt.ReferenceNumber = request.ReferenceNumber;
            return transactionReceiptResponse;
        }
    }
}
