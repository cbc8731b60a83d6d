using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Dialogs;
using Automator.Properties;
using Automator.Utility;

namespace Automator.Controls
{
    /// <summary>
    /// This control will give a region to put a category in, along with a picture.
    /// </summary>
    public class MostRecentCategoryControl : UserControl
    {
        private IContainer components;
        private Panel panelMenu;
        private Button buttonNext;
        private Button buttonPrevious;
        private Label labelDate;
        private Label labelCategory;
        private Panel panelDiagnostic;
        private Timer timerClick;
        private ToolTip toolTip;

        /// <summary>
        /// Gets or sets the most recent dialog.
        /// </summary>
        /// <value>The most recent dialog.</value>
        public MostRecentDialog MostRecentDialog { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public AssetCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        /// <value>The metadata.</value>
        public ConnectorMetadata[] Metadata { get; set; }

        /// <summary>
        /// Gets the index of the metadata.
        /// </summary>
        /// <value>The index of the metadata.</value>
        public int MetadataIndex { get; private set; }

        /// <summary>
        /// Gets or sets the preview.
        /// </summary>
        /// <value>The preview.</value>
        public ConnectorPreview Preview { get; set; }

        /// <summary>
        /// Gets or sets the diagnostic.
        /// </summary>
        /// <value>The diagnostic.</value>
        public ConnectorDiagnostic Diagnostic { get; set; }

        /// <summary>
        /// Occurs when [preview requested].
        /// </summary>
        public event EventHandler PreviewRequested;

        /// <summary>
        /// Occurs when [diagnostic requested].
        /// </summary>
        public event EventHandler DiagnosticRequested;

        /// <summary>
        /// Occurs when [diagnostic dialog requested].
        /// </summary>
        public event EventHandler<ConnectorAssetPair> DiagnosticDialogRequested;

        /// <summary>
        /// Occurs when [asset load requested].
        /// </summary>
        public event EventHandler<ConnectorMetadata> AssetLoadRequested;

        /// <summary>
        /// The mouse click point.
        /// </summary>
        private Point _mouseClickPoint = Point.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="MostRecentCategoryControl"/> class.
        /// </summary>
        public MostRecentCategoryControl()
        {
            InitializeComponent();
            // Panel.DoubleBuffered is protected, so it is set through reflection to stop the panel
            // flickering while the image is redrawn on resize.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, panelDiagnostic, new object[] { true });
            // The delay matches the user's double-click setting, so a second click inside this
            // window counts as a double click and not as two single clicks.
            timerClick.Interval = SystemInformation.DoubleClickTime;
        }

        /// <summary>
        /// Initialize Control
        /// </summary>
        public void InitializeControl()
        {
            UpdateCaption();
            UpdateButtons();
        }

        /// <summary>
        /// Updates the caption.
        /// </summary>
        private void UpdateCaption()
        {
            // MetadataIndex is only meaningful while Metadata is non-empty; with no metadata the
            // caption falls back to the category icon.
            if ((Metadata != null) && (Metadata.Length > 0))
            {
                // Only the first category of the image supplies the icon.
                labelCategory.Image = Metadata[MetadataIndex].Categories[0].ToUserBitmap();
                labelDate.Text = Metadata[MetadataIndex].AcquisitionDate.ToLocalTime().ToShortDateString();
                if (Metadata[MetadataIndex].ToothNumbers.Length > 0)
                {
                    labelDate.Text += " #" + ToothUtility.GetStringForTeeth(Metadata[MetadataIndex].ToothNumbers, false);
                }
            }
            else
            {
                // Category must be set before InitializeControl when Metadata is null or empty.
                labelCategory.Image = Category.ToUserBitmap();
                labelDate.Text = string.Empty;
            }
        }

        /// <summary>
        /// Updates the buttons.
        /// </summary>
        private void UpdateButtons()
        {
            // The Enabled flags are what keep MetadataIndex within 0..Length-1, because the click
            // handlers change the index without checking bounds.
            buttonNext.Enabled = (Metadata != null) && (MetadataIndex < Metadata.Length - 1);
            buttonPrevious.Enabled = (Metadata != null) && (MetadataIndex > 0);
            buttonNext.Image = buttonNext.Enabled ? Resources.Forward : Resources.ForwardDisabled;
            buttonPrevious.Image = buttonPrevious.Enabled ? Resources.Back : Resources.BackDisabled;
        }

        /// <summary>
        /// Handles the Click event of the buttonNext control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            /* Update the count */
            MetadataIndex++;
            // The caption and buttons are refreshed before the new request, so they already show
            // the new index when the handlers of the event run.
            UpdateCaption();
            UpdateButtons();

            /* Clear old preivew and request new one */
            Preview = null;
            Diagnostic = null;
            // Repainting with both images cleared shows the loading text until the requested image
            // arrives.
            panelDiagnostic.Invalidate();
            RequestPreviewOrDiagnostic();
        }

