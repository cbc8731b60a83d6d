using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// A drop-down of the ordinal offsets (first to fourth), listed in EOrdinalOffset order so that
    /// an offset's value is its index.
    /// </summary>
    public class RelativeOffsetComboBox : SpecializedComboBox
    {
        public RelativeOffsetComboBox()
        {
            Items.AddRange(new object[] { "First", "Second", "Third", "Fourth" });
        }

        public EOrdinalOffset SelectedOffsetValue
        {
            get { return SelectedIndex < 0 ? EOrdinalOffset.Undefined : (EOrdinalOffset)SelectedIndex; }
            set { SelectedIndex = (int)value; }
        }
    }
}
