/*
 * Hosts the document center window, where documents attached to a patient, provider, or dental or
 * medical insurance carrier are listed in a tree beside a preview pane and a note box. One
 * DocumentFilter is the shared state: the tree control, the view control (through the filter's
 * Manager) and the unfiled capture device all use it, and its change event rewrites the caption,
 * toolbar and status bar. The starting entity comes from command-line switches, both at startup
 * and when another instance is launched. The Setup methods point the filter at that entity with
 * filter events suspended and the toolbar click handler detached. Tree selection changes then
 * drive the preview and the signing, edit and output toolbar states.
 */
using Pelnero.SingleInstance;
using Pelnero.Common.Helpers;

using Rallato.Common;
using Rallato.Common.Documents;
using Rallato.Common.Services.PelneroActivityServices;
using Rallato.Common.Services.WorkflowServices;
using Rallato.Common.WinInvoke;
using Rallato.Controls;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Pdf;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.Viewer;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.POAssist.Insurance;
using InsuranceCarrier = Rallato.POAssist.Insurance.InsuranceCarrier;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb.LogSupport;

using HealthHistoryAlerts;


using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Rallato.Common.FeatureFlag;
using DocumentExchange.Common.Perio;
using DocumentCenter.Reconcile;

namespace DocumentCenter
{
    public partial class DocCtrForm : System.Windows.Forms.Form, ISettingEngineAware
    {
        // Number of unfiled documents we don't auto-file with (meaning it would usually be a lot)
        private const int BIG_NUM_OF_UNFILED = 40;
        private System.ComponentModel.IContainer components;
        
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DocumentViewControl documentViewControl1;
        private DocumentTreeControl documentTreeControl1;
        private RichTextBox documentNoteBox;
        private ProgressBar documentIOprogressBar;
        private Label docIOProgressLabel;
        /// <summary>
        /// Created in the constructor with OnDocumentsAcquired as its completion callback, so a
        /// finished acquisition is reported back through that method.
        /// </summary>
        private DCAcqusitionManager _acquisitionManager;
        /// <summary>
        /// The single filter for this form: it holds the mode and default entity the tree shows,
        /// and its manager is handed to the view control so both work from the same object.
        /// </summary>
        private DocumentFilter _filter;
        /// <summary>
        /// Mirrors the last tree state applied by ApplyTreeViewStateSettings: true after ExpandAll,
        /// false after ColapseAll.
        /// </summary>
        private bool _treeViewToExpand = false;
        /// <summary>
        /// Type of the entity last chosen by Setup or SelectStartupEntity; it stays Provider until
        /// one of them sets it.
        /// </summary>
        private EAttachmentEntityType _elastType = EAttachmentEntityType.Provider;
        /// <summary>
        /// The three message ids below stay 0 until the constructor fetches them from
        /// RegisteredMessageConstants.
        /// </summary>
        private uint _patientPictureMessage = 0;
        private uint _patAlertMessage = 0;
        private uint _docCenterMessage = 0;
        private IntPtr _clipboardViewerNext = new System.IntPtr(0);
        /// <summary>
        /// Command-line switches read by GetEntityFromCommandLine. Each is matched
        /// case-insensitively as a prefix, with its value either joined to it or in the next
        /// argument; only the provider switch ends with a colon.
        /// </summary>
        private const string PATID_CMD_LINE_ARG_SWITCH = "/ID";
        private const string PROVID_CMD_LINE_ARG_SWITCH = "/PROV:";
        private const string DENT_INSCARRIERID_CMD_LINE_ARG_SWITCH = "/DENTINS";
        private const string MED_INSCARRIERID_CMD_LINE_ARG_SWITCH = "/MEDINS";
        private const string COLLAPSEPREVIEW_KEY = "CollapsePreview";
        private const string NOTEHEIGHT_KEY = "NTH";
        private const string SHOWPAGEPREVIEW_KEY = "SPPK";
        private const string SHOWEMPTYENTITIES = "SWIT";
        /// <summary>
        /// Small and large toggle image sets, filled from embedded resources in the constructor.
        /// </summary>
        private RallatoImageList _ImagesSmall = new RallatoImageList();
        private RallatoImageList _ImagesLarge = new RallatoImageList();

