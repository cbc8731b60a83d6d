/*
 * Shows one diagnostic image in an always-on-top tool window where the user can zoom, pan, adjust
 * gamma and contrast, step through related images, export the image and overlay AI findings. The
 * owner sets Metadata, listens for DiagnosticRequested and hands the loaded image back through
 * SetRequestedDiagnostic; AI results arrive the same way through SetRequestedAIAnalysisResult.
 * Painting builds ProcessedDiagnostic on demand from Diagnostic.DiagnosticImage and the two scroll
 * bars, and every gamma or contrast change disposes it through ResetProcessedDiagnostic so the
 * next paint rebuilds it. Each paint also refills rectangle caches for the findings and the link
 * text, which the mouse handlers then use for tooltips, link clicks and the findings menu. While a
 * SelectViewsetAssetDialog is open, its preview and diagnostic requests are relayed through this
 * dialog's events, and closing it switches Metadata to the asset it selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Properties;
using Automator.Utility;
using Automator.Sydatra;

namespace Automator.Dialogs
{
    public partial class DiagnosticDialog : Form
    {
        /// <summary>
        /// Zoom steps indexed by trackBarZoom: the constructor sets the bar's range to 0..21 and
        /// starts it at the index of 1.0, which is 9; a bar value of 13 paints at 2x.
        /// </summary>
        private readonly double[] _zoomRatios =
                                             {
                                                 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1, 1.25, 1.5, 1.75, 2, 2.25, 2.5, 2.75, 3, 3.25, 3.5, 3.75, 4
                                             };

        public Form ChartForm { get; set; }

        public ConnectorManager ConnectorManager { get; set; }

        public SelectViewsetAssetDialog SelectViewsetAssetDialog { get; private set; }

        public ConnectorMetadata ViewsetMetadata { get; set; }

        public ConnectorPreview ViewsetPreview { get; set; }

        public ConnectorMetadata[] AssociatedMetadata { get; set; }

        public ConnectorMetadata Metadata { get; set; }

        public ConnectorDiagnostic Diagnostic { get; set; }

        /// <summary>
        /// Read by the owner; SetPinned is the programmatic way to turn it on.
        /// </summary>
        public bool IsPinned
        {
            get { return checkBoxPin.Checked; }
        }

        public SydatraClient SydatraClient { get; set; }

        public AIAnalysisOnImage AIAnalysisResult { get; set; }

        /// <summary>
        /// On-screen rectangle of each drawn finding mapped to its tooltip text; cleared and
        /// refilled on every paint, so keys are panel coordinates at the current zoom and pan.
        /// </summary>
        readonly Dictionary<RectangleF, string> _findingsRectTooltipCache = new Dictionary<RectangleF, string>();
        /// <summary>
        /// The same rectangles mapped to the finding's Guid, used after a click to decide which
        /// finding the findings menu acts on.
        /// </summary>
        readonly Dictionary<RectangleF, Guid> _findingsRectGuidCache = new Dictionary<RectangleF, Guid>();
        /// <summary>
        /// Per-finding visibility keyed by Guid, filled with true for every finding when a result
        /// is set; paint indexes it for each finding it draws, so every finding in the result needs
        /// an entry.
        /// </summary>
        readonly Dictionary<Guid, bool> _findingsVisibilityDictionary = new Dictionary<Guid, bool>();

        public event EventHandler PreviewRequested;

        public event EventHandler DiagnosticRequested;

        public event EventHandler ResizeRequested;

        public event EventHandler AssetLoadRequested;

        /// <summary>
        /// Fit-to-panel zoom capped at 1; paint uses it instead of the table ratio while the bar
        /// sits at _initialZoomIndex, so the fit zoom does not have to be one of the table values.
        /// </summary>
        double _initialZoomValue;
        int _initialZoomIndex;
        /// <summary>
        /// Left-button press point: the anchor for the gamma/contrast drag and the point MouseUp
        /// hit-tests against.
        /// </summary>
        Point? _startMouseLocation;
        /// <summary>
        /// Last right-button position, so each move adds only the distance since the previous event
        /// to the pan.
        /// </summary>
        Point? _lastMouseLocation;
        /// <summary>
        /// Set by any movement while a button is held; MouseUp treats a press as a click only while
        /// this is false.
        /// </summary>
        bool _isDragging;
        /// <summary>
        /// Slider values at the moment of the press; a drag sets the sliders to these plus an
        /// offset, so the effect does not accumulate across move events.
        /// </summary>
        float _startGamma;
        float _startContrast;
        /// <summary>
        /// Pan in pixels, added to the centred position; paint clamps it and writes the clamped
        /// value back.
        /// </summary>
        int _panX;
        int _panY;
        /// <summary>
        /// The code sets at most one of these two flags to true; together they pick the bottom
        /// banner text.
        /// </summary>
        bool HasSubmittedForAI { get; set; }
        bool HasAITimedOut { get; set; }
        /// <summary>
        /// Copy of the image with gamma and contrast applied, owned and disposed by this dialog;
        /// null means paint rebuilds it, and the export commands use it.
        /// </summary>
        Bitmap ProcessedDiagnostic { get; set; }
        /// <summary>
        /// Finding rectangle under the pointer while hovering, or the one hit by the last left
        /// click; Empty means none.
        /// </summary>
        RectangleF _lastFindingRect = RectangleF.Empty;
        /// <summary>
        /// Link text rectangle from the last paint; Empty whenever no AI result was drawn, so
        /// Contains is then false.
        /// </summary>
        RectangleF _sydatraLinkRect = RectangleF.Empty;

        public DiagnosticDialog()
        {
            InitializeComponent();
            // DoubleBuffered is a protected member of Control, so it is set through reflection to
            // stop the panel flickering when it repaints during drags.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null, panelDiagnostic, new object[] { true });
            // Wheel zoom is wired in code; MouseEnter gives the panel focus so that it receives
            // wheel events.
            panelDiagnostic.MouseWheel += panelDiagnostic_MouseWheel;
            panelDiagnostic.Focus();
            trackBarZoom.Minimum = 0;
            trackBarZoom.Maximum = _zoomRatios.Length - 1;
            // Resolves to index 9; SetInitialZoom later moves the bar to the fit zoom once an
            // image is present.
            trackBarZoom.Value = Array.IndexOf(_zoomRatios, 1.0);
            checkBoxPin.Checked = AutomatorSettings.DiagnosticAutoPin;
        }

        /// <summary>
        /// The viewset and arrow buttons start hidden, and nothing in this class shows them again
        /// except this call.
        /// </summary>
        public void EnableViewsetButtons()
        {
            buttonViewset.Visible = true;
            buttonPrevious.Visible = true;
            buttonNext.Visible = true;
        }

        /// <summary>
        /// Enables the arrows from the position of Metadata inside AssociatedMetadata; for three
        /// entries with Metadata at index 0, Next is enabled and Previous is disabled.
        /// </summary>
        public void UpdatePreviousNextButtons()
        {
            if(AssociatedMetadata == null)
            {
                buttonNext.Enabled = false;
                buttonPrevious.Enabled = false;
            }
            else
            {
                int i = Array.IndexOf(AssociatedMetadata, Metadata);
                buttonNext.Enabled = Metadata != null && i < AssociatedMetadata.Length - 1;
                buttonPrevious.Enabled = Metadata != null && i > 0;
            }
            // The arrows use separate disabled images so a disabled arrow also looks disabled.
            buttonNext.Image = (buttonNext.Enabled) ? Resources.Forward : Resources.ForwardDisabled;
            buttonPrevious.Image = (buttonPrevious.Enabled) ? Resources.Back : Resources.BackDisabled;
        }

        /// <summary>
        /// Keeps a single picker: a second request only brings the open one to the front.
        /// </summary>
        public void SelectViewsetAsset()
        {
            if(SelectViewsetAssetDialog != null)
            {
                SelectViewsetAssetDialog.BringToFront();
                return;
            }
            SelectViewsetAssetDialog = new SelectViewsetAssetDialog();
            SelectViewsetAssetDialog.DiagnosticDialog = this;
            SelectViewsetAssetDialog.PreviewRequested += _selectViewsetAssetDialog_PreviewRequested;
            SelectViewsetAssetDialog.DiagnosticRequested += _selectViewsetAssetDialog_DiagnosticRequested;
            SelectViewsetAssetDialog.FormClosed += _selectViewsetAssetDialog_FormClosed;
            // Preselects the current asset by Guid, or passes an empty string when there is no
            // current asset.
            SelectViewsetAssetDialog.SetSelectableAssets(ViewsetMetadata, ViewsetPreview, AssociatedMetadata, Metadata == null ? string.Empty : Metadata.Guid);
            // Centres the picker over this dialog, then clamps the bounds to the screen; with this
            // dialog at X=100, W=640 and a 400-wide picker, X becomes 100+(640-400)/2=220.
            SelectViewsetAssetDialog.DesktopBounds = AutomatorSettings.AdjustBoundsToScreen(new Rectangle(DesktopBounds.X + (DesktopBounds.Width - SelectViewsetAssetDialog.Width) / 2, DesktopBounds.Y + (DesktopBounds.Height - SelectViewsetAssetDialog.Height) / 2, SelectViewsetAssetDialog.Width, SelectViewsetAssetDialog.Height));
            SelectViewsetAssetDialog.Show();
        }

        /// <summary>
        /// Needs Metadata with at least one category; the first category's icon is shown, the date
        /// is local and short, and any tooth numbers are appended after " #".
        /// </summary>
        public void ResetCaption()
        {
            labelCategory.Image = Metadata.Categories[0].ToUserBitmap();
            labelDate.Text = Metadata.AcquisitionDate.ToLocalTime().ToShortDateString();
            if(Metadata.ToothNumbers.Length != 0)
                labelDate.Text += " #" + ToothUtility.GetStringForTeeth(Metadata.ToothNumbers, false);
        }

        /// <summary>
        /// The minimum width grows by 34 pixels while the AI button is shown, leaving room for the
        /// extra button at the right of the tool strip.
        /// </summary>
        public void ResetAIButton()
        {
            if(SydatraClient.IsAIAvailable && SydatraClient.IsAICandidate(Metadata))
            {
                MinimumSize = new Size(474, 330);
                buttonSydatra.Visible = true;
            }
            else
            {
                MinimumSize = new Size(440, 330);
                buttonSydatra.Visible = false;
            }
        }

        /// <summary>
        /// Fits the image to the panel without enlarging it beyond 1x; with no image the zoom is 1.
        /// </summary>
        public void SetInitialZoom()
        {
            _initialZoomValue = Diagnostic.DiagnosticImage == null ? 1 : Math.Min(1, PaintUtility.CalculateZoomToFitRatio(Diagnostic.DiagnosticImage.Size, panelDiagnostic.Size));
            _initialZoomIndex = Array.IndexOf(_zoomRatios, _initialZoomValue);
            // When the fit ratio is not a table value, the first entry above it is used: 0.63 is
            // not found, so the index becomes 6 (0.7) while paint still draws at 0.63; since the
            // ratio is at most 1, an entry above it always exists.
            if(_initialZoomIndex == -1)
                for(int i = 0; i < _zoomRatios.Length; i++)
                {
                    if(_zoomRatios[i] <= _initialZoomValue)
                        continue;
                    _initialZoomIndex = i;
                    break;
                }
            trackBarZoom.Value = _initialZoomIndex;
        }

        /// <summary>
        /// Only the picker requests previews; without one, an empty array is returned.
        /// </summary>
        public ConnectorMetadata[] GetRequestedPreviewMetadata()
        {
            return SelectViewsetAssetDialog == null ? new ConnectorMetadata[0] : SelectViewsetAssetDialog.GetRequestedPreviewMetadata();
        }

        /// <summary>
        /// Nothing happens when no picker is open; otherwise the picker and its children repaint to
        /// show the preview.
        /// </summary>
        public void SetRequestedPreview(ConnectorPreview preview)
        {
            if(SelectViewsetAssetDialog == null)
                return;
            SelectViewsetAssetDialog.SetRequestedPreview(preview);
            SelectViewsetAssetDialog.Invalidate(true);
        }

        /// <summary>
        /// Lists what still needs an image: this dialog's asset while Diagnostic is null, plus
        /// whatever the picker asks for.
        /// </summary>
        public ConnectorMetadata[] GetRequestedDiagnosticMetadata()
        {
            List<ConnectorMetadata> results = new List<ConnectorMetadata>();
            if(Metadata != null && Diagnostic == null)
                results.Add(Metadata);
            if(SelectViewsetAssetDialog != null)
                results.Add(SelectViewsetAssetDialog.GetRequestedDiagnosticMetadata());
            return results.ToArray();
        }

        public void SetRequestedDiagnostic(ConnectorDiagnostic diagnostic)
        {
            // Accepted only when both the connector and the asset Guid match the current Metadata,
            // so an image that arrives after the user has moved to another asset is not shown
            // here; it is still passed on to the picker.
            if(Metadata != null && Metadata.ConnectorGuid == diagnostic.ConnectorGuid && Metadata.Guid == diagnostic.Guid)
            {
                Diagnostic = diagnostic;
                // The fit zoom depends on the image size, so it is recalculated for each new
                // image.
                SetInitialZoom();
                Invalidate(true);
            }
            SelectViewsetAssetDialog?.SetRequestedDiagnostic(diagnostic);
        }

        public void RefreshSelectViewsetAssetDialog()
        {
            SelectViewsetAssetDialog?.Refresh();
        }

        /// <summary>
        /// Shows the "submitted" banner and disables the submit item until a result or a timeout
        /// arrives.
        /// </summary>
        public void SetAISubmissionRequested()
        {
            HasSubmittedForAI = true;
            HasAITimedOut = false;
            panelDiagnostic.Invalidate();
        }

        /// <summary>
        /// Replaces the result and rebuilds the visibility map with every finding visible; null
        /// clears both. Guids must be unique across caries, RBL and root-tip findings, because
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        public void SetRequestedAIAnalysisResult(AIAnalysisOnImage analysis)
        {
            AIAnalysisResult = analysis;
            HasSubmittedForAI = false;
            HasAITimedOut = false;
            _findingsVisibilityDictionary.Clear();
            if(AIAnalysisResult != null)
            {
                var cariesResult = AIAnalysisResult.analysisResult.caries;
                if(cariesResult != null)
                    foreach(var finding in cariesResult.findings)
                        _findingsVisibilityDictionary.Add(finding.Guid, true);

                var rblResults = AIAnalysisResult.analysisResult.rbl;
                if(rblResults != null)
                {
                    foreach(var finding in rblResults.findings)
                        _findingsVisibilityDictionary.Add(finding.Guid, true);
                    if(rblResults.rootTipFindings != null)
                        foreach(var finding in rblResults.rootTipFindings)
                            _findingsVisibilityDictionary.Add(finding.Guid, true);
                }
            }
            panelDiagnostic.Invalidate();
        }

        /// <summary>
        /// Swaps the banner to the timed-out text and re-enables submission.
        /// </summary>
        public void SetAISubmissionTimedOut()
        {
            HasSubmittedForAI = false;
            HasAITimedOut = true;
            panelDiagnostic.Invalidate();
        }

        public void SetPinned()
        {
            checkBoxPin.Checked = true;
        }

        /// <summary>
        /// Activating this dialog brings the picker up with it, keeping the pair together.
        /// </summary>
        void DiagnosticDialog_Activated(object sender, EventArgs e)
        {
            SelectViewsetAssetDialog?.Activate();
        }

        /// <summary>
        /// Closing the picker here raises its FormClosed, which runs
        /// _selectViewsetAssetDialog_FormClosed.
        /// </summary>
        void DiagnosticDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            SelectViewsetAssetDialog?.Close();
        }

        /// <summary>
        /// Relayed with this dialog as the sender so the owner only has to subscribe to one source.
        /// </summary>
        void _selectViewsetAssetDialog_PreviewRequested(object sender, EventArgs e)
        {
            PreviewRequested?.Invoke(this, EventArgs.Empty);
        }

        void _selectViewsetAssetDialog_DiagnosticRequested(object sender, EventArgs e)
        {
            DiagnosticRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs once when the picker closes; if the picker reference is already null there is
        /// nothing to apply.
        /// </summary>
        void _selectViewsetAssetDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if(SelectViewsetAssetDialog == null)
                return;
            // Metadata null while hidden means the dialog was opened only to pick an asset: an OK
            // selection shows it, and anything else ends it without it ever having been shown.
            if(Metadata == null && !Visible)
            {
                if(SelectViewsetAssetDialog.DialogResult == DialogResult.OK && !IsDisposed)
                    Show();
                else
                {
                    // Raises FormClosed for a form that was never shown, so the owner's close
                    // handling still runs; the picker is dropped before returning so it is not
                    // used again.
                    OnFormClosed(new FormClosedEventArgs(CloseReason.None));
                    SelectViewsetAssetDialog.Dispose();
                    SelectViewsetAssetDialog = null;
                    return;
                }
            }
            // Metadata must be set before the caption, AI button and arrows are refreshed, since
            // all three read it.
            Metadata = SelectViewsetAssetDialog.GetSelectedAsset();
            ResetCaption();
            ResetAIButton();
            UpdatePreviousNextButtons();
            SelectViewsetAssetDialog.Dispose();
            SelectViewsetAssetDialog = null;
            // A null Diagnostic makes paint show the loading text and puts Metadata back into
            // GetRequestedDiagnosticMetadata for the request raised at the end.
            Diagnostic = null;
            AIAnalysisResult = null;
            HasSubmittedForAI = false;
            HasAITimedOut = false;
            // Gamma 100 means a factor of 1.0 and contrast 0 means no change, so the new image
            // starts unadjusted.
            hScrollBarGamma.Value = 100;
            hScrollBarContrast.Value = 0;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
            DiagnosticRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The strip and every label on it start the same window drag, so a press anywhere along
        /// the top moves the dialog.
        /// </summary>
        void panelMenu_MouseDown(object sender, MouseEventArgs e)
        {
            User32.DoCaptionDrag(e, Handle);
        }

        void labelCategory_MouseDown(object sender, MouseEventArgs e)
        {
            User32.DoCaptionDrag(e, Handle);
        }

        void labelDate_MouseDown(object sender, MouseEventArgs e)
        {
            User32.DoCaptionDrag(e, Handle);
        }

        void labelSmartImage_MouseDown(object sender, MouseEventArgs e)
        {
            User32.DoCaptionDrag(e, Handle);
        }

        /// <summary>
        /// This dialog does not choose its own size; the owner handles the request.
        /// </summary>
        void buttonResize_Click(object sender, EventArgs e)
        {
            ResizeRequested?.Invoke(this, EventArgs.Empty);
        }

        void checkBoxPin_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the UnPin image and unchecked shows the Pin image.
            checkBoxPin.Image = checkBoxPin.Checked ? Resources.UnPin : Resources.Pin;
        }

        void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Relies on Previous being enabled only when the current asset sits above index 0; the
        /// steps after it match those in Next and in the picker-close path.
        /// </summary>
        void buttonPrevious_Click(object sender, EventArgs e)
        {
            int i = Array.IndexOf(AssociatedMetadata, Metadata);
            Metadata = AssociatedMetadata[i-1];
            ResetCaption();
            ResetAIButton();
            UpdatePreviousNextButtons();
            Diagnostic = null;
            AIAnalysisResult = null;
            HasSubmittedForAI = false;
            HasAITimedOut = false;
            hScrollBarGamma.Value = 100;
            hScrollBarContrast.Value = 0;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
            DiagnosticRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Relies on Next being enabled only when a later entry exists; it resets image, AI state
        /// and adjustments, then requests the new image.
        /// </summary>
        void buttonNext_Click(object sender, EventArgs e)
        {
            int i = Array.IndexOf(AssociatedMetadata, Metadata);
            Metadata = AssociatedMetadata[i+1];
            ResetCaption();
            ResetAIButton();
            UpdatePreviousNextButtons();
            Diagnostic = null;
            AIAnalysisResult = null;
            HasSubmittedForAI = false;
            HasAITimedOut = false;
            hScrollBarGamma.Value = 100;
            hScrollBarContrast.Value = 0;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
            DiagnosticRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the image at the current zoom and pan, then the AI overlay, rebuilding every
        /// hit-test rectangle along the way.
        /// </summary>
        void panelDiagnostic_Paint(object sender, PaintEventArgs e)
        {
            PaintUtility.SetHighQualityPaint(e.Graphics);
            // The caches are cleared first so hover and click tests never use rectangles from an
            // earlier zoom, pan or filter state, or from a paint that drew no overlay.
            _findingsRectTooltipCache.Clear();
            _findingsRectGuidCache.Clear();
            _lastFindingRect = RectangleF.Empty;
            _sydatraLinkRect = RectangleF.Empty;
            if(Diagnostic == null)
            {
                // No image while the connectors are idle means loading has finished without one,
                // so the error text is shown instead of the loading text.
                PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic, ConnectorManager.AreConnectorsIdle ? Resources.StringCouldNotLoadError : Resources.StringLoading);
                return;
            }
            if(Diagnostic.DiagnosticImage == null)
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic, Resources.StringCouldNotLoadError);
                return;
            }
            if(ProcessedDiagnostic == null)
            {
                // The clone is owned by this dialog; Diagnostic.DiagnosticImage itself is left
                // unchanged.
                ProcessedDiagnostic = (Bitmap)Diagnostic.DiagnosticImage.Clone();
                // The gamma slider spans 20..200, so dividing by 100 gives a factor of 0.2..2.0;
                // contrast is passed as the raw slider value.
                Imaging.GammaContrast(ProcessedDiagnostic, hScrollBarGamma.Value / 100.0, hScrollBarContrast.Value);
            }
            RectangleF src = new RectangleF(0, 0, ProcessedDiagnostic.Width, ProcessedDiagnostic.Height);
            RectangleF dst = new RectangleF(0, 0, ProcessedDiagnostic.Width, ProcessedDiagnostic.Height);
            float zoom = (float)_zoomRatios[trackBarZoom.Value];
            // At the fit index, the exact fit ratio replaces the rounded table ratio.
            if(trackBarZoom.Value == _initialZoomIndex)
                zoom = (float)_initialZoomValue;
            dst.Width *= zoom;
            dst.Height *= zoom;
            SizeF panelSize = panelDiagnostic.ClientSize;
            // Centres the image; the offset goes negative when the image is larger than the panel.
            float left = (panelSize.Width - dst.Width) / 2;
            float top = (panelSize.Height - dst.Height) / 2;
            dst.X = left;
            dst.Y = top;
            float panX = 0;
            if(dst.Width > panelSize.Width)
            {
                // Keeps the image edges from moving inside the panel: with a 600-wide panel and a
                // 1000-wide image, dst.X is -200, so the pan is clamped to -200..200; a pan of 300
                // becomes 200 and puts the image's left edge at the panel's left edge.
                panX = Math.Max(Math.Min(_panX, -dst.X), dst.X);
                dst.X += panX;
                // The clamped value is written back so the next drag starts from the visible
                // position.
                _panX = (int)Math.Round(panX);
            }
            else
                _panX = 0;
            float panY = 0;
            if(dst.Height > panelSize.Height)
            {
                panY = Math.Max(Math.Min(_panY, -dst.Y), dst.Y);
                dst.Y += panY;
                _panY = (int)Math.Round(panY);
            }
            else
                _panY = 0;
            e.Graphics.DrawImage(ProcessedDiagnostic, dst, src, GraphicsUnit.Pixel);

            // The banner is drawn in a half-transparent grey strip along the bottom edge.
            if(HasSubmittedForAI || HasAITimedOut)
            {
                string text = HasSubmittedForAI ? "Submitted for AI analysis..." : "AI analysis submission timed out.";
                SizeF textSize = e.Graphics.MeasureString(text, Font);
                RectangleF textRect = new RectangleF((panelSize.Width - textSize.Width) / 2, panelSize.Height - textSize.Height, textSize.Width, textSize.Height);
                using(Brush b = new SolidBrush(Color.FromArgb(192, Color.Gray)))
                    e.Graphics.FillRectangle(b, textRect);
                e.Graphics.DrawString(text, Font, Brushes.White, textRect);
            }

            // The overlay needs the AI button shown, the "Show AI findings" item checked and a
            // result present.
            if(buttonSydatra.Visible && showAIResultsToolStripMenuItem.Checked && AIAnalysisResult != null)
            {
                var cariesResult = AIAnalysisResult.analysisResult.caries;
                if(cariesResult != null && showCariesToolStripMenuItem.Checked)
                    using(Pen pen = new Pen(ColorTranslator.FromHtml(cariesResult.presentationMetaData.line.color), cariesResult.presentationMetaData.line.width * zoom))
                    {
                        pen.Alignment = PenAlignment.Outset;
                        foreach(var finding in cariesResult.findings)
                        {
                            if(!_findingsVisibilityDictionary[finding.Guid])
                                continue;
                            // Finding coordinates are image pixels, so they are scaled by zoom and
                            // then moved by the same centring and pan as the image.
                            RectangleF rect = RectangleF.FromLTRB(finding.xMin * zoom, finding.yMin * zoom, finding.xMax * zoom, finding.yMax * zoom);
                            RectangleF rect2 = new RectangleF(rect.X + left + panX, rect.Y + top + panY, rect.Width, rect.Height);
                            // When two findings share one rectangle, the first one keeps its
                            // tooltip and Guid.
                            if(!_findingsRectTooltipCache.ContainsKey(rect2))
                                _findingsRectTooltipCache.Add(rect2, "Caries");
                            if(!_findingsRectGuidCache.ContainsKey(rect2))
                                _findingsRectGuidCache.Add(rect2, finding.Guid);
                            e.Graphics.DrawRectangle(pen, rect2.X, rect2.Y, rect2.Width, rect2.Height);
                        }
                    }
                var rblResults = AIAnalysisResult.analysisResult.rbl;
                if(rblResults != null && showRBLsToolStripMenuItem.Checked)
                {
                    // Dot radius = circle radius × line width × zoom; a radius of 2, a width of 3
                    // and a zoom of 0.5 give 3 pixels.
                    float radius = rblResults.presentationMetaData.circle.radius * rblResults.presentationMetaData.line.width * zoom;
                    foreach(var finding in rblResults.findings)
                    {
                        if(!_findingsVisibilityDictionary[finding.Guid])
                            continue;
                        // Each RBL finding is drawn in its own severity colour, so a new pen is
                        // made for each one.
                        using(Pen pen = new Pen(ColorTranslator.FromHtml(finding.severityColor), rblResults.presentationMetaData.line.width * zoom))
                        {
                            if(!string.IsNullOrEmpty(rblResults.presentationMetaData.line.style) && rblResults.presentationMetaData.line.style == "dashed")
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                            PointF rblCej = new PointF(finding.xCej * zoom + left + panX, finding.yCej * zoom + top + panY);
                            PointF rblAbd = new PointF(finding.xAbd * zoom + left + panX, finding.yAbd * zoom + top + panY);
                            RectangleF rblCejRect = new RectangleF(rblCej.X - radius, rblCej.Y - radius, radius * 2, radius * 2);
                            RectangleF rblAbdRect = new RectangleF(rblAbd.X - radius, rblAbd.Y - radius, radius * 2, radius * 2);
                            // The hit area is the box covering both end dots, and therefore the
                            // line between them as well.
                            RectangleF rblRect = RectangleF.Union(rblCejRect, rblAbdRect);
                            if(!_findingsRectTooltipCache.ContainsKey(rblRect))
                                _findingsRectTooltipCache.Add(rblRect, $"{finding.measurement} {finding.measurementUnit}");
                            if(!_findingsRectGuidCache.ContainsKey(rblRect))
                                _findingsRectGuidCache.Add(rblRect, finding.Guid);
                            e.Graphics.DrawLine(pen, rblCej, rblAbd);
                            e.Graphics.FillEllipse(pen.Brush, rblCejRect);
                            e.Graphics.FillEllipse(pen.Brush, rblAbdRect);
                        }
                    }
                }
                // Root tips have their own menu toggle and depend only on the RBL result, not on
                // the RBL toggle.
                if(rblResults?.rootTipFindings != null && showRootTipsToolStripMenuItem.Checked)
                {
                    float radius = rblResults.presentationMetaData.rootTip.radius * rblResults.presentationMetaData.line.width * zoom;
                    foreach(var finding in rblResults.rootTipFindings)
                    {
                        if(!_findingsVisibilityDictionary[finding.Guid])
                            continue;
                        using(Brush brush = new SolidBrush(ColorTranslator.FromHtml(rblResults.presentationMetaData.rootTip.fillColor)))
                        {
                            PointF rootTip = new PointF(finding.xRoot * zoom + left + panX, finding.yRoot * zoom + top + panY);
                            RectangleF rootTipRect = new RectangleF(rootTip.X - radius, rootTip.Y - radius, radius * 2, radius * 2);
                            if(!_findingsRectTooltipCache.ContainsKey(rootTipRect))
                                _findingsRectTooltipCache.Add(rootTipRect, "Apex");
                            if(!_findingsRectGuidCache.ContainsKey(rootTipRect))
                                _findingsRectGuidCache.Add(rootTipRect, finding.Guid);
                            e.Graphics.FillEllipse(brush, rootTipRect);
                        }
                    }
                }

                string sydatraText;
                // An error code takes precedence; otherwise the counts name whichever result types
                // are present.
                if(!string.IsNullOrEmpty(AIAnalysisResult.sydatraErrorCode))
                    sydatraText = $"Error analyzing image - ";
                else if(cariesResult != null && rblResults != null)
                    sydatraText = $"{cariesResult.findings.Length} Carious Lesion(s) & {rblResults.findings.Length} RBL(s) detected - ";
                else if(cariesResult != null)
                    sydatraText = $"{cariesResult.findings.Length} Carious Lesion(s) detected - ";
                else if(rblResults != null)
                    sydatraText = $"{rblResults.findings.Length} RBL(s) detected - ";
                else
                    sydatraText = "No findings detected - ";
                string sydatraLinkText = "View in SydatraAI.";
                SizeF sydatraTextSize = e.Graphics.MeasureString(sydatraText, Font);
                SizeF sydatraLinkTextSize = e.Graphics.MeasureString(sydatraLinkText, Font);
                // The message and the link are centred together along the bottom edge.
                // _sydatraLinkRect records only the link part, so only that part is clickable.
                RectangleF sydatraBgRect = new RectangleF((panelSize.Width - sydatraTextSize.Width - sydatraLinkTextSize.Width) / 2, panelSize.Height - Math.Max(sydatraTextSize.Height, sydatraLinkTextSize.Height), sydatraTextSize.Width + sydatraLinkTextSize.Width, Math.Max(sydatraTextSize.Height, sydatraLinkTextSize.Height));
                RectangleF sydatraTextRect = new RectangleF(sydatraBgRect.X, sydatraBgRect.Y, sydatraTextSize.Width, sydatraBgRect.Height);
                RectangleF sydatraLinkTextRect = new RectangleF(sydatraTextRect.Right, sydatraBgRect.Y, sydatraLinkTextSize.Width, sydatraBgRect.Height);
                // Stored so MouseMove can show the hand cursor and MouseUp can launch the link.
                _sydatraLinkRect = sydatraLinkTextRect;
                using(Brush b = new SolidBrush(Color.FromArgb(192, Color.Gray)))
                    e.Graphics.FillRectangle(b, sydatraBgRect);
                e.Graphics.DrawString(sydatraText, Font, Brushes.White, sydatraTextRect);
                e.Graphics.DrawString(sydatraLinkText, Font, Brushes.Blue, sydatraLinkTextRect);
            }
        }

        /// <summary>
        /// A left press starts a gamma/contrast drag or a click; a right press starts a pan.
        /// </summary>
        void panelDiagnostic_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                _startMouseLocation = e.Location;
                _startGamma = hScrollBarGamma.Value;
                _startContrast = hScrollBarContrast.Value;
            }
            else if(e.Button == MouseButtons.Right)
            {
                _lastMouseLocation = e.Location;
            }
        }

        void panelDiagnostic_MouseMove(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left && _startMouseLocation != null)
            {
                // Maps the full panel height to the full gamma range: 180 units over 480 pixels is
                // 0.375 per pixel, so dragging up 80 pixels adds 30 to gamma.
                float scaleGamma = (hScrollBarGamma.Maximum - hScrollBarGamma.Minimum) / (float)panelDiagnostic.ClientSize.Height;
                // Contrast uses the panel width the same way, dragging right to increase it.
                float scaleContrast = (hScrollBarContrast.Maximum - hScrollBarContrast.Minimum) / (float)panelDiagnostic.ClientSize.Width;
                float deltaX = e.X - _startMouseLocation.Value.X;
                float deltaY = _startMouseLocation.Value.Y - e.Y;
                // A press with no movement is left as a possible click for MouseUp.
                if(deltaX == 0 && deltaY == 0)
                    return;
                _isDragging = true;
                // Scroll events are not raised by setting Value, so the processed image is reset
                // here directly.
                hScrollBarGamma.Value = (int)Math.Max(Math.Min(_startGamma + deltaY * scaleGamma, hScrollBarGamma.Maximum), hScrollBarGamma.Minimum);
                hScrollBarContrast.Value = (int)Math.Max(Math.Min(_startContrast + deltaX * scaleContrast, hScrollBarContrast.Maximum), hScrollBarContrast.Minimum);
                ResetProcessedDiagnostic();
                panelDiagnostic.Invalidate();
            }
            else if(e.Button == MouseButtons.Right && _lastMouseLocation != null)
            {
                _isDragging = true;
                // Panning is incremental; paint clamps the result to the image bounds.
                _panX += e.X - _lastMouseLocation.Value.X;
                _panY += e.Y - _lastMouseLocation.Value.Y;
                _lastMouseLocation = e.Location;
                panelDiagnostic.Invalidate();
            }
            else if(e.Button == MouseButtons.None && AIAnalysisResult != null)
            {
                // While the pointer stays inside the current finding, the cached rectangle is kept
                // and the cache is not searched again.
                if(_lastFindingRect != RectangleF.Empty && !_lastFindingRect.Contains(e.Location))
                    _lastFindingRect = RectangleF.Empty;
                if(_lastFindingRect == RectangleF.Empty)
                    _lastFindingRect = _findingsRectTooltipCache.Keys.FirstOrDefault(r => r.Contains(e.Location));
                string tip = _lastFindingRect == RectangleF.Empty ? null : _findingsRectTooltipCache[_lastFindingRect];
                // The tooltip is set only when its text changes, so it is not restarted on every
                // move.
                if(toolTip.GetToolTip(panelDiagnostic) != tip)
                    toolTip.SetToolTip(panelDiagnostic, tip);
                panelDiagnostic.Cursor = _sydatraLinkRect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
        }

        void panelDiagnostic_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a left click without a drag counts; the hit tests use the press point, not the
            // release point.
            if(!_isDragging && e.Button == MouseButtons.Left && _startMouseLocation != null)
            {
                if(_sydatraLinkRect.Contains(_startMouseLocation.Value))
                {
                    ConnectorAssetPair metadataPair = new ConnectorAssetPair(Metadata.ConnectorGuid, Metadata.Guid);
                    SydatraClient.LaunchSydatra(metadataPair);
                }
                else if(AIAnalysisResult != null)
                {
                    // The rectangle chosen here is what the hide and show-only items later look
                    // up.
                    _lastFindingRect = _findingsRectGuidCache.Keys.FirstOrDefault(r => r.Contains(_startMouseLocation.Value));
                    var hasFinding = _lastFindingRect != RectangleF.Empty;
                    hideThisFindingToolStripMenuItem.Visible = hasFinding;
                    showOnlyThisFindingToolStripMenuItem.Visible = hasFinding;
                    // On a finding, the menu offers the per-finding items; on empty space it
                    // offers the hide-all and show-all items.
                    hideAllFindingsToolStripMenuItem.Visible = !hasFinding;
                    showAllFindingsToolStripMenuItem.Visible = !hasFinding;
                    contextMenuStripFinding.Show(panelDiagnostic, e.Location);
                }
            }
            // Drag state is cleared after every release, whichever button was used.
            _startMouseLocation = null;
            _lastMouseLocation = null;
            _isDragging = false;
        }

        /// <summary>
        /// Leaving ends any drag, so re-entering with a button held does not resume it.
        /// </summary>
        void panelDiagnostic_MouseLeave(object sender, EventArgs e)
        {
            _startMouseLocation = null;
            _lastMouseLocation = null;
            _isDragging = false;
        }

        /// <summary>
        /// Resets both adjustments to their neutral values, the same values used when changing
        /// assets.
        /// </summary>
        void panelDiagnostic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            hScrollBarGamma.Value = 100;
            hScrollBarContrast.Value = 0;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
        }

        void panelDiagnostic_MouseEnter(object sender, EventArgs e)
        {
            // Focus is taken only when it will not be stolen from the open picker or from a
            // message box.
            if(!panelDiagnostic.Focused && SelectViewsetAssetDialog == null && !Utility.MessageBox.IsShown)
                panelDiagnostic.Focus();
        }

        void panelDiagnostic_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each standard wheel notch moves one zoom step; integer division means a delta
            // smaller than one notch moves nothing, and the result is clamped to the bar's range.
            trackBarZoom.Value = Math.Max(Math.Min(trackBarZoom.Value + (e.Delta / SystemInformation.MouseWheelScrollDelta), trackBarZoom.Maximum), trackBarZoom.Minimum);
            panelDiagnostic.Invalidate();
        }

        void panelDiagnostic_Resize(object sender, EventArgs e)
        {
            panelDiagnostic.Invalidate();
            if(Diagnostic?.DiagnosticImage == null)
                return;
            // Refits when the image no longer fits or was first shown below 1x; an image shown at
            // 1x that still fits keeps the user's zoom. Refitting moves the bar, so any zoom the
            // user chose is lost.
            if(PaintUtility.CalculateZoomToFitRatio(Diagnostic.DiagnosticImage.Size, panelDiagnostic.Size) < 1 || _initialZoomValue < 1)
                SetInitialZoom();
        }

        /// <summary>
        /// Fills the status line before showing the menu: an error code first, then both messages,
        /// then either message alone, then a fallback.
        /// </summary>
        void buttonSydatra_Click(object sender, EventArgs e)
        {
            if(AIAnalysisResult != null)
            {
                var cariesResult = AIAnalysisResult.analysisResult.caries;
                var rblResults = AIAnalysisResult.analysisResult.rbl;
                if(!string.IsNullOrEmpty(AIAnalysisResult.sydatraErrorCode))
                    statusToolStripMenuItem.Text = "Analysis error: " + AIAnalysisResult.sydatraErrorCode;
                else if(cariesResult != null && !string.IsNullOrEmpty(cariesResult.vcaMessage) && rblResults != null && !string.IsNullOrEmpty(rblResults.vpaMessage))
                    statusToolStripMenuItem.Text = cariesResult.vcaMessage + " " + rblResults.vpaMessage;
                else if(cariesResult != null && !string.IsNullOrEmpty(cariesResult.vcaMessage))
                    statusToolStripMenuItem.Text = cariesResult.vcaMessage;
                else if(rblResults != null && !string.IsNullOrEmpty(rblResults.vpaMessage))
                    statusToolStripMenuItem.Text = rblResults.vpaMessage;
                else
                    statusToolStripMenuItem.Text = "No analysis result or error message.";
                showAIResultsToolStripMenuItem.Visible = true;
                // Submission stays disabled while a request is still outstanding.
                submitImageForAIProcessingToolStripMenuItem.Enabled = !HasSubmittedForAI;
                launchSydatraAIToolStripMenuItem.Visible = true;
            }
            else
            {
                statusToolStripMenuItem.Text = HasSubmittedForAI ? Resources.StringAIImageSubmitted : Resources.StringAIImageNotSubmitted;
                showAIResultsToolStripMenuItem.Visible = false;
                submitImageForAIProcessingToolStripMenuItem.Enabled = !HasSubmittedForAI;
                launchSydatraAIToolStripMenuItem.Visible = false;
            }
            // The menu opens at the button's top-left corner.
            contextMenuStripSydatra.Show(buttonSydatra, Point.Empty);
        }

        void showAIResultsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            panelDiagnostic.Invalidate();
        }

        void submitImageForAIProcessingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An existing result means a reprocessing request; clearing it first removes the
            // overlay and resets the flags before the new submission.
            bool reprocessing = AIAnalysisResult != null;
            if(reprocessing)
                SetRequestedAIAnalysisResult(null);
            SydatraClient.AvailableModels[] allowedModels = SydatraClient.GetAvailableModels(Metadata);
            ConnectorAssetPair metadataPair = new ConnectorAssetPair(Metadata.ConnectorGuid, Metadata.Guid);
            // Without a viewset, the asset's own pair is sent in its place.
            ConnectorAssetPair viewsetMetadataPair = ViewsetMetadata == null ? metadataPair : new ConnectorAssetPair(ViewsetMetadata.ConnectorGuid, ViewsetMetadata.Guid);
            // An image prepared for AI is preferred when the connector supplies one; otherwise the
            // displayed image is sent.
            Bitmap diagnosticToSubmit = Diagnostic.AIDiagnosticImage ?? Diagnostic.DiagnosticImage;
            // The arrays are parallel, with one element each, all describing the same asset.
            SydatraClient.SubmitForAnalysis(new SydatraClient.AnalysisRequestPair[] { new SydatraClient.AnalysisRequestPair() { AllowedModels = allowedModels, RequestPair = metadataPair } }, new[] { viewsetMetadataPair }, new[] { SydatraClient.GetRadiographType(Metadata) }, new[] { Metadata.AcquisitionDate }, new[] { diagnosticToSubmit }, reprocessing);
            SetAISubmissionRequested();
        }

        void launchSydatraAIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConnectorAssetPair metadataPair = new ConnectorAssetPair(Metadata.ConnectorGuid, Metadata.Guid);
            SydatraClient.LaunchSydatra(metadataPair);
        }

        void viewIFUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the page through the shell, which starts the default browser.
            Process.Start(new ProcessStartInfo("https://assist.videahealth.io/#/about") { UseShellExecute = true });
        }

        void hideThisFindingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the finding hit by the most recent click, as stored by MouseUp.
            var guid = _findingsRectGuidCache[_lastFindingRect];
            _findingsVisibilityDictionary[guid] = false;
            panelDiagnostic.Invalidate();
        }

        void showOnlyThisFindingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var guid = _findingsRectGuidCache[_lastFindingRect];
            // Keys are copied first because assigning values while enumerating the dictionary
            // invalidates the enumerator; every finding except the chosen Guid is hidden.
            foreach(var item in _findingsVisibilityDictionary.Keys.ToList())
                _findingsVisibilityDictionary[item] = item == guid;
            panelDiagnostic.Invalidate();
        }

        void hideAllFindingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach(var item in _findingsVisibilityDictionary.Keys.ToList())
                _findingsVisibilityDictionary[item] = false;
            panelDiagnostic.Invalidate();
        }

        void showAllFindingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach(var item in _findingsVisibilityDictionary.Keys.ToList())
                _findingsVisibilityDictionary[item] = true;
            // Re-checking the category items raises CheckedChanged for each of them, and each of
            // those repaints.
            showCariesToolStripMenuItem.Checked = true;
            showRBLsToolStripMenuItem.Checked = true;
            showRootTipsToolStripMenuItem.Checked = true;
            panelDiagnostic.Invalidate();
        }

        void showFindingsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            panelDiagnostic.Invalidate();
        }

        void buttonLaunch_Click(object sender, EventArgs e)
        {
            AssetLoadRequested?.Invoke(this, EventArgs.Empty);
        }

        void labelGamma_Click(object sender, EventArgs e)
        {
            // 100 is the neutral gamma factor of 1.0.
            hScrollBarGamma.Value = 100;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
        }

        /// <summary>
        /// Scroll fires only for user changes, which is why every place that sets Value in code
        /// resets the image itself.
        /// </summary>
        void hScrollBarGamma_Scroll(object sender, ScrollEventArgs e)
        {
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
        }

        void labelContrast_Click(object sender, EventArgs e)
        {
            hScrollBarContrast.Value = 0;
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
        }

        void hScrollBarContrast_Scroll(object sender, ScrollEventArgs e)
        {
            ResetProcessedDiagnostic();
            panelDiagnostic.Invalidate();
        }

        /// <summary>
        /// Only user scrolling lands here; the wheel handler sets Value and repaints by itself.
        /// </summary>
        void trackBarZoom_Scroll(object sender, EventArgs e)
        {
            panelDiagnostic.Invalidate();
        }

        void buttonExport_Click(object sender, EventArgs e)
        {
            contextMenuStripExport.Show(buttonExport, Point.Empty);
        }

        void buttonViewset_Click(object sender, EventArgs e)
        {
            SelectViewsetAsset();
        }

        void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies the adjusted image at full size, without zoom or overlays; nothing is copied
            // before the first paint with a loaded image.
            if(ProcessedDiagnostic != null)
                Clipboard.SetImage(ProcessedDiagnostic);
        }

        void saveAsFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(ProcessedDiagnostic == null)
                return;
            using(SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.DefaultExt = "jpg";
                saveFileDialog.FileName = "Smart Image Export";
                saveFileDialog.Filter = "Jpeg files (*.jpg)|*.jpg|Png files (*.png)|*.png|Bitmap files (*.bmp)|*.bmp";
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if(saveFileDialog.ShowDialog(ChartForm) != DialogResult.OK)
                    return;
                try
                {
                    System.Drawing.Imaging.ImageFormat imageFormat;
                    // FilterIndex is 1-based and follows the order of the filter string.
                    switch(saveFileDialog.FilterIndex)
                    {
                        case 1: imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg; break;
                        case 2: imageFormat = System.Drawing.Imaging.ImageFormat.Png; break;
                        case 3: imageFormat = System.Drawing.Imaging.ImageFormat.Bmp; break;
                        // Any failure, including this one, ends in the empty catch below, and no
                        // message is shown.
                        default: throw new Exception("Invalid filter index!");
                    }
                    ProcessedDiagnostic.Save(saveFileDialog.FileName, imageFormat);
                }
                catch(Exception)
                {
                }
            }
        }

        void sendInEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(ProcessedDiagnostic == null)
                return;
            // A fixed temporary name is used, so a later export overwrites the file.
            string emailTempFilePath = Path.Combine(Path.GetTempPath(), "Smart Image Email Attachment.png");
            ProcessedDiagnostic.Save(emailTempFilePath, System.Drawing.Imaging.ImageFormat.Png);
            // MAPI is called on a background STA thread so its dialog does not block this window.
            Thread sendMail = new Thread(SendMail) { IsBackground = true };
            sendMail.SetApartmentState(ApartmentState.STA);
            sendMail.Start(new SendMailArgs() { FilePath = emailTempFilePath, Handle = Handle });
        }

        /// <summary>
        /// Disposing frees the bitmap at once; the null tells paint to rebuild it from the scroll
        /// bar values.
        /// </summary>
        void ResetProcessedDiagnostic()
        {
            ProcessedDiagnostic?.Dispose();
            ProcessedDiagnostic = null;
        }

        /// <summary>
        /// Builds a one-attachment message in unmanaged memory and asks the mail client to show its
        /// compose dialog, logging on if needed.
        /// </summary>
        static void SendMail(Object argument)
        {
            SendMailArgs args = (SendMailArgs)argument;
            IntPtr files = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Mapi32.MapiFileDesc)));
            try
            {
                IntPtr ptemp = files;
                Mapi32.MapiFileDesc fileDesc = new Mapi32.MapiFileDesc();
                fileDesc.PathName = args.FilePath;
                // fDeleteOld is false because the block was freshly allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr(fileDesc, ptemp, false);
                Mapi32.MapiMessage msg = new Mapi32.MapiMessage();
                msg.Subject = "Smart Image E-mail";
                msg.FileCount = 1;
                msg.Files = files;
                // The MapiDialog flag asks the mail client for its compose window; the call runs
                // on this thread until it returns.
                Mapi32.MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, Mapi32.MapiDialog | Mapi32.MapiLogonUi, 0);
            }
            catch(Exception)
            {
            }
            finally
            {
                // DestroyStructure frees the string StructureToPtr allocated for PathName, then
                // the block itself is freed and the temporary file is deleted once the call has
                // returned.
                Marshal.DestroyStructure(files, typeof(Mapi32.MapiFileDesc));
                Marshal.FreeHGlobal(files);
                File.Delete(args.FilePath);
            }
        }

        #region Nested Type: SendMailArgs

        /// <summary>
        /// Bundles the thread argument, since a parameterized thread start takes a single object.
        /// </summary>
        class SendMailArgs
        {
            public string FilePath;
            public IntPtr Handle;
        }

        #endregion
    }
}
