/*
 * Lists the serial port names the operating system reports through SerialPort.GetPortNames,
 * logging each request.
 */
using System.Collections.Generic;
using Brivino.Logging;

namespace Brivino.Pos.Core.ComPorts
{
    public class ComPortDao : IComPortDao
    {
        private static readonly ILog Log = Logging.Logging.MakeLogger(typeof (ComPortDao));

        public IEnumerable<string> GetAvailablePorts()
        {
            Log.Info("Getting available port names");
            return System.IO.Ports.SerialPort.GetPortNames();
        }
    }
}
