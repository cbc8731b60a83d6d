using System;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Rallato.Controls.WPF.MVVM
{
    /// <summary>
    /// An attached <see cref="DependencyProperty"/> that handles all underlying parts of an MVVM locator.
    /// </summary>
    /// <remarks>
    /// This base implementation contains all the underlying infrastructure about attaching a locator to a view.
    /// The view model instantiation needs to be added by overriding the <see cref="GetViewModelInstance"/> method.
    /// </remarks>
    public abstract class ViewModelLocator
    {
        #region Static members

        /// <summary>
        /// Instructs the locator to override the DataContext after an auto-locate operation.
        /// </summary>
        public static readonly DependencyProperty OverrideDataContextProperty =
            DependencyProperty.RegisterAttached(
                "OverrideDataContext",
                typeof(bool),
                typeof(ViewModelLocator),
                new PropertyMetadata(false));

        /// <summary>
        /// If the <see cref="View"/> and the <see cref="ViewModel"/> cannot be in the same assembly, this
        /// allows a user to specify the full assembly name to load the view model from.
        /// </summary>
        public static readonly DependencyProperty ViewModelAssemblyStringProperty =
            DependencyProperty.RegisterAttached(
                "ViewModelAssemblyString",
                typeof(string),
                typeof(ViewModelLocator),
                new PropertyMetadata(null));

        /// <summary>
        /// ViewModelFullName is used to locate an instance of the view model by full class name.
        /// This is not a requirement as the AutoLocateViewModel attached property can handle the default case where the view is named
        /// [View Namespace].[ViewName] and the view model is named [View Namespace].ViewModels.[ViewName]Model.
        /// </summary>
        public static readonly DependencyProperty ViewModelFullNameProperty =
            DependencyProperty.RegisterAttached(
                "ViewModelFullName",
                typeof(string),
                typeof(ViewModelLocator),
                new PropertyMetadata(null));

        /// <summary>
        /// Instructs the locator to automatically instantiate an instance of a view model and set the view's <see cref="FrameworkElement.DataContext"/> to it.
        /// </summary>
        public static readonly DependencyProperty AutoLocateViewModelProperty =
            DependencyProperty.RegisterAttached(
                "AutoLocateViewModel",
                typeof(bool),
                typeof(ViewModelLocator),
                new PropertyMetadata(false, OnAutoLocateViewModelPropertyChanged));

        /// <summary>
        /// Identifies the ViewModelLocator.ViewModelLocator attached dependency property.
        /// </summary>
        public static readonly DependencyProperty ViewModelLocatorProperty =
            DependencyProperty.RegisterAttached(
                "ViewModelLocator",
                typeof(ViewModelLocator),
                typeof(ViewModelLocator),
                new PropertyMetadata(null));

        /// <summary>
        /// Returns the <see cref="ViewModelLocator"/> attached to the specified view.
        /// </summary>
        public static ViewModelLocator GetViewModelLocator(DependencyObject obj)
        {
            return (ViewModelLocator)obj.GetValue(ViewModelLocatorProperty);
        }

        /// <summary>
        /// Sets the <see cref="ViewModelLocator"/> for the specified view.
        /// </summary>
        public static void SetViewModelLocator(DependencyObject obj, ViewModelLocator value)
        {
            obj.SetValue(ViewModelLocatorProperty, value);
        }

        public static bool GetAutoLocateViewModel(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoLocateViewModelProperty);
        }

        public static void SetAutoLocateViewModel(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoLocateViewModelProperty, value);
        }

        public static string GetViewModelFullName(DependencyObject obj)
        {
            return (string)obj.GetValue(ViewModelFullNameProperty);
        }

        public static void SetViewModelFullName(DependencyObject obj, string value)
        {
            obj.SetValue(ViewModelFullNameProperty, value);
        }

        public static string GetViewModelAssemblyString(DependencyObject obj)
        {
            return (string)obj.GetValue(ViewModelAssemblyStringProperty);
        }

        public static void SetViewModelAssemblyString(DependencyObject obj, string value)
        {
            obj.SetValue(ViewModelAssemblyStringProperty, value);
        }

        public static bool GetOverrideDataContext(DependencyObject obj)
        {
            return (bool)obj.GetValue(OverrideDataContextProperty);
        }

        public static void SetOverrideDataContext(DependencyObject obj, bool value)
        {
            obj.SetValue(OverrideDataContextProperty, value);
        }

        #endregion Static members

        #region Methods
        
        /// <summary>
        /// Attempts to get the view model for the given <see cref="view"/>.
        /// </summary>
        /// <param name="view">View for which a view model is needed</param>
        /// <returns>The found view model</returns>
        public object GetViewModel(DependencyObject view)
        {
            Type viewType = view.GetType();
            string viewModelFullName = GetViewModelFullName(view);

            // An explicit full name wins; otherwise the name is built from the view's namespace
            // convention.
            if (string.IsNullOrWhiteSpace(viewModelFullName))
            {
                viewModelFullName = BuildViewModelFullName(viewType);
            }

            //Load view model assembly, if provided:
            Assembly viewModelAssembly = viewType.Assembly;

            if (!string.IsNullOrWhiteSpace(GetViewModelAssemblyString(view)))
            {
                // Assembly.Load takes a full assembly name and throws if it cannot be found;
                // TryGetViewModel turns that into a false result.
                viewModelAssembly = Assembly.Load(GetViewModelAssemblyString(view));
            }

            // throwOnError is true, so a missing type throws here instead of passing null to
            // GetViewModelInstance.
            Type viewModelType = viewModelAssembly.GetType(viewModelFullName, true);

            return GetViewModelInstance(viewModelType);
        }

        /// <summary>
        /// Attempts to get the view model for the given <see cref="view"/>.
        /// </summary>
        /// <param name="view">View for which a view model is needed</param>
        /// <param name="viewModel">Found view model if successful.</param>
        /// <returns>True if view model is found; otherwise - false.</returns>
        public bool TryGetViewModel(DependencyObject view, out object viewModel)
        {
            viewModel = null;
            try
            {
                viewModel = GetViewModel(view);
                return true;
            }
            catch (Exception e)
            {
                // Failures are only written to the console and the DataContext stays as it was.
                Console.WriteLine(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Auto instantiate and set the view's DataContext.
        /// </summary>
        protected static void AutoAlocateViewModel(FrameworkElement element)
        {
            // A DataContext set on the element itself is kept; one merely inherited from the
            // parent is replaced. OverrideDataContext forces replacement in both cases.
            if (element.DataContext != null && element.DataContext != (element.Parent as FrameworkElement)?.DataContext && !GetOverrideDataContext(element))
            {
                return;
            }

            // The locator is taken from the owning window, not the element, so it must be attached
            // to the Window; elements outside a window get no view model.
            Window rootWindow = Window.GetWindow(element);

            if (rootWindow == null)
            {
                return;
            }

            ViewModelLocator viewModelLocator = GetViewModelLocator(rootWindow);

            if (viewModelLocator == null)
            {
                return;
            }

            if (viewModelLocator.TryGetViewModel(element, out object viewModel))
            {
                element.DataContext = viewModel;
            }
        }

        /// <summary>
        /// Builds a view model name for a given <see cref="viewType"/>.
        /// </summary>
        /// <remarks>
        /// As view = View.Namespace.ViewName then => viewModel = View.Namespace.ViewModels.ViewNameModel
        /// So ViewModel simply replaces View in the original full name.
        /// </remarks>
        /// <param name="viewType">A type for which a view model is needed</param>
        /// <returns>A built name of a view model for <see cref="viewType"/></returns>
        protected static string BuildViewModelFullName(Type viewType)
        {
            // The last namespace segment is swapped for ViewModels, e.g.
            // App.Screens.Views.OrderView gives App.Screens.ViewModels.OrderViewModel. A
            // global-namespace type has a null Namespace and throws here.
            string[] splitNamespace = viewType.Namespace.Split('.');
            string[] viewNamespace = splitNamespace.Take(splitNamespace.Length - 1).ToArray();
            string parentNamespace = string.Join(".", viewNamespace) + ".ViewModels"; ;
            string viewModelName = viewType.Name + "Model";

            return parentNamespace + "." + viewModelName;
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Derived locators decide how the resolved type is created, for example through a
        /// container.
        /// </summary>
        protected abstract object GetViewModelInstance(Type viewModelType);

        #endregion Abstract methods

        #region Private members

        private static void OnAutoLocateViewModelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Turning the property off does not detach a Loaded handler that was already added.
            if (GetAutoLocateViewModel(d) == false)
            {
                return;
            }

            if (!(d is FrameworkElement frameworkElement))
            {
                return;
            }

            // Deferred to Loaded because Window.GetWindow and the inherited DataContext are not
            // yet set when the attached property is applied.
            frameworkElement.Loaded += OnViewLoaded;
        }

        private static void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).Loaded -= OnViewLoaded;
            AutoAlocateViewModel(sender as FrameworkElement);
        }

        #endregion
    }
}
