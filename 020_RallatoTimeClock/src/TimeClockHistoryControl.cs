/*
 * Shows one provider's time-clock records for a date range as a vertical list of TimePunchControl
 * rows, with a total of hours. RepopulateAsync loads the records on a worker thread. There
 * BuildTimePunchGrid creates the rows and passes them to the UI thread in batches of fifteen
 * through SafeInvokeAction, and the UI thread then sums the rows' hours. The date pickers, the
 * provider search button and the Abort button each stop any running load through Abort before a
 * new one starts. Before the range or provider changes, QueryCommitChanges offers to save rows
 * whose records are dirty; RequestEditCheck unlocks editing after a permission check.
 */
namespace Rallato.TimeClock
{
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows.Forms;
	using Rallato.Common.Security;
	using Rallato.Common.Progress;
	using Rallato.PORep.Misc;
	using Rallato.PORep.TimeClock;
	using Rallato.POAssist;
	using Rallato.Persist;
	using Rallato.Persist.Core;
	using Rallato.Shared.Legacy;
	using Rallato.Shared.Forms.SelectProvider;
	using Rallato.Controls;
	using Rallato.Shared.Nondb;
	using Rallato.Controls.Core.Buttons;

	public class TimeClockHistoryControl : UserControl
	{
		private TcHelper.EDateStringFormat _useFormat;
		private Provider _historyProvider = new Provider();
		/// <summary>
		/// True for the whole of RepopulateAsync, including its final UI updates; Abort waits until
		/// it turns false.
		/// </summary>
		private bool _isLoading;
		private bool _isDateRangeEditing;
		private DateTime _rangeStart;
		private DateTime _rangeEnd;
		private string _orgLoadingLableText = string.Empty;
		/// <summary>
		/// A new source is created by each RepopulateAsync call and cancelled by Abort; it is null
		/// until the first load.
		/// </summary>
		private CancellationTokenSource _gridBuilderCancellationTokenSource = null;
		public TimeClockHistoryControl()
		{
			this.InitializeComponent();

			// Set default (recent) date range:
			this.RangeEnd = ServerTime.Now.Date;
			// RangeEnd is set first. At that point the start is still DateTime.MinValue, so the
			// end keeps today, and today minus seven days is then below the end and is kept.
			// Setting the start first would clamp it to the MinValue end.
			this.RangeStart = ServerTime.Now.Date.AddDays( -7 );

			// Kept so ShowLoadProggresBar can restore the label after HideLoadProggressBar has
			// replaced it with the editing hint.
			this._orgLoadingLableText = this._loadingLabel.Text;

			// Get 12/24-hour time format default from options preferences:
			if( !this.DesignMode )
			{
				// Read only at run time, not in the designer; the stored value is cast straight to
				// the format enum that SetupTotalTimeText uses.
				this._useFormat = (TcHelper.EDateStringFormat) OptionsRecord.GetOptionsValue( "TimeClock", "TimeFormat", 1 );
			}
		}

		#region Properties

		internal bool EditEnabled { get; set; }
		internal string EditingProviderId 
		{ 
			get { return Password.GetLoggedUserId(); } 
		}
		protected TimeSpan TotalTime { get; set; }

		protected DateTime RangeStart
		{
			get { return _rangeStart; }
			set
			{
				// The start is clamped to no later than the end, and MaxRangeEnd moves to one year
				// and nine days after it. For example, with the end at today, a start of today
				// plus three days becomes today.
				_rangeStart = value < RangeEnd ? value : RangeEnd;
				MaxRangeEnd = RangeStart.AddYears( 1 ).AddDays( 9 );
			}
		}
		protected DateTime RangeEnd
		{
			get { return _rangeEnd; }
			set
			{
				// The end is clamped to no earlier than the start, and MinRangeStart moves to one
				// year and nine days before it.
				_rangeEnd = RangeStart < value ? value : RangeStart;
				MinRangeStart = RangeEnd.AddYears( -1 ).AddDays( -9 );
			}
		}
		protected DateTime MinRangeStart { get; private set; }
		protected DateTime MaxRangeEnd { get; private set; }

		#endregion

