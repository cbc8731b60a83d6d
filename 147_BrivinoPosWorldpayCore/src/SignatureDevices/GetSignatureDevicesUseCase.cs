/*
 * Decides whether the lane set in local Worldpay settings is a signature-capture device. It loads
 * the local settings, fetches the signature-device list from triPOS, and scans the returned links
 * for one whose href ends with that lane ID.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api;

namespace Brivino.Pos.Worldpay.Core.SignatureDevices
{
    public class GetSignatureDevicesUseCase
    {
        private static readonly ILog Log = Logging.Logging.MakeLogger(typeof(GetSignatureDevicesUseCase));
        private readonly ILocalWorldpaySettingsDao localWorldpaySettingsDao;
        private readonly ITriPosService triPosService;
        private readonly ITriPosHeaderData triPosHeaderData;

        public GetSignatureDevicesUseCase(ILocalWorldpaySettingsDao localWorldpaySettingsDao, ITriPosService triPosService, ITriPosHeaderData triPosHeaderData)
        {
            this.localWorldpaySettingsDao = localWorldpaySettingsDao;
            this.triPosService = triPosService;
            this.triPosHeaderData = triPosHeaderData;
        }

        public bool Execute(IDataId dataId)
        {
            try
            {
                var localSettings = localWorldpaySettingsDao.Load(dataId);
                var getSignatureDevicesResponse = triPosService.GetSignatureDevices(triPosHeaderData.GetHeaderData(dataId));
                // The first matching link ends the scan; an empty link list, or one with no match,
                // falls through to false.
                foreach (var apiLink in getSignatureDevicesResponse.Links)
                {
                    // Matches a link ending in "/" plus the lane ID, so lane 1 does not match a
                    // link ending in "/12".
                    if (apiLink.Href.EndsWith(string.Format("/{0}", localSettings.LaneId), System.StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any failure, such as a settings load that throws or a null Links list, is logged
                // and turned into false rather than thrown.
                Log.Error($"Execute laneId query returned error.", e);
            }
            
            return false;
        }
    }
}
