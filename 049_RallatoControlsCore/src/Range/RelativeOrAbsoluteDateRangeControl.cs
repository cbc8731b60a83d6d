/*
 * A WinForms user control for choosing a date range, either as two relative specifications or as
 * two absolute dates, with two radio buttons switching between the modes. Every public property
 * reads and writes one of the child controls directly, so the children hold the control's whole
 * state. SetValues and ApplyValues copy the nine range values between the control and any
 * ISpecificDateOrRangeData. Leave handlers keep From before To by swapping the two ends. For
 * settings persistence the state is copied into SerializeControlData and stored as XML under one
 * key; on restore only the mode and the relative parts are applied.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Common.RecurringTasks;
using Rallato.SettingsEngine;

namespace Rallato.Controls.Core.Range {
	/// <summary>
	/// Apart from the designer's child controls, the class has no fields of its own.
	/// </summary>
	public class RelativeOrAbsoluteDateRangeControl : UserControl, ISpecificDateOrRangeData, ISettingEngineAware {
		private IContainer components;
		private Panel panel1;
		private Label label1;
		private Label _toLabel;
		private DateRecurrance.OptionalRelativeDateControl _fromRangeControl;
		private RadioButton _rangeRB;
		private Label _fromLabel;
		private DateTimePicker _fromDateRangePicker;
		private DateRecurrance.OptionalRelativeDateControl _toRangeControl;
		private DateTimePicker _toDateRangePicker;
		private RadioButton _specificRB;

		public RelativeOrAbsoluteDateRangeControl() {
			this.InitializeComponent();
		}

		public void SetValues(ISpecificDateOrRangeData source) {
			this.SetValues(source, true);
		}

		/// <summary>
		/// With includeAbsoleteDate false the two date pickers are left as they are;
		/// ApplySavedSettings uses this path.
		/// </summary>
		private void SetValues(ISpecificDateOrRangeData source, bool includeAbsoleteDate) {
			// The mode is set first, which switches the visible editors before the values are
			// filled in.
			this.UseAbsoluteRange = source.UseAbsoluteRange;
			this.FromDateOption = source.FromDateOption;
			this.FromRelativeDateOffset = source.FromRelativeDateOffset;
			this.FromUnitValue = source.FromUnitValue;
			this.ToDateOption = source.ToDateOption;
			this.ToRelativeDateOffset = source.ToRelativeDateOffset;
			this.ToUnitValue = source.ToUnitValue;
			if (includeAbsoleteDate) {
				this.FromAbsoluteDate = source.FromAbsoluteDate;
				this.ToAbsoluteDate = source.ToAbsoluteDate;
			}
		}

		/// <summary>
		/// All nine values are written whatever the current mode, so the destination also gets the
		/// values of the hidden editors.
		/// </summary>
		public void ApplyValues(ISpecificDateOrRangeData dest) {
			dest.UseAbsoluteRange = this.UseAbsoluteRange;
			dest.FromAbsoluteDate = this.FromAbsoluteDate;
			dest.FromDateOption = this.FromDateOption;
			dest.FromRelativeDateOffset = this.FromRelativeDateOffset;
			dest.FromUnitValue = this.FromUnitValue;
			dest.ToAbsoluteDate = this.ToAbsoluteDate;
			dest.ToDateOption = this.ToDateOption;
			dest.ToRelativeDateOffset = this.ToRelativeDateOffset;
			dest.ToUnitValue = this.ToUnitValue;
		}

		[Category("Data")]
		[DefaultValue(true)]
		[Description("used to control whether the next enum is included in the From range")]
		public bool IncludeFromNext {
			get { return this._fromRangeControl.IncludeNext; }
			set { this._fromRangeControl.IncludeNext = value; }
		}

		[Category("Data")]
		[DefaultValue(true)]
		[Description("used to control whether the next enum is included in the To range")]
		public bool IncludeToNext {
			get { return this._toRangeControl.IncludeNext; }
			set { this._toRangeControl.IncludeNext = value; }
		}

		[Category("Data")]
		[DefaultValue(false)]
		[Description("Use an absolute date rather than a range.")]
		public bool UseAbsoluteRange {
			// The Absolute radio button is the single source of truth; false means the relative
			// mode.
			get { return this._specificRB.Checked; }
			set {
				// Checking one radio button clears its sibling in the same panel and raises
				// CheckedChanged, which runs SpecificRB_CheckedChanged and swaps the visible
				// editors.
				if (value != this.UseAbsoluteRange) {
					if (value) {
						this._specificRB.Checked = true;
					}
					else {
						this._rangeRB.Checked = true;
					}
				}

			}
		}

		[Category("Data")]
		[Description("Absolute to date value")]
		public DateTime ToAbsoluteDate {
			// Only the date part is kept, both on read and on write, so any time of day is
			// dropped.
			get { return this._toDateRangePicker.Value.Date; }
			set { this._toDateRangePicker.Value = value.Date; }
		}

		[Category("Data")]
		[Description("Absolute from date value")]
		public DateTime FromAbsoluteDate {
			get { return this._fromDateRangePicker.Value.Date; }
			set { this._fromDateRangePicker.Value = value.Date; }
		}

		[Category("Data")]
		[DefaultValue(1)]
		[Description("numberic value in the spin control part of this control")]
		public int ToUnitValue {
			get { return this._toRangeControl.UnitValue; }
			set { this._toRangeControl.UnitValue = value; }
		}

		[Category("Data")]
		[DefaultValue(EDateOption.DaysFromStartDateOf)]
		[Description("gets/sets an enumeration represented by the combo box part of the control")]
		public EDateOption ToDateOption {
			get { return this._toRangeControl.DateOption; }
			set { this._toRangeControl.DateOption = value; }
		}

		[Category("Data")]
		[DefaultValue(ERelativeDateOffset.Before)]
		[Description("gets sets an enumeration represented by the combo box part of the control")]
		public ERelativeDateOffset ToRelativeDateOffset {
			get { return this._toRangeControl.RelativeDateOffset; }
			set { this._toRangeControl.RelativeDateOffset = value; }
		}

		[Category("Data")]
		[DefaultValue(ERelativeDateOffset.Before)]
		[Description("gets sets an enumeration represented by the combo box part of the control")]
		public int FromUnitValue {
			get { return this._fromRangeControl.UnitValue; }
			set { this._fromRangeControl.UnitValue = value; }
		}

		[Category("Data")]
		[DefaultValue(EDateOption.DaysFromStartDateOf)]
		[Description("gets/sets an enumeration represented by the combo box part of the control")]
		public EDateOption FromDateOption {
			get { return this._fromRangeControl.DateOption; }
			set { this._fromRangeControl.DateOption = value; }
		}

		[Category("Data")]
		[DefaultValue(ERelativeDateOffset.Before)]
		[Description("gets sets an enumeration represented by the combo box part of the control")]
		public ERelativeDateOffset FromRelativeDateOffset {
			get { return this._fromRangeControl.RelativeDateOffset; }
			set { this._fromRangeControl.RelativeDateOffset = value; }
		}

		/// <summary>
		/// Both radio buttons' CheckedChanged events are wired here. The handler reads only
		/// _rangeRB, so the result is the same whichever button fires. Relative mode shows the two
		/// sub-controls and hides the pickers; absolute mode does the reverse. Hidden editors are
		/// also disabled so they cannot take focus.
		/// </summary>
		private void SpecificRB_CheckedChanged(object sender, EventArgs e) {
			var rangeEnabled = this._rangeRB.Checked;
			this._fromRangeControl.Enabled = this._fromRangeControl.Visible = rangeEnabled;
			this._toRangeControl.Enabled = this._toRangeControl.Visible = rangeEnabled;
			this._fromDateRangePicker.Enabled = this._fromDateRangePicker.Visible = !rangeEnabled;
			this._toDateRangePicker.Enabled = this._toDateRangePicker.Visible = !rangeEnabled;
		}

		/// <summary>
		/// Despite its name, this handler is attached to the Leave event of both the From and the
		/// To sub-controls.
		/// </summary>
		private void ToRangeControl_Leave(object sender, EventArgs e) {
			if (this.ShouldFlipRange()) {
				this.FlipValues();
			}
		}

		/// <summary>
		/// The To values are saved first because they are overwritten before they are written into
		/// From.
		/// </summary>
		private void FlipValues() {
			var toOption = this._toRangeControl.DateOption;
			var toOffset = this._toRangeControl.RelativeDateOffset;
			var toValue = this._toRangeControl.UnitValue;
			// The Leave handlers are detached while the values are exchanged, so the handler
			// cannot run again on a half-swapped pair; they are reattached at the end.
			this._toRangeControl.Leave -= this.ToRangeControl_Leave;
			this._fromRangeControl.Leave -= this.ToRangeControl_Leave;

			this._toRangeControl.DateOption = this._fromRangeControl.DateOption;
			this._toRangeControl.RelativeDateOffset = this._fromRangeControl.RelativeDateOffset;
			this._toRangeControl.UnitValue = this._fromRangeControl.UnitValue;

			this._fromRangeControl.DateOption = toOption;
			this._fromRangeControl.RelativeDateOffset = toOffset;
			this._fromRangeControl.UnitValue = toValue;
			this._toRangeControl.Leave += this.ToRangeControl_Leave;
			this._fromRangeControl.Leave += this.ToRangeControl_Leave;
		}

		/// <summary>
		/// Wired to both pickers. If From is day 10 and To is day 2, leaving either picker turns
		/// them into From day 2 and To day 10.
		/// </summary>
		private void DateRangePicker_Leave(object sender, EventArgs e) {
			this._toDateRangePicker.Leave -= this.DateRangePicker_Leave;
			this._fromDateRangePicker.Leave -= this.DateRangePicker_Leave;
			// Only the date parts are compared, so two values on the same day are never swapped.
			// When a swap happens, the full Value is moved.
			if (this._fromDateRangePicker.Value.Date > this._toDateRangePicker.Value.Date) {
				var temp = this._fromDateRangePicker.Value;
				this._fromDateRangePicker.Value = this._toDateRangePicker.Value;
				this._toDateRangePicker.Value = temp;
			}
			this._toDateRangePicker.Leave += this.DateRangePicker_Leave;
			this._fromDateRangePicker.Leave += this.DateRangePicker_Leave;

		}

		#region ISettingEngineAware Methods
		/// <summary>
		/// The XML covers all nine values, including the absolute dates. When Serialize returns
		/// null or blank, the returned array is empty.
		/// </summary>
		public SettingsArray GetSaveSettings() {
			var settings = new SettingsArray();
			var ctrlData = new SerializeControlData(this);
			var xml = ctrlData.Serialize();
			if (!String.IsNullOrWhiteSpace(xml)) {
				settings.AddItem("ROADRC", xml, false);
			}
			return settings;
		}

		public void ApplySavedSettings(SettingInfo info, SettingsArray settings) {
			var xml = "";
			// TryGetItem fills xml only when the "ROADRC" key exists; otherwise nothing changes.
			if(settings.TryGetItem("ROADRC", ref xml)) {
				var ctrlData = SerializeControlData.FromXML(xml);
				if(ctrlData != null) {
					// Passing false means saved absolute dates are not restored: the pickers keep
					// their current dates while the mode and relative values are applied.
					this.SetValues(ctrlData, false);
				}
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this._toLabel = new System.Windows.Forms.Label();
			this._fromRangeControl = new DateRecurrance.OptionalRelativeDateControl();
			this._rangeRB = new System.Windows.Forms.RadioButton();
			this._fromLabel = new System.Windows.Forms.Label();
			this._fromDateRangePicker = new DateTimePicker();
			this._toRangeControl = new DateRecurrance.OptionalRelativeDateControl();
			this._toDateRangePicker = new DateTimePicker();
			this._specificRB = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this._toLabel);
			this.panel1.Controls.Add(this._fromRangeControl);
			this.panel1.Controls.Add(this._rangeRB);
			this.panel1.Controls.Add(this._fromLabel);
			this.panel1.Controls.Add(this._fromDateRangePicker);
			this.panel1.Controls.Add(this._toRangeControl);
			this.panel1.Controls.Add(this._toDateRangePicker);
			this.panel1.Controls.Add(this._specificRB);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(393, 134);
			this.panel1.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 22);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(138, 17);
			this.label1.TabIndex = 17;
			this.label1.Text = "Specify Date Range ";
			// 
			// _toLabel
			// 
			this._toLabel.AutoSize = true;
			this._toLabel.Location = new System.Drawing.Point(50, 92);
			this._toLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._toLabel.Name = "_toLabel";
			this._toLabel.Size = new System.Drawing.Size(29, 17);
			this._toLabel.TabIndex = 14;
			this._toLabel.Text = "&To:";
			// 
			// _fromRangeControl
			// 
			this._fromRangeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                      | System.Windows.Forms.AnchorStyles.Right)));
			this._fromRangeControl.Location = new System.Drawing.Point(92, 54);
			this._fromRangeControl.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this._fromRangeControl.MaxUnitValue = 100;
			this._fromRangeControl.Name = "_fromRangeControl";
			this._fromRangeControl.Size = new System.Drawing.Size(280, 27);
			this._fromRangeControl.TabIndex = 13;
			this._fromRangeControl.Leave += new System.EventHandler(this.ToRangeControl_Leave);
			// 
			// _rangeRB
			// 
			this._rangeRB.AutoSize = true;
			this._rangeRB.Checked = true;
			this._rangeRB.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonFace;
			this._rangeRB.Location = new System.Drawing.Point(164, 19);
			this._rangeRB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this._rangeRB.Name = "_rangeRB";
			this._rangeRB.Size = new System.Drawing.Size(80, 21);
			this._rangeRB.TabIndex = 9;
			this._rangeRB.TabStop = true;
			this._rangeRB.Text = "Relative";
			this._rangeRB.UseVisualStyleBackColor = true;
			this._rangeRB.CheckedChanged += new System.EventHandler(this.SpecificRB_CheckedChanged);
			// 
			// _fromLabel
			// 
			this._fromLabel.AutoSize = true;
			this._fromLabel.Location = new System.Drawing.Point(36, 59);
			this._fromLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this._fromLabel.Name = "_fromLabel";
			this._fromLabel.Size = new System.Drawing.Size(44, 17);
			this._fromLabel.TabIndex = 11;
			this._fromLabel.Text = "&From:";
			// 
			// _fromDateRangePicker
			// 
			this._fromDateRangePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                         | System.Windows.Forms.AnchorStyles.Right)));
			this._fromDateRangePicker.Enabled = false;
			this._fromDateRangePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._fromDateRangePicker.Location = new System.Drawing.Point(89, 54);
			this._fromDateRangePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this._fromDateRangePicker.Name = "_fromDateRangePicker";
			this._fromDateRangePicker.Size = new System.Drawing.Size(111, 22);
			this._fromDateRangePicker.TabIndex = 12;
			this._fromDateRangePicker.Visible = false;
			this._fromDateRangePicker.Leave += new System.EventHandler(this.DateRangePicker_Leave);
			// 
			// _toRangeControl
			// 
			this._toRangeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                    | System.Windows.Forms.AnchorStyles.Right)));
			this._toRangeControl.Location = new System.Drawing.Point(92, 87);
			this._toRangeControl.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			this._toRangeControl.MaxUnitValue = 100;
			this._toRangeControl.Name = "_toRangeControl";
			this._toRangeControl.Size = new System.Drawing.Size(280, 27);
			this._toRangeControl.TabIndex = 16;
			this._toRangeControl.Leave += new System.EventHandler(this.ToRangeControl_Leave);
			// 
			// _toDateRangePicker
			// 
			this._toDateRangePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                       | System.Windows.Forms.AnchorStyles.Right)));
			this._toDateRangePicker.Enabled = false;
			this._toDateRangePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this._toDateRangePicker.Location = new System.Drawing.Point(89, 87);
			this._toDateRangePicker.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this._toDateRangePicker.Name = "_toDateRangePicker";
			this._toDateRangePicker.Size = new System.Drawing.Size(111, 22);
			this._toDateRangePicker.TabIndex = 15;
			this._toDateRangePicker.Visible = false;
			this._toDateRangePicker.Leave += new System.EventHandler(this.DateRangePicker_Leave);
			// 
			// _specificRB
			// 
			this._specificRB.AutoSize = true;
			this._specificRB.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonFace;
			this._specificRB.FlatAppearance.BorderSize = 0;
			this._specificRB.Location = new System.Drawing.Point(263, 19);
			this._specificRB.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this._specificRB.Name = "_specificRB";
			this._specificRB.Size = new System.Drawing.Size(84, 21);
			this._specificRB.TabIndex = 10;
			this._specificRB.Text = "&Absolute";
			this._specificRB.UseVisualStyleBackColor = true;
			this._specificRB.CheckedChanged += new System.EventHandler(this.SpecificRB_CheckedChanged);
			// 
			// RelativeOrAbsoluteDateRangeControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.Name = "RelativeOrAbsoluteDateRangeControl";
			this.Size = new System.Drawing.Size(393, 134);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