        /// <summary>
        /// True only while the filter is of patient type and in Default mode; any other type or
        /// mode gives false.
        /// </summary>
        public bool SinglePatientSelected
        {
            get 
            { 
                if (_filter.FilterType == EAttachmentEntityType.Patient && 
                        _filter.Mode == EFilterMode.Default)
                    return true;
                else
                    return false;
            
            }
        }

        /// <summary>
        /// Set to Provider when SelectStartupEntity picks a provider from the command line.
        /// </summary>
        private EAttachmentEntityType _ByOption = EAttachmentEntityType.Patient;
        #region Ctor and dtor

        /// <summary>
        /// Builds the filter and acquisition manager before InitializeComponent, then wires
        /// controls and events, which needs the designer controls to exist. The filter gets a new
        /// DocumentManager and patient type, and that same manager is later given to the view
        /// control.
        /// </summary>
        public DocCtrForm()
        {
            // Clears leftover temporary document files before this form starts working with
            // documents.
            Rallato.POAssist.Documents.DCTempFilesManager.Instance.CleanOldFiles();
            _filter = new DocumentFilter(new DocumentManager(), EAttachmentEntityType.Patient);
            _acquisitionManager = new DCAcqusitionManager(new DocumentsAcquired(OnDocumentsAcquired));
			// Lets the user pick several files at once from the file capture device.
			_acquisitionManager.FileCaptureDevice.AllowMultipleSelection = true;

            // Everything below touches designer-created controls, so it must follow this call.
            InitializeComponent();

            //
            // Load the window message that will be sent to us when the patient picture is clicked
            // in the patient picture extension.
            //
            _patientPictureMessage = RegisteredMessageConstants.GetPatientPictMessage();
            _patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();
            _docCenterMessage = RegisteredMessageConstants.GetDocCenterMessage();

            ResourceManager rm_small = new ResourceManager("DocumentCenter.ToggleImagesSmall", Assembly.GetExecutingAssembly());
            _ImagesSmall.Load( rm_small, Color.Silver );
            ResourceManager rm_large = new ResourceManager("DocumentCenter.ToggleImagesLarge", Assembly.GetExecutingAssembly());
            _ImagesLarge.Load( rm_large, Color.Silver );
            

            // From here on, any filter change updates the caption, toolbar and status bar through
            // OnFilterChanged.
            _filter.InfoChangedEvent += OnFilterChanged;
            // Static event: DCDocument raises it for page file IO, and this form shows the
            // reported progress in its label and bar.
            DCDocument.PageFileUpdateEvent += new DCDocument.PageFileUpdateEventHandler( DCDocument_PageFileUpdateEvent );

            // The tree shares the form's filter, so changing the filter's entity or mode changes
            // what the tree shows.
            documentTreeControl1.DocumentFilter = _filter;
            documentTreeControl1.SelectionChangedEvent += OnSelectionChanged;
            documentTreeControl1.SelectedAttachmentRefreshedEvent += this.DocumentTreeControl_SelectedItemRefreshedEvent;
            // Each deleted item posts the document center message, as a successful acquisition
            // does.
            documentTreeControl1.ItemDeletedEvent += delegate
            {
                PostDocCenterMessage();
            };

            // Single-instance hooks: a second launch is redirected into this window through
            // Enforcer_NextInstanceStarted, and an activation request reapplies the tree state.
            InstanceEnforcer.Enforcer.NextInstanceStarted += Enforcer_NextInstanceStarted;
            InstanceEnforcer.Enforcer.ModuleActivationRequest += OnActivationRequest;
            
            
            // Only a TreeState change is acted on; see DCSettingsManager_DCSettingsChangedEvent.
            DCSettingsManager.DCSettingsChangedEvent += DCSettingsManager_DCSettingsChangedEvent;

            // The view control and the unfiled capture device get the same manager and filter as
            // the tree, so all three work from the same objects.
            documentViewControl1.Manager = _filter.Manager;
            _acquisitionManager.UnfiledCaptureDevice.Filter = _filter;

            // Outside the USA business region, the medical insurance view and the automatic claim
            // attachment settings are hidden, and the dental insurance view is relabeled as plain
            // insurance. The tool keys must match the designer's keys exactly, spelling included.
            if (BussinessRegionGetter.BusinessRuleRegion != EBusinessRuleRegion.USA)
            {
                ultraToolbarsManager1.Tools["By Medical Insurance"].SharedProps.ShowInCustomizer = false;
                ultraToolbarsManager1.Tools["By Medical Insurance"].SharedProps.Visible = false;
                ultraToolbarsManager1.Tools["By Dental Insurance..."].SharedProps.Caption = "By &Insurance...";
                ultraToolbarsManager1.Tools["Automantic Claim Attachment Settings..."].SharedProps.ShowInCustomizer = false;
                ultraToolbarsManager1.Tools["Automantic Claim Attachment Settings..."].SharedProps.Visible = false;
            }

            ToolStripPendoHelper.InitToolbarManager(ultraToolbarsManager1);
        }

