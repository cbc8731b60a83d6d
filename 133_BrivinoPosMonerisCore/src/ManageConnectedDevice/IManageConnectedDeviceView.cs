namespace Brivino.Pos.Moneris.Core.ManageConnectedDevice
{
    /// <summary>
    /// The connected PIN pad screen: shows the view model the presenter builds.
    /// </summary>
    public interface IManageConnectedDeviceView : Brivino.Gui.Mvvm.IInvoker
    {
        void View(ManageConnectedDeviceViewModel model);
    }
}
