/*
 * A templated time-of-day control that shows SelectedTime in 12-hour form across hour, minute and
 * AM/PM text boxes, with buttons that step whichever box last had focus. Each change to
 * SelectedTime raises the bubbling SelectedTimeChanged event and rewrites the box texts. Edits
 * typed into the hour or minute box are read back into SelectedTime when that box loses focus.
 * Template parts are optional, and any missing part is skipped. The boxes show a value only once
 * OnApplyTemplate has run, since only it looks the parts up.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace UpdateManager.Shell.Controls
{
    [TemplatePart(Name = ElementHourTextBox, Type = typeof(TextBox))]
    [TemplatePart(Name = ElementMinuteTextBox, Type = typeof(TextBox))]
    [TemplatePart(Name = ElementDesignatorTextBox, Type = typeof(TextBox))]
    [TemplatePart(Name = ElementIncrementButton, Type = typeof(Button))]
    [TemplatePart(Name = ElementDecrementButton, Type = typeof(Button))]
    public class TimePicker : Control
    {
        #region Private Fields
        /// <summary>
        /// These names must match the names of the parts in the control template; a part that isn't
        /// matched stays null.
        /// </summary>
        private const string ElementHourTextBox = "PART_HourTextBox";
        private const string ElementMinuteTextBox = "PART_MinuteTextBox";
        private const string ElementDesignatorTextBox = "PART_DesignatorTextBox";
        private const string ElementIncrementButton = "PART_IncrementButton";
        private const string ElementDecrementButton = "PART_DecrementButton";
        /// <summary>
        /// The template box that last received focus; it decides which unit the increment and
        /// decrement buttons change.
        /// </summary>
        private TextBox selectedTextBox;
        private TextBox hourTextBox;
        private TextBox minuteTextBox;
        private TextBox designatorTextBox;
        private Button incrementButton;
        private Button decrementButton;
        #endregion Private Fields

        #region Static Constructor
        static TimePicker()
        {
            // The metadata default is the time at which the type is first initialised; each
            // instance then sets its own current time in the constructor.
            SelectedTimeProperty = DependencyProperty.Register("SelectedTime", typeof(DateTime), typeof(TimePicker), new FrameworkPropertyMetadata(DateTime.Now, OnSelectedTimeChanged));
            SelectedTimeChangedEvent = EventManager.RegisterRoutedEvent("SelectedTimeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(TimePicker));
            // Makes the control look up a default style keyed by its own type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimePicker), new FrameworkPropertyMetadata(typeof(TimePicker)));
        }
        #endregion Static Constructor

        #region Constructor
        public TimePicker()
        {
            this.SelectedTime = DateTime.Now;
        }
        #endregion Constructor

        #region Public Static Readonly Properties
        public static readonly DependencyProperty SelectedTimeProperty;
        public static readonly RoutedEvent SelectedTimeChangedEvent;
        #endregion Public Static Readonly Properties

        #region Public Properties
        public DateTime SelectedTime
        {
            get => (DateTime)GetValue(SelectedTimeProperty);
            set => SetValue(SelectedTimeProperty, value);
        }
        #endregion Public Properties

        #region Event Handling
        private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimePicker)d).OnSelectedTimeChanged((DateTime)e.OldValue, (DateTime)e.NewValue);
        }

        public event RoutedPropertyChangedEventHandler<DateTime> SelectedTimeChanged
        {
            add => AddHandler(SelectedTimeChangedEvent, value);
            remove => RemoveHandler(SelectedTimeChangedEvent, value);
        }

        /// <summary>
        /// Converts the 24-hour value for display: hour 0 shows 12 AM, 12 shows 12 PM, and 15 shows
        /// 03 PM; both numbers are padded to two digits.
        /// </summary>
        protected virtual void OnSelectedTimeChanged(DateTime oldSelectedTime, DateTime newSelectedTime)
        {
            RoutedPropertyChangedEventArgs<DateTime> args = new RoutedPropertyChangedEventArgs<DateTime>(oldSelectedTime, newSelectedTime)
            {
                RoutedEvent = SelectedTimeChangedEvent
            };
            // The event is raised before the text boxes are updated, so handlers still see the
            // previous texts.
            RaiseEvent(args);

            int hour = newSelectedTime.Hour;
            int minute = newSelectedTime.Minute;
            String designator = "AM";

            if (hour == 0)
            {
                hour = 12;
            }
            else if (hour == 12)
            {
                designator = "PM";
            }
            else if (hour > 12)
            {
                hour -= 12;
                designator = "PM";
            }

            if (this.hourTextBox != null)
            {
                this.hourTextBox.Text = hour.ToString("00");
            }

            if (this.minuteTextBox != null)
            {
                this.minuteTextBox.Text = minute.ToString("00");
            }

            if (this.designatorTextBox != null)
            {
                this.designatorTextBox.Text = designator;
            }
        }
        #endregion Event Handling

        #region Public Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            hourTextBox = this.GetTemplateChild(ElementHourTextBox) as TextBox;
            if (hourTextBox != null)
            {
                hourTextBox.GotFocus += SelectTextBox;
            }

            minuteTextBox = this.GetTemplateChild(ElementMinuteTextBox) as TextBox;
            if (minuteTextBox != null)
            {
                minuteTextBox.GotFocus += SelectTextBox;
            }

            designatorTextBox = this.GetTemplateChild(ElementDesignatorTextBox) as TextBox;
            if (designatorTextBox != null)
            {
                // The designator is read-only and changes only through the buttons, which shift
                // the time by 12 hours while it is selected.
                designatorTextBox.IsReadOnly = true;
                designatorTextBox.GotFocus += SelectTextBox;
            }

            incrementButton = this.GetTemplateChild(ElementIncrementButton) as Button;
            if (incrementButton != null)
            {
                incrementButton.Click += IncrementTime;
            }

            decrementButton = this.GetTemplateChild(ElementDecrementButton) as Button;
            if (decrementButton != null)
            {
                decrementButton.Click += DecrementTime;
            }

            // Passing the current value as both old and new fills the freshly found boxes; it also
            // raises SelectedTimeChanged once.
            this.OnSelectedTimeChanged(this.SelectedTime, this.SelectedTime);
            this.SubscribeTextChanged();
        }
        #endregion Public Methods

        #region Private Methods
        private void SelectTextBox(object sender, RoutedEventArgs e)
        {
            selectedTextBox = sender as TextBox;
        }

        private void IncrementTime(object sender, RoutedEventArgs e)
        {
            this.IncrementDecrementTime(1);
        }

        private void DecrementTime(object sender, RoutedEventArgs e)
        {
            this.IncrementDecrementTime(-1);
        }

        /// <summary>
        /// Applies the step to the unit of the focused box. With no box focused yet, the hour box
        /// is used; the designator box, or any other, moves the time by 12 hours, so 09:30 AM
        /// becomes 09:30 PM. Date arithmetic carries over, so 23:30 plus one hour becomes 00:30 on
        /// the next day.
        /// </summary>
        private void IncrementDecrementTime(int step)
        {
            this.UnsubscribeTextChanged();

            if (selectedTextBox == null)
            {
                selectedTextBox = hourTextBox;
            }

            if (selectedTextBox == hourTextBox)
            {
                this.SelectedTime = this.SelectedTime.AddHours(step);
            }
            else if (selectedTextBox == minuteTextBox)
            {
                this.SelectedTime = this.SelectedTime.AddMinutes(step);
            }
            else
            {
                this.SelectedTime = this.SelectedTime.AddHours(step * 12);
            }

            this.SubscribeTextChanged();
        }

        /// <summary>
        /// Only hour and minute edits are committed, and only on LostFocus, not on each keystroke.
        /// </summary>
        private void SubscribeTextChanged()
        {
            if (this.minuteTextBox != null)
            {
                minuteTextBox.LostFocus += MinuteTextBox_LostFocus;
            }

            if (this.hourTextBox != null)
            {
                hourTextBox.LostFocus += HourTextBox_LostFocus;
            }
        }

        private void UnsubscribeTextChanged()
        {
            if (this.minuteTextBox != null)
            {
                minuteTextBox.LostFocus -= MinuteTextBox_LostFocus;
            }

            if (this.hourTextBox != null)
            {
                hourTextBox.LostFocus -= HourTextBox_LostFocus;
            }
        }

        /// <summary>
        /// Rebuilds SelectedTime from its date, the typed hour and the existing minute.
        /// </summary>
        private void HourTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            hourTextBox = sender as TextBox;
            if (hourTextBox != null)
            {
                // An empty box is refilled with 00 and refocused, and SelectedTime is left
                // unchanged.
                if (String.IsNullOrWhiteSpace(hourTextBox.Text))
                {
                    hourTextBox.Text = "00";
                    hourTextBox.Focus();
                    return;
                }

                DateTime date = this.SelectedTime.Date;

                // Text that doesn't parse as an integer leaves both SelectedTime and the box text
                // unchanged.
                if (Int32.TryParse(hourTextBox.Text, out int hour))
                {
                    // Maps the 12-hour reading to 24 hours: 12 becomes 0 and PM adds 12, so 12 AM
                    // is 0, 12 PM is 12 and 7 PM is 19.
                    if (hour == 12)
                    {
                        hour = 0;
                    }

                    // Without the designator part, the current half of the day is kept.
                    if (designatorTextBox != null ? designatorTextBox.Text == "PM" : this.SelectedTime.Hour >= 12)
                    {
                        hour += 12;
                    }

                    date = date.AddHours(hour);
                    date = date.AddMinutes(this.SelectedTime.Minute);
                    this.SelectedTime = date;
                }
            }
        }

        /// <summary>
        /// Rebuilds SelectedTime from its date, the typed minute and the existing hour. An empty
        /// box is instead refilled with 00 and refocused, and unparsable text changes nothing.
        /// </summary>
        private void MinuteTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            minuteTextBox = sender as TextBox;
            if (minuteTextBox != null)
            {
                if (String.IsNullOrWhiteSpace(minuteTextBox.Text))
                {
                    minuteTextBox.Text = "00";
                    minuteTextBox.Focus();
                    return;
                }

                DateTime date = this.SelectedTime.Date;

                if (Int32.TryParse(minuteTextBox.Text, out int minute))
                {
                    date = date.AddMinutes(minute);
                    date = date.AddHours(this.SelectedTime.Hour);
                    this.SelectedTime = date;
                }
            }
        }
        #endregion Private Methods
    }
}
