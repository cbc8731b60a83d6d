using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// Custome ComboBox for date options
    /// </summary>
    public class DateOptionComboBox : SpecializedComboBox
    {
        #region Members
        private bool _includeNext = true;
        #endregion

        #region Constructor
        public DateOptionComboBox()
        {
            // With DropDownList the user can only pick a listed option, so the selected item
            // always parses back to an EDateOption.
            DropDownStyle = ComboBoxStyle.DropDownList;
            // At construction nothing is selected yet, so Populate reads __None__ and then selects
            // the first entry, On.
            Populate();
        }
        #endregion

        #region General Methods
        /// <summary>
        /// Populates the List part of the combo box
        /// </summary>
        private void Populate()
        {
            // The current choice is read before Items.Clear and restored afterwards, so rebuilding
            // the list keeps the user's selection.
            EDateOption option = DateOption;
            Items.Clear();

            Items.Add(RecurrancePatternExtensionHelper.StringValue(EDateOption.On));
            // When Next is left out, Ago and After shift up one place. Code must not depend on
            // fixed indexes here.
            if (IncludeNext)
            {
                Items.Add(RecurrancePatternExtensionHelper.StringValue(EDateOption.Next));
            }
            Items.Add(RecurrancePatternExtensionHelper.StringValue(EDateOption.Ago));
            Items.Add(RecurrancePatternExtensionHelper.StringValue(EDateOption.After));

            // If the saved option is no longer listed, the combo box keeps no matching item.
            DateOption = option;
        }
        #endregion

        #region Members
        /// <summary>
        /// Dictates whether or not next should show in the combo box
        /// </summary>
        [Category("Data"), 
        DefaultValue(true), 
        Description("Dictates whether or not ago should show in the combo box.")]
        public bool IncludeNext
        {
            get
            {
                return _includeNext;
            }
            set
            {
                // The list is rebuilt only when the value actually changes, which avoids clearing
                // and re-adding the items for nothing.
                if (_includeNext != value)
                {
                    _includeNext = value;
                    Populate();
                }
            }
        }

        /// <summary>
        /// gets/sets an enumeration represented by the combo box part of the control
        /// </summary>
        [Category("Data"),
        DefaultValue(EDateOption.On),
        Description("gets/sets an enumeration represented by the combo box part of the control")]
        public EDateOption DateOption
        {
            get
            {
                // An index of -1 means nothing is selected, and that is reported as __None__
                // rather than parsed.
                if (SelectedIndex == -1)
                {
                    return EDateOption.__None__;
                }

                return RecurrancePatternExtensionHelper.ParseDateOptionString(SelectedItem as string);
            }
            set
            {
                // __None__ falls back to the first entry, On.
                if (value == EDateOption.__None__)
                {
                    SelectedIndex = 0;
                }

                SelectedItem = RecurrancePatternExtensionHelper.StringValue(value);
            }
        }
        #endregion
    }
}
