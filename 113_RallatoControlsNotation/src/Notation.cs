/*
 * Hosts a small toolbar form that lets the user draw pen, highlighter and eraser ink over a bound
 * chart control and store those strokes per patient id. Initialization builds the toolbar and
 * reads five pen and five highlighter presets from app settings. It then creates a
 * NotationInputControl sized to an aspect-ratio rectangle inside the bound control and attaches an
 * InkOverlay to it. Toolbar clicks copy a preset into a draw-attributes object and push it into
 * the overlay's default drawing attributes, while overlay events invalidate the input control and
 * the bound control so ink and chart repaint together. Resizes rescale the renderer by the new
 * rectangle over m_lastRect, and saving first rescales to a fixed reference rectangle so stored
 * strokes can be scaled back on load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using Microsoft.Ink;

using Pelnero.Common.Helpers;
using Rallato.Shared;
using Rallato.Shared.Nondb;
using Rallato.PORep.Notation;
using Rallato.Persist;
using Rallato.Controls;
using Rallato.Controls.Notation;

namespace Rallato.Controls.Notation
{
	/// <summary>
	/// A floating tool window that owns the InkOverlay, the NotationInputControl it draws on and
	/// the preset tables; the bound control and parent come from the caller and are only subscribed
	/// to here.
	/// </summary>
	public class Notation : System.Windows.Forms.Form
	{

		/// <summary>
		/// The smallest aspect-ratio rectangle, in pixels, on which notation stays enabled;
		/// NotationControlSizeChangedEvent and ScaleStrokesToCurrentRectangle both test against
		/// these limits.
		/// </summary>
		private const int MINIMUM_WIDTH = 100;
		private const int MINIMUM_HEIGHT = 100;
		/// <summary>
		/// Settings keys for the five pen and five highlighter presets, indexed by the same slot
		/// numbers as penDefaults and highlighterDefaults.
		/// </summary>
		private readonly string[] inkPenDefinitions = new string[5];
		private readonly string[] inkHighlightDefinitions = new string[5];

		/// <summary>
		/// Description tables read by CreateDescription: penThickness is indexed by ThicknessPos 0
		/// to 3 and penTips by TipPos 0 to 1.
		/// </summary>
		private readonly InkSettings[] penThickness = new InkSettings[4];
		private readonly InkSettings[] penTips = new InkSettings[2];
		/// <summary>
		/// Five preset slots each. SetPenDefaultSettings puts an object in every slot and the two
		/// settings readers then overwrite their fields, so the arrays must be filled before either
		/// reader runs.
		/// </summary>
		private readonly InkSettingsDefaults[] penDefaults = new InkSettingsDefaults[5];
		private readonly InkSettingsDefaults[] highlighterDefaults = new InkSettingsDefaults[5];

		/// <summary>
		/// Win32 MulDiv, which returns nNumber * nNumerator / nDenominator computed with a 64-bit
		/// intermediate and rounded.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "MulDiv", SetLastError = true)]
		private static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);

		#region Public Members

		/// <summary>
		/// Set only when the form disabled itself for being below the minimum size, so the size
		/// handler re-enables only what it disabled itself.
		/// </summary>
		private bool m_selfDisabled = false;
		/// <summary>
		/// The rectangle the overlay was last scaled to; ResizeOverlay divides the new size by this
		/// one to get its scale ratios.
		/// </summary>
		private System.Drawing.Rectangle m_lastRect;

		/// <summary>
		/// Raised with false just before a size-based disable and with true after re-enabling; the
		/// form listens to it itself to hide or show its window.
		/// </summary>
		public event NotationEnabledStateChanged NotationEnabledStateChangedEventHandler;

		System.Windows.Forms.Control _boundControl;
		public System.Windows.Forms.Control BoundControl
		{
			get { return _boundControl; }
			// A null value is ignored and the current control is kept. Each non-null assignment
			// adds one more SizeChanged subscription, and CloseToolbar removes one.
			set
			{
				if (value != null)
				{
					_boundControl = value;
					_boundControl.SizeChanged += new EventHandler(this.NotationControlSizeChangedEvent);
				}
			}
		}
		/// <summary>
		/// Toolbar icons loaded from the 16- and 32-pixel resource sets; indexes 1 to 4 are used
		/// for the pen, highlighter, eraser and selector tools.
		/// </summary>
		private readonly RallatoImageList m_Images16 = new RallatoImageList();
		private readonly RallatoImageList m_Images32 = new RallatoImageList();

		System.Windows.Forms.Form _boundParent;
		public System.Windows.Forms.Form BoundParent
		{
			get { return _boundParent; }
			// Null is ignored. DeleteSelection and the toolbar click handler call into this form
			// without a null check, so it has to be set before either runs.
			set
			{
				if (value != null)
				{
					_boundParent = value;
				}
			}
		}

		NotationInputControl _notationInputControl;
		public NotationInputControl NotationInputControl
		{
			get { return _notationInputControl; }
			// Null is ignored, so once set the input control cannot be cleared through this
			// property.
			set
			{
				if (value != null)
				{
					_notationInputControl = value;
				}
			}
		}

		internal Microsoft.Ink.InkOverlay RallatoInkOverlay
		{
			get { return inkOverlay; }
		}

		/// <summary>
		/// Size of the aspect-ratio rectangle at construction, copied from m_lastRect.
		/// </summary>
		public System.Drawing.SizeF SizeOfPanelStart { get; set; }

		/// <summary>
		/// Reference rectangle that stroke scaling measures against; ScaleStrokesToCurrentRectangle
		/// scales by the current size over this size.
		/// </summary>
		private System.Drawing.Rectangle inkRectangle;
		/// <summary>
		/// Height divided by width of the drawing area, used by
		/// CalculateWindowRectangleWithAspectRatio.
		/// </summary>
		private float hwRatio;
		/// <summary>
		/// Whether the toolbar window should be visible; it gates hide and show in the
		/// enabled-state handler and the toolbar visibility during resizes.
		/// </summary>
		private bool toolbarDisplayed = false;

		/// <summary>
		/// Tool family chosen by the last click, used after Clear All to put that tool back.
		/// </summary>
		private PreviouslySelectedOption previousOption;
		/// <summary>
		/// When true, SetFocusToBoundControl does nothing.
		/// </summary>
		private readonly bool _fromSnapshots = false;
		/// <summary>
		/// Raised while the toolbar click handler activates the parent, so that Control_GotFocus
		/// does not set TopMost.
		/// </summary>
		private bool _fromNotation = false;

		#endregion

		#region Private Members

		#region toolbar buttons
		
		public Infragistics.Win.UltraWinToolbars.UltraToolbarsManager notationToolbarsManager;
		private System.ComponentModel.IContainer components;
		private Microsoft.Ink.InkOverlay inkOverlay;
		/// <summary>
		/// True while an eraser is the active tool; OInk_CursorInRange keeps the overlay in Delete
		/// mode while it is set.
		/// </summary>
		private bool invertedCursor;
		/// <summary>
		/// Working attribute sets filled from a preset by SetPenAttributesForIndex or
		/// SetHighlighterAttributesForIndex and applied through SetInkDrawAttributes.
		/// </summary>
		private InkDrawAttributes penDrawAttributes;
		private InkDrawAttributes highlighterDrawAttributes;
		/// <summary>
		/// Slot indexes 0 to 4 of the chosen pen, highlighter and eraser; SetMenuOptions bolds the
		/// matching menu entries, and the click handler writes the index to settings.
		/// </summary>
		private int m_CurrentlySelectedPen = 0;
		private int m_CurrentlySelectedHighlighter = 0;
		private int m_CurrentlySelectedEraser = 0;
		private const int numberOfDefaults = 5;
		private const int numberOfPenThickness = 4;
		private const int numberOfPenTips = 2;
		/// <summary>
		/// Both flags are reset on every tool click and set by the chosen case; the code after the
		/// switch applies the highlighter first, then the pen, then the eraser.
		/// </summary>
		private bool highlightOptionsSelected = false;
		private bool penOptionsSelected = false;

		#endregion
		
		/// <summary>
		/// Context menu that is attached to the bound control only while strokes are selected; its
		/// single item is rebuilt on each popup.
		/// </summary>
		System.Windows.Forms.ContextMenu m_ContextMenu;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Notation_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Notation_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Notation_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Notation_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.MenuItem notationContextMenuItem;

		#endregion

		/// <summary>
		/// Records whether the form was built for snapshots, which skips stroke loading and the
		/// focus changes in SetFocusToBoundControl.
		/// </summary>
		public Notation(System.Windows.Forms.Form parent, System.Windows.Forms.Control inControl, float heightWidthRatio, int inputId, bool enableInk, bool fromSnapshots)
		{
			_fromSnapshots = fromSnapshots;
			NotationInitialize(parent, inControl, heightWidthRatio, inputId, enableInk, fromSnapshots);
		}

		/// <summary>
		/// Same as the other constructor with fromSnapshots false.
		/// </summary>
		public Notation(System.Windows.Forms.Form parent, System.Windows.Forms.Control inControl, float heightWidthRatio, int inputId, bool enableInk)
		{
			_fromSnapshots = false;
			NotationInitialize(parent, inControl, heightWidthRatio, inputId, enableInk, false);
		}

		/// <summary>
		/// Order matters here. The presets must exist before the settings reads,
		/// InitializeComponent must run before tools are looked up by key, and the input control
		/// must exist before the InkOverlay is attached to it. When inControl is null, the parent
		/// form itself becomes the bound control.
		/// </summary>
		public void NotationInitialize(System.Windows.Forms.Form parent, System.Windows.Forms.Control inControl, float heightWidthRatio, int inputId, bool enableInk, bool fromSnapshots)
		{
			DoubleBuffered = true;

			toolbarDisplayed = enableInk;
			hwRatio = heightWidthRatio;

			SetPenDefaultSettings();

			if (inControl == null)
			{
				inControl = parent;
			}
			BoundControl = inControl;
			BoundParent = parent;

			// A chart control that raises AfterPaintEvent gets the input control repainted after
			// each chart paint, so the ink is drawn again over the chart.
			IChartEngine chartEngine = inControl as IChartEngine;
			if (chartEngine != null)
			{
				chartEngine.AfterPaintEvent += new EventHandler(AfterParentPainted);
			}

			InitializeComponent();

			System.Reflection.Assembly execAssembly = this.GetType().Assembly;

			// Load the images into the ImageList
			int toolbarIdx;
			// Tools are looked up by the keys given to them in InitializeComponent.
			toolbarIdx = notationToolbarsManager.Tools.IndexOf("Selector");
			Infragistics.Win.UltraWinToolbars.ButtonTool selectorTool = (Infragistics.Win.UltraWinToolbars.ButtonTool)notationToolbarsManager.Tools.GetItem(toolbarIdx);
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("Rallato.Controls.Notation.Notation_16bit",execAssembly);
			m_Images16.Load(rm, Color.Silver);
			rm = new System.Resources.ResourceManager("Rallato.Controls.Notation.Notation_32bit",execAssembly);
			m_Images32.Load(rm, Color.Silver);

			// The chained assignment also sets the form's BackgroundImage; the next line leaves it
			// holding the 16-pixel image.
			selectorTool.SharedProps.AppearancesLarge.Appearance.Image = this.BackgroundImage = m_Images32[4];
			selectorTool.SharedProps.AppearancesSmall.Appearance.Image = this.BackgroundImage = m_Images16[4];

			toolbarIdx = notationToolbarsManager.Tools.IndexOf("EraserPopupMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool eraserTool = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)notationToolbarsManager.Tools.GetItem(toolbarIdx);
			eraserTool.SharedProps.AppearancesSmall.Appearance.Image = m_Images16[3];
			eraserTool.SharedProps.AppearancesLarge.Appearance.Image =  m_Images32[3];
			eraserTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

			toolbarIdx = notationToolbarsManager.Tools.IndexOf("HighlighterPopupMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool highlighterTool = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)notationToolbarsManager.Tools.GetItem(toolbarIdx);
			highlighterTool.SharedProps.AppearancesSmall.Appearance.Image = m_Images16[2];
			highlighterTool.SharedProps.AppearancesLarge.Appearance.Image =  m_Images32[2];
			highlighterTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

			toolbarIdx = notationToolbarsManager.Tools.IndexOf("PenPopUpMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool penTool = (Infragistics.Win.UltraWinToolbars.PopupMenuTool)notationToolbarsManager.Tools.GetItem(toolbarIdx);
			penTool.SharedProps.AppearancesSmall.Appearance.Image = m_Images16[1];
			penTool.SharedProps.AppearancesLarge.Appearance.Image =  m_Images32[1];
			penTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

			// Presets are read before SetMenuOptions so that the captions and colour swatches show
			// the saved settings.
			ReadPenSettings();
			ReadHighlighterSettings();

			SetMenuOptions();

			// set up the input control and ink overlay to match the notationControl;
			System.Drawing.Rectangle newRect = CalculateWindowRectangleWithAspectRatio(BoundControl.ClientRectangle);
#pragma warning disable 618
			this.NotationInputControl = new NotationInputControl(BoundControl, newRect.X, newRect.Y, newRect.Width, newRect.Height, fromSnapshots);
#pragma warning restore 618
			// ViewNotation is the inverse of enableInk.
			this.NotationInputControl.ViewNotation = !enableInk;
			// The overlay collects ink on the input control, which is why later repaints
			// invalidate both it and the bound control.
			inkOverlay = new InkOverlay(this.NotationInputControl);

			// Selection and stroke events only trigger repaints or context-menu changes; the mouse
			// events handle the eraser and selection repaints.
			inkOverlay.SelectionChanged += new InkOverlaySelectionChangedEventHandler(this.InkOverlay_SelectionChanged);
			inkOverlay.SelectionMoved += new InkOverlaySelectionMovedEventHandler(this.InkOverlay_SelectionMoved);
			inkOverlay.SelectionResized += new InkOverlaySelectionResizedEventHandler(this.InkOverlay_SelectionResized);
			inkOverlay.MouseDown += new InkCollectorMouseDownEventHandler(this.InkOverlay_MouseDown);
			inkOverlay.MouseMove += new InkCollectorMouseMoveEventHandler(this.InkOverlay_MouseMove);
			inkOverlay.MouseUp += new InkCollectorMouseUpEventHandler(this.InkOverlay_MouseUp);
			inkOverlay.StrokesDeleted += new InkOverlayStrokesDeletedEventHandler(this.InkOverlay_StrokesDeleted);

			// m_lastRect starts at the initial rectangle so that the first resize computes its
			// ratios against it.
			m_lastRect = newRect;
			this.SizeOfPanelStart = new SizeF((float)m_lastRect.Width, (float)m_lastRect.Height);
			inkOverlay.DynamicRendering = true;
			inkOverlay.AutoRedraw = true;
			inkOverlay.EditingMode = InkOverlayEditingMode.Ink;
			// CursorInRange switches between Delete and Ink modes according to invertedCursor.
			inkOverlay.CursorInRange += new InkCollectorCursorInRangeEventHandler(this.OInk_CursorInRange);

			penDrawAttributes = new InkDrawAttributes();
			highlighterDrawAttributes = new InkDrawAttributes();

			// set the inital pen drawing attributes
			penDrawAttributes.Width = GetPenSize(penDefaults[0].ThicknessPos);
			// Pen slot 0 becomes the starting tool. With the built-in slot 0 thickness of 0,
			// GetPenSize gives a width and height of 5, and transparency 0 draws opaque.
			penDrawAttributes.Height = GetPenSize(penDefaults[0].ThicknessPos);
			penDrawAttributes.Color = penDefaults[0].Color;
			penDrawAttributes.Pentip = penDefaults[0].TipPos;
			penOptionsSelected = true;
			m_CurrentlySelectedPen = 0;
			penDrawAttributes.Transparency = 0;
			SetInkDrawAttributes(penDrawAttributes);
			// inkRectangle is replaced right after by SetInkRectangle, which sets the fixed
			// reference size used for stroke scaling.
			inkRectangle = BoundControl.ClientRectangle;
			NotationEnabledStateChangedEventHandler += new NotationEnabledStateChanged(OnNotationEnabledStateChangedEventHandler);
			// A fixed 246 by 368 reference rectangle that ScaleStrokesToCurrentRectangle divides
			// the current size by.
			SetInkRectangle(0, 0, 246, 368);

			// Strokes are loaded from storage only for a non-snapshot form with a nonzero id.
			// Otherwise the overlay starts with empty ink, enabled and scaled to the current
			// rectangle.
			if (!fromSnapshots && inputId != 0)
			{
				LoadStrokes(inputId, enableInk);
				NotationInputControl.Invalidate();
				_boundControl.Invalidate();
			}
			else
			{
				Ink inkDrawing = new Ink();
				inkOverlay.Ink = inkDrawing;
				inkOverlay.Enabled = true;
				ScaleStrokesToCurrentRectangle();
				NotationInputControl.Invalidate();
				_boundControl.Invalidate();
			}

			// The saved toolbar position has the form "x,y" as written by CloseToolbar, with
			// 100,100 when none is stored. Int32.Parse throws on a non-numeric part. The fixed 180
			// by 60 size is applied only when exactly two parts are found.
			string xyPoints = RegFuncs.GetAppSettingsString("NOTATION", "TOOLBARLOCATION", "100,100");
			if (xyPoints.Length > 0)
			{
				string[] toolbarLocation = xyPoints.Split(new char[1] { ',' });
				if (toolbarLocation.Length == 2)
				{
					System.Drawing.Point notationPosition = new System.Drawing.Point(Int32.Parse(toolbarLocation[0]), Int32.Parse(toolbarLocation[1]));
					this.Location = notationPosition;
					this.Height = 60;
					this.Width = 180;
				}
			}

			// Shows the input control and gives it focus, unless the form was built for snapshots.
			NotationInputControl.Show();
			SetFocusToBoundControl();

			ToolStripPendoHelper.InitToolbarManager(notationToolbarsManager);
		}

		/// <summary>
		/// This handler is attached before the overlay is created, so the null check covers chart
		/// paints that arrive during NotationInitialize.
		/// </summary>
		private void AfterParentPainted(object sender, EventArgs e)
		{
			if (inkOverlay != null)
			{
				NotationInputControl.Invalidate();
			}
		}

		/// <summary>
		/// Puts an object in every preset slot so the settings reads can overwrite their fields,
		/// and sets up the settings keys and description tables.
		/// </summary>
		private void SetPenDefaultSettings()
		{
			//first is color, second is thickness, third is tip.
			penDefaults[0] = new InkSettingsDefaults(0, 0, 0);
			penDefaults[1] = new InkSettingsDefaults(0, 1, 0);
			penDefaults[2] = new InkSettingsDefaults(0, 2, 0);
			penDefaults[3] = new InkSettingsDefaults(0, 3, 0);
			penDefaults[4] = new InkSettingsDefaults(0, 3, 1);

			highlighterDefaults[0] = new InkSettingsDefaults(0, 0, 0);
			highlighterDefaults[1] = new InkSettingsDefaults(0, 1, 0);
			highlighterDefaults[2] = new InkSettingsDefaults(0, 2, 0);
			highlighterDefaults[3] = new InkSettingsDefaults(0, 3, 0);
			highlighterDefaults[4] = new InkSettingsDefaults(0, 3, 1);
			
			inkPenDefinitions[0] = "INKPENDEF1";
			inkPenDefinitions[1] = "INKPENDEF2";
			inkPenDefinitions[2] = "INKPENDEF3";
			inkPenDefinitions[3] = "INKPENDEF4";
			inkPenDefinitions[4] = "INKPENDEF5";
			inkHighlightDefinitions[0] = "INKHLDEF1";
			inkHighlightDefinitions[1] = "INKHLDEF2";
			inkHighlightDefinitions[2] = "INKHLDEF3";
			inkHighlightDefinitions[3] = "INKHLDEF4";
			inkHighlightDefinitions[4] = "INKHLDEF5";
			penThickness[0] = new InkSettings("Fine", 0);
			penThickness[1] = new InkSettings("Medium", 1);
			penThickness[2] = new InkSettings("Thick", 2);
			penThickness[3] = new InkSettings("Marker", 3);

			penTips[0] = new InkSettings("Point", 0);
			penTips[1] = new InkSettings("Chisel", 0);
		}






		/// <summary>
		/// Runs on every SizeChanged of the bound control. Example with hwRatio 1.5: a 250x140
		/// client gives 140/1.5 = 93.3, truncated to a width of 93, which is below MINIMUM_WIDTH,
		/// so notation is disabled. At 250x150 the rectangle is 100x150 and passes.
		/// </summary>
		private void NotationControlSizeChangedEvent(object sender, EventArgs e)
		{
			System.Drawing.Rectangle aspectRatioRectangle = CalculateWindowRectangleWithAspectRatio(BoundControl.ClientRectangle);

			// given the current ratio, check if it will exceed our minimum
			// if, the notationControl will be disabled and thus not visible
			if (aspectRatioRectangle.Width < MINIMUM_WIDTH || aspectRatioRectangle.Height < MINIMUM_HEIGHT)
			{
				DisableNotationsWhenTooSmall();
			}
			else if (m_selfDisabled)
			{
				// if we just self disabled and now meet the standards, enable the notationControl again
				// notify the container form that we are enabling
				this.Enabled = true;
				m_selfDisabled = false;
				NotationEnabledStateChangedEventHandler?.Invoke(this, true);
			}

			// complete the event normally
			if (this.Enabled == true)
			{
				// Only an enabled form rescales. A form disabled for size keeps m_lastRect at its
				// last good rectangle, so the next rescale is measured from there.
				ResizeOverlay(aspectRatioRectangle);
			}
		}

		/// <summary>
		/// Fires the event with false before disabling, which hides the form through
		/// OnNotationEnabledStateChangedEventHandler when the toolbar is shown; the toolbars are
		/// hidden as well.
		/// </summary>
		private void DisableNotationsWhenTooSmall()
		{
			// notify the container that we will be disabling
			NotationEnabledStateChangedEventHandler?.Invoke(this, false);
			// disable the control
			this.Enabled = false;
			m_selfDisabled = true;
			if (toolbarDisplayed && notationToolbarsManager.Visible != false)
			{
				notationToolbarsManager.Visible = false;
			}
		}
		/// <summary>
		/// Rescales ink by the new size over m_lastRect. Example: going from 400x300 to 600x450
		/// gives ratioX = ratioY = 1.5. The input control is moved and resized only when both old
		/// sizes and both ratios are positive, but m_lastRect is updated in every case. The object
		/// transform is read before Scale and written back after it.
		/// </summary>
		private void ResizeOverlay(System.Drawing.Rectangle aspectRatioRectangle)
		{
			float refOldWidth = (float)m_lastRect.Right - (float)m_lastRect.Left;
			float refOldHeight = (float)m_lastRect.Bottom - (float)m_lastRect.Top;

			float ratioX = ((float)(aspectRatioRectangle.Right) - (float)(aspectRatioRectangle.Left)) / refOldWidth;
			float ratioY = ((float)(aspectRatioRectangle.Bottom) - (float)(aspectRatioRectangle.Top)) / refOldHeight;
			System.Drawing.Drawing2D.Matrix m = null;
			if ((refOldWidth > 0) && (refOldHeight > 0) && (ratioX > 0) && (ratioY > 0))
			{
				NotationInputControl.Location = new Point(aspectRatioRectangle.X, aspectRatioRectangle.Y);
				NotationInputControl.Size = new Size(aspectRatioRectangle.Width, aspectRatioRectangle.Height);

				inkOverlay.Renderer.GetObjectTransform(ref m);
				inkOverlay.Renderer.Scale(ratioX, ratioY);
				inkOverlay.Renderer.SetObjectTransform(m);
			}
			m_lastRect = aspectRatioRectangle;

			// re-show the toolbar if it's supposed to be visible and not already visible
			if (toolbarDisplayed && notationToolbarsManager.Visible == false)
			{
				// Toolbars hidden by a size-based disable are shown again once a resize completes.
				notationToolbarsManager.Visible = true;
			}
		}

		/// <summary>
		/// Listens to the form's own enabled-state event. It shows the form on true and hides it on
		/// false, but only while the toolbar is meant to be displayed.
		/// </summary>
		private void OnNotationEnabledStateChangedEventHandler(Notation control, bool enabled)
		{
			if (enabled == true && toolbarDisplayed)
			{
				Show();
			}
			else if (toolbarDisplayed)
			{
				this.Hide();
			}
		}




		/*************************
		* MENU MANIPULATION
		*************************/
		
		private void ContextMenuCase_Popup(object sender, System.EventArgs e)
		{
			// Items are cleared first so that repeated popups do not pile up duplicate entries.
			m_ContextMenu.MenuItems.Clear();

			notationContextMenuItem = new MenuItem();
			notationContextMenuItem.Text = "Delete Selection";
			notationContextMenuItem.Click += new System.EventHandler(this.NotationContextMenuItem_Click);
			m_ContextMenu.MenuItems.Add(notationContextMenuItem);
		}

		private void NotationContextMenuItem_Click(object sender, System.EventArgs e)
		{
			DeleteSelection();
		}




		/// <summary>
		/// Returns the ink in ink serialized format, or null when the overlay is missing or holds
		/// no strokes; SaveStrokes treats null as nothing to store.
		/// </summary>
		public byte[] GetStrokes()
		{
			if (RallatoInkOverlay != null && RallatoInkOverlay.Ink.Strokes.Count > 0)
				return RallatoInkOverlay.Ink.Save(PersistenceFormat.InkSerializedFormat);
			else
				return null;
		}

		/// <summary>
		/// Scales the ink to the reference layout, then writes the record for the patient. An
		/// existing record with no strokes is deleted, an existing one with strokes is updated, and
		/// a new record is inserted only when there are strokes. ScaleStrokesToStandardRectangle
		/// leaves the input control hidden and moved to the origin.
		/// </summary>
		public void SaveStrokes(int patientID)
		{
			ChartNotationRecord cnr = new ChartNotationRecord();

			// Reset the scale to a common size so that, when different monitor resolutions are used, the ink saved to the Patient Object
			// can be be scaled up or down on load.
			ScaleStrokesToStandardRectangle();
   
			if (cnr.Load<ChartNotationRecord>(patientID))
			{
				cnr.NotationStrokes = GetStrokes();
				if (cnr.NotationStrokes == null)
				{
					cnr.Delete(null);  // avoids the missing primary key array error
				}
				else
					cnr.Update();
			}
			else
			{
				cnr.NotationStrokes = GetStrokes();
				cnr.PatientId = patientID;

				if (cnr.NotationStrokes != null)
					cnr.Insert();
			}
		}
		
		/// <summary>
		/// Removes all strokes and disables collection. Any exception is reported to the user in a
		/// message box and does not propagate.
		/// </summary>
		public void UnloadStrokes()
		{
			try
			{			
				inkOverlay.Ink.DeleteStrokes();
				this.inkOverlay.Enabled = false;
			}
			catch(Exception)
			{
				MessageBox.Show(this, "Notations has encountered an exception. Please verify that Chart Notations has been turned off.", "Pelnero Dental Systems",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}

		}
		/// <summary>
		/// Only updates the flag; the toolbar's visibility changes on the next resize or
		/// enabled-state change.
		/// </summary>
		public void SetToolBarDisplayedStatus(bool display)
		{
			toolbarDisplayed = display;
		}
		
		/// <summary>
		/// Applies the current scale before loading, then replaces the overlay's ink with the
		/// stored bytes when a record exists. The final block enables the overlay only when it was
		/// disabled and enableInk is true. In every other case it is disabled, including when the
		/// overlay was already enabled.
		/// </summary>
		public void LoadStrokes(int patientID, bool enableInk)
		{
			ChartNotationRecord cnr = new ChartNotationRecord();

			// Reset the scale to a common size so that, when different monitor resolutions are used, the ink saved to the Patient Object
			// can be be scaled up or down on load.
			ScaleStrokesToCurrentRectangle();
         
			if (cnr.Load<ChartNotationRecord>(patientID))
			{
				byte[] strokes = (byte[])cnr.NotationStrokes;
				Ink inkDrawing = new Ink();
				inkDrawing.Load(strokes);
				inkOverlay.Ink = inkDrawing;
			}
			if(inkOverlay.Enabled == false & enableInk)
				inkOverlay.Enabled =true;
			else
				inkOverlay.Enabled = false;
		}

		public void EnableInk(bool enableInk)
		{
			if (enableInk)
			{
				inkOverlay.Enabled=true;
			}
			else
			{
				inkOverlay.Enabled = false;
			}
		}

		/// <summary>
		/// Unsubscribes from resizes, moves the input control onto this form, disables and hides
		/// the ink, and saves the window position as "x,y" for the next NotationInitialize before
		/// closing.
		/// </summary>
		public void CloseToolbar(bool enableInk)
		{
			this.BoundControl.SizeChanged -= new EventHandler(this.NotationControlSizeChangedEvent);
			this.NotationInputControl.Parent = this;
			toolbarDisplayed = false;
			this.inkOverlay.Enabled = false;
			this.NotationInputControl.Hide();
			System.Drawing.Point savePoint = this.Location;

			RegFuncs.WriteAppSettings("NOTATION", "TOOLBARLOCATION",
									savePoint.X.ToString() + "," + savePoint.Y.ToString());
			Close();
		}

		/// <summary>
		/// Sets the reference rectangle used by ScaleStrokesToCurrentRectangle; it does not rescale
		/// existing ink.
		/// </summary>
		public void SetInkRectangle(int x, int y, int width, int height)
		{
			inkRectangle = new System.Drawing.Rectangle(x, y, width, height);
		}


		/*************************
		* END MENU MANIPULATION
		*************************/




		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Pen Settings");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PenPopUpMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PenPopUpMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool HighlighterPopupMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HighlighterPopupMenu");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EraserPopupMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EraserPopupMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool Selector = new Infragistics.Win.UltraWinToolbars.ButtonTool("Selector");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.PopupMenuTool PenPopUpMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("PenPopUpMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption5");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuSetting = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuSetting");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool HighlighterPopupMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("HighlighterPopupMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption5");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuSetting = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuSetting");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuOption51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuOption5");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool penMenuSetting1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("penMenuSetting");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuSetting1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuSetting");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool highlighterMenuOption51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("highlighterMenuOption5");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool EraserPopupMenu1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("EraserPopupMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption5");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption1");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption2");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption3");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption4");
			Infragistics.Win.UltraWinToolbars.ButtonTool eraserOption51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("eraserOption5");
			Infragistics.Win.UltraWinToolbars.ButtonTool SelectorTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Selector");
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			this.notationToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.m_ContextMenu = new System.Windows.Forms.ContextMenu();
			this._Notation_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Notation_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Notation_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._Notation_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.notationToolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// notationToolbarsManager
			// 
			this.notationToolbarsManager.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
			this.notationToolbarsManager.DesignerFlags = 0;
			appearance1.BackColor = Color.LightSkyBlue;
			this.notationToolbarsManager.DockAreaAppearance = appearance1;
			this.notationToolbarsManager.DockWithinContainer = this;
			this.notationToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.notationToolbarsManager.ImageTransparentColor = Color.SkyBlue;
			this.notationToolbarsManager.LockToolbars = true;
			this.notationToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.notationToolbarsManager.ShowFullMenusDelay = 500;
			this.notationToolbarsManager.ShowQuickCustomizeButton = false;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																										  PenPopUpMenu,
																										  HighlighterPopupMenu,
																										  EraserPopupMenu,
																										  Selector});
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
			ultraToolbar1.Text = "PELNERO Notations";
			this.notationToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																													ultraToolbar1});
			this.notationToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this.notationToolbarsManager.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.None;
			this.notationToolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			appearance10.BackColor = Color.LightBlue;
			this.notationToolbarsManager.ToolbarSettings.FloatingAppearance = appearance10;
			this.notationToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Shade3D;
			this.notationToolbarsManager.ToolbarSettings.PaddingBottom = 12;
			this.notationToolbarsManager.ToolbarSettings.PaddingLeft = 21;
			this.notationToolbarsManager.ToolbarSettings.PaddingRight = 21;
			this.notationToolbarsManager.ToolbarSettings.PaddingTop = 0;
			PenPopUpMenu1.SharedProps.Caption = "Pen";
			PenPopUpMenu1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			penMenuSetting.InstanceProps.IsFirstInGroup = true;
			PenPopUpMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																							 penMenuOption1,
																							 penMenuOption2,
																							 penMenuOption3,
																							 penMenuOption4,
																							 penMenuOption5,
																							 penMenuSetting});
			HighlighterPopupMenu1.SharedProps.Caption = "Highlighter";
			HighlighterPopupMenu1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			highlighterMenuSetting.InstanceProps.IsFirstInGroup = true;
			HighlighterPopupMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																									highlighterMenuOption1,
																									highlighterMenuOption2,
																									highlighterMenuOption3,
																									highlighterMenuOption4,
																									highlighterMenuOption5,
																									highlighterMenuSetting});
			penMenuOption11.SharedProps.Caption = "penMenuOption1";
			penMenuOption21.SharedProps.Caption = "penMenuOption2";
			penMenuOption31.SharedProps.Caption = "penMenuOption3";
			penMenuOption41.SharedProps.Caption = "penMenuOption4";
			penMenuOption51.SharedProps.Caption = "penMenuOption5";
			highlighterMenuOption11.SharedProps.Caption = "highlighterMenuOption1";
			highlighterMenuOption21.SharedProps.Caption = "highlighterMenuOption2";
			highlighterMenuOption31.SharedProps.Caption = "highlighterMenuOption3";
			penMenuSetting1.SharedProps.Caption = "Pen Settings...";
			highlighterMenuSetting1.SharedProps.Caption = "Highlighter Settings...";
			highlighterMenuOption41.SharedProps.Caption = "highlighterMenuOption4";
			highlighterMenuOption51.SharedProps.Caption = "highlighterMenuOption5";
			EraserPopupMenu1.SharedProps.Caption = "Eraser";
			EraserPopupMenu1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			eraserOption4.InstanceProps.IsFirstInGroup = true;
			EraserPopupMenu1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								eraserOption1,
																								eraserOption2,
																								eraserOption3,
																								eraserOption4,
																								eraserOption5});
			appearance68.Image = 0;
			SelectorTool.SharedProps.AppearancesLarge.Appearance = appearance68;
			SelectorTool.SharedProps.Caption = "Selection Tool";
			SelectorTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			this.notationToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																											 PenPopUpMenu1,
																											 HighlighterPopupMenu1,
																											 penMenuOption11,
																											 penMenuOption21,
																											 penMenuOption31,
																											 penMenuOption41,
																											 penMenuOption51,
																											 highlighterMenuOption11,
																											 highlighterMenuOption21,
																											 highlighterMenuOption31,
																											 penMenuSetting1,
																											 highlighterMenuSetting1,
																											 highlighterMenuOption41,
																											 highlighterMenuOption51,
																											 EraserPopupMenu1,
																											 eraserOption11,
																											 eraserOption21,
																											 eraserOption31,
																											 eraserOption41,
																											 eraserOption51,
																											 SelectorTool});
			this.notationToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.NotationToolbarsManager_ToolClick);
			// 
			// m_ContextMenu
			// 
			this.m_ContextMenu.Popup += new System.EventHandler(this.ContextMenuCase_Popup);
			// 
			// _Notation_Toolbars_Dock_Area_Left
			// 
			this._Notation_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._Notation_Toolbars_Dock_Area_Left.BackColor = Color.LightSkyBlue;
			this._Notation_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._Notation_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
			this._Notation_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 36);
			this._Notation_Toolbars_Dock_Area_Left.Name = "_Notation_Toolbars_Dock_Area_Left";
			this._Notation_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 0);
			this._Notation_Toolbars_Dock_Area_Left.ToolbarsManager = this.notationToolbarsManager;
			// 
			// _Notation_Toolbars_Dock_Area_Right
			// 
			this._Notation_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._Notation_Toolbars_Dock_Area_Right.BackColor = Color.LightSkyBlue;
			this._Notation_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._Notation_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
			this._Notation_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(171, 36);
			this._Notation_Toolbars_Dock_Area_Right.Name = "_Notation_Toolbars_Dock_Area_Right";
			this._Notation_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 0);
			this._Notation_Toolbars_Dock_Area_Right.ToolbarsManager = this.notationToolbarsManager;
			// 
			// _Notation_Toolbars_Dock_Area_Top
			// 
			this._Notation_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._Notation_Toolbars_Dock_Area_Top.BackColor = Color.LightSkyBlue;
			this._Notation_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._Notation_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
			this._Notation_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._Notation_Toolbars_Dock_Area_Top.Name = "_Notation_Toolbars_Dock_Area_Top";
			this._Notation_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(171, 36);
			this._Notation_Toolbars_Dock_Area_Top.ToolbarsManager = this.notationToolbarsManager;
			// 
			// _Notation_Toolbars_Dock_Area_Bottom
			// 
			this._Notation_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._Notation_Toolbars_Dock_Area_Bottom.BackColor = Color.LightSkyBlue;
			this._Notation_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._Notation_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
			this._Notation_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 26);
			this._Notation_Toolbars_Dock_Area_Bottom.Name = "_Notation_Toolbars_Dock_Area_Bottom";
			this._Notation_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(171, 0);
			this._Notation_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.notationToolbarsManager;
			// 
			// Notation
			// 
			this.BackColor = Color.LightBlue;
			this.ClientSize = new System.Drawing.Size(171, 26);
			this.ControlBox = false;
			this.Controls.Add(this._Notation_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._Notation_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._Notation_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._Notation_Toolbars_Dock_Area_Bottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(100, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Notation";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Pelnero Notations";
			((System.ComponentModel.ISupportInitialize)(this.notationToolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Reads the five highlighter presets. A stored value has the form "color,thickness,tip",
		/// where color is a Win32 colour integer. The default "0" has length 1, so a missing entry
		/// falls through to the built-in colours. A value with fewer than three comma parts leaves
		/// the slot unchanged, and a non-numeric part makes Convert throw. Always returns true.
		/// </summary>
		public bool ReadHighlighterSettings()
		{

			for (int idx = 0; idx < numberOfDefaults; idx++)
			{
				string existingString = RegFuncs.GetAppSettingsString("NOTATION", inkHighlightDefinitions[idx], "0");
				if (existingString.Length > 1)
				{
					char[] delimiter = new char[] { ',' };
					// The limit of 3 keeps any extra commas inside the tip part.
					string[] values = existingString.Split(delimiter, 3);
					if (values.Length == 3)
					{
						highlighterDefaults[idx].Color   = Convert.ToInt32(values[0]);
						highlighterDefaults[idx].ThicknessPos = Convert.ToByte(values[1]);
						highlighterDefaults[idx].TipPos = Convert.ToByte(values[2]);
					}

				}
				else
				{
					// Built-in fallbacks per slot: thickness rises from 0 to 3, and slot 4 uses
					// thickness 3 with tip 1.
					switch(idx)
					{
						case 0:
							highlighterDefaults[idx].Color = ColorTranslator.ToWin32(Color.Orange);
							highlighterDefaults[idx].ThicknessPos = 0;
							highlighterDefaults[idx].TipPos = 0;
							break;
						case 1:
							highlighterDefaults[idx].Color = ColorTranslator.ToWin32(Color.Yellow);
							highlighterDefaults[idx].ThicknessPos = 1;
							highlighterDefaults[idx].TipPos = 0;
							break;
						case 2:
							highlighterDefaults[idx].Color = ColorTranslator.ToWin32(Color.Green);
							highlighterDefaults[idx].ThicknessPos = 2;
							highlighterDefaults[idx].TipPos = 0;
							break;
						case 3:
							highlighterDefaults[idx].Color = ColorTranslator.ToWin32(Color.Blue);
							highlighterDefaults[idx].ThicknessPos = 3;
							highlighterDefaults[idx].TipPos = 0;
							break;
						case 4:
							highlighterDefaults[idx].Color = ColorTranslator.ToWin32(Color.Magenta);
							highlighterDefaults[idx].ThicknessPos = 3;
							highlighterDefaults[idx].TipPos = 1;
							break;
						default:
							highlighterDefaults[idx].Color   = 255;
							highlighterDefaults[idx].ThicknessPos = 0;
							highlighterDefaults[idx].TipPos = 0;
							break;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// Checks the registry for previously saved pen values
		/// </summary>
		/// <returns></returns>
		public bool ReadPenSettings()
		{

			// Same parsing and fallback rules as ReadHighlighterSettings, with pen colours for the
			// built-in slots.
			for (int idx = 0; idx < numberOfDefaults; idx++)
			{
				string existingString = RegFuncs.GetAppSettingsString("NOTATION", inkPenDefinitions[idx], "0");
				if (existingString.Length > 1)
				{
					char[] delimiter = new char[] { ',' };
					string[] values = existingString.Split(delimiter, 3);
					if (values.Length == 3)
					{
						penDefaults[idx].Color = System.Convert.ToInt32(values[0]);
						penDefaults[idx].ThicknessPos = System.Convert.ToByte(values[1]);
						penDefaults[idx].TipPos = System.Convert.ToByte(values[2]);
					}
				}
				else
				{
					switch(idx)
					{
						case 0:
							penDefaults[idx].Color   = ColorTranslator.ToWin32(Color.Red);
							penDefaults[idx].ThicknessPos = 0;
							penDefaults[idx].TipPos = 0;
							break;
						case 1:
							penDefaults[idx].Color   = ColorTranslator.ToWin32(Color.LimeGreen);
							penDefaults[idx].ThicknessPos = 1;
							penDefaults[idx].TipPos = 0;
							break;
						case 2:
							penDefaults[idx].Color = ColorTranslator.ToWin32(Color.Blue);
							penDefaults[idx].ThicknessPos = 2;
							penDefaults[idx].TipPos = 0;
							break;
						case 3:
							penDefaults[idx].Color   = ColorTranslator.ToWin32(Color.DimGray);
							penDefaults[idx].ThicknessPos = 3;
							penDefaults[idx].TipPos = 0;
							break;
						case 4:
							penDefaults[idx].Color   = ColorTranslator.ToWin32(Color.Green);
							penDefaults[idx].ThicknessPos = 3;
							penDefaults[idx].TipPos = 1;
							break;
						default:
							penDefaults[idx].Color   = 255;
							penDefaults[idx].ThicknessPos = 0;
							penDefaults[idx].TipPos = 0;
							break;
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// Builds a menu caption. Example: (2, 0) gives "Thick Point", and a thickness of 4 or 5
		/// gives "Marker" plus the tip name. Any other thickness returns an empty string. A tipPos
		/// above 1 indexes past penTips and throws.
		/// </summary>
		public string CreateDescription(byte thicknessPos, byte tipPos)
		{
			string description = String.Empty;
			if (0 <= thicknessPos && thicknessPos <= 3)
			{
				description = penThickness[thicknessPos].Description;
				description += " ";
				description += penTips[tipPos].Description;  
			}
			else if (thicknessPos == 4 || thicknessPos == 5)
			{
				description = "Marker";
				description += " ";
				description += penTips[tipPos].Description; 
			}
			return description;
		}
		/// <summary>
		/// Keeps Delete mode while an eraser is active and otherwise returns from Delete to Ink;
		/// Select mode is left as it is.
		/// </summary>
		private void OInk_CursorInRange(object sender, InkCollectorCursorInRangeEventArgs e)
		{
			if (invertedCursor)
			{
				if (inkOverlay.EditingMode != InkOverlayEditingMode.Delete)
				{
					inkOverlay.EditingMode = InkOverlayEditingMode.Delete;
				}
			}
			else
			{
				if (inkOverlay.EditingMode == InkOverlayEditingMode.Delete)
				{
					inkOverlay.EditingMode = InkOverlayEditingMode.Ink;
				}
			}
		}
		
		
		
		
		

		/// <summary>
		/// Rebuilds the toolbar captions, swatches and bold marks from the current presets and
		/// selections. Each pen and highlighter entry gets its caption from CreateDescription and a
		/// 400x400 bitmap filled with the preset's colour. Bolding here only sets the selected
		/// entry; SetFontToNormalInOtherMenuOptions clears the others.
		/// </summary>
		public void SetMenuOptions()
		{
			// These captions are overwritten further down by CreateDescription.
			notationToolbarsManager.Tools["penMenuOption1"].SharedProps.Caption = "TEST1";
			notationToolbarsManager.Tools["penMenuOption2"].SharedProps.Caption = "TEST2";
			notationToolbarsManager.Tools["penMenuOption3"].SharedProps.Caption = "TEST3";
			notationToolbarsManager.Tools["penMenuOption4"].SharedProps.Caption = "TEST4";
			notationToolbarsManager.Tools["penMenuOption5"].SharedProps.Caption = "TEST5";
			switch (m_CurrentlySelectedPen)
			{
				case 0:
					notationToolbarsManager.Tools["penMenuOption1"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 1:
					notationToolbarsManager.Tools["penMenuOption2"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 2:
					notationToolbarsManager.Tools["penMenuOption3"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 3:
					notationToolbarsManager.Tools["penMenuOption4"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 4:
					notationToolbarsManager.Tools["penMenuOption5"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
			}

			// Pen 1
			Bitmap picture1 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics pic1 = Graphics.FromImage(picture1);
			notationToolbarsManager.Tools["penMenuOption1"].SharedProps.Caption = CreateDescription((byte) penDefaults[0].ThicknessPos, (byte)penDefaults[0].TipPos);
			// Colours are stored as Win32 integers, so FromWin32 converts them back for the brush.
			pic1.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(penDefaults[0].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["penMenuOption1"].SharedProps.AppearancesSmall.Appearance.Image = picture1;

			// Pen 2
			Bitmap picture2 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics pic2 = Graphics.FromImage(picture2);
			notationToolbarsManager.Tools["penMenuOption2"].SharedProps.Caption = CreateDescription((byte) penDefaults[1].ThicknessPos, (byte) penDefaults[1].TipPos);
			pic2.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(penDefaults[1].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["penMenuOption2"].SharedProps.AppearancesSmall.Appearance.Image = picture2;

			// Pen 3
			Bitmap picture3 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics pic3 = Graphics.FromImage(picture3);
			notationToolbarsManager.Tools["penMenuOption3"].SharedProps.Caption = CreateDescription((byte) penDefaults[2].ThicknessPos, (byte) penDefaults[2].TipPos);
			pic3.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(penDefaults[2].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["penMenuOption3"].SharedProps.AppearancesSmall.Appearance.Image = picture3;

			// Pen 4
			Bitmap picture4 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics pic4 = Graphics.FromImage(picture4);
			notationToolbarsManager.Tools["penMenuOption4"].SharedProps.Caption = CreateDescription((byte)penDefaults[3].ThicknessPos, (byte)penDefaults[3].TipPos);
			pic4.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(penDefaults[3].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["penMenuOption4"].SharedProps.AppearancesSmall.Appearance.Image = picture4;

			// Pen 5
			Bitmap picture5 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics pic5 = Graphics.FromImage(picture5);
			notationToolbarsManager.Tools["penMenuOption5"].SharedProps.Caption = CreateDescription((byte)penDefaults[4].ThicknessPos, (byte)penDefaults[4].TipPos);
			pic5.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(penDefaults[4].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["penMenuOption5"].SharedProps.AppearancesSmall.Appearance.Image = picture5;

			// Highlighter 1
			Bitmap phl1 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics hp1 = Graphics.FromImage(phl1);
			notationToolbarsManager.Tools["highlighterMenuOption1"].SharedProps.Caption = CreateDescription((byte) highlighterDefaults[0].ThicknessPos, (byte) highlighterDefaults[0].TipPos);
			hp1.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(highlighterDefaults[0].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["highlighterMenuOption1"].SharedProps.AppearancesSmall.Appearance.Image = phl1;

			// Highlighter 2
			Bitmap phl2 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics hp2 = Graphics.FromImage(phl2);
			notationToolbarsManager.Tools["highlighterMenuOption2"].SharedProps.Caption = CreateDescription((byte) highlighterDefaults[1].ThicknessPos, (byte) highlighterDefaults[1].TipPos);
			hp2.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(highlighterDefaults[1].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["highlighterMenuOption2"].SharedProps.AppearancesSmall.Appearance.Image = phl2;

			// Highlighter 3
			Bitmap phl3 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics hp3 = Graphics.FromImage(phl3);
			notationToolbarsManager.Tools["highlighterMenuOption3"].SharedProps.Caption = CreateDescription((byte) highlighterDefaults[2].ThicknessPos, (byte) highlighterDefaults[2].TipPos);
			hp3.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(highlighterDefaults[2].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["highlighterMenuOption3"].SharedProps.AppearancesSmall.Appearance.Image = phl3;

			// Highlighter 4
			Bitmap phl4 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics hp4 = Graphics.FromImage(phl4);
			notationToolbarsManager.Tools["highlighterMenuOption4"].SharedProps.Caption = CreateDescription((byte) highlighterDefaults[3].ThicknessPos, (byte) highlighterDefaults[3].TipPos);
			hp4.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(highlighterDefaults[3].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["highlighterMenuOption4"].SharedProps.AppearancesSmall.Appearance.Image = phl4;

			// Highlighter 5
			Bitmap phl5 = new Bitmap(400,400,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			Graphics hp5 = Graphics.FromImage(phl5);
			notationToolbarsManager.Tools["highlighterMenuOption5"].SharedProps.Caption = CreateDescription((byte) highlighterDefaults[4].ThicknessPos, (byte) highlighterDefaults[4].TipPos);
			hp5.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(highlighterDefaults[4].Color)), new System.Drawing.Rectangle(0, 0, 400, 400));
			notationToolbarsManager.Tools["highlighterMenuOption5"].SharedProps.AppearancesSmall.Appearance.Image = phl5;

			// The highlighter bold mark follows m_CurrentlySelectedHighlighter; an index outside 0
			// to 4 bolds nothing.
			switch (m_CurrentlySelectedHighlighter)
			{
				case 0:
					notationToolbarsManager.Tools["highlighterMenuOption1"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 1:
					notationToolbarsManager.Tools["highlighterMenuOption2"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 2:
					notationToolbarsManager.Tools["highlighterMenuOption3"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 3:
					notationToolbarsManager.Tools["highlighterMenuOption4"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
				case 4:
					notationToolbarsManager.Tools["highlighterMenuOption5"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
					break;
			}


			// Eraser captions are fixed. In the click handler, eraserOption4 switches to
			// whole-stroke erasing and eraserOption5 clears all ink.
			notationToolbarsManager.Tools["eraserOption1"].SharedProps.Caption = "Small";
			notationToolbarsManager.Tools["eraserOption2"].SharedProps.Caption = "Medium";
			notationToolbarsManager.Tools["eraserOption3"].SharedProps.Caption = "Large";
			notationToolbarsManager.Tools["eraserOption4"].SharedProps.Caption = "Stroke";
			notationToolbarsManager.Tools["eraserOption5"].SharedProps.Caption = "ClearAll";
		}
		/// <summary>
		/// Copies width, height, colour and transparency into the overlay defaults and switches to
		/// Ink mode. Pentip 0 gives a ball tip. Pentip 1 gives a rectangle tip with doubled width,
		/// so thickness 1 (30) draws 60 wide by 30 high.
		/// </summary>
		public void SetInkDrawAttributes(InkDrawAttributes inkDrawAttributes)
		{
			// set up our drawing attributes as specified by the toolbar items
			inkOverlay.DefaultDrawingAttributes.Width = inkDrawAttributes.Width;
			inkOverlay.DefaultDrawingAttributes.Height = inkDrawAttributes.Height;
			inkOverlay.DefaultDrawingAttributes.Color = ColorTranslator.FromWin32((int)inkDrawAttributes.Color);
			inkOverlay.DefaultDrawingAttributes.Transparency = (byte)inkDrawAttributes.Transparency;
			inkOverlay.DefaultDrawingAttributes.PenTip = (PenTip) inkDrawAttributes.Pentip;
			inkOverlay.EditingMode = InkOverlayEditingMode.Ink;
			if (inkDrawAttributes.Pentip == 0)
			{
				inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Ball;
			}
			else if (inkDrawAttributes.Pentip == 1)
			{
				inkOverlay.DefaultDrawingAttributes.Width *= 2;  
				inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
			}
		}
		/// <summary>
		/// Eraser state is a 1x1 white rectangle tip in Delete mode; the click handler sets
		/// EraserWidth and EraserMode separately.
		/// </summary>
		public void SetEraserDrawAttributes()
		{
			inkOverlay.DefaultDrawingAttributes.Width = 1;
			inkOverlay.DefaultDrawingAttributes.Height = 1;
			inkOverlay.DefaultDrawingAttributes.Color = Color.White;
			inkOverlay.EditingMode = InkOverlayEditingMode.Delete;
			inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
		}
		/// <summary>
		/// Hides the input control and moves it to the origin at the aspect-ratio size before
		/// rescaling, and leaves it hidden.
		/// </summary>
		public void ScaleStrokesToStandardRectangle()
		{
			NotationInputControl.Hide();
			System.Drawing.Rectangle newRect = CalculateWindowRectangleWithAspectRatio(BoundControl.ClientRectangle);
			NotationInputControl.Location = new Point(0,0);
			NotationInputControl.Size = new Size(newRect.Width, newRect.Height);
			ScaleStrokesToCurrentRectangle();
		}
		/// <summary>
		/// Scales the renderer by the current aspect-ratio rectangle over inkRectangle. Example: a
		/// 492x736 rectangle against the 246x368 reference gives ratioX = ratioY = 2. Nothing
		/// happens without a bound control or when the rectangle is below the minimum size, and a
		/// zero reference dimension leaves that ratio at 0.
		/// </summary>
		private void ScaleStrokesToCurrentRectangle()
		{
			if (BoundControl != null)
			{
				System.Drawing.Rectangle newRect = CalculateWindowRectangleWithAspectRatio(BoundControl.ClientRectangle);
				if (newRect.Width >= MINIMUM_WIDTH && newRect.Height >= MINIMUM_HEIGHT)
				{
					float refWidth  = (float)(inkRectangle.Right) - (float)(inkRectangle.Left);
					float refHeight = (float)(inkRectangle.Bottom) - (float)(inkRectangle.Top);
					float ratioX = 0;
					float ratioY = 0;
					if (refWidth > 0)
					{
						ratioX = ((float)(newRect.Right) - (float)(newRect.Left)) / refWidth;
					}
					if (refHeight > 0)
					{
						ratioY = ((float)(newRect.Bottom) - (float)(newRect.Top)) / refHeight;
					}
					// Scaling runs when either ratio is positive, and m_lastRect then becomes this
					// rectangle so later resizes are measured from it.
					if((ratioX > 0) || (ratioY > 0))
					{
						System.Drawing.Drawing2D.Matrix m = null;
						inkOverlay.Renderer.GetObjectTransform(ref m);
						inkOverlay.Renderer.Scale(ratioX, ratioY);
						inkOverlay.Renderer.SetObjectTransform(m);
						m_lastRect = newRect;
					}
				}
			}
		}

		/// <summary>
		/// Finds the largest centred rectangle whose height over width equals hwRatio and that fits
		/// the given rectangle. Example with hwRatio 1.5: 800x600 gives 600/1.5 = 400, not above
		/// 800, so height is the limit and the result is 400x600 at X = 200. 300x600 gives 400,
		/// which is above 300, so width is the limit and the result is 300x450 at Y = 75.
		/// </summary>
		public System.Drawing.Rectangle CalculateWindowRectangleWithAspectRatio(System.Drawing.Rectangle currentRectangle)
		{
			RectangleF aspectRatioRect = new RectangleF();

			// The quotient is truncated to int before the comparison, so with 1.5 a 301x450 client
			// gives 300, not above 301, and height is the limit.
			if ((int)(currentRectangle.Height / hwRatio) > currentRectangle.Width)
			{
				// Use width, it is the limiting factor
				aspectRatioRect.Width = currentRectangle.Width;
				aspectRatioRect.Height = (int)(currentRectangle.Width * hwRatio);
				aspectRatioRect.Y = (int)((currentRectangle.Height-aspectRatioRect.Height) / 2);	// collapse vertically to center
				aspectRatioRect.X = 0;	// use all of control width
			}
			else
			{
				// height is the limiting factor.
				aspectRatioRect.Width = (int)(currentRectangle.Height / hwRatio);
				aspectRatioRect.Height = currentRectangle.Height;
				aspectRatioRect.X = (currentRectangle.Width-aspectRatioRect.Width) / 2;		// collapse horizontally to center
				aspectRatioRect.Y = 0;	// use all of control height
			}

			// Rounds the float rectangle to whole pixels.
			return System.Drawing.Rectangle.Round(aspectRatioRect);
		}	
		/// <summary>
		/// Does nothing without a selection; otherwise it deletes the selected strokes, installs a
		/// fresh empty selection and repaints.
		/// </summary>
		public void DeleteSelection()
		{
			Strokes selection = RallatoInkOverlay.Selection;

			if (selection.Count > 0)
			{
				inkOverlay.Ink.DeleteStrokes(selection);

				RallatoInkOverlay.Selection.Clear();
				// A new empty Strokes collection from the same Ink replaces the cleared selection.
				Strokes newselection = this.RallatoInkOverlay.Ink.CreateStrokes();
				this.RallatoInkOverlay.Selection = newselection;

				NotationInputControl.Invalidate();
				BoundParent.Invalidate(true); // force a full redraw of the chart
			}
		}
		/// <summary>
		/// Each click first clears the tool flags, so only the case that runs decides which
		/// attributes are applied after the switch.
		/// </summary>
		private void NotationToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			//temp var for whether all the drawing attributes have been set.
			invertedCursor = false;
			penOptionsSelected = false;
			highlightOptionsSelected = false;
			bool drawAttributesSet = false;
			switch (e.Tool.Key)
			{
				
				case "Selector":
					// Selector switches to Select mode without setting any tool flag, so none of
					// the blocks after the switch apply.
					inkOverlay.EditingMode = InkOverlayEditingMode.Select;
					SetFocusToBoundControl();

					break;

				case "HighlightTool":
					highlightOptionsSelected = true;
					break;
				case "penMenuOption1":
					SetPenAttributesForIndex(0);
					break;
				case "penMenuOption2":
					SetPenAttributesForIndex(1);
					break;
				case "penMenuOption3":
					SetPenAttributesForIndex(2);
					break;
				case "penMenuOption4":
					SetPenAttributesForIndex(3);
					break;
				case "penMenuOption5":
					SetPenAttributesForIndex(4);
					break;

				case "highlighterMenuOption1":
					SetHighlighterAttributesForIndex(0);
					break;
				case "highlighterMenuOption2":
					SetHighlighterAttributesForIndex(1);
					break;
				case "highlighterMenuOption3":
					SetHighlighterAttributesForIndex(2);
					break;
				case "highlighterMenuOption4":
					SetHighlighterAttributesForIndex(3);
					break;
				case "highlighterMenuOption5":
					SetHighlighterAttributesForIndex(4);
					break;
				case "eraserOption1":
					// The point erasers differ only by an EraserWidth of 50, 100 or 150;
					// SetEraserDrawAttributes after the switch puts the overlay into Delete mode
					// for all three.
					inkOverlay.EraserWidth = 50;
					inkOverlay.EditingMode = InkOverlayEditingMode.Delete;
					inkOverlay.EraserMode = InkOverlayEraserMode.PointErase;
					inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
					invertedCursor = true;
					m_CurrentlySelectedEraser = 0;
					break;
				case "eraserOption2":
					inkOverlay.EraserWidth = 100;
					inkOverlay.EditingMode = InkOverlayEditingMode.Delete;
					inkOverlay.EraserMode = InkOverlayEraserMode.PointErase;
					inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
					invertedCursor = true;
					m_CurrentlySelectedEraser = 1;
					break;
				case "eraserOption3":
					inkOverlay.EraserWidth = 150;
					inkOverlay.EraserMode = InkOverlayEraserMode.PointErase;
					inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
					invertedCursor = true;
					m_CurrentlySelectedEraser = 2;
					break;
				// The stroke eraser removes whole strokes; m_CurrentlySelectedEraser keeps its
				// last value.
				case "eraserOption4":
					inkOverlay.DefaultDrawingAttributes.PenTip = PenTip.Rectangle;
					inkOverlay.EraserMode = InkOverlayEraserMode.StrokeErase;
					invertedCursor = true;
					break;
				case "eraserOption5":
					if (MessageBox.Show("Clear all displayed Chart Notations?", "PELNERO Notations", MessageBoxButtons.OKCancel) == DialogResult.OK)
					{
						inkOverlay.Ink.DeleteStrokes();

						// If the Notations toolbar was drawn over the chart, it does not clear the chart until the user moves off
						// of the notations window.
						_boundControl.Invalidate();

						SetFocusToBoundControl();
					}

					// Whether the clear was confirmed or cancelled, the flag for the previous tool
					// family is restored so the block after the switch reapplies that tool.
					if (previousOption == PreviouslySelectedOption.highlightSelected)
					{
						highlightOptionsSelected = true;
					}
					else if (previousOption == PreviouslySelectedOption.penSelected)
					{
						penOptionsSelected = true;
					}
					else if (previousOption == PreviouslySelectedOption.eraserSelected)
					{
						invertedCursor = true;
					}
					break;
				case "penMenuSetting":
					// TopMost is turned off while the modal settings dialog is open; the presets
					// are then read again and the menus rebuilt.
					TopMost = false;
					NotationSettings penSetting = new NotationSettings("Pen Settings");
					penSetting.ShowDialog();
					ReadPenSettings();
					BringToFront();
					Focus();
					SetMenuOptions();
					break;
				case "highlighterMenuSetting":
					TopMost = false;
					NotationSettings hlSetting = new NotationSettings("Highlighter Settings");
					hlSetting.ShowDialog();
					ReadHighlighterSettings();
					BringToFront();
					Focus();
					SetMenuOptions();
					break;
			}
			// Highlighter takes priority over pen, and pen over eraser. The highlighter is applied
			// with transparency 120 and the pen with 0. The clicked entry is bolded after its
			// siblings are cleared, and the chosen slot is saved to settings.
			if (highlightOptionsSelected)
			{
				highlighterDrawAttributes.Transparency = 120;
				SetInkDrawAttributes(highlighterDrawAttributes);
				SetFontToNormalInOtherMenuOptions(penOptions:false);
				e.Tool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
				RegFuncs.WriteAppSettings("NOTATION", "CurSelHL", m_CurrentlySelectedHighlighter);
				SetFocusToBoundControl();
				previousOption = PreviouslySelectedOption.highlightSelected;
			}
			else if (penOptionsSelected)
			{		
				penDrawAttributes.Transparency = 0;
				SetInkDrawAttributes(penDrawAttributes);
				SetFontToNormalInOtherMenuOptions(penOptions:true);
				e.Tool.SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
				RegFuncs.WriteAppSettings("NOTATION", "CurSelPen", m_CurrentlySelectedPen);
				SetFocusToBoundControl();
				previousOption = PreviouslySelectedOption.penSelected;
			}
			else if (invertedCursor)
			{
				SetEraserDrawAttributes();
				RegFuncs.WriteAppSettings("NOTATION", "CurSelEraser", m_CurrentlySelectedEraser);
				SetFocusToBoundControl();
				previousOption = PreviouslySelectedOption.eraserSelected;
			}
       
			
			// drawAttributesSet stays false in this method, so each click ends by bringing the
			// bound parent forward. _fromNotation is raised around the activation so that
			// Control_GotFocus leaves TopMost unchanged.
			if (drawAttributesSet == false)
			{
				_fromNotation = true;
				_boundParent.BringToFront();
				_boundParent.Activate();
				_fromNotation = false;
			}

		}
		
		/// <summary>
		/// Copies a highlighter preset into highlighterDrawAttributes; the tip goes through
		/// GetPenTip, which maps any value other than 1 to 0.
		/// </summary>
		private void SetHighlighterAttributesForIndex(int index)
		{
			highlighterDrawAttributes.Width = GetPenSize(highlighterDefaults[index].ThicknessPos);
			highlighterDrawAttributes.Height = GetPenSize(highlighterDefaults[index].ThicknessPos);
			highlighterDrawAttributes.Pentip = GetPenTip(highlighterDefaults[index].TipPos);
			highlighterDrawAttributes.Color = highlighterDefaults[index].Color;
			highlightOptionsSelected = true;
			m_CurrentlySelectedHighlighter = index;
		}
		
		/// <summary>
		/// Copies a pen preset into penDrawAttributes; unlike the highlighter, the stored tip
		/// position is used as it is.
		/// </summary>
		private void SetPenAttributesForIndex(int index)
		{
			penDrawAttributes.Width = GetPenSize(penDefaults[index].ThicknessPos);
			penDrawAttributes.Height = GetPenSize(penDefaults[index].ThicknessPos);
			penDrawAttributes.Color = penDefaults[index].Color;
			penDrawAttributes.Pentip = penDefaults[index].TipPos;
			penOptionsSelected = true;
			m_CurrentlySelectedPen = index;
		}		
		
		/// <summary>
		/// Brings the input control forward and focuses it, and does nothing for a snapshot form.
		/// </summary>
		public void SetFocusToBoundControl()
		{
			if (_fromSnapshots)
				return;

			NotationInputControl.BringToFront();
			NotationInputControl.Focus();
		}
		
		/// <summary>
		/// Clears bold on all five entries of one family before the click handler bolds the chosen
		/// one.
		/// </summary>
		private void SetFontToNormalInOtherMenuOptions(bool penOptions)
		{
			if (penOptions)
			{
				notationToolbarsManager.Tools["penMenuOption1"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["penMenuOption2"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["penMenuOption3"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["penMenuOption4"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["penMenuOption5"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				
			}
			else
			{
				notationToolbarsManager.Tools["highlighterMenuOption1"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["highlighterMenuOption2"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["highlighterMenuOption3"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["highlighterMenuOption4"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
				notationToolbarsManager.Tools["highlighterMenuOption5"].SharedProps.AppearancesSmall.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.False;
			}
		}
		
		/// <summary>
		/// Maps a thickness position to a drawing width and height in ink-space units: 0 gives 5, 1
		/// gives 30, 2 gives 55, 3 gives 150, and anything else gives 5.
		/// </summary>
		private int GetPenSize(int thickness)
		{
			switch (thickness)
			{
					//return the thickness as specified by the index.
				case 0:
					return 5;
				case 1:
					return 30;
				case 2:
					return 55;
				case 3:
					return 150;
				default:
					return 5;
			}   
		}
		
		/// <summary>
		/// Passes 1 through and turns every other value into 0.
		/// </summary>
		private int GetPenTip(int tip)
		{
			switch (tip)
			{
					//if user selected ball, ball is the return value.      
				case 0:
					return 0;
					//if user selected chisel, so chisel is the return value. 
				case 1:
					return 1;
				default:
					return 0;
			}
		}
		
		/// <summary>
		/// The context menu is attached to the bound control only while strokes are selected.
		/// </summary>
		private void InkOverlay_SelectionChanged(object sender, System.EventArgs e)
		{
			if (inkOverlay.Selection.Count > 0)
			{
				//Create the context menu here if there are strokes select
				this.BoundControl.ContextMenu = m_ContextMenu;
			}
			else
			{
				this.BoundControl.ContextMenu = null;
			}
		}

		/// <summary>
		/// Moving or resizing a selection repaints both layers so no stale ink stays on screen.
		/// </summary>
		private void InkOverlay_SelectionMoved(object sender, Microsoft.Ink.InkOverlaySelectionMovedEventArgs e)
		{
			NotationInputControl.Invalidate();
			_boundControl.Invalidate();
		}

		/// <summary>
		/// Handle the notification from the control if we lose focus then we wanted to go back to the main body
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Control_LostFocus(object sender, EventArgs e)
		{
			if (this.TopMost && this.inkOverlay.Enabled)
			{
				TopMost = false;
			}
		}

		/// <summary>
		/// Handle the notification from the control when it gains focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Control_GotFocus(object sender, EventArgs e)
		{
			// _fromNotation blocks this while the toolbar click handler is activating the parent.
			if (!_fromNotation && !this.TopMost && this.inkOverlay.Enabled)
			{
				TopMost = true;
			}
		}

		public void SetFromNotation(bool fromnotation)
		{
			_fromNotation = fromnotation;
		}

		private void InkOverlay_SelectionResized(object sender, Microsoft.Ink.InkOverlaySelectionResizedEventArgs e)
		{
			NotationInputControl.Invalidate();
			_boundControl.Invalidate();
		}

		/// <summary>
		/// Repaints on a press over an existing selection in Select mode or during stroke erasing,
		/// since both change what is drawn.
		/// </summary>
		private void InkOverlay_MouseDown(object sender, Microsoft.Ink.CancelMouseEventArgs e)
		{
			if (( (inkOverlay.EditingMode == InkOverlayEditingMode.Select) &&
				(inkOverlay.Selection.Count > 0)) ||
				((inkOverlay.EraserMode == InkOverlayEraserMode.StrokeErase) &&
				invertedCursor))
			{
				// This forces ink input to be redrawn
				NotationInputControl.Invalidate();
				_boundControl.Invalidate();
			}
		}

		/// <summary>
		/// During a left-button point erase, invalidates a square of EraserWidth at the overlay's
		/// MarginX and MarginY on the bound control and its children.
		/// </summary>
		private void InkOverlay_MouseMove(object sender, Microsoft.Ink.CancelMouseEventArgs e)
		{
			if (inkOverlay.EditingMode == InkOverlayEditingMode.Delete && inkOverlay.EraserMode != InkOverlayEraserMode.StrokeErase && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				Rectangle rect = new Rectangle();
				rect.X = inkOverlay.MarginX;
				rect.Y = inkOverlay.MarginY;
				rect.Width = inkOverlay.EraserWidth;
				rect.Height = inkOverlay.EraserWidth;
				_boundControl.Invalidate(rect, true);
			}
		}
		
		/// <summary>
		/// Repaints both layers after any deletion.
		/// </summary>
		private void InkOverlay_StrokesDeleted(object sender, System.EventArgs e)
		{
			NotationInputControl.Invalidate();
			_boundControl.Invalidate();
		}
		
		#region conversion methods
		// converts the given rectangle in ink space values 
		private void InkSpaceToPixel(Graphics g, ref Rectangle rect)
		{
			// Both corners are converted and the size is rebuilt from their difference, because
			// converting the size as a point would also apply the view offset to it.
			Point pt = rect.Location;
			Point pt2 = pt + (Size)rect.Size;
			inkOverlay.Renderer.InkSpaceToPixel(g, ref pt);
			inkOverlay.Renderer.InkSpaceToPixel(g, ref pt2);
			rect.Location = pt;
			rect.Size = (Size)pt2 - (Size)pt;
		}
		#endregion

		private void InkOverlay_MouseUp(object sender, Microsoft.Ink.CancelMouseEventArgs e)
		{
			Rectangle selectionRect;
			// On a left-button release in Select mode with nothing selected, repaints the
			// selection's bounding box, converted to pixels, on the bound control and its
			// children.
			if (inkOverlay.EditingMode == InkOverlayEditingMode.Select && inkOverlay.Selection.Count == 0 && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				selectionRect = inkOverlay.Selection.GetBoundingBox();
				using (Graphics g = this.CreateGraphics())
				{
					InkSpaceToPixel(g, ref selectionRect);
				}
				_boundControl.Invalidate(selectionRect, true);
			}
		}

	}


}
