/*
 * Extends the standard combo box so that every key press first records, in an attached flag,
 * whether it was an arrow or page key. Releasing Space opens the drop-down.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Rallato.Controls.WPF.Custom
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        /// <summary>
        /// Attached rather than plain, so any element can carry the flag and the static accessors
        /// can read or set it. It is false until the first key press.
        /// </summary>
        public static readonly DependencyProperty IsUserNavigatingProperty = DependencyProperty.RegisterAttached("IsUserNavigating", typeof(bool), typeof(ComboBox), new PropertyMetadata(false));
        public static void SetIsUserNavigating(DependencyObject element, bool value)
        {
            element.SetValue(IsUserNavigatingProperty, value);
        }
        public static bool GetIsUserNavigating(DependencyObject element)
        {
            return (bool)element.GetValue(IsUserNavigatingProperty);
        }

        public ComboBox()
        {
            this.KeyUp += ComboBox.OnKeyUp;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Next and Prior are the Page Down and Page Up keys. Any other key, including Enter or
            // Space, resets the flag to false.
            bool isUserNavigating = e.Key == Key.Down ||
                                    e.Key == Key.Up ||
                                    e.Key == Key.Next ||
                                    e.Key == Key.Prior;

            SetIsUserNavigating(this, isUserNavigating);

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Acts on key release, not press. The type check on sender lets this static handler work
        /// for whichever combo box raised the event.
        /// </summary>
        private static void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                if (sender is System.Windows.Controls.ComboBox comboBox)
                    comboBox.IsDropDownOpen = true;
            }
        }
    }
}
