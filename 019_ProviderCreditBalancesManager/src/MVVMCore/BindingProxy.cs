/*
 * Holds any object in its Data dependency property. As a Freezable kept in resources, it lets XAML
 * elements outside the visual tree bind to that object through the proxy.
 */
namespace ProviderCreditBalancesManager.MVVMCore {
    using System.Windows;

    /// <summary>
    /// Proxy class for binding to UI properties
	/// </summary>
	public class BindingProxy : Freezable
	{
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(nameof(Data), typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        /// <summary>
        /// Freezable requires this factory so WPF can clone the proxy when it copies the resource.
        /// </summary>
        protected override Freezable CreateInstanceCore() {
            return new BindingProxy();
        }
    }
}
