/*
 * Drives the form for adding or editing a lane. EditDevice gathers the available COM ports and
 * supported pin pads, then looks up the device on the chosen lane. It builds a form model for
 * either a new lane or an existing one, hands that model to the presenter, and then returns the
 * device list read afresh. The ports and pin pads live in fields that the private builders read,
 * so the fields must be loaded before any builder runs. Any exception along the way is logged,
 * shown to the user as a communication error and reported as NotSaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Logging;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Worldpay.Core.Settings;


namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.UsbConnectedDevices
{
    public class ManageConnectedDeviceUseCase : IManageConnectedDeviceUseCase
    {
        private readonly DeviceService deviceService;
        private readonly IMessagePresenter messagePresenter;
        private readonly IManageConnectedDevicePresenter manageConnectedDevicePresenter;
        private readonly IGlobalWorldpaySettingsService globalWorldpaySettingsService;
        private readonly IDeviceDetectionUseCase deviceDetectionUseCase;
        private readonly IDeviceDetectionService deviceDetectionService;
        private readonly ISupportedPinPadsDao supportedPinPadsDao;
        private readonly INextLaneIdDao nextLaneIdDao;

        /// <summary>
        /// Overwritten at the start of every EditDevice call and read by the builders below instead
        /// of being passed as parameters.
        /// </summary>
        private HashSet<ComPort> availableComPorts;
        private List<PinPad> availablePinPads;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ManageConnectedDeviceUseCase));

        public ManageConnectedDeviceUseCase(DeviceService deviceService, IMessagePresenter messagePresenter,
            IManageConnectedDevicePresenter manageConnectedDevicePresenter,
            IGlobalWorldpaySettingsService globalWorldpaySettingsService,
            IDeviceDetectionUseCase deviceDetectionUseCase, IDeviceDetectionService deviceDetectionService,
            ISupportedPinPadsDao supportedPinPadsDao, INextLaneIdDao nextLaneIdDao)
        {
            this.deviceService = deviceService;
            this.messagePresenter = messagePresenter;
            this.manageConnectedDevicePresenter = manageConnectedDevicePresenter;
            this.globalWorldpaySettingsService = globalWorldpaySettingsService;
            this.deviceDetectionUseCase = deviceDetectionUseCase;
            this.deviceDetectionService = deviceDetectionService;
            this.supportedPinPadsDao = supportedPinPadsDao;
            this.nextLaneIdDao = nextLaneIdDao;
        }

        public ManageConnectedDeviceResponse AddDevice(IInvoker invoker, IDataId dataId)
        {
            throw new NotImplementedException("Not to be implemented in this class. Should call EditDevice()");
        }

        /// <summary>
        /// Reports Saved because it only reads. EditDevice also ends here after presenting the
        /// form.
        /// </summary>
        public ManageConnectedDeviceResponse GetUpdatedDeviceList(IDataId dataId)
        {
            var devices = deviceService.GetDevices(dataId);
            return new ManageConnectedDeviceResponse { Result = SaveSettingsResult.Saved, Devices = devices };
        }

        /// <summary>
        /// The two loads must come before CreateManageConnectedDevice, because the builders read
        /// the fields rather than arguments.
        /// </summary>
        public ManageConnectedDeviceResponse EditDevice(IInvoker invoker, IDataId dataId, int selectedLaneId)
        {
            try
            {
                availableComPorts = deviceDetectionService.GetAvailableComPorts();
                availablePinPads = supportedPinPadsDao.Load();
                // A null device here means the lane has no device, which leads to the new-lane
                // model.
                var selectedDevice = deviceService.GetSerialDevice(dataId, selectedLaneId);
                var viewModel = CreateManageConnectedDevice(dataId, selectedDevice);
                manageConnectedDevicePresenter.Present(invoker, viewModel);
                // Returns Saved with the current list no matter what happened in the form.
                return GetUpdatedDeviceList(dataId);
            }
            catch (Exception exception)
            {
                // Catches every exception type, including failures from the loads, the lookup and
                // the presenter. All of them are logged and shown with the same triPOS message.
                log.Error("Unable to communicate with triPOS", exception);
                var errorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "Unable to communicate with triPOS.",
                    ActionStep = "This issue may be resolved by restarting Windows. If the problem persists, please contact the " + BrivinoProductFactory.SupportName + " team at " + BrivinoProductFactory.SupportPhoneNumber + " and press the option for Support.",
                };
                messagePresenter.DisplayErrorMessage(errorMessageDetails);
            }

            // Devices stays null on this path, so callers must check Result before using the list.
            return new ManageConnectedDeviceResponse { Result = SaveSettingsResult.NotSaved };
        }

        private ManageConnectedDeviceModel CreateManageConnectedDevice(IDataId dataId, Device device)
        {
            if (device == null)
            {
                return CreateNewDeviceModel(dataId);
            }

            return CreateExisting(dataId, device);
        }

        /// <summary>
        /// Keeps the device's stored values, except for its driver. The driver takes the spelling
        /// from the supported list, or becomes the default when the list no longer contains it.
        /// </summary>
        private ManageConnectedDeviceModel CreateExisting(IDataId dataId, Device device)
        {
            return new ManageConnectedDeviceModel
            {
                SelectedPinPadDriver = GetDriverFromAvailablePinPads(device.Driver),
                AvailablePinPads = availablePinPads,
                ComPort = device.ComPort,
                LaneId = device.LaneId,
                Description = device.Description,
                IdleScreenMessage = device.IdleScreenMessage,
                IsNewLane = false,
                TerminalId = BrivinoProductFactory.TerminalId,
                AvailableComPorts = availableComPorts,
                DataId = dataId
            };
        }

        /// <summary>
        /// Example: a stored driver "ingenicorba" matches a listed "IngenicoRba", so the listed
        /// spelling is returned. A driver that is not listed yields GetDefaultPinPad's result.
        /// </summary>
        private string GetDriverFromAvailablePinPads(string deviceDriver)
        {
            foreach (var pinPad in availablePinPads)
            {
                if (pinPad.Driver.Equals(deviceDriver, StringComparison.CurrentCultureIgnoreCase))
                {
                    return pinPad.Driver;
                }
            }

            return GetDefaultPinPad(availablePinPads);
        }

        /// <summary>
        /// Starts a new lane from detection. The detected port is preselected, its driver is chosen
        /// by description match, the lane id comes from nextLaneIdDao, and the text fields start
        /// blank.
        /// </summary>
        private ManageConnectedDeviceModel CreateNewDeviceModel(IDataId dataId)
        {
            var detectedComPort = deviceDetectionUseCase.DetectComPort(availableComPorts);
            return new ManageConnectedDeviceModel
            {
                SelectedPinPadDriver = GetInstalledDeviceOrDefault(detectedComPort),
                AvailablePinPads = availablePinPads,
                ComPort = detectedComPort.Port,
                LaneId = nextLaneIdDao.GetNextId(),
                Description = string.Empty,
                IdleScreenMessage = string.Empty,
                IsNewLane = true,
                TerminalId = BrivinoProductFactory.TerminalId,
                AvailableComPorts = availableComPorts,
                DataId = dataId
            };
        }

        /// <summary>
        /// Matching lowercases both sides with the invariant culture. Example: the description "Pad
        /// X (COM4)" contains the name "pad x", so that pin pad's Driver is returned.
        /// </summary>
        private string GetInstalledDeviceOrDefault(ComPort detectedComPort)
        {
            foreach (var pinPad in availablePinPads)
            {
                try
                {
                    if (detectedComPort.Description.ToLowerInvariant().Contains(pinPad.DriverFriendlyName.ToLowerInvariant()))
                    {
                        return pinPad.Driver;
                    }
                }
                catch
                {
                }
            }

            return GetDefaultPinPad(availablePinPads);

        }

        /// <summary>
        /// Returns the Driver of the first pin pad flagged IsDefault. If no pad is flagged, or the
        /// list is empty or null, First throws and the catch returns the fixed "IngenicoRba".
        /// </summary>
        private string GetDefaultPinPad(List<PinPad> pinPads)
        {
            try
            {
                return pinPads.First(pinPad => pinPad.IsDefault).Driver;
            }
            catch (Exception)
            {
                return "IngenicoRba";
            }
        }


    }
}
