using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom
{
    /// <summary>
    /// Extends DatePicker to meet business requirements.
    /// </summary>
    public class DatePicker : System.Windows.Controls.DatePicker
    {
        public static readonly DependencyProperty InvalidValueErrorMessageProperty = DependencyProperty.Register(
            "InvalidValueErrorMessage",
            typeof(string),
            typeof(DatePicker),
            new PropertyMetadata("Please enter a valid date."));

        public static readonly DependencyProperty TodayDateStringFormatProperty = DependencyProperty.Register(
            "TodayDateStringFormat",
            typeof(string),
            typeof(DatePicker),
            new PropertyMetadata("today: {0:d}"));

        public static readonly DependencyProperty ShowCalendarButtonProperty = DependencyProperty.Register(
            "ShowCalendarButton",
            typeof(bool),
            typeof(DatePicker),
            new PropertyMetadata(true));

        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark",
            typeof(string),
            typeof(DatePicker),
            new PropertyMetadata(null));

        public static readonly DependencyProperty RollbackToValidDateProperty = DependencyProperty.Register(
            "RollbackToValidDate",
            typeof(bool),
            typeof(DatePicker),
            new PropertyMetadata(false));

        public static readonly RoutedCommand SelectCurrentDateCommand = new RoutedCommand("SelectCurrentDate", typeof(DatePicker));

        private DatePickerTextBox _textBox;
        private ContentControl _watermark;
        /// <summary>
        /// While true, the designer coerce callbacks hold DisplayDateStart and DisplayDateEnd at
        /// their current values, so setting Text or SelectedDate during formatting cannot move the
        /// range.
        /// </summary>
        private bool _preventDisplayDateChanges;

        static DatePicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DatePicker), new FrameworkPropertyMetadata(typeof(DatePicker)));
        }

        public DatePicker()
        {
            CommandBindings.Add(new CommandBinding(SelectCurrentDateCommand, SelectCurrentDate));
            // Replaces the "{0:d}" default with the current culture's short date pattern written
            // out.
            TodayDateStringFormat = "today: {0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + "}";

            // Coercion is hooked through the property descriptor's DesignerCoerceValueCallback
            // instead of overriding the base DatePicker's metadata.
            var dpds = DependencyPropertyDescriptor.FromProperty(DisplayDateStartProperty, typeof(System.Windows.Controls.DatePicker));

            if (dpds != null)
            {
                dpds.DesignerCoerceValueCallback = OnDisplayStartPropertyCoerceValueCallback;
            }

            var dped = DependencyPropertyDescriptor.FromProperty(DisplayDateEndProperty, typeof(System.Windows.Controls.DatePicker));

            if (dped != null)
            {
                dped.DesignerCoerceValueCallback = OnDisplayEndPropertyCoerceValueCallback;
            }
        }

        /// <summary>
        /// Gets or sets a string representing a format to be used for TODAY date representation.
        /// </summary>
        public string TodayDateStringFormat
        {
            get { return (string)GetValue(TodayDateStringFormatProperty); }
            set { SetValue(TodayDateStringFormatProperty, value); }
        }

        /// <summary>
        /// Gets or sets a message which is displayed when the value is in an invalid format.
        /// </summary>
        public string InvalidValueErrorMessage
        {
            get { return (string)GetValue(InvalidValueErrorMessageProperty); }
            set { SetValue(InvalidValueErrorMessageProperty, value); }
        }

        public bool ShowCalendarButton
        {
            get { return (bool)GetValue(ShowCalendarButtonProperty); }
            set { SetValue(ShowCalendarButtonProperty, value); }
        }

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public bool RollbackToValidDate
        {
            get { return (bool)GetValue(RollbackToValidDateProperty); }
            set { SetValue(RollbackToValidDateProperty, value); }
        }

        /// <summary>
        /// Cleans the watermark when value is not yet selected.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);

            if (!SelectedDate.HasValue)
            {
                // Clearing the date also clears the stored text, the textbox tag and any invalid
                // text kept in the watermark.
                Text = null;

                if (_textBox != null)
                {
                    _textBox.Tag = null;
                }

                if (_watermark != null)
                {
                    _watermark.Content = null;
                }
            }
        }

        /// <summary>
        /// Selects the current date.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/>
        /// instance containing the event data.
        /// </param>
        private void SelectCurrentDate(object sender, ExecutedRoutedEventArgs e)
        {
            SelectedDate = DateTime.Now.Date;
            IsDropDownOpen = false;
        }

        /// <summary>
        /// Called before the <see cref="DisplayDateEnd"/> property value changes.
        /// </summary>
        /// <param name="d"><see cref="System.Windows.DependencyObject"/> on which the coerce value callback is invoked.</param>
        /// <param name="baseValue">The new value being coerced.</param>
        /// <returns></returns>
        private static object OnDisplayEndPropertyCoerceValueCallback(DependencyObject d, object baseValue)
        {
            if ((d as DatePicker)?._preventDisplayDateChanges == true)
            {
                DatePicker picker = d as DatePicker;

                if (picker != null)
                {
                    return picker.DisplayDateEnd;
                }
            }

            return baseValue;
        }

        /// <summary>
        /// Called before the <see cref="DisplayDateStart"/> property value changes.
        /// </summary>
        /// <param name="d"><see cref="System.Windows.DependencyObject"/> on which the coerce value callback is invoked.</param>
        /// <param name="baseValue">The new value being coerced.</param>
        /// <returns></returns>
        private static object OnDisplayStartPropertyCoerceValueCallback(DependencyObject d, object baseValue)
        {
            if ((d as DatePicker)?._preventDisplayDateChanges == true)
            {
                DatePicker picker = d as DatePicker;

                if (picker != null)
                {
                    return picker.DisplayDateStart;
                }
            }

            return baseValue;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _textBox = GetTemplateChild("PART_TextBox") as DatePickerTextBox;

            if (_textBox != null)
            {
                _textBox.ApplyTemplate();
                _watermark = _textBox.Template.FindName("PART_Watermark", _textBox) as ContentControl;

                if (_watermark != null)
                {
                    // An empty string, not null. OnGotKeyboardFocus copies this content back into
                    // the textbox as a string.
                    _watermark.Content = string.Empty;
                }
            }
        }

        /// <summary>
        /// Called just before an error reported by a <see cref="T:System.Windows.Controls.DatePickerDateValidationError"/> event goes into effect.
        /// </summary>
        /// <param name="e">
        ///     Describes the event case that causes this callback. This parameter contains the old/new values and the underlying DateTime exception if there was one.
        /// </param>
        protected override void OnDateValidationError(DatePickerDateValidationErrorEventArgs e)
        {
            base.OnDateValidationError(e);

            if (_watermark != null)
            {
                if (RollbackToValidDate)
                {
                    _watermark.Content = null;
                    _textBox.Tag = null;
                }
                else
                {
                    // Without rollback, the invalid text is kept in the watermark so that it can
                    // be put back into the textbox on the next focus.
                    _watermark.Content = Text;
                }
            }

            // Any validation error clears the selection, whichever branch ran above.
            SelectedDate = null;

            AlterInvalidValueErrorsMessage();
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.LostKeyboardFocus"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            if (_textBox == null || _watermark == null)
            {
                return;
            }

            _preventDisplayDateChanges = true;
            DateTime? oldDate = SelectedDate;

            // For example, "010224" becomes "01/02/2024" in the current century, and "01022024"
            // becomes "01/02/2024".
            if (IsPossibleDate(6) || IsPossibleDate(8))
            {
                string oldValue = _textBox.Text;
                string formattedDate = FormatPossibleDate(_textBox.Text);

                if (IsInValidRange(formattedDate))
                {
                    Text = formattedDate;
                    _watermark.Content = string.Empty; // clear watermark
                }
                else
                {
                    SetText(oldDate);
                }

                // When the fallback left the text empty and rollback is off, the raw digits are
                // put back so the user's input is not lost.
                if (Text == string.Empty && !RollbackToValidDate)
                {
                    _textBox.Text = oldValue;
                }
            }
            
            // Runs for any text, not only for compact digits, so typed dates outside the range
            // also revert when rollback is on.
            if (!IsInValidRange(Text))
            {
                SetText(oldDate);
            }
            
            if (string.IsNullOrWhiteSpace(Text))
            {
                _watermark.Content = string.Empty;
            }

            _preventDisplayDateChanges = false;

            // The tag holds the committed text, or null when there is none.
            _textBox.Tag = string.IsNullOrWhiteSpace(Text) ? null : Text;
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.GotKeyboardFocus"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (_textBox != null && _watermark != null)
            {
                // watermark is for case where textbox text is already set but focus changes and we want retrieve value back
                if (!SelectedDate.HasValue)
                {
                    _textBox.Text = _watermark.Content as string;
                    _watermark.Content = string.Empty;
                }
            }

            // _textBox is dereferenced here without the null check above, so this assumes the
            // template supplied PART_TextBox.
            if (string.IsNullOrWhiteSpace(_textBox.Text))
            {
                _watermark.Content = string.Empty;
            }
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.UIElement.PreviewKeyDown"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // _textBox.Text is read before the null check below.
                string formattedDate = _textBox.Text;

                if (_textBox != null)
                {
                    if (IsPossibleDate(8) || IsPossibleDate(6))
                    {
                        string interDate = FormatPossibleDate(formattedDate);
                        DateTime fdate;

                        if (DateTime.TryParse(interDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out fdate))
                        {
                            formattedDate = interDate;
                        }
                    }
                }

                DateTime? oldDate = SelectedDate;

                if (IsInValidRange(formattedDate))
                {
                    // Text is set to empty first so that assigning the same formatted value again
                    // still counts as a change and reparses.
                    Text = string.Empty; // clear the existing text
                    Text = formattedDate;
                    _textBox.Text = formattedDate;
                    _textBox.SelectAll();
                    _watermark.Content = string.Empty; // clear watermark
                    // A valid Enter is handled here so that the base control does not process the
                    // key again.
                    e.Handled = true;
                    return;
                }
                
                SetText(oldDate);
            }

            base.OnPreviewKeyDown(e);
        }

        private void SetText(DateTime? selectedDate)
        {
            // Null clears both texts. Otherwise the date is shown in the current culture's short
            // format.
            Text = selectedDate.HasValue ? selectedDate.Value.ToShortDateString() : null;
            _textBox.Text = Text;
            _textBox.SelectAll();
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.Input.InputManager.PreviewTextInput"/> event is handled.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (_textBox == null)
            {
                base.OnPreviewTextInput(e);
                return;
            }

            // Rebuilds the text as it would look after this keystroke: the selection is removed
            // and the new character is inserted at the caret, clamped into range. This preview
            // only matters when the textbox already holds 8 digits.
            string currentText = _textBox.SelectedText.Length <= 0 ? Text ?? string.Empty : Text.Replace(_textBox.SelectedText, "");
            currentText = currentText.Insert(
                _textBox.SelectedText.Length == 0 ? _textBox.CaretIndex : Math.Min(currentText.Length == 0 ? 0 : currentText.Length - 1, _textBox.CaretIndex),
                e.Text);

            // Checks the textbox as it is now, before the key takes effect. So a 9th keystroke on
            // 8 digits formats and commits the date and swallows the key.
            if (IsPossibleDate(8))
            {
                currentText = FormatPossibleDate(_textBox.Text);
                DateTime interDate;

                if (DateTime.TryParse(currentText, out interDate) && IsInValidRange(currentText))
                {
                    _preventDisplayDateChanges = true;
                    SelectedDate = interDate;
                    _preventDisplayDateChanges = false;

                    e.Handled = true;
                }

                // The caret moves to the end even when the date was not accepted.
                _textBox.CaretIndex = _textBox.Text.Length;
            }
            else
            {
                base.OnPreviewTextInput(e);
            }
        }

        /// <summary>
        /// Determines whether the text value has the expected number of chars
        /// and if they are all digits.
        /// </summary>
        /// <param name="charsNumber">The number of expected chars.</param>
        /// <returns>true if the text value is correct, otherwise - false.</returns>
        private bool IsPossibleDate(int charsNumber)
        {
            // The count includes every character. Any separator or space makes the check false.
            return _textBox?.Text.Length == charsNumber && _textBox.Text.All(char.IsDigit);
        }

        private bool IsInValidRange(string newDate)
        {
            // Without rollback, every value counts as in range and no parsing is done.
            if (!RollbackToValidDate)
            {
                return true;
            }

            // Uses the current culture's parse. Unparseable text fails the range check.
            if (DateTime.TryParse(newDate, out DateTime date)
                && (DisplayDateStart == null || date >= DisplayDateStart)
                && (DisplayDateEnd == null || date <= DisplayDateEnd))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Formats the un-parsed date to a valid string date.
        /// </summary>
        /// <param name="date"></param>
        private static string FormatPossibleDate(string date)
        {
            // Assumes at least 5 characters. The first two digits become the first field, and 6
            // digits get the first two digits of the current year added as a century prefix. The
            // field order follows whatever the current culture's parse expects.
            return date.Insert(2, "/")
                       .Insert(5, date.Length == 8 ? "/" : "/" + DateTime.Today.Year.ToString().Substring(0, 2));
        }

        private void AlterInvalidValueErrorsMessage()
        {
            if (!string.IsNullOrWhiteSpace(InvalidValueErrorMessage))
            {
                // Only conversion failures (ConvertedProposedValue) get the custom message. Other
                // validation errors keep their own text.
                foreach (var validError in Validation.GetErrors(this).Where(er => er.RuleInError?.ValidationStep == ValidationStep.ConvertedProposedValue))
                {
                    validError.ErrorContent = InvalidValueErrorMessage;
                }
            }
        }
    }
}
