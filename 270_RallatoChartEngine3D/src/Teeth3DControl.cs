/*
 * Hosts a 3D dental scene inside a Windows Forms control and turns mouse input into tooth picking,
 * selection, movement and rotation in the flat views, and into camera rotation and mouth opening
 * in the 3D view. The constructor builds the shared World (gWorld), the arcball and trackball, and
 * the button images. Every edit works on the toothGroup at gWorld's scene graph slot 0, the
 * parallel m_toothPositions list and the m_positionHasChanged and m_rotationHasChanged key lists.
 * Most operations end with UpdateToothForm, which calls FullRender. AdjustTeethBtn cycles the arch
 * mode from chart to move to rotate, which sets the context menu, the cursor and the meaning of a
 * left drag. Edits are saved through gWorld.WriteRotMoveRecord when the control validates or the
 * patient info is about to change, and the context menus reset or delete the stored
 * ToothPlacementRecord entries.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Rallato.Shared.Nondb;
using Rallato.Shared;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Rallato.Common.Mouth;
using Rallato.POAssist;
using Infragistics.Win.UltraWinToolTip;
using Rallato.Chart.Engine3D.PaintMini.PaintType;
using Rallato.Common;
using Rallato.Common.Tracker;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.PORep.Progress;
using Rallato.Shared.Database;
using Rallato.Common.Extension;
using Rallato.Persist;
using Rallato.Persist.Extansions;  

namespace Rallato.Chart.Engine3D
{
	/// <summary>
	/// Implements IChartEngine by forwarding view, selection and mouth-filter calls to gWorld. The
	/// bitmap and tooth-icon members of the interface are empty stubs.
	/// </summary>
	public class Teeth3DControl : System.Windows.Forms.UserControl, IChartEngine
	{
        /// <summary>
        /// Tooth numbers at or above this value are primary teeth. Subtracting it gives a slot in
        /// ArchPrimarys, for example 35 - 33 = 2.
        /// </summary>
        private const int PRIMARY_TOOTH_START = 33;
        /// <summary>
        /// Permanent teeth are numbered 1 to 32. A tooth number above this value is treated as
        /// primary throughout the control.
        /// </summary>
        private const int NUM_PERM_TEETH = 32;
        private const int MIN_WIN_SIZE_X = 640;
        private const int MIN_WIN_SIZE_Y = 480;
        /// <summary>
        /// Permanent teeth numbered below this are maxillary. The rotation code uses it to pick
        /// mirrored axes for the upper arch.
        /// </summary>
        private const int START_PERM_TEETH_MANDIB = 17;
        /// <summary>
        /// Primary teeth from this number up are mandibular. MixedPrimaryIndex uses it to choose
        /// between the two offsets below.
        /// </summary>
        private const int START_PRIM_TEETH_MANDIB = 43;
        private const int NUM_PRIMARY_TEETH = 20;
        /// <summary>
        /// WithinTravel compares squared distances against this value, so a tooth may travel about
        /// sqrt(6) ≈ 2.45 units from its reference point.
        /// </summary>
        private const float MAX_TOOTH_TRAVEL_DIST = 6.0f;
        /// <summary>
        /// Added by MixedPrimaryIndex for mandibular primary teeth, so that tooth 43 lands in
        /// mixed-arch slot 43 - 33 + 9 = 19.
        /// </summary>
        private const int DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MANDIBLE = 9;
        /// <summary>
        /// Added by MixedPrimaryIndex for maxillary primary teeth, so that tooth 33 lands in
        /// mixed-arch slot 33 - 33 + 3 = 3.
        /// </summary>
        private const int DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MAXILLA = 3;
	    private const int MANDIBLE_FACTOR = 43;
        /// <summary>
        /// Backing field of the Mouth property. It is public, so assigning it directly skips the
        /// event subscriptions and the refresh that the property setter performs.
        /// </summary>
        public IChartMouthFilter m_mouthFilter = null;
        #region Designer generated code
        
        [DllImport("user32.dll")]
        static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// Used only in the constructor, to read the screen's horizontal and vertical resolution
        /// through the HORZRES and VERTRES indices.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        static extern bool ScreenToClient(IntPtr hWnd, ref System.Drawing.Point lpPoint);


        private Infragistics.Win.Misc.UltraButton OpenCloseMouthBtn;
        private Infragistics.Win.Misc.UltraButton ShowGumsBtn;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ToolTipManager;
        /// <summary>
        /// Images are read by index. 0 and 1 are the open and close mouth images, 2 and 3 show and
        /// hide gums, 4, 5 and 6 are the rotate, move and chart modes, 7 and 8 are move up/down off
        /// and on, and 9 and 10 are simple rotate off and on.
        /// </summary>
        private readonly Rallato.Controls.RallatoImageList m_ImagesMouthBtns = new Rallato.Controls.RallatoImageList();
        private Infragistics.Win.Misc.UltraButton AdjustTeethBtn;

        /// <summary>
        /// Only stored and returned by ChartView. Nothing else in this control reads it.
        /// </summary>
        private EChartViewFlavor m_eChartZoom = EChartViewFlavor.ViewSmallChart;

        private System.Windows.Forms.ContextMenu RotateContextMenu;        
        private System.Windows.Forms.ContextMenu MoveContextMenu;
        private System.Windows.Forms.MenuItem RotatemenuItem1;
        private MenuItem RotatemenuItem2;
        private MenuItem MovemenuItem1;
        private MenuItem MovemenuItem2;
        private Infragistics.Win.Misc.UltraButton ArchZBtn;
        private System.ComponentModel.IContainer components;

        public bool RightClickEnabled { get; set; } = true;

        /// <summary>
        /// Order matters here. InitializeComponent runs first so the World is created with the
        /// designer size (648 x 520), and the buttons and menus exist before their visibility and
        /// images are set.
        /// </summary>
        public Teeth3DControl(Form parent, EEngineFlavor engineMode)
        {
            // Any flavor other than Arch or eRallato3DEngine leaves the mode as None and passes it
            // to World unchanged.
            Eengine initialMode = Eengine.None;
            // Validation saves pending tooth moves and rotations for the current patient, see
            // Teeth3DControl_Validating.
            this.Validating += new System.ComponentModel.CancelEventHandler(this.Teeth3DControl_Validating);
            switch (engineMode)
            {
                case EEngineFlavor.Arch:
                    initialMode = Eengine.Arch;
                    break;
                case EEngineFlavor.eRallato3DEngine:
                    initialMode = Eengine.Full3D;
                    break;
                default:
                    break;
            }
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            //Fix the "flatening background" flashing at startup.
            SetStyle(ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint, true);


            // The World must be bound to this control and its settings chosen before
            // InitializeGraphics. Later calls such as Pick and the view switches rely on the
            // device and camera this creates.
            gWorld = new World(Width, Height, initialMode);
            gWorld.BindToControl(this);
            gWorld.ChooseInitialSettings();
            gWorld.InitializeGraphics();
            // Starts as the identity quaternion (no rotation).
            mQuat = new Quaternion(0f, 0f, 0f, 1);
            dc = CreateGraphics();

            // The HDC borrowed from the Graphics must be released before that Graphics is used
            // again. This is why ReleaseHdc follows the two reads at once.
            IntPtr hdc = dc.GetHdc();
            Xres = GetDeviceCaps(hdc, (int)EDeviceCap.HORZRES);
            Yres = GetDeviceCaps(hdc, (int)EDeviceCap.VERTRES); 
            dc.ReleaseHdc(hdc);



            // The arcball and the trackball both get the current size and a 0.0002 factor.
            // OnMouseDown later seeds their translation rows from a picked tooth, and the move
            // code reads the trackball's translation back.
            m_arcball = new GraphicsArcBall(this);
            m_trackball = new MyTrackball(5.0f, 50, 50, this);
            m_trackball.SetWindow(Width, Height, .0002f);
            m_rect = ClientRectangle;
            m_arcball.SetWindow(Width, Height, .0002f);
            // Reading Handle forces the window handle to exist, so it can be cached as readonly.
            m_hWnd = Handle;
            // The starting visibility matches the arch view: the mouth and gum buttons are hidden
            // and the mode button is shown. SetupButtons_ContextMenu_Cursor recomputes this after
            // each view change.
            OpenCloseMouthBtn.Visible = false;
            ShowGumsBtn.Visible = false;
            AdjustTeethBtn.Visible = true;
            
            m_parentForm = parent;

            // Keeps the hosting form at least 640 x 480. SetArch and SetFull3D apply the same
            // minimum again.
            m_parentForm.MinimumSize = new Size(MIN_WIN_SIZE_X, MIN_WIN_SIZE_Y);
            ResourceManager appResourceManager =
                new ResourceManager("Rallato.Chart.Engine3D.MouthViewBtns", Assembly.GetExecutingAssembly());
            m_ImagesMouthBtns.Load(appResourceManager, Color.Silver);
            // Images are assigned only if the resource loaded something. Indices 0, 3, 6 and 7
            // give the initial open-mouth, hide-gums, chart-mode and move-up/down-off looks.
            if ( m_ImagesMouthBtns.Count > 0 )
            {
                OpenCloseMouthBtn.Appearance.Image = m_ImagesMouthBtns[0];
                ShowGumsBtn.Appearance.Image = m_ImagesMouthBtns[3];
                AdjustTeethBtn.Appearance.Image = m_ImagesMouthBtns[6];
                ArchZBtn.Appearance.Image = m_ImagesMouthBtns[7];                
            }
            // Loads the cursor resource "Pick1.cur" relative to this type. It is shown only while
            // the arch mode is ChartMode.
            MyCursor = new Cursor(GetType(),"Pick1.cur");
        }

        public Form getParent()
        {
            return m_parentForm;
        }

        /// <summary>
        /// Switches to the arch view only when it is not already showing. Clearing m_movingTooth
        /// stops a drag from the old view moving a tooth in the new one. The minimum size and a
        /// full render are applied either way.
        /// </summary>
        public void SetArch()
        {
            if (gWorld.theLevel != ELevel.ArchView)
            {
                gWorld.theLevel = ELevel.ArchView;
                gWorld.SwitchToArchView();
                m_movingTooth = -1;
            }
            m_parentForm.MinimumSize = new Size(MIN_WIN_SIZE_X, MIN_WIN_SIZE_Y);
            UpdateToothForm();
        }

        /// <summary>
        /// Mirrors SetArch for the 3D view. The level is assigned before SwitchTo3DView, in the
        /// same order SetArch uses.
        /// </summary>
        public void SetFull3D()
        {
            if (gWorld.theLevel != ELevel.ThreeDView)
            {
                gWorld.theLevel = ELevel.ThreeDView;
                gWorld.SwitchTo3DView();
                m_movingTooth = -1;
            }
            m_parentForm.MinimumSize = new Size(MIN_WIN_SIZE_X, MIN_WIN_SIZE_Y);
            UpdateToothForm();
        }
 

        /// <summary>
        /// The single render path. Almost every mutation in this control ends here so the screen
        /// matches the scene graph.
        /// </summary>
        internal void UpdateToothForm()
        {
            gWorld.FullRender();
        }
        /// <summary>
        /// Called by the EngineMode setter after a view change. A level other than ThreeDView or
        /// ArchView, such as LinearView, leaves the buttons, menu and cursor as they were.
        /// </summary>
        internal void SetupButtons_ContextMenu_Cursor()
        {
            // Set up the buttons accrodingly and also the cursors and context menus
            if (gWorld.theLevel == ELevel.ThreeDView)
            {
                OpenCloseMouthBtn.Visible = true;
                ShowGumsBtn.Visible = true;
                AdjustTeethBtn.Visible = false;
                ArchZBtn.Visible = false;
                this.ContextMenu = null;
            }
            else if (gWorld.theLevel == ELevel.ArchView)
            {
                OpenCloseMouthBtn.Visible = false;
                ShowGumsBtn.Visible = false;
                AdjustTeethBtn.Visible = true;

                // The context menu follows the arch mode: none in chart mode, the move menu in
                // move mode, and the rotate menu otherwise. The ArchZBtn toggle is shown only when
                // a move or rotate mode is active.
                if (archTeethMode == ArchTeethMode.ChartMode)
                {
                    this.ContextMenu = null;
                    ArchZBtn.Visible = false;
                    
                }
                else if (archTeethMode == ArchTeethMode.MoveMode)
                {
                    this.ContextMenu = MoveContextMenu;
                    ArchZBtn.Visible = true;
                }
                else
                {
                    this.ContextMenu = RotateContextMenu;
                    ArchZBtn.Visible = true;
                }

                // The cursor is set only for chart mode. The move and rotate modes keep whatever
                // cursor is current, which AdjustTeethBtn_Click sets to the default.
                if (archTeethMode == ArchTeethMode.ChartMode)
                {
                    this.Cursor = MyCursor;
                }

            }
        }

        /// <summary>
        /// On explicit disposal the World is marked inactive and its appearance detached before the
        /// designer components go away. Temporary paint-type files are removed only on this path,
        /// not when a finalizer runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                gWorld.IsActive = false;
                gWorld.DetachAppearance();
                if (components != null)
                {
                    components.Dispose();
                }
                Rallato.Shared.Nondb.PaintType.PaintTypeUtility.Instance.RemoveTempFiles();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. All four buttons are anchored bottom-left, and OpenCloseMouthBtn and
        /// AdjustTeethBtn share location (8, 472) because only one is visible in each view. Item 0
        /// of each context menu starts disabled, and OnSelectionChanged enables it once a tooth is
        /// selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance openCloseAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo openCloseToolTip = new UltraToolTipInfo("Open Mouth", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance showGumsAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo showGumsToolTip = new UltraToolTipInfo("Hide Gums", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance adjustTeethAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo adjustTeethToolTip = new UltraToolTipInfo("Charting Mode", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance archZAppearance = new Infragistics.Win.Appearance();
            UltraToolTipInfo archZToolTip = new UltraToolTipInfo("Move Up/Down - Off", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            this.OpenCloseMouthBtn = new Infragistics.Win.Misc.UltraButton();
            this.ShowGumsBtn = new Infragistics.Win.Misc.UltraButton();
            this.ToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.AdjustTeethBtn = new Infragistics.Win.Misc.UltraButton();
            this.ArchZBtn = new Infragistics.Win.Misc.UltraButton();
            this.RotateContextMenu = new System.Windows.Forms.ContextMenu();
            this.RotatemenuItem1 = new System.Windows.Forms.MenuItem();
            this.RotatemenuItem2 = new System.Windows.Forms.MenuItem();
            this.MoveContextMenu = new System.Windows.Forms.ContextMenu();
            this.MovemenuItem1 = new System.Windows.Forms.MenuItem();
            this.MovemenuItem2 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // OpenCloseMouthBtn
            // 
            this.OpenCloseMouthBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            openCloseAppearance.BackColor = System.Drawing.SystemColors.Control;
            openCloseAppearance.BackColor2 = System.Drawing.SystemColors.Highlight;
            openCloseAppearance.BorderColor = System.Drawing.Color.FromArgb(21, 42, 110);
            openCloseAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(21, 42, 110);
            openCloseAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            openCloseAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.OpenCloseMouthBtn.Appearance = openCloseAppearance;
            this.OpenCloseMouthBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupSoftBorderless;
            this.OpenCloseMouthBtn.ImageSize = new System.Drawing.Size(32, 32);
            this.OpenCloseMouthBtn.Location = new System.Drawing.Point(8, 472);
            this.OpenCloseMouthBtn.Name = "OpenCloseMouthBtn";
            this.OpenCloseMouthBtn.ShowFocusRect = false;
            this.OpenCloseMouthBtn.ShowOutline = false;
            this.OpenCloseMouthBtn.Size = new System.Drawing.Size(40, 40);
            this.OpenCloseMouthBtn.TabIndex = 0;
            openCloseToolTip.ToolTipText = "Open Mouth";
            this.ToolTipManager.SetUltraToolTip(this.OpenCloseMouthBtn, openCloseToolTip);
            this.OpenCloseMouthBtn.Click += new System.EventHandler(this.OpenCloseMouthBtn_Click);
            // 
            // ShowGumsBtn
            // 
            this.ShowGumsBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            showGumsAppearance.BackColor = System.Drawing.SystemColors.Control;
            showGumsAppearance.BackColor2 = System.Drawing.SystemColors.Highlight;
            showGumsAppearance.BorderColor = System.Drawing.Color.FromArgb(21, 42, 110);
            showGumsAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(21, 42, 110);
            showGumsAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            showGumsAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ShowGumsBtn.Appearance = showGumsAppearance;
            this.ShowGumsBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupSoftBorderless;
            this.ShowGumsBtn.ImageSize = new System.Drawing.Size(32, 32);
            this.ShowGumsBtn.Location = new System.Drawing.Point(8, 424);
            this.ShowGumsBtn.Name = "ShowGumsBtn";
            this.ShowGumsBtn.ShowFocusRect = false;
            this.ShowGumsBtn.ShowOutline = false;
            this.ShowGumsBtn.Size = new System.Drawing.Size(40, 40);
            this.ShowGumsBtn.TabIndex = 1;
            showGumsToolTip.ToolTipText = "Hide Gums";
            this.ToolTipManager.SetUltraToolTip(this.ShowGumsBtn, showGumsToolTip);
            this.ShowGumsBtn.Click += new System.EventHandler(this.ShowGumsBtn_Click);
            // 
            // ToolTipManager
            // 
            this.ToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Standard;
            // 
            // AdjustTeethBtn
            // 
            this.AdjustTeethBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            adjustTeethAppearance.BackColor = System.Drawing.SystemColors.Control;
            adjustTeethAppearance.BackColor2 = System.Drawing.SystemColors.Highlight;
            adjustTeethAppearance.BorderColor = System.Drawing.Color.FromArgb(21, 42, 110);
            adjustTeethAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(21, 42, 110);
            adjustTeethAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            adjustTeethAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.AdjustTeethBtn.Appearance = adjustTeethAppearance;
            this.AdjustTeethBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupSoftBorderless;
            this.AdjustTeethBtn.ImageSize = new System.Drawing.Size(32, 32);
            this.AdjustTeethBtn.Location = new System.Drawing.Point(8, 472);
            this.AdjustTeethBtn.Name = "AdjustTeethBtn";
            this.AdjustTeethBtn.ShowFocusRect = false;
            this.AdjustTeethBtn.ShowOutline = false;
            this.AdjustTeethBtn.Size = new System.Drawing.Size(40, 40);
            this.AdjustTeethBtn.TabIndex = 2;
            adjustTeethToolTip.ToolTipText = "Charting Mode";
            this.ToolTipManager.SetUltraToolTip(this.AdjustTeethBtn, adjustTeethToolTip);
            this.AdjustTeethBtn.UseMnemonic = false;
            this.AdjustTeethBtn.Click += new System.EventHandler(this.AdjustTeethBtn_Click);
            // 
            // ArchZBtn
            // 
            this.ArchZBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            archZAppearance.BackColor = System.Drawing.SystemColors.Control;
            archZAppearance.BackColor2 = System.Drawing.SystemColors.Highlight;
            archZAppearance.BorderColor = System.Drawing.Color.FromArgb(21, 42, 110);
            archZAppearance.BorderColor3DBase = System.Drawing.Color.FromArgb(21, 42, 110);
            archZAppearance.ImageHAlign = Infragistics.Win.HAlign.Center;
            archZAppearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ArchZBtn.Appearance = archZAppearance;
            this.ArchZBtn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupSoftBorderless;
            this.ArchZBtn.ImageSize = new System.Drawing.Size(32, 32);
            this.ArchZBtn.Location = new System.Drawing.Point(56, 472);
            this.ArchZBtn.Name = "ArchZBtn";
            this.ArchZBtn.ShowFocusRect = false;
            this.ArchZBtn.ShowOutline = false;
            this.ArchZBtn.Size = new System.Drawing.Size(40, 40);
            this.ArchZBtn.TabIndex = 3;
            archZToolTip.ToolTipText = "Move Up/Down - Off";
            this.ToolTipManager.SetUltraToolTip(this.ArchZBtn, archZToolTip);
            this.ArchZBtn.Visible = false;
            this.ArchZBtn.Click += new System.EventHandler(this.ArchZBtn_Click);
            // 
            // RotateContextMenu
            // 
            this.RotateContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.RotatemenuItem1,
            this.RotatemenuItem2});
            // 
            // RotatemenuItem1
            // 
            this.RotatemenuItem1.Enabled = false;
            this.RotatemenuItem1.Index = 0;
            this.RotatemenuItem1.Text = "Remove Rotations from Selected Teeth";
            this.RotatemenuItem1.Click += new System.EventHandler(this.RotatemenuItem1_Click);
            // 
            // RotatemenuItem2
            // 
            this.RotatemenuItem2.Index = 1;
            this.RotatemenuItem2.Text = "Remove Rotations from All Teeth";
            this.RotatemenuItem2.Click += new System.EventHandler(this.RotatemenuItem2_Click);
            // 
            // MoveContextMenu
            // 
            this.MoveContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MovemenuItem1,
            this.MovemenuItem2});
            // 
            // MovemenuItem1
            // 
            this.MovemenuItem1.Enabled = false;
            this.MovemenuItem1.Index = 0;
            this.MovemenuItem1.Text = "Return Selected Tooth to Original Location";
            this.MovemenuItem1.Click += new System.EventHandler(this.MovemenuItem1_Click);
            // 
            // MovemenuItem2
            // 
            this.MovemenuItem2.Index = 1;
            this.MovemenuItem2.Text = "Return All Teeth to Original Locations";
            this.MovemenuItem2.Click += new System.EventHandler(this.MovemenuItem2_Click);
            // 
            // Teeth3DControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(21, 42, 110);
            this.Controls.Add(this.ArchZBtn);
            this.Controls.Add(this.AdjustTeethBtn);
            this.Controls.Add(this.ShowGumsBtn);
            this.Controls.Add(this.OpenCloseMouthBtn);
            this.Name = "Teeth3DControl";
            this.Size = new System.Drawing.Size(648, 520);
            this.Resize += new System.EventHandler(this.Teeth3DControl_Resize);
            this.SizeChanged += new System.EventHandler(this.Teeth3DControl_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion
        #region Member Data
        /// <summary>
        /// Get-only and assigned once in the constructor. Callers outside the control share this
        /// same World.
        /// </summary>
        public World gWorld { get; }

        /// <summary>
        /// Last mouse position, used to turn each MouseMove into a delta. It is static, so every
        /// instance of the control shares it.
        /// </summary>
        private static Point m_lastMouseLoc = new Point();
        private Vector3 m_rClickLoc = new Vector3(0.0f, 0.0f, 0.0f);
        /// <summary>
        /// Tooth number being dragged in move mode, or -1 for none. OnMouseDown sets it, and the
        /// view switches reset it.
        /// </summary>
        private int m_movingTooth = -1;
        /// <summary>
        /// Scratch location filled from the trackball on each drag step. PlaceMovingTooth may scale
        /// its Z before storing it.
        /// </summary>
        private Vector3 m_newToothLocation = new Vector3(0.0f, 0.0f, 0.0f);
        private readonly IntPtr m_hWnd;

        private Graphics dc;
        private int Xres;
        private int Yres;

        private static readonly Hashtable m_toothTextures = new Hashtable(50);
        public float tempAngle = 0.0f;
        public Quaternion mQuat = new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Mirrors the World's gum state so ShowGumsBtn can choose the next image and tooltip. It
        /// must stay in step with ToggleGums, and both start as showing.
        /// </summary>
        private bool gumsShowing = true;
        /// <summary>
        /// Mirrors gWorld.OpeningMouth. It is changed both by the button and by a right-drag in the
        /// 3D view.
        /// </summary>
        private bool mouthOpen = false;

        private readonly GraphicsArcBall m_arcball;
        private readonly MyTrackball m_trackball;
        private Rectangle m_rect;
        /// <summary>
        /// Toggled by ArchZBtn in rotate mode. When on, a left drag rotates selected teeth about
        /// the vertical axis only.
        /// </summary>
        private bool RotateZOn;
        /// <summary>
        /// Toggled by ArchZBtn in move mode and copied to the trackball's TurnOnMoveZ. Each flag
        /// keeps its value when the arch mode changes.
        /// </summary>
        private bool MoveZOn;
        private readonly Cursor MyCursor;
        internal Form m_parentForm;
        /// <summary>
        /// Cycles ChartMode → MoveMode → RotateMode → ChartMode on each AdjustTeethBtn click. It
        /// decides what a left click or drag does in the flat views.
        /// </summary>
        private ArchTeethMode archTeethMode = ArchTeethMode.ChartMode;

        private enum ArchTeethMode
        {
            ChartMode = 1,
            MoveMode = 2,
            RotateMode = 3,
        }

        public delegate void AssignTeethMovement();

        /// <summary>
        /// Index values for GDI GetDeviceCaps. Only HORZRES and VERTRES are read.
        /// </summary>
        public enum EDeviceCap
        {
            DRIVERVERSION = 0,
            TECHNOLOGY = 2,
            HORZSIZE = 4,
            VERTSIZE = 6,
            HORZRES = 8,
            VERTRES = 10,
            BITSPIXEL = 12,
            PLANES = 14,
            NUMBRUSHES = 16,
            NUMPENS = 18,
            NUMMARKERS = 20,
            NUMFONTS = 22,
            NUMCOLORS = 24,
            PDEVICESIZE = 26,
            CURVECAPS = 28,
            LINECAPS = 30,
            POLYGONALCAPS = 32,
            TEXTCAPS = 34,
            CLIPCAPS = 36,
            RASTERCAPS = 38,
            ASPECTX = 40,
            ASPECTY = 42,
            ASPECTXY = 44,
            LOGPIXELSX = 88,
            LOGPIXELSY = 90,
            SIZEPALETTE = 104,
            NUMRESERVED = 106,
            COLORRES = 108,
            PHYSICALWIDTH = 110,
            PHYSICALHEIGHT = 111,
            PHYSICALOFFSETX = 112,
            PHYSICALOFFSETY = 113,
            SCALINGFACTORX = 114,
            SCALINGFACTORY = 115,
        }
        #endregion

        #region Mouse Operations
        /// <summary>
        /// Renders with Direct3D instead of calling the base class, so the standard Paint event is
        /// not raised. AfterPaintEvent is the hook for work after a frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            gWorld.FullRender();
            AfterPaintEvent?.Invoke(this, new EventArgs());
        }

        private void PaintMouth()
        {
            gWorld.FullRender();
        }

        /// <summary>
        /// Left clicks pick a tooth. Move mode first clears every selection so that only one tooth
        /// is selected. Any exception is shown in a message box, and the scene is re-rendered
        /// either way.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    if (archTeethMode == ArchTeethMode.MoveMode)
                    {
                        // Assumes scene graph slot 0 holds a toothGroup. A failed cast is caught
                        // by the handler below.
                        foreach (MeshGroup mgroup in (toothGroup)gWorld.theView.m_sceneGraph[0])
                        {
                            if (mgroup[0].Selected)
                            {
                                mgroup[0].Selected = false;
                            }
                        }
                        MeshObject picked = Pick(e, gWorld.theCamera, gWorld.Dvice);
                        if (picked != null && gWorld.PatientLoaded)
                        {
                            // Toggles the selection. In move mode the loop above has just cleared
                            // it, so the picked tooth always ends up selected.
                            picked.Selected = !picked.Selected;
                            OnSelectionChanged();
                        }
                        // A click that hits nothing leaves m_movingTooth unchanged. M41–M43 form
                        // the translation row of a Direct3D matrix, so the arcball and trackball
                        // drags start from the tooth's current location.
                        if (gWorld.theLevel == ELevel.ArchView && picked != null)
                        {
                            m_movingTooth = picked.m_toothNumber;
                            m_arcball.internaltranslationMatrix.M41 = picked.Location.X;
                            m_arcball.internaltranslationMatrix.M42 = picked.Location.Y;
                            m_arcball.internaltranslationMatrix.M43 = picked.Location.Z;
                            m_trackball.internaltranslationMatrix.M41 = picked.Location.X;
                            m_trackball.internaltranslationMatrix.M42 = picked.Location.Y;
                            m_trackball.internaltranslationMatrix.M43 = picked.Location.Z;
                        }
                    }
                    else if (archTeethMode == ArchTeethMode.RotateMode || archTeethMode == ArchTeethMode.ChartMode)
                    {
                        MeshObject picked = Pick(e, gWorld.theCamera, gWorld.Dvice);
                        if (picked != null && gWorld.PatientLoaded)
                        {
                            picked.Selected = !picked.Selected;
                            OnSelectionChanged();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                UpdateToothForm();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// A right-button release over a tooth raises ToothRightClicked. The raw tooth number is
        /// cast to EToothPosition without the primToPerm mapping that SelectedToothPositions
        /// applies.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MeshObject picked = Pick(e, gWorld.theCamera, gWorld.Dvice);
                if (picked != null && gWorld.PatientLoaded)
                {
                    OnToothRightClicked((EToothPosition)picked.m_toothNumber, e.X, e.Y);
                }
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Turns a mouse delta into two angles at -0.05 radians per pixel. Vertical is clamped to
        /// [π/2 − 2.75, π/2 + 2.75] ≈ [−1.18, 4.32] and horizontal to ±2.75. The outputs are
        /// crossed: for a delta of (10, −4), horizontal = −0.5 and vertical = 0.2, so zVert = −0.5
        /// and zHorz = 0.2.
        /// </summary>
        protected void Zrotation(Point MouseDelta, ref float zVert, ref float zHorz)
        {
            float horizontal = 0.0f;
            float vertical = 0.0f;
            float halfPi = (float)Math.PI / 2.0f;
            horizontal -= MouseDelta.X * 0.05f;
            vertical -= MouseDelta.Y * 0.05f;
            float limit = 2.75f;
            if (vertical > halfPi + limit)
                vertical = halfPi + limit;
            if (vertical < halfPi - limit)
                vertical = halfPi - limit;
            if (horizontal > limit)
                horizontal = limit;
            if (horizontal < -limit)
                horizontal = -limit;
            zHorz = vertical;
            zVert = horizontal;
        }

        /// <summary>
        /// Same math as Zrotation. x receives the vertical angle and y the horizontal one, so a
        /// delta of (0, −10) gives x = 0.5 and y = 0.
        /// </summary>
        protected void XYrotation(Point MouseDelta, ref float x, ref float y)
        {
            float horizontal = 0.0f;
            float vertical = 0.0f;
            float halfPi = (float)Math.PI / 2.0f;
            horizontal -= MouseDelta.X * 0.05f;
            vertical -= MouseDelta.Y * 0.05f;
            float limit = 2.75f;
            if (vertical > halfPi + limit)
                vertical = halfPi + limit;
            if (vertical < halfPi - limit)
                vertical = halfPi - limit;
            if (horizontal > limit)
                horizontal = limit;
            if (horizontal < -limit)
                horizontal = -limit;
            x = vertical;
            y = horizontal;
        }

        protected void sillyMover(Point MouseDelta, ref Vector3 tempMove)
        {
            tempMove.X = m_arcball.TranslationMatrix.M41;
            tempMove.Y = m_arcball.TranslationMatrix.M42;
            tempMove.Z = m_arcball.TranslationMatrix.M43;
        }

        /// <summary>
        /// Returns the second mesh that must follow a tooth's main mesh [0] when it moves or
        /// rotates. Groups of up to 3 branches use [1], 4 branches use [3], 5 branches use [4], and
        /// more than 5 return null.
        /// </summary>
        private static MeshObject GetPartnerMesh(MeshGroup mgroup)
        {
            int branchCount = mgroup.getArray().Count;
            if (branchCount > 2)
            {
                if (branchCount == 3)
                    return mgroup[1];
                if (branchCount == 4)
                    return mgroup[3];
                if (branchCount == 5)
                    return mgroup[4];
                return null;
            }
            return mgroup[1];
        }

        /// <summary>
        /// Maps a primary tooth number to its slot in the mixed arch arrays. For example, 35 → 35 −
        /// 33 + 3 = 5 (maxillary) and 45 → 45 − 33 + 9 = 21 (mandibular).
        /// </summary>
        private int MixedPrimaryIndex(int toothNumber)
        {
            int index = toothNumber - PRIMARY_TOOTH_START;
            index += toothNumber < START_PRIM_TEETH_MANDIB
                ? DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MAXILLA
                : DIFFERENCE_BETWEEN_PRIMARY_AND_PERMANENT_TEETH_FOR_MANDIBLE;
            return index;
        }

        /// <summary>
        /// Writes the dragged location to the tooth's main mesh and its partner, records the change
        /// key, then stores the location in m_toothPositions. The Z scaling comes after the meshes
        /// are placed, so only the stored position gets the scaled depth. For example, Z = 0.4
        /// stays 0.4 on screen but is stored as 1.0.
        /// </summary>
        private void PlaceMovingTooth(int index, bool scaleDepth)
        {
            toothGroup teeth = gWorld.theView.m_sceneGraph[0] as toothGroup;
            MeshGroup mgroup = teeth[index];
            mgroup[0].Location = m_newToothLocation;
            MeshObject partner = GetPartnerMesh(mgroup);
            partner.Location = m_newToothLocation;
            // m_positionHasChanged is kept free of duplicates. Entries are keyed as rotations are:
            // slot + 1 in the permanent and mixed arches, the tooth number in the primary arch.
            int changedTooth = gWorld.Dentition == EToothView.Primary ? m_movingTooth : index + 1;
            if (!gWorld.m_positionHasChanged.Contains(changedTooth))
            {
                gWorld.m_positionHasChanged.Add(changedTooth);
            }
            if (scaleDepth)
            {
                m_newToothLocation.Z *= 2.5f;
            }
            ((toothPos)gWorld.m_toothPositions[index]).Loc = m_newToothLocation;
        }

        /// <summary>
        /// The trackball's translation row holds the position the drag has reached.
        /// </summary>
        private void ReadTrackballLocation()
        {
            m_newToothLocation.X = m_trackball.TranslationMatrix.M41;
            m_newToothLocation.Y = m_trackball.TranslationMatrix.M42;
            m_newToothLocation.Z = m_trackball.TranslationMatrix.M43;
        }

        /// <summary>
        /// Accepts the new location if its squared distance to homeLocation is under the limit. The
        /// second test counts only when otherLocation has at least one zero coordinate, as the
        /// default vector does. Example: new (1, 1, 0) with home (3, 1, 0) gives 4 &lt; 6, so the
        /// move is accepted.
        /// </summary>
        private bool WithinTravel(Vector3 homeLocation, Vector3 otherLocation)
        {
            float homeDistance = Vector3.LengthSq(m_newToothLocation - homeLocation);
            float otherDistance = Vector3.LengthSq(m_newToothLocation - otherLocation);
            bool otherSet = otherLocation.X != 0.0f && otherLocation.Y != 0.0f && otherLocation.Z != 0.0f;
            return homeDistance < MAX_TOOTH_TRAVEL_DIST || (!otherSet && otherDistance < MAX_TOOTH_TRAVEL_DIST);
        }

        /// <summary>
        /// Works from the delta since the last move. A left drag in the arch or linear view rotates
        /// or moves teeth according to archTeethMode, and in the 3D view it orbits the camera. A
        /// right drag in the 3D view opens or closes the mouth.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point mouseDelta = new Point(e.X - m_lastMouseLoc.X, e.Y - m_lastMouseLoc.Y);
            m_lastMouseLoc = new Point(e.X, e.Y);
            Vector3 xAxis = new Vector3(1.0f, 0.0f, 0.0f);
            Vector3 yAxis = new Vector3(0.0f, 1.0f, 0.0f);
            Vector3 zAxis = new Vector3(0.0f, 0.0f, 1.0f);
            ELevel level = gWorld.theLevel;
            // LinearView is handled like ArchView here. SetupButtons_ContextMenu_Cursor, by
            // contrast, treats only ArchView.
            bool flatView = level == ELevel.ArchView || level == ELevel.LinearView;

            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (flatView)
                    {
                        if (gWorld.PatientLoaded)
                        {
                            toothGroup teeth = gWorld.TheView.m_sceneGraph[0] as toothGroup;
                            // Counts alongside the foreach, so the same slot indexes teeth, the
                            // rotation keys and m_toothPositions.
                            int toothIndex = 0;
                            // Simple rotate: both factors turn about the Y axis, so the net turn
                            // is one angle about Y.
                            if (archTeethMode == ArchTeethMode.RotateMode && RotateZOn)
                            {
                                float vertAngle = 0.0f;
                                float horzAngle = 0.0f;
                                Zrotation(mouseDelta, ref vertAngle, ref horzAngle);
                                Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
                                foreach (MeshGroup mgroup in teeth)
                                {
                                    MeshObject tooth = teeth[toothIndex][0];
                                    if (tooth.Selected)
                                    {
                                        MeshObject partner = GetPartnerMesh(mgroup);
                                        // Upper-arch teeth get mirrored axes. Upper teeth are
                                        // permanent below 17, or primary below 43 in primary
                                        // dentition. With vert = −0.5 and horz = 0.2, upper teeth
                                        // turn 0.7 about Y and lower teeth −0.7. In mixed
                                        // dentition only numbers below 17 take this first branch.
                                        if (tooth.ToothNumber < START_PERM_TEETH_MANDIB ||
                                            (tooth.ToothNumber < START_PRIM_TEETH_MANDIB && World.m_toothTypes == EToothView.Primary))
                                        {
                                            rotation = Quaternion.RotationMatrix(
                                                Matrix.RotationAxis(new Vector3(0.0f, -1.0f, 0.0f), vertAngle) *
                                                Matrix.RotationAxis(yAxis, horzAngle));
                                        }
                                        else if (World.m_toothTypes == EToothView.Permanent || World.m_toothTypes == EToothView.Mixed ||
                                            (tooth.ToothNumber >= START_PRIM_TEETH_MANDIB && World.m_toothTypes == EToothView.Primary))
                                        {
                                            rotation = Quaternion.RotationMatrix(
                                                Matrix.RotationAxis(yAxis, vertAngle) *
                                                Matrix.RotationAxis(new Vector3(0.0f, -1.0f, 0.0f), horzAngle));
                                        }

                                        // Rotation keys are slot + 1 in permanent and mixed
                                        // dentition, and slot + 33 in primary dentition. For
                                        // example, primary slot 2 is stored as 35. Contains keeps
                                        // the list free of duplicates.
                                        if (World.m_toothTypes == EToothView.Permanent)
                                        {
                                            if (!gWorld.m_rotationHasChanged.Contains(toothIndex + 1))
                                                gWorld.m_rotationHasChanged.Add(toothIndex + 1);
                                        }
                                        else if (World.m_toothTypes == EToothView.Primary)
                                        {
                                            if (!gWorld.m_rotationHasChanged.Contains(toothIndex + NUM_PERM_TEETH + 1))
                                                gWorld.m_rotationHasChanged.Add(toothIndex + NUM_PERM_TEETH + 1);
                                        }
                                        else if (World.m_toothTypes == EToothView.Mixed)
                                        {
                                            if (!gWorld.m_rotationHasChanged.Contains(toothIndex + 1))
                                                gWorld.m_rotationHasChanged.Add(toothIndex + 1);
                                        }

                                        // The rotation is post-multiplied, so each mouse-move step
                                        // adds to the previous ones. The stored toothPos gets the
                                        // same product so the save step sees it.
                                        tooth.Rotation *= rotation;
                                        partner.Rotation *= rotation;
                                        ((toothPos)gWorld.m_toothPositions[toothIndex]).Rot *= rotation;
                                    }
                                    toothIndex++;
                                }
                                UpdateToothForm();
                            }
                            else if (archTeethMode == ArchTeethMode.RotateMode)
                            {
                                // Free rotate: the vertical drag turns about X, and the horizontal
                                // drag turns about −Z for upper teeth or +Z for lower teeth. A
                                // delta of (0, −10) gives a 0.5 radian turn about X.
                                float xAngle = 0.0f;
                                float yAngle = 0.0f;
                                XYrotation(mouseDelta, ref xAngle, ref yAngle);
                                Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
                                foreach (MeshGroup mgroup in teeth)
                                {
                                    MeshObject tooth = teeth[toothIndex][0];
                                    if (tooth.Selected)
                                    {
                                        MeshObject partner = GetPartnerMesh(mgroup);
                                        if (tooth.ToothNumber < START_PERM_TEETH_MANDIB ||
                                            (tooth.ToothNumber < START_PRIM_TEETH_MANDIB && World.m_toothTypes == EToothView.Primary))
                                        {
                                            rotation = Quaternion.RotationMatrix(
                                                Matrix.RotationAxis(xAxis, xAngle) *
                                                Matrix.RotationAxis(new Vector3(0.0f, 0.0f, -1.0f), yAngle));
                                        }
                                        else if (World.m_toothTypes == EToothView.Permanent ||
                                            (tooth.ToothNumber >= START_PRIM_TEETH_MANDIB && World.m_toothTypes == EToothView.Primary) ||
                                            World.m_toothTypes == EToothView.Mixed)
                                        {
                                            rotation = Quaternion.RotationMatrix(
                                                Matrix.RotationAxis(xAxis, xAngle) *
                                                Matrix.RotationAxis(zAxis, yAngle));
                                        }

                                        // Unlike the simple-rotate branch, permanent and mixed
                                        // dentitions share the slot + 1 key here.
                                        if (World.m_toothTypes == EToothView.Permanent || World.m_toothTypes == EToothView.Mixed)
                                        {
                                            if (!gWorld.m_rotationHasChanged.Contains(toothIndex + 1))
                                                gWorld.m_rotationHasChanged.Add(toothIndex + 1);
                                        }
                                        else if (World.m_toothTypes == EToothView.Primary)
                                        {
                                            if (!gWorld.m_rotationHasChanged.Contains(toothIndex + NUM_PERM_TEETH + 1))
                                                gWorld.m_rotationHasChanged.Add(toothIndex + NUM_PERM_TEETH + 1);
                                        }

                                        tooth.Rotation *= rotation;
                                        partner.Rotation *= rotation;
                                        ((toothPos)gWorld.m_toothPositions[toothIndex]).Rot *= rotation;
                                    }
                                    toothIndex++;
                                }
                                UpdateToothForm();
                            }
                            else if (archTeethMode == ArchTeethMode.MoveMode && MoveZOn && m_movingTooth != -1)
                            {
                                // Move with up/down enabled. For a mixed-dentition primary tooth,
                                // the home point is ArchMixed[tooth − 33] and the alternate point
                                // is ArchMixed[MixedPrimaryIndex]. The plain move branch below
                                // pairs them the other way round.
                                Vector3 homeLocation = new Vector3();
                                Vector3 otherLocation = new Vector3();
                                ReadTrackballLocation();
                                if (gWorld.Dentition == EToothView.Permanent)
                                {
                                    homeLocation = gWorld.ArchPerms[m_movingTooth - 1];
                                }
                                else if (gWorld.Dentition == EToothView.Mixed)
                                {
                                    if (m_movingTooth > NUM_PERM_TEETH)
                                    {
                                        otherLocation = gWorld.ArchMixed[MixedPrimaryIndex(m_movingTooth)];
                                        homeLocation = gWorld.ArchMixed[m_movingTooth - PRIMARY_TOOTH_START];
                                    }
                                    else
                                    {
                                        homeLocation = gWorld.ArchMixed[m_movingTooth - 1];
                                    }
                                }
                                else if (gWorld.Dentition == EToothView.Primary)
                                {
                                    homeLocation = gWorld.ArchPrimarys[m_movingTooth - PRIMARY_TOOTH_START];
                                }

                                if (WithinTravel(homeLocation, otherLocation))
                                {
                                    if (gWorld.Dentition == EToothView.Permanent || gWorld.Dentition == EToothView.Mixed)
                                    {
                                        // Primary teeth in a permanent or mixed arch use the mixed
                                        // slot mapping, and permanent teeth use number − 1. For
                                        // example, tooth 45 → slot 21 and tooth 10 → slot 9.
                                        int index = m_movingTooth > NUM_PERM_TEETH
                                            ? MixedPrimaryIndex(m_movingTooth)
                                            : m_movingTooth - 1;
                                        // true makes PlaceMovingTooth scale the stored Z by 2.5.
                                        PlaceMovingTooth(index, true);
                                    }
                                    else if (gWorld.Dentition == EToothView.Primary)
                                    {
                                        PlaceMovingTooth(m_movingTooth - PRIMARY_TOOTH_START, true);
                                    }
                                }
                            }
                            else if (archTeethMode == ArchTeethMode.MoveMode && m_movingTooth != -1)
                            {
                                Vector3 homeLocation = new Vector3();
                                Vector3 otherLocation = new Vector3();
                                ReadTrackballLocation();
                                if (gWorld.Dentition == EToothView.Permanent)
                                {
                                    homeLocation = gWorld.ArchPerms[m_movingTooth - 1];
                                }
                                else if (gWorld.Dentition == EToothView.Mixed)
                                {
                                    if (m_movingTooth > NUM_PERM_TEETH)
                                    {
                                        homeLocation = gWorld.ArchMixed[MixedPrimaryIndex(m_movingTooth)];
                                        otherLocation = gWorld.ArchMixed[m_movingTooth - PRIMARY_TOOTH_START];
                                    }
                                }
                                else if (gWorld.Dentition == EToothView.Primary)
                                {
                                    homeLocation = gWorld.ArchPrimarys[m_movingTooth - PRIMARY_TOOTH_START];
                                }

                                if (WithinTravel(homeLocation, otherLocation))
                                {
                                    if (gWorld.Dentition == EToothView.Permanent || gWorld.Dentition == EToothView.Mixed)
                                    {
                                        if (m_movingTooth <= NUM_PERM_TEETH)
                                        {
                                            PlaceMovingTooth(m_movingTooth - 1, false);
                                        }
                                        else
                                        {
                                            PlaceMovingTooth(MixedPrimaryIndex(m_movingTooth), false);
                                        }
                                    }
                                    else if (gWorld.Dentition == EToothView.Primary)
                                    {
                                        PlaceMovingTooth(m_movingTooth - PRIMARY_TOOTH_START, false);
                                    }
                                }
                            }
                            UpdateToothForm();
                        }
                    }
                    else if (level == ELevel.ThreeDView)
                    {
                        // Orbits the camera by 0.01 radian per pixel. X is negated, so a 20-pixel
                        // drag to the right passes −0.2.
                        gWorld.theCamera.Rotate(-mouseDelta.X * 0.01f, mouseDelta.Y * 0.01f);
                    }
                    UpdateToothForm();
                    break;
                case MouseButtons.Right:
                    if (flatView)
                    {
                        UpdateToothForm();
                    }
                    else if (level == ELevel.ThreeDView)
                    {
                        UltraToolTipInfo ttInfo = new UltraToolTipInfo();
                        // Any upward right-drag step (negative Y delta) opens the mouth. A zero or
                        // downward step closes it, so a purely sideways drag closes it. The button
                        // image and tooltip change to offer the opposite action.
                        if (mouseDelta.Y < 0)
                        {
                            gWorld.OpeningMouth = true;
                            mouthOpen = true;
                            OpenCloseMouthBtn.Appearance.Image = m_ImagesMouthBtns[1];
                            ttInfo.ToolTipText = "Close Mouth";
                        }
                        else
                        {
                            gWorld.OpeningMouth = false;
                            mouthOpen = false;
                            OpenCloseMouthBtn.Appearance.Image = m_ImagesMouthBtns[0];
                            ttInfo.ToolTipText = "Open Mouth";
                        }
                        this.ToolTipManager.SetUltraToolTip(this.OpenCloseMouthBtn, ttInfo);
                        UpdateToothForm();
                    }
                    break;
                case MouseButtons.Middle:
                    break;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Overridden with an empty body, so the base class does not run and this control raises no
        /// KeyDown event.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
        }

        private float Distance(MouseEventArgs mouseEvent, Camera myCamera)
        {
            Matrix inverseView = myCamera.World * myCamera.View;
            inverseView.Invert();
            float dx = inverseView.M41 - m_rClickLoc.X;
            float dy = inverseView.M42 - m_rClickLoc.Y;
            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Casts a ray through the mouse point. The pixel is mapped to −1..1, divided by the
        /// projection scale factors M11 and M22, and given Z = 1. It is then carried into model
        /// space with the inverse of World × View. For a click at the centre, screenRay is (0, 0,
        /// 1), which points straight down the view axis.
        /// </summary>
        internal MeshObject Pick(MouseEventArgs mouseEvent, Camera myCamera, Device myDevice)
        {
            Matrix projection = myCamera.Projection;
            Vector3 screenRay = new Vector3(
                (2.0f * mouseEvent.X / Width - 1.0f) / projection.M11,
                -(2.0f * mouseEvent.Y / Height - 1.0f) / projection.M22,
                1.0f);

            Matrix inverseView = myCamera.World * myCamera.View;
            inverseView.Invert();

            // Row-vector transform by the 3 × 3 rotation part only, because a direction must not
            // be translated. The origin below is the translation row, which is the camera
            // position.
            Vector3 rayDirection = new Vector3(
                screenRay.X * inverseView.M11 + screenRay.Y * inverseView.M21 + screenRay.Z * inverseView.M31,
                screenRay.X * inverseView.M12 + screenRay.Y * inverseView.M22 + screenRay.Z * inverseView.M32,
                screenRay.X * inverseView.M13 + screenRay.Y * inverseView.M23 + screenRay.Z * inverseView.M33);
            Vector3 rayOrigin = new Vector3(inverseView.M41, inverseView.M42, inverseView.M43);

            float closest = float.MaxValue;
            MeshObject picked = null;
            // Only the flat views are searched, so in the 3D view Pick always returns null. Only
            // each group's main mesh [0] is tested, and the nearest hit wins.
            if (gWorld.theLevel != ELevel.ThreeDView)
            {
                int k = 0;
                toothGroup teeth = gWorld.TheView.m_sceneGraph[0] as toothGroup;
                foreach (MeshGroup mgroup in teeth)
                {
                    MeshObject mesh = teeth[k++][0];
                    IntersectInformation hit;
                    if (mesh.Pick(rayOrigin, rayDirection, out hit) && hit.Dist < closest)
                    {
                        closest = hit.Dist;
                        picked = mesh;
                    }
                }
            }
            return picked;
        }
        #endregion
        
		#region Query Support
		public event EventHandler AfterPaintEvent;

	    /// <summary>
	    /// Clears through the World without raising SelectionChanged.
	    /// </summary>
	    public void ClearToothSelections()
	    {
            gWorld.ClearSelectedTeeth();	        
        }
		/// <summary>
		/// Reused event arguments with the MovedTeeth reason. The Mouth setter passes them when it
		/// forces the World to refresh from a new filter.
		/// </summary>
		private readonly POAEventArgs m_newObjectSelected = 
			new POAEventArgs(EInfoChangedReason.MovedTeeth);
		private readonly POAEventArgs m_oldObjectCleared = 
			new POAEventArgs(EInfoChangedReason.changePatient);

	    /// <summary>
	    /// Detaches the three handlers from the old filter before attaching them to the new one, so
	    /// no handler runs twice. It then forces one refresh. Assigning the same instance does
	    /// nothing, and null just detaches. Patient is dereferenced on both filters, so it must be
	    /// non-null on each.
	    /// </summary>
	    public IChartMouthFilter Mouth
	    {	      
            get { return m_mouthFilter; }
            set
            {
                if (value != m_mouthFilter)
                {
                    if (m_mouthFilter != null)
                    {
                        ((IPOAssistInfoChanged)m_mouthFilter).InfoChangedEvent
                            -= new InfoChanged(MouthFilter_InfoChangedEvent);
                        m_mouthFilter.Patient.InfoChangingEvent -= Patient_InfoChangingEvent;
                        ((IPOAssistInfoChanging)m_mouthFilter).InfoChangingEvent
                            -= MouthFilter_InfoChangingEvent;
                    }
                    if (value != null)
                    {
                        ((IPOAssistInfoChanged)value).InfoChangedEvent
                            += new InfoChanged(MouthFilter_InfoChangedEvent);
                        value.Patient.InfoChangingEvent += Patient_InfoChangingEvent;
                        ((IPOAssistInfoChanging)value).InfoChangingEvent
                            += MouthFilter_InfoChangingEvent;
                    }
                    m_mouthFilter = value;
                    MouthFilter_InfoChangedEvent(m_mouthFilter, m_newObjectSelected);
                }
            }
        }
	    public EChartViewFlavor ChartView
	    {
            get { return m_eChartZoom; }
            set
            {
                if (m_eChartZoom != value)
                {
                    m_eChartZoom = value;
                }
            }
        }

        /// <summary>
        /// Always reports false, and assignments are ignored.
        /// </summary>
        public bool SelectionEnabled
        {
            get { return false; }
            set { }
        }
	    #endregion
        #region Event Support
        public event Rallato.Shared.SelectionChangedHandler SelectionChanged;

        public event Rallato.Shared.OdontogramGlyphClickedHandler OdontogramClicked;

        /// <summary>
        /// Raises SelectionChanged with a freshly built selection. It then enables the "selected
        /// teeth" item of both context menus only when at least one tooth is selected. The "all
        /// teeth" items stay enabled.
        /// </summary>
        internal void OnSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(SelectedToothPositions);
            }


            if (SelectedToothPositions.Length == 0)
            {
                this.RotateContextMenu.MenuItems[0].Enabled = false;
                this.MoveContextMenu.MenuItems[0].Enabled = false;
            }
            else
            {
                this.RotateContextMenu.MenuItems[0].Enabled = true;
                this.MoveContextMenu.MenuItems[0].Enabled = true;
            }            
        }

        /// <summary>
        /// Collects selections only in the arch view. Other levels return an empty array. Primary
        /// numbers are mapped through primToPerm, so tooth 43 is reported as 20, and meshes
        /// numbered −1 are skipped. On an exception the error goes to the console and the teeth
        /// gathered so far are returned.
        /// </summary>
        public EToothPosition[] SelectedToothPositions
        {
            get
            {
                int k = 0;
                List<EToothPosition> teethSels = new List<EToothPosition> ();

                if (gWorld.theLevel == ELevel.ArchView)
                {
                    try
                    {
                        toothGroup teeth = gWorld.TheView.m_sceneGraph[0] as toothGroup;
                        foreach (MeshGroup mgroup in teeth)
                        {
                            MeshObject mesh = teeth[k++][0];
                            if (mesh.Selected)
                            {
                                if (mesh.m_toothNumber > NUM_PERM_TEETH)
                                {
                                    teethSels.Add((EToothPosition) primToPerm(mesh.m_toothNumber));

                                }
                                else if (mesh.m_toothNumber != -1)
                                {
                                    teethSels.Add((EToothPosition) mesh.m_toothNumber);

                                }
                            }
                        }


                        return teethSels.ToArray();
                    } 
                    catch (Exception e)
                    {
                        Console.WriteLine(e.ToString());
                    }
            	}
                return teethSels.ToArray();
            }
            // Works only in the arch view. An empty or null value clears every selection and
            // raises SelectionChanged if anything was selected. A non-empty value does not raise
            // the event. The scene is re-rendered in every case.
            set
            {
                if (gWorld.theLevel == ELevel.ArchView)
                {
                    bool selectionChanged = false;
                    toothGroup teeth = gWorld.TheView.m_sceneGraph[0] as toothGroup;
                    if (value == null || value.Length == 0)
                    {
                        int k = 0;
                        foreach (MeshGroup mgroup in teeth)
                        {
                            MeshObject mesh = teeth[k++][0];
                            if (mesh.Selected)
                            {
                                mesh.Selected = false;
                                selectionChanged = true;
                            }

                        }
                    }
                    else
                    {
                        // In permanent or mixed dentition, positions 1..32 map straight to group
                        // slots (position 5 → teeth[4]). Any other value is ignored, and every one
                        // of the 32 slots is overwritten, so teeth not listed become unselected.
                        var selected = new bool[NUM_PERM_TEETH];
                        if (gWorld.Dentition == EToothView.Permanent || gWorld.Dentition == EToothView.Mixed)
                        {
                            foreach (EToothPosition etp in value)
                            {
                                short j = (short)etp;
                                if (j > 0 && j < PRIMARY_TOOTH_START)
                                {
                                    selected[j - 1] = true;
                                }

                            }
                            for (int i = 0; i < NUM_PERM_TEETH; i++)
                            {
                                teeth[i][0].Selected = selected[i];
                            }
                        }
                        else if (gWorld.Dentition == EToothView.Primary)
                        {
                            ArrayList selectedPrim = new ArrayList(NUM_PRIMARY_TEETH);
                            foreach (EToothPosition etp in value)
                            {
                                short j = (short)etp;
                                if (j < PRIMARY_TOOTH_START)
                                {
                                    selectedPrim.Add(j);
                                }
                            }
                        }
                    }

                    if (selectionChanged)
                    {
                        OnSelectionChanged();
                    }
                }
                UpdateToothForm();
            }
        }


        public event Rallato.Shared.ToothRightClickHandler ToothRightClicked;

        /// <summary>
        /// Forwards the tooth and the click coordinates in one event argument.
        /// </summary>
        internal void OnToothRightClicked(EToothPosition toothPos, int X, int Y)
        {
            if (ToothRightClicked != null)
            {
                ToothRightClicked(new Rallato.Shared.ToothRightClickedEventArg(toothPos, X, Y));
            }
        }
        #endregion
        #region Paint Operations
        /// <summary>
        /// Always returns false and leaves bmp untouched.
        /// </summary>
        public bool PaintToBitmap(System.Drawing.Bitmap bmp)
        {
            return false;
        }
        public void SetToothIcons(Rallato.Shared.ToothIcons[] icons)
        {
        }



        public void SetToothIcons(Rallato.Common.Mouth.EToothPosition toothPosition, Rallato.Shared.ToothIcons icons)
        {	
        }
        #endregion
        #region Engine Operations

		/// <summary>
		/// Anything other than the 3D view, including the linear view, is reported as Arch.
		/// </summary>
		public EEngineFlavor EngineMode 
		{
			get
			{
				if(gWorld.theLevel == ELevel.ThreeDView)
				{
					return EEngineFlavor.eRallato3DEngine;
				}
				else 
				{
					return EEngineFlavor.Arch;
				}
			}
			// Clears LoadModelsThisTime before any view switch. It switches only when the
			// requested view differs from the current one, then logs a tracking event named "3d"
			// plus the flavor. The buttons, menu and cursor are refreshed even when no switch
			// happened.
			set
			{
                gWorld.LoadModelsThisTime = false;
                if(value == EEngineFlavor.Arch && gWorld.theLevel != ELevel.ArchView)
                {
                    gWorld.LoadModelsThisTime  = false;
                    this.SetArch();
                }
                else if(value == EEngineFlavor.eRallato3DEngine && gWorld.theLevel != ELevel.ThreeDView)
                {
                    gWorld.LoadModelsThisTime = false;
                    this.SetFull3D();
                }

                Tracker.TrackEvent("3d" + value.ToString(), "");

                SetupButtons_ContextMenu_Cursor();
            }
		}

		public bool ToBitmap(System.Drawing.Bitmap bmp)
		{
			return false;
		}
		#endregion

        #region Event handlers
        /// <summary>
        /// Forwards mouth changes to the World only while a filter is attached.
        /// </summary>
        private void MouthFilter_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            if(m_mouthFilter != null)
            {
                gWorld.MouthUpdater(changedObject, e);
            }
        }

        /// <summary>
        /// Saves the tooth moves and rotations for the current patient before the filter's info
        /// changes, but only for a valid patient.
        /// </summary>
        private void MouthFilter_InfoChangingEvent(object sender, POAssistCancelEventArgs e)
        {
			if(m_mouthFilter.Patient.IsValid)
			{
				gWorld.WriteRotMoveRecord(m_mouthFilter.Patient.PatientId);
			}
		}
        #endregion


        #region Arch+Linear Operations
        /// <summary>
        /// Prepares the linear view and shows the arch-style buttons. theLevel is not assigned here
        /// before the switch, unlike the arch and 3D handlers. ArchZBtn is shown only outside chart
        /// mode.
        /// </summary>
        private void LinearButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // get the engine in the right configuration
            if (gWorld.theLevel != ELevel.LinearView)
            {
                gWorld.SwitchToLinearView();
            }
            // hide the proper buttons
            OpenCloseMouthBtn.Visible = false;
            ShowGumsBtn.Visible = false;
            AdjustTeethBtn.Visible = true;
            if (archTeethMode != ArchTeethMode.ChartMode)
            {
                ArchZBtn.Visible = true;
            }

            UpdateToothForm();
        }

        /// <summary>
        /// Same button setup as the linear handler, for the arch view.
        /// </summary>
        private void ArchButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // get the engine in the right configuration
            if (gWorld.theLevel != ELevel.ArchView)
            {
                gWorld.theLevel = ELevel.ArchView;
                gWorld.SwitchToArchView();
            }
            // hide the proper buttons
            OpenCloseMouthBtn.Visible = false;
            ShowGumsBtn.Visible = false;
            AdjustTeethBtn.Visible = true;
            if (archTeethMode != ArchTeethMode.ChartMode)
            {
                ArchZBtn.Visible = true;
            }

            UpdateToothForm();
        }



        /// <summary>
        /// Shows the mouth and gum buttons and hides both arch-editing buttons.
        /// </summary>
        private void ThreeDButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // get the engine in the right configuration
            if (gWorld.theLevel != ELevel.ThreeDView)
            {
                gWorld.theLevel = ELevel.ThreeDView;
                gWorld.SwitchTo3DView();
            }
            // hide the proper buttons
            OpenCloseMouthBtn.Visible = true;
            ShowGumsBtn.Visible = true;
            AdjustTeethBtn.Visible = false;
            ArchZBtn.Visible = false;

            UpdateToothForm();
        }
        /// <summary>
        /// The World toggles the gums itself. The local flag only chooses the next image and
        /// tooltip, so it must change exactly once per toggle.
        /// </summary>
        private void ShowGumsBtn_Click(object sender, System.EventArgs e)
        {
            gWorld.ToggleGums();
            UltraToolTipInfo ttInfo = new UltraToolTipInfo();
            if (gumsShowing)
            {
                ShowGumsBtn.Appearance.Image = m_ImagesMouthBtns[2];
                gumsShowing = false;
                ttInfo.ToolTipText = "Show Gums";
            }
            else
            {
                ShowGumsBtn.Appearance.Image = m_ImagesMouthBtns[3];
                gumsShowing = true;
                ttInfo.ToolTipText = "Hide Gums";
            }
            this.ToolTipManager.SetUltraToolTip(this.ShowGumsBtn, ttInfo);
            UpdateToothForm();
        }

        /// <summary>
        /// Setting Width or Height here raises the size events again, and the second pass sees a
        /// non-zero value.
        /// </summary>
        protected void Teeth3DControl_SizeChanged(object sender, System.EventArgs e)
        {
            // need this because we get a divide by zero error otherwise. 
            if (Width == 0)
                    Width = 3;
            if (Height == 0)
                    Height = 3;
        }

        /// <summary>
        /// Invalidate(false) repaints only this control, not its child buttons. OnPaint then
        /// performs the full render.
        /// </summary>
        protected void Teeth3DControl_Resize(object sender, System.EventArgs e)
        {
            // need this because we get a divide by zero error otherwise. 
            if (Width == 0)
                    Width = 3;
            if (Height == 0)
                    Height = 3;


            Invalidate(false);
        }
        #endregion

        /// <summary>
        /// Maps a primary tooth number to a permanent position number: 33..42 → 4..13 and 43..52 →
        /// 20..29, so 37 → 8 and 50 → 27. Any other input returns 0.
        /// </summary>
        private short primToPerm(int toothNumber)
        {
            short retVal = 0;
            
            switch (toothNumber) 
            {
                case PRIMARY_TOOTH_START:
                    return (short) 4;
                case PRIMARY_TOOTH_START + 1:
                    return 5;
                case PRIMARY_TOOTH_START + 2:
                    return 6;
                case PRIMARY_TOOTH_START + 3:
                    return 7;
                case PRIMARY_TOOTH_START + 4:
                    return 8;
                case PRIMARY_TOOTH_START + 5:
                    return 9;
                case PRIMARY_TOOTH_START + 6:
                    return 10;
                case PRIMARY_TOOTH_START + 7:
                    return 11;
                case PRIMARY_TOOTH_START + 8:
                    return 12;
                case 42:
                    return 13;
                case START_PRIM_TEETH_MANDIB:
                    return 20;
                case START_PRIM_TEETH_MANDIB + 1:
                    return 21;
                case START_PRIM_TEETH_MANDIB + 2:
                    return 22;
                case START_PRIM_TEETH_MANDIB + 3:
                    return 23;
                case START_PRIM_TEETH_MANDIB + 4:
                    return 24;
                case START_PRIM_TEETH_MANDIB + 5:
                    return 25;
                case START_PRIM_TEETH_MANDIB + 6:
                    return 26;
                case 50:
                    return 27;
                case 51:
                    return 28;
                case 52:
                    return 29;
                default :
                    return retVal;
            }
        }

        /// <summary>
        /// Flips the mouth between open and closed, then changes the image and tooltip to offer the
        /// opposite action.
        /// </summary>
        private void OpenCloseMouthBtn_Click(object sender, System.EventArgs e)
        {
            UltraToolTipInfo ttInfo = new UltraToolTipInfo();
            if (mouthOpen)
            {
                // close mouth
                mouthOpen = false;
                OpenCloseMouthBtn.Appearance.Image = m_ImagesMouthBtns[0];
                gWorld.OpeningMouth = false;
                ttInfo.ToolTipText = "Open Mouth";
            }
            else
            {
                // open mouth
                mouthOpen = true;
                OpenCloseMouthBtn.Appearance.Image = m_ImagesMouthBtns[1];
                gWorld.OpeningMouth = true;
                ttInfo.ToolTipText = "Close Mouth";
            }
            this.ToolTipManager.SetUltraToolTip(this.OpenCloseMouthBtn, ttInfo);
            // apply the new settings
            UpdateToothForm();
        }



        /// <summary>
        /// Advances to the next arch mode and sets that mode's image, tooltip, context menu and
        /// cursor. Move and rotate modes restore ArchZBtn's look from their own flag. In chart mode
        /// the ArchZBtn tooltip is set to an empty one while the button is hidden.
        /// </summary>
        private void AdjustTeethBtn_Click(object sender, System.EventArgs e)
        {
            UltraToolTipInfo ttInfo = new UltraToolTipInfo();
            UltraToolTipInfo ttInfo2 = new UltraToolTipInfo();
            if (archTeethMode == ArchTeethMode.ChartMode)
            {
                archTeethMode = ArchTeethMode.MoveMode;
                AdjustTeethBtn.Appearance.Image = m_ImagesMouthBtns[5];
                ttInfo.ToolTipText = "Move Teeth Mode";
                this.ContextMenu = MoveContextMenu;
                ArchZBtn.Visible = true;
                this.Cursor = Cursors.Default;
                if (MoveZOn)
                {
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[8];
                    ttInfo2.ToolTipText = "Move Up/Down - On";
                }
                else
                {
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[7];
                    ttInfo2.ToolTipText = "Move Up/Down - Off";
                }
            }
            else if (archTeethMode == ArchTeethMode.MoveMode)
            {
                archTeethMode = ArchTeethMode.RotateMode;
                AdjustTeethBtn.Appearance.Image = m_ImagesMouthBtns[4];
                ttInfo.ToolTipText = "Rotate Teeth Mode";
                this.ContextMenu = RotateContextMenu;
                ArchZBtn.Visible = true;
                this.Cursor = Cursors.Default;
                if (RotateZOn)
                {
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[10];
                    ttInfo2.ToolTipText = "Simple Rotate - On";
                }
                else
                {
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[9];
                    ttInfo2.ToolTipText = "Simple Rotate - Off";
                }
            }
            else
            {
                archTeethMode = ArchTeethMode.ChartMode;
                AdjustTeethBtn.Appearance.Image = m_ImagesMouthBtns[6];
                ttInfo.ToolTipText = "Charting Mode";
                this.ContextMenu = null;
                ArchZBtn.Visible = false;
                this.Cursor = MyCursor;
            }
            this.ToolTipManager.SetUltraToolTip(this.AdjustTeethBtn, ttInfo);
            this.ToolTipManager.SetUltraToolTip(this.ArchZBtn, ttInfo2);
        }

        /// <summary>
        /// After confirmation, resets each selected tooth to the identity rotation. For each stored
        /// placement record of that tooth, a record whose X and Y still match the arch home point
        /// is deleted. Any other record keeps its position and is updated with the identity
        /// rotation. The meshes, the toothPos and the slot + 1 rotation key are then reset.
        /// </summary>
        private void RotatemenuItem1_Click(object sender, System.EventArgs e)
        {
            string PelneroCHM = "Pelnero Chart Module";
            if (MessageBox.Show("Are you sure you want to remove all rotations from the selected tooth/teeth?", PelneroCHM, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int k = 0;
                Quaternion quat = new Quaternion(0, 0, 0, 1);
                foreach (MeshGroup mgroup in (toothGroup)gWorld.theView.m_sceneGraph[0])
                {
                    if (mgroup[0].Selected)
                    {
                        ToothPlacementRecord tpr = new ToothPlacementRecord();
                        foreach (ToothPlacementRecord tpr2 in gWorld.m_toothMovements)
                        {
                            tpr.PatientId = tpr2.PatientId;
                            // Coordinates are compared at three decimals by truncation. For
                            // example, 1.2345 becomes 1234, so positions that differ only after
                            // the third decimal count as equal.
                            int xVal = (int)(1000 * tpr2.X);
                            int yVal = (int)(1000 * tpr2.Y);

                            // find tooth that we need to change
                            if (mgroup[0].ToothNumber == (int)tpr2.ToothNumber)
                            {
                                int currTooth = (int)tpr2.ToothNumber;
                                bool set = false;
                                if (World.m_toothTypes == EToothView.Permanent)
                                {
                                    if (xVal == (int)(1000 * gWorld.ArchPerms[currTooth - 1].X) &&
                                        yVal == (int)(1000 * gWorld.ArchPerms[currTooth - 1].Y))
                                    {
                                        set = true;
                                    }
                                }
                                else if (World.m_toothTypes == EToothView.Primary)
                                {
                                    // Primary records are numbered from 33, so tooth 35 checks
                                    // ArchPrimarys[35 − 32 − 1] = ArchPrimarys[2].
                                    if (xVal == (int)(1000 * gWorld.ArchPrimarys[currTooth - NUM_PERM_TEETH - 1].X) &&
                                        yVal == (int)(1000 * gWorld.ArchPrimarys[currTooth - NUM_PERM_TEETH - 1].Y))
                                    {
                                        set = true;
                                    }
                                }
                                if (set)
                                {
                                    tpr2.Delete(null);
                                }
                                else
                                {
                                    tpr = tpr2;
                                    tpr.I = quat.X;
                                    tpr.J = quat.Y;
                                    tpr.K = quat.Z;
                                    tpr.U = quat.W;
                                    if(tpr != null)
                                    {
                                        tpr.Update();
                                    }
                                }
                            }
                        }
                        mgroup[0].Rotation = quat;
                        mgroup[1].Rotation = quat;

                        // Resets the partner meshes that GetPartnerMesh can return. A 4-branch
                        // group resets [3], and a 5-branch group resets both [3] and [4].
                        int branchCount = mgroup.getArray().Count;
                        if (branchCount > 2)
                        {
                            if (branchCount == 4)
                            {
                                mgroup[3].Rotation = quat;
                            }
                            else if (branchCount == 5)
                            {
                                mgroup[3].Rotation = quat;
                                mgroup[4].Rotation = quat;
                            }
                        }
                        toothPos tp = (toothPos) gWorld.m_toothPositions[k];
                        tp.Rot = quat;
                        ArrayList removeArray = new ArrayList();
                        // Matches are gathered first and removed afterwards, so the list is not
                        // changed while it is being enumerated.
                        foreach (int curr in gWorld.m_rotationHasChanged)
                        {
                            if (curr == k + 1)
                            {
                                removeArray.Add(curr);
                            }
                            
                        }
                        foreach (int curr in removeArray)
                        {
                            gWorld.m_rotationHasChanged.Remove(curr);
                        }
                    }
                    k++;
                }
                UpdateToothForm();
            }
        }

        /// <summary>
        /// Same per-record rule as the selected-teeth version, applied to every stored record.
        /// Every mesh and toothPos is then returned to the identity rotation.
        /// </summary>
        private void RotatemenuItem2_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to remove the rotations from ALL teeth?", "Pelnero Chart Module", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int k = 0;
                Quaternion quat = new Quaternion(0, 0, 0, 1);
                gWorld.m_rotationRestored = gWorld.m_rotationHasChanged;
                gWorld.m_rotationHasChanged.Clear();				
                ToothPlacementRecord tpr = new ToothPlacementRecord();
                foreach (ToothPlacementRecord tpr2 in gWorld.m_toothMovements)
                {
                    tpr.PatientId = tpr2.PatientId;
                    int xVal = (int)(1000 * tpr2.X);
                    int yVal = (int)(1000 * tpr2.Y);
                    int currTooth = (int)tpr2.ToothNumber;
                    bool set = false;
                    if (World.m_toothTypes == EToothView.Permanent)
                    {
                        if (xVal == (int)(1000 * gWorld.ArchPerms[currTooth - 1].X) &&
                            yVal == (int)(1000 * gWorld.ArchPerms[currTooth - 1].Y))
                        {
                            set = true;
                        }
                    }
                    else if (World.m_toothTypes == EToothView.Primary)
                    {
                        if (xVal == (int)(1000 * gWorld.ArchPrimarys[currTooth - NUM_PERM_TEETH - 1].X) &&
                            yVal == (int)(1000 * gWorld.ArchPrimarys[currTooth - NUM_PERM_TEETH - 1].Y))
                        {
                            set = true;
                        }
                    }
                    if (set)
                    {
                        tpr2.Delete(null);
                    }
                    else
                    {
                        tpr = tpr2;
                        tpr.I = quat.X;
                        tpr.J = quat.Y;
                        tpr.K = quat.Z;
                        tpr.U = quat.W;

                        if(tpr != null)
                        {
                            tpr.Update();
                        }
                    }
                }
                foreach (MeshGroup mgroup in (toothGroup)gWorld.theView.m_sceneGraph[0])
                {
                    mgroup[0].Rotation = quat;
                    mgroup[1].Rotation = quat;
                    int branchCount = mgroup.getArray().Count;
                    if (branchCount > 2)
                    {
                        if (branchCount == 4)
                        {
                            mgroup[3].Rotation = quat;
                        }
                        else if (branchCount == 5)
                        {
                            mgroup[3].Rotation = quat;
                            mgroup[4].Rotation = quat;
                        }
                    }

                    toothPos tp = (toothPos) gWorld.m_toothPositions[k];
                    tp.Rot = quat;

                    k++;
                }
                UpdateToothForm();
            }
        }


        /// <summary>
        /// After confirmation, returns each selected tooth to its arch slot. A stored record whose
        /// rotation W component truncates to 1000, such as W = 1.0, carries no rotation and is
        /// deleted. Records of rotated teeth are kept. The slot + 1 position key is then removed.
        /// </summary>
        private void MovemenuItem1_Click(object sender, System.EventArgs e)
        {
            
            if (MessageBox.Show(" Are you sure you want to restore the selected tooth/teeth to their original location(s).", "Pelnero Chart Module", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int k = 0;
                foreach (MeshGroup mgroup in (toothGroup)gWorld.theView.m_sceneGraph[0])
                {
                    if (mgroup[0].Selected)
                    {
                        foreach (ToothPlacementRecord tpr in gWorld.m_toothMovements)
                        {
                            if (mgroup[0].ToothNumber == (int)tpr.ToothNumber)
                            {
                                int zVal = (int)(1000 * tpr.U);
                                // U holds the quaternion W value. Scaled by 1000 and truncated,
                                // only values from 1.0 up to just under 1.001 match.
                                if (1000 == zVal)
                                {
                                    tpr.Delete(null);
                                }
                            }

                        }
                        if (gWorld.Dentition == EToothView.Permanent)
                        {
                            mgroup[0].Location = gWorld.ArchPerms[k];
                            mgroup[1].Location = gWorld.ArchPerms[k];
                            toothPos tp =  (toothPos) gWorld.m_toothPositions[k];
                            tp.Loc = gWorld.ArchPerms[k];
                        }
                        else if (gWorld.Dentition == EToothView.Primary)
                        {
                            mgroup[0].Location = gWorld.ArchPrimarys[k];
                            mgroup[1].Location = gWorld.ArchPrimarys[k];
                            toothPos tp = (toothPos)gWorld.m_toothPositions[k];
                            tp.Loc = gWorld.ArchPrimarys[k];
                        }
                        else if (gWorld.Dentition == EToothView.Mixed)
                        {
                            mgroup[0].Location = gWorld.ArchMixed[k];
                            mgroup[1].Location = gWorld.ArchMixed[k];
                            toothPos tp = (toothPos)gWorld.m_toothPositions[k];
                            tp.Loc = gWorld.ArchMixed[k];
                        }
                        ArrayList removeArray = new ArrayList();
                        foreach (int curr in gWorld.m_positionHasChanged)
                        {
                            if (curr == k + 1)
                            {
                                removeArray.Add(curr);
                            }

                        }

                        try
                        {
                            foreach (int curr in removeArray)
                            {
                                gWorld.m_positionHasChanged.Remove(curr);
                            }
                        } catch (Exception ee)
                        {
                            Console.WriteLine(ee.ToString() + ee.StackTrace);
                        }
                    }
                    k++;
                }
                UpdateToothForm();
            }
        }




        /// <summary>
        /// After confirmation, deletes records that carry no rotation, and rewrites each remaining
        /// record's location to its home point for the current dentition. It then clears every
        /// position key and moves every mesh and toothPos back to its arch slot.
        /// </summary>
        private void MovemenuItem2_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to restore ALL teeth to their original location(s)", "Pelnero Chart Module", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                int k = 0;
                ToothPlacementRecord tpr = new ToothPlacementRecord();
                tpr.PatientId = gWorld.m_curPatID;
                foreach (ToothPlacementRecord tpr2 in gWorld.m_toothMovements)
                {
                    int zVal = (int)(1000 * tpr2.U);
                    int curTooth = (int)tpr2.ToothNumber;
                    if (1000 == zVal)
                    {
                        tpr2.Delete(null);
                        continue;
                    }
                    tpr = tpr2;
                    if (gWorld.Dentition == EToothView.Permanent)
                    {
                        tpr.X = gWorld.ArchPerms[curTooth - 1].X;
                        tpr.Y = gWorld.ArchPerms[curTooth - 1].Y;
                        tpr.Z = gWorld.ArchPerms[curTooth - 1].Z;
                    }
                    else if (gWorld.Dentition == EToothView.Mixed)
                    {
                        // Mixed-dentition records use the same slot mapping as the drag code. For
                        // example, tooth 45 → slot 21 and tooth 12 → slot 11.
                        if (curTooth > NUM_PERM_TEETH)
                        {
                            curTooth = MixedPrimaryIndex(curTooth);
                        }
                        else
                        {
                            curTooth = curTooth - 1;
                        }
                        tpr.X = gWorld.ArchMixed[curTooth].X;
                        tpr.Y = gWorld.ArchMixed[curTooth].Y;
                        tpr.Z = gWorld.ArchMixed[curTooth].Z;
                    }
                    else if (gWorld.Dentition == EToothView.Primary)
                    {
                        // Primary records are numbered from 33, so tooth 40 → ArchPrimarys[7].
                        curTooth = curTooth - PRIMARY_TOOTH_START;
                        tpr.X = gWorld.ArchPrimarys[curTooth].X;
                        tpr.Y = gWorld.ArchPrimarys[curTooth].Y;
                        tpr.Z = gWorld.ArchPrimarys[curTooth].Z;
                    }
                    if(tpr != null)
                    {
                        tpr.Update();
                    }
                }
                gWorld.m_positionHasChanged.Clear();
                foreach (MeshGroup mgroup in (toothGroup)gWorld.theView.m_sceneGraph[0])
                {
                    if (gWorld.Dentition == EToothView.Permanent)
                    {
                        mgroup[0].Location = gWorld.ArchPerms[k];
                        mgroup[1].Location = gWorld.ArchPerms[k];
                        toothPos tp = (toothPos)gWorld.m_toothPositions[k];
                        tp.Loc = gWorld.ArchPerms[k];
                    }
                    else if (gWorld.Dentition == EToothView.Primary)
                    {
                        mgroup[0].Location = gWorld.ArchPrimarys[k];
                        mgroup[1].Location = gWorld.ArchPrimarys[k];
                        toothPos tp = (toothPos)gWorld.m_toothPositions[k];
                        tp.Loc = gWorld.ArchPrimarys[k];
                    }
                    else if (gWorld.Dentition == EToothView.Mixed)
                    {
                        // In mixed dentition a group slot above 32 is folded back by 32, so slot
                        // 35 reads ArchMixed[3] and m_toothPositions[3].
                        int localK = k;
                        if (localK > NUM_PERM_TEETH)
                        {
                            localK = localK - NUM_PERM_TEETH;
                        }
                        mgroup[0].Location = gWorld.ArchMixed[localK];
                        mgroup[1].Location = gWorld.ArchMixed[localK];
                        toothPos tp = (toothPos)gWorld.m_toothPositions[localK];
                        tp.Loc = gWorld.ArchMixed[localK];
                    }
                    k++;
                }


                UpdateToothForm();
            }
        }



        /// <summary>
        /// Toggles the flag that belongs to the current mode. Move mode also passes its flag to the
        /// trackball. In chart mode nothing is toggled, and the button's tooltip is replaced with
        /// an empty one.
        /// </summary>
        private void ArchZBtn_Click(object sender, System.EventArgs e)
        {
            UltraToolTipInfo ttInfo = new UltraToolTipInfo();
            if (archTeethMode == ArchTeethMode.MoveMode)
            {
                if (MoveZOn)
                {
                    MoveZOn = false;
                    m_trackball.TurnOnMoveZ = false;
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[7];
                    ttInfo.ToolTipText = "Move Up/Down - Off";
                }
                else
                {
                    MoveZOn = true;
                    m_trackball.TurnOnMoveZ = true;
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[8];
                    ttInfo.ToolTipText = "Move Up/Down - On";
                }
            }
            else if (archTeethMode == ArchTeethMode.RotateMode)
            {
                if (RotateZOn)
                {
                    RotateZOn = false;
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[9];
                    ttInfo.ToolTipText = "Simple Rotate - Off";
                }
                else
                {
                    RotateZOn = true;
                    ArchZBtn.Appearance.Image = m_ImagesMouthBtns[10];
                    ttInfo.ToolTipText = "Simple Rotate - On";
                }
            }
            this.ToolTipManager.SetUltraToolTip(this.ArchZBtn, ttInfo);
        }

        /// <summary>
        /// Saves tooth moves and rotations for the filter's patient before that patient's info
        /// changes. Unlike MouthFilter_InfoChangingEvent, it does not check IsValid.
        /// </summary>
        private void Patient_InfoChangingEvent(object sender, POAssistCancelEventArgs e)
        {
            gWorld.WriteRotMoveRecord(m_mouthFilter.Patient.PatientId);
        }

        /// <summary>
        /// Runs on every validation of the control and writes the records for the World's current
        /// patient id.
        /// </summary>
        private void Teeth3DControl_Validating(object sender, CancelEventArgs e)
        {
            gWorld.WriteRotMoveRecord(gWorld.m_curPatID);
        }
        /// <summary>
        /// Returns null for every position, because this engine keeps no tooth icons.
        /// </summary>
        public ToothIcons GetToothIcon(EToothPosition toothPosition)
        {
            return null;
        }

    }
}