        /// <summary>
        /// Handles the Click event of the buttonPrevious control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            /* Update the count */
            MetadataIndex--;
            UpdateCaption();
            UpdateButtons();

            /* Clear old preivew and request new one */
            Preview = null;
            Diagnostic = null;
            panelDiagnostic.Invalidate();
            RequestPreviewOrDiagnostic();
        }

        /// <summary>
        /// Requests the preview or diagnostic.
        /// </summary>
        private void RequestPreviewOrDiagnostic()
        {
            // Callers only step through a non-empty Metadata array, so MetadataIndex is in range
            // here; calling this with null or empty Metadata would throw.
            var metad = Metadata[MetadataIndex];
            // A preview is requested for viewsets and for assets whose diagnostic is missing or
            // not a bitmap; only a bitmap diagnostic is drawn directly.
            if (metad.IsAssetViewset || !metad.IsDiagnosticAvailable || metad.DiagnosticFormat != DataFormat.Bitmap)
            {
                PreviewRequested?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                DiagnosticRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the Paint event of the panelDiagnostic control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
        private void panelDiagnostic_Paint(object sender, PaintEventArgs e)
        {
            PaintUtility.SetHighQualityPaint(e.Graphics);

            /* If no metad or empty metad, show that there are no images */
            if ((Metadata == null) || (Metadata.Length == 0))
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic, Resources.StringNoImages);
                return;
            }

            /* Otherwise, show the preview or diagnostic (first as diagnostic) */
            if ((Preview == null) && (Diagnostic == null))
            {
                // With no image yet, idle connectors mean the request has finished without a
                // result, so an error is shown; otherwise the request is assumed to still be in
                // progress.
                PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic,
                    MostRecentDialog.ConnectorManager.AreConnectorsIdle
                        ? Resources.StringCouldNotLoadError
                        : Resources.StringLoading);
            }
            else if (Diagnostic != null)
            {
                // Diagnostic takes precedence over Preview whenever both are set.
                if (Diagnostic.DiagnosticImage == null)
                {
                    PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic, Resources.StringCouldNotLoadError);
                    return;
                }
                PaintUtility.DrawBitmapInsideRectangle(e.Graphics, Diagnostic.DiagnosticImage, panelDiagnostic.ClientRectangle, false);
            }
            else if (Preview != null)
            {
                if (Preview.PreviewImage == null)
                {
                    PaintUtility.DrawTextInsideControl(e.Graphics, panelDiagnostic, Resources.StringCouldNotLoadError);
                    return;
                }
                PaintUtility.DrawBitmapInsideRectangle(e.Graphics, Preview.PreviewImage, panelDiagnostic.ClientRectangle, false);
            }
        }

        /// <summary>
        /// Handles the Resize event of the panelDiagnostic control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void panelDiagnostic_Resize(object sender, EventArgs e)
        {
            panelDiagnostic.Invalidate();
        }

        /// <summary>
        /// Handles the MouseClick event of the panelDiagnostic control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void panelDiagnostic_MouseClick(object sender, MouseEventArgs e)
        {
            // With no metadata there is nothing to show or load, so no timer is started and the
            // Tick handler never sees an empty array.
            if ((e.Button != MouseButtons.Left) || (Metadata == null) || (Metadata.Length == 0))
            {
                return;
            }

            /* Start double-click timer */
            _mouseClickPoint = e.Location;
            // The single-click action is deferred for one system double-click interval so that a
            // double click can cancel it in the MouseDoubleClick handler before it fires.
            timerClick.Start();
        }

        /// <summary>
        /// Handles the MouseDoubleClick event of the panelDiagnostic control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void panelDiagnostic_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((e.Button != MouseButtons.Left) || (Metadata == null) || (Metadata.Length == 0))
            {
                return;
            }

            /* Cancel the single-click and request load of this asset */
            timerClick.Stop();
            // Stopping the timer first means the pending single click is dropped, so only the load
            // request is raised.
            AssetLoadRequested?.Invoke(this, Metadata[MetadataIndex]);
        }

        /// <summary>
        /// Handles the Tick event of the timerClick control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void timerClick_Tick(object sender, EventArgs e)
        {
            /* Stop timer if running "long" */
            timerClick.Stop();

            /* If allowed to show diagnostic, then do so */
            var metad = Metadata[MetadataIndex];
            // A single click opens the raw diagnostic only for a viewset or a bitmap diagnostic;
            // anything else falls back to loading the asset, the same as a double click. This test
            // is the opposite of the one in RequestPreviewOrDiagnostic except for viewsets, which
            // request a preview here but still get the diagnostic dialog.
            if (metad.IsAssetViewset || (metad.IsDiagnosticAvailable && (metad.DiagnosticFormat == DataFormat.Bitmap)))
            {
                // Defaults to the viewset (or single asset) itself; it is replaced below only when
                // the click lands inside one of the asset rectangles.
                var caPair = new ConnectorAssetPair(metad.ConnectorGuid, metad.Guid);

                /* Calculate index of item if showing a viewset */
                if (Preview?.AssetRects != null)
                {
                    /* Determine crop of diagnostic area */
                    var ratio = PaintUtility.CalculateZoomToFitRatio(panelDiagnostic.ClientSize, Preview.ViewsetSize);
                    // Offset of the visible window inside the viewset, in viewset units. With a
                    // 400x300 panel, a 1000x600 viewset and a ratio of 2.5, x = (1000 - 1000) / 2
                    // = 0 and y = (600 - 750) / 2 = -75, so the image is letterboxed vertically
                    // and the offset is negative.
                    var x = (Preview.ViewsetSize.Width - panelDiagnostic.ClientSize.Width * ratio) / 2;
                    var y = (Preview.ViewsetSize.Height - panelDiagnostic.ClientSize.Height * ratio) / 2;

                    /* Calculate point in the base coordinate system by mouse position in diagnostic area */
                    var detectionPoint = Point.Round(new PointF(_mouseClickPoint.X * ratio + x, _mouseClickPoint.Y * ratio + y));

                    /* Test the rectangles to see which one matches */
                    for (var i = 0; i < Preview.AssetRects.Length; ++i)
                    {
                        // The first rectangle that contains the point wins. AssetGuids is indexed
                        // in parallel with AssetRects, so both arrays must have the same order and
                        // at least the same length.
                        if (Preview.AssetRects[i].Contains(detectionPoint))
                        {
                            caPair = new ConnectorAssetPair(metad.ConnectorGuid, metad.AssetGuids[i]);
                            break;
                        }
                    }
                }

                /* Show raw diagnostic for this asset */
                DiagnosticDialogRequested?.Invoke(this, caPair);
            }
            else
            {
                AssetLoadRequested?.Invoke(this, metad);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panelMenu = new Panel();
            buttonNext = new Button();
            buttonPrevious = new Button();
            labelDate = new Label();
            labelCategory = new Label();
            panelDiagnostic = new Panel();
            timerClick = new Timer(components);
            toolTip = new ToolTip(components);
            panelMenu.SuspendLayout();
            SuspendLayout();
            // 
            // panelMenu
            // 
            panelMenu.BackColor = Color.FromArgb(44, 44, 44);
            panelMenu.Controls.Add(buttonNext);
            panelMenu.Controls.Add(buttonPrevious);
            panelMenu.Controls.Add(labelDate);
            panelMenu.Controls.Add(labelCategory);
            panelMenu.Dock = DockStyle.Top;
            panelMenu.Location = new Point(0, 0);
            panelMenu.Name = "panelMenu";
            panelMenu.Size = new Size(450, 38);
            panelMenu.TabIndex = 1;
            // 
            // buttonNext
            // 
            buttonNext.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonNext.BackColor = SystemColors.Control;
            buttonNext.ForeColor = SystemColors.ControlText;
            buttonNext.Image = Resources.Forward;
            buttonNext.Location = new Point(421, 6);
            buttonNext.Margin = new Padding(0, 3, 6, 3);
            buttonNext.Name = "buttonNext";
            buttonNext.Size = new Size(23, 23);
            buttonNext.TabIndex = 14;
            toolTip.SetToolTip(buttonNext, "Click to go to the next image");
            buttonNext.UseVisualStyleBackColor = false;
            buttonNext.Click += buttonNext_Click;
            // 
            // buttonPrevious
            // 
            buttonPrevious.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            buttonPrevious.BackColor = SystemColors.Control;
            buttonPrevious.ForeColor = SystemColors.ControlText;
            buttonPrevious.Image = Resources.Back;
            buttonPrevious.Location = new Point(392, 6);
            buttonPrevious.Margin = new Padding(3, 3, 0, 3);
            buttonPrevious.Name = "buttonPrevious";
            buttonPrevious.Size = new Size(23, 23);
            buttonPrevious.TabIndex = 13;
            toolTip.SetToolTip(buttonPrevious, "Click to go to the previous image");
            buttonPrevious.UseVisualStyleBackColor = false;
            buttonPrevious.Click += buttonPrevious_Click;
            // 
            // labelDate
            // 
            labelDate.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            labelDate.AutoEllipsis = true;
            labelDate.ForeColor = Color.White;
            labelDate.Location = new Point(34, 6);
            labelDate.Name = "labelDate";
            labelDate.Size = new Size(352, 23);
            labelDate.TabIndex = 4;
            labelDate.Text = "Date";
            labelDate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCategory
            // 
            labelCategory.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelCategory.ForeColor = Color.White;
            labelCategory.Location = new Point(8, 6);
            labelCategory.Margin = new Padding(0);
            labelCategory.Name = "labelCategory";
            labelCategory.Size = new Size(23, 23);
            labelCategory.TabIndex = 3;
            labelCategory.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelDiagnostic
            // 
            panelDiagnostic.BackColor = Color.FromArgb(44, 44, 44);
            panelDiagnostic.Dock = DockStyle.Fill;
            panelDiagnostic.Location = new Point(0, 38);
            panelDiagnostic.Name = "panelDiagnostic";
            panelDiagnostic.Size = new Size(450, 362);
            panelDiagnostic.TabIndex = 3;
            panelDiagnostic.Paint += panelDiagnostic_Paint;
            panelDiagnostic.MouseClick += panelDiagnostic_MouseClick;
            panelDiagnostic.MouseDoubleClick += panelDiagnostic_MouseDoubleClick;
            panelDiagnostic.Resize += panelDiagnostic_Resize;
            // 
            // timerClick
            // 
            timerClick.Tick += timerClick_Tick;
            // 
            // MostRecentCategoryControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panelDiagnostic);
            Controls.Add(panelMenu);
            Name = "MostRecentCategoryControl";
            Size = new Size(450, 400);
            panelMenu.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
