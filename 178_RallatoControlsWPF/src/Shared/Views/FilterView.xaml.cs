/*
 * Code-behind for a user control that builds its XAML content and exposes
 * TargetCollectionViewSource, a dependency property defaulting to null, so markup can bind a
 * CollectionViewSource to the control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Rallato.Controls.WPF.Shared.Views
{
    /// <summary>
    /// Interaction logic for FilterView.xaml
    /// </summary>
    public partial class FilterView : UserControl
    {
        public FilterView()
        {
            InitializeComponent();
        }

        public CollectionViewSource TargetCollectionViewSource
        {
            get { return (CollectionViewSource)GetValue(TargetCollectionViewSourceProperty); }
            set { SetValue(TargetCollectionViewSourceProperty, value); }
        }

        public static readonly DependencyProperty TargetCollectionViewSourceProperty =
            DependencyProperty.Register("TargetCollectionViewSource", typeof(CollectionViewSource), typeof(FilterView), new PropertyMetadata(null));
    }
}
