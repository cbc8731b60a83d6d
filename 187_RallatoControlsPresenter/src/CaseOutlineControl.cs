/*
 * Shows a treatment case's presentation outline as explorer-bar groups, one per PlayerItem, with a
 * toolbar to add, remove, reorder, print and play items. Items enter the PlayerItems collection
 * from the case's stored presenter items, a caseOutlineSetup.xml file, an outline theme or toolbar
 * clicks. The collection's insert, delete and clear notifications then create or remove the
 * matching groups. Adding a group or dragging one rewrites the case's stored list through
 * UpdateTxCasePresenterItems, except while a load from the case is running. Group clicks raise a
 * per-type event, and Launch Show writes show.xml before starting an external presenter process.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CertValidator;
using Rallato.Chart.Engine2D;
using Rallato.Common.Mouth;
using Rallato.Common.Reports;
using Rallato.Controls.Core.TeethInfoViewer;
using Rallato.Controls.TxPresenter;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep.PatientEd;
using Rallato.RptArchitect.TxPlanner;
using Rallato.SettingsEngine.Themes;
using Img.Control;
using Img.Image;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Shared.Nondb;
using Pelnero.Common.Helpers;

#endregion

namespace Rallato.Controls.Presenter
{
    /// <summary>
    /// The three chart delegates below are raised from GroupDoubleClick with this control as sender
    /// and a freshly constructed pe_args on which no field is set, so handlers learn which view was
    /// chosen only from the event that fired.
    /// </summary>
    public delegate void PictureChartViewClicked(CaseOutlineControl o, pe_args e);

    public delegate void PictureChartMouthViewClicked(CaseOutlineControl o, pe_args e);

    public delegate void PictureChartArchViewClicked(CaseOutlineControl o, pe_args e);

    /// <summary>
    /// Raised only when a case is loaded; the handler receives the current TxCase itself rather
    /// than a pe_args.
    /// </summary>
    public delegate void CaseDetailsClicked(CaseOutlineControl o, TxCase e);

    /// <summary>
    /// Although this is raised only when a case is loaded, the argument is the selected patient,
    /// not the case.
    /// </summary>
    public delegate void CasePresenterInsBenefitsClicked(CaseOutlineControl o, Patient mypatient);

    public delegate void CasePresenterPatEducationClicked(CaseOutlineControl o, pe_args e);

    public delegate void CasePresenterSnapShotClicked(CaseOutlineControl o, pe_args e);

    public delegate void CasePresenterImageClicked(CaseOutlineControl o, pe_args e);

    public delegate void WelcomePageClicked(CaseOutlineControl o, pe_args e);

    /// <summary>
    /// Unlike the other delegates, this one carries no sender: infConsentForm_click passes the
    /// Patient property and CurrentCase directly, and either may be null.
    /// </summary>
    public delegate void InformedConsentFormClicked(Patient patient, TxCase txCase);

    public class CaseOutlineControl : UserControl
    {

        /// <summary>
        /// Composite format filled in LaunchShowFromPresenter: {0} patient id, {1} this control's
        /// window handle, {2} case id or -1 when no case, {3} the current process id. For patient
        /// 12, handle 6699, case 7 and process 4400 it yields "/ID12 /CHND6699/DATE0 /CASEID7
        /// /PROCID4400 LaunchShow".
        /// </summary>
        private const string PRESENTER_PARAMETERS = "/ID{0} /CHND{1}/DATE0 /CASEID{2} /PROCID{3} LaunchShow";
        /// <summary>
        /// Bare file name resolved against the working directory set in LaunchShowFromPresenter;
        /// the same name is handed to the signature check before the process starts.
        /// </summary>
        private const string PRESENTER_EXECUTABLE = "Presenter.exe";

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel CaseOutlineControl_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CaseOutlineControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CaseOutlineControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CaseOutlineControl_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CaseOutlineControl_Toolbars_Dock_Area_Bottom;
        /// <summary>
        /// Each group in this bar stands for one PlayerItem: the item is kept in the group's Tag
        /// and its trimmed Description is the group Key, which is how groups are found again for
        /// duplicate checks and removal.
        /// </summary>
        public Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar CaseOutlineExplorerBar;

        public event PictureChartViewClicked pictureChartViewClickedEvent;
        public event PictureChartArchViewClicked pictureChartArchViewClickedEvent;
        public event PictureChartMouthViewClicked pictureChartMouthViewClickedEvent;
        public event CaseDetailsClicked CaseDetailsClickedEvent;
        public event CasePresenterInsBenefitsClicked InsBenefitesClickedEvent;
        public event CasePresenterPatEducationClicked PatEducationClickedEvent;
        public event CasePresenterSnapShotClicked PatSnapShotClickedEvent;
        public event CasePresenterImageClicked PatImageClickedEvent;
        public event WelcomePageClicked WelcomePageClickedEvent;
        /// <summary>
        /// Raised only in TxPlanner flavor when a patient-education topic is deleted from the
        /// outline; the pe_args URL holds the topic's multimedia file path under the
        /// patient-education folder.
        /// </summary>
        public event RemoveItem removeItemEvent;
        public event InformedConsentFormClicked InformedConsentFormClickedEvent;

        /// <summary>
        /// Called by SetFirstItemOnListActive when the first item is not activated by a simulated
        /// group click (case detail, informed consent, or insurance benefits outside show mode); a
        /// null value means nothing is called.
        /// </summary>
        public Action EnableGuruButtons { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PrintedCaseId { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private PlayerItem ActivePlayerItem { get; set; }

        /// <summary>
        /// Assigning a different case resets both cached temporary folder paths, because their
        /// names embed the case id, and toggles the two case-bound tools. Assigning the same
        /// instance again does nothing at all.
        /// </summary>
        public TxCase CurrentCase
        {
            get { return _case; }

            set
            {
                if (_case != value)
                {
                    _case = value;

                    // Clearing these makes the next read of PatientEdTempFolder or
                    // PatientEdTempPatEdFolder rebuild its path with the new case id and create
                    // the directory if needed.
                    _PatEdTempFolder = null;
                    _patEdTempPatEdFolder = null;

                    if (_case != null)
                    {
                        ultraToolbarsManager1.Tools["Case Detail"].SharedProps.Enabled = true;
                        ultraToolbarsManager1.Tools["Informed Consent Form(s)"].SharedProps.Enabled = true;
                    }
                    else
                    {
                        ultraToolbarsManager1.Tools["Case Detail"].SharedProps.Enabled =
                            false;
                        ultraToolbarsManager1.Tools["Informed Consent Form(s)"].SharedProps.Enabled = false;
                    }

                    // Only a non-null case rebuilds the list; setting the case to null leaves the
                    // current PlayerItems and groups as they are.
                    if (_case != null)
                        RecreatePlayerList();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PresenterMainForm MainForm { get; set; }

        [Description("This determines what will happen when the xxx or yyy button is pressed")]
        public EControlFlavor ControlFlavor
        {
            get { return _flavor; }

            set
            {
                if (_flavor != value)
                {
                    _flavor = value;
                }
            }
        }

        /// <summary>
        /// Starts as an empty Patient rather than null, so PatientId and other members can be read
        /// before a real patient is supplied through SetSelectedPatient or the Patient property.
        /// </summary>
        private Rallato.POAssist.Patient _selectedPatient = new Rallato.POAssist.Patient();

        /// <summary>
        /// Filled once in the constructor from the presenter resources and indexed by
        /// PlayerItem.ImageIndex to give each group header its icon.
        /// </summary>
        private RallatoImageList _images = new RallatoImageList();
        /// <summary>
        /// Shared theme manager instance: it supplies the default theme when no "Standard Outline"
        /// exists and is handed to the outline setup dialog.
        /// </summary>
        private CaseTemplateThemeManager _caseTemplateThemeManager = CaseTemplateThemeManager.TheInstance;
        // Constructor
        public CaseOutlineControl(bool isLaunchShowMode = false)
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // create a faux ResourceManager that is compatible the redesign
                // since we are still using resx files instead of an embedded
                // resource stream
                // add core-specific images to the manager
                ResourceManager imageManager = new ResourceManager("Rallato.Controls.Presenter.PresenterCaseOutline",
                    System.Reflection.Assembly.GetExecutingAssembly());
                // Must run before any group is created, since AddPlayerItem reads header icons
                // from _images by index.
                _images.Load(imageManager);

                // set the case outline setup menu to disabled because there is no currentCase
                if (CurrentCase == null)
                {
                    ultraToolbarsManager1.Tools["Case Detail"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["Informed Consent Form(s)"].SharedProps.Enabled = false;
                }

                ThemeManager the1ThemeManager = new ThemeManager("PresCaseTempl",
                    typeof (CaseTemplateTheme),
                    Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);

                BuildCaseOutlineSetupMenu();
                try
                {
                    // Imaging detection itself never throws out of ImageIsInstalled; the outer
                    // catch only covers the tool removal, and an error there is shown in a message
                    // box by the inner catch instead.
                    if (!ImageIsInstalled)
                    {
                        try
                        {
                            // Each tool is looked up by its key in the manager and removed from
                            // the manager's tool collection; the one-element array merely holds
                            // the looked-up tool.
                            ToolBase[] t = new ToolBase[] {ultraToolbarsManager1.Tools["Patient Images - Most Recent Exam"]};
                            ultraToolbarsManager1.Tools.Remove(t[0]);
                            t = new ToolBase[]
                            {ultraToolbarsManager1.Tools["Patient Images - Affected Teeth in Case"]};
                            ultraToolbarsManager1.Tools.Remove(t[0]);
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message, "Pelnero Dental Systems", MessageBoxButtons.OK);
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Error setting up image detection : " + ex.Message);
                }

                if (CurrentCase != null && CurrentCase.CaseId > 0)
                {
                    ReadFromXMLFile();
                    ReadFromTxPresenterItems();
                }
            }
        }


        /// <summary>
        /// For the TxPlanner flavor, the patient tools and the five main toolbar tools are enabled
        /// together only when a case with a positive id is loaded; for other flavors only the
        /// flavor is stored and menu state is left untouched.
        /// </summary>
        public void SetControlFlavor(EControlFlavor flavor)
        {
            ControlFlavor = flavor;

            if (ControlFlavor == EControlFlavor.TxPlanner)
            {
                if (CurrentCase != null && CurrentCase.CaseId > 0)
                {
                    SetPatientRelatedMenuItemState(true);
                    EnableMenuItems(true);
                }
                else
                {
                    SetPatientRelatedMenuItemState(false);
                    EnableMenuItems(false);
                }
            }
        }

        /// <summary>
        /// Toggles print, launch show, welcome page setup, the add-item popup and the outline setup
        /// popup as one unit; the keys must match those registered in InitializeComponent or the
        /// lookup fails.
        /// </summary>
        public void EnableMenuItems(bool enableItem)
        {
            ultraToolbarsManager1.Tools["PrintCasePresentationItem"].SharedProps.Enabled = enableItem;
            ultraToolbarsManager1.Tools["Launch Show"].SharedProps.Enabled = enableItem;
            ultraToolbarsManager1.Tools["WelcomePageSetup"].SharedProps.Enabled = enableItem;
            ultraToolbarsManager1.Tools["AddPresentationItemPopulMenu"].SharedProps.Enabled = enableItem;
            ultraToolbarsManager1.Tools["CasePresentationOutlineSetup"].SharedProps.Enabled = enableItem;
        }

        /// <summary>
        ///     Sets the selected patient.
        /// </summary>
        /// <param name="inPatient">Patient DataObject</param>
        public void SetSelectedPatient(Rallato.POAssist.Patient inPatient)
        {
            // Goes through the Patient property so the event subscription and patient-related menu
            // state are handled in one place.
            Patient = inPatient;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the outline setup popup: clears it, makes a "Standard Outline" theme available,
        /// adds one button per non-reserved theme keyed and captioned by the theme name, then
        /// appends Clear Outline and the setup form entry. Clicking a theme button lands in the
        /// default branch of CaseOutlineToolClickEvent, which loads that theme.
        /// </summary>
        private void BuildCaseOutlineSetupMenu()
        {
            PopupMenuTool CaseOutlineMenu =
                (PopupMenuTool)ultraToolbarsManager1.Tools["CasePresentationOutlineSetup"];
            CaseOutlineMenu.Tools.Clear();

            ThemeManager the1ThemeManager = new ThemeManager("PresCaseTempl", typeof(CaseTemplateTheme),
                                                             Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);

            bool hasStandardOutline = false;
            foreach (Rallato.Common.Interfaces.Settings.ITheme the1Temp in the1ThemeManager.Themes)
            {
                if (the1Temp.ThemeName == "Standard Outline")
                {
                    hasStandardOutline = true;
                    break;
                }
            }
            if (!hasStandardOutline)
            {
                // When no stored theme is named "Standard Outline", the default theme from the
                // shared manager is added to the reserved list; any theme whose ThemeType is
                // Reserved is skipped by the button loop below.
                the1ThemeManager.ReservedThemes.Add(_caseTemplateThemeManager.GetDefaultTheme());
            }

            foreach (Rallato.Common.Interfaces.Settings.ITheme aTheme in the1ThemeManager.Themes)
            {
                if (aTheme.ThemeType != Rallato.Common.Interfaces.Settings.EThemeType.Reserved)
                {
                    ButtonTool aButton = new ButtonTool(aTheme.ThemeName);
                    aButton.SharedProps.Caption = aTheme.ThemeName;
                    // Registering the button in the manager can fail, for instance when a rebuild
                    // after the setup dialog finds the theme's key already present; the empty
                    // catch ignores that, and the button is still added to the popup on the next
                    // line.
                    try
                    {
                        ultraToolbarsManager1.Tools.AddRange(new ToolBase[] {aButton});
                    }
                    catch
                    {
                    }
                    CaseOutlineMenu.Tools.AddRange(new ToolBase[] {aButton});
                }
            }

            // These keys match tools registered in InitializeComponent, so the new instances take
            // their captions ("Clear Outline", "Case Presentation Outline Setup...") from the
            // existing shared properties.
            ButtonTool ClearOutlineButton = new ButtonTool("ClearOutline");
            // Draws a separator so Clear Outline and the setup entry sit apart from the theme
            // buttons above them.
            ClearOutlineButton.InstanceProps.IsFirstInGroup = true;
            ButtonTool SetupButton = new ButtonTool("CasePresentationOutlineSetupForm");

            CaseOutlineMenu.Tools.AddRange(new ToolBase[] {ClearOutlineButton, SetupButton});
        }
        /// <summary>
        /// Asks the imaging service whether the add-on is present; any exception is logged and
        /// treated as not installed, so callers can use this without their own guard.
        /// </summary>
        internal bool ImageIsInstalled
        {
            get
            {
                try
                {
                    return Img.Image.RallatoImage.Service.ImageIsInstalled;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error detecting image add on, defaulting to not installed : " + ex.Message);
                    return false;
                }

            }
        }

        /// <summary>
        /// Unlike ImageIsInstalled, this passes any exception from the imaging service straight to
        /// the caller.
        /// </summary>
        internal bool ImageIsInitialized
        {
            get { return (Img.Image.RallatoImage.Service.ImageIsInitialized);}
        }


        /// <summary>
        /// Once imaging is initialized, hands the selected patient to the imaging service; in
        /// TxPlanner flavor it also asks the parent PresenterMainForm to attach its image-pane
        /// events.
        /// </summary>
        private void ConnectImage()
        {
            if (ImageIsInitialized)
            {
                Img.Image.RallatoImage.Service.Patient = _selectedPatient;

                if (_flavor == EControlFlavor.TxPlanner)
                {
                    (Parent as PresenterMainForm).AddEventToImagePane();
                }
            }
        }

        /// <summary>
        /// Initializes imaging only when the add-on is installed and not yet initialized: TxPlanner
        /// flavor delegates to the parent form, other flavors create and init a local ImagePane.
        /// The return value is the installed flag, not whether initialization succeeded.
        /// </summary>
        public bool OpenImage()
        {
            if (ImageIsInstalled && (Img.Image.RallatoImage.Service.ImageIsUninitialized))
            {
                if (_flavor == EControlFlavor.TxPlanner)
                {
                    (Parent as PresenterMainForm).InitializeImagePane();
                }
                else
                {
                    _imagePane = new ImagePane();
                    _imagePane.Init();
                }
                ConnectImage();
            }
            return (ImageIsInstalled);
        }

        /// <summary>
        /// Holds the image pane created by OpenImage outside the TxPlanner flavor, keeping it
        /// referenced after Init.
        /// </summary>
        private ImagePane _imagePane = null;

        /// <summary>
        /// Read for its side effect as well as its value: evaluating it initializes imaging through
        /// MainForm in TxPlanner flavor or through this control's OpenImage otherwise.
        /// </summary>
        bool CanDoImaging
        {
            get
            {
                return (_flavor == EControlFlavor.TxPlanner ? MainForm.OpenImage() : OpenImage());
            }
        }

        /// <summary>
        /// Creates the toolbar manager with one locked, non-customizable toolbar of six tools,
        /// registers seventeen tools with captions, icons and initial enabled states, lays out the
        /// explorer bar and the four dock areas, and wires ToolClick, GroupClick and GroupDropped.
        /// The tool keys set here are the strings every later lookup by key depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar caseOutlineToolbarManager = new Infragistics.Win.UltraWinToolbars.UltraToolbar("caseOutlineToolbarManager");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool AddPresentationItemPopulMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddPresentationItemPopulMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool DeleteCasePresentationItemButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCasePresentationItem");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool CasePresentationOutlineSetup = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CasePresentationOutlineSetup");
            Infragistics.Win.UltraWinToolbars.ButtonTool PrintCasePresentationItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintCasePresentationItem");
            Infragistics.Win.UltraWinToolbars.ButtonTool WelcomePageSetup = new Infragistics.Win.UltraWinToolbars.ButtonTool("WelcomePageSetup");
            Infragistics.Win.UltraWinToolbars.ButtonTool LaunchShow = new Infragistics.Win.UltraWinToolbars.ButtonTool("Launch Show");
            Infragistics.Win.UltraWinToolbars.ButtonTool AddCasePresentationItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddCasePresentationItem");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool DeleteCasePresentationItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteCasePresentationItem");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool PrintCasePresentationItem1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PrintCasePresentationItem");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool WelcomePageSetup1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("WelcomePageSetup");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool AddPresentationItemPopulMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AddPresentationItemPopulMenu");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ChartView = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Charting View)");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ArchView = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Arch View)");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ModelView = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Model View)");
            Infragistics.Win.UltraWinToolbars.ButtonTool CaseDetailsMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Case Detail");
            Infragistics.Win.UltraWinToolbars.ButtonTool InsuranceBenefitsMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insurance Benefit Information");
            Infragistics.Win.UltraWinToolbars.ButtonTool InformedConsenthMenuItem = new Infragistics.Win.UltraWinToolbars.ButtonTool("Informed Consent Form(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientImagePopulMenuItem_RecentExam = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Images - Most Recent Exam");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientImagePopulMenuItem_AffectedTeeth = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Images - Affected Teeth in Case");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ChartView1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Charting View)");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ArchView1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Arch View)");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientChartButton_ModelView1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Chart (Model View)");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool InsuranceBenefitsMenuItem1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Insurance Benefit Information");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool InformedConsenthMenuItem1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Informed Consent Form(s)");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool CaseDetailsMenuItem1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Case Detail");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool LaunchShow1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Launch Show");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool CasePresentationOutlineSetup1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("CasePresentationOutlineSetup");
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ClearOutline = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearOutline");
            Infragistics.Win.UltraWinToolbars.ButtonTool CasePresentationOutlineSetupForm = new Infragistics.Win.UltraWinToolbars.ButtonTool("CasePresentationOutlineSetupForm");
            Infragistics.Win.UltraWinToolbars.ButtonTool ClearOutline1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ClearOutline");
            Infragistics.Win.UltraWinToolbars.ButtonTool CasePresentationOutlineSetupForm1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CasePresentationOutlineSetupForm");
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientImagePopulMenuItem_RecentExam1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Images - Most Recent Exam");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool PatientImagePopulMenuItem_AffectedTeeth1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Images - Affected Teeth in Case");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseOutlineControl));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.CaseOutlineControl_Fill_Panel = new System.Windows.Forms.Panel();
            this.CaseOutlineExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this._CaseOutlineControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CaseOutlineControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CaseOutlineControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.CaseOutlineControl_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CaseOutlineExplorerBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            appearance1.BackColor = System.Drawing.SystemColors.ButtonFace;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlLight;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.ultraToolbarsManager1.Appearance = appearance1;
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
            caseOutlineToolbarManager.DockedColumn = 0;
            caseOutlineToolbarManager.DockedRow = 0;
            PrintCasePresentationItem.InstanceProps.IsFirstInGroup = true;
            LaunchShow.InstanceProps.IsFirstInGroup = true;
            caseOutlineToolbarManager.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AddPresentationItemPopulMenu,
            DeleteCasePresentationItemButton,
            CasePresentationOutlineSetup,
            PrintCasePresentationItem,
            WelcomePageSetup,
            LaunchShow});
            caseOutlineToolbarManager.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            caseOutlineToolbarManager.Text = "Case Outline Toolbar Manager";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            caseOutlineToolbarManager});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.Color.White;
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            AddCasePresentationItem.SharedProps.AppearancesSmall.Appearance = appearance8;
            AddCasePresentationItem.SharedProps.Caption = "Add Case Presentation Item";
            appearance9.BackColor = System.Drawing.Color.Orange;
            appearance9.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            DeleteCasePresentationItem.SharedProps.AppearancesLarge.Appearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.Transparent;
            appearance10.BackColor2 = System.Drawing.Color.Transparent;
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            DeleteCasePresentationItem.SharedProps.AppearancesSmall.Appearance = appearance10;
            DeleteCasePresentationItem.SharedProps.Caption = "Remove Case Presentation Item";
            DeleteCasePresentationItem.SharedProps.Enabled = false;
            appearance11.BackColor = System.Drawing.Color.Orange;
            appearance11.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
            PrintCasePresentationItem1.SharedProps.AppearancesLarge.Appearance = appearance11;
            appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
            PrintCasePresentationItem1.SharedProps.AppearancesSmall.Appearance = appearance12;
            PrintCasePresentationItem1.SharedProps.Caption = "Print Case";
            PrintCasePresentationItem1.SharedProps.Enabled = false;
            appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
            WelcomePageSetup1.SharedProps.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            WelcomePageSetup1.SharedProps.AppearancesSmall.Appearance = appearance14;
            WelcomePageSetup1.SharedProps.Caption = "Welcome Page Setup";
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            AddPresentationItemPopulMenu1.Settings.Appearance = appearance15;
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            AddPresentationItemPopulMenu1.SharedProps.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            AddPresentationItemPopulMenu1.SharedProps.AppearancesSmall.Appearance = appearance17;
            AddPresentationItemPopulMenu1.SharedProps.Caption = "Add Case Presentation Item";
            AddPresentationItemPopulMenu1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            CaseDetailsMenuItem.InstanceProps.IsFirstInGroup = true;
            PatientImagePopulMenuItem_RecentExam.InstanceProps.IsFirstInGroup = true;
            AddPresentationItemPopulMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PatientChartButton_ChartView,
            PatientChartButton_ArchView,
            PatientChartButton_ModelView,
            CaseDetailsMenuItem,
            InsuranceBenefitsMenuItem,
            InformedConsenthMenuItem,
            PatientImagePopulMenuItem_RecentExam,
            PatientImagePopulMenuItem_AffectedTeeth});
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            PatientChartButton_ChartView1.SharedProps.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            PatientChartButton_ChartView1.SharedProps.AppearancesSmall.Appearance = appearance19;
            PatientChartButton_ChartView1.SharedProps.Caption = "Patient Chart (Charting View)";
            PatientChartButton_ChartView1.SharedProps.Enabled = false;
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            PatientChartButton_ArchView1.SharedProps.AppearancesLarge.Appearance = appearance20;
            appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            PatientChartButton_ArchView1.SharedProps.AppearancesSmall.Appearance = appearance21;
            PatientChartButton_ArchView1.SharedProps.Caption = "Patient Chart (Arch View)";
            PatientChartButton_ArchView1.SharedProps.Enabled = false;
            appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            PatientChartButton_ModelView1.SharedProps.AppearancesLarge.Appearance = appearance22;
            appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
            PatientChartButton_ModelView1.SharedProps.AppearancesSmall.Appearance = appearance23;
            PatientChartButton_ModelView1.SharedProps.Caption = "Patient Chart (Model View)";
            PatientChartButton_ModelView1.SharedProps.Enabled = false;
            appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
            InsuranceBenefitsMenuItem1.SharedProps.AppearancesLarge.Appearance = appearance24;
            appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            InsuranceBenefitsMenuItem1.SharedProps.AppearancesSmall.Appearance = appearance25;
            InsuranceBenefitsMenuItem1.SharedProps.Caption = "Insurance Benefit Information";
            InsuranceBenefitsMenuItem1.SharedProps.Enabled = false;
            appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
            InformedConsenthMenuItem1.SharedProps.AppearancesSmall.Appearance = appearance27;
            InformedConsenthMenuItem1.SharedProps.Caption = "Informed Consent Form(s)";
            InformedConsenthMenuItem1.SharedProps.Enabled = false;
            appearance28.Image = ((object)(resources.GetObject("appearance28.Image")));
            CaseDetailsMenuItem1.SharedProps.AppearancesLarge.Appearance = appearance28;
            appearance29.Image = ((object)(resources.GetObject("appearance29.Image")));
            CaseDetailsMenuItem1.SharedProps.AppearancesSmall.Appearance = appearance29;
            CaseDetailsMenuItem1.SharedProps.Caption = "Case Detail";
            CaseDetailsMenuItem1.SharedProps.Enabled = false;
            appearance30.Image = ((object)(resources.GetObject("appearance30.Image")));
            LaunchShow1.SharedProps.AppearancesSmall.Appearance = appearance30;
            LaunchShow1.SharedProps.Caption = "Launch Show";
            appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
            CasePresentationOutlineSetup1.SharedProps.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
            CasePresentationOutlineSetup1.SharedProps.AppearancesSmall.Appearance = appearance34;
            CasePresentationOutlineSetup1.SharedProps.Caption = "Case Presentation Outlines";
            CasePresentationOutlineSetup1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
            ClearOutline.InstanceProps.IsFirstInGroup = true;
            CasePresentationOutlineSetupForm.InstanceProps.IsFirstInGroup = true;
            CasePresentationOutlineSetup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ClearOutline,
            CasePresentationOutlineSetupForm});
            ClearOutline1.SharedProps.Caption = "Clear Outline";
            CasePresentationOutlineSetupForm1.SharedProps.Caption = "Case Presentation Outline Setup...";
            appearance35.Image = ((object)(resources.GetObject("appearance35.Image")));
            PatientImagePopulMenuItem_RecentExam1.SharedProps.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = ((object)(resources.GetObject("appearance36.Image")));
            PatientImagePopulMenuItem_RecentExam1.SharedProps.AppearancesSmall.Appearance = appearance36;
            PatientImagePopulMenuItem_RecentExam1.SharedProps.Caption = "Patient Images - Most Recent Exam";
            appearance37.Image = ((object)(resources.GetObject("appearance37.Image")));
            PatientImagePopulMenuItem_AffectedTeeth1.SharedProps.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = ((object)(resources.GetObject("appearance38.Image")));
            PatientImagePopulMenuItem_AffectedTeeth1.SharedProps.AppearancesSmall.Appearance = appearance38;
            PatientImagePopulMenuItem_AffectedTeeth1.SharedProps.Caption = "Patient Images - Affected Teeth in Case";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            AddCasePresentationItem,
            DeleteCasePresentationItem,
            PrintCasePresentationItem1,
            WelcomePageSetup1,
            AddPresentationItemPopulMenu1,
            PatientChartButton_ChartView1,
            PatientChartButton_ArchView1,
            PatientChartButton_ModelView1,
            InsuranceBenefitsMenuItem1,
            InformedConsenthMenuItem1,
            CaseDetailsMenuItem1,
            LaunchShow1,
            CasePresentationOutlineSetup1,
            ClearOutline1,
            CasePresentationOutlineSetupForm1,
            PatientImagePopulMenuItem_RecentExam1,
            PatientImagePopulMenuItem_AffectedTeeth1});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.CaseOutlineToolClickEvent);
            // 
            // CaseOutlineControl_Fill_Panel
            // 
            this.CaseOutlineControl_Fill_Panel.Controls.Add(this.CaseOutlineExplorerBar);
            this.CaseOutlineControl_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.CaseOutlineControl_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CaseOutlineControl_Fill_Panel.Location = new System.Drawing.Point(0, 29);
            this.CaseOutlineControl_Fill_Panel.Name = "CaseOutlineControl_Fill_Panel";
            this.CaseOutlineControl_Fill_Panel.Size = new System.Drawing.Size(288, 571);
            this.CaseOutlineControl_Fill_Panel.TabIndex = 0;
            // 
            // CaseOutlineExplorerBar
            // 
            this.CaseOutlineExplorerBar.AcceptsFocus = Infragistics.Win.DefaultableBoolean.True;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.Image = ((object)(resources.GetObject("appearance1.Image")));
            this.CaseOutlineExplorerBar.Appearance = appearance2;
            this.CaseOutlineExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance3.BackColor = System.Drawing.Color.Orange;
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesLarge.ActiveAppearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.BackColor2 = System.Drawing.Color.Transparent;
            appearance4.Image = ((object)(resources.GetObject("appearance3.Image")));
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesLarge.ActiveHeaderAppearance = appearance4;
            appearance5.BackColor = System.Drawing.Color.Orange;
            appearance5.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            appearance5.Image = ((object)(resources.GetObject("appearance4.Image")));
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesSmall.ActiveAppearance = appearance5;
            appearance6.BackColor = System.Drawing.Color.Khaki;
            appearance6.BackColor2 = System.Drawing.Color.Orange;
            appearance6.Image = ((object)(resources.GetObject("appearance5.Image")));
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesSmall.ActiveHeaderAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.Orange;
            appearance7.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesSmall.SelectedAppearance = appearance7;
            appearance39.BackColor = System.Drawing.Color.Khaki;
            appearance39.BackColor2 = System.Drawing.Color.Orange;
            this.CaseOutlineExplorerBar.GroupSettings.AppearancesSmall.SelectedHeaderAppearance = appearance39;
            this.CaseOutlineExplorerBar.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.Light;
            this.CaseOutlineExplorerBar.Location = new System.Drawing.Point(0, 0);
            this.CaseOutlineExplorerBar.Name = "CaseOutlineExplorerBar";
            this.CaseOutlineExplorerBar.ShowDefaultContextMenu = false;
            this.CaseOutlineExplorerBar.Size = new System.Drawing.Size(288, 571);
            this.CaseOutlineExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Office2003Explorer;
            this.CaseOutlineExplorerBar.TabIndex = 0;
            this.CaseOutlineExplorerBar.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.CaseOutlineExplorerBar.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.OutlookExplorer;
            this.CaseOutlineExplorerBar.GroupClick += new Infragistics.Win.UltraWinExplorerBar.GroupClickEventHandler(this.CaseOutLineGroupClick);
            this.CaseOutlineExplorerBar.GroupDropped += new Infragistics.Win.UltraWinExplorerBar.GroupDroppedEventHandler(this.GroupDroppedClick);
            // 
            // _CaseOutlineControl_Toolbars_Dock_Area_Left
            // 
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 29);
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.Name = "_CaseOutlineControl_Toolbars_Dock_Area_Left";
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 571);
            this._CaseOutlineControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CaseOutlineControl_Toolbars_Dock_Area_Right
            // 
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(288, 29);
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.Name = "_CaseOutlineControl_Toolbars_Dock_Area_Right";
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 571);
            this._CaseOutlineControl_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CaseOutlineControl_Toolbars_Dock_Area_Top
            // 
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.Name = "_CaseOutlineControl_Toolbars_Dock_Area_Top";
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(288, 29);
            this._CaseOutlineControl_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CaseOutlineControl_Toolbars_Dock_Area_Bottom
            // 
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 600);
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.Name = "_CaseOutlineControl_Toolbars_Dock_Area_Bottom";
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(288, 0);
            this._CaseOutlineControl_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // CaseOutlineControl
            // 
            this.Controls.Add(this.CaseOutlineControl_Fill_Panel);
            this.Controls.Add(this._CaseOutlineControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CaseOutlineControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CaseOutlineControl_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._CaseOutlineControl_Toolbars_Dock_Area_Bottom);
            this.Name = "CaseOutlineControl";
            this.Size = new System.Drawing.Size(288, 600);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.CaseOutlineControl_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CaseOutlineExplorerBar)).EndInit();
            this.ResumeLayout(false);
            ToolStripPendoHelper.InitToolbarManager(this.ultraToolbarsManager1);
        }

        /// <summary>
        /// Makes PlayerItems[0] the active item and, when appropriate, simulates a click on the
        /// first group so its content is shown. Assumes group 0 and PlayerItems[0] describe the
        /// same item, as they do after loading in VisiblePosition order.
        /// </summary>
        public void SetFirstItemOnListActive(bool isShowMode = false)
        {
            if (PlayerItems != null && PlayerItems.Count > 0 &&
                CaseOutlineExplorerBar.Groups.Count > 0 && CaseOutlineExplorerBar.Groups[0] != null)
            {
                PlayerItem firstLineItem = (PlayerItem) PlayerItems[0];
                if (firstLineItem != null)
                {
                    ActivePlayerItem = firstLineItem;

                    // Insurance benefits is shown automatically only in show mode. Examples: a
                    // Charting first item is clicked; InsuranceBenefits with isShowMode false
                    // calls EnableGuruButtons; InsuranceBenefits in show mode is clicked;
                    // CaseDetail or InformedConsent always goes to EnableGuruButtons instead.
                    if ((firstLineItem.PlayerItemType == EPlayerItemType.InsuranceBenefits & isShowMode) ||
                        firstLineItem.PlayerItemType != EPlayerItemType.InsuranceBenefits)
                    {
                        if ((firstLineItem.PlayerItemType != EPlayerItemType.InformedConsent) &&
                            (firstLineItem.PlayerItemType != EPlayerItemType.CaseDetail))
                        {
                            var GroupClickArgs = new GroupEventArgs(CaseOutlineExplorerBar.Groups[0]);
                            CaseOutLineGroupClick(CaseOutlineExplorerBar, GroupClickArgs);
                        }
                        else
                        {
                            if (EnableGuruButtons != null)
                            {
                                EnableGuruButtons();
                            }
                        }
                    }
                    else
                    {
                        if (EnableGuruButtons != null)
                        {
                            EnableGuruButtons();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In-place bubble sort of the case's stored items by ascending ItemPosition; items are
        /// swapped only when strictly greater, so equal positions keep their order. Example:
        /// positions [2,0,1] become [0,2,1] then [0,1,2] in the first pass, and the second pass
        /// changes nothing. The same instance is returned.
        /// </summary>
        private TxPresenterItems PresenterItemsSort(TxPresenterItems txPresenterItems)
        {
            ITxPresentationItemBase temp = null;
            //sort the txPresenterItems list object from the case based on ItemPosition
            for (int write = txPresenterItems.Items.Count - 1; write >= 0; write--)
            {
                for (int sort = 1; sort <= write; sort++)
                {
                    if (txPresenterItems.Items[sort - 1].ItemPosition > txPresenterItems.Items[sort].ItemPosition)
                    {
                        temp = txPresenterItems.Items[sort - 1];
                        //switch elements
                        txPresenterItems.Items[sort - 1] = txPresenterItems.Items[sort];
                        txPresenterItems.Items[sort] = temp;
                    }
                }
            }
            return txPresenterItems;
        }
        /// <summary>
        /// Loads the outline from the case's stored presenter items. An empty stored list falls
        /// back to the default outline theme; otherwise items are sorted by position and each
        /// stored type is turned into the matching player item. _readFromTxPresenterItems is raised
        /// for the duration so group creation does not write back to the case mid-load.
        /// </summary>
        public void ReadFromTxPresenterItems()
        {
            _readFromTxPresenterItems = true;
            if (CurrentCase != null)
            {

                TxPresenterItems itemsInCase = CurrentCase.TxPresenterItems;
                if ((itemsInCase != null) && (itemsInCase.Count == 0))
                {
                    // The flag is lowered before the theme is applied, so groups created from the
                    // default theme are written back to the case and the next load finds them
                    // stored.
                    _readFromTxPresenterItems = false;
                    GetPresenterItemsFromTheme(true, "");
                }

                else if (itemsInCase != null)
                {
                    // The count is taken before sorting; sorting only reorders in place, so the
                    // count stays valid for the loop.
                    int numItems = itemsInCase.Count;

                    itemsInCase = PresenterItemsSort(itemsInCase); // sorting the pres items in case

                    for (int i = 0; i < numItems; i++)
                    {
                        ITxPresentationItemBase itemInCase = itemsInCase[i];
                        ETxPresentationItemType itemType = itemInCase.ItemType;

                        switch (itemType)
                        {
                            case ETxPresentationItemType.ArchViewPresenterItem: //arch view
                                AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonArchView);
                                break;
                            case ETxPresentationItemType.CaseDetailItem: //case details
                                if ((CurrentCase != null) || (CurrentCase.CaseId > 0))
                                {
                                    AddToPlayerItems((int)EScreenPlayerItems.CaseDetailsMenuItem);
                                }
                                break;
                            case ETxPresentationItemType.ChartViewPresenterItem: //chart view
                                AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonChartView);
                                break;
                            case ETxPresentationItemType.ModelViewPresenterItem: //model view
                                AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonModelView);
                                break;
                            // Individual topic and image items carry their own data, so they are
                            // cast to the concrete stored type to read the topic id, image URL, id
                            // and description.
                            case ETxPresentationItemType.IndividualTopic: //Individual patient ed topic
                                IndPatientEdTopicInPresentationItem topicItem = (IndPatientEdTopicInPresentationItem)itemInCase;
                                AddToPlayerItemsIndTopic(topicItem.TopicID, topicItem.Description);
                                break;
                            case ETxPresentationItemType.IndividualImageItem: //Individual patient image
                                ImageViewInInPresentationItem imageItem = (ImageViewInInPresentationItem)itemInCase;
                                AddToPlayerItemsIndImage(imageItem.ImageFileUrl, imageItem.Description, imageItem.ImageId);
                                break;
                            case ETxPresentationItemType.InformedConsentFormPresenterItem: //informed consent
                                if ((CurrentCase != null) || (CurrentCase.CaseId > 0))
                                {
                                    AddToPlayerItems((int)EScreenPlayerItems.IformedConsentButton);
                                }
                                break;
                            case ETxPresentationItemType.InsuranceBenefitsItem: //ins benefit items
                                AddToPlayerItems((int)EScreenPlayerItems.InsuranceBenefitsMenuItem);
                                break;
                            // A single stored topic entry expands into one Topic player item per
                            // patient-education topic linked to the case's procedures, not into
                            // one item.
                            case ETxPresentationItemType.PatientEdTopicItem: //PatientEdTopicItemsInCase
                                DisplayPatEdTopics = true;
                                AddProcedureTopicsToPlayerList();
                                break;
                            case ETxPresentationItemType.PatientImages: //Images Affected Teeth In Case
                                AddImagesAffectedTeethToPlayerItem();
                                break;
                            case ETxPresentationItemType.PatientImagesExam: //most rencent exam
                                AddMostRecentExamToPlayerItems();
                                break;
                        }
                    }
                }
            }
            _readFromTxPresenterItems = false;
        }

        // Adds the most recent images for the patient to the player item list
        void AddMostRecentExamToPlayerItems()
        {
            if (CanDoImaging && (_selectedPatient.PatientId > 0))
            {
                // Its OK to bring up a patient with only a few xrays without any active area selected
                foreach (Img.Image.RallatoImage.ImageInfo imageInfo in Img.Image.RallatoImage.Service.MostRecentImagesInfoList)
                {
                    switch (imageInfo.Type)
                    {
                        case Img.Image.RallatoImage.ImageType.NONE:
                            break;
                        case Img.Image.RallatoImage.ImageType.MOVIES:
                            // Store movie location in patient file.
                            string patEdMovieFolder = PatientEdTempPatEdFolder + "Movies";
                            if (MakeFolder(patEdMovieFolder))
                            {
                                // The timestamp pattern yyyy-MM-dd HH-mm-ss uses hyphens instead
                                // of colons, so the name is valid as a file name.
                                string imageName = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") +
                                                   ".wmv";
                                string imageDescription = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss");
                                string sourceMovie = imageInfo.Filepath;
                                string destMovie = patEdMovieFolder + "\\" + imageName;
                            }
                            break;
                        default:
                            // Store image jpg location in patient file.
                            string patEdImagesFolder = PatientEdTempPatEdFolder + "Images";
                            if (MakeFolder(patEdImagesFolder))
                            {
                                string imageName =
                                    imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") +
                                    ".jpg";
                                string imageDescription =
                                    imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss");
                                string sourceJpg = imageInfo.Filepath;
                                string destJpg = patEdImagesFolder + "\\" + imageName;

                                // touch the PlayerItems so the layout gets redone
                                PlayerItem newItem = new PlayerItem();
                                newItem.PlayerItemType = EPlayerItemType.Image;
                                newItem.Folder = patEdImagesFolder;
                                newItem.File = imageName;
                                newItem.Description = imageDescription;
                                // Using the current count as VisiblePosition appends the item
                                // after every existing one; AddPlayerItem then places its group
                                // last.
                                newItem.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);
                                newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
                                newItem.ImageIndex = (int)EPlayerItemImageIndex.Image;
                                // TopicID is reused to hold the image id; GroupDoubleClick and
                                // AddPlayerItemsToXMLFile pass it to MakeJPEGCopyOfImage to export
                                // the picture.
                                newItem.TopicID = imageInfo.Id;
                                PlayerItems.Add(newItem);

                                // Testing for exactly 35 makes the TxPlanner main form disable its
                                // add menus once, at the moment the outline reaches the 35-item
                                // limit that AddPlayerItem also enforces.
                                if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
                                {
                                    MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the distinct teeth touched by the case's procedures, asks the imaging service
        /// for their images and adds them as case-outline items; nothing happens when the service
        /// cannot look up images by tooth.
        /// </summary>
        void AddImagesAffectedTeethToPlayerItem()
        {
            if (Img.Image.RallatoImage.Service.CanDoGetImagesForTeethInfo)
            {
                string[] teeth = GetTeethForProceduresInCase();

                ArrayList list = Img.Image.RallatoImage.Service.GetImagesForTeethInfoList(teeth);

                AddToCasePresentationOutline(this, list, true);
            }
        }

        /// <summary>
        /// Public so imaging code elsewhere can push an image list. fromCaseOutline decides the
        /// origin: CaseOutline items are dropped by RecreatePlayerList on every case change, while
        /// Image-origin items survive it outside the TxPlanner flavor.
        /// </summary>
        public void AddToCasePresentationOutline(object o, ArrayList imageList, bool fromCaseOutline)
        {
            // Its OK to bring up a patient with only a few xrays without any active area selected

            foreach (Img.Image.RallatoImage.ImageInfo imageInfo in imageList)
            {
                switch (imageInfo.Type)
                {
                    case Img.Image.RallatoImage.ImageType.NONE:
                        break;
                    case Img.Image.RallatoImage.ImageType.MOVIES:
                        // Store movie location in patient file.
                        string patEdMovieFolder = PresenterMainForm.WorkingFolder + "\\Movies";

                        if (MakeFolder(patEdMovieFolder))
                        {
                            string imageName = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") +
                                               ".wmv";
                            string imageDescription = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss");
                            string sourceMovie = imageInfo.Filepath;
                            string destMovie = patEdMovieFolder + "\\" + imageName;
                        }
                        break;
                    default:
                        // Store image jpg location in patient file.
                        string patEdImagesFolder = PresenterMainForm.WorkingFolder + "Images";
                        if (MakeFolder(patEdImagesFolder))
                        {
                            string imageName = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss") + ".jpg";

                            string imageDescription = imageInfo.DateTime.ToLocalTime().ToString("yyyy'-'MM'-'dd' 'HH'-'mm'-'ss");
                            string sourceJpg = imageInfo.Filepath;
                            string destJpg = patEdImagesFolder + "\\" + imageName;

                            // touch the PlayerItems so the layout gets redone
                            PlayerItem newItem = new PlayerItem();
                            newItem.PlayerItemType = EPlayerItemType.Image;
                            newItem.Folder = patEdImagesFolder;
                            newItem.File = imageName;
                            newItem.Description = imageDescription;
                            newItem.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);
                            // The image id travels in TopicID, matching the convention used by the
                            // most-recent-exam path.
                            newItem.TopicID = imageInfo.Id;
                            if (fromCaseOutline == true)
                            {
                                newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
                            }
                            else
                            {
                                newItem.PlayerItemOrigin = EPlayerItemOrigin.Image;
                            }
                            newItem.ImageIndex = (int)EPlayerItemImageIndex.Image;
                            PlayerItems.Add(newItem);

                            if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
                            {
                                MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
                            }
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Seeds a "Standard Outline" theme from caseOutlineSetup.xml in the patient-education
        /// folder, adding a player item for every entry marked selected. It stops when the file is
        /// missing or when a theme with that name already exists, so the file only feeds the theme
        /// while none exists.
        /// </summary>
        public void ReadFromXMLFile()
        {
            if (_selectedPatient == null) return;

            string file;

            if (PatientEducationFolder != null)
            {
                // The folder path already ends with a backslash, so plain concatenation forms the
                // full file name.
                file = PatientEducationFolder + @"caseOutlineSetup.xml";
                XmlDocument xmlDoc = new XmlDocument();

                try
                {
                    // Only a missing file is caught; a malformed file or missing directory lets
                    // its exception leave the method.
                    xmlDoc.Load(file);
                }
                catch (FileNotFoundException)
                {
                    return;
                }

                ThemeManager the1ThemeManager = new ThemeManager("PresCaseTempl", typeof(CaseTemplateTheme),
                                                                 Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);

                foreach (Rallato.Common.Interfaces.Settings.ITheme aTheme in the1ThemeManager.Themes)
                {
                    if (aTheme.ThemeName == "Standard Outline")
                    {
                        return;
                    }
                }

                // The nine default nodes fix the theme's item order; the include flags marked true
                // here are the defaults before the file's selections are applied.
                CaseTemplateTheme the1Theme = new CaseTemplateTheme(ImageIsInstalled);
                the1Theme.ThemeName = "Standard Outline";
                the1Theme.TemplateItems.Nodes.Clear();

                the1Theme.TemplateItems.Nodes.AddRange(new CaseTemplateNode[]
                                                           {
                                                               new CaseTemplateNode("Patient Chart(Charting View)", true),
                                                               new CaseTemplateNode("Patient Chart(Arch View)", false),
                                                               new CaseTemplateNode("Patient Chart(Model View)", false),
                                                               new CaseTemplateNode("Patient Images - Most Recent Exam",
                                                                                    false),
                                                               new CaseTemplateNode("Patient Images - Affected Teeth in Case",
                                                                                    false),
                                                               new CaseTemplateNode("Patient Education Topic(s)", true),
                                                               new CaseTemplateNode("Insurance Benefit Information", false),
                                                               new CaseTemplateNode("Case Detail", true),
                                                               new CaseTemplateNode("Informed Consent Form(s)", true)
                                                           });

                // Walks two levels: the document's children and each child's children, which for a
                // typical file are the root's item elements, e.g. a root holding an element with
                // selected="true" and the text "Case Detail".
                XmlNodeList nodeColl = xmlDoc.ChildNodes;
                if (nodeColl != null)
                {
                    for (int i = 0; i < nodeColl.Count; i++)
                    {
                        XmlNodeList childNodeColl = nodeColl[i].ChildNodes;
                        if (childNodeColl != null)
                        {
                            for (int j = 0; j < childNodeColl.Count; j++)
                            {
                                XmlNode selectedNode = childNodeColl[j];
                                bool IsSelected = false;
                                try
                                {
                                    // Nodes with no attributes (text or comments) or without a
                                    // selected attribute throw here and are skipped; only the
                                    // exact, case-sensitive value "true" counts as selected.
                                    IsSelected = ((selectedNode.Attributes.GetNamedItem("selected").InnerText == "true") ? true : false);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                                if (IsSelected == true)
                                {
                                    // The element's inner text must match one of these labels
                                    // exactly; unmatched text is ignored. Each recognized entry
                                    // adds its player item, then updates the theme's node list
                                    // through Contains, Remove and Add, whose matching depends on
                                    // CaseTemplateNode equality.
                                    switch (selectedNode.InnerText)
                                    {
                                        case "Patient Chart (Charting View)":
                                            AddToPlayerItems(
                                                (int)EScreenPlayerItems.PatientChartButtonChartView);
                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Patient Chart(Charting View)", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Patient Chart(Charting View)", true));
                                            }
                                            break;
                                        case "Patient Chart (Arch View)":
                                            AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonArchView);
                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Arch View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Patient Chart(Arch View)", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Patient Chart(Arch View)", true));
                                            }
                                            break;
                                        case "Patient Chart (Model View)":
                                            AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonModelView);
                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart (Model View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Patient Chart (Model View)", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Patient Chart (Model View)", true));
                                            }
                                            break;
                                        case "Informed Consent Form(s)":
                                            // Informed consent and case detail are added only for
                                            // a saved case with a positive id; without one the
                                            // entry is ignored.
                                            if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                                            {
                                                AddToPlayerItems((int)EScreenPlayerItems.IformedConsentButton);
                                                if (the1Theme.TemplateItems.Nodes.Contains(
                                                    new CaseTemplateNode("Informed Consent Form(s)", true)))
                                                {
                                                    the1Theme.TemplateItems.Nodes.Remove(
                                                        new CaseTemplateNode("Informed Consent Form(s)", false));

                                                    the1Theme.TemplateItems.Nodes.Add(
                                                        new CaseTemplateNode("Informed Consent Form(s)", true));
                                                }
                                            }
                                            break;
                                        case "Insurance Benefit Information":
                                            AddToPlayerItems((int)EScreenPlayerItems.InsuranceBenefitsMenuItem);
                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Insurance Benefit Information", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Insurance Benefit Information", true));
                                            }
                                            break;
                                        case "Case Detail":
                                            if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                                            {
                                                AddToPlayerItems((int)EScreenPlayerItems.CaseDetailsMenuItem);
                                                if (the1Theme.TemplateItems.Nodes.Contains(
                                                    new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                                {
                                                    the1Theme.TemplateItems.Nodes.Remove(
                                                        new CaseTemplateNode("Case Detail", false));

                                                    the1Theme.TemplateItems.Nodes.Add(
                                                        new CaseTemplateNode("Case Detail", true));
                                                }
                                            }
                                            break;
                                        case "Patient Education Topics":
                                            DisplayPatEdTopics = true;
                                            AddProcedureTopicsToPlayerList();
                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Patient Education Topics", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Patient Education Topics", true));
                                            }
                                            break;
                                        case "Patient Images-Most Recent Exam":
                                            AddMostRecentExamToPlayerItems();

                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode("Patient Images-Most Recent Exam", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode("Patient Images-Most Recent Exam", true));
                                            }
                                            break;
                                        case "Patient Images-Affected Teeth in Case":
                                            AddImagesAffectedTeethToPlayerItem();

                                            if (the1Theme.TemplateItems.Nodes.Contains(
                                                new CaseTemplateNode("Patient Chart(Charting View)", true)))
                                            {
                                                the1Theme.TemplateItems.Nodes.Remove(
                                                    new CaseTemplateNode(
                                                        "Patient Images-Affected Teeth in Case", false));

                                                the1Theme.TemplateItems.Nodes.Add(
                                                    new CaseTemplateNode(
                                                        "Patient Images-Affected Teeth in Case", true));
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            } // end loop
                        } // end if
                    } // end if
                }
                // The built theme is registered with the shared themes, so later calls find
                // "Standard Outline" and skip this file.
                the1ThemeManager.SharedThemes.Add(the1Theme);
            }
        }

        /// <summary>
        /// Returns the active item, or null when none has been activated yet.
        /// </summary>
        public PlayerItem GetActiveGroupPlayerItem()
        {
            if (ActivePlayerItem != null)
            {
                return ActivePlayerItem;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reacts only in TxPlanner flavor. The delete tool is enabled before the tag check, so
        /// clicking a group without a PlayerItem tag enables delete but activates nothing. Also
        /// called directly by SetFirstItemOnListActive and the delete handler to simulate a click.
        /// </summary>
        public void CaseOutLineGroupClick(object sender, GroupEventArgs e)
        {
            if (ControlFlavor == EControlFlavor.TxPlanner)
            {
                ultraToolbarsManager1.Tools["DeleteCasePresentationItem"].SharedProps.Enabled = true;

                if (((PlayerItem)e.Group.Tag) == null)
                {
                   return;
                }
                CaseOutlineExplorerBar.ActiveGroup = e.Group;
                ActivePlayerItem = ((PlayerItem)e.Group.Tag);

                GroupDoubleClick();
            }

        }

        /// <summary>
        /// Dispatches on ActivePlayerItem's type to the matching event raiser, so ActivePlayerItem
        /// must be set before calling. Chart, insurance, consent and case-detail items also need a
        /// selected patient; topics, snapshots and images raise their events with a file URL and
        /// display name.
        /// </summary>
        public void GroupDoubleClick()
        {
            switch (ActivePlayerItem.PlayerItemType)
            {
                case EPlayerItemType.WelcomePage :

                    if (WelcomePageClickedEvent != null)
                    {                
                        WelcomePageClickedEvent(this, new pe_args());
                    }

                    break;

                case EPlayerItemType.Charting :

                    if (Patient != null)
                    {
                        patientChartView_click();
                    }
                break;

                case EPlayerItemType.ChartArch :

                    if (Patient != null)
                    {
                        patientChartArchView_click();
                    }
                break;

                case EPlayerItemType.ChartArch3 :

                    if (Patient != null)
                    {
                        patientChart3DView_click();
                    }
                break;

                // The main form's background is blanked before the patient check, so it is cleared
                // even when no patient is selected.
                case EPlayerItemType.InsuranceBenefits :

                    MainForm.SetBlankBackground();
                    if (Patient != null)
                    {
                        insBenefitInfo_click();
                    }
                break;

                case EPlayerItemType.InformedConsent :

                    MainForm.SetBlankBackground();
                    if (Patient != null)
                    {
                        infConsentForm_click();
                    }
                break;

                case EPlayerItemType.CaseDetail :

                    if (Patient != null)
                    {
                        caseDetail_click();
                    }
                break;

                case EPlayerItemType.Topic :
                case EPlayerItemType.IndTopic :

                    if (PatEducationClickedEvent != null)
                    {
                        pe_args pe_click_args = new pe_args();
                        PETopicRecord aTopicRecord = new PETopicRecord();
                        // The load result is not checked; when the record ends up with a
                        // non-positive TopicId or no multimedia file name, an empty URL is sent
                        // and only the title is passed on.
                        aTopicRecord.Load<PETopicRecord>(ActivePlayerItem.TopicID);

                        if ((aTopicRecord != null) && (aTopicRecord.TopicId > 0) && (aTopicRecord.MultimediaFileName.Length > 0))
                        {
                            pe_click_args.URL = PatientEducationFolder + aTopicRecord.MultimediaFileName;
                        }
                        else
                        {
                            pe_click_args.URL = String.Empty;
                        }
                        pe_click_args.Name = aTopicRecord.Title;

                        PatEducationClickedEvent(this, pe_click_args);
                    }
                break;

                case EPlayerItemType.SnapShot :

                    if (PatSnapShotClickedEvent != null)
                    {
                        pe_args pe_click_args = new pe_args();
                        pe_click_args.URL = ActivePlayerItem.FilePath;

                        pe_click_args.Name = ActivePlayerItem.Description;

                        PatSnapShotClickedEvent(this, pe_click_args);
                    }
                break;

                // The image is shown from FilePath plus ".jpg": an existing file is reused,
                // otherwise the imaging service exports one using the patient id and the image id
                // stored in TopicID. The event fires only when a file is available.
                case EPlayerItemType.Image :
                
                    if (PatImageClickedEvent != null)
                    {
                        // Copy Image from blob to jpg format
                        string patEdImagesFolder = PresenterMainForm.WorkingFolder + "Images";

                        if (MakeFolder(patEdImagesFolder))
                        {
                            bool gotFile = false;

                            if(System.IO.File.Exists(ActivePlayerItem.FilePath + ".jpg"))
                            {
                                gotFile = true;
                            }
                            else if (Img.Image.RallatoImage.Service.MakeJPEGCopyOfImage(Patient.PatientId, ActivePlayerItem.TopicID, ActivePlayerItem.FilePath + ".jpg"))
                            {
                                gotFile = true;
                            }

                            if (gotFile)
                            {
                                pe_args pe_click_args = new pe_args();
                                pe_click_args.URL = ActivePlayerItem.FilePath + ".jpg";
                                pe_click_args.Name = ActivePlayerItem.Description;
                                PatImageClickedEvent(this, pe_click_args);
                            }
                        }
                    }
                break;
            }
        }

        /// <summary>
        /// Raised only when a handler is attached and a case is loaded.
        /// </summary>
        void caseDetail_click()
        {
            if (CaseDetailsClickedEvent != null && CurrentCase != null)
            {
                CaseDetailsClickedEvent(this, CurrentCase);
            }
        }

        /// <summary>
        /// Requires a loaded case even though only the selected patient is passed to the handler.
        /// </summary>
        void insBenefitInfo_click()
        {
            if (InsBenefitesClickedEvent != null && CurrentCase != null)
            {
                InsBenefitesClickedEvent(this, (_selectedPatient));
            }
        }
        /// <summary>
        /// Copying the delegate to a local keeps the null check and the call on the same handler
        /// list even if a handler is removed between them.
        /// </summary>
        void infConsentForm_click()
        {
            var eventHandler = InformedConsentFormClickedEvent;
            if (eventHandler != null)
            {
                eventHandler(Patient, CurrentCase);
            }
        }
        /// <summary>
        /// The three chart raisers differ only in which event they fire; each sends an empty
        /// pe_args and does nothing without a handler.
        /// </summary>
        void patientChartArchView_click()
        {
            if (pictureChartArchViewClickedEvent != null)
            {
                pictureChartArchViewClickedEvent(this, new pe_args());
            }
        }

        void patientChart3DView_click()
        {
            if (pictureChartMouthViewClickedEvent != null)
            {
                pictureChartMouthViewClickedEvent(this, new pe_args());
            }
        }

        void patientChartView_click()
        {
            if (pictureChartViewClickedEvent != null)
            {
                pictureChartViewClickedEvent(this, new pe_args());
            }
        }

        /// <summary>
        /// Bridges PlayerItems notifications to the explorer bar: a clear removes all groups, an
        /// insert creates groups for the inserted items, a delete removes groups by description.
        /// Other actions are ignored and other reasons are logged to the console.
        /// </summary>
        private void PlayerItem_InfoChangedEvent(Object changedObject, POAEventArgs e)
        {
            switch (e.Reason)
            {
                case (EInfoChangedReason.CollectionCleared):
                    CaseOutlineExplorerBar.Groups.Clear();
                    break;

                case (EInfoChangedReason.Action):
                    switch (e.Specifics)
                    {
                        case (EPOAEventSpecifics.Insert):
                            AddPlayerItems((object[])e.ModifiedObjects);
                            break;

                        case (EPOAEventSpecifics.Delete):
                            RemoveItemsFromExplorerBar((object[])e.ModifiedObjects);
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    Console.WriteLine("UnexpectedType encountered in PlayerItem_InfoChangedEvent");
                    break;
            }
        }

        /// <summary>
        /// Rebuilds every group from the current collection; run when a new PlayerItems collection
        /// is assigned, before its notifications are subscribed.
        /// </summary>
        void Populate()
        {
            // Clear the list of any groups.
            CaseOutlineExplorerBar.Groups.Clear();

            if (_playerItemArray != null)
            {
                // Add a new group for each item in the Item Array.
                foreach (PlayerItem pi in _playerItemArray)
                {
                    AddPlayerItem(pi);
                }
            }
        }

        void AddPlayerItems(object[] items)
        {
            foreach (PlayerItem pi in items)
            {
                AddPlayerItem(pi);
            }
        }

        /// <summary>
        /// Looks each removed item's group up by its description; items without a group are
        /// skipped, and any failure shows an error message instead of propagating.
        /// </summary>
        void RemoveItemsFromExplorerBar(object[] items)
        {
            try
            {
                if (CaseOutlineExplorerBar.Groups.Count > 0)
                {
                    foreach (PlayerItem pi in items)
                    {
                        UltraExplorerBarGroup group = CaseOutlineExplorerBar.Groups[pi.Description];
                        if (group != null)
                        {
                            CaseOutlineExplorerBar.Groups.Remove(group);
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to delete a group.", "Pelnero Dental Systems", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enables or disables the Add Case Presentation Item popup on its own, leaving the other
        /// toolbar tools as they are.
        /// </summary>
        public void EnablePopupMenuItem(bool enable)
        {
            ultraToolbarsManager1.Tools["AddPresentationItemPopulMenu"].SharedProps.Enabled = enable;
        }

        /// <summary>
        /// Turns one PlayerItem into an explorer-bar group. It enforces the 35-group limit, skips
        /// duplicate descriptions, places the group by VisiblePosition, activates the first group
        /// of an empty bar, and then writes the whole outline back to the saved case unless a case
        /// load or launch-show mode is in effect.
        /// </summary>
        void AddPlayerItem(PlayerItem pi)
        {
            try
            {
                if (pi == null)
                {
                    return;
                }

                // With 35 or more groups, only core items (case detail, chart views, informed
                // consent, insurance) are still admitted; any other item is dropped here without a
                // group.
                if (CaseOutlineExplorerBar.Groups.Count > 34)
                {
                    if (ControlFlavor == EControlFlavor.TxPlanner)
                    {
                        MainForm.EnableAddMenuItemsInAllPanels(false /*not all items enabled*/);
                    }

                    if ((pi.PlayerItemType == EPlayerItemType.CaseDetail) ||
                        (pi.PlayerItemType == EPlayerItemType.ChartArch) ||
                        (pi.PlayerItemType == EPlayerItemType.ChartArch3) ||
                        (pi.PlayerItemType == EPlayerItemType.Charting) ||
                        (pi.PlayerItemType == EPlayerItemType.InformedConsent) ||
                        (pi.PlayerItemType == EPlayerItemType.InsuranceBenefits))
                    {
                        // A core item frees a slot by removing the last individual topic found
                        // among the first 35 collection entries; if none exists, the item is still
                        // added below, going past 35.
                        for (int i = 34; i >= 0; i--)
                        {
                            PlayerItem playerItemFromList = (PlayerItem) _playerItemArray[i];

                            if (playerItemFromList.PlayerItemType == EPlayerItemType.IndTopic)
                            {
                                _playerItemArray.Remove(playerItemFromList);
                                break;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                // Admitted items re-enable the TxPlanner add menus, including right after they
                // were disabled above.
                if (ControlFlavor == EControlFlavor.TxPlanner)
                {
                    MainForm.EnableAddMenuItemsInAllPanels(true /*all items enabled*/);
                }

                try
                {
                    // A group key already in use means an item with the same description is shown,
                    // so this one stays in PlayerItems without a group. An unknown key makes the
                    // indexer throw, which the empty catch treats as not present.
                    if (CaseOutlineExplorerBar.Groups[pi.Description] != null)
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                }


                if (CurrentCase != null)
                {
                    ultraToolbarsManager1.Tools["PrintCasePresentationItem"].SharedProps.Enabled = true;
                }

                UltraExplorerBarGroup group = new UltraExplorerBarGroup();
                // The key is the trimmed description while the visible text keeps it as given.
                group.Key = pi.Description.Trim();
                group.Text = pi.Description;
                group.Tag = pi;
                group.Settings.ShowExpansionIndicator = DefaultableBoolean.False;
                group.Settings.AppearancesSmall.HeaderAppearance.Image = _images[pi.ImageIndex];


                bool inserted = false;
                // Insert item after explorerBar item with higher Visible position.
                foreach (UltraExplorerBarGroup item in CaseOutlineExplorerBar.Groups)
                {
                    if (item.Tag != null)
                    {
                        PlayerItem itemFromList = item.Tag as PlayerItem;

                        if (itemFromList.VisiblePosition > pi.VisiblePosition)
                        {
                            CaseOutlineExplorerBar.Groups.Insert(item.Index, group);
                            CaseOutlineExplorerBar.Groups[group.Key].Settings.AppearancesSmall.Appearance.Image =
                                _images[pi.ImageIndex];
                            CaseOutlineExplorerBar.Groups[group.Key].Settings.ShowExpansionIndicator = DefaultableBoolean.False;
                            inserted = true;

                            if (item.Index == 0)
                            {
                                CaseOutlineExplorerBar.ActiveGroup = group;
                                CaseOutlineExplorerBar.SelectedGroup = group;
                            }
                            break;
                        }
                    }
                }

                // If it didn't get inserted, we put it at the end.
                if (!inserted)
                {
                    CaseOutlineExplorerBar.Groups.Add(group);

                    // The first group in an empty bar becomes active and selected and enables the
                    // delete tool, so the user can act on it without clicking.
                    if (CaseOutlineExplorerBar.Groups.Count == 1)
                    {
                        try
                        {
                            UltraExplorerBarGroup itemGroup = (UltraExplorerBarGroup)
                                                              CaseOutlineExplorerBar.Groups.GetItem(0);

                            if (itemGroup != null)
                            {
                                ultraToolbarsManager1.Tools["DeleteCasePresentationItem"].SharedProps.Enabled = true;
                                CaseOutlineExplorerBar.ActiveGroup = itemGroup;
                                CaseOutlineExplorerBar.SelectedGroup = itemGroup;
                            }
                        }
                        catch (Exception xf)
                        {
                            Console.WriteLine("Something wrong in setting active group, Exception:" + xf.Message);
                        }
                    }
                }

                // Persistence runs for every admitted group outside loading, so adding N items
                // rewrites and saves the case's stored list N times.
                if ((CurrentCase != null) && (CurrentCase.CaseId > 0) && (_readFromTxPresenterItems == false) && PresenterMainForm.IsLaunchShowMode == false)
                {
                    UpdateTxCasePresenterItems();
                    _readFromTxPresenterItems = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Group exists in the Presenter Outline.", "Pelnero Dental Systems, Exception:" + ex.Message);
            }
        }
        /// <summary>
        /// Replaces the case's stored presenter items with one entry per player item, copying
        /// VisiblePosition into ItemPosition, then saves the case. Snapshot and welcome-page items
        /// have no stored form and are not persisted.
        /// </summary>
        void UpdateTxCasePresenterItems()
        {
            if (CurrentCase == null)
            {
                return;
            }

            TxPresenterItems newTxPresenterItems = CurrentCase.TxPresenterItems;
            newTxPresenterItems.Clear();
            foreach (PlayerItem pitem in PlayerItems)
            {
                switch (pitem.PlayerItemType)
                {
                    case (EPlayerItemType.Charting):
                        {
                            ChartViewInPresentationItem chartView = new ChartViewInPresentationItem();
                            chartView.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(chartView);
                            break;
                        }
                    case (EPlayerItemType.ChartArch):
                        {
                            ArchViewInPresentationItem archView = new ArchViewInPresentationItem();
                            archView.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(archView);
                            break;
                        }
                    case (EPlayerItemType.ChartArch3):
                        {
                            ModelViewInPresentationItem modelView = new ModelViewInPresentationItem();
                            modelView.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(modelView);
                            break;
                        }
                    case (EPlayerItemType.CaseDetail):
                        {
                            CaseDetailItem caseDetailItem = new CaseDetailItem();
                            caseDetailItem.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(caseDetailItem);
                            break;
                        }
                    case (EPlayerItemType.InformedConsent):
                        {
                            InformedConsentItem informedConsentItem = new InformedConsentItem();
                            informedConsentItem.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(informedConsentItem);
                            break;
                        }
                    case (EPlayerItemType.InsuranceBenefits):
                        {
                            InsuranceBenefitItem insuranceBenefitItem = new InsuranceBenefitItem();
                            insuranceBenefitItem.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(insuranceBenefitItem);
                            break;
                        }
                    case (EPlayerItemType.Topic): //patient ed topics to be displayed on the Item Array in Case Outline Explorer Bar
                        {
                            // The topic id is stored as a string; ReadFromTxPresenterItems reads
                            // individual topics back through Convert.ToInt32 in
                            // AddToPlayerItemsIndTopic.
                            PatientEdTopicInPresentationItem patEdTopic = new PatientEdTopicInPresentationItem(
                                pitem.TopicID.ToString(), pitem.Description);
                            patEdTopic.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(patEdTopic);
                            break;
                        }
                    case (EPlayerItemType.IndTopic):
                        {
                            IndPatientEdTopicInPresentationItem indPatEdTopic = new IndPatientEdTopicInPresentationItem(
                                                        pitem.TopicID.ToString(), pitem.Description);
                            indPatEdTopic.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(indPatEdTopic);
                            break;
                        }
                    case (EPlayerItemType.Image):
                        {
                            ImageViewInInPresentationItem imageItem = new ImageViewInInPresentationItem(pitem.Folder,
                                                                                                        pitem.Description,
                                                                                                        pitem.TopicID);
                            imageItem.ItemPosition = pitem.VisiblePosition;
                            newTxPresenterItems.Add(imageItem);
                            break;
                        }
                }
            }
            // Saves the case with the rebuilt list; the list was cleared in place above, so this
            // call writes whatever the loop produced.
            CurrentCase.DbUpdate();
        }

        /// <summary>
        /// Appends an individual topic at the end of the list. Convert.ToInt32 turns a null id into
        /// 0 and throws on non-numeric text.
        /// </summary>
        public void AddToPlayerItemsIndTopic(string topicID, string description)
        {
            PlayerItem newItem = new PlayerItem();
            newItem.Description = description;
            newItem.TopicID = System.Convert.ToInt32(topicID);
            newItem.PlayerItemType = EPlayerItemType.IndTopic;
            newItem.ImageIndex = (int)EPlayerItemImageIndex.IndTopic;
            newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
            newItem.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);


            PlayerItems.Add(newItem);

            if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
            {
                MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
            }
        }

        /// <summary>
        /// The description is used as both File and Description, and the image id goes into TopicID
        /// as for the other image paths.
        /// </summary>
        public void AddToPlayerItemsIndImage(string path, string description, int imageID)
        {
            PlayerItem newItem = new PlayerItem();
            newItem.PlayerItemType = EPlayerItemType.Image;
            newItem.Folder = path;
            newItem.File = description;
            newItem.Description = description;
            newItem.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);
            newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
            newItem.ImageIndex = (int)EPlayerItemImageIndex.Image;
            newItem.TopicID = imageID;
            PlayerItems.Add(newItem);

            if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
            {
                MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
            }
        }

        /// <summary>
        /// Maps a screen-item code to type, fixed description and icon, and appends the item at the
        /// end. Each description doubles as the group key, so a second item of the same kind gets
        /// no group. Codes not listed leave those fields unset.
        /// </summary>
        void AddToPlayerItems(int playerItemIndex)
        {
            PlayerItem newItem = new PlayerItem();
            newItem.VisiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);
            newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
            switch (playerItemIndex)
            {
                case (int)EScreenPlayerItems.PatientChartButtonChartView:
                    newItem.PlayerItemType = EPlayerItemType.Charting;
                    newItem.Description = "Patient Chart (Charting View)";
                    newItem.ImageIndex = (int)EPlayerItemImageIndex.Charting;
                    break;
                case (int)EScreenPlayerItems.PatientChartButtonArchView:
                    newItem.PlayerItemType = EPlayerItemType.ChartArch;
                    newItem.Description = "Patient Chart (Arch View)";
                    newItem.ImageIndex = (int)EPlayerItemImageIndex.Chart;
                    break;
                case (int)EScreenPlayerItems.PatientChartButtonModelView:
                    newItem.PlayerItemType = EPlayerItemType.ChartArch3;
                    newItem.Description = "Patient Chart (Model View)";
                    newItem.ImageIndex = (int)EPlayerItemImageIndex.Chart3D;
                    break;
                case (int)EScreenPlayerItems.IformedConsentButton: //informed consent
                    newItem.PlayerItemType = EPlayerItemType.InformedConsent;
                    newItem.Description = "Informed Consent Form(s)";
                    newItem.ImageIndex = (int) EPlayerItemImageIndex.InformedConsent;
                    break;
                case (int)EScreenPlayerItems.InsuranceBenefitsMenuItem:
                    newItem.PlayerItemType = EPlayerItemType.InsuranceBenefits;
                    newItem.Description = "Insurance Benefit Information";
                    newItem.ImageIndex = (int)EPlayerItemImageIndex.InsuranceBenefits;
                    break;
                case (int)EScreenPlayerItems.CaseDetailsMenuItem:
                    newItem.PlayerItemType = EPlayerItemType.CaseDetail;
                    newItem.Description = "Case Detail";
                    newItem.ImageIndex = (int)EPlayerItemImageIndex.CaseDetails;
                    break;
            }

            PlayerItems.Add(newItem);

            if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
            {
                MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
            }
        }

        
        /// <summary>
        /// Dispatches toolbar clicks by tool key. Any key not listed here, such as the theme
        /// buttons added by BuildCaseOutlineSetupMenu, is treated as a theme name and loads that
        /// outline theme.
        /// </summary>
        void CaseOutlineToolClickEvent(object sender, ToolClickEventArgs e)
        {
            string toolToClick = e.Tool.Key;
            switch (toolToClick)
            {
                case "Patient Chart (Charting View)":
                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonChartView); //chart view
                    break;
                case "Patient Chart (Arch View)":
                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonArchView);
                    break;
                case "Patient Chart (Model View)":
                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonModelView); //model view
                    break;
                case "Informed Consent Form(s)":
                    // Case-bound items need a saved case with a positive id; otherwise the user is
                    // told to create a case first.
                    if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                    {
                        AddToPlayerItems((int)EScreenPlayerItems.IformedConsentButton); //informed consent
                    }
                    else
                    {
                        MessageBox.Show(
                            "This feature is not available because there are no Cases for the selected patient.  Please create a Case for the selected patient in the Treatment Planner before accessing this feature.",
                            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case "Insurance Benefit Information":
                    AddToPlayerItems((int)EScreenPlayerItems.InsuranceBenefitsMenuItem); //ins benefit items
                    break;
                case "Case Detail":
                    if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                    {
                        AddToPlayerItems((int)EScreenPlayerItems.CaseDetailsMenuItem);
                    }
                    else
                    {
                        MessageBox.Show(
                            "This feature is not available because there are no Cases for the selected patient.  Please create a Case for the selected patient in the Treatment Planner before accessing this feature.",
                            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    break;
                case "Patient Images - Most Recent Exam":
                    AddMostRecentExamToPlayerItems();
                    break;
                case "Patient Images - Affected Teeth in Case":
                    AddImagesAffectedTeethToPlayerItem();
                    break;
                // Collects a bitmap for every snapshot item and a topic record for every topic
                // item, then runs the case report; a Printed or UnPrinted result records the
                // printed case id.
                case "PrintCasePresentationItem": // print case
                    if (CurrentCase != null)
                    {
                        ArrayList images = new ArrayList();
                        if ((PlayerItems != null) && (PlayerItems.Count > 0))
                        {
                            PlayerItem firstLineItem = null;
                            for (int i = 0; i < PlayerItems.Count; i++)
                            {
                                firstLineItem = (PlayerItem)PlayerItems[i];

                                if (firstLineItem != null)
                                {
                                    if (firstLineItem.PlayerItemType == EPlayerItemType.SnapShot)
                                    {
                                        images.Add((Bitmap)Image.FromFile(firstLineItem.FilePath));
                                    }
                                }
                            }
                        }

                        // topics stays null only when there are no items, so the report receives
                        // null rather than an empty list in that case.
                        ArrayList topics = null;
                        if ((PlayerItems != null) && (PlayerItems.Count > 0))
                        {
                            topics = new ArrayList();
                            PlayerItem firstLineItem = null;
                            for (int i = 0; i < PlayerItems.Count; i++)
                            {
                                firstLineItem = (PlayerItem)PlayerItems[i];

                                if (firstLineItem != null)
                                {
                                    if ((firstLineItem.PlayerItemType == EPlayerItemType.Topic) ||
                                        (firstLineItem.PlayerItemType == EPlayerItemType.IndTopic))
                                    {
                                        PETopicRecord tr = new PETopicRecord();
                                        if (tr.Load<PETopicRecord>(firstLineItem.TopicID))
                                        {
                                            topics.Add(tr);
                                        }
                                    }
                                }
                            }
                        }

                        //invoke report

                        TreatmentCaseBiz theTreatmentCaseBiz = new TreatmentCaseBiz(Rallato.Common.EPelneroModule.FrontEnd);
                        EPrintStatus printStatus = theTreatmentCaseBiz.RunReport(_selectedPatient, CurrentCase, images, topics);
                        if ((printStatus == EPrintStatus.Printed) || (printStatus == EPrintStatus.UnPrinted))
                        {
                            PrintedCaseId = CurrentCase.CaseId;
                        }
                    }
                    else
                    {
                        MessageBox.Show("The selected treatment case does not have any procedures.  You may add procedures to this treatment case using the Chart or Ledger.", "Pelnero Dental System", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;

                // Removes the active item: in TxPlanner flavor blanks the main form and, for
                // topics, raises removeItemEvent with the multimedia path. It then shifts later
                // positions down, re-enables add menus below the limit, activates a neighbouring
                // group and rewrites the case's stored list.
                case "DeleteCasePresentationItem": //remove chosen item from the pod
                    {
                        if (ControlFlavor == EControlFlavor.TxPlanner)
                        {
                            MainForm.SetBlankBackground();
                        }
                        int itemToDelete = 0;
                        if (CaseOutlineExplorerBar.Groups.Count > 0)
                        {
                            if (CaseOutlineExplorerBar.ActiveGroup != null)
                            {
                                itemToDelete = PlayerItems.IndexOf(CaseOutlineExplorerBar.ActiveGroup.Tag);
                                PlayerItem playerItem = (PlayerItem)PlayerItems[itemToDelete];
                                if (playerItem != null)
                                {
                                    if ((playerItem.PlayerItemType == EPlayerItemType.Topic) ||
                                        (playerItem.PlayerItemType == EPlayerItemType.IndTopic))
                                    {
                                        PETopicRecord tr = new PETopicRecord();
                                        tr.Load<PETopicRecord>(playerItem.TopicID);
                                        if (tr != null)
                                        {
                                            pe_args p_args = new pe_args();
                                            p_args.URL = PatientEducationFolder + tr.MultimediaFileName;
                                            if (ControlFlavor == EControlFlavor.TxPlanner)
                                            {
                                                removeItemEvent(p_args);
                                            }
                                        }
                                    }
                                }

                                int visiblePos = playerItem.VisiblePosition;

                                PlayerItems.RemoveAt(itemToDelete);

                                // Renumbering assumes positions match list indexes. Example:
                                // positions 0,1,2,3, delete position 1; remaining items 2 and 3
                                // are renumbered to 1 and 2.
                                if (visiblePos >= 0)
                                {
                                    for (int j = visiblePos; j < PlayerItems.Count; j++)
                                    {
                                        PlayerItem pItem = (PlayerItem)PlayerItems[j];
                                        PlayerItem pItem1 = (PlayerItem)PlayerItems[j];
                                        int tmp = pItem1.VisiblePosition - 1;
                                        pItem1.VisiblePosition = tmp;
                                        pItem.VisiblePosition = tmp;
                                    }
                                }
                            }
                        }
                        if ((CaseOutlineExplorerBar.Groups.Count > 0) &&
                            (CaseOutlineExplorerBar.Groups.Count <= 34))
                        {
                            if (ControlFlavor == EControlFlavor.TxPlanner)
                            {
                                MainForm.EnableAddMenuItemsInAllPanels(true /*all items enabled*/);
                            }
                        }

                        // These counts are read after RemoveAt, so they reflect the bar as updated
                        // by any delete notification. Example: with 4 groups, deleting index 1
                        // activates the new index 1; deleting index 3 leaves 3 groups, so index 2
                        // becomes active.
                        if (CaseOutlineExplorerBar.Groups.Count <= 0)
                        {
                            ultraToolbarsManager1.Tools["DeleteCasePresentationItem"].SharedProps.Enabled = false;
                        }
                        else if (itemToDelete < CaseOutlineExplorerBar.Groups.Count)
                        {
                            CaseOutlineExplorerBar.ActiveGroup = (UltraExplorerBarGroup)CaseOutlineExplorerBar.Groups.GetItem(itemToDelete) != null
                                                             ? (UltraExplorerBarGroup)
                                                               CaseOutlineExplorerBar.Groups.GetItem(itemToDelete)
                                                             : null;
                            if ((CaseOutlineExplorerBar.Groups.Count > 0) && (CaseOutlineExplorerBar.ActiveGroup != null))
                            {
                                var GroupClickArgs = new GroupEventArgs(CaseOutlineExplorerBar.ActiveGroup);
                                CaseOutLineGroupClick(CaseOutlineExplorerBar, GroupClickArgs);
                            }
                        }
                        else if (itemToDelete == CaseOutlineExplorerBar.Groups.Count)
                        {
                            //This means we are deleting the last item in list
                            //So we have to set the previous item as active
                            itemToDelete = itemToDelete - 1;
                            if (itemToDelete >= 0)
                            {
                                CaseOutlineExplorerBar.ActiveGroup =
                                    (UltraExplorerBarGroup)CaseOutlineExplorerBar.Groups.GetItem(itemToDelete);

                                if ((CaseOutlineExplorerBar.Groups.Count > 0) && (CaseOutlineExplorerBar.ActiveGroup != null))
                                {
                                    var GroupClickArgs = new GroupEventArgs(CaseOutlineExplorerBar.ActiveGroup);
                                    CaseOutLineGroupClick(CaseOutlineExplorerBar, GroupClickArgs);
                                }
                            }
                        }

                        UpdateTxCasePresenterItems();
                    }
                    break;
                case "WelcomePageSetup": //show welcome page
                    WelcomePageSetup.LaunchForm(_selectedPatient);
                    break;
                case "ClearOutline":
                    // Only clears the collection; its clear notification empties the bar, and the
                    // case's stored list is not rewritten here.
                    PlayerItems.Clear();
                    break;
                case "CasePresentationOutlineSetupForm":
                    CaseTemplateLayoutsForm caseTemplateLayoutsForm =
                        new CaseTemplateLayoutsForm("", ImageIsInstalled, _caseTemplateThemeManager);
                    // The menu is rebuilt only when the dialog returns OK, so added or renamed
                    // themes appear as buttons.
                    if (caseTemplateLayoutsForm.ShowDialog() == DialogResult.OK)
                    {
                        BuildCaseOutlineSetupMenu();
                    }
                    break;
                case "Launch Show":
                    this.LaunchShow_click();
                    break;

                default:
                    GetPresenterItemsFromTheme(false, e.Tool.Key);
                    break;
            }
        }

// ReSharper disable once InconsistentNaming
        public void GetPresenterItemsFromTheme(bool defaultItem, string toolbarkey)
        {
            if (defaultItem)
            {
                if (_flavor != EControlFlavor.TxPlanner)
                {
                    // load from the Preferences.CaseOutLine.DefaultCaseOutlineTheme setting
                    TxCaseHelper.PaneBSettingOptions.LoadFromCustFile();
                }

                //Set the default Theme to Standard Outline
                toolbarkey = TxCaseHelper.DefaultCasePresentationOutline;
                if (toolbarkey == null)
                {
                    const string tempInfSection = "TxPlanner";
                    const string tempInfString = "DEFCASEOUTLINETHEME";
                    string tempString = RegFuncs.GetInfString(tempInfSection, tempInfString, "Standard Outline");

                    TxCaseHelper.DefaultCasePresentationOutline = tempString;
                    toolbarkey = tempString;
                }
            }
            // The list is cleared before the theme is searched, so an unmatched name still empties
            // the outline.
            PlayerItems.Clear();
            ThemeManager the1ThemeManager = new ThemeManager("PresCaseTempl", typeof(CaseTemplateTheme),
                                                             Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.FlexBase);

            //If not standard outline then use the selectedTheme from the treatment planner or themes and set them in player item list
            bool hasStandardOutline = false;
            foreach (Rallato.Common.Interfaces.Settings.ITheme the1Temp in the1ThemeManager.Themes)
            {
                if (the1Temp.ThemeName == "Standard Outline")
                {
                    hasStandardOutline = true;
                    break;
                }
            }
            if (!hasStandardOutline)
            {
                the1ThemeManager.ReservedThemes.Add(_caseTemplateThemeManager.GetDefaultTheme());
            }

            // Every theme is cast to CaseTemplateTheme, since this manager is created with that
            // theme type; names are compared exactly.
            foreach (Rallato.Common.Interfaces.Settings.ITheme theTheme in the1ThemeManager.Themes)
            {
                CaseTemplateTheme the1Theme = (CaseTemplateTheme)theTheme;
                if (toolbarkey == theTheme.ThemeName)
                {
                    // Nodes are added in the theme's order, and only those with Include set are
                    // turned into player items.
                    foreach (CaseTemplateNode item in the1Theme.TemplateItems.Nodes)
                    {
                        if (item.Include == true)
                        {
                            switch (item.Description)
                            {
                                case "Patient Chart(Charting View)":
                                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonChartView);
                                    break;
                                case "Patient Chart(Arch View)":
                                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonArchView);
                                    break;
                                case "Patient Chart(Model View)":
                                    AddToPlayerItems((int)EScreenPlayerItems.PatientChartButtonModelView);
                                    break;
                                case "Patient Images - Most Recent Exam":
                                    AddMostRecentExamToPlayerItems();
                                    break;
                                case "Patient Images - Affected Teeth in Case":
                                    AddImagesAffectedTeethToPlayerItem();
                                    break;
                                case "Case Detail":
                                    AddToPlayerItems((int)EScreenPlayerItems.CaseDetailsMenuItem);
                                    break;
                                case "Patient Education Topic(s)":
                                    AddProcedureTopicsToPlayerList();
                                    break;
                                case "Insurance Benefit Information":
                                    AddToPlayerItems((int)EScreenPlayerItems.InsuranceBenefitsMenuItem);
                                    break;
                                case "Informed Consent Form(s)":
                                    AddToPlayerItems((int)EScreenPlayerItems.IformedConsentButton);
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for a new case: removes case-outline items (all items in TxPlanner
        /// flavor), renumbers the survivors from 0, appends the case's stored items after them and
        /// sorts by position. Example outside TxPlanner: a CaseOutline chart and an Image-origin
        /// image at 5 leave the image at 0, loaded items from 1.
        /// </summary>
        public void RecreatePlayerList()
        {
            // Remove all cases dependent player items
            ArrayList itemsToRemove = new ArrayList();
            // Candidates are gathered first and removed afterwards, so PlayerItems is not changed
            // while it is being enumerated.
            foreach (PlayerItem pi in PlayerItems)
            {
                if ((pi.PlayerItemOrigin == EPlayerItemOrigin.CaseOutline) || (_flavor == EControlFlavor.TxPlanner))
                {
                    itemsToRemove.Add(pi);
                }
            }

            foreach (PlayerItem pi in itemsToRemove)
            {
                PlayerItems.Remove(pi);
            }

            // Extract the TxPresentationItems from the TxCase and populate them accordingly
            // in PlayerItems.
            int visPos = 0;
            foreach (PlayerItem pi in PlayerItems)
            {
                pi.VisiblePosition = visPos++;
            }

            ReadFromTxPresenterItems();

            SortPlayerItemsByVisiblePosition();
        }

        /// <summary>
        /// Removes every item one at a time, each through its own delete notification, reloads the
        /// case's stored items and activates the first one outside show mode.
        /// </summary>
        public void RefreshPlayerList()
        {
            // Remove all cases dependent player items
            ArrayList itemsToRemove = new ArrayList();
            foreach (PlayerItem pi in PlayerItems)
            {
                itemsToRemove.Add(pi);
            }

            foreach (PlayerItem pi in itemsToRemove)
            {
                PlayerItems.Remove(pi);
            }

            ReadFromTxPresenterItems();
            SetFirstItemOnListActive(false);
        }

        /// <summary>
        /// function to get the teeth from the procedures of the current teatment case. Each teeth to be added to the
        /// patient images Active Teeth checklist is added to an arraylist. It later converts the array list to a string array
        /// and returns to the caller function
        /// </summary>
        /// <returns>
        /// string[]
        /// a string array containing all the teeth involved in the procedure of the currentCase
        /// </returns>
        public string[] GetTeethForProceduresInCase()
        {
            // Do not display images from methods which have been entered without tooth info
            ArrayList filteredTeethList = new ArrayList();
            if (CurrentCase != null)
            {
                foreach (IProgressItemContainer theProc in CurrentCase.FilteredProcedures)
                {
                    ERallatoToothNumber[] teethNum = ((ProcedureContainer)theProc).AffectedTeeth;
                    foreach (ERallatoToothNumber aTeethNum in teethNum)
                    {
                        string toothToAdd = MouthFilter.GetToothString(aTeethNum);
                        if ((toothToAdd.Length > 0) && (filteredTeethList.Contains(toothToAdd) == false))
                        {
                            filteredTeethList.Add(toothToAdd);
                        }
                    }
                }
            }
            string[] stringArray = (string[])filteredTeethList.ToArray(typeof(string));
            return stringArray;
        }

        /// <summary>
        /// Gathers the patient-education topics linked to each procedure code in the case,
        /// de-duplicated through ArrayList.Contains and thus PETopicRecord's Equals, and appends
        /// one Topic item per record with consecutive positions.
        /// </summary>
        public void AddProcedureTopicsToPlayerList()
        {
            // Add PatEd Topics for procedures in this case.
            ArrayList topicsAdded = new ArrayList();
            if (CurrentCase != null)
            {
                foreach (IProgressItemContainer item in CurrentCase.FilteredProcedures)
                {
                    foreach (PELinkRecord l in PELinkRecord.LoadAllByProc(((ProcedureContainer)item).ProcedureCodeId))
                    {
                        PETopicRecord t = new PETopicRecord(l.TopicId);
                        if (t != null)
                        {
                            if (topicsAdded.Contains(t) == false)
                            {
                                topicsAdded.Add(t);
                            }
                        }
                    }
                }

                int visiblePosition = (PlayerItems != null ? PlayerItems.Count : 0);
                foreach (PETopicRecord item in topicsAdded)
                {
                    PlayerItem newItem = new PlayerItem();
                    newItem.PlayerItemOrigin = EPlayerItemOrigin.CaseOutline;
                    newItem.Description = item.Title;
                    newItem.VisiblePosition = visiblePosition;
                    newItem.PlayerItemType = EPlayerItemType.Topic;
                    newItem.TopicID = item.TopicId;
                    // The multimedia file's extension, compared case-insensitively, picks the
                    // icon: JPG, BMP, PNG or GIF use the image icon, anything else, including no
                    // file, the topic icon.
                    string fileType = System.IO.Path.GetExtension(new PETopicRecord(item.TopicId).MultimediaFileName);
                    if ((fileType.ToUpper().CompareTo(".JPG") == 0) || (fileType.ToUpper().CompareTo(".BMP") == 0) ||
                        (fileType.ToUpper().CompareTo(".PNG") == 0) || (fileType.ToUpper().CompareTo(".GIF") == 0))
                    {
                        newItem.ImageIndex = (int)EPlayerItemImageIndex.Image;
                    }
                    else
                    {
                        newItem.ImageIndex = (int)EPlayerItemImageIndex.IndTopic;
                    }
                    PlayerItems.Add(newItem);

                    if ((PlayerItems.Count == 35) && (_flavor == EControlFlavor.TxPlanner))
                    {
                        MainForm.EnableAddMenuItemsInAllPanels(false /*all items enabled*/);
                        // In TxPlanner flavor, reaching 35 items stops adding the remaining
                        // topics.
                        break; // Don't add any more items
                    }
                    visiblePosition = PlayerItems.Count;
                }
            }
        }

        /////////// Moving Groups Event
        void GroupDroppedClick(object sender, GroupDroppedEventArgs e)
        {
            int numExplorer = CaseOutlineExplorerBar.Groups.Count;
            int numPlayers = PlayerItems.Count;

            for (int i = 0; ((i < numExplorer) && (i < numPlayers)); i++)
            {
                PlayerItems[i] = (PlayerItem)CaseOutlineExplorerBar.Groups[i].Tag;
                ((PlayerItem)PlayerItems[i]).VisiblePosition = i;
            }
            UpdateTxCasePresenterItems();

            // In TxPlanner flavor the active item is redisplayed; the dropped group becomes active
            // only when none was active before.
            if (ControlFlavor == EControlFlavor.TxPlanner)
            {
                if (ActivePlayerItem == null)
                {
                    ActivePlayerItem = (PlayerItem) e.Group.Tag;
                }
                GroupDoubleClick();
            }
        }

        /// <summary>
        /// Sorts by position, then writes one element per supported item under mediaNode with
        /// display, file and type attributes, where type is the enum member name. Along the way it
        /// creates the chart image and case-details page when missing and copies image JPEGs into
        /// the patient-education temp folder.
        /// </summary>
        public void AddPlayerItemsToXMLFile(XmlElement mediaNode, XmlDocument xmlDoc)
        {
            SortPlayerItemsByVisiblePosition();
            int i = 0;

            foreach (PlayerItem pi in PlayerItems)
            {
                switch (pi.PlayerItemType)
                {
                    case (EPlayerItemType.Charting):
                        if (_selectedPatient != null)
                        {
                            GetChartImage();
                            XmlElement chartElem = xmlDoc.CreateElement("name" + i.ToString());
                            mediaNode.AppendChild(chartElem);
                            chartElem.SetAttribute("display", "Chart");
                            // The file name matches GetChartImage's output, e.g. patient 42 gives
                            // "42Chart.JPG".
                            chartElem.SetAttribute("file", _selectedPatient.PatientId.ToString() + "Chart" + ".JPG");
                            chartElem.SetAttribute("type", pi.PlayerItemType.ToString());
                        }
                        break;
                    case (EPlayerItemType.InsuranceBenefits):
                        if (_selectedPatient != null)
                        {
                            XmlElement insuranceElem = xmlDoc.CreateElement("name" + i.ToString());
                            mediaNode.AppendChild(insuranceElem);
                            insuranceElem.SetAttribute("display", "Insurance Benefit Information");
                            insuranceElem.SetAttribute("file", "");
                            insuranceElem.SetAttribute("type", pi.PlayerItemType.ToString());
                        }
                        break;
                    case (EPlayerItemType.CaseDetail):

                        if (_selectedPatient != null)
                        {
                            // The case-details page is generated only when it is not already in
                            // the patient-education temp folder, which is per patient and case.
                            if (!System.IO.File.Exists(PatientEdTempPatEdFolder + "casedetails.htm"))
                            {
                                CreateCaseDetailsXML();
                            }

                            XmlElement caseDetailElem = xmlDoc.CreateElement("name" + i.ToString());
                            mediaNode.AppendChild(caseDetailElem);
                            caseDetailElem.SetAttribute("display", "Case Detail");
                            caseDetailElem.SetAttribute("file", "casedetails.htm");
                            caseDetailElem.SetAttribute("type", pi.PlayerItemType.ToString());
                            // Any existing copy in the show folder gets normal attributes,
                            // clearing a read-only flag.
                            if (System.IO.File.Exists(FlashPresenterFolder + "casedetails.htm"))
                            {
                                System.IO.File.SetAttributes(FlashPresenterFolder + "casedetails.htm", FileAttributes.Normal);
                            }
                        }
                        break;
                    case (EPlayerItemType.Topic):
                    case (EPlayerItemType.IndTopic):
                        PETopicRecord theTopic = new PETopicRecord(pi.TopicID);
                        // Topics without a multimedia file are left out of the show.
                        if (theTopic.MultimediaFileName.Length > 0)
                        {
                            XmlElement topicElem = xmlDoc.CreateElement("name" + i.ToString());
                            mediaNode.AppendChild(topicElem);
                            topicElem.SetAttribute("display", theTopic.Title);
                            topicElem.SetAttribute("file", theTopic.MultimediaFileName);
                            topicElem.SetAttribute("type", pi.PlayerItemType.ToString());
                            topicElem.SetAttribute("topicId", pi.TopicID.ToString());
                        }
                        break;
                    case (EPlayerItemType.SnapShot):
                        XmlElement snapshotElem = xmlDoc.CreateElement("name" + i.ToString());
                        mediaNode.AppendChild(snapshotElem);
                        snapshotElem.SetAttribute("display", pi.Description);
                        snapshotElem.SetAttribute("file", "\\snapshots\\" + pi.File);
                        snapshotElem.SetAttribute("type", pi.PlayerItemType.ToString());
                        break;
                    case (EPlayerItemType.Image):
                        XmlElement imageElem = xmlDoc.CreateElement("name" + i.ToString());
                        mediaNode.AppendChild(imageElem);
                        imageElem.SetAttribute("display", pi.Description);
                        imageElem.SetAttribute("file", pi.File + ".JPG");
                        imageElem.SetAttribute("type", pi.PlayerItemType.ToString());

                        // Copy Image from blob to jpg format 
                        if (System.IO.File.Exists(pi.FilePath + ".JPG"))
                        {
                            System.IO.File.Copy(pi.FilePath + ".JPG", PatientEdTempPatEdFolder + pi.File + ".JPG", true);
                        }
                        else
                        {
                            // for case items create jpg files
                            bool gotFile = false;
                            string patEdImagesFolder = PresenterMainForm.WorkingFolder + "Images";
                            if (MakeFolder(patEdImagesFolder))
                            {
                                if (Img.Image.RallatoImage.Service.MakeJPEGCopyOfImage(Patient.PatientId , pi.TopicID, pi.FilePath + ".jpg"))
                                {
                                    gotFile = true;
                                }
                                if (gotFile)
                                {
                                    System.IO.File.Copy(pi.FilePath + ".JPG", PatientEdTempPatEdFolder + pi.File + ".JPG", true);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Writes casedetails.htm into the patient-education temp folder; without MainForm a new
        /// PanelBControl renders it, otherwise MainForm does. Without a case nothing is written.
        /// </summary>
        public void CreateCaseDetailsXML()
        {
            if (CurrentCase != null)
            {
                string caseDetailsFileName = PatientEdTempPatEdFolder + @"casedetails.htm";

                if (MainForm == null)
                {
                    // Must be invoked from preferences.

                    new PanelBControl().CreateCaseDetailHTML(CurrentCase, true, caseDetailsFileName);
                }
                else
                {
                    // Must be normal invocation.

                    MainForm.CreateCaseDetailHTML(CurrentCase, caseDetailsFileName);
                }
            }
        }

        /// <summary>
        /// Renders the patient's chart, filtered to treatment-plan items and to the current case
        /// when one is loaded, into a 1024 by 768 JPEG. An existing file is reused, so it is
        /// rendered once per temp folder; errors show the full exception text in a message box.
        /// </summary>
        public void GetChartImage()
        {
            try
            {
                string fileName = PatientEdTempPatEdFolder + _selectedPatient.PatientId.ToString() + "Chart" + ".JPG";

                if (System.IO.File.Exists(fileName))
                {
                    return;
                }

                Rallato2DTeethControl teethChart = new Rallato2DTeethControl();
                Bitmap bitmap;
                int width = 1024;
                int height = 768;
                bitmap = new Bitmap(width, height);
                PresenterProgressFilter filter = new PresenterProgressFilter(_selectedPatient.Progress.Items);
                filter.ViewTreatementPlan = true;
                if (CurrentCase != null)
                {
                    filter.ViewByCase = CurrentCase;
                }
                else
                {
                    filter.ViewByCase = null;
                }
                teethChart.Mouth = filter.MouthFilter;
                filter.SetToDefaultChartingState();
                teethChart.ToBitmap(bitmap);
                bitmap.Save(fileName, ImageFormat.Jpeg);
            }
            catch (Exception error)
            {
                string errorText = error.ToString();
                string errorCaption = "error";

                MessageBox.Show(errorText, errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Rebuilds show.xml in the patient temp folder as an empty Root holding one "pated"
        /// element filled by AddPlayerItemsToXMLFile. With the Presenter/ShowLog app setting on,
        /// console output goes to a log file closed at the end.
        /// </summary>
        void WriteXML()
        {
            StreamWriter log = null;

            if (RegFuncs.GetAppSettingsBool("Presenter", "ShowLog", false))
            {
                // Create a writer and open the file:
                log = new StreamWriter("c:\\caseoutlinelog.txt");
                Console.SetOut(log);
            }

            try
            {
                string fileName = PatientEdTempFolder + "show.xml";
                XmlDocument xmlDoc = new XmlDocument();
                try
                {
                    xmlDoc.Load(fileName);
                    // The loaded content is discarded and the file rewritten with only the
                    // declaration and an empty Root, which closing the writer completes; reloading
                    // gives a fresh document root.
                    xmlDoc.RemoveAll();

                    XmlTextWriter XMLFileWriter = new XmlTextWriter(fileName, Encoding.UTF8) {Formatting = Formatting.Indented};
                    XMLFileWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    XMLFileWriter.WriteStartElement("Root");
                    XMLFileWriter.Close();
                    xmlDoc.Load(fileName);
                }
                catch (System.IO.FileNotFoundException)
                {
                    Console.WriteLine("In file not found exception");
                    XmlTextWriter XMLFileWriter = new XmlTextWriter(fileName, Encoding.UTF8) {Formatting = Formatting.Indented};
                    XMLFileWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                    XMLFileWriter.WriteStartElement("Root");
                    XMLFileWriter.Close();
                    xmlDoc.Load(fileName);
                }
                catch
                {
                    Console.WriteLine("General exception");
                }
                Console.WriteLine("After file creation");
                XmlElement root = xmlDoc.DocumentElement;
                Console.WriteLine("After Patient info to xml file");
                XmlElement patedElement = xmlDoc.CreateElement("pated");
                root.AppendChild(patedElement);

                AddPlayerItemsToXMLFile(patedElement, xmlDoc);

                xmlDoc.Save(fileName);
            }
            catch (Exception exc)
            {
                Console.WriteLine("In main exception:" + exc.Message);
            }
            if (log != null)
            {
                log.Close();
            }
        }

        /// <summary>
        /// Needs a patient with a non-zero id and at least one item; show.xml must be written
        /// before the external process starts so it can read the outline.
        /// </summary>
        void LaunchShow_click()
        {
            if ((Patient != null) && (Patient.PatientId != 0))
            {
                if (PlayerItems.Count != 0)
                {
                    WriteXML();
                    LaunchShowFromPresenter();
                }
                else
                {
                    MessageBox.Show(
                            "You can't start 'Show mode'. At least one topic should be added.",
                            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show(
                       "You can't start 'Show mode' without selected patient",
                       "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

// ReSharper disable once InconsistentNaming
        public void LaunchShowFromPresenter()
        {
            try
            {
                string procId = Process.GetCurrentProcess().Id.ToString();
                string args = string.Format(PRESENTER_PARAMETERS, new object[]
                {
                    _selectedPatient.PatientId
                    , this.Handle
                    , (CurrentCase != null ? CurrentCase.CaseId : -1)  
                    , procId
                });

                Process start = new Process();
                start.StartInfo.FileName = PRESENTER_EXECUTABLE;
                start.StartInfo.WorkingDirectory = RegFuncs.GetPelneroExePath();
                start.StartInfo.Arguments = args;
                start.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                start.StartInfo.CreateNoWindow = false;
                // The process starts only when the signature check returns true; a false result
                // ends the method without any message.
                if(CertificateChecker.EnsureFileIsProperlySigned(start.StartInfo.FileName, false))
                { start.Start();}
            }
            catch
            {
                MessageBox.Show("Unable to launch the Show.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        #region sort functions for playerItems object

        /// <summary>
        /// Bubble sort by ascending VisiblePosition, swapping only on strictly smaller values so
        /// equal positions keep their order. Example: [2,0,1] becomes [0,2,1], then [0,1,2] in the
        /// first pass.
        /// </summary>
        void SortPlayerItemsByVisiblePosition()
        {
            for (int itm = PlayerItems.Count, i = 0; i < itm - 1; i++)
            {
                for (int j = 0; j < itm - 1 - i; j++)
                {
                    PlayerItem cb2 = (PlayerItem)PlayerItems[j + 1];
                    PlayerItem cb1 = (PlayerItem)PlayerItems[j];
                    if (cb2.VisiblePosition < cb1.VisiblePosition)
                    {
                        PlayerItem temp = (PlayerItem)PlayerItems[j];
                        PlayerItems[j] = PlayerItems[j + 1];
                        PlayerItems[j + 1] = temp;
                    }
                }
            }
        }

        #endregion sort functions for playerItems object

        #region string folder members with lazy initializers

        /// <summary>
        /// Cached path of the per-patient "pated" subfolder; reset by the CurrentCase setter.
        /// </summary>
        private string _patEdTempPatEdFolder;

        /// <summary>
        /// Computed on first read as WorkingFolder + "PatShow_" + patient id + case id + "\pated\",
        /// omitting the case id without a saved case; with no patient it is WorkingFolder. Example:
        /// patient 42, case 7 gives "PatShow_427\pated\". Creation errors show a message and return
        /// empty, but the path stays cached.
        /// </summary>
        public string PatientEdTempPatEdFolder
        {
            get
            {
                if (_patEdTempPatEdFolder == null)
                {
                    if (_selectedPatient != null)
                    {
                        if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                        {
                            _patEdTempPatEdFolder = PresenterMainForm.WorkingFolder + "PatShow_" + _selectedPatient.PatientId.ToString() + CurrentCase.CaseId.ToString() + "\\pated\\";
                        }
                        else
                        {
                            _patEdTempPatEdFolder = PresenterMainForm.WorkingFolder + "PatShow_" + _selectedPatient.PatientId.ToString() + "\\pated\\";
                        }
                    }
                    else
                    {
                        _patEdTempPatEdFolder = PresenterMainForm.WorkingFolder;
                    }

                    if (!Directory.Exists(_patEdTempPatEdFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(_patEdTempPatEdFolder);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            Console.WriteLine("Error" + e.Message);
                            MessageBox.Show("Not authorized to create the directory " + _patEdTempPatEdFolder + ".",
                                            "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return string.Empty;
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine("Error" + ioe.Message);
                            MessageBox.Show(ioe.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);

                            return string.Empty; // A bit harsh...
                        }
                        catch
                        {
                            Console.WriteLine("Something bad and unexpected happened in PatientEducationTempPatEdFolder");
                        }
                    }
                }
                return _patEdTempPatEdFolder;
            }
        }

        private string _PatEdTempFolder;
        /// <summary>
        /// Same naming as PatientEdTempPatEdFolder without the "pated" part; show.xml is written
        /// here and the "pated" folder sits inside it.
        /// </summary>
        public string PatientEdTempFolder
        {
            get
            {
                if (_PatEdTempFolder == null)
                {
                    if (_selectedPatient != null)
                    {
                        if ((CurrentCase != null) && (CurrentCase.CaseId > 0))
                        {
                            _PatEdTempFolder = PresenterMainForm.WorkingFolder + "PatShow_" + _selectedPatient.PatientId.ToString() + CurrentCase.CaseId.ToString() + "\\";
                        }
                        else
                        {
                            _PatEdTempFolder = PresenterMainForm.WorkingFolder + "PatShow_" + _selectedPatient.PatientId.ToString() + "\\";
                        }
                    }
                    else
                    {
                        _PatEdTempFolder = PresenterMainForm.WorkingFolder;
                    }

                    if (!Directory.Exists(_PatEdTempFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(_PatEdTempFolder);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            Console.WriteLine("Error" + e.Message);
                            MessageBox.Show("Not authorized to create the directory " + _PatEdTempFolder + ".",
                                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return string.Empty;
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine("Error" + ioe.Message);
                            MessageBox.Show(ioe.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                            return string.Empty; // A bit harsh...
                        }
                        catch
                        {
                            Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
                        }
                    }
                }
                return _PatEdTempFolder;
            }
        }
        private string _PatEdFolder;

        [EditorBrowsable(EditorBrowsableState.Never)]
        string PatientEducationFolder
        {
            get
            {
                if (_PatEdFolder == null)
                {
                    _PatEdFolder =
                        RegFuncs.GetDatabasePath() +
                        "pated\\";
                    if (!Directory.Exists(_PatEdFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(_PatEdFolder);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            Console.WriteLine("Error" + e.Message);
                            MessageBox.Show("Not authorized to create the directory " + _PatEdFolder + ".",
                                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            return string.Empty;
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine("Error" + ioe.Message);
                            MessageBox.Show(ioe.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                            return string.Empty; // A bit harsh...
                        }
                        catch
                        {
                            Console.WriteLine("Something bad and unexpected happened in PatientEducationFolder");
                        }
                    }
                }
                return _PatEdFolder;
            }
        }

        private string _htmlFolder;

        /// <summary>
        /// The "Show" folder under the executable path, where AddPlayerItemsToXMLFile adjusts
        /// casedetails.htm attributes.
        /// </summary>
        private string FlashPresenterFolder
        {
            get
            {
                if (_htmlFolder == null)
                {
                    _htmlFolder =
                        RegFuncs.GetPelneroExePath()
                                 + "Show\\";

                    if (!Directory.Exists(_htmlFolder))
                    {
                        try
                        {
                            Directory.CreateDirectory(_htmlFolder);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            Console.WriteLine("Error" + e.Message);
                            MessageBox.Show(
                                "Not authorized to create the directory " + PresenterMainForm.WorkingFolder + ".",
                                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return string.Empty;
                        }
                        catch (IOException ioe)
                        {
                            Console.WriteLine("Error" + ioe.Message);
                            MessageBox.Show(ioe.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return string.Empty; // A bit harsh...
                        }
                        catch
                        {
                            Console.WriteLine("Error in Flash Presenter folder");
                        }
                    }
                }
                return _htmlFolder;
            }
        }

        /// <summary>
        /// Returns true when the folder exists or was created; access and I/O errors show a message
        /// and return false, while other exceptions propagate.
        /// </summary>
        public  bool MakeFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                try
                {
                    Directory.CreateDirectory(folder);
                }
                catch (UnauthorizedAccessException )
                {
                    MessageBox.Show("Not authorized to create the directory " + folder + ".",
                                    "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                catch (IOException ioe)
                {
                    MessageBox.Show(ioe.Message, "Pelnero Dental Systems", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return false; // A bit harsh...
                }
            }
            return true;
        }
        #endregion string members with lazy initializers

        #region Patient
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Patient Patient
        {
            get { return _selectedPatient; }

            set
            {
                if (value == null)
                {
                    // clean-up old one
                    _selectedPatient.InfoChangedEvent -= OnPatientInfoChanged;
                    _selectedPatient = value;
                }
                else if (_selectedPatient == null)
                {
                    // add patient
                    value.InfoChangedEvent += OnPatientInfoChanged;
                    _selectedPatient = value;
                    if (_selectedPatient.IsValid)
                    {
                        NewPatient();
                    }
                }
                else
                {
                    // Change Patient
                    _selectedPatient = value;
                    if (_selectedPatient.IsValid)
                    {
                        ChangePatient();
                    }
                }
            }
        }

        /// <summary>
        /// Adopts the changed patient object; new and changed patients also refresh the
        /// patient-related menu state, while profile changes only replace the reference.
        /// </summary>
        private void OnPatientInfoChanged(object changedObject, POAEventArgs e)
        {
            switch (e.Reason)
            {
                case (EInfoChangedReason.profile):
                    _selectedPatient = (Patient)changedObject;
                    break;
                case (EInfoChangedReason.newPatient):
                    _selectedPatient = (Patient)changedObject;
                    NewPatient();
                    break;
                case (EInfoChangedReason.changePatient):
                    _selectedPatient = (Patient)changedObject;
                    ChangePatient();
                    break;
            }
        }
        public void NewPatient()
        {
            // A positive patient id counts as a selected patient; zero or negative ids disable the
            // patient tools.
            if (_selectedPatient.PatientId > 0)
            {
                SetPatientRelatedMenuItemState(true);
            }
            else
            {
                SetPatientRelatedMenuItemState(false);
            }
        }

        /// <summary>
        /// Applies one enabled state to eight patient tools, while Launch Show is always enabled.
        /// Case Detail and Informed Consent follow the patient here regardless of the case, so
        /// whichever of this or the CurrentCase setter runs last decides them. Imaging tools are
        /// only enabled here, never disabled.
        /// </summary>
        public void SetPatientRelatedMenuItemState(bool patientSelected)
        {
            ultraToolbarsManager1.Tools["Patient Chart (Charting View)"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Patient Chart (Arch View)"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Patient Chart (Model View)"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Insurance Benefit Information"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Informed Consent Form(s)"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Case Detail"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["DeleteCasePresentationItem"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["PrintCasePresentationItem"].SharedProps.Enabled = patientSelected;
            ultraToolbarsManager1.Tools["Launch Show"].SharedProps.Enabled = true;

            if ((patientSelected == true) && ImageIsInstalled)
            {
                ultraToolbarsManager1.Tools["Patient Images - Most Recent Exam"].SharedProps.Enabled = patientSelected;
                ultraToolbarsManager1.Tools["Patient Images - Affected Teeth in Case"].SharedProps.Enabled =
                    patientSelected;
                // In TxPlanner flavor the imaging service receives the patient and the main form
                // shows its image toolbar.
                if (_flavor == EControlFlavor.TxPlanner)
                {
                    if (_selectedPatient != null)
                    {
                        Img.Image.RallatoImage.Service.Patient = _selectedPatient;
                        MainForm.ShowImageToolbar();
                    }
                }
            }
        }

        private  void ChangePatient()
        {
            NewPatient();
        }

        #endregion Patient

        #region PlayerItems

        /// <summary>
        /// Null until PlayerItems is assigned; methods such as AddToPlayerItems and
        /// RecreatePlayerList call it directly, so it must be set before items are loaded.
        /// </summary>
        private PlayerItemArray _playerItemArray = null;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PlayerItemArray PlayerItems
        {
            get { return _playerItemArray; }

            set
            {
                if (_playerItemArray != value)
                {
                    if (_playerItemArray != null)
                    {
                        _playerItemArray.InfoChangedEvent -= PlayerItem_InfoChangedEvent;
                    }

                    _playerItemArray = value;
                    Populate();

                    if (_playerItemArray != null)
                    {
                        _playerItemArray.InfoChangedEvent += PlayerItem_InfoChangedEvent;
                    }
                }
            }
        }
        #endregion PlayerItems

        #region members added

        private TxCase _case = null;

        #endregion members added

        #region Fields

        private EControlFlavor _flavor;

        #endregion Fields

        /// <summary>
        /// Write-only switch that hides or shows the whole toolbar area.
        /// </summary>
        public bool UltraBarVisible
        {
            set
            {
                ultraToolbarsManager1.Visible = value;
            }
        }

        #region Displaying Patient Education Topics

        public bool DisplayPatEdTopics
        {
            get { return _displayPatEdTopics; }
            set
            {
                _displayPatEdTopics = true;
            }
        }

        private bool _displayPatEdTopics = false;
        /// <summary>
        /// True while ReadFromTxPresenterItems runs. If group creation persisted during that load,
        /// UpdateTxCasePresenterItems would clear the very TxPresenterItems list being read.
        /// </summary>
        private bool _readFromTxPresenterItems = false;

        #endregion
    }
}
