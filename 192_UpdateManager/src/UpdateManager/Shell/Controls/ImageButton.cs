/*
 * Button subclass that holds a normal image and a highlighted image as dependency properties, so a
 * style or template can bind to them. The static constructor points the default style key at this
 * type, so WPF looks up a style keyed by ImageButton instead of Button's.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// Custom control for buttons.
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// Identifies the ImageHighLighted dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageHighLightedProperty = DependencyProperty.Register(
          "ImageHighLighted", typeof(ImageSource),
          typeof(ImageButton), new PropertyMetadata(default(ImageSource)));

        /// <summary>
        /// Identifies the Image dependency property, which is the normal image and defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
          "Image", typeof(ImageSource),
          typeof(ImageButton), new PropertyMetadata(default(ImageSource)));
       
        static ImageButton()
        {
            // Without this override WPF keeps applying Button's default style to this control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton), new FrameworkPropertyMetadata(typeof(ImageButton)));
        }

        public ImageSource ImageHighLighted
        {
            get { return (ImageSource)GetValue(ImageHighLightedProperty); }
            set { SetValue(ImageHighLightedProperty, value); }
        }

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
