using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// A count and a period (days, weeks, months, years; optionally none) side by side, such as
    /// "2 Week(s) ago". The period list is rebuilt when its options change and keeps its choice.
    /// </summary>
    public class RelativeDateControl : UserControl
    {
        private readonly NumericUpDown _unitUpDown = new NumericUpDown();
        private readonly ComboBox _offsetCombo = new ComboBox();
        private bool _includeNone;
        private bool _includeYears = true;
        private bool _includeAgo;

        public RelativeDateControl()
        {
            _unitUpDown.SetBounds(0, 0, 45, 20);
            _unitUpDown.Minimum = 1;
            _unitUpDown.Maximum = 200;
            _unitUpDown.Value = 1;
            _offsetCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _offsetCombo.SetBounds(49, 0, 87, 21);
            _offsetCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(_unitUpDown);
            Controls.Add(_offsetCombo);
            Size = new System.Drawing.Size(136, 22);
            Populate();
        }

        [Category("Data"), DefaultValue(1)]
        public int UnitValue
        {
            get { return (int)_unitUpDown.Value; }
            set { _unitUpDown.Value = Math.Max(_unitUpDown.Minimum, Math.Min(_unitUpDown.Maximum, value)); }
        }

        [Category("Data"), DefaultValue(200)]
        public int MaxUnitValue
        {
            get { return (int)_unitUpDown.Maximum; }
            set { _unitUpDown.Maximum = value; }
        }

        [Category("Data"), DefaultValue(1)]
        public int MinUnitValue
        {
            get { return (int)_unitUpDown.Minimum; }
            set { _unitUpDown.Minimum = value; }
        }

        /// <summary>
        /// The chosen period; Undefined when nothing is chosen. A period that the list does not
        /// offer leaves the choice as it is.
        /// </summary>
        [Category("Data")]
        public ERelativeDateOffset RelativeDateOffset
        {
            get { return (_offsetCombo.SelectedItem as string ?? string.Empty).ParseRelativeDateOffset(); }
            set
            {
                int index = _offsetCombo.Items.IndexOf(value.StringValue(_includeAgo));
                if (index >= 0)
                {
                    _offsetCombo.SelectedIndex = index;
                }
            }
        }

        [Category("Data"), DefaultValue(false)]
        public bool IncludeNone
        {
            get { return _includeNone; }
            set { _includeNone = value; Populate(); }
        }

        [Category("Data"), DefaultValue(true)]
        public bool IncludeYears
        {
            get { return _includeYears; }
            set { _includeYears = value; Populate(); }
        }

        /// <summary>
        /// Shows the periods with "ago" (looking backwards).
        /// </summary>
        [Category("Data"), DefaultValue(false)]
        public bool IncludeAgo
        {
            get { return _includeAgo; }
            set { _includeAgo = value; Populate(); }
        }

        private void Populate()
        {
            ERelativeDateOffset current = RelativeDateOffset;
            _offsetCombo.Items.Clear();
            if (_includeNone)
            {
                _offsetCombo.Items.Add(ERelativeDateOffset.None.StringValue(_includeAgo));
            }
            foreach (ERelativeDateOffset offset in new[] { ERelativeDateOffset.Days, ERelativeDateOffset.Weeks, ERelativeDateOffset.Months, ERelativeDateOffset.Years })
            {
                if (offset != ERelativeDateOffset.Years || _includeYears)
                {
                    _offsetCombo.Items.Add(offset.StringValue(_includeAgo));
                }
            }
            RelativeDateOffset = current;
            if (_offsetCombo.SelectedIndex < 0)
            {
                _offsetCombo.SelectedIndex = 0;
            }
        }
    }
}
