/*
 * Implements a WPF control for picking a date range, either as a named DateRange preset or as
 * explicit From and To dates, and keeps the two in step through a DateRangeCalculator. Setting
 * DateRange computes From and To. Editing From or To derives the matching DateRange. ApplyDates
 * writes all three at once, and two guard flags stop each side's change callback from feeding back
 * into the other. A popup with two calendars collects a preview pair: the first picked day becomes
 * PreviewDateFrom, the second PreviewDateTo, and once both exist they are applied and the popup
 * closes. Routed commands step the range backward or forward or apply a preset, and each
 * ApplyDates call or direct From/To edit raises the bubbling DateRangeChanged event.
 */
using Rallato.Controls.WPF.Custom.Common;
using Rallato.Controls.WPF.Custom.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Calendar = System.Windows.Controls.Calendar;

namespace Rallato.Controls.WPF.Custom;

/// <summary>
/// Template parts are found by name in OnApplyTemplate; any part that is missing stays null, and
/// the code that needs it is skipped.
/// </summary>
public class DateRangePicker : Control
{
    /// <summary>
    /// Bound in the constructor to handlers that shift the current range back or forward, or apply
    /// the DateRange passed as the command parameter.
    /// </summary>
    public static RoutedCommand PrevDateRangeCommand = new RoutedUICommand("Previous Date Range", "PrevDateRangeCommand", typeof(DateRangePicker));
    public static RoutedCommand NextDateRangeCommand = new RoutedUICommand("Next Date Range", "NextDateRangeCommand", typeof(DateRangePicker));
    public static RoutedCommand ApplyDateRangeCommand = new RoutedUICommand("Apply Date Range", "ApplyDateRangeCommand", typeof(DateRangePicker));

    /// <summary>
    /// Resource keys for the control's styles and templates, given as strings; this class never
    /// reads them itself.
    /// </summary>
    public static string PrevButtonStyleKey = "DateRangePicker.PrevButtonStyleKey";
    public static string NextButtonStyleKey = "DateRangePicker.NextButtonStyleKey";
    public static string DateRangeComboBoxStyleKey = "DateRangePicker.DateRangeComboBoxStyleKey";
    public static string LabelStyleKey = "DateRangePicker.LabelStyleKey";
    public static string HorizontalTemplateKey = "DateRangePicker.HorizontalTemplateKey";
    public static string VerticalTemplateKey = "DateRangePicker.VerticalTemplateKey";
    public static string ButtonTemplateKey = "DateRangePicker.ButtonTemplateKey";
    public static string SimplifiedTemplateKey = "DateRangePicker.SimplifiedTemplateKey";

    /// <summary>
    /// Read once when the type is initialized, so later changes to the current UI culture are not
    /// picked up.
    /// </summary>
    public static string ShortDatePattern = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;

    /// <summary>
    /// Defaults to Today and binds two-way; a change recomputes From and To unless the value is
    /// being written from the dates by ApplyDates or UpdateDateRangeValue.
    /// </summary>
    public static readonly DependencyProperty DateRangeProperty = DependencyProperty.Register(
        nameof(DateRange),
        typeof(DateRange),
        typeof(DateRangePicker),
        new FrameworkPropertyMetadata(DateRange.Today, (d, e) => (d as DateRangePicker)?.OnDateRangeValueChanged(e))
        {
            BindsTwoWayByDefault = true
        }
        );

    /// <summary>
    /// From and To both send changes to UpdateDateRangeValue, which derives DateRange from the
    /// pair; writes made inside ApplyDates are ignored there.
    /// </summary>
    public static readonly DependencyProperty FromProperty = DependencyProperty.Register(
        nameof(From),
        typeof(DateTime),
        typeof(DateRangePicker),
        new FrameworkPropertyMetadata(default(DateTime), (d, e) => (d as DateRangePicker)?.OnDateChanged(e))
        {
            BindsTwoWayByDefault = true
        }
        );

    public static readonly DependencyProperty ToProperty = DependencyProperty.Register(
        nameof(To),
        typeof(DateTime),
        typeof(DateRangePicker),
        new FrameworkPropertyMetadata(default(DateTime), (d, e) => (d as DateRangePicker)?.OnDateChanged(e))
        {
            BindsTwoWayByDefault = true
        }
        );

    public static readonly DependencyProperty ToLabelProperty = DependencyProperty.Register(
        nameof(ToLabel),
        typeof(object),
        typeof(DateRangePicker),
        new PropertyMetadata("To:")
        );

