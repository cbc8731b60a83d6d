/*
 * Code-behind for a date range picker that passes three dependency properties on to its view model
 * and to a shared converter resource. Changes to UseFiscalYear switch the UseAltDescription flag
 * on the "ValueToDescriptionConverter" resource. The constructor sets that flag to false first.
 * IsFutureDateAllowed goes to the DateRangeSelectionViewModel's ToggleAllowFutureDateCommand when
 * the property changes and when the data context changes. On a data context change the control
 * also copies its validation message into the view model, then binds its own property back to the
 * view model's message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Rallato.Controls.WPF.Converters;
using Report.Common.Properties;
using Report.Common.ViewModels;
using ValueToDescriptionConverter = Rallato.Controls.WPF.Converters.ValueToDescriptionConverter;

// ReSharper disable InconsistentNaming

namespace Report.Common.Views
{
    public partial class DateRangeSelectionView : UserControl
    {
        /// <summary>
        /// Defaults to false, and the callback only runs on real changes, so the constructor has to
        /// apply the default itself.
        /// </summary>
        public static readonly DependencyProperty UseFiscalYearProperty =
            DependencyProperty.Register("UseFiscalYear",
                typeof (bool),
                typeof (DateRangeSelectionView),
                new PropertyMetadata(
                    false, PropertyChangedCallback));

        public static readonly DependencyProperty IsFutureDateAllowedProperty =
            DependencyProperty.Register("IsFutureDateAllowed",
                typeof (bool), typeof (DateRangeSelectionView),
                new PropertyMetadata(false, IsFutureDateAllowedPropertyChanged));

        /// <summary>
        /// Defaults to a resource string and has no change callback, so the value reaches the view
        /// model only during a data context change.
        /// </summary>
        public static readonly DependencyProperty DateFutureValidationMessageProperty =
            DependencyProperty.Register("DateFutureValidationMessage", typeof (string),
                typeof (DateRangeSelectionView),
                new PropertyMetadata(Properties.Resources.DateFutureValidationMessage));

        public DateRangeSelectionView()
        {
            InitializeComponent();
            // Runs after InitializeComponent so resources declared in the control's XAML can be
            // found, and sets the converter to match the false default.
            ApplyFiscalYear(this, false);

            DataContextChanged += OnDataContextChanged;
        }

        public bool UseFiscalYear
        {
            get { return (bool) GetValue(UseFiscalYearProperty); }
            set { SetValue(UseFiscalYearProperty, value); }
        }

        //
        // Future date validation properties
        //
        public bool IsFutureDateAllowed
        {
            get { return (bool) GetValue(IsFutureDateAllowedProperty); }
            set { SetValue(IsFutureDateAllowedProperty, value); }
        }

        public string DateFutureValidationMessage
        {
            get { return (string) GetValue(DateFutureValidationMessageProperty); }
            set { SetValue(DateFutureValidationMessageProperty, value); }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DateRangeSelectionView;

            if (view != null)
            {
                // A value that is not a bool becomes null here and is treated as false by
                // ApplyFiscalYear.
                ApplyFiscalYear(view, e.NewValue as bool?);
            }
        }

        private static void ApplyFiscalYear(FrameworkElement view, bool? value)
        {
            // The converter is one resource instance, so this flag affects every binding that uses
            // it.
            var converter = (ValueToDescriptionConverter) view.FindResource("ValueToDescriptionConverter");
            if (converter != null)
            {
                converter.UseAltDescription = value ?? false;
            }
        }

        /// <summary>
        ///     Called when IsFutureDateAllowed value changes
        ///     Triggers execution of ToggleAllowFutureDateCommand on the ViewModel
        /// </summary>
        private static void IsFutureDateAllowedPropertyChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var view = d as DateRangeSelectionView;

            view?.ExecuteToggleFutureDateCommand();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Without this call, a value set before the view model arrived, for example in XAML,
            // would never reach the new view model, because only later changes would.
            ExecuteToggleFutureDateCommand();

            UpdateDateFutureValidationMessage();
        }

        private void ExecuteToggleFutureDateCommand()
        {
            var vm = DataContext as DateRangeSelectionViewModel;

            if (vm != null && vm.ToggleAllowFutureDateCommand.CanExecute(null))
            {
                // The current bool is the command parameter. If there is no view model or
                // CanExecute is false, the value is not delivered until the next change or context
                // switch.
                vm.ToggleAllowFutureDateCommand.Execute(IsFutureDateAllowed);
            }
        }

        private void UpdateDateFutureValidationMessage()
        {
            var vm = DataContext as DateRangeSelectionViewModel;

            if (vm != null)
            {
                // The value is copied before binding because the binding then replaces the local
                // value with the view model's. In the other order, a message set on the control
                // would be lost.
                vm.DateFutureValidationMessage = DateFutureValidationMessage;
                SetBinding(DateFutureValidationMessageProperty, new Binding("DateFutureValidationMessage")
                {
                    Source = DataContext
                });
            }
        }
    }
}
