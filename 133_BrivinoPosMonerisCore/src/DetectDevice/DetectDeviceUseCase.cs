/*
 * Finds which serial port a PINpad is on and looks up its ECR id. DetectDevice lists the available
 * COM ports and keeps those whose description names a Sagem or Ingenico Telium device. Holding the
 * terminal service's TerminalSyncRoot lock, it tries each of them in order: switch the service to
 * the port, connect without an ECR id, and on success read the serial number, close the connection
 * and map the serial to an ECR id from the global Moneris settings. The first port that connects
 * wins. If no port matches or none connects, an Error result with a fixed message is returned.
 * Both results carry the presentation of all available ports.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.Settings;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.DetectDevice
{
    public class DetectDeviceUseCase
    {
        private readonly IDeviceDetectionService deviceDetectionService;
        private readonly IDeviceStatusPresenter deviceStatusPresenter;
        private readonly MonerisTerminalActionService terminalService;
        private readonly IGlobalMonerisSettingsService globalMonerisSettingsService;
        private readonly ILog log = Brivino.Logging.Logging.MakeLogger(typeof (DetectDeviceUseCase));

        public DetectDeviceUseCase(IDeviceDetectionService deviceDetectionService, IDeviceStatusPresenter deviceStatusPresenter, MonerisTerminalActionService terminalService, IGlobalMonerisSettingsService globalMonerisSettingsService)
        {
            this.deviceDetectionService = deviceDetectionService;
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.terminalService = terminalService;
            this.globalMonerisSettingsService = globalMonerisSettingsService;
        }

        public DetectDeviceResults DetectDevice()
        {
            HashSet<ComPort> availablePorts = deviceDetectionService.GetAvailableComPorts();
            return DetectDeviceFromAllPorts(availablePorts.ToList());
        }

        private DetectDeviceResults DetectDeviceFromAllPorts(List<ComPort> availablePorts)
        {
            List<string> matchingPorts = GetMatchingComPorts(availablePorts);
            // With no matching port, the lock is never taken and DeviceConnecting is not called.
            if (matchingPorts.Count > 0)
            {
                lock (terminalService.TerminalSyncRoot)
                {
                    deviceStatusPresenter.DeviceConnecting();
                    DetectDeviceResults results = DetectDeviceFromMatchingPorts(availablePorts, matchingPorts);
                    return results;
                }
            }
            return FailedToFindDeviceResults(availablePorts);
        }

        /// <summary>
        /// Matching is case-insensitive through invariant upper-casing. For example, the
        /// description "Ingenico Telium (COM5)" becomes "INGENICO TELIUM (COM5)", matches, and adds
        /// that port's Port value. Order follows the input list.
        /// </summary>
        private static List<string> GetMatchingComPorts(IEnumerable<ComPort> availableComPort)
        {
            var matchingPorts = new List<string>();
            foreach (ComPort comPort in availableComPort)
            {
                if (comPort.Description.ToUpper(CultureInfo.InvariantCulture).Contains("SAGEM TELIUM") ||
                    comPort.Description.ToUpper(CultureInfo.InvariantCulture).Contains("INGENICO TELIUM"))
                {
                    matchingPorts.Add(comPort.Port);
                }
            }
            return matchingPorts;
        }

        /// <summary>
        /// An exception on one port is logged and the loop moves to the next port. A connection
        /// that returns Error without throwing also moves on. Reaching the end means no port worked
        /// and gives the failure result.
        /// </summary>
        private DetectDeviceResults DetectDeviceFromMatchingPorts(List<ComPort> availablePorts, List<string> matchingPorts)
        {
            foreach (var portToTry in matchingPorts)
            {
                try
                {
                    terminalService.ChangeComPort(portToTry);
                    ConnectionResponse connectionResponse = terminalService.ConnectToTerminalWithoutEcrId();
                    if (connectionResponse.Result == ConnectionResponse.ConnectionResult.Success)
                    {
                        // The serial number is read before CloseConnectionToTerminal, while the
                        // connection is still open.
                        string serialNumber = terminalService.GetTerminalSerialNumber();
                        terminalService.CloseConnectionToTerminal();

                        string ecrId = GetEcrId(serialNumber);
                        return FoundDeviceResults(availablePorts, portToTry, serialNumber, ecrId);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Failed to detect and connect to device on [{0}] with exception [{1}]", portToTry, ex));
                }
            }
            return FailedToFindDeviceResults(availablePorts);
        }

        /// <summary>
        /// An empty or null serial gives an empty ECR id without loading settings; otherwise
        /// TerminalIds maps the serial to its ECR id.
        /// </summary>
        private string GetEcrId(string serialNumber)
        {
            if (String.IsNullOrEmpty(serialNumber)) { return String.Empty; }
            GlobalMonerisSettings globalMonerisSettings = globalMonerisSettingsService.GetGlobalMonerisSettings();
            return globalMonerisSettings.TerminalIds.GetEcrId(serialNumber);
        }

        /// <summary>
        /// Message is null here, which DetectDeviceController uses to skip its error dialog.
        /// </summary>
        private static DetectDeviceResults FoundDeviceResults(IEnumerable<ComPort> availablePorts, string portDeviceIsOn, string serialNumber, string ecrId)
        {
            return new DetectDeviceResults
            {
                Result = DetectDeviceResults.DetectDeviceResult.Completed,
                ComPortDeviceIsOn = portDeviceIsOn,
                SerialNumber = serialNumber,
                EcrId = ecrId,
                AvailableComPorts = ComPortPresenter.GetAvailablePortsPresentation(availablePorts),
                Message = null,
            };
        }

        /// <summary>
        /// Port, serial and ECR id are empty strings rather than null, so String.IsNullOrEmpty
        /// checks on ComPortDeviceIsOn treat this result as not found.
        /// </summary>
        private static DetectDeviceResults FailedToFindDeviceResults(IEnumerable<ComPort> availablePorts)
        {
            return new DetectDeviceResults
            {
                Result = DetectDeviceResults.DetectDeviceResult.Error,
                ComPortDeviceIsOn = String.Empty, 
                SerialNumber = String.Empty, 
                EcrId = String.Empty, 
                AvailableComPorts = ComPortPresenter.GetAvailablePortsPresentation(availablePorts),
                Message = CreateTerminalErrorDetails(),
            };
        }

        static MessageDetails CreateTerminalErrorDetails()
        {
            return new MessageDetails
            {
                ActionStep = "Please make sure the device drivers are installed and that it is connected to the computer" +
                    " before trying again.",
                Message = "Unable to detect a PINpad device.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }
    }
}
