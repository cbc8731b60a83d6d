/*
 * Shows one patient's prescriptions in a modal dialog. RxRecord rows and eRxMedicineRecord rows
 * are loaded through one database connection into a single list. Buttons open dialogs for new,
 * refill, view, delete, reports, setup, electronic prescribing and health history. The form is
 * opened through the static LaunchRxPatView, which shows patient alerts, checks the Prescriptions
 * right, shows the form modally and then asks the process main window to refresh its patient bar.
 * Whenever data may have changed, RefreshList clears and reloads the whole list; this also happens
 * on F5 and when the registered refresh message arrives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.Persist;
using Rallato.Controls.Welvavel;
using Rallato.Common;
using Rallato.Common.Security;
using Rallato.PORep.Rx;
using Rallato.SettingsEngine;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Rx.Properties;
using Rallato.Persist.Core;
using Rallato.Common.WinInvoke;
using HealthHistoryAlerts;

namespace Rallato.Rx
{
    public class RxPatView : Form, ISettingEngineAware
    {
        /// <summary>
        /// Windows gives back the same id for the same registered name to every process in the
        /// session. Any window that sends this id to the form's handle makes WndProc reload the
        /// list.
        /// </summary>
        internal static readonly uint _RALLATO_REFRESHERXMEDICATIONLIST_MSG = 
            Win32.RegisterWindowMessage(RegisteredMessageConstants.REFRESH_ERX_MEDICATIONLIST );

        /// <summary>
        /// Setting file name for the form layout. CloseBtn_Click saves under it and RxPatView_Load
        /// applies it, so both must use the same value.
        /// </summary>
        private const string fileName = "Prescription";

        private bool _fromHealthHistory;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private Rallato.Controls.Welvavel.WelvavelControl RxListView;
        private System.Windows.Forms.Button ePrescribeBtn;
        private System.Windows.Forms.Button NewBtn;
        private System.Windows.Forms.Button RefillBtn;
        private System.Windows.Forms.Button DeleteBtn;
        private System.Windows.Forms.Button ReportsBtn;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Button ViewBtn;
        private System.Windows.Forms.Button MedAlertBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label PatNameLbl;
        private Rallato.Controls.Welvavel.OLVColumn DrugNameCol;
        private Rallato.Controls.Welvavel.OLVColumn DateCol;
        private Rallato.Controls.Welvavel.OLVColumn PrescriberCol;
        private Rallato.Controls.Welvavel.OLVColumn EPrescribeRxCol;
        private Rallato.Controls.Welvavel.OLVColumn StandardRxCol;
        private System.Windows.Forms.Button PrescriptionSetupBtn;
        private System.Windows.Forms.CheckBox PreviewChkB;
        private Rallato.Controls.Welvavel.OLVColumn DescriptionCol;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button PIDSetupBtn;

        /// <summary>
        /// Setting this to true both hides and disables MedAlertBtn. Setting it to false later
        /// leaves the button as it was, so it is not shown again.
        /// </summary>
        public bool FromHealthHistory 
        {
            get { return _fromHealthHistory; }
            set
            {
                _fromHealthHistory = value;
                if (_fromHealthHistory)
                {
                    MedAlertBtn.Enabled = false;
                    MedAlertBtn.Visible = false;
                }
            }
        }
        public int PatId { get; set; }

        /// <summary>
        /// Private constructor: forms are created only by LaunchRxPatView. In the Canada region the
        /// electronic Rx button is hidden; in every other region the PID setup button is hidden.
        /// The list is filled here, before Load runs.
        /// </summary>
        private RxPatView(int patid)
        {
            PatId = patid;
            InitializeComponent();

            if (BussinessRegionGetter.BusinessRuleRegion == Common.EBusinessRuleRegion.Canada)
                ePrescribeBtn.Visible =  false;
            else
            {
                PIDSetupBtn.Visible = false;
            }
            // A double-click raises CellEditStarting. RxListView_CellEditStarting turns that into
            // opening the view dialog.
            RxListView.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
            if (FromHealthHistory) MedAlertBtn.Enabled = false;
            LoadListsFromDB();
        }

        // http://msdn.microsoft.com/en-us/library/windows/desktop/ms644927%28v=vs.85%29.aspx#application_defined_message
        protected override void WndProc(ref Message m) {
            // The refresh message is handled here and not passed on to base. Every other message
            // goes through default processing.
            if ( m.Msg == _RALLATO_REFRESHERXMEDICATIONLIST_MSG ) {
                RefreshList();
            } else {
                base.WndProc(ref m);
            }
        }

        public static int LaunchRxPatView(int patientId)
        {
            return LaunchRxPatView(patientId, false);
        }
        
        /// <summary>
        /// Patient alerts appear for any nonzero id, even if the rights check that follows fails.
        /// Returns 1 only when the user has the Prescriptions right and the dialog was shown;
        /// otherwise 0. The refresh command is sent only after the modal dialog has closed.
        /// </summary>
        public static int LaunchRxPatView(int patientId, bool fromHealthHistory)
        {
            int result = 0;
            if (patientId != 0)
            {
                PopupAlertForm.LaunchAlertDlg(patientId, HHALERTLOCATION.Prescriptions);
                LegacyFuncs.PopupPatientAlert(User32.GetActiveWindow(), patientId, EPatientAlertDisplayAreas.Rx);
            }
            if (Password.CheckRights(EPermission.Prescriptions))
            {
                Application.EnableVisualStyles();
                Common.Tracker.Tracker.TrackEvent("Open.Rx.Patient", Process.GetCurrentProcess().ProcessName);
                RxPatView frm = new RxPatView(patientId);
                frm.FromHealthHistory = fromHealthHistory;
                frm.ShowDialog();
                result = 1;

                // Ask the main window to refresh the patient bar
                var hWnd = Process.GetCurrentProcess().MainWindowHandle;

                // MainWindowHandle is zero when the process has no main window, so the refresh is
                // skipped in that case.
                if (hWnd != IntPtr.Zero)
                    Win32.SendMessage(hWnd, (uint)WindowsMessages.WM_COMMAND, (int)MenuConstants.ID_REFRESH_PTBAR, 0);
            }
            return result;
        }

        /// <summary>
        /// Appends rows and never clears, so any reload must clear the list first, as RefreshList
        /// does. Both queries share one connection, which is disposed when the using block ends.
        /// </summary>
        private void LoadListsFromDB()
        {
            using (var conn = new Manager().CreateConnection() as Rallato.Persist.Core.Connection)
            {
                var prescriptions = RxRecord.LoadPatientPrescriptions(PatId, conn);
                RxListView.AddObjects(prescriptions);
                var medicalPrescriptions = eRxMedicineRecord.LoadAllMedForPat(conn, PatId);
                RxListView.AddObjects(medicalPrescriptions);
            }
        }

        private void NewBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.PatientRxAdd))
            {
                PatPrescription.Launch(null, PatId, PatPrescription.DlgType.NewPatRx);
                RefreshList();
            }
        }

        /// <summary>
        /// Opens the edit dialog for the selected row and reloads the list only if that dialog
        /// returns OK.
        /// </summary>
        private void RefillBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.PatientRxAdd))
            {
                if (PatPrescription.Launch((RxRecord)RxListView.SelectedObject, PatId,
                        PatPrescription.DlgType.EditPatRx) == DialogResult.OK)
                {
                    RefreshList();
                }
            }
        }

        private void ViewBtn_Click(object sender, EventArgs e)
        {
            ViewRx();
        }

        /// <summary>
        /// Rows of type eRxMedicineRecord are skipped, so no dialog opens for them. After an OK,
        /// the previous index is selected again only if it still exists. Example: index 4 was
        /// selected and the reload returns 3 rows, so the selection is left empty.
        /// </summary>
        private void ViewRx() 
        {
            int index = RxListView.SelectedIndex;
            if (!(RxListView.SelectedObject is eRxMedicineRecord) && PatPrescription.Launch((RxRecord)RxListView.SelectedObject, PatId, PatPrescription.DlgType.ViewPatRx) == DialogResult.OK)
            {
                RefreshList();
                if (index >= 0 && index < RxListView.GetItemCount())
                    RxListView.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Acts only on an RxRecord row and only with the PatientRxDelete right, after the user
        /// confirms. The delete is recorded under the logged-in user id. The selection handler is
        /// called directly so the button states match the list after the reload.
        /// </summary>
        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            var selRx = RxListView.SelectedObject as RxRecord;
            if (selRx != null && Password.CheckRights(EPermission.PatientRxDelete))
            {
                if (MessageBox.Show("A prescription shouldn't be deleted if it has been given to the patient. If deleted the prescription information will be added to the audit file. Are you sure you want to delete this prescription?", 
                    "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (selRx.Delete(Password.GetLoggedUserId()))
                    {
                        RefreshList();
                        RxListView_SelectionChanged(sender, e);
                    }
                }
            }
        }

        private void ReportsBtn_Click(object sender, EventArgs e)
        {
            var dlg = new RxReports(PatId);
            dlg.ShowDialog();
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            // The layout is saved before the form closes. Because CloseBtn is the CancelButton,
            // pressing Esc also runs this handler. Closing with the window's title-bar button does
            // not.
            SettingsEngine.SettingsEngine.GenerateSettingFile(this, fileName, ESettingFileType.Layout, "");
            this.Close();
        }

        private void ePrescribeBtn_Click(object sender, EventArgs e)
        {
            if(RallatoLauncherFuncs.CallEPrescribe("-PR -C", PatId, -1, string.Empty) > 31)
            {
                RefreshList();
            }
        }

        /// <summary>
        /// A new Patient is loaded after the viewer closes, so the icon reflects any health history
        /// edits made there.
        /// </summary>
        private void MedAlertBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.HealthHistoryOpen))
            {
                MedAlertsViewer.Launch(PatId);
                // Reset medalert button because it may have changed.
                var pat = new Patient(PatId);
                SetMedAlertButton(pat);
                RxListView.Focus();
            }
        }

        private void RxPatView_Load(object sender, EventArgs e)
        {
            var pat = new Patient(PatId);

            // Set mediAlert button color
            SetMedAlertButton(pat);
            PatNameLbl.Text = pat.Name_FML;

            SettingsEngine.SettingsEngine.ApplySettingFile(this, fileName, ESettingFileType.Layout,""); 
        }

        /// <summary>
        /// Red when the patient has critical health history items, yellow when there are items but
        /// none critical. The plain alert image is used when there are no items or the patient is
        /// not valid.
        /// </summary>
        private void SetMedAlertButton(Patient pat)
        {
            // Set mediAlert button color
            if (pat.IsValid && pat.HasHealthHistoryItems)
            {
                if (pat.HasCriticalHealthHistoryItems)
                    MedAlertBtn.BackgroundImage = Resources.health_history_red;
                else
                    MedAlertBtn.BackgroundImage = Resources.health_history_yellow;
            }
            else
                MedAlertBtn.BackgroundImage = Resources.ALERT;
        }

        private void PreviewChkB_CheckedChanged(object sender, EventArgs e)
        {
            RxListView.ShowPreviewPanel = PreviewChkB.Checked;
           
        }

        private void PrescriptionSetupBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.RxSetup))
            {
                var dlg = new PrescriptionSetupDlg();
                dlg.ShowDialog();
            }

        }

        private void PIDSetupBtn_Click(object sender, EventArgs e)
        {
            if (Password.CheckRights(EPermission.RxSetup))
            {
                var canada = new CanadaIdSetupDlg(PatId);
                canada.ShowDialog();
            }
        }

        /// <summary>
        /// Every row object must implement IPrescriptionData, or this cast throws. Buttons are
        /// enabled only when a row is selected and its EPrescribeScript flag is false.
        /// </summary>
        private void RxListView_SelectionChanged(object sender, EventArgs e)
        {
            // can't delete(duh) or fill ERX RX's
            bool enable = RxListView.SelectedIndex > -1 && !((IPrescriptionData)RxListView.SelectedObject).EPrescribeScript;
            ViewBtn.Enabled = enable;
            RefillBtn.Enabled = enable;
            DeleteBtn.Enabled = enable;

            // view on any will be on if not Erx
            ViewBtn.Enabled = enable;
        }

        private void RxPatView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5) 
            {
                RefreshList();
            }
        }

        /// <summary>
        /// A full reload; the current selection is lost.
        /// </summary>
        private void RefreshList()
        {
            RxListView.ClearObjects();
            LoadListsFromDB();
        }

        /// <summary>
        /// In-place editing is always cancelled. A double-click instead behaves like the View
        /// button.
        /// </summary>
        private void RxListView_CellEditStarting(object sender, CellEditEventArgs e)
        {
            e.Cancel = true;
            ViewRx();
        }

        #region ISettingEngineAware Members

        /// <summary>
        /// Stores the form's own information through AddFormInfo. ApplySavedSettings puts it back
        /// when the setting file is applied in Load.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray theInfo = new SettingsArray();

            theInfo.AddFormInfo(this, true, false);

            return theInfo;
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);

        }

        #endregion

        /// <summary>
        /// Disposes the designer container (which holds the tooltip) before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Each column's AspectName must match a property name on the row objects. View, Refill and
        /// Delete start disabled until a selection is made, the preview checkbox starts hidden, and
        /// CloseBtn is set as the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RxPatView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.RxListView = new Rallato.Controls.Welvavel.WelvavelControl();
            this.StandardRxCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.EPrescribeRxCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.DateCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.DescriptionCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.DrugNameCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.PrescriberCol = new Rallato.Controls.Welvavel.OLVColumn();
            this.ePrescribeBtn = new System.Windows.Forms.Button();
            this.NewBtn = new System.Windows.Forms.Button();
            this.RefillBtn = new System.Windows.Forms.Button();
            this.DeleteBtn = new System.Windows.Forms.Button();
            this.ReportsBtn = new System.Windows.Forms.Button();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.ViewBtn = new System.Windows.Forms.Button();
            this.MedAlertBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.PatNameLbl = new System.Windows.Forms.Label();
            this.PrescriptionSetupBtn = new System.Windows.Forms.Button();
            this.PreviewChkB = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.PIDSetupBtn = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RxListView)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.RxListView);
            this.panel1.Location = new System.Drawing.Point(5, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(628, 245);
            this.panel1.TabIndex = 0;
            // 
            // RxListView
            // 
            this.RxListView.AllColumns.Add(this.StandardRxCol);
            this.RxListView.AllColumns.Add(this.EPrescribeRxCol);
            this.RxListView.AllColumns.Add(this.DateCol);
            this.RxListView.AllColumns.Add(this.DescriptionCol);
            this.RxListView.AllColumns.Add(this.DrugNameCol);
            this.RxListView.AllColumns.Add(this.PrescriberCol);
            this.RxListView.AlternateRowBackColor = System.Drawing.Color.FromArgb(238, 248, 249);
            this.RxListView.CellEditEnterChangesRows = true;
            this.RxListView.CheckBoxes = false;
            this.RxListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.StandardRxCol,
            this.EPrescribeRxCol,
            this.DateCol,
            this.DescriptionCol,
            this.DrugNameCol,
            this.PrescriberCol});
            this.RxListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RxListView.FullRowSelect = true;
            this.RxListView.GrandTotalTextDefault = null;
            this.RxListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
            this.RxListView.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.RxListView.HighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.RxListView.Location = new System.Drawing.Point(0, 0);
            this.RxListView.MultiRowSelect = false;
            this.RxListView.Name = "RxListView";
            this.RxListView.ShowGroups = false;
            this.RxListView.Size = new System.Drawing.Size(628, 245);
            this.RxListView.SubTotalTextDefault = null;
            this.RxListView.TabIndex = 0;
            this.RxListView.TileSize = new System.Drawing.Size(0, 0);
            this.RxListView.UnfocusedHighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.RxListView.UnfocusedHighlightForegroundColor = System.Drawing.SystemColors.HighlightText;
            this.RxListView.UseAlternatingBackColors = true;
            this.RxListView.View = System.Windows.Forms.View.Details;
            this.RxListView.CellEditStarting += new Rallato.Controls.Welvavel.CellEditEventHandler(this.RxListView_CellEditStarting);
            this.RxListView.SelectionChanged += new System.EventHandler(this.RxListView_SelectionChanged);
            // 
            // StandardRxCol
            // 
            this.StandardRxCol.AspectName = "NotStandardRx";
            this.StandardRxCol.AspectToStringFormat = "";
            this.StandardRxCol.CheckBoxes = true;
            this.StandardRxCol.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StandardRxCol.MaximumWidth = 40;
            this.StandardRxCol.MinimumWidth = 15;
            this.StandardRxCol.Text = "NS";
            this.StandardRxCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.StandardRxCol.ToolTipText = "Not a Standard Prescription";
            this.StandardRxCol.Width = 27;
            // 
            // EPrescribeRxCol
            // 
            this.EPrescribeRxCol.AspectName = "EPrescribeScript";
            this.EPrescribeRxCol.CheckBoxes = true;
            this.EPrescribeRxCol.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EPrescribeRxCol.MinimumWidth = 15;
            this.EPrescribeRxCol.Text = "eRx";
            this.EPrescribeRxCol.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.EPrescribeRxCol.ToolTipText = "Prescription Imported from Electronic Rx";
            this.EPrescribeRxCol.Width = 33;
            // 
            // DateCol
            // 
            this.DateCol.AspectName = "RxDate";
            this.DateCol.AspectToStringFormat = "{0:d}";
            this.DateCol.MinimumWidth = 3;
            this.DateCol.Text = "Date";
            this.DateCol.ToolTipText = "Last date prescribed";
            this.DateCol.Width = 100;
            // 
            // DescriptionCol
            // 
            this.DescriptionCol.AspectName = "Description";
            this.DescriptionCol.FillsFreeSpace = true;
            this.DescriptionCol.MinimumWidth = 3;
            this.DescriptionCol.Text = "Description";
            this.DescriptionCol.ToolTipText = "Description";
            this.DescriptionCol.Width = 202;
            // 
            // DrugNameCol
            // 
            this.DrugNameCol.AspectName = "DrugName";
            this.DrugNameCol.FillsFreeSpace = true;
            this.DrugNameCol.MinimumWidth = 3;
            this.DrugNameCol.Text = "Drug Name";
            this.DrugNameCol.ToolTipText = "Drug Name";
            this.DrugNameCol.Width = 202;
            // 
            // PrescriberCol
            // 
            this.PrescriberCol.AspectName = "ProviderId";
            this.PrescriberCol.MinimumWidth = 3;
            this.PrescriberCol.Text = "Prescriber";
            this.PrescriberCol.ToolTipText = "Prescriber";
            // 
            // ePrescribeBtn
            // 
            this.ePrescribeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ePrescribeBtn.Location = new System.Drawing.Point(303, 320);
            this.ePrescribeBtn.Name = "ePrescribeBtn";
            this.ePrescribeBtn.Size = new System.Drawing.Size(80, 23);
            this.ePrescribeBtn.TabIndex = 1;
            this.ePrescribeBtn.Text = "Electronic R&x";
            this.ePrescribeBtn.UseVisualStyleBackColor = true;
            this.ePrescribeBtn.Click += new System.EventHandler(this.ePrescribeBtn_Click);
            // 
            // NewBtn
            // 
            this.NewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.NewBtn.Location = new System.Drawing.Point(303, 291);
            this.NewBtn.Name = "NewBtn";
            this.NewBtn.Size = new System.Drawing.Size(80, 23);
            this.NewBtn.TabIndex = 2;
            this.NewBtn.Text = "&New";
            this.NewBtn.UseVisualStyleBackColor = true;
            this.NewBtn.Click += new System.EventHandler(this.NewBtn_Click);
            // 
            // RefillBtn
            // 
            this.RefillBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RefillBtn.Enabled = false;
            this.RefillBtn.Location = new System.Drawing.Point(386, 291);
            this.RefillBtn.Name = "RefillBtn";
            this.RefillBtn.Size = new System.Drawing.Size(80, 23);
            this.RefillBtn.TabIndex = 3;
            this.RefillBtn.Text = "R&efill";
            this.RefillBtn.UseVisualStyleBackColor = true;
            this.RefillBtn.Click += new System.EventHandler(this.RefillBtn_Click);
            // 
            // DeleteBtn
            // 
            this.DeleteBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DeleteBtn.Enabled = false;
            this.DeleteBtn.Location = new System.Drawing.Point(552, 291);
            this.DeleteBtn.Name = "DeleteBtn";
            this.DeleteBtn.Size = new System.Drawing.Size(80, 23);
            this.DeleteBtn.TabIndex = 4;
            this.DeleteBtn.Text = "&Delete";
            this.DeleteBtn.UseVisualStyleBackColor = true;
            this.DeleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // ReportsBtn
            // 
            this.ReportsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ReportsBtn.Location = new System.Drawing.Point(469, 320);
            this.ReportsBtn.Name = "ReportsBtn";
            this.ReportsBtn.Size = new System.Drawing.Size(80, 23);
            this.ReportsBtn.TabIndex = 5;
            this.ReportsBtn.Text = "&Reports";
            this.ReportsBtn.UseVisualStyleBackColor = true;
            this.ReportsBtn.Click += new System.EventHandler(this.ReportsBtn_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseBtn.Location = new System.Drawing.Point(552, 320);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(80, 23);
            this.CloseBtn.TabIndex = 6;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // ViewBtn
            // 
            this.ViewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewBtn.Enabled = false;
            this.ViewBtn.Location = new System.Drawing.Point(469, 291);
            this.ViewBtn.Name = "ViewBtn";
            this.ViewBtn.Size = new System.Drawing.Size(80, 23);
            this.ViewBtn.TabIndex = 7;
            this.ViewBtn.Text = "&View";
            this.ViewBtn.UseVisualStyleBackColor = true;
            this.ViewBtn.Click += new System.EventHandler(this.ViewBtn_Click);
            // 
            // MedAlertBtn
            // 
            this.MedAlertBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MedAlertBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MedAlertBtn.BackgroundImage")));
            this.MedAlertBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.MedAlertBtn.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.MedAlertBtn.FlatAppearance.BorderSize = 0;
            this.MedAlertBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.MedAlertBtn.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.MedAlertBtn.ImageIndex = 0;
            this.MedAlertBtn.Location = new System.Drawing.Point(606, 4);
            this.MedAlertBtn.Name = "MedAlertBtn";
            this.MedAlertBtn.Size = new System.Drawing.Size(24, 24);
            this.MedAlertBtn.TabIndex = 8;
            this.toolTip1.SetToolTip(this.MedAlertBtn, "Health History");
            this.MedAlertBtn.UseVisualStyleBackColor = true;
            this.MedAlertBtn.Click += new System.EventHandler(this.MedAlertBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Prescriptions for:";
            // 
            // PatNameLbl
            // 
            this.PatNameLbl.AutoSize = true;
            this.PatNameLbl.Location = new System.Drawing.Point(103, 15);
            this.PatNameLbl.Name = "PatNameLbl";
            this.PatNameLbl.Size = new System.Drawing.Size(0, 13);
            this.PatNameLbl.TabIndex = 10;
            // 
            // PrescriptionSetupBtn
            // 
            this.PrescriptionSetupBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PrescriptionSetupBtn.Location = new System.Drawing.Point(386, 320);
            this.PrescriptionSetupBtn.Name = "PrescriptionSetupBtn";
            this.PrescriptionSetupBtn.Size = new System.Drawing.Size(80, 23);
            this.PrescriptionSetupBtn.TabIndex = 12;
            this.PrescriptionSetupBtn.Text = "&Setup";
            this.PrescriptionSetupBtn.UseVisualStyleBackColor = true;
            this.PrescriptionSetupBtn.Click += new System.EventHandler(this.PrescriptionSetupBtn_Click);
            // 
            // PreviewChkB
            // 
            this.PreviewChkB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PreviewChkB.AutoSize = true;
            this.PreviewChkB.Location = new System.Drawing.Point(5, 290);
            this.PreviewChkB.Name = "PreviewChkB";
            this.PreviewChkB.Size = new System.Drawing.Size(110, 17);
            this.PreviewChkB.TabIndex = 13;
            this.PreviewChkB.Text = "Show Rx Preview";
            this.PreviewChkB.UseVisualStyleBackColor = true;
            this.PreviewChkB.Visible = false;
            this.PreviewChkB.CheckedChanged += new System.EventHandler(this.PreviewChkB_CheckedChanged);
            // 
            // PIDSetupBtn
            // 
            this.PIDSetupBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.PIDSetupBtn.Location = new System.Drawing.Point(124, 290);
            this.PIDSetupBtn.Name = "PIDSetupBtn";
            this.PIDSetupBtn.Size = new System.Drawing.Size(176, 23);
            this.PIDSetupBtn.TabIndex = 14;
            this.PIDSetupBtn.Text = "&Prescription Identification Setup";
            this.PIDSetupBtn.UseVisualStyleBackColor = true;
            this.PIDSetupBtn.Click += new System.EventHandler(this.PIDSetupBtn_Click);
            // 
            // RxPatView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CloseBtn;
            this.ClientSize = new System.Drawing.Size(635, 348);
            this.Controls.Add(this.PIDSetupBtn);
            this.Controls.Add(this.PreviewChkB);
            this.Controls.Add(this.PrescriptionSetupBtn);
            this.Controls.Add(this.PatNameLbl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MedAlertBtn);
            this.Controls.Add(this.ViewBtn);
            this.Controls.Add(this.CloseBtn);
            this.Controls.Add(this.ReportsBtn);
            this.Controls.Add(this.DeleteBtn);
            this.Controls.Add(this.RefillBtn);
            this.Controls.Add(this.NewBtn);
            this.Controls.Add(this.ePrescribeBtn);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(651, 386);
            this.Name = "RxPatView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Patient Prescriptions";
            this.Load += new System.EventHandler(this.RxPatView_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RxPatView_KeyUp);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.RxListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