		/// <summary>
		/// Returns false only when the user picks Cancel. Yes saves and No leaves edits unsaved,
		/// and both turn edit mode off. With includeCancel false the dialog offers only Yes and No,
		/// so the result is true. Nothing is asked while edit mode is off.
		/// </summary>
		public bool QueryCommitChanges( bool includeCancel = true )
		{
			if( this.EditEnabled )
			{
				if( this.flowLayoutPanel1.Controls.OfType<TimePunchControl>().Any( c => ((PersistData) c.DataSource).Dirty ) )
				{
					DialogResult result = MessageBox.Show( this, TCStrTable.SaveEmployeesData, TCStrTable.RallatoTimeClock, includeCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question );
					switch( result )
					{
                        case DialogResult.Cancel:
                            return false;

                        case DialogResult.Yes:
                            // Every row's record is updated, not only the dirty ones.
                            foreach( TimePunchControl c in this.flowLayoutPanel1.Controls )
                            {
                                ((Persistent) c.DataSource).Update();
                            }
                            break;
                        default:
                            break;
                    }
                }

                this.EditEnabled = false;
			}

			return true;
		}
		public void ChangeHistoryUser( Provider provider )
		{
			try
			{
				this._historyProvider.Select( provider );
				this.HistUserEdit.Text = provider.ProviderId;
			}
			catch( Exception ex )
			{
				MessageBox.Show( ex.Message, ex.StackTrace );
			}
		}
		public void ReCalculateTotal()
		{
			TimeSpan totalTime = new TimeSpan( 0, 0, 0 );

			foreach( TimePunchControl c in this.flowLayoutPanel1.Controls )
			{
				// The total is summed from the rows now in the panel, so edits made in those rows
				// are included.
				totalTime = totalTime.Add( c.HoursTotal() );
			}

			this.SetupTotalTimeText( totalTime );
		}
		internal bool RequestEditCheck()
		{
			// Permission is checked only while edit mode is off; once granted, edit mode stays on
			// until QueryCommitChanges turns it off.
			if( !this.EditEnabled )
			{
				if( Password.CheckRights( EPermission.TimeClockEditPunchesNotes ) )
				{
					this.EditEnabled = true;
				}
			}

			return EditEnabled;
		}
		// ------------------------------------------------
		private async void ProvSearchBtn_Click( object sender, EventArgs e )
		{
			if( Password.CheckRights( EPermission.TimeClockEditPunchesNotes, 0 ) && this.QueryCommitChanges() )
			{
				// Pending edits are settled before the dialog opens; the dialog may replace
				// _historyProvider through the ref argument.
				if( this.LaunchSelectProviderDialog( ref this._historyProvider ) )
				{
					this.HistUserEdit.Text = this._historyProvider?.ProviderId;
					// The running load is cancelled and waited for, so it stops filling the panel
					// before the new load clears it.
					this.Abort();
					await this.RepopulateAsync();
				}
			}
		}
		private void OnPrintButtonClick( object sender, EventArgs e )
		{
			if( this.QueryCommitChanges() && Password.CheckRights( EPermission.TimeClockPrintPunchRpt ) )
			{
				Printer.TimeClockReports( this._historyProvider.ProviderId + "~", this.HistFromDate.Value.Date, this.HistToDate.Value.Date, DateTime.Today, false, false, false, true, true, false, false );
			}
		}
		private void OnAbortLoadButtonClick( object sender, EventArgs e )
		{
			this.Abort();
		}
		private async void OnHistToDateValueChangeCommitted( object sender, EventArgs e )
		{
			// _isDateRangeEditing is true while SetRangeControls writes the pickers, which keeps
			// those writes from starting another load.
			if( this._isDateRangeEditing || !this.QueryCommitChanges( false ) )
			{
				return;
			}

			// The end is applied first so that MinRangeStart is recomputed from it; the start is
			// then pulled up to that limit. For example, moving To to eighteen months after From
			// moves From to To minus one year and nine days.
			this.RangeEnd = this.HistToDate.Value;
			this.RangeStart = (this.HistFromDate.Value > this.MinRangeStart ? this.HistFromDate.Value : this.MinRangeStart);

			this.Abort();
			await this.RepopulateAsync();
		}
		private async void OnHistFromDateValueChangeCommitted( object sender, EventArgs e )
		{
			if( this._isDateRangeEditing || !this.QueryCommitChanges( false ) )
			{
				return;
			}

			// Mirrors the To handler: the start goes first, and the end is capped at MaxRangeEnd
			// derived from it.
			this.RangeStart = this.HistFromDate.Value;
			this.RangeEnd = (this.HistToDate.Value < this.MaxRangeEnd ? this.HistToDate.Value : this.MaxRangeEnd);

			this.Abort();
			await this.RepopulateAsync();
		}

