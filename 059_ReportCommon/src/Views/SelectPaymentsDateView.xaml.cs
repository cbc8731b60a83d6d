using System.Windows;
using System.Windows.Controls;

using Rallato.Controls.WPF.Converters;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectPaymentsDate.xaml
    /// </summary>
    public partial class SelectPaymentsDateView : UserControl
    {
        /// <summary>
        /// When this changes, the shared ValueToDescriptionConverter resource switches between
        /// normal and alternate descriptions.
        /// </summary>
        public static readonly DependencyProperty UseFiscalYearProperty =
            DependencyProperty.Register(nameof(UseFiscalYear),
                typeof(bool),
                typeof(SelectPaymentsDateView),
                new PropertyMetadata(false, PropertyChangedCallback));

        public bool UseFiscalYear
        {
            get => (bool)GetValue(UseFiscalYearProperty);
            set => SetValue(UseFiscalYearProperty, value);
        }

        public SelectPaymentsDateView()
        {
            InitializeComponent();
            // Resets the converter to normal descriptions on creation, so a shared converter left
            // in fiscal-year mode by another view does not carry over.
            ApplyFiscalYear(this, false);
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selectView = d as SelectPaymentsDateView;
            if (selectView != null)
            {
                // A value that is not a bool gives null, which GetValueOrDefault turns into false.
                ApplyFiscalYear(selectView, e.NewValue as bool?);
            }
        }

        private static void ApplyFiscalYear(FrameworkElement view, bool? value)
        {
            // Due to databinding issues, we cannot directly set the ValueToDescriptionConverter.UseAltDescription
            //   to this.UseFiscalYear
            // Performing the databinding with the converter run into issues when we attempt to use a different
            //   SelectPaymentsDateView that didn't have this.UseFiscalYear set.
            // To reduce complexity, we apply this when needed.
            var converter = (ValueToDescriptionConverter)view.FindResource("ValueToDescriptionConverter");
            // The cast throws if the resource has another type, and FindResource throws if the key
            // is missing, so this check only covers a null resource.
            if (converter != null)
            {
                converter.UseAltDescription = value.GetValueOrDefault();
            }
        }
    }
}