    public static readonly DependencyProperty FromLabelProperty = DependencyProperty.Register(
        nameof(FromLabel),
        typeof(object),
        typeof(DateRangePicker),
        new PropertyMetadata("From:")
        );

    /// <summary>
    /// Holds the first and second day picked in the popup before they are applied; null means that
    /// end has not been picked yet.
    /// </summary>
    public static readonly DependencyProperty PreviewDateFromProperty = DependencyProperty.Register(
        nameof(PreviewDateFrom),
        typeof(DateTime?),
        typeof(DateRangePicker),
        new PropertyMetadata(null, (d, e) => (d as DateRangePicker)?.OnPreviewDateChanged(e))
        );

    public static readonly DependencyProperty PreviewDateToProperty = DependencyProperty.Register(
        nameof(PreviewDateTo),
        typeof(DateTime?),
        typeof(DateRangePicker),
        new PropertyMetadata(null, (d, e) => (d as DateRangePicker)?.OnPreviewDateChanged(e))
        );

    public static readonly DependencyProperty PrevButtonLabelProperty = DependencyProperty.Register(
        nameof(PrevButtonLabel),
        typeof(object),
        typeof(DateRangePicker),
        new PropertyMetadata(null)
        );

    public static readonly DependencyProperty NextButtonLabelProperty = DependencyProperty.Register(
        nameof(NextButtonLabel),
        typeof(object),
        typeof(DateRangePicker),
        new PropertyMetadata(null)
        );

    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
        nameof(Orientation),
        typeof(Orientation),
        typeof(DateRangePicker),
        new PropertyMetadata(Orientation.Horizontal)
        );

    public static readonly DependencyProperty ShowDateRangeOffsetButtonsProperty = DependencyProperty.Register(
        nameof(ShowDateRangeOffsetButtons),
        typeof(bool),
        typeof(DateRangePicker),
        new PropertyMetadata(true)
        );

    public static readonly DependencyProperty ShowDateRangeComboboxProperty = DependencyProperty.Register(
        nameof(ShowDateRangeCombobox),
        typeof(bool),
        typeof(DateRangePicker),
        new PropertyMetadata(true)
        );

    public static readonly DependencyProperty DateFormatProperty = DependencyProperty.Register(
        nameof(DateFormat),
        typeof(DatePickerFormat),
        typeof(DateRangePicker),
        new PropertyMetadata(DatePickerFormat.Short)
        );

    public static readonly RoutedEvent DateRangeChangedEvent = EventManager.RegisterRoutedEvent(
        "DateRangeChanged",
        RoutingStrategy.Bubble,
        typeof(RoutedEventHandler),
        typeof(DateRangePicker)
        );

    public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register(
        nameof(DisplayMode),
        typeof(DisplayMode),
        typeof(DateRangePicker),
        new PropertyMetadata(DisplayMode.Default)
        );

    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        nameof(IsOpen),
        typeof(bool),
        typeof(DateRangePicker),
        new PropertyMetadata(false, (d, e) => (d as DateRangePicker)?.OnIsOpenChanged(e))
        );

    /// <summary>
    /// The default list instance is shared by every picker; OnLoaded replaces an empty list with a
    /// new one instead of adding to it.
    /// </summary>
    public static readonly DependencyProperty DateRangesProperty = DependencyProperty.Register(
        nameof(DateRanges),
        typeof(List<DateRange>),
        typeof(DateRangePicker),
        new PropertyMetadata(new List<DateRange>())
        );

    /// <summary>
    /// Chooses past or future presets in GetDateRanges, and which neighbouring month the calendars
    /// show when both dates fall in the same month.
    /// </summary>
    public static readonly DependencyProperty StrategyProperty = DependencyProperty.Register(
        nameof(Strategy),
        typeof(DateRangeStrategy),
        typeof(DateRangePicker),
        new PropertyMetadata(DateRangeStrategy.Past)
        );

    /// <summary>
    /// Computed once when the type is initialized: today minus 100 years here, and today plus 100
    /// years for DisplayDateEnd.
    /// </summary>
    public static readonly DependencyProperty DisplayDateStartProperty =
        DependencyProperty.Register(
            nameof(DisplayDateStart),
            typeof(DateTime),
            typeof(DateRangePicker),
            new PropertyMetadata(DateTime.Today.AddYears(-100))
        );

    public static readonly DependencyProperty DisplayDateEndProperty =
        DependencyProperty.Register(
            nameof(DisplayDateEnd),
            typeof(DateTime),
            typeof(DateRangePicker),
            new PropertyMetadata(DateTime.Today.AddYears(100))
        );

    /// <summary>
    /// _isDatesUpdating is true while ApplyDates writes From and To, so OnDateChanged does not
    /// derive DateRange partway through. _isDateRangeUpdating is true while DateRange is written
    /// from the dates, so UpdateDates does not recompute them.
    /// </summary>
    private bool _isDatesUpdating = false;
    private bool _isDateRangeUpdating = false;

    private DateRangeCalculator _dateRangeCalculator;
    /// <summary>
    /// The preset last set through the DateRange property itself; Prev/Next step by it even after
    /// ApplyDates has rewritten DateRange from the dates, because those writes skip UpdateDates.
    /// </summary>
    private DateRange _lastDateRange;
    private DatePicker _fromDatePicker;
    private DatePicker _toDatePicker;
    private DatePicker _previewFromDatePicker;
    private DatePicker _previewToDatePicker;
    private ItemsControl _dateRanges;
    private Popup _popup;
    private Calendar _calendar1;
    private Calendar _calendar2;
    /// <summary>
    /// True while a calendar click writes preview dates, so OnPreviewDateChanged does not push them
    /// back into the calendars.
    /// </summary>
    private bool _isCalendarInUse;

    /// <summary>
    /// Suppresses OnCalendarSelectedDatesChanged while ApplyDateRangeToCalendar sets the calendars'
    /// selection; the two OnDown fields hold the preview dates captured at mouse-down on a day
    /// button.
    /// </summary>
    private bool _isInitialDateApplying;
    private DateTime? _previewDateFromOnDown;
    private DateTime? _previewDateToOnDown;

    static DateRangePicker()
    {
        // Makes the control look up its default style by its own type instead of Control's.
        DefaultStyleKeyProperty.OverrideMetadata(
            typeof(DateRangePicker),
            new FrameworkPropertyMetadata(typeof(DateRangePicker))
        );
    }

    public DateRangePicker()
    {
        _dateRangeCalculator = new DateRangeCalculator();
        // Starts as Custom because the default DateRange never passes through UpdateDates, which
        // is the only place this field is set from a preset.
        _lastDateRange = DateRange.Custom;

        // The default DateRange raises no change callback, so its dates are applied here.
        var (initialFrom, initialTo) = _dateRangeCalculator.DateRangeToDates(DateRange);
        // ApplyDates also writes back a DateRange derived from the computed dates; its guard flags
        // keep both callbacks from looping.
        ApplyDates(initialFrom, initialTo);

        CommandBindings.Add(new CommandBinding(PrevDateRangeCommand, PrevDateRangeExecuted));
        CommandBindings.Add(new CommandBinding(NextDateRangeCommand, NextDateRangeExecuted));
        CommandBindings.Add(new CommandBinding(ApplyDateRangeCommand, ApplyDateRangeExecuted));

        // The preset list is filled on Loaded, once DisplayMode and Strategy from markup are in
        // place.
        Loaded += OnLoaded;
    }

    public event RoutedEventHandler DateRangeChanged
    {
        add { AddHandler(DateRangeChangedEvent, value); }
        remove { RemoveHandler(DateRangeChangedEvent, value); }
    }

