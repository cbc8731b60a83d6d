/*
 * Declares two string dependency properties, DateLabel and ManualDateLabel, so the view's labels
 * can be set or bound; each reads "As of" until a value is set.
 */
using System.Windows;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for DateSelectionView.xaml
    /// </summary>
    public partial class DateSelectionView
    {
        public DateSelectionView()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty DateLabelProperty = DependencyProperty.Register(nameof(DateLabel), typeof(string),
            typeof(DateSelectionView), new PropertyMetadata("As of"));

        public string DateLabel
        {
            get => (string)GetValue(DateLabelProperty);
            set => SetValue(DateLabelProperty, value);
        }

        /// <summary>
        /// Registered under a literal name, which has to stay identical to the ManualDateLabel
        /// wrapper for XAML to resolve the property.
        /// </summary>
        public static readonly DependencyProperty ManualDateLabelProperty = DependencyProperty.Register("ManualDateLabel", typeof(string),
            typeof(DateSelectionView), new PropertyMetadata("As of"));

        public string ManualDateLabel
        {
            get => (string)GetValue(ManualDateLabelProperty);
            set => SetValue(ManualDateLabelProperty, value);
        }
    }
}
