/*
 * Hosts a case outline under a locked one-row toolbar holding a patient-select button, a caption
 * label and a combo of the current patient's treatment cases. Setting Patient, or the patient's
 * own info-changed event, routes a new or changed patient through NewPatient, which hands the
 * patient to the outline control and clears its player items. AddItemsToCaseDetailSelectionBox
 * fills the combo from the patient's cases and matches the selection to CurrentCase.
 * CaseDetails_ToolValueChanged saves the outgoing case and pushes the chosen one into the outline
 * control and main form. Separate helpers add procedure topics to a player list, save a chart
 * bitmap to a data folder and append insurance benefit figures to an XML document.
 */
using Pelnero.Common.Helpers;
using Rallato.Chart.Engine2D;
using Rallato.Chart.Engine3D;
using Rallato.Common.Insurance;
using Rallato.Common.TxPresenter;
using Rallato.Controls.Presenter.Properties;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep;
using Rallato.PORep.PatientEd;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using InsEstimator;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using SettingsEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Rallato.Controls.Presenter
{
    /// <summary>
    /// User control whose current case lives in the embedded CaseOutlineControl, while the patient
    /// and the standalone player list are held here.
    /// </summary>
    public class CasePresentationControl : UserControl
    {
        #region events
        /// <summary>
        /// Raised by SelectPatientClickEvent when the toolbar's SelectPatient tool is clicked, with
        /// a new pe_args; nothing is raised when no handler is attached.
        /// </summary>
        public event SelectPatientClicked SelectPatientClickedEvent;
        #endregion

        #region properties
        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public PresenterMainForm MainForm
        {
            get { return _mainForm; }
            // The outline control is created in InitializeComponent, so it exists by the time this
            // setter can run, and both end up sharing one main form.
            set
            {
                _mainForm = value;
                _caseOutlineControl.MainForm = value;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public PlayerItemArray PlayerItems
        {
            get { return _playerItemArray; }
            // Only replaces the reference; nothing is reloaded. This list is separate from
            // CaseOutlineControl.PlayerItems and must be set before AddProcedureTopicsToPlayerList
            // runs.
            set 
            {
                if (_playerItemArray != value)
                {
                    _playerItemArray = value;
                }
            }
        }

        /// <summary>
        /// Write-only; shows or hides this control's toolbar and the outline control's bar
        /// together.
        /// </summary>
        public bool UltraBarVisible
        {
            set
            {
                _ultraToolbarsManager.Visible = value;
                _caseOutlineControl.UltraBarVisible = value;
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public CaseOutlineControl CaseOutlineControl
        {
            get { return _caseOutlineControl; }
            set { _caseOutlineControl = value; }
        }
        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public TxCase CurrentCase
        {
            // The current case is stored only in the outline control; this control keeps no copy.
            get { return (CaseOutlineControl == null) ? null : CaseOutlineControl.CurrentCase;}
            set
            {
                if (CaseOutlineControl != null)
                    CaseOutlineControl.CurrentCase = value;
                // Runs even without an outline control, in which case CurrentCase reads back null
                // and the loop can match only an item whose Tag is null.
                SetDefaultCase();
            }
        }

        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Patient Patient
        {
            get { return _selectedPatient; }
            set
            {
                // Setting null unsubscribes from the old patient so its info changes stop reaching
                // OnPatientInfoChanged.
                if (value == null)
                {
                    if (_selectedPatient != null)
                        _selectedPatient.InfoChangedEvent -= OnPatientInfoChanged;
                    _selectedPatient = value;
                }
                else if (_selectedPatient == null)
                {
                    // Because _selectedPatient starts as a new Patient, this branch is reached
                    // only after Patient has been set to null first.
                    value.InfoChangedEvent += OnPatientInfoChanged;
                    _selectedPatient = value;
                    if (_selectedPatient.IsValid)
                        NewPatient();
                }
                else
                {
                    // Replacing one patient with another leaves event subscriptions as they are;
                    // reloading runs only when the new patient IsValid.
                    _selectedPatient = value;
                    if (_selectedPatient.IsValid)
                        ChangePatient();
                }
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Selects the combo item whose Tag is the same object as CurrentCase, compared by
        /// reference since Tag is typed object. It stops at the first match and leaves the
        /// selection unchanged when nothing matches.
        /// </summary>
        private void SetDefaultCase()
        {
            foreach (ValueListItem item in ((ComboBoxTool)
                        _ultraToolbarsManager.Tools["CaseDetailsCombo"]).ValueList.ValueListItems)
            {
                if (item.Tag == CurrentCase)
                {
                    ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).SelectedItem = item;
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Handles the selected patient's info-changed event. A profile change only refreshes the
        /// reference, newPatient and changePatient both end in NewPatient, and any other reason is
        /// ignored.
        /// </summary>
        private void OnPatientInfoChanged(object changedObject, POAEventArgs e)
        {
            switch (e.Reason)
            {
                case EInfoChangedReason.profile:
                    _selectedPatient = (Patient)changedObject;
                    break;
                case EInfoChangedReason.newPatient:
                    _selectedPatient = (Patient)changedObject;
                    NewPatient();
                    break;
                case EInfoChangedReason.changePatient:
                    _selectedPatient = (Patient)changedObject;
                    ChangePatient();
                    break;
            }
        }
        #endregion
        #region private
        /// <summary>
        /// Delegates so that a changed patient is reloaded exactly as a new one is.
        /// </summary>
        private void ChangePatient()
        {
            NewPatient();
        }
        #endregion

        #region attributes
        /// <summary>
        /// Starts as an empty Patient rather than null, so members that dereference it work before
        /// Patient is ever assigned.
        /// </summary>
        private Patient _selectedPatient = new Patient();
        private RallatoImageList _images = new RallatoImageList();
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _ultraToolbarsManager;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CasePresentationControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CasePresentationControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CasePresentationControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CasePresentationControl_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.Panel _casePresentationControl_Fill_Panel;
        /// <summary>
        /// Backing field for PlayerItems; AddProcedureTopicsToPlayerList edits it in place.
        /// </summary>
        private PlayerItemArray _playerItemArray;
        private CaseOutlineControl _caseOutlineControl;
        /// <summary>
        /// Filled lazily by FlashDataFolder and kept for the life of the control.
        /// </summary>
        private string _DataFolder;
        /// <summary>
        /// Fixed at construction; it is passed to the outline control's constructor and checked in
        /// NewPatient.
        /// </summary>
        private bool _isLaunchShowMode;
        #endregion

        #region main form
        PresenterMainForm _mainForm;
        #endregion

        /// <summary>
        /// The flag is stored before InitializeComponent because that method passes it to the
        /// CaseOutlineControl constructor. The combo handler is attached only afterwards, once the
        /// tool exists in the manager's Tools collection.
        /// </summary>
        public CasePresentationControl(bool isLaunchShowMode = false)
        {
            _isLaunchShowMode = isLaunchShowMode;
            InitializeComponent();

            ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ToolValueChanged += CaseDetails_ToolValueChanged;
        }

        /// <summary>
        /// The toolbars manager is created with this components container, so disposing the
        /// container disposes it too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Designer setup. Each tool appears twice, once as an instance on the toolbar and once as
        /// a shared tool in the manager's Tools collection; the rest of the class looks up the
        /// shared ones by the keys "CaseDetailsCombo" and "Case:". Docking, floating, hiding and
        /// customization are all switched off, and the combo starts with an empty value list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            UltraToolbar ultraToolbar1 = new UltraToolbar("toolbarManager");
            ButtonTool buttonTool1 = new ButtonTool("SelectPatient");
            LabelTool labelTool1 = new LabelTool("Case:");
            ComboBoxTool comboBoxTool1 = new ComboBoxTool("CaseDetailsCombo");
            ButtonTool buttonTool2 = new ButtonTool("SelectPatient");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CasePresentationControl));
            LabelTool labelTool2 = new LabelTool("Case:");
            ComboBoxTool comboBoxTool2 = new ComboBoxTool("CaseDetailsCombo");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ValueList valueList1 = new ValueList(0);
            this._ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CasePresentationControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CasePresentationControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CasePresentationControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._casePresentationControl_Fill_Panel = new System.Windows.Forms.Panel();
            this._caseOutlineControl = new CaseOutlineControl(this._isLaunchShowMode);
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager)).BeginInit();
            this._casePresentationControl_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ultraToolbarsManager
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this._ultraToolbarsManager.Appearance = appearance1;
            this._ultraToolbarsManager.DesignerFlags = 1;
            this._ultraToolbarsManager.DockWithinContainer = this;
            this._ultraToolbarsManager.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this._ultraToolbarsManager.LockToolbars = true;
            this._ultraToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this._ultraToolbarsManager.ShowFullMenusDelay = 500;
            this._ultraToolbarsManager.ShowQuickCustomizeButton = false;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            comboBoxTool1.InstanceProps.Width = 180;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            labelTool1,
            comboBoxTool1});
            ultraToolbar1.Text = "toolbarManager";
            this._ultraToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this._ultraToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance2.Image = ((object)(resources.GetObject("appearance1.Image")));
            buttonTool2.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool2.SharedProps.Caption = "Select Patient";
            labelTool2.SharedProps.Caption = "Case:";
            labelTool2.SharedProps.Width = 10;
            appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            appearance3.ImageAlpha = Infragistics.Win.Alpha.Transparent;
            comboBoxTool2.SharedProps.AppearancesSmall.Appearance = appearance3;
            comboBoxTool2.ValueList = valueList1;
            this._ultraToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            labelTool2,
            comboBoxTool2});
            this._ultraToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // _CasePresentationControl_Toolbars_Dock_Area_Left
            // 
            this._CasePresentationControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CasePresentationControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CasePresentationControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CasePresentationControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CasePresentationControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 76);
            this._CasePresentationControl_Toolbars_Dock_Area_Left.Name = "_CasePresentationControl_Toolbars_Dock_Area_Left";
            this._CasePresentationControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 588);
            this._CasePresentationControl_Toolbars_Dock_Area_Left.ToolbarsManager = this._ultraToolbarsManager;
            // 
            // _CasePresentationControl_Toolbars_Dock_Area_Right
            // 
            this._CasePresentationControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CasePresentationControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CasePresentationControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CasePresentationControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CasePresentationControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(376, 76);
            this._CasePresentationControl_Toolbars_Dock_Area_Right.Name = "_CasePresentationControl_Toolbars_Dock_Area_Right";
            this._CasePresentationControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 588);
            this._CasePresentationControl_Toolbars_Dock_Area_Right.ToolbarsManager = this._ultraToolbarsManager;
            // 
            // _CasePresentationControl_Toolbars_Dock_Area_Top
            // 
            this._CasePresentationControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CasePresentationControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CasePresentationControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CasePresentationControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CasePresentationControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CasePresentationControl_Toolbars_Dock_Area_Top.Name = "_CasePresentationControl_Toolbars_Dock_Area_Top";
            this._CasePresentationControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(376, 76);
            this._CasePresentationControl_Toolbars_Dock_Area_Top.ToolbarsManager = this._ultraToolbarsManager;
            // 
            // _CasePresentationControl_Toolbars_Dock_Area_Bottom
            // 
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 664);
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.Name = "_CasePresentationControl_Toolbars_Dock_Area_Bottom";
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(376, 0);
            this._CasePresentationControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._ultraToolbarsManager;
            // 
            // _casePresentationControl_Fill_Panel
            // 
            this._casePresentationControl_Fill_Panel.Controls.Add(this._caseOutlineControl);
            this._casePresentationControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this._casePresentationControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._casePresentationControl_Fill_Panel.Location = new System.Drawing.Point(0, 76);
            this._casePresentationControl_Fill_Panel.Name = "CasePresentationControl_Fill_Panel";
            this._casePresentationControl_Fill_Panel.Size = new System.Drawing.Size(376, 588);
            this._casePresentationControl_Fill_Panel.TabIndex = 0;
            // 
            // caseOutlineControl2
            // 
            this._caseOutlineControl.ControlFlavor = EControlFlavor.TxPlanner;
            this._caseOutlineControl.CurrentCase = null;
            this._caseOutlineControl.DisplayPatEdTopics = true;
            this._caseOutlineControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._caseOutlineControl.Location = new System.Drawing.Point(0, 0);
            this._caseOutlineControl.Name = "caseOutlineControl2";
            this._caseOutlineControl.Size = new System.Drawing.Size(376, 588);
            this._caseOutlineControl.TabIndex = 23;
            // 
            // CasePresentationControl
            // 
            this.Controls.Add(this._casePresentationControl_Fill_Panel);
            this.Controls.Add(this._CasePresentationControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CasePresentationControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CasePresentationControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CasePresentationControl_Toolbars_Dock_Area_Bottom);
            this.Name = "CasePresentationControl";
            this.Size = new System.Drawing.Size(376, 664);
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager)).EndInit();
            this._casePresentationControl_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

            ToolStripPendoHelper.InitToolbarManager(_ultraToolbarsManager);
        }
        #endregion
        #region Events

        /// <summary>
        /// Wraps raising SelectPatientClickedEvent so the toolbar handler can call it.
        /// </summary>
        private void SelectPatientClickEvent(object sender, EventArgs e)
        {
            if (SelectPatientClickedEvent != null)
            {
                SelectPatientClickedEvent(this, new pe_args());
            }
        }

        /// <summary>
        /// Highlights the picture box under the pointer; the sender must be an UltraPictureBox,
        /// because the as cast yields null otherwise and the next line would throw.
        /// </summary>
        private void PictureBoxMouseOver(object sender, EventArgs e)
        {
            UltraPictureBox pb = sender as UltraPictureBox;
            pb.BackColor = System.Drawing.Color.Khaki;
            pb.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
        }

        /// <summary>
        /// Restores the picture box to its light blue background and default border.
        /// </summary>
        private void PictureBoxMouseLeave(object sender, EventArgs e)
        {
            UltraPictureBox pb = sender as UltraPictureBox;
            pb.BackColor = System.Drawing.Color.FromArgb(173, 203, 239);
            pb.BorderStyle = Infragistics.Win.UIElementBorderStyle.Default;
        }

        /// <summary>
        /// Dispatches toolbar clicks by tool key; keys not listed fall through and do nothing.
        /// </summary>
        private void ultraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            string key = e.Tool.Key;
            switch (key)
            {
                // The combo is refilled right after the event's handlers return, so whatever
                // patient they selected is the one whose cases get listed.
                case "SelectPatient": // button to launch select patient screen
                    SelectPatientClickEvent(sender, e);
                    AddItemsToCaseDetailSelectionBox();
                    return;
                case "MoreInformation": // button to launch more information screen
                case "MedicalAlert": // button to launch medical alert screen
                    // Stays 0 on the MedicalAlert path, so the Select below can only run after
                    // MoreInformation.
                    int patientId = 0;
                    if (key == "MoreInformation")
                    {
                        patientId = MoreInformationForm.Launch(_selectedPatient.PatientId, true, true);
                    }
                    else
                    {
                        // The patient is reloaded only when the alert setup reports true.
                        if (LegacyFuncs.SetupPatientAlert(this.Handle, _selectedPatient.PatientId))
                            _selectedPatient.Refresh();
                    }
                    // A positive id returned by the information form switches the patient to that
                    // id; zero or a negative value leaves the selection alone.
                    if (patientId > 0)
                        _selectedPatient.Select(patientId);
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the case combo from the patient's cases. Each item's value is the CaseId and
        /// its text is Description, two spaces, then "[Status: short date]"; a case described
        /// "Phase 1" with status text "Proposed" shows as "Phase 1  [Proposed: " plus its short
        /// date and "]". With no cases the outline falls back to the "Standard Outline" theme
        /// instead. The optional flag controls whether the outline's first item is made active at
        /// the end.
        /// </summary>
        public void AddItemsToCaseDetailSelectionBox(bool needSelectFirstItem = true)
        {
            ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ValueList.ValueListItems.Clear();
            if (_selectedPatient.Progress.TreatmentCases.AllCases.Count > 0)
            {
                foreach (TxCase txCase in _selectedPatient.Progress.TreatmentCases.AllCases)
                {
                    ValueListItem item = ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ValueList.ValueListItems.Add(txCase.CaseId,
                        txCase.Description + "  [" + txCase.Status.StringValue() + ": " + txCase.CreateDate.ToShortDateString() + "]");
                    item.Tag = txCase;
                    // Reference match against the case held by the outline control. The
                    // value-changed handler is detached around this block so that selecting the
                    // item does not save and reload the case, and it is reattached after the try,
                    // which also runs when the try throws.
                    if (item.Tag == this.CurrentCase)
                    {
                        ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ToolValueChanged -= CaseDetails_ToolValueChanged;
                        try
                        {
                            ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).SelectedItem = item;
                            ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).SharedProps.Caption = item.DisplayText;
                            ((LabelTool)_ultraToolbarsManager.Tools["Case:"]).SharedProps.ToolTipText = item.DisplayText;
                            if (item != null)
                            {
                                // Assigning through the CurrentCase setter also runs
                                // SetDefaultCase over the items added so far.
                                this.CurrentCase = (TxCase)item.Tag;
                                this.CaseOutlineControl.CurrentCase = CurrentCase;
                                // MainForm must already be set; if it is not, the exception is
                                // caught below and only logged.
                                MainForm.ShowEmptyWindow();
                            }

                        }
                        catch (Exception exp)
                        {
                            // Errors here are only written to the console; the rest of the list is
                            // still built.
                            System.Console.WriteLine("Error setting selection" + exp.Message);
                        }
                        ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ToolValueChanged += CaseDetails_ToolValueChanged;
                    }
                }
                // Rebuilt once after every case item has been added, not once per item.
                this.CaseOutlineControl.RecreatePlayerList();
            }
            else
            {
                // The setter's SetDefaultCase sees the list already cleared at the top of this
                // method, so it selects nothing.
                CurrentCase = null;
                ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).ValueList.ValueListItems.Clear();
                this.CaseOutlineControl.GetPresenterItemsFromTheme(true, "Standard Outline");
            }
            // The outline's first item is activated on both paths unless the caller passes false.
            if (needSelectFirstItem)
                this.CaseOutlineControl.SetFirstItemOnListActive(false);
        }

        /// <summary>
        /// Runs when the user picks a different case. CurrentCase still reads the outgoing case
        /// here because the outline control is only updated further down, so that case is saved
        /// first; a CaseId of 0 skips the save.
        /// </summary>
        private void CaseDetails_ToolValueChanged(object sender, ToolEventArgs e)
        {
            if (CurrentCase != null && CurrentCase.CaseId != 0)
                CurrentCase.DbUpdate();
            ValueListItem item = (ValueListItem)((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).SelectedItem;
            if (item != null)
            {
                // Every combo item gets its TxCase in Tag in AddItemsToCaseDetailSelectionBox, so
                // this cast holds for items built there.
                TxCase txCase = (TxCase)item.Tag;
                CaseOutlineControl.CurrentCase = txCase;
                // The toolbar caption and window title follow the new case only when it is
                // non-null; the player list is refreshed either way.
                if (txCase != null)
                {
                    ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).SharedProps.Caption = ((ComboBoxTool)_ultraToolbarsManager.Tools["CaseDetailsCombo"]).Text;
                    MainForm.ShowEmptyWindow();
                    MainForm.Text = MainForm.GetTitleString();
                }
                this.CaseOutlineControl.RefreshPlayerList();
            }
            else
            {
                // No selection leaves both this control and the outline control without a current
                // case.
                this.CurrentCase = null;
                this.CaseOutlineControl.CurrentCase = null;
            }
        }
        #endregion
        #region these methods are for Launch 2
        /// <summary>
        /// Does nothing for a patient that is not IsValid, which is also why both Patient setter
        /// branches check IsValid before calling it.
        /// </summary>
        public void NewPatient()
        {
            if (_selectedPatient.IsValid)
            {
                CaseOutlineControl.SetSelectedPatient(_selectedPatient);
                // Snapshots are deleted only outside launch-show mode, and MainForm must be set
                // for that call.
                if (_isLaunchShowMode == false)
                    MainForm.DeleteSnapshots();
                // Clears the outline control's player list, not the PlayerItems list held by this
                // control.
                CaseOutlineControl.PlayerItems.Clear();
            }
        }

        /// <summary>
        /// Replaces the case-outline topic items in PlayerItems with the patient-education topics
        /// linked to the current case's filtered procedures. CurrentCase and PlayerItems must both
        /// be set. Topics are gathered first and de-duplicated with ArrayList.Contains, which
        /// relies on PETopicRecord's Equals.
        /// </summary>
        public void AddProcedureTopicsToPlayerList()
        {
            ArrayList topics = new ArrayList();

            foreach(ProcedureContainer container in CurrentCase.FilteredProcedures)
            {
                foreach (PELinkRecord rec in PELinkRecord.LoadAllByProc(container.ProcedureCodeId))
                {
                    PETopicRecord topic = new PETopicRecord(rec.TopicId);
                    if ((topic != null) && (topics.Contains(topic) == false))
                        topics.Add(topic);
                }

            }
            // first we need to clear out any existing Topics in the Player
            ArrayList removeItems = new ArrayList();
            // Each topic item lowers the VisiblePosition of the items from index VisiblePosition
            // onward. With positions 0, 1, 2, 3 and a topic at index 1, the indices 1 to 3 go down
            // by one, giving 0, 0, 1, 2; removing the topic leaves 0, 1, 2.
            foreach (PlayerItem item in PlayerItems)
            {
                if (item.PlayerItemOrigin == EPlayerItemOrigin.CaseOutline &&
                    item.PlayerItemType == EPlayerItemType.Topic  )
                {
                    // re-order the list by anything over this one
                    for(int x = item.VisiblePosition; x < PlayerItems.Count;x++)
                        ((PlayerItem)PlayerItems[x]).VisiblePosition--;
                    
                    removeItems.Add(item);
                }
            }
            // Removal happens in a second loop because removing from PlayerItems while enumerating
            // it would break the first loop.
            foreach (PlayerItem item in removeItems)
            {
                PlayerItems.Remove(item);
            }
            // New topics are numbered from the count of remaining items, so they follow everything
            // left after the removal.
            int playerPosition = (PlayerItems != null ) ? PlayerItems.Count : 0;

            // now add the Procedure Topics
            foreach (PETopicRecord topic in topics)
            {
                // Each topic becomes a Topic item of CaseOutline origin, so a later call to this
                // method recognizes it and removes it again.
                PlayerItem new_item = new PlayerItem();
                new_item.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
                new_item.Description = topic.Title;
                new_item.VisiblePosition = playerPosition;
                new_item.PlayerItemType = EPlayerItemType.Topic;
                new_item.TopicID = topic.TopicId;
                PlayerItems.Add(new_item);

                // The Launch 2 player can only handle a limited number of
                // external images and topics together.
                if (PlayerItems.Count == 35)
                {
                    // disable the add button so the last topic added is 
                    // the final one allowed.
                    MainForm.EnableAddMenuItemsInAllPanels(false);
                    // The loop stops once the list reaches exactly 35 items, and any topics still
                    // unprocessed are not added; playerPosition is not advanced for the item that
                    // hit the cap.
                    break;
                }
                playerPosition++;
            }
        }

        /// <summary>
        /// Renders the 2D chart of the selected patient's progress items, with the treatment plan
        /// shown, into a 1024 by 768 bitmap. The bitmap is saved as a JPEG named with the patient
        /// id and "Chart.JPG", so patient 42 gives "42Chart.JPG" in FlashDataFolder. Any exception
        /// is reported in a message box instead of being thrown.
        /// </summary>
        public void GetChartImage()
        {
            // get a bitmap of the Chart
            try
            {
                Rallato2DTeethControl _teethControl = new Rallato2DTeethControl();
                int width = 1024;
                int height = 768;
                Bitmap bitmap = new Bitmap(width, height);
                // Get a filer
                ProgressFilter prog_filter = new ProgressFilter(_selectedPatient.Progress.Items);
                // show imaning and treatment
                prog_filter.ViewTreatementPlan = true;

                // The filter is reset to the default charting state after its mouth is handed to
                // the control and before rendering.
                _teethControl.Mouth = prog_filter.MouthFilter;
                
                prog_filter.SetToDefaultChartingState();
                _teethControl.ToBitmap(bitmap);
                // save it to home folder
                bitmap.Save(FlashDataFolder + _selectedPatient.PatientId + "Chart.JPG", ImageFormat.Jpeg);
            }
            catch (Exception exc_2) 
            {
                // The full exception text, stack trace included, is shown to the user.
                String str = exc_2.ToString();
                String caption = "error";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(str, caption, buttons, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Appends a "treatmentplan" element under the document's existing root, so xmlDoc must
        /// already have a DocumentElement. Both carrier names are always written. Then, for each of
        /// primary and secondary insurance that the estimator reports, eight figures are written
        /// for the subscriber (Pat prefix) and eight for the family (Fam prefix).
        /// </summary>
        public void GetInsuranceBenefitsDetails(XmlDocument xmlDoc)
        {
            XmlElement root = xmlDoc.CreateElement("treatmentplan");
            xmlDoc.DocumentElement.AppendChild(root);

            // get insurance carrier info
            InsCarrierRecord carrier = new InsCarrierRecord(Patient.PrimInsured.CarrierId);
            // Written whether or not the estimator later reports primary insurance.
            XmlElement carrier1Elm = xmlDoc.CreateElement("InsuranceCompany1");
            XmlText carrier1Text = xmlDoc.CreateTextNode(carrier.CompanyName);
            root.AppendChild(carrier1Elm);
            carrier1Elm.AppendChild(carrier1Text);
            // The secondary carrier record is built from SecInsured's carrier id even when the
            // patient has no secondary insurance.
            carrier = new InsCarrierRecord(Patient.SecInsured.CarrierId);
            XmlElement carrier2Elm = xmlDoc.CreateElement("InsuranceCompany2");
            XmlText carrier2Text = xmlDoc.CreateTextNode(carrier.CompanyName);
            root.AppendChild(carrier2Elm);
            carrier2Elm.AppendChild(carrier2Text);

            // create InsuranceEstimator obj
            IInsuranceEstimator estor = new InsEstimator.EstimateHelper(Patient.PatientId, 0, GuesEnums.GuestimateOptions.Default);

            // create format obj
            NumberFormatInfo format = (new CultureInfo("en-US", false)).NumberFormat;

            // get benefit info
            if (estor.HasPrimaryInsurance())
            {
                // primary subscriber
                IInsuranceBenefits pRec = estor.GetInsuranceBenefits(this.Patient.PatientId, EInsurancePosition.Primary, false);
                // The third GetInsuranceBenefits argument is false here for the subscriber's own
                // figures; the family block passes true.
                XmlElement benEx1Elm = xmlDoc.CreateElement("PatPriBenExpL");
                XmlText benEx1Text = xmlDoc.CreateTextNode(Rallato.Shared.Nondb.DateUtilities.DateToString(pRec.BenefitsExpire));
                root.AppendChild(benEx1Elm);
                benEx1Elm.AppendChild(benEx1Text);

                XmlElement annual1Elm = xmlDoc.CreateElement("PatPriAnnualBenL");
                // Annual benefits use currency format, so 1500 becomes "$1,500.00" in en-US.
                XmlText annual1Text = xmlDoc.CreateTextNode(pRec.AnnualPlanBenefitsRequirement.ToString(@"C", format));
                root.AppendChild(annual1Elm);
                annual1Elm.AppendChild(annual1Text);

                XmlElement paidBen1Elm = xmlDoc.CreateElement("PatPriPaidBenYTDL");
                // Amounts are rounded to two places and written with the invariant culture,
                // without a currency symbol. Math.Round rounds halves to even, so 0.125 becomes
                // "0.12".
                XmlText paidBen1Text = xmlDoc.CreateTextNode(Math.Round(pRec.EstPaidBenefitsYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(paidBen1Elm);
                paidBen1Elm.AppendChild(paidBen1Text);

                XmlElement pendIns1Elm = xmlDoc.CreateElement("PatPriPendInsEstYTDL");
                XmlText pendIns1Text = xmlDoc.CreateTextNode(Math.Round(pRec.PendingInsEstYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(pendIns1Elm);
                pendIns1Elm.AppendChild(pendIns1Text);

                XmlElement estBen1Elm = xmlDoc.CreateElement("PatPriEstBenYTDL");
                XmlText estBen1Text = xmlDoc.CreateTextNode(Math.Round(pRec.EstBenefitsRemainingYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(estBen1Elm);
                estBen1Elm.AppendChild(estBen1Text);

                XmlElement stdL1Elm = xmlDoc.CreateElement("PatPriStandardL");
                // The three deductible elements differ only in the EDeductibleType passed:
                // Standard, Preventive and Other.
                XmlText stdL1Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Standard), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(stdL1Elm);
                stdL1Elm.AppendChild(stdL1Text);

                XmlElement preventL1Elm = xmlDoc.CreateElement("PatPriPreventiveL");
                XmlText preventL1Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Preventive), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(preventL1Elm);
                preventL1Elm.AppendChild(preventL1Text);

                XmlElement otherL1Elm = xmlDoc.CreateElement("PatPriOtherL");
                XmlText otherL1Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Other), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(otherL1Elm);
                otherL1Elm.AppendChild(otherL1Text);

                // primary family
                pRec = estor.GetInsuranceBenefits(this.Patient.PatientId, EInsurancePosition.Primary, true);
                // Same eight figures as above, recomputed for the family and named with the Fam
                // prefix.
                XmlElement benEx1L2Elm = xmlDoc.CreateElement("FamPriBenExpL");
                XmlText benEx1L2Text = xmlDoc.CreateTextNode(Rallato.Shared.Nondb.DateUtilities.DateToString(pRec.BenefitsExpire));
                root.AppendChild(benEx1L2Elm);
                benEx1L2Elm.AppendChild(benEx1L2Text);

                XmlElement annual1L2Elm = xmlDoc.CreateElement("FamPriAnnualBenL");
                XmlText annual1L2Text = xmlDoc.CreateTextNode(pRec.AnnualPlanBenefitsRequirement.ToString(@"C", format));
                root.AppendChild(annual1L2Elm);
                annual1L2Elm.AppendChild(annual1L2Text);

                XmlElement paidBen1L2Elm = xmlDoc.CreateElement("FamPriPaidBenYTDL");
                XmlText paidBen1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.EstPaidBenefitsYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(paidBen1L2Elm);
                paidBen1L2Elm.AppendChild(paidBen1L2Text);

                XmlElement pendIns1L2Elm = xmlDoc.CreateElement("FamPriPendInsEstYTDL");
                XmlText pendIns1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.PendingInsEstYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(pendIns1L2Elm);
                pendIns1L2Elm.AppendChild(pendIns1L2Text);

                XmlElement estBen1L2Elm = xmlDoc.CreateElement("FamPriEstBenYTDL");
                XmlText estBen1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.EstBenefitsRemainingYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(estBen1L2Elm);
                estBen1L2Elm.AppendChild(estBen1L2Text);

                XmlElement stdL1L2Elm = xmlDoc.CreateElement("FamPriStandardL");
                XmlText stdL1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Standard), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(stdL1L2Elm);
                stdL1L2Elm.AppendChild(stdL1L2Text);

                XmlElement preventL1L2Elm = xmlDoc.CreateElement("FamPriPreventiveL");
                XmlText preventL1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Preventive), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(preventL1L2Elm);
                preventL1L2Elm.AppendChild(preventL1L2Text);

                XmlElement otherL1L2Elm = xmlDoc.CreateElement("FamPriOtherL");
                XmlText otherL1L2Text = xmlDoc.CreateTextNode(Math.Round(pRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Other), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(otherL1L2Elm);
                otherL1L2Elm.AppendChild(otherL1L2Text);
            }
            // Checked separately from primary, so secondary figures are written even when there is
            // no primary insurance.
            if (estor.HasSecondaryInsurance())
            {
                // secondary subscriber
                IInsuranceBenefits sRec = estor.GetInsuranceBenefits(this.Patient.PatientId, EInsurancePosition.Secondary, false);
                // Mirrors the primary block, with Sec in place of Pri in every element name.
                XmlElement benEx2Elm = xmlDoc.CreateElement("PatSecBenExpL");
                XmlText benEx2Text = xmlDoc.CreateTextNode(Rallato.Shared.Nondb.DateUtilities.DateToString(sRec.BenefitsExpire));
                root.AppendChild(benEx2Elm);
                benEx2Elm.AppendChild(benEx2Text);

                XmlElement annual2Elm = xmlDoc.CreateElement("PatSecAnnualBenL");
                XmlText annual2Text = xmlDoc.CreateTextNode(sRec.AnnualPlanBenefitsRequirement.ToString(@"C", format));
                root.AppendChild(annual2Elm);
                annual2Elm.AppendChild(annual2Text);

                XmlElement paidBen2Elm = xmlDoc.CreateElement("PatSecPaidBenYTDL");
                XmlText paidBen2Text = xmlDoc.CreateTextNode(Math.Round(sRec.EstPaidBenefitsYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(paidBen2Elm);
                paidBen2Elm.AppendChild(paidBen2Text);

                XmlElement pendIns2Elm = xmlDoc.CreateElement("PatSecPendInsEstYTDL");
                XmlText pendIns2Text = xmlDoc.CreateTextNode(Math.Round(sRec.PendingInsEstYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(pendIns2Elm);
                pendIns2Elm.AppendChild(pendIns2Text);

                XmlElement estBen2Elm = xmlDoc.CreateElement("PatSecEstBenYTDL");
                XmlText estBen2Text = xmlDoc.CreateTextNode(Math.Round(sRec.EstBenefitsRemainingYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(estBen2Elm);
                estBen2Elm.AppendChild(estBen2Text);

                XmlElement stdL2Elm = xmlDoc.CreateElement("PatSecStandardL");
                XmlText stdL2Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Standard), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(stdL2Elm);
                stdL2Elm.AppendChild(stdL2Text);

                XmlElement preventL2Elm = xmlDoc.CreateElement("PatSecPreventiveL");
                XmlText preventL2Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Preventive), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(preventL2Elm);
                preventL2Elm.AppendChild(preventL2Text);

                XmlElement otherL2Elm = xmlDoc.CreateElement("PatSecOtherL");
                XmlText otherL2Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Other), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(otherL2Elm);
                otherL2Elm.AppendChild(otherL2Text);

                // secondary family
                sRec = estor.GetInsuranceBenefits(this.Patient.PatientId, EInsurancePosition.Secondary, true);
                // Family figures for the secondary insurance, named with the FamSec prefix.
                XmlElement benEx1L3Elm = xmlDoc.CreateElement("FamSecBenExpL");
                XmlText benEx2L3Text = xmlDoc.CreateTextNode(Rallato.Shared.Nondb.DateUtilities.DateToString(sRec.BenefitsExpire));
                root.AppendChild(benEx1L3Elm);
                benEx1L3Elm.AppendChild(benEx2L3Text);

                XmlElement annual1L3Elm = xmlDoc.CreateElement("FamSecAnnualBenL");
                XmlText annual1L3Text = xmlDoc.CreateTextNode(sRec.AnnualPlanBenefitsRequirement.ToString(@"C", format));
                root.AppendChild(annual1L3Elm);
                annual1L3Elm.AppendChild(annual1L3Text);

                XmlElement paidBen1L3Elm = xmlDoc.CreateElement("FamSecPaidBenYTDL");
                XmlText paidBen1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.EstPaidBenefitsYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(paidBen1L3Elm);
                paidBen1L3Elm.AppendChild(paidBen1L3Text);

                XmlElement pendIns1L3Elm = xmlDoc.CreateElement("FamSecPendInsEstYTDL");
                XmlText pendIns1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.PendingInsEstYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(pendIns1L3Elm);
                pendIns1L3Elm.AppendChild(pendIns1L3Text);

                XmlElement estBen1L3Elm = xmlDoc.CreateElement("FamSecEstBenYTDL");
                XmlText estBen1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.EstBenefitsRemainingYTD, 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(estBen1L3Elm);
                estBen1L3Elm.AppendChild(estBen1L3Text);

                XmlElement stdL1L3Elm = xmlDoc.CreateElement("FamSecStandardL");
                XmlText stdL1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Standard), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(stdL1L3Elm);
                stdL1L3Elm.AppendChild(stdL1L3Text);

                XmlElement preventL1L3Elm = xmlDoc.CreateElement("FamSecPreventiveL");
                XmlText preventL1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Preventive), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(preventL1L3Elm);
                preventL1L3Elm.AppendChild(preventL1L3Text);

                XmlElement otherL1L3Elm = xmlDoc.CreateElement("FamSecOtherL");
                XmlText otherL1L3Text = xmlDoc.CreateTextNode(Math.Round(sRec.GetDeductibleOwedYTD(Rallato.Common.Claims.EDeductibleType.Other), 2).ToString(NumberFormatInfo.InvariantInfo));
                root.AppendChild(otherL1L3Elm);
                otherL1L3Elm.AppendChild(otherL1L3Text);
            }

        }
        #endregion
       
        #region properties
        /// <summary>
        /// Lazily builds the data folder as the database path plus "pated\" and creates it when
        /// missing. Unauthorized or I/O failures show a message and return an empty string, while
        /// any other failure is only logged and the path is returned anyway. Because _DataFolder is
        /// assigned before the creation attempt, later calls return the stored path without
        /// checking or creating the directory again.
        /// </summary>
        string FlashDataFolder
        {
            get
            {
                if (_DataFolder == null)
                {
                    _DataFolder = RegFuncs.GetDatabasePath() + @"pated\";
                    if (!Directory.Exists(_DataFolder))
                        try
                        {
                            Directory.CreateDirectory(_DataFolder);
                        }
                        catch (UnauthorizedAccessException exc)
                        {
                            System.Console.WriteLine("Error" + exc.Message);
                            MessageBox.Show(@"Not authorized to create the directory " + _DataFolder + ".");
                            return String.Empty;
                        }
                        catch (IOException exc)
                        {
                            System.Console.WriteLine("Error" + exc.Message);
                            MessageBox.Show(exc.Message);
                            return String.Empty;
                        }
                        catch
                        {
                            System.Console.WriteLine("Error in Flash Presenter folder");
                        }
                }
                return _DataFolder;
            }
        }
        #endregion
    }
}
