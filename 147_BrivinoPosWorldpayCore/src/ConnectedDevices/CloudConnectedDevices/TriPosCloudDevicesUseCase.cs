/*
 * Opens the cloud device dialog for adding or editing a lane and then reloads the device list from
 * the cloud device service. The dialog is filled from a blank model for a new device or from the
 * stored device for an edit, and is shown through TriPosCloudDevicePresenter. Once the dialog call
 * returns, the reloaded list is reported as Saved; an exception anywhere on that path is logged,
 * shown as a communication failure and reported as Canceled with no device list.
 */
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Brivino.Logging;
using Brivino.Pos.Entities;
using Brivino.Pos.Core.ComPorts;
using Brivino.Pos.Worldpay.Core.Settings;
using System;
using Brivino.Core.Entities;

namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public class TriPosCloudDevicesUseCase : IManageConnectedDeviceUseCase
    {
        const string UnableToCommunicateWithTriPosErrorMessage = @"Unable to communicate with triPOS.";
        readonly string UnableToCommunicateWithTriPosErrorActionStep =
            @"Please check your internet connection on this computer and retry the transaction. If the problem persists, please contact the " +
            BrivinoProductFactory.SupportName + " team at " + 
            BrivinoProductFactory.SupportPhoneNumber + " and press the option for Support.";

        ILog log = Brivino.Logging.Logging.MakeLogger(typeof(TriPosCloudDevicesUseCase));
        private readonly ITriPosDeviceView triPosDeviceView;
        private readonly IMessagePresenter messagePresenter;
        private readonly CloudDeviceService deviceService;

        public TriPosCloudDevicesUseCase(ITriPosDeviceView triPosDeviceView, CloudDeviceService deviceService, IMessagePresenter messagePresenter)
        {
            this.triPosDeviceView = triPosDeviceView;
            this.messagePresenter = messagePresenter;
            this.deviceService = deviceService;
        }

        /// <summary>
        /// The lane is looked up before the dialog opens, so a lookup failure ends in the Canceled
        /// response without showing the dialog.
        /// </summary>
        public ManageConnectedDeviceResponse EditDevice(IInvoker invoker, IDataId dataId, int selectedLaneId)
        {
            try
            {
                var presenter = new TriPosCloudDevicePresenter(triPosDeviceView);

                presenter.Present(invoker, BuildEditModel(dataId, selectedLaneId), false);

                // Reports Saved whether or not the dialog changed anything, since no result from
                // the dialog is read.
                return GetUpdatedDeviceList(dataId);
            }
            catch (Exception ex)
            {
                log.Error(UnableToCommunicateWithTriPosErrorMessage, ex);
                var messageDetails = new MessageDetails()
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = UnableToCommunicateWithTriPosErrorMessage,
                    ActionStep = UnableToCommunicateWithTriPosErrorActionStep
                };
                messagePresenter.DisplayErrorMessage(messageDetails);
            }

            return new ManageConnectedDeviceResponse()
            {
                Result = SaveSettingsResult.Canceled
            };
        }

        public ManageConnectedDeviceResponse AddDevice(IInvoker invoker, IDataId dataId)
        {
            try
            {
                var presenter = new TriPosCloudDevicePresenter(triPosDeviceView);

                presenter.Present(invoker, BuildModel(dataId), true);

                return GetUpdatedDeviceList(dataId);

            }
            catch (Exception ex)
            {
                log.Error(UnableToCommunicateWithTriPosErrorMessage, ex);
                var messageDetails = new MessageDetails()
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = UnableToCommunicateWithTriPosErrorMessage,
                    ActionStep = UnableToCommunicateWithTriPosErrorActionStep
                };
                messagePresenter.DisplayErrorMessage(messageDetails);
            }

            return new ManageConnectedDeviceResponse()
            {
                Result = SaveSettingsResult.Canceled
            };
        }

        /// <summary>
        /// Public so callers can refresh without opening a dialog; called directly, an exception
        /// from GetDevices propagates instead of becoming Canceled.
        /// </summary>
        public ManageConnectedDeviceResponse GetUpdatedDeviceList(IDataId dataId)
        {
            var devices = deviceService.GetDevices(dataId);

            return new ManageConnectedDeviceResponse
            {
                Result = SaveSettingsResult.Saved,
                Devices = devices
            };
        }

        /// <summary>
        /// LaneId 0 stands for no lane yet, and ActivationCode is left unset for the user to fill
        /// in the activation code field that new devices show.
        /// </summary>
        TriPosCloudDeviceModel BuildModel(IDataId dataId)
        {
            return new TriPosCloudDeviceModel
            {
                Description = string.Empty,
                LaneId = 0,
                IdleMessage = string.Empty,
                DataId = dataId
            };
        }

        /// <summary>
        /// Only the description and idle message come from the stored device; the activation code
        /// is not loaded, and the edit form hides that field.
        /// </summary>
        TriPosCloudDeviceModel BuildEditModel(IDataId dataId, int laneId)
        {
            var cloudDevice = deviceService.GetCloudDevice(dataId, laneId);

            return new TriPosCloudDeviceModel
            {
                Description = cloudDevice.Description,
                LaneId = laneId,
                IdleMessage = cloudDevice.IdleMessage,
                DataId = dataId
            };
        }
    }
}
