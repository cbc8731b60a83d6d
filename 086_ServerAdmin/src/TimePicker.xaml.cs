/*
 * A WPF control that edits a time of day as a TimeSpan, shown as a 12-hour hour, a minute and an
 * am/pm part, each in a Grid named "hour", "min" or "half". Setting Value splits it into Hours,
 * Minutes and DayHalf through OnValueChanged, which also raises the bubbling ValueChanged event.
 * Key presses and the up/down buttons change one part, then UpdateValue rebuilds a 24-hour
 * TimeSpan and assigns Value, which flows back through OnValueChanged. The focused Grid, tracked
 * in m_FocusedPart, decides which part the buttons change.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace ServerAdmin
{
    public partial class TimePicker : UserControl
    {
        private const string amText = "am";
        private const string pmText = "pm";

        /// <summary>
        /// The event bubbles, so parent elements can handle it; it is raised from OnValueChanged
        /// each time Value changes.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
          EventManager.RegisterRoutedEvent("ValueChanged",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TimePicker));

        /// <summary>
        /// Static brushes shared by every instance: the focused part is light blue and a part that
        /// loses focus turns white.
        /// </summary>
        private static SolidColorBrush brBlue = new SolidColorBrush(Colors.LightBlue);
        private static SolidColorBrush brWhite = new SolidColorBrush(Colors.White);

        /// Part of the time currently being edited
        private enum TimePickerPart { Hours, Minutes, AMPM }
        /// <summary>
        /// Starts as Hours, the first enum member, so the buttons change the hour until a part
        /// gains focus.
        /// </summary>
        private TimePickerPart m_FocusedPart;

        /// <summary> Time the last key was pressed </summary>
        private DateTime _lastKeyDown;

        /// <summary>
        /// The change callback does not run for the registered default, so the parts are filled in
        /// here from the current Value.
        /// </summary>
        public TimePicker()
            : base()
        {
            InitializeComponent();
            _lastKeyDown = System.DateTime.Now;
            // Show the parts of the current Value, which may still be the registered default
            TimeSpan tsInitial = this.Value;
            // Converts to a 12-hour hour: 0 gives 12 (am), 15 gives 3 (pm).
            this.Hours = tsInitial.Hours % 12 > 0 ? tsInitial.Hours % 12 : 12;
            this.Minutes = tsInitial.Minutes;
            this.DayHalf = tsInitial.Hours - 12 >= 0 ? pmText : amText;
        }

        public TimeSpan Value
        {
            get { return (TimeSpan)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        void RaiseValueChangedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ValueChangedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// The default is read once, when the type's static fields are set up, so every control
        /// without an explicit Value starts at that same time rather than at its own creation time.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
          DependencyProperty.Register("Value", typeof(TimeSpan), typeof(TimePicker),
            new UIPropertyMetadata(System.DateTime.Now.TimeOfDay, new PropertyChangedCallback(OnValueChanged)));

        /// <summary>
        /// Populate the properties from the input value
        /// </summary>
        static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered on TimePicker, so obj is the control whose Value changed.
            TimePicker timePickerCtl = obj as TimePicker;

            // Determine the hourse and minutes
            TimeSpan tsSelected = (TimeSpan)e.NewValue;
            int timeHour = tsSelected.Hours;
            timePickerCtl.Hours = timeHour % 12 > 0 ? timeHour % 12 : 12;
            timePickerCtl.Minutes = ((TimeSpan)e.NewValue).Minutes;
            // 12 gives pm and 0 gives am, matching 12 pm and 12 am.
            timePickerCtl.DayHalf = timeHour - 12 >= 0 ? pmText : amText;
            timePickerCtl.RaiseValueChangedEvent();    // Notify time is changed
        }

        /// <summary>
        /// Holds the displayed 1 to 12 hour, not the 24-hour value; DayHalf carries the am/pm half.
        /// </summary>
        public static readonly DependencyProperty HoursProperty =
          DependencyProperty.Register("Hours", typeof(int), typeof(TimePicker),
            new UIPropertyMetadata(0));

        public int Hours
        {
            get { return (int)GetValue(HoursProperty); }
            set { SetValue(HoursProperty, value); }
        }

        public static readonly DependencyProperty MinutesProperty =
          DependencyProperty.Register("Minutes", typeof(int), typeof(TimePicker),
            new UIPropertyMetadata(0));

        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }

        public static readonly DependencyProperty DayHalfProperty =
          DependencyProperty.Register("DayHalf", typeof(string), typeof(TimePicker),
            new UIPropertyMetadata(amText));

        public string DayHalf
        {
            get { return (string)GetValue(DayHalfProperty); }
            set { SetValue(DayHalfProperty, value); }
        }

        /// set minute value within range
        private void IncrementMinutes()
        {
            // Wraps 59 to 0 without carrying into the hour.
            this.Minutes = (this.Minutes == 59 ? 0 : this.Minutes + 1);
        }

        /// set minute value within range
        private void DecrementMinutes()
        {
            this.Minutes = (this.Minutes == 0 ? 59 : this.Minutes - 1);
        }

        /// set hour value within range
        private void IncrementHours()
        {
            // Wraps 12 to 1 without flipping DayHalf.
            this.Hours = (this.Hours == 12 ? 1 : this.Hours + 1);
        }

        /// set hour value within range
        private void DecrementHours()
        {
            this.Hours = (this.Hours == 1 ? 12 : this.Hours - 1);
        }

        /// <summary>
        /// Key handler for the part Grids; the sender's name selects the part. Arrow keys step a
        /// part, digits type a value, and A or P set the half.
        /// </summary>
        private void Down(object sender, KeyEventArgs args)
        {
            bool bHandled = false;
            if (args.Key == Key.Up || args.Key == Key.Down)
            {//////////////////// direction key /////////////////////////
                Grid sctl = (Grid)sender;
                switch (sctl.Name)
                {
                    case "min":
                        if (args.Key == Key.Up)
                        {
                            IncrementMinutes();                          
                        }
                        else if (args.Key == Key.Down)
                        {
                            DecrementMinutes();
                        }
                        break;

                    case "hour":
                        if (args.Key == Key.Up)
                        {
                            IncrementHours();
                        }
                        else if (args.Key == Key.Down) 
                        {
                            DecrementHours();
                        }
                        break;

                    case "half":
                        // Both Up and Down toggle the half.
                        this.DayHalf = (DayHalf == amText ? pmText: amText);                        
                        break;
                    default:
                        break;
                }
                // Marked handled even for an unknown Grid name, so UpdateValue still runs.
                bHandled = true;
                args.Handled = true;
            }
            else if ((args.Key >= Key.D0 && args.Key <= Key.D9) || (args.Key >= Key.NumPad0 && args.Key <= Key.NumPad9))
            {/////////////////// 0-9 digit pressed /////////////////////////
                // Determine zero based digit represented by this key
                int nInput = (int)args.Key - (int)((args.Key >= Key.D0 && args.Key <= Key.D9) ? Key.D0 : Key.NumPad0);

                // A digit within 1.5 seconds of the previous key is appended to the current value;
                // _lastKeyDown is updated for every key, including non-digits.
                bool bAppend = ((System.TimeSpan)(System.DateTime.Now - this._lastKeyDown)).TotalSeconds < 1.5;
                Grid sctl = (Grid)sender;
                switch (sctl.Name) 
                {
                    case "min": 
                        if (bAppend)
                        {
                            // Minutes 4 then 5 quickly gives 45; Minutes 7 then 5 gives 75, which
                            // is out of range, so only the 5 is kept.
                            nInput += this.Minutes * 10;
                            if (nInput < 0 || nInput > 59)
                            {
                                nInput -= this.Minutes * 10;
                            }
                        }
                        this.Minutes = nInput;                        
                        break;

                    case "hour":
                        if (bAppend)
                        {
                            // Hours 1 then 2 quickly gives 12 and is accepted; Hours 5 then 3
                            // gives 53, which is rejected and leaves 5, unlike minutes, which fall
                            // back to the single digit. A lone 0 is rejected too. Digits on "half"
                            // change nothing but still count as handled.
                            nInput += this.Hours * 10;
                        }
                        if (nInput > 0 && nInput < 13)
                        {
                            this.Hours = nInput;
                        }
                        break;
                }
                bHandled = true;
                args.Handled = true;
            }
            else if (args.Key == Key.A || args.Key == Key.P)
            {/////////////////// A or P pressed /////////////////////////
                Grid sctl = (Grid)sender;
                // A and P count only on the half part; elsewhere the key is left unhandled and
                // keeps routing.
                if (sctl.Name == "half") 
                {
                    this.DayHalf = (args.Key == Key.A ? amText : pmText);                
                    bHandled = true;
                }
            }

            // Value is rebuilt from the parts only when a key changed something.
            if (bHandled)
            {
                UpdateValue();
            }
            // save time of keydown
            this._lastKeyDown = System.DateTime.Now;
        }

        /// <summary>
        /// Converts the 12-hour parts to a 24-hour TimeSpan: 12 am gives 0, 12 pm gives 12, 3 pm
        /// gives 15; seconds are always 0.
        /// </summary>
        private void UpdateValue()
        {
            int inputHour = this.Hours;

            if (inputHour == 12)
            {
                inputHour = this.DayHalf == amText ? 0 : 12;
            }
            else
            {
                inputHour = this.DayHalf == amText ? inputHour : inputHour + 12;
            }

            // The assignment triggers OnValueChanged, which recomputes the same parts and raises
            // ValueChanged.
            this.Value = new TimeSpan(inputHour, this.Minutes, 0);
        }

        private void Grid_GotFocus(object sender, RoutedEventArgs e)
        {
            Grid sctl = sender as Grid;
            switch (sctl.Name)
            {
                // The focused part is kept after focus moves to a button, so the up/down buttons
                // act on the last part the user selected.
                case "min": m_FocusedPart = TimePickerPart.Minutes; break;
                case "hour":  m_FocusedPart = TimePickerPart.Hours; break;
                case "half":  m_FocusedPart = TimePickerPart.AMPM; break;
            }
            sctl.Background = brBlue;
        }

        private void Grid_LostFocus(object sender, RoutedEventArgs e)
        {
            Grid sctl = sender as Grid;
            sctl.Background = brWhite;
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid sctl = sender as Grid;
            // Clicking a part focuses it, which runs Grid_GotFocus to highlight it and record it
            // as the focused part.
            sctl.Focus();
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            // The down button decrements the focused part; for AMPM it toggles, the same as the up
            // button.
            switch(m_FocusedPart)
            {
                case TimePickerPart.Hours:
                    DecrementHours();
                    UpdateValue(); break;
                case TimePickerPart.Minutes:
                    DecrementMinutes();
                    UpdateValue(); break;
                case TimePickerPart.AMPM:
                    DayHalf = (DayHalf == amText ? pmText : amText);
                    UpdateValue(); break;
            }
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            switch (m_FocusedPart)
            {
                case TimePickerPart.Hours:
                    IncrementHours();
                    UpdateValue(); break;
                case TimePickerPart.Minutes:
                    IncrementMinutes();
                    UpdateValue(); break;
                case TimePickerPart.AMPM:
                    DayHalf = (DayHalf == amText ? pmText : amText);
                    UpdateValue(); break;
            }
        }

    }
}
