/*
 * Base for view models that publish property changes: Set stores a new value in the backing field
 * and then raises PropertyChanged under the calling property's name.
 */
namespace ProviderCreditBalancesManager.MVVMCore {
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Abstract Base Class for MVVM pattern
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

        // Allows derived classes to raise the event
        protected virtual void OnPropertyChanged(string propertyName) {
            // The null check skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, and Set notifies
        /// on every call, even when the new value equals the old one.
        /// </summary>
        protected virtual void Set<TProperty>(
                    ref TProperty field,
                    TProperty value,
                    [CallerMemberName]string propertyName = null) {
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
