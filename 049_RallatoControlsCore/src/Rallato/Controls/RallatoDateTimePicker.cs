using System;

namespace Rallato.Controls
{
    /// <summary>
    /// The suite's date picker: the committed-change picker, with its date range set as MinValue and MaxValue.
    /// </summary>
    public class RallatoDateTimePicker : DateTimePicker
    {
        /// <summary>The earliest date the picker takes (the picker's MinDate).</summary>
        public DateTime MinValue
        {
            get { return MinDate; }
            set { MinDate = value; }
        }

        /// <summary>The latest date the picker takes (the picker's MaxDate).</summary>
        public DateTime MaxValue
        {
            get { return MaxDate; }
            set { MaxDate = value; }
        }
    }
}
