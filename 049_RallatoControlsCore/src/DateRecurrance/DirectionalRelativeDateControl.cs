/*
 * Pairs a Previous/Next drop-down with an embedded RelativeDateControl to choose a direction plus
 * a relative date offset. The drop-down's index is the single source for the direction: its change
 * handler stores Previous or Next in _eDirection and tells the embedded control to show its "ago"
 * wording only for Previous. The Direction setter works by moving the drop-down, so the handler
 * keeps both in step. The count, offset, limits and list options pass straight through to the
 * embedded control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
	public class DirectionalRelativeDateControl : UserControl
	{
		private System.ComponentModel.IContainer components;
        private RelativeDateControl _relativeDateControl;
        private ComboBox _nextPrevCombo;
        /// <summary>
        /// Mirrors the drop-down, and is written both by the change handler and by the Direction
        /// setter.
        /// </summary>
        private EDateDirection _eDirection = EDateDirection.Previous;

		public DirectionalRelativeDateControl()
		{
			InitializeComponent();
			// The handler is wired inside InitializeComponent, so moving from no selection to
			// index 0 runs NextPrevCombo_SelectedIndexChanged and sets IncludeAgo and the
			// direction to Previous.
			_nextPrevCombo.SelectedIndex = 0;
		}

		private void NextPrevCombo_SelectedIndexChanged(object sender, EventArgs e)
		{   
			// Index 0 is "Previous" and index 1 is "Next", the order in which InitializeComponent
			// adds the items; an index of -1 falls into the Previous branch below but sets
			// IncludeAgo to false.
			_relativeDateControl.IncludeAgo = _nextPrevCombo.SelectedIndex == 0;
            if (_nextPrevCombo.SelectedIndex == 1)
            {
                _eDirection = EDateDirection.Next;
            }
            else
            {
                _eDirection = EDateDirection.Previous;
            }
		}

        [Category("Data")]
        [Description("numberic value in the spin control part of this control")]
        [DefaultValue(1)]
        public int UnitValue
        {
            get
            {
                return _relativeDateControl.UnitValue;
            }
            set
            {
                _relativeDateControl.UnitValue = value;
            }
        }

        [Category("Data")]
        [Description("gets sets an enumeration represented by the combo box part of the control")]
        [DefaultValue(ERelativeDateOffset.Previous)]
        public ERelativeDateOffset RelativeDateOffset
        {
            get
            {
                return _relativeDateControl.RelativeDateOffset;
            }
            set
            {
                _relativeDateControl.RelativeDateOffset = value;
            }
        }

        [Category("Data")]
        [Description("gets/sets should the combo box include none as an option")]
        [DefaultValue(false)]
        public bool IncludeNone
        {
            get
            {
                return _relativeDateControl.IncludeNone;
            }
            set
            {
                _relativeDateControl.IncludeNone = value;
            }
        }

        [Category("Data")]
        [Description("gets/sets should the combo box include none as an option")]
        [DefaultValue(true)]
        public bool IncludeYears
        {
            get
            {
                return _relativeDateControl.IncludeYears;
            }
            set
            {
                _relativeDateControl.IncludeYears = value;
            }
        }

        [Category("Data")]
        [Description("gets/sets the maxium value allowed by this control")]
        [DefaultValue(100)]
        public int MaxUnitValue
        {
            get
            {
                return _relativeDateControl.MaxUnitValue;
            }
            set
            {
                _relativeDateControl.MaxUnitValue = value;
            }
        }

        [Category("Data")]
        [Description("gets/sets an enumeration represented by the combo box part of the control")]
        [DefaultValue(1)]
        public int MinUnitValue
        {
            get
            {
                return _relativeDateControl.MinUnitValue;
            }
            set
            {
                _relativeDateControl.MinUnitValue = value;
            }
        }

        [Category("Data")]
        [Description("gets/sets an enumeration represented by the combo box part of the control")]
        [DefaultValue(EDateDirection.Previous)]
        public EDateDirection Direction
        {
            get
            {
                return _eDirection;
            }
            set
            {
                // Equal values return early. Otherwise the field is set first and the drop-down is
                // moved, and its handler writes the same direction again and updates IncludeAgo;
                // any value other than Previous selects index 1.
                if (value != _eDirection)
                {
                    _eDirection = value;
                    if (_eDirection == EDateDirection.Previous)
                    {
                        _nextPrevCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        _nextPrevCombo.SelectedIndex = 1;
                    }
                }
            }
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The embedded control is anchored on all four sides so it stretches with this control,
		/// and its offset starts at Previous to match the DefaultValue on RelativeDateOffset.
		/// </summary>
		private void InitializeComponent()
		{
			_nextPrevCombo = new ComboBox();
			_relativeDateControl = new RelativeDateControl();
			SuspendLayout();
			_nextPrevCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			_nextPrevCombo.FormattingEnabled = true;
			_nextPrevCombo.Items.AddRange(new object[] { "Previous", "Next" });
			_nextPrevCombo.Location = new System.Drawing.Point(0, 0);
			_nextPrevCombo.Name = "_nextPrevCombo";
			_nextPrevCombo.Size = new System.Drawing.Size(68, 21);
			_nextPrevCombo.TabIndex = 1;
			_nextPrevCombo.SelectedIndexChanged += new EventHandler(NextPrevCombo_SelectedIndexChanged);
			_relativeDateControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right));
			_relativeDateControl.Location = new System.Drawing.Point(74, 0);
			_relativeDateControl.MaxUnitValue = 100;
			_relativeDateControl.Name = "_relativeDateControl";
            _relativeDateControl.RelativeDateOffset = ERelativeDateOffset.Previous;
			_relativeDateControl.Size = new System.Drawing.Size(136, 22);
			_relativeDateControl.TabIndex = 0;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(_nextPrevCombo);
			Controls.Add(_relativeDateControl);
			Name = "DirectionalRelativeDateControl";
			Size = new System.Drawing.Size(210, 22);
			ResumeLayout(false);
		}
	}
}
