/*
 * Declares the source of available serial port names for device detection.
 */
using System.Collections.Generic;

namespace Brivino.Pos.Core.ComPorts
{
    public interface IComPortDao
    {
        IEnumerable<string> GetAvailablePorts();
    }
}
