/*
 * Adds three properties to a headered content control: an icon, an expanded state and whether
 * collapsing is allowed. It also points the control at its own default style. The class itself
 * never reads these properties.
 */
using System.Windows;
using System.Windows.Controls;
using Rallato.Controls.WPF.Custom.Helpers;

namespace Rallato.Controls.WPF.Custom
{
    public class HeaderedContainer : HeaderedContentControl
    {
        public static readonly DependencyProperty IconProperty;
        public static readonly DependencyProperty IsExpandedProperty;
        public static readonly DependencyProperty CanCollapseProperty;

        static HeaderedContainer()
        {
            IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(HeaderedContainer), new PropertyMetadata(null));
            // IsExpanded starts true and binds two-way by default, so a binding writes changes
            // back to its source without asking for TwoWay.
            IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(HeaderedContainer), new FrameworkPropertyMetadata(true)
            {
                BindsTwoWayByDefault = true
            });
            // CanCollapse is a plain flag. Nothing in this class stops IsExpanded from being set
            // to false while CanCollapse is false.
            CanCollapseProperty = DependencyProperty.Register("CanCollapse", typeof(bool), typeof(HeaderedContainer), new PropertyMetadata(true));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderedContainer), new FrameworkPropertyMetadata(typeof(HeaderedContainer)));
        }

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public bool CanCollapse
        {
            get { return (bool)GetValue(CanCollapseProperty); }
            set { SetValue(CanCollapseProperty, value); }
        }
    }

}
