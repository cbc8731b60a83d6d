/*
 * Hands callers the dispatcher of the current WPF Application, the object that runs its UI thread.
 */
namespace ProviderCreditBalancesManager.Helpers {
    using Rallato.Common.Helpers;
    using System.Windows;
    using System.Windows.Markup;
    using System.Windows.Threading;

    public class WPFDispatcherHelper : IDispatcherHelper {
        public Dispatcher GetDispatcher() {
            return Application.Current.Dispatcher;
        }
    }
}
