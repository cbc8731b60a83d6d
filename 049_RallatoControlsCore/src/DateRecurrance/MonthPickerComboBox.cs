using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// Lists the twelve months in enum order, so list index = (int)month - 1.
    /// </summary>
    public class MonthPickerComboBox : SpecializedComboBox
    {
        public MonthPickerComboBox()
        {
            Items.AddRange(
                new object[] { 
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Jan),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Feb),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Mar),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Apr),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.May),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Jun),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Jul),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Aug),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Sep),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Oct),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Nov),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.Dec)
				});
            // January is selected from the start, so the getter always has an item to parse.
            SelectedMonthOrdinal = EMonthOrdinal.Jan;
        }

        public EMonthOrdinal SelectedMonthOrdinal
        {
            get
            {
                // Converts the selected display string back to the enum, so it relies on
                // StringValue and ParseMonthString matching each other.
                return RecurrancePatternExtensionHelper.ParseMonthString(SelectedItem as string);
            }
            set
            {
                if (Items.Count > 0)
                    SelectedIndex = (int)value - 1;
            }
        }
    }
}
