using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    /// <summary>
    /// A date option (On, Next, Ago, After) followed by a relative date ("2 Week(s)"); the count
    /// and period count only for the options that look away from the date.
    /// </summary>
    public class OptionalRelativeDateControl : UserControl
    {
        private readonly DateOptionComboBox _nextPrevCombo = new DateOptionComboBox();
        private readonly RelativeDateControl _relativeDateControl = new RelativeDateControl();

        public OptionalRelativeDateControl()
        {
            _nextPrevCombo.SetBounds(0, 0, 68, 21);
            _relativeDateControl.Location = new System.Drawing.Point(74, 0);
            _relativeDateControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _nextPrevCombo.SelectedIndexChanged += (s, e) => { UpdateRelativePart(); NextPrevCombo_SelectedIndexChanged?.Invoke(this, e); };
            Controls.Add(_nextPrevCombo);
            Controls.Add(_relativeDateControl);
            Size = new System.Drawing.Size(210, 22);
            UpdateRelativePart();
        }

        /// <summary>
        /// The option combo, for callers that follow its choice.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateOptionComboBox NextPrevCombo
        {
            get { return _nextPrevCombo; }
        }

        /// <summary>
        /// Raised when the user picks another option.
        /// </summary>
        public event EventHandler NextPrevCombo_SelectedIndexChanged;

        [Category("Data"), DefaultValue(EDateOption.On)]
        public EDateOption DateOption
        {
            get { return _nextPrevCombo.DateOption; }
            set { _nextPrevCombo.DateOption = value; }
        }

        [Category("Data"), DefaultValue(true)]
        public bool IncludeNext
        {
            get { return _nextPrevCombo.IncludeNext; }
            set { _nextPrevCombo.IncludeNext = value; }
        }

        [Category("Data")]
        public ERelativeDateOffset RelativeDateOffset
        {
            get { return _relativeDateControl.RelativeDateOffset; }
            set { _relativeDateControl.RelativeDateOffset = value; }
        }

        [Category("Data"), DefaultValue(1)]
        public int UnitValue
        {
            get { return _relativeDateControl.UnitValue; }
            set { _relativeDateControl.UnitValue = value; }
        }

        [Category("Data"), DefaultValue(200)]
        public int MaxUnitValue
        {
            get { return _relativeDateControl.MaxUnitValue; }
            set { _relativeDateControl.MaxUnitValue = value; }
        }

        private void UpdateRelativePart()
        {
            EDateOption option = _nextPrevCombo.DateOption;
            _relativeDateControl.Enabled = option != EDateOption.On && option != EDateOption.__None__;
            _relativeDateControl.IncludeAgo = option == EDateOption.Ago;
        }
    }
}
