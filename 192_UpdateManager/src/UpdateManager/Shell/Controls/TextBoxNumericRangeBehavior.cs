/*
 * Restricts a TextBox to short integers between Minimum and Maximum. It predicts the text that
 * each keystroke or paste would produce and cancels the input when that text fails ValidateText.
 * Focusing the box selects its whole content, so typing replaces the value. When EmptyValue is
 * set, a Backspace or Delete that would clear the box writes EmptyValue instead. Handlers are
 * attached in OnAttached and removed in OnDetaching, so the behavior holds no references after it
 * is detached.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// EventTrigger behavior for for numeric range restriction on a TextBox.
    /// </summary>
    public class TextBoxNumericRangeBehavior : Behavior<TextBox>
    {
        #region Public Static Properties
        /// <summary>
        /// Defaults to the full int range, so without bindings only the two-character limit and
        /// integer parsing restrict input.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(int),
            typeof(TextBoxNumericRangeBehavior), new PropertyMetadata(Int32.MinValue));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(int),
            typeof(TextBoxNumericRangeBehavior), new PropertyMetadata(Int32.MaxValue));
        #endregion Public Static Properties

        #region Public Properties
        public int Minimum
        {
            get => (int)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Blank or whitespace disables the replacement in PreviewKeyDownHandler, which leaves the
        /// box free to become empty.
        /// </summary>
        public string EmptyValue { get; set; } = string.Empty;
        #endregion Public Properties

        #region Protected Methods
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GotFocus += PreviewTextFocusHandler;
            AssociatedObject.PreviewTextInput += PreviewTextInputHandler;
            AssociatedObject.PreviewKeyDown += PreviewKeyDownHandler;
            DataObject.AddPastingHandler(AssociatedObject, PastingHandler);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.GotFocus -= PreviewTextFocusHandler;
            AssociatedObject.PreviewTextInput -= PreviewTextInputHandler;
            AssociatedObject.PreviewKeyDown -= PreviewKeyDownHandler;
            DataObject.RemovePastingHandler(AssociatedObject, PastingHandler);
        }
        #endregion Protected Methods

        #region Private Methods
        private void PreviewTextFocusHandler(object sender, RoutedEventArgs e)
        {
            AssociatedObject.SelectAll();
        }

        /// <summary>
        /// Builds the text as it would be after the input: typed characters replace a selection at
        /// SelectionStart, or are inserted at the caret. Example: text 4 with the caret at 1 and
        /// input 2 gives 42, which is allowed for Maximum 59 and blocked for Maximum 30.
        /// </summary>
        private void PreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            string textBoxText;
            if (AssociatedObject.Text.Length < AssociatedObject.CaretIndex)
            {
                textBoxText = AssociatedObject.Text;
            }
            else
            {
                //Remaining text after removing selected text.
                if (this.TreatSelectedText(out string remainingTextAfterRemoveSelection))
                {
                    textBoxText = remainingTextAfterRemoveSelection.Insert(AssociatedObject.SelectionStart, e.Text);
                }
                else
                {
                    textBoxText = AssociatedObject.Text.Insert(AssociatedObject.CaretIndex, e.Text);
                }
            }

            e.Handled = !ValidateText(textBoxText);
        }

        private void PreviewKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(EmptyValue))
            {
                return;
            }

            string textBoxText = null;

            // Backspace removes the selection or, with none, the character before SelectionStart;
            // at position 0 there is nothing to remove and the text stays null.
            if (e.Key == Key.Back)
            {
                if (!TreatSelectedText(out textBoxText))
                {
                    textBoxText = AssociatedObject.SelectionStart > 0
                        ? AssociatedObject.Text.Remove(AssociatedObject.SelectionStart - 1, 1)
                        : null;
                }
            }
            else if (e.Key == Key.Delete)
            {
                if (!TreatSelectedText(out textBoxText))
                {
                    textBoxText = AssociatedObject.Text.Length > AssociatedObject.SelectionStart
                        ? AssociatedObject.Text.Remove(AssociatedObject.SelectionStart, 1)
                        : null;
                }
            }

            // Only an exactly empty result triggers the replacement. Example: text 5 with the
            // caret at 1 and Backspace gives an empty string, so the box shows EmptyValue and the
            // key is handled.
            if (textBoxText == string.Empty)
            {
                AssociatedObject.Text = EmptyValue;
                if (e.Key == Key.Back)
                {
                    AssociatedObject.SelectionStart++;
                }
                e.Handled = true;
            }
        }

        private void PastingHandler(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                // Only the pasted text itself is checked, not the text it would form with the
                // existing content.
                string clipboardText = Convert.ToString(e.DataObject.GetData(DataFormats.Text));

                if (!ValidateText(clipboardText))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Pastes without a text format are always cancelled.
                e.CancelCommand();
            }
        }
        /// <summary>
        /// Validate certain text data or not.
        /// </summary>
        /// <param name="text"></param>
        /// <returns>true if valid otherwise false.</returns>
        private bool ValidateText(string text)
        {
            // More than two characters are rejected outright, so values run from -9 to 99 at most,
            // further limited by Minimum and Maximum.
            if (text.Length > 2)
            {
                return false;
            }

            if (!int.TryParse(text, out int textValue))
            {
                return false;
            }

            if (textValue < Minimum)
            {
                return false;
            }

            if (textValue > Maximum)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Remove text wihch is selected.
        /// </summary>
        /// <param name="text">Remaining text give to string out param.</param>
        /// <returns>true If text is selected otherwise false.</returns>
        private bool TreatSelectedText(out string text)
        {
            // Returns false with an empty string when nothing is selected. A selection that starts
            // at or past the end yields an empty string with true, which PreviewKeyDownHandler
            // then treats as a cleared box.
            text = string.Empty;
            if (AssociatedObject.SelectionLength <= 0)
            {
                return false;
            }

            int maxLenght = AssociatedObject.Text.Length;

            if (AssociatedObject.SelectionStart >= maxLenght)
            {
                return true;
            }

            if (AssociatedObject.SelectionStart + AssociatedObject.SelectionLength >= maxLenght)
            {
                // Clamps the TextBox's own selection so that Remove stays in range; for text 42,
                // start 1 and length 5, the length becomes 1 and the result is 4.
                AssociatedObject.SelectionLength = maxLenght - AssociatedObject.SelectionStart;
            }

            text = AssociatedObject.Text.Remove(AssociatedObject.SelectionStart, AssociatedObject.SelectionLength);
            return true;
        }
        #endregion Private Methods
    }
}
