namespace Brivino.Gui.Mvvm
{
    /// <summary>
    /// A view of one view-model: shown modal or modeless, closed on request, and the invoker that
    /// its view-model notifies through.
    /// </summary>
    public interface IView<in TViewModel> : IViewable<TViewModel>, IClosable, IInvoker
    {
    }
}
