/*
 * Defines a button whose look comes from the default style keyed to its own type. Its four
 * registered properties (icon element, orientation, whether text shows, and a layout-ratio flag)
 * have no change callbacks, so they only take effect through that style's bindings or triggers.
 * AutomationId is only another name for the Name property, so setting one sets the other.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom
{
    public class ButtonBarButton : Button {
        /// <summary>
        /// A FrameworkElement can have only one parent, so each button needs its own icon element
        /// and cannot share one with another button.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(FrameworkElement), typeof(ButtonBarButton), new PropertyMetadata(null));

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ButtonBarButton), new PropertyMetadata(Orientation.Horizontal));

        /// <summary>
        /// ShowText defaults to true; the module button bar turns it off for every button while its
        /// width is below MinLabelVisibilityWidth.
        /// </summary>
        public static readonly DependencyProperty ShowTextProperty = DependencyProperty.Register("ShowText", typeof(bool), typeof(ButtonBarButton), new PropertyMetadata(true));

        public static readonly DependencyProperty UseAlternateLayoutRatioProperty = DependencyProperty.Register("UseAlternateLayoutRatio", typeof(bool), typeof(ButtonBarButton), new PropertyMetadata(false));

        static ButtonBarButton()
        {
            // Without this override the control would use the plain Button style and ignore the
            // template made for this type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof (ButtonBarButton), new FrameworkPropertyMetadata(typeof(ButtonBarButton)));
        }

        public bool UseAlternateLayoutRatio
        {
            get { return (bool)GetValue(UseAlternateLayoutRatioProperty); }
            set { SetValue(UseAlternateLayoutRatioProperty, value); }
        }


       public Orientation Orientation
        {
            get { return (Orientation) GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public FrameworkElement Icon
        {
            get { return (FrameworkElement) GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public bool ShowText
        {
            get { return (bool) GetValue(ShowTextProperty); }
            set { SetValue(ShowTextProperty, value); }
        }

        /// <summary>
        /// Provides a way to set the automation id as we'd get via CodedUI tool.  Note that
        /// automation id is the same as name (x:Name)
        /// </summary>
        public string AutomationId
        {
            get { return Name; }
            set { Name = value; }
        }
    }
}