#pragma warning disable CA1044 // Properties should not be write only
    public DateRange DateRange
    {
        get => (DateRange)GetValue(DateRangeProperty);
        set => SetValue(DateRangeProperty, value);
    }
    public DateTime To
    {
        get => (DateTime)GetValue(ToProperty);
        set => SetValue(ToProperty, value);
    }

    public DateTime From
    {
        get => (DateTime)GetValue(FromProperty);
        set => SetValue(FromProperty, value);
    }

    public object ToLabel
    {
        get => GetValue(ToLabelProperty);
        set => SetValue(ToLabelProperty, value);
    }

    public object FromLabel
    {
        get => GetValue(FromLabelProperty);
        set => SetValue(FromLabelProperty, value);
    }

    public object PrevButtonLabel
    {
        get => GetValue(PrevButtonLabelProperty);
        set => SetValue(PrevButtonLabelProperty, value);
    }

    public object NextButtonLabel
    {
        get => GetValue(NextButtonLabelProperty);
        set => SetValue(NextButtonLabelProperty, value);
    }

    public Orientation Orientation
    {
        get => (Orientation)GetValue(OrientationProperty);
        set => SetValue(OrientationProperty, value);
    }

    public bool ShowDateRangeOffsetButtons
    {
        get => (bool)GetValue(ShowDateRangeOffsetButtonsProperty);
        set => SetValue(ShowDateRangeOffsetButtonsProperty, value);
    }

    public bool ShowDateRangeCombobox
    {
        get => (bool)GetValue(ShowDateRangeComboboxProperty);
        set => SetValue(ShowDateRangeComboboxProperty, value);
    }

    public DatePickerFormat DateFormat
    {
        get => (DatePickerFormat)GetValue(DateFormatProperty);
        set => SetValue(DateFormatProperty, value);
    }

    public DisplayMode DisplayMode
    {
        get => (DisplayMode)GetValue(DisplayModeProperty);
        set => SetValue(DisplayModeProperty, value);
    }

    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    public DateTime? PreviewDateFrom
    {
        get => (DateTime?)GetValue(PreviewDateFromProperty);
        set => SetValue(PreviewDateFromProperty, value);
    }

    public DateTime? PreviewDateTo
    {
        get => (DateTime?)GetValue(PreviewDateToProperty);
        set => SetValue(PreviewDateToProperty, value);
    }

    public List<DateRange> DateRanges
    {
        get => (List<DateRange>)GetValue(DateRangesProperty);
        set => SetValue(DateRangesProperty, value);
    }

    public DateRangeStrategy Strategy
    {
        get => (DateRangeStrategy)GetValue(StrategyProperty);
        set => SetValue(StrategyProperty, value);
    }

    public DateTime DisplayDateStart
    {
        get => (DateTime)GetValue(DisplayDateStartProperty);
        set => SetValue(DisplayDateStartProperty, value);
    }

    public DateTime DisplayDateEnd
    {
        get => (DateTime)GetValue(DisplayDateEndProperty);
        set => SetValue(DisplayDateEndProperty, value);
    }
