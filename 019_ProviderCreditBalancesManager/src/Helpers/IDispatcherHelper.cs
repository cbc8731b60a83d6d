namespace Rallato.Common.Helpers
{
    using System.Windows.Threading;

    /// <summary>
    /// Hands the view models the dispatcher of the UI thread, so that loads on other threads can update the view.
    /// </summary>
    public interface IDispatcherHelper
    {
        Dispatcher GetDispatcher();
    }
}