        void OnActivationRequest(object sender, EventArgs e)
        {
            // Invoke runs the tree update on the form's UI thread and waits for it, so the tree
            // controls are only touched from that thread.
            Invoke(new MethodInvoker(() =>
            {
                ApplyTreeViewStateSettings();
            }));
        }

        void DCSettingsManager_DCSettingsChangedEvent(EDCSettingChangedItem changedItem)
        {
            // Other setting changes are ignored by this form.
            if (changedItem == EDCSettingChangedItem.TreeState)
            {
                ApplyTreeViewStateSettings();
            }
        }


        private void ApplyTreeViewStateSettings()
        {
            // Close collapses every node; any other ETreeState expands them all, so only Close
            // keeps the tree folded.
            if (DCSettingsManager.TreeState == ETreeState.Close)
            {
                documentTreeControl1.ColapseAll();
                _treeViewToExpand = false;
            }
            else
            {
                documentTreeControl1.ExpandAll();
                _treeViewToExpand = true;
            }
        }
        #endregion

        #region Document acquition
        // this is part of the acquisition contract and it is triggered when the acquire finishes
        private void OnDocumentsAcquired(string deviceName, List<CapturedDocument> acquiredDocuments)
        {
            // The target is the tree's active entity, or failing that the filter's default entity,
            // but the fallback applies only in Default mode.
            IDocumentAttachmentEntity entity = documentTreeControl1.ActiveEntity;

            if (entity == null && _filter.Mode == EFilterMode.Default)
                entity = _filter.DefaultEntity;
            
            // With no valid target the documents are still created, without an entity, and the
            // result is not checked, so no selection, refresh or message follows.
            if (entity == null || !entity.IsValid)
                _acquisitionManager.CreateNewDocuments(deviceName, acquiredDocuments, null, _filter.Manager);
            else
            {
                EDocumentAcquisitionResult result = _acquisitionManager.CreateNewDocuments(deviceName, acquiredDocuments, entity, _filter.Manager);
                // On success the newest attachment is selected, the legacy toolbar refreshed and
                // the document center message posted; a user cancel is silent and any other result
                // shows an error box.
                if (result == EDocumentAcquisitionResult.Success)
                {
                    documentTreeControl1.SelectAttachment(_acquisitionManager.MostRecentAttachment);
                    LegacyFuncs.RefreshLegacyToolbar(EPelneroModule.DocumentCenter);
                    PostDocCenterMessage();
                }
                else if (result != EDocumentAcquisitionResult.UserCanceled)
                    MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Document IO progress

        /// <summary>
        /// Shows the label and bar on the first report, then hides both once percentDone is exactly
        /// 100; a run whose last report is, say, 95 leaves them visible until a later report
        /// reaches 100.
        /// </summary>
        private void DCDocument_PageFileUpdateEvent( string operationDescription, int percentDone )
        {
            docIOProgressLabel.Text = operationDescription;

            if ( docIOProgressLabel.Visible == false )
            {
                docIOProgressLabel.Visible = true;
				documentIOprogressBar.Visible = true;
				// Refresh paints the label right away rather than waiting for the next paint
				// message.
				docIOProgressLabel.Refresh();
            }

            // percentDone goes straight into Value, so it must lie within the bar's Minimum and
            // Maximum or ProgressBar throws ArgumentOutOfRangeException.
            documentIOprogressBar.Value = percentDone;

            if ( percentDone == 100 )
            {
                docIOProgressLabel.Visible = false;
				documentIOprogressBar.Visible = false;
            }

        }

        #endregion

        /***********************************************************************
                 Main Toolbar  buttons
        ***********************************************************************/

        
        #region setup

        public void Setup(InsuranceCarrier insCarrier)
        {
            // A null or invalid carrier falls back to the provider view and returns, so the code
            // below only runs for a valid carrier.
            if (insCarrier == null || !insCarrier.IsValid)
            {
                ClickByEntity(false, EAttachmentEntityType.Provider, "By Provider");
                return;
            }
		    if (insCarrier.IsValid)
		    {
                // Filter events stay off while mode and default entity are set; an exception is
                // caught and logged, so ResumeEvents below still runs.
                _filter.SuspendEvents();
                try
                {
                    _filter.Mode = EFilterMode.Default;
                    _filter.DefaultEntity = insCarrier;
                    // Detaching ToolClick lets the code set a button's Checked state without
                    // running ToolbarManager_ToolClick; it is reattached afterwards.
                    ultraToolbarsManager1.ToolClick -= ToolbarManager_ToolClick;

                    // Only dental and medical carriers check a view button and set _elastType; any
                    // other carrier type leaves both as they were.
                    if (insCarrier is DentalCarrier)
                    {
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Dental Insurance..."]).Checked = true;
                        _elastType = EAttachmentEntityType.DentalCarrier;
                    }
                    else if (insCarrier is MedicalCarrier)
                    {
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Medical Insurance"]).Checked = true;
                        _elastType = EAttachmentEntityType.MedicalCarrier;
                    }

                    ultraToolbarsManager1.ToolClick += ToolbarManager_ToolClick;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred attempting change to Insurance Carrier: " + ex.Message);
                }

                _filter.ResumeEvents();

		    }
            else
            {
                MessageBox.Show("Insurance Carrier not found!", "Pelnero Document Center",
					MessageBoxButtons.OK, MessageBoxIcon.Error);

                ClickByEntity(true, EAttachmentEntityType.DentalCarrier, "By Dental Insurance...");
            }
        }

        public void Setup(Patient patient)
        {
            // Same fallback as the carrier Setup: without a valid patient the provider view is
            // shown and nothing else runs.
            if (patient == null || !patient.IsValid)
            {
                ClickByEntity(false, EAttachmentEntityType.Provider, "By Provider");
                return;
            }

            if (patient != null && patient.IsValid )
            {
                _filter.SuspendEvents();
                try
                {
                    bool patientFound = false;
                    _filter.Mode = EFilterMode.Default;
                    if (patient != null && patient.IsValid )
                    {
                        // The default entity becomes the patient, and the legacy DDE patient, the
                        // health history alert dialog and the patient alert popup are all driven
                        // by its PatientId.
                        _filter.DefaultEntity = patient;
                        patientFound = true;
                        LegacyFuncs.UpdateDdePatient(this, patient.PatientId, patient.Name_LFM);
                        PopupAlertForm.LaunchAlertDlg(((Patient)_filter.DefaultEntity).PatientId, HHALERTLOCATION.DocumentCenter);
                        LegacyFuncs.PopupPatientAlert(Handle, ((Patient)_filter.DefaultEntity).PatientId,
						                              EPatientAlertDisplayAreas.DocumentCenter);
                    }
                    // Detached so that checking the view button below does not run
                    // ToolbarManager_ToolClick.
                    ultraToolbarsManager1.ToolClick -= ToolbarManager_ToolClick;

                    // patientFound is true whenever this line is reached, since the block above
                    // ran for the valid patient, so By Patient... is the button checked.
                    if (patientFound)
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Patient..."]).Checked = true;
                    else
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Provider"]).Checked = true;

                    ultraToolbarsManager1.ToolClick += ToolbarManager_ToolClick;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred attempting change patient : " + ex.Message);
                }

                _filter.ResumeEvents();
            }
            else
            {
                MessageBox.Show("Patient not found!", "Pelnero Document Center",
					MessageBoxButtons.OK, MessageBoxIcon.Error);

                ClickByEntity(true, EAttachmentEntityType.Patient, "By Patient...");
            }

            // Reached only for a valid patient, because of the early return above.
            _elastType = EAttachmentEntityType.Patient;
            SetPatientRelatedMenuIcons(_filter.DefaultEntity as Patient);
            
        }

        /// <summary>
        /// Runs when another instance is launched: its arguments are applied to this window only if
        /// no modal form is open over it.
        /// </summary>
        private void Enforcer_NextInstanceStarted(NextInstanceStartedEventArgs e)
        {
            // GetLastActivePopup returns this window's most recent popup or the window itself; if
            // that handle is not a .NET control, nothing is done.
            IntPtr active = User32.GetLastActivePopup(this.Handle);
            if (active != IntPtr.Zero)
            {
                Control activeControl = Control.FromHandle(active);
                if (activeControl != null)
                {
                    // Ensure there isn't a Modal form open
                    bool modal = false;
                    // Walks from the active control up through its parents, stopping at the first
                    // Form shown modally.
                    while (activeControl != null)
                    {
                        if (activeControl is Form && (activeControl as Form).Modal)
                        {
                            modal = true;
                            break;
                        }
                        else
                            activeControl = activeControl.Parent;
                    }

                    if (!modal)
                    {
                        // '-r' is added so that, when '-o' is also given, SelectStartupEntity
                        // refreshes the filter before selecting the attachment.
                        // forceEntityCreation is false, so arguments that name no entity keep the
                        // current view.
                        List<string> args = new List<string>(e.args);
                        if (!args.Contains("-r"))
                            args.Add("-r");
                        this.SelectStartupEntity(args.ToArray(), false);
                        this.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Scans arguments from last to first, and the first switch found ends the scan whether or
        /// not its value parses. For {"/ID", "42"}, index 1 matches nothing and index 0 equals the
        /// switch, so 42 is read from the next argument and Patient(42) is built; "/ID42" alone
        /// gives the same id from the text after the switch. An id of 0, an invalid entity or a
        /// parse error leaves null.
        /// </summary>
        private IDocumentAttachmentEntity GetEntityFromCommandLine(string[] args)
        {
            IDocumentAttachmentEntity entity = null;
            int i = args.Length;
            while (i-- > 0)
            {
                string arg = args[i].Trim();
                if (String.Compare(PATID_CMD_LINE_ARG_SWITCH, 0, arg, 0, PATID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        int patId;
                        if (arg.Length == PATID_CMD_LINE_ARG_SWITCH.Length && i + 1 <= args.Length)
                        {
                            patId = Convert.ToInt32(args[i + 1]);
                        }
                        else
                        {
                            patId = Convert.ToInt32(arg.Substring(PATID_CMD_LINE_ARG_SWITCH.Length));
                        }
                        if (patId != 0)
                        {
                            // A Patient whose IsValid is false is dropped, so an unknown id gives
                            // null rather than an empty patient.
                            entity = new Patient(patId);
                            if (entity != null && !(entity as Patient).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }
                    break;
                }
                // Provider ids are strings, uppercased before the lookup in the cached users, so
                // "/PROV:ab12" searches for "AB12"; an empty value gives no entity.
                if (String.Compare(PROVID_CMD_LINE_ARG_SWITCH, 0, arg, 0, PROVID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        string provID;
                        if (arg.Length == PROVID_CMD_LINE_ARG_SWITCH.Length && i + 1 <= args.Length)
                        {
                            provID = args[i + 1];
                        }
                        else
                        {
                            provID = arg.Substring(PROVID_CMD_LINE_ARG_SWITCH.Length);
                        }
                        if (provID.Length != 0)
                        {
                            entity = RallatoSysCache.Users.FindById(provID.ToUpper());
                            if (entity != null && !(entity as Provider).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }
                    break;
                }
                // The dental and medical carrier switches differ only in the class built from the
                // number.
                if (String.Compare(DENT_INSCARRIERID_CMD_LINE_ARG_SWITCH, 0, arg, 0, DENT_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        int carrID;
                        if (arg.Length == DENT_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length && i + 1 <= args.Length)
                        {
                            carrID = Convert.ToInt32(args[i + 1]);
                        }
                        else
                        {
                            carrID = Convert.ToInt32(arg.Substring(DENT_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length));
                        }
                        if (carrID != 0)
                        {
                            entity = new DentalCarrier(carrID);
                            if (entity != null && !(entity as DentalCarrier).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }
                    break;
                }
                if (String.Compare(MED_INSCARRIERID_CMD_LINE_ARG_SWITCH, 0, arg, 0, MED_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        int carrID;
                        if (arg.Length == MED_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length && i + 1 <= args.Length)
                        {
                            carrID = Convert.ToInt32(args[i + 1]);
                        }
                        else
                        {
                            carrID = Convert.ToInt32(arg.Substring(MED_INSCARRIERID_CMD_LINE_ARG_SWITCH.Length));
                        }
                        if (carrID != 0)
                        {
                            entity = new MedicalCarrier(carrID);
                            if (entity != null && !(entity as MedicalCarrier).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }
                    break;
                }
            }
            return entity;
        }

        /// <summary>
        /// Turns the arguments into the view to show: a patient or carrier goes through the
        /// matching Setup, a provider is set up here, and with no entity the provider view is
        /// forced only when forceEntityCreation is true. The tree expansion setting is reapplied in
        /// every case.
        /// </summary>
        private void SelectStartupEntity(string[] args, bool forceEntityCreation)
        {
            IDocumentAttachmentEntity entity = this.GetEntityFromCommandLine(args);
            if (entity is Patient)
            {
                Setup(entity as Patient);
            }
            else if (entity is Provider)
            {
                // Filter events are off in this branch, so the caption and status bar are written
                // here directly, as OnFilterChanged would write them.
                _filter.SuspendEvents();
                try
                {
                    EnableFamily(false);
                    KeepChecked("By Provider");
                    _ByOption = EAttachmentEntityType.Provider;
                    _elastType = EAttachmentEntityType.Provider;
                    _filter.DefaultEntity = entity;

                    ((StateButtonTool)ultraToolbarsManager1.Tools["View Single Unit"]).Checked = true;

                    // Document Center List... is enabled only when the tree has at least one node.
                    bool accessible = (documentTreeControl1.NodeCount > 0);

                    ((ButtonTool)ultraToolbarsManager1.Tools["Document Center List..."]).SharedProps.Enabled = accessible;

                    this.Text = "Pelnero Document Center - " + _filter.FilterDescription;

                    ultraStatusBar1.Text = GetStatusString();

                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error selecting a startup entity " + ex.Message);
                }

                _filter.ResumeEvents();
            }
            else if (entity is InsuranceCarrier)
            {
                Setup(entity as InsuranceCarrier);
            }
            else
            {
                if (forceEntityCreation)
                {
                    ClickByEntity(false, EAttachmentEntityType.Provider, "By Provider");
                }
            }
            ApplyTreeViewStateSettings();

            // '-o' asks to reselect an attachment once the filter is set. For {"-o", "-c", "P7",
            // "-a", "3"} the parent key is "P7" and the grid position 3; without "-c" the key is
            // empty, "-c" as the last argument gives a null key, and a missing or non-numeric "-a"
            // value gives position 0.
            if (args.Contains("-o"))
            {
                if (args.Contains("-r"))
                {
                    _filter.Refresh();
                }
                // This has do be done after the filter is fully set with all the correct settings
                int indexC = args.ToList().IndexOf("-c");
                string attachmentParentInfKeyStr = indexC >= 0 ? args.ElementAtOrDefault(indexC + 1) : string.Empty;

                int indexA = args.ToList().IndexOf("-a");
                int.TryParse(indexA >= 0 ? args.ElementAtOrDefault(indexA + 1) : "0", out int posInGrid); 

                documentTreeControl1.SelectLastAttachment(attachmentParentInfKeyStr, posInGrid);
            }
        }

        #endregion

        #region Event handlers
        // Catch attachment change event while using rallato document control, which is the problem addressed by PT 102623.
        // This event will be tiggered whenever an attachment has been changed, which is usually
        // a result of user's action, like dragging a photoshop to the root folder.
        private void OnFilterChanged(object changedObject, POAEventArgs e)
        {
            // Filter events are suspended during the update, and since errors are only logged,
            // ResumeEvents always runs afterwards.
            _filter.SuspendEvents();

            try
            {
                // recreate the caption
                this.Text = "Pelnero Document Center - " + _filter.FilterDescription;

                EnableToolbarItems();
                ultraStatusBar1.Text = GetStatusString();
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was a error applying filter changes " + ex.Message);
            }

            _filter.ResumeEvents();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // A single selection enables edit actions (except for e-consent attachments) and
            // per-document signing; no selection or several selections disable them. Output and
            // Document(s)... only need at least one selection.
            List<DCDocumentAttachment> attachments = documentTreeControl1.SelectedDocumentAttachments;
            DCDocumentAttachment attachment = null;
            if (attachments.Count > 0)
                attachment = attachments[0];

            ((StateButtonTool)ultraToolbarsManager1.Tools["Modify Image"]).Checked = false;

            // Show the selected document in the preview panel
            HookupDocumentToPreviewPanel(attachments);

            // Signature icons are set from the one selected attachment, or cleared with null for
            // any other count.
            if (attachments.Count == 1)
            {
                ResetSignatureIcons(attachment);
                if (attachment is EConsentAttachment)
                {
                    EnableEditMenu(false);
                }
                else
                {
                    EnableEditMenu(true);
                }
            }
            else
            {
                ResetSignatureIcons(null);
                EnableEditMenu(false);
            }

            // With no selection or several, the sign button is reset to its sign caption and
            // disabled.
            if (attachments.Count == 1)
            {
                UpdateSignatureState(attachment);
            }
            else
            {
                ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "&Sign Document...";
                if (attachments.Count == 1)
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = attachment.CanBeSigned;
                else
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = false;
            }

            EnableModify();

            if (attachments.Count > 0)
            {
                EnableOutputButtons(true);
                ((ButtonTool)ultraToolbarsManager1.Tools["Document(s)..."]).SharedProps.Enabled = true;
            }
            else
            {
                EnableOutputButtons(false);
                ((ButtonTool)ultraToolbarsManager1.Tools["Document(s)..."]).SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Switches the sign button between sign and view modes. View mode applies when the
        /// attachment is signed, cannot be signed, or its entity's AttachmentKey.CompareTo of the
        /// tree root's key returns 1; there e-consent attachments stay disabled and others are
        /// enabled only if the document is locked. In sign mode CanBeSigned is already true, so the
        /// button ends up enabled.
        /// </summary>
        private void UpdateSignatureState(DCDocumentAttachment selectedAttachment)
        {
            IDocumentAttachmentEntity rootEntity = documentTreeControl1.GetRootEntityFromAttachment(selectedAttachment);

            if (selectedAttachment.IsSigned || !selectedAttachment.CanBeSigned ||
                selectedAttachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 1)
            {
                ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "View &Signatures...";

                if (selectedAttachment is EConsentAttachment)
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = false;
                else
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = selectedAttachment.Document.IsLocked;
            }
            else
            {
                ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "&Sign Document...";
                if (selectedAttachment.CanBeSigned)
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = true;
                else
                    ((ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Runs when the selected attachment is reloaded: the preview and signature state are
        /// rebuilt, but the edit menu and output buttons keep what the last selection change set.
        /// </summary>
        private void DocumentTreeControl_SelectedItemRefreshedEvent(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> attachments = documentTreeControl1.SelectedDocumentAttachments;
            HookupDocumentToPreviewPanel(attachments);
            if (attachments.Count == 1)
            {
                ResetSignatureIcons(attachments[0]);
                this.UpdateSignatureState(attachments[0]);
            }
            EnableModify();
        }


        /// <summary>
        /// This is the method that actually causes a refresh of the display in the docuemnt preview window.  
        /// It is essential that we never use any other mechanism (like directly modifying the document control's
        /// LayoutData collection, since this method is the single source of control.  See bug 38573
        /// </summary>
        /// <param name="selectedAttachments"></param>
        private void HookupDocumentToPreviewPanel(List<DCDocumentAttachment> selectedAttachments)
        {
            // The preview only loads when its panel is showing and exactly one attachment is
            // selected; otherwise it is cleared, so a collapsed preview holds no document. The
            // note panel opens only when the note has text.
            if (splitContainer1.Panel2Collapsed == false && selectedAttachments.Count == 1)
            {
                DCDocumentAttachment attachment = selectedAttachments[0];
                documentViewControl1.Document = new DocumentWithUIWrapper(attachment);
                documentNoteBox.Text = attachment.Document.Note;
                splitContainer2.Panel2Collapsed = (documentNoteBox.Text.Length == 0);
                
            }
            else
            {
                // Clear the document display
                documentViewControl1.Document = null;
                documentNoteBox.Text = string.Empty;
                splitContainer2.Panel2Collapsed = true;                
            }
            
        }
        #endregion
    }
}
