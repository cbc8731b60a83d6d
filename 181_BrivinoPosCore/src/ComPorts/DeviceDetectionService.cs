/*
 * Builds the set of available COM ports by taking port names from the DAO and asking each
 * friendly-name service, highest Priority first, for a description. The first service that returns
 * a non-null name decides the description. A port with no name from any service gets an empty
 * description instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ComPorts
{
    public class DeviceDetectionService : IDeviceDetectionService
    {
        private readonly IComPortDao comPortDao;
        private readonly IEnumerable<IDeviceFriendlyNameService> friendlyNameServices;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(DeviceDetectionService));

        public DeviceDetectionService(IDeviceFriendlyNameService[] friendlyNameServices, IComPortDao comPortDao)
        {
            this.comPortDao = comPortDao;
            // OrderByDescending is deferred, so the array is re-sorted on each enumeration; a
            // service with Priority 9 is asked before one with Priority 1.
            this.friendlyNameServices = friendlyNameServices.OrderByDescending(m => m.Priority);
        }

        public HashSet<ComPort> GetAvailableComPorts()
        {
            log.Info("Searching for available COM ports...");
            var availablePorts = GetPortsAndDescriptions();
            log.Info("Completed search for available COM ports");

            return availablePorts;
        }

        /// <summary>
        /// Ports are added in the order the DAO reports them; whether two equal names collapse into
        /// one entry depends on ComPort's equality.
        /// </summary>
        private HashSet<ComPort> GetPortsAndDescriptions()
        {
            var comPorts = new HashSet<ComPort>();
            var portNames = comPortDao.GetAvailablePorts();
            foreach (var port in portNames)
            {
                comPorts.Add(new ComPort
                {
                    Port = port,
                    Description = GetFriendlyName(port) ?? string.Empty
                });
            }
            return comPorts;
        }

        /// <summary>
        /// An exception from any service ends the search for this port. It is logged, and null is
        /// returned, because a non-null name would already have been returned.
        /// </summary>
        private string GetFriendlyName(string availablePort)
        {
            string pinPadFriendlyName = null;
            try
            {
                foreach (var friendlyNameService in friendlyNameServices)
                {
                    pinPadFriendlyName = friendlyNameService.GetFriendlyName(availablePort);
                    if (pinPadFriendlyName != null)
                        return pinPadFriendlyName;
                }
            }
            catch (Exception ex)
            {
                log.Error("Unable to get com port friendly name", ex);
            }

            return pinPadFriendlyName;
        }
    }
}
