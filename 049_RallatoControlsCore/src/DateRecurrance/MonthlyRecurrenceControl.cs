/*
 * Edits a monthly recurrence in one of two modes: a fixed day of the month every N months, or an
 * ordinal offset plus a weekday every N months. The Day and The radio buttons enable one group of
 * inputs and disable the other. CurrentPatternData reads the enabled group into a new
 * RecurranceData, or writes a stored pattern back into the matching group. Each wired input change
 * funnels through TriggerPatternChangedEvent, which raises PatternChanged unless
 * _delayEventTrigger is set during a batch of updates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;

namespace Rallato.Controls.Core.DateRecurrance
{
    public class MonthlyRecurrenceControl : UserControl, IRecurrancePatternControl
    {
        /// <summary>
        /// While this is true, TriggerPatternChangedEvent raises nothing; it is set around
        /// multi-step updates and cleared before the closing call.
        /// </summary>
        public bool _delayEventTrigger;
        private IContainer components;
        private Label labelTheMonths;
        private NumericUpDown _everyNMonthsRelative;
        private Label labelOfEvery2;
        private RelativeOffsetComboBox _relativeOrdinalOffsetCombo;
        private Label labelDayMonths;
        private NumericUpDown _everyNMonths;
        private Label labelOfEvery1;
        private NumericUpDown _numericDay;
        private RadioButton _relativeDateRadioButton;
        private RadioButton _specificDateRadioButton;
        private DayOfWeekComboBox comboWeek;

        public MonthlyRecurrenceControl()
        {
            InitializeComponent();
            // Checking Day here runs Radio_CheckedChanged, which disables the relative group; no
            // listener is attached yet, so no event is raised.
            _specificDateRadioButton.Checked = true;
            _relativeOrdinalOffsetCombo.SelectedIndex = 0;
        }

        /// <summary>
        /// Wired only to the Day button, but both buttons share this container, so every switch
        /// between them flips Day and reaches this handler.
        /// </summary>
        private void Radio_CheckedChanged(object sender, EventArgs e)
        {
            _delayEventTrigger = true;
            _numericDay.Enabled = _specificDateRadioButton.Checked;
            labelOfEvery1.Enabled = _specificDateRadioButton.Checked;
            _everyNMonths.Enabled = _specificDateRadioButton.Checked;
            labelDayMonths.Enabled = _specificDateRadioButton.Checked;

            _relativeOrdinalOffsetCombo.Enabled = _relativeDateRadioButton.Checked;
            comboWeek.Enabled = _relativeDateRadioButton.Checked;
            labelOfEvery2.Enabled = _relativeDateRadioButton.Checked;
            _everyNMonthsRelative.Enabled = _relativeDateRadioButton.Checked;
            labelTheMonths.Enabled = _relativeDateRadioButton.Checked;

            _delayEventTrigger = false;
            TriggerPatternChangedEvent();
        }

        public bool UseSpecificDayOfMonth
        {
            get
            {
                return _specificDateRadioButton.Checked;
            }
            set
            {
                if (value)
                    _specificDateRadioButton.Checked = true;
                else
                    _relativeDateRadioButton.Checked = true;
            }
        }

        public EMonthOrdinal GetOrdinalMonths()
        {
            return (EMonthOrdinal)comboWeek.SelectedValue;
        }

        public int GetNumTheMonths()
        {
            return (int)_everyNMonthsRelative.Value;
        }

        private void TriggerPatternChangedEvent()
        {
            if ((PatternChanged != null) && !(_delayEventTrigger))
            {
                PatternChanged(this, new EventArgs());
            }
        }

        public event EventHandler PatternChanged;

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRecurrencePatternData CurrentPatternData
        {
            get
            {
                var ps = new RecurranceData();
                if (UseSpecificDayOfMonth)
                {
                    ps.RecurrencePattern = ERecurrancePattern.MonthlySpecificDay;
                    ps.SecondaryInteration = (int)_numericDay.Value;
                    ps.OccursEveryNItterations = (int)_everyNMonths.Value;
                }
                else
                {
                    ps.RecurrencePattern = ERecurrancePattern.MonthlyRelativeDate;
                    ps.RelativeOrdinalOffset = _relativeOrdinalOffsetCombo.SelectedOffsetValue;
                    ps.WeekArray.Add(comboWeek.SelectedDay);
                    ps.OccursEveryNItterations = (int)_everyNMonthsRelative.Value;
                }
                return ps;
            }
            set
            {
                // A null value is ignored. Any pattern other than MonthlySpecificDay loads as the
                // relative mode and reads only the first WeekArray entry, so that list must not be
                // empty. Each spinner value must lie within its Minimum and Maximum (day 1 to 31,
                // months 1 to 35), or NumericUpDown throws ArgumentOutOfRangeException.
                if (value != null)
                {
                    _delayEventTrigger = true;
                    if (value.RecurrencePattern == ERecurrancePattern.MonthlySpecificDay)
                    {
                        UseSpecificDayOfMonth = true;
                        _numericDay.Value = value.SecondaryInteration;
                        _everyNMonths.Value = value.OccursEveryNItterations;
                    }
                    else
                    {
                        UseSpecificDayOfMonth = false;
                        _relativeOrdinalOffsetCombo.SelectedOffsetValue = value.RelativeOrdinalOffset;
                        comboWeek.SelectedDay = value.WeekArray[0];
                        _everyNMonthsRelative.Value = value.OccursEveryNItterations;
                    }
                    // Cleared before the closing call so that TriggerPatternChangedEvent does not
                    // swallow it.
                    _delayEventTrigger = false;
                    TriggerPatternChangedEvent();
                }
            }
        }

        /// <summary>
        /// Shared by the three spinners' ValueChanged and the two combos' SelectionChangeCommitted.
        /// SelectionChangeCommitted fires only for a user choice, so setting a combo in code raises
        /// nothing through here.
        /// </summary>
        private void Misc_ValueChanged(object sender, EventArgs e)
        {
            TriggerPatternChangedEvent();
        }       

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and EndInit around the spinners let Minimum, Maximum and Value be assigned in
        /// any order, without range checks, until EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            labelTheMonths = new Label();
            _everyNMonthsRelative = new NumericUpDown();
            labelOfEvery2 = new Label();
            labelDayMonths = new Label();
            _everyNMonths = new NumericUpDown();
            labelOfEvery1 = new Label();
            _numericDay = new NumericUpDown();
            _relativeDateRadioButton = new RadioButton();
            _specificDateRadioButton = new RadioButton();
            comboWeek = new DayOfWeekComboBox();
            _relativeOrdinalOffsetCombo = new RelativeOffsetComboBox();
            ((System.ComponentModel.ISupportInitialize)(_everyNMonthsRelative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_everyNMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_numericDay)).BeginInit();
            SuspendLayout();

            labelTheMonths.AutoSize = true;
            labelTheMonths.Location = new System.Drawing.Point(352, 30);
            labelTheMonths.Name = "labelTheMonths";
            labelTheMonths.Size = new System.Drawing.Size(47, 13);
            labelTheMonths.TabIndex = 10;
            labelTheMonths.Text = "month(s)";

            _everyNMonthsRelative.Location = new System.Drawing.Point(304, 28);
            _everyNMonthsRelative.Maximum = new decimal(new int[] {
            35,
            0,
            0,
            0});
            _everyNMonthsRelative.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _everyNMonthsRelative.Name = "_everyNMonthsRelative";
            _everyNMonthsRelative.Size = new System.Drawing.Size(42, 20);
            _everyNMonthsRelative.TabIndex = 9;
            _everyNMonthsRelative.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _everyNMonthsRelative.ValueChanged += new EventHandler(Misc_ValueChanged);

            labelOfEvery2.AutoSize = true;
            labelOfEvery2.Location = new System.Drawing.Point(253, 30);
            labelOfEvery2.Name = "labelOfEvery2";
            labelOfEvery2.Size = new System.Drawing.Size(45, 13);
            labelOfEvery2.TabIndex = 8;
            labelOfEvery2.Text = "of every";

            labelDayMonths.AutoSize = true;
            labelDayMonths.Location = new System.Drawing.Point(195, 7);
            labelDayMonths.Name = "labelDayMonths";
            labelDayMonths.Size = new System.Drawing.Size(47, 13);
            labelDayMonths.TabIndex = 5;
            labelDayMonths.Text = "month(s)";

            _everyNMonths.Location = new System.Drawing.Point(147, 3);
            _everyNMonths.Maximum = new decimal(new int[] {
            35,
            0,
            0,
            0});
            _everyNMonths.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _everyNMonths.Name = "_everyNMonths";
            _everyNMonths.Size = new System.Drawing.Size(42, 20);
            _everyNMonths.TabIndex = 4;
            _everyNMonths.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _everyNMonths.ValueChanged += new EventHandler(Misc_ValueChanged);

            labelOfEvery1.AutoSize = true;
            labelOfEvery1.Location = new System.Drawing.Point(96, 5);
            labelOfEvery1.Name = "labelOfEvery1";
            labelOfEvery1.Size = new System.Drawing.Size(45, 13);
            labelOfEvery1.TabIndex = 3;
            labelOfEvery1.Text = "of every";

            _numericDay.Location = new System.Drawing.Point(48, 3);
            _numericDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            _numericDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _numericDay.Name = "_numericDay";
            _numericDay.Size = new System.Drawing.Size(42, 20);
            _numericDay.TabIndex = 2;
            _numericDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            _numericDay.ValueChanged += new EventHandler(Misc_ValueChanged);

            _relativeDateRadioButton.AutoSize = true;
            _relativeDateRadioButton.Location = new System.Drawing.Point(7, 28);
            _relativeDateRadioButton.Name = "_relativeDateRadioButton";
            _relativeDateRadioButton.Size = new System.Drawing.Size(44, 17);
            _relativeDateRadioButton.TabIndex = 1;
            _relativeDateRadioButton.TabStop = true;
            _relativeDateRadioButton.Text = "The";
            _relativeDateRadioButton.UseVisualStyleBackColor = true;

            _specificDateRadioButton.AutoSize = true;
            _specificDateRadioButton.Location = new System.Drawing.Point(7, 3);
            _specificDateRadioButton.Name = "_specificDateRadioButton";
            _specificDateRadioButton.Size = new System.Drawing.Size(44, 17);
            _specificDateRadioButton.TabIndex = 0;
            _specificDateRadioButton.TabStop = true;
            _specificDateRadioButton.Text = "Day";
            _specificDateRadioButton.UseVisualStyleBackColor = true;
            _specificDateRadioButton.CheckedChanged += new EventHandler(Radio_CheckedChanged);

            comboWeek.DropDownStyle = ComboBoxStyle.DropDownList;
            comboWeek.FormattingEnabled = true;
            comboWeek.Location = new System.Drawing.Point(154, 27);
            comboWeek.Name = "comboWeek";
            comboWeek.SelectedDay = System.DayOfWeek.Monday;
            comboWeek.Size = new System.Drawing.Size(93, 21);
            comboWeek.TabIndex = 7;
            comboWeek.SelectionChangeCommitted += new EventHandler(Misc_ValueChanged);

            _relativeOrdinalOffsetCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _relativeOrdinalOffsetCombo.FormattingEnabled = true;
            _relativeOrdinalOffsetCombo.Location = new System.Drawing.Point(48, 27);
            _relativeOrdinalOffsetCombo.Name = "_relativeOrdinalOffsetCombo";
            _relativeOrdinalOffsetCombo.SelectedOffsetValue = EOrdinalOffset.First;
            _relativeOrdinalOffsetCombo.Size = new System.Drawing.Size(100, 21);
            _relativeOrdinalOffsetCombo.TabIndex = 6;
            _relativeOrdinalOffsetCombo.SelectionChangeCommitted += new EventHandler(Misc_ValueChanged);

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(comboWeek);
            Controls.Add(labelTheMonths);
            Controls.Add(_everyNMonthsRelative);
            Controls.Add(labelOfEvery2);
            Controls.Add(_relativeOrdinalOffsetCombo);
            Controls.Add(labelDayMonths);
            Controls.Add(_everyNMonths);
            Controls.Add(labelOfEvery1);
            Controls.Add(_numericDay);
            Controls.Add(_relativeDateRadioButton);
            Controls.Add(_specificDateRadioButton);
            Name = "MonthlyRecurrenceControl";
            Size = new System.Drawing.Size(408, 59);
            ((System.ComponentModel.ISupportInitialize)(_everyNMonthsRelative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_everyNMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_numericDay)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
