namespace Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices
{
    public interface ITriPosDeviceView
    {
        /// <summary>
        /// Shows the cloud triPOS device view model.
        /// </summary>
        void View(TriPosCloudDeviceViewModel model);
    }
}
