/*
 * Main time clock window. The constructor picks the acting user from the password system or a
 * picker dialog. Load either closes the window at once when no user was found, or restores saved
 * layout, adds auto punches to the past week's records of every active user with an auto-punch
 * timeout, and points the history tab at the chosen user. Leaving the History tab requires its
 * changes to commit, and entering the Current or Report tab requires a permission; otherwise the
 * previous tab is selected again. Closing saves report defaults and window settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Rallato.POAssist;
using Rallato.SettingsEngine;
using Rallato.Common.Progress;
using Rallato.PORep.TimeClock;
using Rallato.Common.Security;
using Rallato.Persist.Core;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Common.TimeClock;
using Rallato.TimeClock.Properties;
using Rallato.Shared.Forms;
using Rallato.Splash;
using Rallato.Shared.Forms.SelectProvider;

using Rallato.Common.Tracker;
using Rallato.Common.Helpers;
using Rallato.TcDiagnostics;
namespace Rallato.TimeClock
{
    ///-------------------------------------------------------------------------------------------------
    /// <summary> Main Pelnero Time Clock dialog. </summary>
    ///-------------------------------------------------------------------------------------------------
    public class TimeClockDialog : Form, ISettingEngineAware
    {
        public delegate void ForceColumnEditorClosed(bool a_SaveCurrent);
        public delegate void SetDateTimeColumnReadOnly(bool a_IsReadOnly);

        /// <summary>
        /// Captured once in the constructor and used as the reference point for the auto-punch date
        /// window.
        /// </summary>
        private DateTime ServerTime;
        private static readonly DateTime INVALID_DATE_PLACEHOLDER = new DateTime();
        /// <summary>
        /// Written only after the auto-punch loop in Load, so during that loop it still holds the
        /// placeholder.
        /// </summary>
        private DateTime _todayTimeStampFlag = INVALID_DATE_PLACEHOLDER;
        /// <summary>
        /// Last tab index that passed the checks; a refused switch goes back to it.
        /// </summary>
        private int CurrentTab;
        private Provider _currentProvider = new Provider();
        /// <summary>
        /// Set by the constructor when no valid user was chosen, so that Load closes the form.
        /// </summary>
        private bool bDontLoad;

        private TabControl TCtabControl;
        private TabPage Currenttab;
        private TabPage Historytab;
        private TabPage Reporttab;
        private IContainer components;
        private ContextMenu GridNotecontextMenu;
        private ContextMenu GridTimecontextMenu;
        private MenuItem menuItemDeleteNote;
        private MenuItem DeleteTimeMenu;
        private ContextMenu contextMenu1;
        private ToolTip toolTip1;
        private CurrentPunchControl currentPunchControl1;
        private TimeClockHistoryControl timeClockHistoryControl1;
        private TimeClockReportControl timeClockReportControl1;
        private TableLayoutPanel tableLayoutPanel1;
        private Button OKBtn;

        public TimeClockDialog()
        {
            InitializeComponent();
            ServerTime = ServerTimeFetcher.ServerTime;

            // We need to handle password permissions
            if (Password.Enabled())
            {
                string password;

                // Throwing from the constructor means the form is never run; Main catches the
                // exception.
                if (!Password.CheckRights(EPermission.TimeClockInOut, 0, out password))
                {
                    throw new Exception("invalid password rights");
                }

                // An empty returned password falls back to the picker; otherwise the value is
                // looked up as a user id.
                if (string.IsNullOrEmpty(password))
                {
                    LaunchSelectProviderDlg(ref _currentProvider);
                }
                else
                {
                    _currentProvider = RallatoSysCache.Users.FindById(password);
                }
            }
            else
            {
                // If the picker is cancelled, the default-constructed Provider stays in place and
                // the IsValid check below decides what happens.
                LaunchSelectProviderDlg(ref _currentProvider);
            }

            if (_currentProvider.IsValid)
            {
                Text = string.Format("Time Clock - {0}", _currentProvider.Name_LFM);
            }
            else
            {
                bDontLoad = true;
            }
            // Set even when the provider is invalid, because Load closes the form in that case.
            currentPunchControl1.CurrentProvider = _currentProvider;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TimeClockDialog_Load(object sender, EventArgs e)
        {
            if(bDontLoad)
            {
                Close();
                return;
            }

            SettingsEngine.SettingsEngine.ApplySettingFile(this, "TCMForm", ESettingFileType.User);
            BringToFront();

            // Because the flag still holds its placeholder during this loop, every active user
            // with a valid setup and a timeout set gets processed.
            foreach (Provider p in RallatoSysCache.Users.AllActive)
            {
                if (p.TimeClockSetup.IsValid && p.TimeClockSetup.AutoPunchTimeout != TimeClockSetupRecord.AUTOPUNCH_NOT_SET)
                {
                    if (_todayTimeStampFlag == INVALID_DATE_PLACEHOLDER || _todayTimeStampFlag != DateTime.Today)
                    {
                        ProcessAutoPunches(p);
                    }
                }
            }
            _todayTimeStampFlag = Rallato.Persist.Core.ServerTime.Now;
            // The history tab receives a new Provider built from the id rather than the cached
            // instance.
            timeClockHistoryControl1.ChangeHistoryUser(new Provider(_currentProvider.ProviderId));

        }

        private void TimeClockDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, "TCMForm", ESettingFileType.User);
        }

        private async void TCtabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pending history changes must be committed before the history tab is left.
            if (CurrentTab == 1)
            {
                // A false result cancels the switch. The handler is detached while the index is
                // put back so the reset does not run this method again; the two permission checks
                // below use the same pattern.
                if (timeClockHistoryControl1.QueryCommitChanges(true) == false)
                {
                    TCtabControl.SelectedIndexChanged -= new EventHandler(TCtabControl_SelectedIndexChanged);
                    TCtabControl.SelectedIndex = CurrentTab;
                    TCtabControl.SelectedIndexChanged += new EventHandler(TCtabControl_SelectedIndexChanged);
                    return;
                }
            }

            // add punches permissions
            switch (TCtabControl.SelectedIndex)
            {
                case 0:
                    {
                        // Current tab: allowed if the chosen user holds the in/out right or a
                        // fresh password prompt grants it.
                        if (!(Password.DoesUserHaveRight(_currentProvider.ProviderId, EPermission.TimeClockInOut) ||
                              Password.CheckRights(EPermission.TimeClockInOut)))
                        {
                            TCtabControl.SelectedIndexChanged -= new EventHandler(TCtabControl_SelectedIndexChanged);
                            TCtabControl.SelectedIndex = CurrentTab;
                            TCtabControl.SelectedIndexChanged += new EventHandler(TCtabControl_SelectedIndexChanged);
                            return;
                        }
                        break;
                    }
                case 2:
                    {
                        string UserLoggedIn;

                        // Report tab: needs the punch and note editing right, held by the user or
                        // granted by a prompt.
                        if (!(Password.DoesUserHaveRight(_currentProvider.ProviderId, EPermission.TimeClockEditPunchesNotes) ||
                              Password.DoesUserHaveRight(_currentProvider.ProviderId, EPermission.TimeClockEditPunchesNotes) ||
                              Password.CheckRights(EPermission.TimeClockEditPunchesNotes, 0, out UserLoggedIn)))
                        {
                            TCtabControl.SelectedIndexChanged -= new EventHandler(TCtabControl_SelectedIndexChanged);
                            TCtabControl.SelectedIndex = CurrentTab;
                            TCtabControl.SelectedIndexChanged += new EventHandler(TCtabControl_SelectedIndexChanged);
                            return;
                        }
                        break;
                    }
            }

            // Recorded only after every check passed, so later reverts return to a tab that was
            // allowed.
            CurrentTab = TCtabControl.SelectedIndex;

            switch (TCtabControl.SelectedIndex)
            {
                case 0:
                    currentPunchControl1.Repopulate();
                    break;
                case 1:
                    // The handler is async void, so it returns to the message loop while history
                    // reloads.
                    await timeClockHistoryControl1.RepopulateAsync();
                    break;
                case 2:
                    break;
            }
        }

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // Report defaults are saved first, even if closing is then refused.
            timeClockReportControl1.HandleSaveAsDefault();

            if (timeClockHistoryControl1.QueryCommitChanges(true))
                Close();
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Leaves the provider unchanged when the picker returns a blank id; callers ignore the
        /// bool result.
        /// </summary>
        private bool LaunchSelectProviderDlg(ref Provider provider)
        {
            string providerID = SelectProviderStaffForm.Launch(EUserFilter.PrimaryAndSecondary | EUserFilter.Staff,
                                                              false, null, false);

            if (!string.IsNullOrWhiteSpace(providerID))
            {
                provider = RallatoSysCache.Users.FindById(providerID);
                return true;
            }
            else
            {
                return false;
            }
        }

        public void ChangeHistoryUser()
        {
        }

        private void HistUserEdit_TextChanged(object sender, EventArgs e)
        {
            if (TCtabControl.SelectedIndex == 1)
            {
                this.ChangeHistoryUser();
            }
        }

        /// <summary>
        /// Scans the eight days ending one day before the stored server time: with a server time of
        /// the 10th at noon, records from the 2nd at noon to the 9th at noon are passed to the
        /// auto-punch helper.
        /// </summary>
        private void ProcessAutoPunches(Provider provider)
        {
            // What we want to do here is get the previous weeks punches and process the punch out for any employees that are left in that state.
            TimeSpan sevenDays = new TimeSpan(7, 0, 0, 0, 0);
            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0, 0);
            DateTime yesterday = ServerTime.Subtract(oneDay);
            DateTime lastWeek = yesterday.Subtract(sevenDays);

            foreach (TimeClockAttachmentRecord tcar in TimeClockAttachmentRecord.LoadForProviderByTimeRange(provider.ProviderId, lastWeek, yesterday))
            {
                TcHelper.HandleAutoPunchCreation(tcar, provider);
            }
        }

        /// <summary>
        /// Called by the settings engine when saving. Only the form's own information is stored,
        /// and ApplySavedSettings restores it from the same array.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo((Form)this, true, false);
            return settings;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo((Form)this);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TCtabControl = new System.Windows.Forms.TabControl();
            this.Currenttab = new System.Windows.Forms.TabPage();
            this.currentPunchControl1 = new CurrentPunchControl();
            this.Historytab = new System.Windows.Forms.TabPage();
            this.timeClockHistoryControl1 = new TimeClockHistoryControl();
            this.Reporttab = new System.Windows.Forms.TabPage();
            this.timeClockReportControl1 = new TimeClockReportControl();
            this.GridNotecontextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemDeleteNote = new System.Windows.Forms.MenuItem();
            this.GridTimecontextMenu = new System.Windows.Forms.ContextMenu();
            this.DeleteTimeMenu = new System.Windows.Forms.MenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OKBtn = new System.Windows.Forms.Button();
            this.TCtabControl.SuspendLayout();
            this.Currenttab.SuspendLayout();
            this.Historytab.SuspendLayout();
            this.Reporttab.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TCtabControl
            // 
            this.TCtabControl.Controls.Add(this.Currenttab);
            this.TCtabControl.Controls.Add(this.Historytab);
            this.TCtabControl.Controls.Add(this.Reporttab);
            this.TCtabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TCtabControl.Location = new System.Drawing.Point(11, 16);
            this.TCtabControl.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.TCtabControl.Name = "TCtabControl";
            this.TCtabControl.SelectedIndex = 0;
            this.TCtabControl.Size = new System.Drawing.Size(672, 469);
            this.TCtabControl.TabIndex = 0;
            this.TCtabControl.SelectedIndexChanged += new System.EventHandler(this.TCtabControl_SelectedIndexChanged);
            // 
            // Currenttab
            // 
            this.Currenttab.Controls.Add(this.currentPunchControl1);
            this.Currenttab.Location = new System.Drawing.Point(4, 22);
            this.Currenttab.Name = "Currenttab";
            this.Currenttab.Size = new System.Drawing.Size(664, 443);
            this.Currenttab.TabIndex = 0;
            this.Currenttab.Text = "Current";
            // 
            // currentPunchControl1
            // 
            this.currentPunchControl1.CurrentProvider = null;
            this.currentPunchControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.currentPunchControl1.Location = new System.Drawing.Point(0, 0);
            this.currentPunchControl1.Name = "currentPunchControl1";
            this.currentPunchControl1.Size = new System.Drawing.Size(664, 443);
            this.currentPunchControl1.TabIndex = 0;
            // 
            // Historytab
            // 
            this.Historytab.Controls.Add(this.timeClockHistoryControl1);
            this.Historytab.Location = new System.Drawing.Point(4, 22);
            this.Historytab.Name = "Historytab";
            this.Historytab.Size = new System.Drawing.Size(664, 443);
            this.Historytab.TabIndex = 1;
            this.Historytab.Text = "History";
            // 
            // timeClockHistoryControl1
            // 
            this.timeClockHistoryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeClockHistoryControl1.Location = new System.Drawing.Point(0, 0);
            this.timeClockHistoryControl1.Name = "timeClockHistoryControl1";
            this.timeClockHistoryControl1.Size = new System.Drawing.Size(664, 443);
            this.timeClockHistoryControl1.TabIndex = 1;
            // 
            // Reporttab
            // 
            this.Reporttab.Controls.Add(this.timeClockReportControl1);
            this.Reporttab.Location = new System.Drawing.Point(4, 22);
            this.Reporttab.Name = "Reporttab";
            this.Reporttab.Size = new System.Drawing.Size(664, 443);
            this.Reporttab.TabIndex = 2;
            this.Reporttab.Text = "Report";
            // 
            // timeClockReportControl1
            // 
            this.timeClockReportControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeClockReportControl1.Location = new System.Drawing.Point(0, 0);
            this.timeClockReportControl1.Name = "timeClockReportControl1";
            this.timeClockReportControl1.Size = new System.Drawing.Size(664, 443);
            this.timeClockReportControl1.TabIndex = 0;
            // 
            // GridNotecontextMenu
            // 
            this.GridNotecontextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemDeleteNote});
            // 
            // menuItemDeleteNote
            // 
            this.menuItemDeleteNote.Enabled = false;
            this.menuItemDeleteNote.Index = 0;
            this.menuItemDeleteNote.Text = "Delete Note";
            // 
            // GridTimecontextMenu
            // 
            this.GridTimecontextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.DeleteTimeMenu});
            // 
            // DeleteTimeMenu
            // 
            this.DeleteTimeMenu.Enabled = false;
            this.DeleteTimeMenu.Index = 0;
            this.DeleteTimeMenu.Text = "Delete Time";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.OKBtn, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.TCtabControl, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(694, 525);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKBtn.Location = new System.Drawing.Point(608, 491);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(75, 23);
            this.OKBtn.TabIndex = 1;
            this.OKBtn.Text = "Close";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // TimeClockDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(694, 525);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Icon = Properties.Resources.TimeClock;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(552, 440);
            this.Name = "TimeClockDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Time Clock - LName, FName MI";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TimeClockDialog_FormClosed);
            this.Load += new System.EventHandler(this.TimeClockDialog_Load);
            this.TCtabControl.ResumeLayout(false);
            this.Currenttab.ResumeLayout(false);
            this.Historytab.ResumeLayout(false);
            this.Reporttab.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
