using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    /// One end of a report's date range: a label ("From:", "To:"), an "All" box and a date. With
    /// "All" checked Date is DateTime.MinValue, or DateTime.MaxValue where UseMaxDate is set (the
    /// To end), so the range is open on that side.
    /// </summary>
    public class SelectDateAll : UserControl
    {
        private readonly Label _label = new Label { Location = new Point(0, 4), AutoSize = true };
        private readonly CheckBox _all = new CheckBox { Text = "All", Location = new Point(40, 0), AutoSize = true };
        private readonly DateTimePicker _date = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(0, 24), Width = 120 };

        public SelectDateAll()
        {
            Controls.Add(_label);
            Controls.Add(_all);
            Controls.Add(_date);
            _all.CheckedChanged += delegate { _date.Enabled = !_all.Checked; };
            _date.Value = DateTime.Today;
        }

        public string ToFromLabel
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        /// <summary>Whether "All" stands for the latest date (the To end) rather than the earliest.</summary>
        public bool UseMaxDate { get; set; }

        public bool AllDates
        {
            get { return _all.Checked; }
            set { _all.Checked = value; _date.Enabled = !value; }
        }

        /// <summary>The chosen date; with "All" the open end (MinValue, or MaxValue with UseMaxDate).</summary>
        public DateTime Date
        {
            get
            {
                if (_all.Checked)
                    return UseMaxDate ? DateTime.MaxValue : DateTime.MinValue;
                return UseMaxDate ? _date.Value.Date.AddDays(1).AddTicks(-1) : _date.Value.Date;
            }
            set
            {
                if (value > DateTimePicker.MinimumDateTime && value < DateTimePicker.MaximumDateTime)
                    _date.Value = value;
            }
        }
    }

    /// <summary>Checks a From / To pair of SelectDateAll.</summary>
    public static class VerifyDates
    {
        /// <summary>
        /// True when From is not after To; otherwise false, after telling the user where showMessage is set.
        /// </summary>
        public static bool IsRangeValid(SelectDateAll from, SelectDateAll to, bool showMessage)
        {
            if (from.Date <= to.Date)
                return true;
            if (showMessage)
            {
                MessageBox.Show("The From date must not be after the To date.", "Invalid Range", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                from.Focus();
            }
            return false;
        }
    }
}