#pragma warning restore CA1044 // Properties should not be write only

    /// <summary>
    /// Each range is added to the From-side picker, preview picker and first calendar, and to their
    /// To-side counterparts. Parts not found yet are skipped, so calls made before the template is
    /// applied have no effect.
    /// </summary>
    public void AddBlackoutDates(DateTime start, DateTime end)
    {
        _fromDatePicker?.BlackoutDates.Add(new CalendarDateRange(start, end));
        _previewFromDatePicker?.BlackoutDates.Add(new CalendarDateRange(start, end));
        _calendar1?.BlackoutDates.Add(new CalendarDateRange(start, end));

        _toDatePicker?.BlackoutDates.Add(new CalendarDateRange(start, end));
        _previewToDatePicker?.BlackoutDates.Add(new CalendarDateRange(start, end));
        _calendar2?.BlackoutDates.Add(new CalendarDateRange(start, end));
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        _fromDatePicker = Template.FindName("PART_FromDatePicker", this) as DatePicker;
        _toDatePicker = Template.FindName("PART_ToDatePicker", this) as DatePicker;

        _previewFromDatePicker = Template.FindName("PART_PreviewDateFrom", this) as DatePicker;
        _previewToDatePicker = Template.FindName("PART_PreviewDateTo", this) as DatePicker;

        _dateRanges = Template.FindName("PART_DateRanges", this) as ItemsControl;
        if (_dateRanges != null)
        {
            _dateRanges.Loaded += OnDateRangesLoaded;
        }

        _popup = Template.FindName("PART_Popup", this) as Popup;
        if (_popup != null)
        {
            // Marks a mouse-down inside the popup as handled so it does not bubble past the popup.
            _popup.MouseDown += (s, e) => { e.Handled = true; };
        }

        _calendar1 = Template.FindName("PART_Calendar1", this) as Calendar;
        if (_calendar1 != null)
        {
            // Both calendars share one handler: the first day clicked in either one becomes
            // PreviewDateFrom and the next becomes PreviewDateTo, whichever calendar it is in.
            _calendar1.SelectedDatesChanged += OnCalendarSelectedDatesChanged;
        }

        _calendar2 = Template.FindName("PART_Calendar2", this) as Calendar;
        if (_calendar2 != null)
        {
            _calendar2.SelectedDatesChanged += OnCalendarSelectedDatesChanged;
        }

        // Set initial date range condition
        if (IsOpen)
        {
            // Covers a template applied while the popup is already open; OnIsOpenChanged would
            // have run before the calendars existed and returned early.
            ApplyDateRangeToCalendar();
        }
    }

    protected virtual void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Only an empty non-null list is replaced; a null list, or one that already has items, is
        // kept.
        if (DateRanges?.Any() == false)
        {
            DateRanges = GetDateRanges(DisplayMode, Strategy).ToList();
        }
    }

    /// <summary>
    /// Moves keyboard focus to the preset list when it loads.
    /// </summary>
    protected virtual void OnDateRangesLoaded(object sender, RoutedEventArgs e)
    {
        _dateRanges?.Focus();
    }

    protected virtual void OnIsOpenChanged(DependencyPropertyChangedEventArgs e)
    {
        // Only opening resets the preview and shows the current range in the calendars; closing
        // changes nothing here.
        if (e.NewValue is bool openFlag && openFlag)
        {
            ClearPreviewData();
            ApplyDateRangeToCalendar();
        }
    }

    protected virtual void OnPreviewDateChanged(DependencyPropertyChangedEventArgs e)
    {
        // Runs only for preview changes that did not come from a calendar click. If both ends are
        // now set, the range is applied and the popup closes.
        if (!_isCalendarInUse)
        {
            ApplyDateRangeToCalendar();

            if (IsDateRangeSelected())
            {
                ApplyPreviewDates();
            }
        }
    }

    protected override void OnPreviewKeyUp(KeyEventArgs e)
    {
        base.OnPreviewKeyUp(e);
        // Return inside the From picker moves focus to the To picker; Escape closes the popup if
        // it is open.
        if (e.Key == Key.Return)
        {
            FocusNextDatePicker(e);
        }
        if (e.Key == Key.Escape && IsOpen)
        {
            IsOpen = false;
        }
    }

    protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseUp(e);

        // Releases a mouse capture still held by a calendar or calendar item once the button is
        // released, so the next click elsewhere goes where it is aimed.
        if (Mouse.Captured is Calendar || Mouse.Captured is CalendarItem)
        {
            Mouse.Capture(null);
        }
    }

    protected virtual void OnDateRangeValueChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateDates();
    }

    protected virtual void OnDateChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateDateRangeValue();
    }

    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonDown(e);

        // Captures the preview state before the calendar handles the click, so the mouse-up
        // handler knows what state the click started in.
        if (e.OriginalSource is FrameworkElement element && element.GetVisualParent<CalendarDayButton>() != null)
        {
            _previewDateFromOnDown = PreviewDateFrom;
            _previewDateToOnDown = PreviewDateTo;
        }
    }

    protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
    {
        base.OnPreviewMouseLeftButtonUp(e);

        if (e.OriginalSource is FrameworkElement element && element.GetVisualParent<CalendarDayButton>() is CalendarDayButton calendarDayButton)
        {
            // A start date with no end at mouse-down means this click finishes the range. The day
            // button's DataContext supplies the date, so the range completes even when the
            // calendar raised no selection change, e.g. when the already selected day is clicked
            // again.
            if (_previewDateFromOnDown != null && _previewDateToOnDown == null)
            {
                PreviewDateTo = calendarDayButton.DataContext as DateTime?;
            }
            else if (DisplayMode == DisplayMode.Simplified
                    && element.GetVisualParent<Calendar>().Name == "PART_Calendar1"
                    && From.Day.ToString() == (string)element.GetVisualParent<CalendarDayButton>().Content)
            {
                // In Simplified mode, a click in the first calendar on the day whose number
                // matches From's day (compared as text with the button's Content) replays a
                // selection of From. Once the popup opens that day is already selected, so the
                // calendar reports no change. Example: From is 5 March and the clicked button
                // shows "5".
                OnCalendarSelectedDatesChanged(this, new SelectionChangedEventArgs(e.RoutedEvent, new List<DateTime?>(), new List<DateTime?>{ From }));
            }
            else if (DisplayMode == DisplayMode.Simplified
                    && element.GetVisualParent<Calendar>().Name == "PART_Calendar2"
                    && To.Day.ToString() == (string)element.GetVisualParent<CalendarDayButton>().Content)
            {
                // The same replay for the second calendar and To.
                OnCalendarSelectedDatesChanged(this, new SelectionChangedEventArgs(e.RoutedEvent, new List<DateTime?>(), new List<DateTime?>{ To }));
            }
        }
    }

    private void UpdateDates()
    {
        // Skips writes of a DateRange derived from the dates, so a derived value such as Custom
        // neither overwrites the dates nor replaces _lastDateRange.
        if (_isDateRangeUpdating)
        {
            return;
        }

        var (from, to) = _dateRangeCalculator.DateRangeToDates(DateRange);
        ApplyDates(from, to);
        _lastDateRange = DateRange;
    }

    private void UpdateDateRangeValue()
    {
        if (_isDatesUpdating)
        {
            return;
        }

        // The flag stops UpdateDates from recomputing the dates just entered. Unlike ApplyDates,
        // the pair is not reordered here. The event is raised in finally, so it fires even if the
        // calculator throws.
        try
        {
            _isDateRangeUpdating = true;
            DateRange = _dateRangeCalculator.DatesToDateRange(From, To);
        }
        finally
        {
            RaiseEvent(new DateRangeChangedEventArgs(DateRangeChangedEvent, From, To));

            _isDateRangeUpdating = false;
        }
    }

    private void ApplyPreviewDates()
    {
        // Both callers check IsDateRangeSelected first, so the casts cannot fail. ApplyDates
        // orders the pair, so picking the later day first still gives From before To.
        ApplyDates((DateTime)PreviewDateFrom, (DateTime)PreviewDateTo);
        ClearPreviewData();

        IsOpen = false;
    }

    private void PrevDateRangeExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The calculator shifts the current dates by _lastDateRange, the last preset chosen, and
        // not by the DateRange derived from the dates.
        var (from, to) = _dateRangeCalculator.PrevDates(From, To, _lastDateRange);
        ApplyDates(from, to);
    }

    private void NextDateRangeExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var (from, to) = _dateRangeCalculator.NextDates(From, To, _lastDateRange);
        ApplyDates(from, to);
    }

    private void ApplyDateRangeExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Any other parameter just closes the popup without changing the range.
        if (e.Parameter is DateRange range)
        {
            // Goes through UpdateDates, which computes the dates and records the preset in
            // _lastDateRange.
            DateRange = range;
        }

        IsOpen = false;
    }

    private void ApplyDates(DateTime from, DateTime to)
    {
        try
        {
            // While this flag is set, the From/To callbacks return early, so DateRange is derived
            // once from the final pair and not after each single write.
            _isDatesUpdating = true;
            // Orders the pair: from 10 March and to 2 March become From 2 March and To 10 March.
            if (from > to)
            {
                To = from;
                From = to;
            }
            else
            {
                From = from;
                To = to;
            }

            // Stores the derived DateRange without UpdateDates recomputing the dates or changing
            // _lastDateRange.
            _isDateRangeUpdating = true;
            DateRange = _dateRangeCalculator.DatesToDateRange(From, To);
        }
        finally
        {
            // Raised once per call from finally, after both writes, and even if the calculator
            // throws; both flags are reset only afterwards.
            RaiseEvent(new DateRangeChangedEventArgs(DateRangeChangedEvent, From, To));

            _isDatesUpdating = false;
            _isDateRangeUpdating = false;
        }
    }

    private void FocusNextDatePicker(KeyEventArgs e)
    {
        // Only the From picker hands focus on; Return pressed anywhere else does nothing here.
        if ((e.OriginalSource as FrameworkElement).GetVisualParent<DatePicker>() == _fromDatePicker)
        {
            _toDatePicker?.Focus();
        }
    }

    private void OnCalendarSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
    {
        // Ignores selection changes caused by ApplyDateRangeToCalendar setting SelectedDate.
        if (_isInitialDateApplying)
        {
            return;
        }

        try
        {
            // Stops OnPreviewDateChanged from pushing these writes back into the calendars.
            _isCalendarInUse = true;
            if (e.AddedItems?.Count > 0)
            {
                // An empty start takes the clicked day; otherwise the click sets the end.
                if (PreviewDateFrom == null)
                {
                    PreviewDateFrom = null;
                    PreviewDateFrom = e.AddedItems[0] as DateTime?;
                }
                else
                {
                    // Clearing first makes the property report a change even when the same day is
                    // picked again.
                    PreviewDateTo = null;
                    PreviewDateTo = e.AddedItems[0] as DateTime?;
                }
            }
        }
        finally
        {
            // Applying in finally completes the range as soon as both ends exist;
            // ApplyPreviewDates then clears the preview and closes the popup.
            if (IsDateRangeSelected())
            {
                ApplyPreviewDates();
            }

            _isCalendarInUse = false;
        }
    }

    private bool IsDateRangeSelected()
    {
        return PreviewDateFrom != null && PreviewDateTo != null;
    }

    private void ApplyDateRangeToCalendar()
    {
        if (_calendar1 == null || _calendar2 == null)
        {
            return;
        }

        try
        {
            _isInitialDateApplying = true;

            // Preview values come first, so a half-picked range stays visible; otherwise the
            // committed From and To are shown.
            var date1 = PreviewDateFrom ?? From;
            var date2 = PreviewDateTo ?? To;

            _calendar1.SelectedDate = date1;
            _calendar2.SelectedDate = date2;

            // To avoid duplicate month row if the month between the selected date are the same, e.g. From: 1 Nov 2022 till To: 3 Nov 2022
            if (date1.Month != date2.Month || date1.Year != date2.Year)
            {
                _calendar1.DisplayDate = date1;
                _calendar2.DisplayDate = date2;
            }
            else
            {
                // Both dates fall in one month. Past shows the month before plus that month; any
                // other strategy shows that month plus the next. Example: 1 to 3 November shows
                // October and November under Past, and November and December otherwise.
                if (Strategy == DateRangeStrategy.Past)
                {
                    _calendar1.DisplayDate = date2.AddMonths(-1);
                    _calendar2.DisplayDate = date2;
                }
                else
                {
                    _calendar1.DisplayDate = date1;
                    _calendar2.DisplayDate = date1.AddMonths(1);
                }
            }
        }
        finally
        {
            _isInitialDateApplying = false;
        }
    }

    /// <summary>
    /// Resets preview state in the properties, in the preview pickers (selection, text and Tag) and
    /// in both calendars' selections.
    /// </summary>
    private void ClearPreviewData()
    {
        // Nulling these can fire OnPreviewDateChanged, which may select dates in the calendars
        // again; the calendar clears run last so the calendars end up empty.
        PreviewDateFrom = null;
        PreviewDateTo = null;

        if (_previewFromDatePicker != null)
        {
            _previewFromDatePicker.SelectedDate = null;
            _previewFromDatePicker.Text = null;
            _previewFromDatePicker.Tag = null;
        }

        if (_previewToDatePicker != null)
        {
            _previewToDatePicker.SelectedDate = null;
            _previewToDatePicker.Text = null;
            _previewToDatePicker.Tag = null;
        }

        _calendar1?.SelectedDates?.Clear();
        _calendar2?.SelectedDates?.Clear();
    }

    /// <summary>
    /// Preset lists, chosen by display mode and Strategy. Simplified offers rolling spans. The
    /// default past list adds Yesterday, the to-date periods, the last week, month and year, and
    /// Custom; the default future list ends with Custom.
    /// </summary>
    private static IEnumerable<DateRange> GetDateRanges(DisplayMode displayMode, DateRangeStrategy strategy) =>
        displayMode switch
        {
            DisplayMode.Simplified => strategy == DateRangeStrategy.Past
                                                ? new DateRange[] { DateRange.Today, DateRange.Last7Days, DateRange.Last30Days, DateRange.Last3Months, DateRange.Last6Months, DateRange.TheLastYear, DateRange.YearToDate }
                                                : new DateRange[] { DateRange.Today, DateRange.Next7Days, DateRange.Next30Days, DateRange.Next3Months, DateRange.Next6Months, DateRange.TheNextYear, DateRange.NextYear },
            _ => strategy == DateRangeStrategy.Past 
                    ? new DateRange[] { DateRange.Today, DateRange.Yesterday, DateRange.WeekToDate, DateRange.MonthToDate, DateRange.YearToDate, DateRange.LastWeek, DateRange.LastMonth, DateRange.LastYear, DateRange.Last7Days, DateRange.Last30Days, DateRange.TheLastYear, DateRange.Custom }
                    : new DateRange[] { DateRange.Today, DateRange.Next7Days, DateRange.Next30Days, DateRange.Next3Months, DateRange.Next6Months, DateRange.NextYear, DateRange.TheNextYear, DateRange.Custom },
        };
}
