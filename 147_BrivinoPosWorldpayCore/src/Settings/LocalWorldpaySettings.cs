/*
 * Holds per-machine lane settings. Retry counts default to 4 and 45, wait values default to 10000,
 * 5000 and 30000, and LaneId starts at zero.
 */
namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class LocalWorldpaySettings
    {
        public int NumberOfTimesToCheckLaneCreateStatus { get; set; } = 4;

        public int InitialWaitTimeAfterLaneCreate { get; set; } = 10 * 1000;

        public int WaitTimeBetweenLaneCreateStatusCheck { get; set; } = 5 * 1000;
        public int LaneId { get; set; }

        public int NumberOfTimesToCheckLogForLaneCreation { get; set; } = 45;

        public int TimeToWaitForLogUpdateStatus { get; set; } = 30 * 1000;
    }
}
