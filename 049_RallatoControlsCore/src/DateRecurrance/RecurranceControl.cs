using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// Picks a recurrence pattern: daily every N days, every weekday, weekly every N weeks on chosen days,
    /// monthly (the monthly control) or yearly on a day of a month, and describes it in words.
    /// </summary>
    public class RecurranceControl : UserControl, IRecurrancePatternControl
    {
        private static readonly string[] PatternNames = { "Daily", "Every weekday", "Weekly", "Monthly", "Yearly" };
        private readonly ComboBox _patternCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(4, 4), Width = 130 };
        private readonly Label _everyLabel = new Label { Text = "Every", Location = new Point(144, 7), AutoSize = true };
        private readonly NumericUpDown _everyN = new NumericUpDown { Location = new Point(184, 4), Width = 50, Minimum = 1, Maximum = 99, Value = 1 };
        private readonly Label _unitLabel = new Label { Location = new Point(240, 7), AutoSize = true };
        private readonly FlowLayoutPanel _weekDays = new FlowLayoutPanel { Location = new Point(4, 34), Size = new Size(480, 28) };
        private readonly MonthlyRecurrenceControl _monthly = new MonthlyRecurrenceControl { Location = new Point(4, 34) };
        private readonly MonthPickerComboBox _yearMonth = new MonthPickerComboBox { Location = new Point(4, 34), Width = 120 };
        private readonly NumericUpDown _yearDay = new NumericUpDown { Location = new Point(134, 34), Width = 50, Minimum = 1, Maximum = 31, Value = 1 };
        private bool _delayEventTrigger;

        public RecurranceControl()
        {
            _patternCombo.Items.AddRange(PatternNames);
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                _weekDays.Controls.Add(new CheckBox { Text = day.ToString().Substring(0, 3), Tag = day, AutoSize = true });
            Controls.AddRange(new Control[] { _patternCombo, _everyLabel, _everyN, _unitLabel, _weekDays, _monthly, _yearMonth, _yearDay });
            _patternCombo.SelectedIndexChanged += delegate { ShowPattern(); TriggerPatternChangedEvent(); };
            _everyN.ValueChanged += delegate { TriggerPatternChangedEvent(); };
            foreach (CheckBox box in _weekDays.Controls)
                box.CheckedChanged += delegate { TriggerPatternChangedEvent(); };
            _monthly.PatternChanged += delegate { TriggerPatternChangedEvent(); };
            _yearMonth.SelectedIndexChanged += delegate { TriggerPatternChangedEvent(); };
            _yearDay.ValueChanged += delegate { TriggerPatternChangedEvent(); };
            _delayEventTrigger = true;
            _patternCombo.SelectedIndex = 0;
            _yearMonth.SelectedMonthOrdinal = EMonthOrdinal.January;
            _delayEventTrigger = false;
        }

        public event EventHandler PatternChanged;

        private void TriggerPatternChangedEvent()
        {
            if (PatternChanged != null && !_delayEventTrigger)
                PatternChanged(this, EventArgs.Empty);
        }

        private void ShowPattern()
        {
            int index = _patternCombo.SelectedIndex;
            _everyLabel.Visible = _everyN.Visible = _unitLabel.Visible = index == 0 || index == 2 || index == 4;
            _unitLabel.Text = index == 0 ? "day(s)" : index == 2 ? "week(s) on" : "year(s) on";
            _weekDays.Visible = index == 2;
            _monthly.Visible = index == 3;
            _yearMonth.Visible = _yearDay.Visible = index == 4;
        }

        /// <summary>
        /// The pattern in words, as the queue's description shows it.
        /// </summary>
        public string GetRecurranceDescription()
        {
            return CurrentPatternData.StringValue();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRecurrencePatternData CurrentPatternData
        {
            get
            {
                switch (_patternCombo.SelectedIndex)
                {
                    case 1:
                        return new RecurranceData { RecurrencePattern = ERecurrancePattern.DailyWeekdays };
                    case 2:
                        var weekly = new RecurranceData { RecurrencePattern = ERecurrancePattern.Weekly, OccursEveryNItterations = (int)_everyN.Value };
                        foreach (CheckBox box in _weekDays.Controls)
                            if (box.Checked)
                                weekly.WeekArray.Add((DayOfWeek)box.Tag);
                        return weekly;
                    case 3:
                        return _monthly.CurrentPatternData;
                    case 4:
                        return new RecurranceData
                        {
                            RecurrencePattern = ERecurrancePattern.YearlySpecificDate,
                            OccursEveryNItterations = (int)_everyN.Value,
                            SecondaryInteration = (int)_yearDay.Value,
                            OrdinalMonth = _yearMonth.SelectedMonthOrdinal
                        };
                    default:
                        return new RecurranceData { RecurrencePattern = ERecurrancePattern.DailyNDays, OccursEveryNItterations = (int)_everyN.Value };
                }
            }
            set
            {
                if (value == null)
                    return;
                _delayEventTrigger = true;
                int every = Math.Max(1, Math.Min(99, value.OccursEveryNItterations));
                switch (value.RecurrencePattern)
                {
                    case ERecurrancePattern.DailyWeekdays:
                        _patternCombo.SelectedIndex = 1;
                        break;
                    case ERecurrancePattern.Weekly:
                        _patternCombo.SelectedIndex = 2;
                        _everyN.Value = every;
                        List<DayOfWeek> days = value.WeekArray ?? new List<DayOfWeek>();
                        foreach (CheckBox box in _weekDays.Controls)
                            box.Checked = days.Contains((DayOfWeek)box.Tag);
                        break;
                    case ERecurrancePattern.MonthlySpecificDay:
                    case ERecurrancePattern.MonthlyRelativeDate:
                        _patternCombo.SelectedIndex = 3;
                        _monthly.CurrentPatternData = value;
                        break;
                    case ERecurrancePattern.YearlySpecificDate:
                        _patternCombo.SelectedIndex = 4;
                        _everyN.Value = every;
                        _yearDay.Value = Math.Max(1, Math.Min(31, value.SecondaryInteration));
                        _yearMonth.SelectedMonthOrdinal = value.OrdinalMonth;
                        break;
                    default:
                        _patternCombo.SelectedIndex = 0;
                        _everyN.Value = every;
                        break;
                }
                ShowPattern();
                _delayEventTrigger = false;
                TriggerPatternChangedEvent();
            }
        }
    }
}
