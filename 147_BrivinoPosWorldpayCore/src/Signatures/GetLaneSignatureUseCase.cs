/*
 * Fetches the signature captured on this station's lane and turns it into SignatureData. The lane
 * comes from local Worldpay settings, and the request headers come from the triPOS header data for
 * the same data id. The status code picks the outcome: a captured signature is converted to a
 * bitmap, a cancelled one yields an empty SignatureData, and any other status raises
 * GetLaneSignatureUseCaseException.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.Receipt;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Signatures
{
    public class GetLaneSignatureUseCase : IGetSignatureUseCase
    {
        private static readonly ILog Log = Logging.Logging.MakeLogger(typeof(GetLaneSignatureUseCase));
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;
        private readonly SignatureConverter signatureConverter;

        public GetLaneSignatureUseCase(
            ILocalWorldpaySettingsDao localWorldpaySettingsDao, 
            ITriPosService triPosService, 
            ITriPosHeaderData triPosHeaderData,
            SignatureConverter signatureConverter)
        {
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
            this.signatureConverter = signatureConverter;
        }

        public SignatureData Execute(IDataId dataId)
        {
            // Errors from loading settings or from calling triPOS are not caught here and reach
            // the caller unchanged.
            var localSettings = localWorldpaySettingsDao.Load(dataId);
            var getSignatureResponse = triPosService.GetSignature(localSettings.LaneId, triPosHeaderData.GetHeaderData(dataId));
            switch (getSignatureResponse.Signature.SignatureStatusCode)
            {
                case SignatureStatusCode.SignatureCaptured:
                    return signatureConverter.ConvertToBitmap(getSignatureResponse.Signature);
                case SignatureStatusCode.SignatureCancelled:
                    return BuildCancelledResponse();
                default:
                    Log.Error("Unable to get signature, throwing exception.");
                    // The G format writes the status by its enum member name, or as its number if
                    // no member matches.
                    throw new GetLaneSignatureUseCaseException($"StatusCode : {getSignatureResponse.Signature.SignatureStatusCode:G}");
            }
        }

        /// <summary>
        /// Callers see a cancellation as a default-constructed SignatureData rather than as an
        /// exception.
        /// </summary>
        private static SignatureData BuildCancelledResponse()
        {
            return new SignatureData();
        }
    }
}
