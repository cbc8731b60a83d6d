/*
 * Performs a refund built from an amount alone, with no earlier transaction number, by supplying
 * the hooks of BaseTransactionService. BuildTransactionRequest creates a refund request with a
 * fresh order id, the stored lane id and optional billing data. ExecuteTransaction sends it
 * through triPosService with header data for the dataId. The converter turns the response into a
 * receipt, which then receives the request's reference number. The base class decides when each
 * hook runs.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Json;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.RequestHeaderFiles;
using Brivino.TriPos.Api.RequestModels;
using Brivino.TriPos.Api.ResponseModels;
using RefundRequest = Brivino.TriPos.Api.RequestModels.RefundRequest;

namespace Brivino.Pos.Worldpay.Core.TransactionService
{
    public class IndependentRefundService : BaseTransactionService<RefundRequest, RefundResponse>,
        IIndependentRefundService
    {
        private readonly ITriPosService triPosService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly IOrderIdGenerator orderIdGenerator;
        private readonly ISignatureDao signatureDao;
        private readonly IPosFeatureFlipperDao posFeatureFlipperDao;

        public IndependentRefundService(
            ITriPosService triPosService,
            IDeviceStatusPresenter deviceStatusPresenter,
            ITriPosHeaderData triPosHeaderData,
            ILocalWorldpaySettingsDao localWorldpaySettingsDao,
            IJsonConvertService jsonConvertService,
            IOrderIdGenerator orderIdGenerator,
            ISignatureDao signatureDao,
            IPosFeatureFlipperDao posFeatureFlipperDao,
            IDateProviderService dateProviderService)
            : base(deviceStatusPresenter, jsonConvertService, typeof(IndependentRefundService), dateProviderService)
        {
            this.triPosService = triPosService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.triPosHeaderData = triPosHeaderData;
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.orderIdGenerator = orderIdGenerator;
            this.signatureDao = signatureDao;
            this.posFeatureFlipperDao = posFeatureFlipperDao;
        }

        protected override void ShowTransactionDialog(DeviceReadyModel deviceReadyModel)
        {
            // Shows the refund variant of the device-ready dialog; SaleService shows the payment
            // variant instead.
            deviceStatusPresenter.DeviceIsReadyForRefund(deviceReadyModel);
        }

        protected override TransactionReceiptResponse ConvertTransactionResponseToTransactionReceiptResponse(
            IDataId dataId, RefundResponse response, NamedReceiptBase namedReceiptEntity, RefundRequest request)
        {
            var transactionReceiptResponse =
                new TriPosReceiptConverter(new SignatureConverter(signatureDao), localWorldpaySettingsDao, posFeatureFlipperDao)
                    .ConvertRefundResponse(response, dataId, namedReceiptEntity);
            // The receipt's reference number is overwritten with the one sent in the request,
            // replacing any value the converter set.
            transactionReceiptResponse.ApprovedReceipt.ReferenceNumber = request.ReferenceNumber;
            return transactionReceiptResponse;
        }

        protected override RefundRequest BuildTransactionRequest(TransactionRequest transactionRequest)
        {
            return BuildRefundRequest(transactionRequest);
        }

        protected override RefundResponse ExecuteTransaction(IDataId dataId, RefundRequest transactionRequest)
        {
            HeaderData headerData = triPosHeaderData.GetHeaderData(dataId);
            var refundResponse = triPosService.IndependentRefund(transactionRequest, headerData);
            // OrderId on the response is the ticket number, which is the order id generated in
            // BuildRefundRequest. The receipt therefore carries the same id that was sent.
            refundResponse.OrderId = transactionRequest.TicketNumber;

            return refundResponse;
        }

        private RefundRequest BuildRefundRequest(TransactionRequest transactionRequest)
        {
            // Each request gets a new order id. It becomes the ticket number and is also passed,
            // with the transaction request, to the inherited BuildReferenceNumber.
            var orderId = orderIdGenerator.GenerateOrderId();
            var laneId = localWorldpaySettingsDao.Load(transactionRequest.DataId).LaneId;
            var refundRequest = new RefundRequest
            {
                TransactionAmountDecimal = transactionRequest.Amount,
                LaneId = laneId,
                ReferenceNumber = BuildReferenceNumber(orderId, transactionRequest),
                TicketNumber = orderId,
                InvokeManualEntry = transactionRequest.DoManualCardEntry
            };

            // The as cast yields null when the named receipt data is not PatientData, and
            // AddAvsData then leaves Address unset.
            AddAvsData(refundRequest, transactionRequest.NamedReceiptEntityData as PatientData);

            return refundRequest;
        }

        /// <summary>
        /// An address is attached when the patient data exists and either the zip code or the
        /// patient name is non-blank. Both fields are then assigned through FormatUtility, even if
        /// one source value is blank.
        /// </summary>
        private void AddAvsData(RefundRequest refundRequest, PatientData patientData)
        {
            if (patientData != null &&
                (!string.IsNullOrWhiteSpace(patientData.ZipCode) || !string.IsNullOrWhiteSpace(patientData.PatientName)))
            {
                refundRequest.Address = new Address
                {
                    BillingName = FormatUtility.FormatPatientName(patientData.PatientName),
                    BillingPostalCode = FormatUtility.FormatZip(patientData.ZipCode)
                };
            }
        }
    }
}
