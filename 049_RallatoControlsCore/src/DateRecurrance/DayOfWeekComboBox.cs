using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// A drop-down of weekdays that always starts with Monday selected.
    /// </summary>
    public class DayOfWeekComboBox : SpecializedComboBox
    {
        #region Constructor
        public DayOfWeekComboBox()
        {
            // The items are listed in DayOfWeek order, Sunday through Saturday. That matches the
            // enum values 0 to 6, which the SelectedDay setter relies on.
            Items.AddRange(new object[] {
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Sunday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Monday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Tuesday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Wednesday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Thursday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Friday),
            RecurrancePatternExtensionHelper.StringValue(DayOfWeek.Saturday)});
            SelectedDay = DayOfWeek.Monday;
        }
        #endregion

        #region Members
        public DayOfWeek SelectedDay
        {
            get
            {
                return RecurrancePatternExtensionHelper.ParseDayString(SelectedItem as string);
            }
            set
            {
                // The enum value is used directly as the index, so Wednesday, value 3, selects the
                // fourth entry. Reordering the items would break this.
                SelectedIndex = (int)value;
            }
        }
        #endregion
    }
}
