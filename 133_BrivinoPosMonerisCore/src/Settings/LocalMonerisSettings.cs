/*
 * Terminal-local Moneris settings: command, connection and initialize timings plus a COM port,
 * which the constructor starts as an empty string.
 */
namespace Brivino.Pos.Moneris.Core.Settings
{
    public class LocalMonerisSettings
    {
        public LocalMonerisSettings()
        {
            ComPort = string.Empty;
        }

        public int CommandTimeout { get; set; }
        public int ConnectionTimeout { get; set; }
        public int InitializeWaitTime { get; set; }
        public string ComPort { get; set; }
    }
}
