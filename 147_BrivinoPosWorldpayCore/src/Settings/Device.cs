/*
 * Holds the fields GetSerialDevice copies from one configured serial lane, plus the lane's
 * detected status text.
 */
namespace Brivino.Pos.Worldpay.Core.Settings
{
    public class Device
    {
        public string Driver { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public int LaneId { get; set; }
        public string ComPort { get; set; }
        public string TerminalId { get; set; }
        public string IdleScreenMessage { get; set; }
    }
}
