/*
 * Declares discovery of available COM ports, each with a description.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ComPorts
{
    public interface IDeviceDetectionService
    {
        HashSet<ComPort> GetAvailableComPorts();
    }
}
