/*
 * Shows the server date and time, the selected provider's ID and last punch of the day, and lets
 * the user add clock-in/clock-out punches and edit a day note. Setting CurrentProvider loads or
 * creates the day's TimeClockAttachmentRecord for the date shown in ServerDateEdit, so that field
 * must hold the server date before the load; PopulateControl fills it first. A timer advances the
 * shown clock by one minute locally and refetches server time when ForceReloadOfServerTime asks
 * for it. When the server date moves past the record's PunchDate, auto-punch handling runs on the
 * old record and the new day's record is loaded. The punch count's parity drives the button text:
 * an odd count means clocked in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Rallato.PORep.Misc;
using Rallato.PORep.TimeClock;
using Rallato.Common.TimeClock;
using Rallato.Common.Helpers;
using Rallato.POAssist;

namespace Rallato.TimeClock
{
	public class CurrentPunchControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button ClkInBtn;
		private System.Windows.Forms.TextBox CurrentTimeEdit;
		private System.Windows.Forms.Label CurrentTimeLbl;
		private System.Windows.Forms.TextBox LastPchEdit;
		private System.Windows.Forms.Label LastPchLbl;
		private System.Windows.Forms.TextBox UserIDEdit;
		private System.Windows.Forms.Label UserIDLbl;
		private System.Windows.Forms.TextBox ServerDateEdit;
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// True when Load found no stored record for the provider and date, so the next punch must
		/// Insert rather than Update; cleared after a successful Insert.
		/// </summary>
		private bool IsNewRecord { get; set; }
		/// <summary>
		/// Counts timer ticks; ForceReloadOfServerTime uses it to refetch server time on tick 0,
		/// 15, 30 and so on.
		/// </summary>
		private int tickCount = 0;
		/// <summary>
		/// Zero duration, compared against the provider's AutoPunchTimeout to tell whether that
		/// timeout is set at all.
		/// </summary>
		private readonly TimeSpan EMPTY_TIMESPAN = new TimeSpan( 0, 0, 0 );
		private System.Windows.Forms.Button ClearBtn;
		private System.Windows.Forms.Label TodayLbl;
        /// <summary>
        /// Set by every TextChanged, including programmatic text changes; NoteEdit_Enter resets it
        /// so only edits made while the note has focus cause a save on Leave.
        /// </summary>
        private bool _noteChanged = false;
        private Rallato.PORep.TimeClock.TimeClockAttachmentRecord _todaysPunches;
        private Rallato.Controls.Core.Text.RichTextEditor _noteTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Static, so the time format option is read once and shared by every instance of the
        /// control.
        /// </summary>
        private static TcHelper.EDateStringFormat _useFormat = TcHelper.EDateStringFormat.InvalidFormat;
        private Provider _currentProvider = null;

        public CurrentPunchControl()
		{
			InitializeComponent(); 
			if ( ( !this.DesignMode) && (_useFormat == TcHelper.EDateStringFormat.InvalidFormat ))
                _useFormat = (TcHelper.EDateStringFormat)OptionsRecord.GetOptionsValue("TimeClock", "TimeFormat", (int)TcHelper.EDateStringFormat.Standard);

            // Starts in the empty, disabled state; this call also shows the server time and starts
            // the minute timer.
            PopulateControl( null );
            _noteTextBox.TextChanged += new EventHandler(NoteEdit_TextChanged);
        }

        
        /// <summary>
        /// Assigning a provider, including null, reloads the control through Repopulate.
        /// </summary>
        public Provider CurrentProvider
        {
            get { return _currentProvider; }
            set 
            {
                _currentProvider = value;
                this.Repopulate();
            }
        }
        /// <summary>
        /// A null or invalid provider drops the day's record and disables the punch and note
        /// controls.
        /// </summary>
        internal void Repopulate()
        {
            if ( ( _currentProvider == null ) || ( !_currentProvider.IsValid ))
            {
                _todaysPunches = null;
                this.PopulateControl( null );
                return;
            }
            this.LoadCreateTodaysPunches();
            this.PopulateControl(_todaysPunches);
        }
        private void LoadCreateTodaysPunches()
        {
            // Relies on ServerDateEdit holding the server date in short-date form, as
            // PopulateServerTime writes it.
            DateTime now = DateTime.Parse(ServerDateEdit.Text);
            _todaysPunches = new TimeClockAttachmentRecord();
            if (_todaysPunches.Load<TimeClockAttachmentRecord>(_currentProvider.ProviderId, now))
            {
                IsNewRecord = false;
            }
            else
            {
                _todaysPunches.ProviderId = _currentProvider.ProviderId;
                _todaysPunches.PunchDate = now;
                IsNewRecord = true;
            }
        }

        private void PopulateServerTime()
        {
			DateTime ServerTime = ServerTimeFetcher.ServerTime;
            this.PopulateServerTime( ServerTime );
        }
        private void PopulateServerTime( DateTime ServerTime )
        {
            StartCurrentTimeUpdateTimer( ServerTime );
            CurrentTimeEdit.Text = TcHelper.TimeString( _useFormat, ServerTime.TimeOfDay );
            ServerDateEdit.Text = ServerTime.ToString( "d" );
        }

        private void StartCurrentTimeUpdateTimer( DateTime currentTime )
        { 
            // Fires at the next minute boundary; for example at 10:15:45 the interval is (60 - 45)
            // * 1000 = 15000 ms.
            timer1.Interval = Math.Max((60 - currentTime.Second)*1000, 1000);
            if ( !timer1.Enabled ) timer1.Start();            
        }

        private void PopulateControl(TimeClockAttachmentRecord populateWithMe)
        {
            // Always refreshes the date and time first, so LoadCreateTodaysPunches and the punch
            // checks read current values.
            PopulateServerTime();

            if ( populateWithMe == null )
            {
                UserIDEdit.Text = String.Empty;
                ClkInBtn.Enabled = false;
                ClkInBtn.Text = "&Clock In";
                _noteTextBox.Enabled = false;
                _noteTextBox.Text = String.Empty;
                ClearBtn.Enabled = false;
                LastPchEdit.Text = "No Punches";
                return;
            }

            UserIDEdit.Text = populateWithMe.ProviderId;
            ClkInBtn.Enabled = true;

            // Even counts, zero included, mean the next punch clocks in; for example 3 punches
            // leave the provider clocked in, so the button offers Clock Out.
            if ( ( _todaysPunches.Punches.Count == 0) ||
                ((int)(_todaysPunches.Punches.Count%2) == 0))
                ClkInBtn.Text = "&Clock In";
            else
                ClkInBtn.Text = "&Clock Out";

            _noteTextBox.Enabled = true;
            _noteTextBox.Text = populateWithMe.Note;
            ClearBtn.Enabled = true;
            if ( _todaysPunches.Punches.Count == 0 )
                LastPchEdit.Text = "No Punches";
            else
                LastPchEdit.Text = TcHelper.TimeString( _useFormat, _todaysPunches.Punches[_todaysPunches.Punches.Count-1].PTime );
        }

        private void ClkInBtn_Click(object sender, System.EventArgs e)
        {
            try
            {
                PopulateServerTime();
                // Copies the note into the record before saving, so the punch save also stores the
                // current note text.
                _todaysPunches.SetNoteText(_noteTextBox.Text, ETimeClockNoteType.UserAdded);

                // Declines the punch when the record reports later punches than this control
                // holds.
                if (_todaysPunches.DataIsStale)
                {
                    MessageBox.Show(this, TCStrTable.LaterPunchesExist,
                        TCStrTable.RallatoTimeClock, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                PunchTimeTypeTuple lastPunch = _todaysPunches.Punches.LastPunch;
                if ( lastPunch != null)
                {
                    // Punch times come from the displayed time, so two punches inside the same
                    // shown minute would be equal; the second is refused.
                    if ( lastPunch.PTime == ParseOutTimeSpan( CurrentTimeEdit.Text))
                    {
                        MessageBox.Show(this, "You already have a punch for " + CurrentTimeEdit.Text +
                            " please wait for the minute to elapse before attempting another.", TCStrTable.RallatoTimeClock, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }

                // TryAdd returns false when the day's punch limit is reached; nothing is saved in
                // that case.
                if ( !_todaysPunches.Punches.TryAdd(
                    new PunchTimeTypeTuple( ParseOutTimeSpan( CurrentTimeEdit.Text), ETCPunchType.ManualPunch)))
                {
                    MessageBox.Show(this, TCStrTable.MaxPunchExceeded, TCStrTable.RallatoTimeClock,
                            MessageBoxButtons.OK,  MessageBoxIcon.Warning );
                    return;
                }

                if ( IsNewRecord)
                {
                    if (_todaysPunches.Insert() == false)
                    {
                        MessageBox.Show(this, TCStrTable.PuchSaveFailed, TCStrTable.RallatoTimeClock,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                    }
                    IsNewRecord = false;
                }
                else 
                { 
                    if (_todaysPunches.Update() == false)
                    {
                        MessageBox.Show(this, TCStrTable.PuchSaveFailed, TCStrTable.RallatoTimeClock,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                // Recomputes the button text from the new parity, so a clock-in turns the button
                // into Clock Out and vice versa.
                if ((_todaysPunches.Punches.Count == 0) ||
                    ((int)(_todaysPunches.Punches.Count % 2) == 0))
                    ClkInBtn.Text = "&Clock In";
                else
                    ClkInBtn.Text = "&Clock Out";
                LastPchEdit.Text = TcHelper.TimeString( _useFormat, _todaysPunches.Punches[_todaysPunches.Punches.Count-1].PTime );
            }
            catch ( Exception ex)
            {
                MessageBox.Show(this, ex.Message, TCStrTable.RallatoTimeClock, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ClearBtn_Click(object sender, System.EventArgs e)
        {
            _noteTextBox.Text = string.Empty; 
        }

        /// <summary>
        /// Returns TimeSpan.Zero when the text cannot be parsed.
        /// </summary>
        private TimeSpan ParseOutTimeSpan( string timestring)
        { 
            TimeSpan tspan;
            if (TimeStringHelpers.TryParseOutTimeSpan(timestring, out tspan)==true)
                return tspan;
            return TimeSpan.Zero;
        }

        /// <summary>
        /// Decides whether this tick should refetch server time instead of adding a minute locally.
        /// </summary>
        private bool ForceReloadOfServerTime(  )
        {
            // Post-increment makes the first tick, and every fifteenth after it, return true.
            if ( (tickCount++ % 15) == 0)
                return true;
            DateTime lastpunchOFday = DateTime.Parse( ServerDateEdit.Text);
            TimeSpan currenttime = ParseOutTimeSpan(CurrentTimeEdit.Text);
            lastpunchOFday += currenttime;

            // The coming minute crosses midnight, for example 23:59 plus one minute, so the real
            // date must be fetched.
            if ( lastpunchOFday.AddMinutes( 1).Date != lastpunchOFday.Date )
                return true;
            // Refetches while the provider is clocked in (odd count) with an auto-punch timeout
            // set and the last punch earlier than that timeout.
            if ( (_currentProvider != null) && ( _todaysPunches != null) && 
                (_currentProvider.IsValid) && 
                ( _currentProvider.TimeClockSetup.AutoPunchTimeout != EMPTY_TIMESPAN) &&((int)(_todaysPunches.Punches.Count%2) == 1))
            {
                 if ( _todaysPunches.Punches[_todaysPunches.Punches.Count-1].PTime <
                     _currentProvider.TimeClockSetup.AutoPunchTimeout)
                    return true;
            }

            return false;
        }

        private void Timer_Tick(object sender, System.EventArgs e)
        {
            if ( this.ForceReloadOfServerTime() )
            {
                this.PopulateServerTime();
                if (_todaysPunches != null)
                 if ( _todaysPunches.PunchDate != DateTime.Parse( ServerDateEdit.Text) )
                {
                        // The server date no longer matches the record, so the old day's record
                        // goes through auto-punch handling before the new day's record is loaded.
                        TcHelper.HandleAutoPunchCreation(_todaysPunches, _currentProvider);
                        LoadCreateTodaysPunches();
                    this.PopulateControl(_todaysPunches);
                }
            }
            else
            {
                // No refetch this tick: the shown date and time plus one minute become the new
                // display, and the timer interval is recomputed from that value's seconds.
                DateTime lastpunchOFday = DateTime.Parse( ServerDateEdit.Text);
                TimeSpan currenttime = ParseOutTimeSpan(CurrentTimeEdit.Text);
                lastpunchOFday += currenttime;
                this.PopulateServerTime(lastpunchOFday.AddMinutes( 1));
            }
        }

        private void NoteEdit_TextChanged( object sender, EventArgs e)
        {
            this._noteChanged = true;
        }
        /// <summary>
        /// Clears the flag set by programmatic text loads so that only edits made while focused
        /// count as changes.
        /// </summary>
        private void NoteEdit_Enter(object sender, System.EventArgs e)
        {
            this._noteChanged = false;
        }

        private void NoteEdit_Leave(object sender, System.EventArgs e)
        {
            if (this._noteChanged)
            {
                // Saves only the note, not the punches, when the user leaves the note after
                // editing it.
                _todaysPunches.SetNoteText(_noteTextBox.Text, ETimeClockNoteType.UserAdded);
                _todaysPunches.ManuallyUpdateNote();
            }
            this._noteChanged = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.CurrentTimeEdit = new System.Windows.Forms.TextBox();
			this._noteTextBox = new Rallato.Controls.Core.Text.RichTextEditor();
			this.ServerDateEdit = new System.Windows.Forms.TextBox();
			this.LastPchEdit = new System.Windows.Forms.TextBox();
			this.UserIDEdit = new System.Windows.Forms.TextBox();
			this.UserIDLbl = new System.Windows.Forms.Label();
			this.TodayLbl = new System.Windows.Forms.Label();
			this.LastPchLbl = new System.Windows.Forms.Label();
			this.CurrentTimeLbl = new System.Windows.Forms.Label();
			this.ClearBtn = new System.Windows.Forms.Button();
			this.ClkInBtn = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer( this.components );
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add( this.CurrentTimeEdit, 1, 4);
			this.tableLayoutPanel1.Controls.Add( this._noteTextBox, 2, 0);
			this.tableLayoutPanel1.Controls.Add( this.ServerDateEdit, 1, 1);
			this.tableLayoutPanel1.Controls.Add( this.LastPchEdit, 1, 3);
			this.tableLayoutPanel1.Controls.Add( this.UserIDEdit, 1, 2);
			this.tableLayoutPanel1.Controls.Add( this.UserIDLbl, 0, 2);
			this.tableLayoutPanel1.Controls.Add( this.TodayLbl, 0, 1);
			this.tableLayoutPanel1.Controls.Add( this.LastPchLbl, 0, 3);
			this.tableLayoutPanel1.Controls.Add( this.CurrentTimeLbl, 0, 4);
			this.tableLayoutPanel1.Controls.Add( this.ClearBtn, 2, 7);
			this.tableLayoutPanel1.Controls.Add( this.ClkInBtn, 0, 5);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point( 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 8;
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 32F));
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 118F));
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add( new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size( 622, 450);
			this.tableLayoutPanel1.TabIndex = 11;
			// 
			// CurrentTimeEdit
			// 
			this.CurrentTimeEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CurrentTimeEdit.Location = new System.Drawing.Point( 96, 127);
			this.CurrentTimeEdit.Margin = new System.Windows.Forms.Padding( 5);
			this.CurrentTimeEdit.Name = "CurrentTimeEdit";
			this.CurrentTimeEdit.ReadOnly = true;
			this.CurrentTimeEdit.Size = new System.Drawing.Size( 73, 20);
			this.CurrentTimeEdit.TabIndex = 7;
			this.CurrentTimeEdit.Text = "12:05   PM";
			// 
			// _noteTextBox
			// 
			this._noteTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._noteTextBox.LabelText = "&Note :";
			this._noteTextBox.Location = new System.Drawing.Point( 177, 3);
			this._noteTextBox.Name = "_noteTextBox";
			this.tableLayoutPanel1.SetRowSpan( this._noteTextBox, 7);
			this._noteTextBox.Size = new System.Drawing.Size( 442, 414);
			this._noteTextBox.TabIndex = 9;
			this._noteTextBox.ShowCopyBtn = true;
			this._noteTextBox.ShowCutBtn = true;
			this._noteTextBox.ShowPasteBtn = true;
			this._noteTextBox.Enter += new EventHandler( this.NoteEdit_Enter);
			this._noteTextBox.Leave += new EventHandler( this.NoteEdit_Leave);
			// 
			// ServerDateEdit
			// 
			this.ServerDateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ServerDateEdit.Location = new System.Drawing.Point( 96, 37);
			this.ServerDateEdit.Margin = new System.Windows.Forms.Padding( 5);
			this.ServerDateEdit.Name = "ServerDateEdit";
			this.ServerDateEdit.ReadOnly = true;
			this.ServerDateEdit.Size = new System.Drawing.Size( 73, 20);
			this.ServerDateEdit.TabIndex = 1;
			// 
			// LastPchEdit
			// 
			this.LastPchEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LastPchEdit.Location = new System.Drawing.Point( 96, 97);
			this.LastPchEdit.Margin = new System.Windows.Forms.Padding( 5);
			this.LastPchEdit.Name = "LastPchEdit";
			this.LastPchEdit.ReadOnly = true;
			this.LastPchEdit.Size = new System.Drawing.Size( 73, 20);
			this.LastPchEdit.TabIndex = 5;
			this.LastPchEdit.Text = "7:28   AM";
			// 
			// UserIDEdit
			// 
			this.UserIDEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UserIDEdit.Location = new System.Drawing.Point( 96, 67);
			this.UserIDEdit.Margin = new System.Windows.Forms.Padding( 5);
			this.UserIDEdit.Name = "UserIDEdit";
			this.UserIDEdit.ReadOnly = true;
			this.UserIDEdit.Size = new System.Drawing.Size( 73, 20);
			this.UserIDEdit.TabIndex = 3;
			this.UserIDEdit.Text = "HYG1";
			// 
			// UserIDLbl
			// 
			this.UserIDLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UserIDLbl.Location = new System.Drawing.Point( 5, 67);
			this.UserIDLbl.Margin = new System.Windows.Forms.Padding( 5);
			this.UserIDLbl.Name = "UserIDLbl";
			this.UserIDLbl.Size = new System.Drawing.Size( 81, 20);
			this.UserIDLbl.TabIndex = 2;
			this.UserIDLbl.Text = "User ID:";
			this.UserIDLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TodayLbl
			// 
			this.TodayLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TodayLbl.Location = new System.Drawing.Point( 5, 37);
			this.TodayLbl.Margin = new System.Windows.Forms.Padding( 5);
			this.TodayLbl.Name = "TodayLbl";
			this.TodayLbl.Size = new System.Drawing.Size( 81, 20);
			this.TodayLbl.TabIndex = 0;
			this.TodayLbl.Text = "Today\'s Date:";
			this.TodayLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LastPchLbl
			// 
			this.LastPchLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LastPchLbl.Location = new System.Drawing.Point( 5, 97);
			this.LastPchLbl.Margin = new System.Windows.Forms.Padding( 5);
			this.LastPchLbl.Name = "LastPchLbl";
			this.LastPchLbl.Size = new System.Drawing.Size( 81, 20);
			this.LastPchLbl.TabIndex = 4;
			this.LastPchLbl.Text = "Last Punch:";
			this.LastPchLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CurrentTimeLbl
			// 
			this.CurrentTimeLbl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CurrentTimeLbl.Location = new System.Drawing.Point( 5, 127);
			this.CurrentTimeLbl.Margin = new System.Windows.Forms.Padding( 5);
			this.CurrentTimeLbl.Name = "CurrentTimeLbl";
			this.CurrentTimeLbl.Size = new System.Drawing.Size( 81, 20);
			this.CurrentTimeLbl.TabIndex = 6;
			this.CurrentTimeLbl.Text = "Current Time:";
			this.CurrentTimeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ClearBtn
			// 
			this.ClearBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.ClearBtn.Location = new System.Drawing.Point( 544, 423);
			this.ClearBtn.Name = "ClearBtn";
			this.ClearBtn.Size = new System.Drawing.Size( 75, 24);
			this.ClearBtn.TabIndex = 10;
			this.ClearBtn.Text = "C&lear";
			this.ClearBtn.Click += new System.EventHandler( this.ClearBtn_Click);
			// 
			// ClkInBtn
			// 
			this.ClkInBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.tableLayoutPanel1.SetColumnSpan( this.ClkInBtn, 2);
			this.ClkInBtn.Location = new System.Drawing.Point( 35, 223);
			this.ClkInBtn.Name = "ClkInBtn";
			this.ClkInBtn.Size = new System.Drawing.Size( 104, 44);
			this.ClkInBtn.TabIndex = 8;
			this.ClkInBtn.Text = "&Clock In";
			this.ClkInBtn.Click += new System.EventHandler( this.ClkInBtn_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 60000;
			this.timer1.Tick += new System.EventHandler( this.Timer_Tick);
			// 
			// CurrentPunchControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.tableLayoutPanel1);
			this.Name = "CurrentPunchControl";
			this.Size = new System.Drawing.Size( 622, 450);
			this.tableLayoutPanel1.ResumeLayout( false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout( false);
		}
		#endregion
    }
}
