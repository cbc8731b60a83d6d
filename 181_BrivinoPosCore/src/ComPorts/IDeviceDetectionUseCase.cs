/*
 * Declares choosing one COM port from a set of detected ports.
 */
using System.Collections.Generic;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ComPorts
{
    public interface IDeviceDetectionUseCase
    {
        ComPort DetectComPort(HashSet<ComPort> availableComPorts);
    }
}