		/// <summary>
		/// Runs on the worker thread started by RepopulateAsync. On cancellation it returns at
		/// once, and batches already added stay in the panel.
		/// </summary>
		private void BuildTimePunchGrid( IList<TimeClockAttachmentRecord> items )
		{
			if( items == null )
			{
				return;
			}

			this.TotalTime = new TimeSpan();
			List<TimePunchControl> controlsToAdd = new List<TimePunchControl>();
			for( int timePunchIdx = 0; timePunchIdx < items.Count; timePunchIdx++ )
			{
				if( this._gridBuilderCancellationTokenSource?.Token.IsCancellationRequested == true )
				{
					return;
				}
				controlsToAdd.Add( this.BuildTimePunchControl( items[timePunchIdx], timePunchIdx ) );
				// Indexes 14, 29, 44 and so on close a batch. Invoke is synchronous, so ToArray
				// copies the batch before Clear runs. With 100 items, index 14 sets progress to
				// 1400 / 100 = 14.
				if( timePunchIdx % 15 == 14 )
				{
					this.SafeInvokeAction( () =>
					   {
						   this.flowLayoutPanel1.Controls.AddRange( controlsToAdd.ToArray() );
						   this._loadprogressBar.Value = (timePunchIdx * 100) / items.Count;
					   } );
					controlsToAdd.Clear();
				}

				this.TotalTime.Add( items[timePunchIdx].Punches.CalculatePunchedInTime() );
				Thread.Sleep( 5 );
			}
			// Adds the last partial batch, for example items 30 to 36 when there are 37.
			this.SafeInvokeAction( () =>
			{
				this.flowLayoutPanel1.Controls.AddRange( controlsToAdd.ToArray() );
			} );
		}
		private TimePunchControl BuildTimePunchControl( TimeClockAttachmentRecord attachmentRecord, int timePunchIdx )
		{
			TimePunchControl control = new TimePunchControl()
			{
				DataSource = attachmentRecord,
				Name = "timePunchControl" + timePunchIdx.ToString(),
				ParentHistoryControl = this
			};

			// Weekend rows take the weekend colour whatever their index; weekday rows alternate,
			// so index 4 gets the light system colour and index 3 gets the 248 grey.
			if( (attachmentRecord.PunchDate.DayOfWeek == DayOfWeek.Saturday) || (attachmentRecord.PunchDate.DayOfWeek == DayOfWeek.Sunday) )
			{
				control.BackColor = Color.Azure;
			}
			else if( timePunchIdx % 2 == 0 )
			{
				control.BackColor = SystemColors.ControlLightLight;
			}
			else
			{
				control.BackColor = Color.FromArgb( 248, 248, 248 );
			}

			return control;
		}
		private void SetupTotalTimeText( TimeSpan totalTime )
		{
			this.TotHoursEdit.Text = TcHelper.TotalsTimeString( this._useFormat, totalTime );
		}
		/// <summary>
		/// Resets the panel and pickers, loads and builds the rows off the UI thread, then totals
		/// them back on the UI thread. A cancelled load ends with the total shown as unavailable.
		/// </summary>
		public async Task RepopulateAsync()
		{
			try
			{
				this._isLoading = true;
				this.ShowLoadProggresBar();
				this.SetRangeControls();
				this.TotHoursEdit.Text = string.Empty;
				this.flowLayoutPanel1.Controls.Clear();
				this._gridBuilderCancellationTokenSource = new CancellationTokenSource();
				// Passing the token makes Task.Run throw OperationCanceledException if the load is
				// cancelled before the work starts; the catch below then shows no error box.
				await Task.Run( () =>
				{	// Do work on seperate thread
					var loadedTimeRecords = TimeClockAttachmentRecord.LoadForProviderByTimeRangeInsertBlanksForMissingDates( this._historyProvider.ProviderId, this.RangeStart, this.RangeEnd, true );
					if( !(this._gridBuilderCancellationTokenSource.Token.IsCancellationRequested ) )
					{
						this.BuildTimePunchGrid( loadedTimeRecords );
					}
				}, this._gridBuilderCancellationTokenSource.Token );
				if( !this._gridBuilderCancellationTokenSource.IsCancellationRequested )
				{	// Back on UI thread
					this.ReCalculateTotal();
				}
				else
				{
					this.TotHoursEdit.Text = "Not Available"; 
				}
			}
			catch( Exception ex )
			{
				Console.WriteLine( "Error populating history control :" + ex.Message );
				this.TotHoursEdit.Text = "Not Available";
				if( !(ex is OperationCanceledException) )
				{
					MessageBox.Show( this, ex.Message, TCStrTable.RallatoTimeClock, MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
			finally
			{
				// Clearing _isLoading here releases the wait loop in Abort.
				this.HideLoadProggressBar();
				this._isLoading = false;
			}
		}
		/// <summary>
		/// Runs the action synchronously on the UI thread, so the worker blocks until the UI has
		/// applied it. If the handle does not exist yet, the action is skipped.
		/// </summary>
		private void SafeInvokeAction( Action action )
		{
			if( this.IsHandleCreated )
			{
				this.Invoke( new MethodInvoker( () =>
				{
					action.Invoke();
				} ) );
			}
		}
		private void SetRangeControls()
		{
			try
			{
				this._isDateRangeEditing = true;
				this.HistFromDate.Value = this.RangeStart;
				this.HistToDate.Value = this.RangeEnd;
			}
			finally
			{
				this._isDateRangeEditing = false;
			}
		}
		private void ShowLoadProggresBar()
		{
			this._loadprogressBar.Value = 0;
			this._loadprogressBar.Enabled = this._loadprogressBar.Visible = true;
			this._abortLoadButton.Enabled = this._abortLoadButton.Visible = true;
			this._printButton.Enabled = false;
			this._loadingLabel.Visible = true;
			this._loadingLabel.Text = this._orgLoadingLableText;
		}
		private void HideLoadProggressBar()
		{
			// Runs after every load, cancelled or not, so Print is enabled again and the loading
			// text gives way to the editing hint.
			this._loadprogressBar.Value = 100;
			this._loadprogressBar.Enabled = this._loadprogressBar.Visible = false;
			this._abortLoadButton.Enabled = this._abortLoadButton.Visible = false;
			this._printButton.Enabled = true;
			this._loadingLabel.Text = "Click to the right of \"In\" or \"Out\" to add or edit a time.";
		}
		/// <summary>
		/// Returns true only for a non-blank id; provider is then replaced by the cache lookup for
		/// that id, and otherwise it is left unchanged.
		/// </summary>
		private bool LaunchSelectProviderDialog( ref Provider provider )
		{
			string id = SelectProviderStaffForm.Launch( EUserFilter.PrimarySecondaryStaff, false, null, false );

			if( !string.IsNullOrWhiteSpace( id ) )
			{
				provider = RallatoSysCache.Users.FindById( id );
				return true;
			}

			return false;
		}
		/// <summary>
		/// Cancels the current load and pumps messages until the finally block of RepopulateAsync
		/// clears _isLoading. Pumping is needed because the worker's Invoke calls and the awaited
		/// continuation both run on this UI thread, and sleeping alone would stall them. A source
		/// that is already cancelled is not waited on again.
		/// </summary>
		private void Abort()
		{
			this._abortLoadButton.Enabled = false;
			this._abortLoadButton.Visible = false;

			if( this._gridBuilderCancellationTokenSource != null && !this._gridBuilderCancellationTokenSource.IsCancellationRequested )
			{
				this._gridBuilderCancellationTokenSource.Cancel();
				while( this._isLoading )
				{
					Application.DoEvents();
					Thread.Sleep( 5 );
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && (this.components != null) )
			{
				this.components.Dispose();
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
			this.HistUserEdit = new TextBox();
			this.HistToDate = new Rallato.Controls.DateTimePicker();
			this.HistFromDate = new Rallato.Controls.DateTimePicker();
			this.TotHoursEdit = new Label();
			this.TotHoursLbl = new Label();
			this.HistUserIDLbl = new Label();
			this.ToLbl = new Label();
			this.FromLbl = new Label();
			this._printButton = new Button();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this._loadingLabel = new Label();
			this._loadprogressBar = new ProgressBar();
			this._abortLoadButton = new Button();
			this.ProvSearchBtn = new CheveronButton();
			this.SuspendLayout();
			// 
			// HistUserEdit
			// 
			this.HistUserEdit.Location = new System.Drawing.Point(331, 5);
			this.HistUserEdit.Name = "HistUserEdit";
			this.HistUserEdit.ReadOnly = true;
			this.HistUserEdit.Size = new System.Drawing.Size(40, 20);
			this.HistUserEdit.TabIndex = 5;
			// 
			// HistToDate
			// 
			this.HistToDate.Format = DateTimePickerFormat.Short;
			this.HistToDate.Location = new System.Drawing.Point(171, 5);
			this.HistToDate.Name = "HistToDate";
			this.HistToDate.Size = new System.Drawing.Size(88, 20);
			this.HistToDate.TabIndex = 3;
			this.HistToDate.ValueChangeCommitted += this.OnHistToDateValueChangeCommitted;
			// 
			// HistFromDate
			// 
			this.HistFromDate.Format = DateTimePickerFormat.Short;
			this.HistFromDate.Location = new System.Drawing.Point(43, 5);
			this.HistFromDate.Name = "HistFromDate";
			this.HistFromDate.Size = new System.Drawing.Size(88, 20);
			this.HistFromDate.TabIndex = 1;
			this.HistFromDate.ValueChangeCommitted += this.OnHistFromDateValueChangeCommitted;
			// 
			// TotHoursEdit
			// 
			this.TotHoursEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.TotHoursEdit.Location = new System.Drawing.Point(75, 325);
			this.TotHoursEdit.Name = "TotHoursEdit";
			this.TotHoursEdit.Size = new System.Drawing.Size(78, 20);
			this.TotHoursEdit.TabIndex = 9;
			this.TotHoursEdit.Text = "0.0";
			this.TotHoursEdit.TextAlign = ContentAlignment.BottomLeft;
			// 
			// TotHoursLbl
			// 
			this.TotHoursLbl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.TotHoursLbl.Location = new System.Drawing.Point(3, 325);
			this.TotHoursLbl.Name = "TotHoursLbl";
			this.TotHoursLbl.Size = new System.Drawing.Size(72, 20);
			this.TotHoursLbl.TabIndex = 8;
			this.TotHoursLbl.Text = "Total Hours:";
			this.TotHoursLbl.TextAlign = ContentAlignment.BottomRight;
			// 
			// HistUserIDLbl
			// 
			this.HistUserIDLbl.Location = new System.Drawing.Point(283, 7);
			this.HistUserIDLbl.Name = "HistUserIDLbl";
			this.HistUserIDLbl.Size = new System.Drawing.Size(48, 16);
			this.HistUserIDLbl.TabIndex = 4;
			this.HistUserIDLbl.Text = "User I&D:";
			this.HistUserIDLbl.TextAlign = ContentAlignment.MiddleRight;
			// 
			// ToLbl
			// 
			this.ToLbl.Location = new System.Drawing.Point(139, 7);
			this.ToLbl.Name = "ToLbl";
			this.ToLbl.Size = new System.Drawing.Size(24, 16);
			this.ToLbl.TabIndex = 2;
			this.ToLbl.Text = "&To:";
			this.ToLbl.TextAlign = ContentAlignment.MiddleRight;
			// 
			// FromLbl
			// 
			this.FromLbl.Location = new System.Drawing.Point(3, 7);
			this.FromLbl.Name = "FromLbl";
			this.FromLbl.Size = new System.Drawing.Size(40, 16);
			this.FromLbl.TabIndex = 0;
			this.FromLbl.Text = "&From:";
			this.FromLbl.TextAlign = ContentAlignment.MiddleRight;
			// 
			// PrintBtn
			// 
			this._printButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._printButton.Location = new System.Drawing.Point(413, 326);
			this._printButton.Name = "PrintBtn";
			this._printButton.Size = new System.Drawing.Size(75, 24);
			this._printButton.TabIndex = 13;
			this._printButton.Text = "&Print";
			this._printButton.Click += this.OnPrintButtonClick;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
			| AnchorStyles.Left)
			| AnchorStyles.Right));
			this.flowLayoutPanel1.AutoScroll = true;
			this.flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.BackColor = Color.FromArgb( 252, 252, 252 );
			this.flowLayoutPanel1.BorderStyle = BorderStyle.FixedSingle;
			this.flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
			this.flowLayoutPanel1.Location = new System.Drawing.Point(5, 33);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(483, 288);
			this.flowLayoutPanel1.TabIndex = 7;
			this.flowLayoutPanel1.WrapContents = false;
			// 
			// _loadingLabel
			// 
			this._loadingLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._loadingLabel.ForeColor = SystemColors.ControlText;
			this._loadingLabel.Location = new System.Drawing.Point(108, 327);
			this._loadingLabel.Name = "loadingLabel";
			this._loadingLabel.Size = new System.Drawing.Size(296, 20);
			this._loadingLabel.TabIndex = 10;
			this._loadingLabel.Text = "Loading Data:";
			this._loadingLabel.TextAlign = ContentAlignment.MiddleLeft;
			this._loadingLabel.Visible = false;
			// 
			// _loadProgressBar
			// 
			this._loadprogressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._loadprogressBar.Enabled = false;
			this._loadprogressBar.Location = new System.Drawing.Point(181, 333);
			this._loadprogressBar.Name = "progressBar1";
			this._loadprogressBar.Size = new System.Drawing.Size(162, 10);
			this._loadprogressBar.Style = ProgressBarStyle.Continuous;
			this._loadprogressBar.TabIndex = 11;
			this._loadprogressBar.Visible = false;
			// 
			// _AbortLoadButton
			// 
			this._abortLoadButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._abortLoadButton.Enabled = false;
			this._abortLoadButton.Location = new System.Drawing.Point(349, 325);
			this._abortLoadButton.Name = "_AbortLoadButton";
			this._abortLoadButton.Size = new System.Drawing.Size(46, 23);
			this._abortLoadButton.TabIndex = 12;
			this._abortLoadButton.Text = "Abort";
			this._abortLoadButton.UseVisualStyleBackColor = true;
			this._abortLoadButton.Visible = false;
			this._abortLoadButton.Click += this.OnAbortLoadButtonClick;
			// 
			// ProvSearchBtn
			// 
			this.ProvSearchBtn.Location = new Point( 375, 4 );
			this.ProvSearchBtn.Margin = new Padding( 0 );
			this.ProvSearchBtn.Name = "ProvSearchBtn";
			this.ProvSearchBtn.Size = new Size( 29, 24 );
			this.ProvSearchBtn.TabIndex = 6;
			this.ProvSearchBtn.UseVisualStyleBackColor = true;
			this.ProvSearchBtn.Click += this.ProvSearchBtn_Click;
			// 
			// TimeClockHistoryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add( this.ProvSearchBtn );
			this.Controls.Add( this._abortLoadButton );
			this.Controls.Add( this._loadprogressBar );
			this.Controls.Add( this._loadingLabel );
			this.Controls.Add( this.flowLayoutPanel1 );
			this.Controls.Add( this.HistUserEdit );
			this.Controls.Add( this.HistToDate );
			this.Controls.Add( this.HistFromDate );
			this.Controls.Add( this.TotHoursEdit );
			this.Controls.Add( this.TotHoursLbl );
			this.Controls.Add( this.HistUserIDLbl );
			this.Controls.Add( this.ToLbl );
			this.Controls.Add( this.FromLbl );
			this.Controls.Add( this._printButton );
			this.Name = "TimeClockHistoryControl";
			this.Size = new Size( 491, 353 );
			this.ResumeLayout( false );
			this.PerformLayout();

		}
		#endregion

		#region Component Designer generated variables

		private IContainer components = null;
		/// <summary>
		/// TextFld: ProList HistUserEdit with format specification "STRING, %Public.Provider.LName, %Public.Provider.FName" and usage count of 2
		/// </summary>
		private TextBox HistUserEdit;
		/// <summary>
		/// UDateFld: Date HistToDate with usage count of 1
		/// </summary>
		private Rallato.Controls.DateTimePicker HistToDate;
		/// <summary>
		/// UDateFld: Date HistFromDate with usage count of 1
		/// </summary>
		private Rallato.Controls.DateTimePicker HistFromDate;
		/// <summary>
		/// UTextFld: Formatted TotHoursEdit with format specification "99:99" and usage count of 3
		/// </summary>
		private Label TotHoursEdit;
		/// <summary>
		/// UStaticFld: STRING, "Total Hours:" TotHoursLbl with usage count of 1
		/// </summary>
		private Label TotHoursLbl;
		/// <summary>
		/// UStaticFld: STRING, "User I&D:" HistUserIDLbl with usage count of 1
		/// </summary>
		private Label HistUserIDLbl;
		/// <summary>
		/// UStaticFld: STRING, "To:" ToLbl with usage count of 1
		/// </summary>
		private Label ToLbl;
		/// <summary>
		/// UStaticFld: STRING, "From:" FromLbl with usage count of 1
		/// </summary>
		private Label FromLbl;
		private Button _printButton;
		/// <summary>
		/// Holds one TimePunchControl per loaded record; ReCalculateTotal, QueryCommitChanges and
		/// RepopulateAsync all work on its Controls collection.
		/// </summary>
		private FlowLayoutPanel flowLayoutPanel1;
		private Label _loadingLabel;
		private ProgressBar _loadprogressBar;
		private Button _abortLoadButton;
		private CheveronButton ProvSearchBtn;

		#endregion
	}
}
