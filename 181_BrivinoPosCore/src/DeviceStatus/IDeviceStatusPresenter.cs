/*
 * Declares the device status display: opening and closing it, and the state steps for connecting,
 * setting up, updating and processing. It also covers readiness for payment, refund, void or
 * preauthorization, and an action wired to a user input button.
 */
using System;

namespace Brivino.Pos.Core.DeviceStatus
{
    public interface IDeviceStatusPresenter
    {
        void PresentDeviceStatus();

        void CloseDeviceStatus();

        void DeviceConnecting();

        void DeviceIsSettingUp();

        void DeviceIsReadyForPayment(DeviceReadyModel deviceReadyModel);

        void DeviceIsReadyForRefund(DeviceReadyModel deviceReadyModel);

        void DeviceIsReadyForVoidTransaction(DeviceReadyModel deviceReadyModel);

        void DeviceIsReadyForPreAuthorization();

        void DeviceIsUpdating();

        void Processing();

        void SetUserInputButtonCommand(Action action);
    }
}
