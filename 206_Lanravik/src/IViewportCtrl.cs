namespace Lanravik
{
    /// <summary>
    /// The viewport control's interfaces that ViewportCtrlClass names; nothing calls through them.
    /// </summary>
    public interface IViewportCtrl
    {
    }

    public interface ViewportCtrl : IViewportCtrl
    {
    }
}
