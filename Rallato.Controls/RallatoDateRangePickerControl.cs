using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls
{
    /// <summary>
    /// A report's date range: "All dates" or a From and a To date. With "All dates" FromDate is
    /// DateTime.MinValue and ToDate DateTime.MaxValue; a range is valid when From is not after To.
    /// </summary>
    public class RallatoDateRangePickerControl : UserControl
    {
        private readonly CheckBox _all = new CheckBox { Text = "All dates", Location = new Point(4, 2), AutoSize = true };
        private readonly DateTimePicker _from = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(4, 22), Width = 120 };
        private readonly DateTimePicker _to = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(150, 22), Width = 120 };

        public RallatoDateRangePickerControl()
        {
            Controls.Add(_all);
            Controls.Add(_from);
            Controls.Add(_to);
            _all.CheckedChanged += delegate { _from.Enabled = _to.Enabled = !_all.Checked; };
            _all.Checked = true;
        }

        public DateTime FromDate
        {
            get { return _all.Checked ? DateTime.MinValue : _from.Value.Date; }
            set { SetRange(value, _all.Checked ? DateTime.MaxValue : _to.Value); }
        }

        public DateTime ToDate
        {
            get { return _all.Checked ? DateTime.MaxValue : _to.Value.Date; }
            set { SetRange(_all.Checked ? DateTime.MinValue : _from.Value, value); }
        }

        public bool IsValidRange
        {
            get { return _all.Checked || _from.Value.Date <= _to.Value.Date; }
        }

        private void SetRange(DateTime from, DateTime to)
        {
            bool all = from <= DateTimePicker.MinimumDateTime && to.Date >= DateTimePicker.MaximumDateTime.Date;
            _all.Checked = all;
            if (from > DateTimePicker.MinimumDateTime && from < DateTimePicker.MaximumDateTime)
                _from.Value = from;
            if (to > DateTimePicker.MinimumDateTime && to < DateTimePicker.MaximumDateTime)
                _to.Value = to;
        }
    }
}
