/*
 * Combines a Today radio button, a Previous radio button and an embedded RelativeDateControl to
 * choose either today or a relative offset made of a unit count and an offset kind. The two radio
 * buttons share this container, so checking one unchecks the other. RelativeDateOffset reads Today
 * while the Today button is checked and otherwise defers to the embedded control. Value packs that
 * result with UnitValue into a new data object, and the unit limits pass straight through to the
 * embedded control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    public class DaysOffsetControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private RadioButton _prevRB;
        private RadioButton _todayRB;
        private RelativeDateControl _relativeDateControl;

        public DaysOffsetControl()
        {
            InitializeComponent();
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
        [DefaultValue(ERelativeDateOffset.Today)]
        public ERelativeDateOffset RelativeDateOffset
        {
            get
            {
                // Today wins while its button is checked, even if the embedded control still holds
                // an earlier offset; only when Previous is checked is the embedded control's
                // choice returned.
                var eRelativeDateOffset = ERelativeDateOffset.Today;
                if (!_todayRB.Checked)
                {
                    eRelativeDateOffset = _relativeDateControl.RelativeDateOffset;
                }
                return eRelativeDateOffset;
            }
            set
            {
                // Choosing Today leaves the embedded control's offset untouched, so switching back
                // to Previous shows the last non-Today offset again.
                if (value == ERelativeDateOffset.Today)
                {
                    _todayRB.Checked = true;
                }
                else
                {
                    // The offset is stored before Previous is checked, and checking Previous
                    // unchecks Today through the shared container.
                    _relativeDateControl.RelativeDateOffset = value;
                    _prevRB.Checked = true;
                }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRelativeDateOffsetData Value
        {
            get
            {
                // A fresh instance is built on each read, so changing the returned object does not
                // change the control; assign Value to push changes back.
                return new RelativeDateOffsetInstance { InternvalOffset = RelativeDateOffset, IntervalValue = UnitValue };
            }
            set
            {
                RelativeDateOffset = value.InternvalOffset;
                UnitValue = value.IntervalValue;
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

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Today starts checked, so a new control reports ERelativeDateOffset.Today until Previous
        /// is picked; the tab order runs Today, then Previous, then the embedded control.
        /// </summary>
        private void InitializeComponent()
        {         
            _prevRB = new RadioButton();
            _todayRB = new RadioButton();
            _relativeDateControl = new RelativeDateControl();
            SuspendLayout();

            _prevRB.AutoSize = true;
            _prevRB.Location = new System.Drawing.Point(3, 29);
            _prevRB.Name = "_prevRB";
            _prevRB.Size = new System.Drawing.Size(66, 17);
            _prevRB.TabIndex = 35;
            _prevRB.TabStop = true;
            _prevRB.Text = "Pre&vious";
            _prevRB.UseVisualStyleBackColor = true;

            _todayRB.AutoSize = true;
            _todayRB.Checked = true;
            _todayRB.Location = new System.Drawing.Point(3, 3);
            _todayRB.Name = "_todayRB";
            _todayRB.Size = new System.Drawing.Size(55, 17);
            _todayRB.TabIndex = 34;
            _todayRB.TabStop = true;
            _todayRB.Text = "To&day";
            _todayRB.UseVisualStyleBackColor = true;

            _relativeDateControl.Location = new System.Drawing.Point(73, 28);
            _relativeDateControl.MaxUnitValue = 100;
            _relativeDateControl.Name = "_relativeDateControl";
            _relativeDateControl.Size = new System.Drawing.Size(140, 22);
            _relativeDateControl.TabIndex = 36;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_relativeDateControl);
            Controls.Add(_prevRB);
            Controls.Add(_todayRB);
            Name = "DaysOffsetControl";
            Size = new System.Drawing.Size(219, 54);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
