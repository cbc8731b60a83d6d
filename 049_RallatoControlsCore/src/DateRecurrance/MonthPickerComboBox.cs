/*
 * A drop-down of the twelve month names, built from the helper's display strings, that reads and
 * writes its selection as an EMonthOrdinal. It relies on the protected Items, SelectedItem and
 * SelectedIndex getters of its base class.
 */
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    public class MonthPickerComboBox : SpecializedComboBox
    {
        public MonthPickerComboBox()
        {
            Items.AddRange(
                new object[] { 
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.January),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.February),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.March),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.April),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.May),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.June),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.July),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.August),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.September),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.October),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.November),
					RecurrancePatternExtensionHelper.StringValue(EMonthOrdinal.December)
				});
            SelectedMonthOrdinal = EMonthOrdinal.January;
        }

        public EMonthOrdinal SelectedMonthOrdinal
        {
            get
            {
                // Turns the chosen display string back into an ordinal with the helper's parser;
                // with nothing selected, the parser receives null.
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
