/*
 * Extends the WPF calendar with year and month combo boxes taken from its template, and with next
 * and previous month commands bounded by DisplayDateStart and DisplayDateEnd. Picking a month or a
 * year rebuilds DisplayDate and shortens the day to fit the target month. Each command steps
 * DisplayDate by one month and is disabled when that step would leave the allowed range, comparing
 * whole months. Years is recomputed from the display range on load and whenever either bound
 * changes while the control is loaded, with 100 years either side of today used for a missing
 * bound.
 */
using Rallato.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rallato.Controls.WPF.Custom
{
    [TemplatePart(Name ="PART_YearComboBox", Type = typeof(ComboBox))]
    [TemplatePart(Name = "PART_MonthComboBox", Type = typeof(ComboBox))]
    public class Calendar : System.Windows.Controls.Calendar
    {
        static Calendar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Calendar), new FrameworkPropertyMetadata(typeof(Calendar)));
        }

        public Calendar()
        {
            // Descriptors are used because DisplayDateStart and DisplayDateEnd are inherited
            // properties with no change callback here; the handlers are attached on load and
            // removed on unload.
            Loaded += OnCalendarLoaded;
            Unloaded += OnCalendarUnloaded;
            CommandBindings.Add(new CommandBinding(NextMonthCommand, OnNextMonthExecuted, OnCanExecuteNextMonth));
            CommandBindings.Add(new CommandBinding(PrevMonthCommand, OnPrevMonthExecuted, OnCanExecutePrevMonth));
        }

        private void OnCalendarLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first stops a second Loaded event from registering the same handler twice;
            // the direct call then fills Years from the current range.
            DetachRangeHandlers();
            DependencyPropertyDescriptor.FromProperty(DisplayDateStartProperty, typeof(System.Windows.Controls.Calendar))?.AddValueChanged(this, OnDisplayDateRangeChanged);
            DependencyPropertyDescriptor.FromProperty(DisplayDateEndProperty, typeof(System.Windows.Controls.Calendar))?.AddValueChanged(this, OnDisplayDateRangeChanged);
            OnDisplayDateRangeChanged(this, EventArgs.Empty);
        }

        private void OnCalendarUnloaded(object sender, RoutedEventArgs e)
        {
            // AddValueChanged keeps a reference to this control, so removing the handlers on
            // unload stops the descriptor from keeping an unloaded calendar alive.
            DetachRangeHandlers();
        }

        private void DetachRangeHandlers()
        {
            DependencyPropertyDescriptor.FromProperty(DisplayDateStartProperty, typeof(System.Windows.Controls.Calendar))?.RemoveValueChanged(this, OnDisplayDateRangeChanged);
            DependencyPropertyDescriptor.FromProperty(DisplayDateEndProperty, typeof(System.Windows.Controls.Calendar))?.RemoveValueChanged(this, OnDisplayDateRangeChanged);
        }

        private ComboBox _yearComboBox;
        private ComboBox _monthComboBox;
        /// <summary>
        /// These commands are static and shared by every instance; the bindings added in the
        /// constructor decide, for each instance, whether a command can run and what it does.
        /// </summary>
        public static RoutedCommand NextMonthCommand = new RoutedUICommand("Next Month", "NextMonthCommand", typeof(Calendar));
        public static RoutedCommand PrevMonthCommand = new RoutedUICommand("Prev Month", "PrevMonthCommand", typeof(Calendar));

        /// <summary>
        /// These defaults are shared by every instance, and OnDisplayDateRangeChanged replaces
        /// Years for each instance once it loads.
        /// </summary>
        public static readonly DependencyProperty MonthsProperty = DependencyProperty.Register("Months", typeof(IEnumerable<string>), typeof(Calendar), new PropertyMetadata(GetMonthsRange()));
        public static readonly DependencyProperty YearsProperty = DependencyProperty.Register("Years", typeof(IEnumerable<int>), typeof(Calendar), new PropertyMetadata(GetYearsRange(DateTime.Today.AddYears(-100), DateTime.Today.AddYears(100))));

        public IEnumerable<string> Months
        {
            get { return (IEnumerable<string>)GetValue(MonthsProperty); }
            set { SetValue(MonthsProperty, value); }
        }

        public IEnumerable<int> Years
        {
            get { return (IEnumerable<int>)GetValue(YearsProperty); }
            set { SetValue(YearsProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A custom template may leave out either part; a missing part simply gets no selection
            // handler.
            _yearComboBox = Template.FindName("PART_YearComboBox", this) as ComboBox;
            _monthComboBox = Template.FindName("PART_MonthComboBox", this) as ComboBox;

            if (_monthComboBox != null)
            {
                _monthComboBox.SelectionChanged += OnMonthChanged;
            }

            if (_yearComboBox != null)
            {
                _yearComboBox.SelectionChanged += OnYearChanged;
            }
        }

        private void OnMonthChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected name is parsed back with ParseExact in the current culture, so the
            // entries in Months must be full month names in that same culture.
            if (_monthComboBox.SelectedValue is string monthName)
            {
                var month = DateTime.ParseExact(monthName, "MMMM", CultureInfo.CurrentCulture).Month;

                // advanced Date Range Control scenario
                // when Year in current DisplayDate same as year for Max available date
                // we must not allow user go further than Max date and set Month to acceptable value
                if (DisplayDateEnd.HasValue && DisplayDate.Year == DisplayDateEnd.Value.Year)
                {
                    if (month > DisplayDateEnd.Value.Month)
                    {
                        // wrong month going to be chosen
                        // return current value back and change month number

                        _monthComboBox.SelectedIndex = _monthComboBox.Items.IndexOf(e.RemovedItems[0]);
                        month = DisplayDate.Month;
                    }
                }
                
                // The day is capped at the length of the new month. Example: DisplayDate 31 Mar
                // 2024, picking February gives 29 days, so DisplayDate becomes 29 Feb 2024.
                var days = DateTime.DaysInMonth(DisplayDate.Year, month);
                DisplayDate = new DateTime(DisplayDate.Year, month, DisplayDate.Day <= days ? DisplayDate.Day : days);
            }
        }

        private void OnYearChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItem = _yearComboBox.SelectedValue;

            int year;
            // Only an int selection is acted on; a null selection or the year already shown leaves
            // DisplayDate unchanged. Example: 29 Feb 2024 with 2023 picked becomes 28 Feb 2023.
            if (selectedItem is int)
            {
                year = (int)selectedItem;
                if (DisplayDate.Year != year)
                {
                    var days = DateTime.DaysInMonth(year, DisplayDate.Month);
                    DisplayDate = new DateTime(year, DisplayDate.Month, DisplayDate.Day <= days ? DisplayDate.Day : days);
                }
            }
        }

        private static IEnumerable<int> GetYearsRange(DateTime minDate, DateTime maxDate)
        {
            return minDate.EachYearTo(maxDate).Select(d => d.Year);
        }

        private static IEnumerable<string> GetMonthsRange()
        {
            // Walks the first-of-month dates from January to December of year 1 and formats each
            // as a full month name. Select is deferred, so the names come out in the culture that
            // is current when the sequence is enumerated.
            return new DateTime(1, 1, 1).EachMonthTo(new DateTime(1, 12, 1)).Select(d => d.ToString("MMMM"));
        }

        private void OnDisplayDateRangeChanged(object sender, EventArgs e)
        {
            // Each bound falls back on its own, so a range with only an end date lists years from
            // 100 years before today up to that end date.
            Years = GetYearsRange(DisplayDateStart ?? DateTime.Today.AddYears(-100), DisplayDateEnd ?? DateTime.Today.AddYears(100));
        }

        private void OnCanExecuteNextMonth(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no end date, the command is unrestricted.
            if (!DisplayDateEnd.HasValue) { e.CanExecute = true; return; }

            var displayDateEnd = DisplayDateEnd.Value;
            var nextDisplayDate = DisplayDate.AddMonths(1);

            // Both dates are cut back to the first of their month, so only year and month count.
            // Example: end 10 May 2024; from 31 Mar the next date is 30 Apr, and 1 Apr is not
            // after 1 May, so the command is allowed; from May, 1 Jun is after 1 May, so it is
            // disabled.
            e.CanExecute = new DateTime(displayDateEnd.Year, displayDateEnd.Month, 1) >= new DateTime(nextDisplayDate.Year, nextDisplayDate.Month, 1);
        }

        private void OnNextMonthExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // AddMonths shortens the day to fit the target month, so 31 Jan 2024 becomes 29 Feb
            // 2024.
            DisplayDate = DisplayDate.AddMonths(1);
        }

        private void OnCanExecutePrevMonth(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same as next month: with no start date the command is unrestricted.
            if (!DisplayDateStart.HasValue) { e.CanExecute = true; return; }

            var displayDateStart = DisplayDateStart.Value;
            var prevDisplayDate = DisplayDate.AddMonths(-1);

            // This mirrors the next-month check. Example: start 20 Jan 2024; from any day in
            // February the previous month starts on 1 Jan, which is allowed; from January it is
            // disabled.
            e.CanExecute = new DateTime(displayDateStart.Year, displayDateStart.Month, 1) <= new DateTime(prevDisplayDate.Year, prevDisplayDate.Month, 1);
        }

        private void OnPrevMonthExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DisplayDate = DisplayDate.AddMonths(-1);
        }
    }
}
