/*
 * Shows one piece of content at a time inside contentPresenter and lets the user draw markup over
 * it: a still image, a movie loaded through the QuickTime wrapper, or any Windows Forms control.
 * Markup drawn on images and movies lives in videoPanel and is captured in currentThumbnail. That
 * thumbnail is created on the first sketch change or snapshot, and its data is written back from
 * videoPanel and refreshed in thumbnailTray before the shown content changes. Selecting a tray
 * entry reloads its source and sketch. Pen style, color and eraser choices are held in checked
 * drop-down items plus penSize and eraserSize and pushed into videoPanel.CurrentPen. QuickTime is
 * started in the constructor and shut down in Dispose only if that start succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using DradaVia.MedVisor;
using DradaVia.Quicktime;
using DradaVia.GuruG3.Properties;

namespace DradaVia.GuruG3
  {
  /// <summary>
  /// A control for displaying images, video, and arbitrary controls with a mark-up
  /// layer, in addition to a group of thumbnails of annotated screenshots
  /// of recorded content.
  /// </summary>
  [System.ComponentModel.DesignerCategory("Form")]
  public class GuruG3 : System.Windows.Forms.UserControl
  {
      /// <summary>
      /// Width of the drawing pen in pixels; the size items set it to 4, 9 or 18, and the style
      /// handlers read it to pick the matching pencil icon.
      /// </summary>
      private int penSize = 4;
      /// <summary>
      /// Width of the eraser pen in pixels; the eraser size items set it to 5, 10 or 19.
      /// </summary>
      private int eraserSize = 5;
      /// <summary>
      /// True only after every QuickTime start-up call in the constructor returned; DisplayMovie
      /// loads movies only when it is set, and Dispose shuts QuickTime down only when it is set.
      /// </summary>
      private bool qt_initialized = false;
      /// <summary>
      /// Caption given to new thumbnails and snapshots; the display methods replace a null caption
      /// with "", so it is not null after one of them runs.
      /// </summary>
      private string currentCaption = "";
      /// <summary>
      /// One ToolTip shared by the buttons, so the play button's text can be switched between
      /// "Play" and "Pause" by calling SetToolTip again.
      /// </summary>
      private ToolTip tooltip = new ToolTip();
      /// <summary>
      /// Tray entry that holds the markup of the content now shown; null until a sketch change or
      /// snapshot creates one, and thumbnailTray_SelectedChanged sets it to whatever entry is
      /// selected.
      /// </summary>
      private ThumbnailData currentThumbnail;
      /// <summary>
      /// Source of the shown content: the Image passed to DisplayImage, a movie filename string, or
      /// the error image; it is copied into ThumbnailData.Source, and its type decides whether play
      /// and scrub are enabled when a thumbnail is reselected.
      /// </summary>
      private object currentMedia;
      /// <summary>
      /// Font last chosen in the text dialog, offered again the next time the dialog opens.
      /// </summary>
      private Font textToolFont;

      #region Events

      /// <summary>
      /// A delegate type for handling a SnapshotSaved event.
      /// </summary>
      /// <param name="sender">The object that raised the SnapshotSaved event.</param>
      /// <param name="args">An instance of the SaveSnapshotEventArgs class</param>
      public delegate void SaveSnapshotHandler(object sender, SaveSnapshotEventArgs args);

      /// <summary>
      /// Raised when the media is being changed by the user - this is a place where
      /// the session host may be notified in order to update the media pointer (e.g. a stack
      /// of media).
      /// </summary>
      public event EventHandler PreviousClicked;

      /// <summary>
      /// Raised when the media is being changed by the user - this is a place where
      /// the session host may be notified in order to update the media pointer (e.g. a stack
      /// of media).
      /// </summary>
      public event EventHandler NextClicked;

      /// <summary>
      /// Raised when the client should save the shown snapshot (as a ThumbnailData)
      /// </summary>
      public event SaveSnapshotHandler SnapshotSaved;

      /// <summary>
      /// Raised when the SendToHistory button is clicked.  This functionality is deprecated.  
      /// Subscribe to the SnapshotSaved event instead.
      /// </summary>
      public event EventHandler SnapshotButtonClicked;

      #endregion
      //
      //
      //
      #region Construction and release
      /// <summary>
      /// Construction
      /// </summary>
      public GuruG3()
      {
          // Must run first, because every control used below is created in InitializeComponent.
          InitializeComponent();

          // One renderer instance is shared by all three drop-downs so they draw alike.
          eraserSizeDropDown.Renderer = penStyleDropDown.Renderer = penColorDropDown.Renderer = new MedvisorToolStripRenderer(new MedvisorInterfaceColors());

          // The 1x1 rectangle only carries the twelve colors; backgroundPanel_Resize replaces this
          // brush with one sized to the control and computes the real stop positions.
          LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(0, 0, 1, 1), Color.Black, Color.White, LinearGradientMode.Vertical);
          // A ColorBlend of count 12 starts with twelve positions at 0, matching the twelve colors
          // assigned next.
          ColorBlend cb = new ColorBlend(12);
          cb.Colors = new Color[] { Color.FromArgb(-7561286), Color.FromArgb(-7561286),
          		Color.FromArgb(-8547663), Color.FromArgb(-7890249), Color.FromArgb(-6246201),
          		Color.FromArgb(-5260080), Color.FromArgb(-4799788), Color.FromArgb(-5260080),
          		Color.FromArgb(-7167043), Color.FromArgb(-8416078), Color.FromArgb(-8810834),
          		Color.FromArgb(-8810834) };

          // GDI+ requires a blend's first position to be 0 and its last to be 1; the first is
          // already 0, and the interior stops are filled in by backgroundPanel_Resize.
          cb.Positions[11] = 1f;

          lgb.InterpolationColors = cb;
          backgroundPanel.BackBrush = lgb;

          // Fills the color drop-down so its items exist before the drop-down's region is shaped
          // below.
          SetupColorDropDown();

          // The resize handler is called directly so each drop-down gets its rounded clip region
          // now, without waiting for a size change.
          penToolsDropDown_Resize(penStyleDropDown, null);
          penToolsDropDown_Resize(penColorDropDown, null);
          penToolsDropDown_Resize(eraserSizeDropDown, null);

          // Pen settings use a read, modify, assign-back pattern throughout, so that videoPanel
          // receives the changed pen through its CurrentPen setter.
          Pen newpen = videoPanel.CurrentPen;

          newpen.Width = penSize;
          newpen.Color = Color.Blue;
          videoPanel.CurrentPen = newpen;

          // The checked items and sunken pen button match the starting values of penSize (4),
          // eraserSize (5) and blue; markup stays off until some content is displayed.
          smallPenToolStripMenuItem.Checked = true;
          smallEraserToolStripMenuItem.Checked = true;
          penStyleButton.Sunken = true;
          videoPanel.MarkupEnabled = false;

          // Only DllNotFoundException is handled; in that case qt_initialized stays false, and
          // DisplayMovie later shows the error image instead of trying to load.
          if (!DesignMode)
              try
              {
                  //This will initialize the Quicktime for PC library.  Call InitializeQTML() before performing any calls to the library
                  //Pass either null or an Intptr initialized to zero.
                  QuicktimeWrapper.InitializeQTML(new IntPtr(0));

                  // EnterMovies follows InitializeQTML, because the library must be initialized
                  // before any other call.
                  QuicktimeWrapper.EnterMovies();

                  // Registers two access keys with the systemKey flag off; the strings are passed
                  // through as given.
                  RegisterAccessKey("Sorenson Media", "55378008", false);
                  RegisterAccessKey("Sorenson Media", "58008", false);

                  // Set only after all the calls above have returned, so Dispose will not shut
                  // down a library that did not start.
                  qt_initialized = true;
              }
              catch (DllNotFoundException)
              {
                  if (!DesignMode)
                  {
                      MessageBox.Show("ManagedQuicktime.dll not found.  Movie loading will be disabled.",
                          "Dll not found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  }
              }

      }

      /// <summary>
      /// Handles the release of the underlying resources.
      /// </summary>
      /// <param name="disposing">True if Dispose was called directly - false if called from the destructor</param>
      protected override void Dispose(bool disposing)
      {
          // Playback is stopped before QuickTime is shut down below.
          videoPanel.Stop();
          tooltip.RemoveAll();

          if (qt_initialized)
          {
              //if you leave the app, you must call ExitMovies() before TerminateQTML()
              QuicktimeWrapper.ExitMovies();

              QuicktimeWrapper.TerminateQTML();

              // Cleared so a second Dispose call does not call ExitMovies and TerminateQTML again.
              qt_initialized = false;
          }

          if (disposing && (components != null)) components.Dispose();

          base.Dispose(disposing);
      }


      #endregion
      //
      //
      //
      #region Display methods

      /// <summary>
      /// Displays the given image in the mark-up panel.
      /// </summary>
      /// <param name="img">A System.Drawing.Image object to display.</param>
      /// <param name="caption">User-editable caption to go with the image.  This is the default caption for
      /// image display controls, and will override the contents of embedded MetaData classes</param>
      /// <exception cref="System.ArgumentNullException">The img parameter must not be null.</exception>

      public void DisplayImage(Image img, string caption)
      {
          // Checked before any state changes, so a null image leaves the current display
          // untouched.
          if (img == null)
              throw new ArgumentNullException();

          // Brings videoPanel back in case DisplayControl had put another control in its place.
          contentPresenter.ShowControl(videoPanel);

          currentCaption = (caption != null) ? caption : "";

          // Saves the sketch on the outgoing content into its thumbnail and refreshes its tray
          // image; otherwise markup drawn since the last refresh would be lost when the new image
          // loads.
          if (currentThumbnail != null)
          {
              videoPanel.GetThumbData(currentThumbnail);
              thumbnailTray.RefreshThumbnail(currentThumbnail);
          }

          // Clears the tray selection so no entry is shown as belonging to the new image.
          thumbnailTray.ResetSelected();

          // videoPanel receives a flattened, resized copy, while currentMedia keeps the caller's
          // original image as the source for thumbnails.
          Image i = Utility.FlattenAndResizeImage(img);

          // A still image has no timeline, so the scrub bar is zeroed and play and scrubbing are
          // disabled.
          scrubBar.Value = 0;
          scrubBar.Enabled = false;
          playButton.Enabled = false;

          videoPanel.LoadImage(i);

          currentMedia = img;

          snapshotButton.Enabled = true;

          textToolButton.Enabled = true;
          contentPresenter.Invalidate();

          penStyleButton.Enabled = true;
          penColorButton.Enabled = true;
          eraserButton.Enabled = true;
          videoPanel.MarkupEnabled = true;
      }

      /// <summary>
      /// Displays a video from the given file.
      /// </summary>
      /// <param name="filename">The full path to the video to display.</param>
      /// <param name="caption">User-editable caption to go with the movie.  This is the default caption for<br />
      /// image and video display controls, and will override the contents of embedded MetaData classes</param>

      public void DisplayMovie(string filename, string caption)
      {
          // Same outgoing-content steps as DisplayImage: show videoPanel, set the caption, save
          // the old sketch and clear the selection.
          contentPresenter.ShowControl(videoPanel);

          currentCaption = (caption != null) ? caption : "";

          if (currentThumbnail != null)
          {
              videoPanel.GetThumbData(currentThumbnail);
              thumbnailTray.RefreshThumbnail(currentThumbnail);
          }

          thumbnailTray.ResetSelected();

          contentPresenter.Invalidate();

          // Movies are only tried when QuickTime started; otherwise the else branch shows the
          // error image.
          if (qt_initialized)
          {
              scrubBar.Value = 0;
              // On a successful load, scrubbing, play, markup and snapshots are enabled, and
              // sketching is started on the first frame.
              if (videoPanel.LoadMovie(filename))
              {
                  scrubBar.Enabled = true;
                  videoPanel.StartSketching();
                  playButton.Enabled = true;
                  currentMedia = filename;
                  videoPanel.MarkupEnabled = true;
                  snapshotButton.Enabled = true;
                  // The text tool is enabled only while videoPanel is visible.
                  textToolButton.Enabled = videoPanel.Visible;
              }
              else
              {
                  // Failure path: DisplayImage shows the error image but also turns markup and the
                  // text tool on, so the lines after it turn them off again.
                  scrubBar.Enabled = false;
                  currentMedia = Properties.Resources.error;
                  DisplayImage(Properties.Resources.error, currentCaption);
                  videoPanel.MarkupEnabled = false;
                  textToolButton.Enabled = false;
                  Label l = new Label();
                  l.ForeColor = Color.White;
                  l.Text = "Could not load file: " + filename;
                  l.AutoSize = true;
                  l.BackColor = Color.Transparent;
                  // Index 0 is the control that ShowControl placed; clearing and re-adding it
                  // after the label puts the label at the front of the z-order, so the message
                  // shows over the image.
                  Control c = contentPresenter.Controls[0];
                  contentPresenter.Controls.Clear();
                  contentPresenter.Controls.AddRange( new Control[] { l, c} );
              }
          }
          else
          {
              // Same error display as a failed load, with a message saying QuickTime is not
              // available.
              currentMedia = Properties.Resources.error;
              DisplayImage(Properties.Resources.error, currentCaption);
              videoPanel.MarkupEnabled = false;
              Label l = new Label();
              l.ForeColor = Color.White;
              l.Text = "Quicktime not initialized";
              l.AutoSize = true;
              l.BackColor = Color.Transparent;
              Control c = contentPresenter.Controls[0];
              contentPresenter.Controls.Clear();
              contentPresenter.Controls.AddRange(new Control[] { l, c });
          }

          // The pen, color and eraser buttons are enabled on every path through this method.
          penStyleButton.Enabled = true;
          penColorButton.Enabled = true;
          eraserButton.Enabled = true;

          contentPresenter.Invalidate();
      }

      /// <summary>
      /// Displays an arbitrary control
      /// </summary>
      /// <param name="ctrl">Control object to display</param>
      /// <param name="caption">User-editable caption to go with the control.  This is the default caption for
      /// controls controls, and will override the contents of embedded MetaData classes</param>
      /// <remarks>The control is scaled to fit the display area.</remarks>

      public void DisplayControl(System.Windows.Forms.Control ctrl, string caption)
      {
          // Passing false with a zero aspect asks for plain fit-to-area scaling; the aspect value
          // is ignored on that path.
          DisplayControl(ctrl, caption, false, 0);
      }

      /// <summary>
      /// Displays an arbitrary control, with a specified aspect ratio
      /// </summary>
      /// <param name="ctrl">Control object to display</param>
      /// <param name="caption">User-editable caption to go with the control.  This is the default caption for
      /// controls controls, and will override the contents of embedded MetaData classes</param>
      /// <param name="aspect">Aspect ratio of control display - used when displaying a control with a 
      /// non-equal aspect ratio</param>
      /// <remarks>The control is scaled to fit the display area while keeping the given aspect ratio.</remarks>

      public void DisplayControl(System.Windows.Forms.Control ctrl, string caption, float aspect)
      {
          // Rejects zero, infinite and NaN ratios, which cannot be used to size the control;
          // negative values are not checked here.
          if (aspect == 0 || float.IsInfinity(aspect) || float.IsNaN(aspect))
              throw new ArgumentOutOfRangeException("Aspect ratio out of range");

          DisplayControl(ctrl, caption, true, aspect);
      }

      /// <summary>
      /// Shared body of both public overloads; maintain_aspect selects which ShowControl overload
      /// sizes the control.
      /// </summary>
      private void DisplayControl(System.Windows.Forms.Control c, string caption, bool maintain_aspect, float aspect)
      {
          // Stops any playing movie before it is replaced by the control.
          videoPanel.Stop();

          if (maintain_aspect)
              contentPresenter.ShowControl(c, aspect);
          else
              contentPresenter.ShowControl(c);

          currentCaption = (caption != null) ? caption : "";

          // Markup, timeline, text, undo and redo are all disabled because nothing is drawn over
          // an arbitrary control; a snapshot is allowed whenever a control is given, because
          // snapshotButton_Click converts it into an image.
          scrubBar.Enabled = false;
          scrubBar.Value = 0;
          playButton.Enabled = false;
          penStyleButton.Enabled = false;
          penColorButton.Enabled = false;
          eraserButton.Enabled = false;
          textToolButton.Enabled = false;
          snapshotButton.Enabled = (c != null);
          undoButton.Enabled = false;
          redoButton.Enabled = false;

          // The sketch is saved into the outgoing thumbnail here, after the control is already
          // shown.
          if (currentThumbnail != null)
          {
              videoPanel.GetThumbData(currentThumbnail);
              thumbnailTray.RefreshThumbnail(currentThumbnail);
          }

          thumbnailTray.ResetSelected();
      }

      #endregion
      //
      //
      //
      #region Safe accessor methods

      /// <summary>Gets or sets a flag noting whether the previous button is enabled</summary>
      public bool PreviousEnabled { get { return prevButton.Enabled; } set { prevButton.Enabled = value; } }
      /// <summary>Gets or sets a flag noting if the next button is suitable for use and visible</summary>
      public bool NextEnabled { get { return nextButton.Enabled; } set { nextButton.Enabled = value; } }
      /// <summary>Gets or sets a flag noting if the send-to-history button is suitable for use and visible</summary>
      public bool SnapshotEnabled { get { return snapshotButton.Enabled; } set { snapshotButton.Enabled = value; } }

      /// <summary>
      /// Returnes an array of the thumbnail records in the playsheet
      /// </summary>
      /// <returns>The thumbnail records, or null if the tray is empty</returns>
      public ThumbnailRecord[] GetAllThumbnails()
      {
          // Builds one record per tray entry from its preview image and caption, keeping tray
          // order.
          ThumbnailData[] td = thumbnailTray.Thumbnails;

          // An empty tray yields null rather than an empty array, so callers must check for null.
          if (td.Length == 0)
              return null;
          else
          {
              ThumbnailRecord[] tr = new ThumbnailRecord[td.Length];

              for (int i = 0; i < td.Length; i++)
                  tr[i] = new ThumbnailRecord(td[i].PreviewImage, td[i].Caption);

              return tr;
          }
      }

      #endregion
      //
      //
      //
      #region Form stuff

      /// <summary>
      /// Sets up the tooltips of the media buttons.
      /// </summary>
      /// <param name="e"></param>
      protected override void OnLoad(EventArgs e)
      {
          // Tooltips are set at load time; the play button's text is switched later by the
          // playback handlers.
          base.OnLoad(e);

          tooltip.SetToolTip(prevButton, "Previous");
          tooltip.SetToolTip(playButton, "Play");
          tooltip.SetToolTip(nextButton, "Next");
          tooltip.SetToolTip(penStyleButton, "Notations");
          tooltip.SetToolTip(snapshotButton, "Take Snapshot");
      }

    /// <summary>
    /// Rebuilds the background gradient brush to fit the new height of the panel.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

      private void backgroundPanel_Resize(object sender, EventArgs e)
      {
          // Skipped while the panel has no area, for example while the form is minimized.
          if (backgroundPanel.Width == 0 || backgroundPanel.Height == 0)
              return;

          if (backgroundPanel.BackBrush != null)
          {
              // The stops are laid out in pixels measured up from the bottom of the control, so
              // the patterned band keeps its size as the height changes; minHeight keeps the
              // offset eO at 30 or more, so every stop stays above 0 and in increasing order.
              float baseHeight = 233.6206f;
              float minHeight = 263.6206f;

              float h = this.Height;

              if (h < minHeight)
                  h = minHeight;

              float[] positions = new float[12];
              float[] basePositions = { 0.0f, 0.3876f, 0.4577f, 0.5748f, 0.6304f, 0.6902f, 0.7127f, 0.8288f, 0.9287f, 1.0f };

              // Worked example with Height 701: eO = 701 - 233.6206 = 467.3794. Stop 1 = 467.38 /
              // 701 = 0.667 and stop 10 = (167.295 + 467.38) / 701 = 0.905. The colors therefore
              // vary over a 167.295-pixel band ending 66.33 pixels above the bottom, with solid
              // color above and below it.
              float eO = h - baseHeight;
              positions[0] = 0.0f;
              positions[11] = 1.0f;

              // basePositions has ten entries, so interior stops 1 to 10 use entries 0 to 9, and
              // stops 0 and 11 stay fixed at 0 and 1.
              for (int i = 1; i < 11; i++)
                  positions[i] = (basePositions[i - 1] * (167.29500f) + eO) / h;

              // Reuses the twelve colors from the current brush and only replaces their positions.
              ColorBlend cb = ((LinearGradientBrush)backgroundPanel.BackBrush).InterpolationColors;
              cb.Positions = positions;

              // When the control is shorter than minHeight, the rectangle starts above the top so
              // its bottom still meets the bottom edge; for example, Height 200 gives h = 263.62
              // and a top of -63.62.
              LinearGradientBrush lgb = new LinearGradientBrush(new RectangleF(0, this.Height - h, 1.0f, h), Color.Black, Color.White, LinearGradientMode.Vertical);
              lgb.InterpolationColors = cb;

              backgroundPanel.BackBrush = lgb;
          }
      }

      #endregion
      //
      //
      //
      #region Quicktime and COM helpers

      private void RegisterAccessKey(string keytype, string keydata, bool systemKey)
      {
          // The ASCII bytes are pinned so their address stays fixed while PtrToHand copies them
          // into a QuickTime handle; the handle is disposed after registration, and then the pin
          // is released.
          IntPtr keyHandle = IntPtr.Zero;
          ASCIIEncoding encoding = new ASCIIEncoding();
          byte[] keyBytes = encoding.GetBytes(keydata);
          GCHandle pinned = GCHandle.Alloc(keyBytes, GCHandleType.Pinned);

          QuicktimeWrapper.PtrToHand(pinned.AddrOfPinnedObject(), ref keyHandle, keyBytes.Length);

          // The systemKey argument maps to flag 1, otherwise 0.
          int flags = systemKey ? 1 : 0;
          QuicktimeWrapper.QTRegisterAccessKey(keytype, flags, keyHandle);
          QuicktimeWrapper.DisposeHandle(keyHandle);

          pinned.Free();
      }

      #endregion
      //
      //
      //
      #region Pen/Colors Design

      /// <summary>
      /// Fills the pen color drop-down with a table of solid and translucent colors.
      /// </summary>
      private void SetupColorDropDown()
      {
          // The colors and images arrays are index-aligned: six solid colors, then the same six at
          // alpha 128, each with its own icon.
          Color[] colors = new Color[12] {
          Color.White, Color.Black, Color.Red, Color.Yellow, Color.Green, Color.Blue,
          Color.FromArgb(128, Color.White), Color.FromArgb(128, Color.Black), Color.FromArgb(128, Color.Red),
          Color.FromArgb(128, Color.Yellow), Color.FromArgb(128, Color.Green), Color.FromArgb(128, Color.Blue)};

          Image[] images = new Image[12] {Resources.white_pen, Resources.black_pen, Resources.red_pen,
          Resources.yellow_pen, Resources.green_pen, Resources.blue_pen, Resources.whiteH, Resources.blackH,
          Resources.redH, Resources.yellowH, Resources.greenH, Resources.blueH };

          penColorDropDown.LayoutStyle = ToolStripLayoutStyle.Table;
          TableLayoutSettings layout = (penColorDropDown.LayoutSettings as TableLayoutSettings);

          // Despite its name, this is the number of rows: 12 / 2 gives six rows in two columns.
          int cols_per_row = colors.Length / 2;
          layout.ColumnCount = 2;
          layout.RowCount = cols_per_row;

          for (int i = 0; i < colors.Length; i++)
          {
              ToolStripButton mi = new ToolStripButton();
              mi.ImageScaling = ToolStripItemImageScaling.None;
              mi.DisplayStyle = ToolStripItemDisplayStyle.Image;
              mi.Image = images[i];
              // The Tag carries the Color that penToolStripMenuItem_Click reads back when the item
              // is clicked.
              mi.Tag = colors[i];
              mi.Click += new EventHandler(penToolStripMenuItem_Click);
              mi.Padding = new Padding(5, 8, 6, 8);
              // Items fill column by column, so solid colors land in column 0 and translucent ones
              // in column 1; for example i = 8 gives row 2, column 1, beside solid red at row 2,
              // column 0.
              int row = i % cols_per_row;
              int col = i / cols_per_row;
              // A one-pixel top margin below the first row and a left margin after the first
              // column leave room for the separator lines drawn by penToolsDropDown_Paint.
              Padding borders = new Padding(0);
              if (row != 0) borders.Top = 1;
              if (col != 0) borders.Left = 1;

              mi.Margin = borders;

              // Blue is checked to match the pen color set in the constructor; translucent blue
              // has a different alpha, so it does not compare equal.
              if (colors[i] == Color.Blue)
                  mi.Checked = true;

              penColorDropDown.Items.Add(mi);
              layout.SetCellPosition(mi, new TableLayoutPanelCellPosition(col, row));
          }
      }


      #endregion
      //
      //
      //
      #region Media control events

      private void prevButton_Click(object sender, EventArgs e)
      {
          // Only notifies the host; moving to other content is left to the subscriber.
          if (PreviousClicked != null)
              PreviousClicked.Invoke(this, new EventArgs());
      }

      private void nextButton_Click(object sender, EventArgs e)
      {
          if (NextClicked != null)
              NextClicked.Invoke(this, new EventArgs());
      }

      /// <summary>
      /// Toggles between play and pause according to videoPanel.IsPlaying.
      /// </summary>
      private void playButton_Click(object sender, EventArgs e)
      {
          if (!videoPanel.IsPlaying)
          {
              // Before playback leaves the current frame, its sketch is saved into the thumbnail
              // and the tray selection is cleared.
              if (currentThumbnail != null)
              {
                  videoPanel.GetThumbData(currentThumbnail);
                  thumbnailTray.RefreshThumbnail(currentThumbnail);
              }

              videoPanel.Play();
              thumbnailTray.ResetSelected();
          }
          else
          {
              videoPanel.Pause();
          }
      }

      /// <summary>
      /// While playing, the text tool and snapshots are disabled; videoPanel_Paused turns them back
      /// on.
      /// </summary>
      private void videoPanel_PlaybackStarted(object sender, EventArgs e)
      {
          playButton.Image = Properties.Resources.pause;
          tooltip.SetToolTip(playButton, "Pause");
          textToolButton.Enabled = false;
          snapshotButton.Enabled = false;
      }

      /// <summary>
      /// Also wired to videoPanel.Stopped, so stopping restores the play icon and tools in the same
      /// way as pausing.
      /// </summary>
      private void videoPanel_Paused(object sender, EventArgs e)
      {
          playButton.Image = Properties.Resources.play;
          tooltip.SetToolTip(playButton, "Play");
          textToolButton.Enabled = videoPanel.Visible;
          snapshotButton.Enabled = true;
      }

      private void videoPanel_PositionChanged(object sender, EventArgs e)
      {
          // A zero duration, for example when no movie is loaded, would divide by zero below, so
          // the bar is simply zeroed.
          long dur = videoPanel.Duration;
          if (dur == 0)
          {
              scrubBar.Value = 0;
              return;
          }

          // Maps the movie position onto the scrub bar range, rounding to the nearest tick; with
          // Maximum 1000, Duration 600 and Position 150 the result is 150 * 1.6667 + 0.5 = 250.5,
          // which truncates to 250.
          scrubBar.Value = (int)(videoPanel.Position * ((float)scrubBar.Maximum / dur) + 0.5f);
      }

      private void videoPanel_SketchChanged(object sender, EventArgs e)
      {
          // The first change on the shown content creates its thumbnail from the current preview,
          // position, source and caption, and adds it to the tray; later changes only refresh the
          // tray image.
          if (currentThumbnail == null)
          {
              currentThumbnail = new ThumbnailData();
              videoPanel.GetThumbPreview(currentThumbnail);
              currentThumbnail.TimeStamp = videoPanel.Position;
              currentThumbnail.Source = currentMedia;
              currentThumbnail.DisplayName = currentCaption;
              currentThumbnail.Caption = currentCaption;
              thumbnailTray.AddThumbnail(currentThumbnail, true);
          }
          else
          {
              thumbnailTray.RefreshThumbnail(currentThumbnail);
          }

          // The undo and redo buttons mirror videoPanel's history after each sketch change.
          undoButton.Enabled = videoPanel.CanUndo;
          redoButton.Enabled = videoPanel.CanRedo;
      }

      private void undoButton_Click(object sender, EventArgs e)
      {
          videoPanel.Undo();
          if (currentThumbnail != null)
              thumbnailTray.RefreshThumbnail(currentThumbnail);

          undoButton.Enabled = videoPanel.CanUndo;
          // After an undo, a redo step exists, so redo is enabled without asking videoPanel.
          redoButton.Enabled = true;
      }

      private void redoButton_Click(object sender, EventArgs e)
      {
          videoPanel.Redo();
          if (currentThumbnail != null)
              thumbnailTray.RefreshThumbnail(currentThumbnail);

          redoButton.Enabled = videoPanel.CanRedo;
          undoButton.Enabled = videoPanel.CanUndo;
      }

      private void scrubBar_MouseDown(object sender, MouseEventArgs e)
      {
          // A left press pauses playback so the drag does not compete with the running movie.
          if (e.Button == MouseButtons.Left && videoPanel.IsPlaying)
          {
              videoPanel.Pause();
          }
      }

      private void scrubBar_Scroll(object sender, ScrollEventArgs e)
      {
          // EndScroll resumes sketching at the final frame; every other scroll event saves the
          // sketch, stops sketching and seeks.
          if (e.Type == ScrollEventType.EndScroll)
              videoPanel.StartSketching();
          else
          {
              if (currentThumbnail != null)
              {
                  videoPanel.GetThumbData(currentThumbnail);
                  thumbnailTray.RefreshThumbnail(currentThumbnail);
              }

              thumbnailTray.ResetSelected();
              videoPanel.StopSketching();

              // Inverse of the mapping in videoPanel_PositionChanged: with Maximum 1000 and
              // Duration 600 the factor is 1.6667, so NewValue 250 seeks to (long)(150 + 0.5) =
              // 150.
              float factor = (float)scrubBar.Maximum / videoPanel.Duration;

              long newPos = (long)(e.NewValue / factor + 0.5f);

              videoPanel.Position = newPos;
          }

          // The play icon is restored because scrubbing leaves the movie paused.
          playButton.Image = Properties.Resources.play;
          tooltip.SetToolTip(playButton, "Play");
      }

      #endregion
      //
      //
      //
      #region Pen events

      private void penColorButton_Click(object sender, EventArgs e)
      {
          // The drop-down opens upward from the button's corner, so it sits above the control
          // strip at the bottom.
          penColorDropDown.Show(penColorButton, new Point(0, 0),
          ToolStripDropDownDirection.AboveRight);
      }

      private void penColorButton_Paint(object sender, PaintEventArgs e)
      {
          Image buttonArrow = Properties.Resources.color_button_arrow;
          // Centers the arrow inside a one-pixel border; for a 59-pixel-wide button and a
          // 9-pixel-wide arrow, the left margin is 1 + (59 - 2 - 9) / 2 = 25.
          int left_margin = 1 + (penColorButton.Width - 2 - buttonArrow.Width) / 2;
          int top_margin = 1 + (penColorButton.Height - 2 - buttonArrow.Height) / 2;

          e.Graphics.DrawImageUnscaled(buttonArrow, left_margin, top_margin);
      }

      /// <summary>
      /// Shared Resize handler for all three drop-downs; it clips each one to a rounded rectangle
      /// of its current client area.
      /// </summary>
      private void penToolsDropDown_Resize(object sender, EventArgs e)
      {
          ToolStripDropDown tsdd = sender as ToolStripDropDown;

          GraphicsPath gp = new GraphicsPath();

          Utility.AddRoundedRect(gp, tsdd.ClientRectangle, 5f, 0f);

          // The region is rebuilt on every resize so the rounded shape follows the new size.
          tsdd.Region = new Region(gp);
      }

      /// <summary>
      /// Shared Paint handler that draws separator lines between the items of all three drop-downs.
      /// </summary>
      private void penToolsDropDown_Paint(object sender, PaintEventArgs e)
      {
          ToolStripDropDown tsdd = (ToolStripDropDown) sender;
          int width = tsdd.Width;
          int y = tsdd.Padding.Top;
          int bound = tsdd.Items.Count;
          Pen p = MedVisorGraphics.BorderPen;

          // For the table-layout color drop-down, lines are drawn between rows (RowCount of them)
          // rather than between items, plus one vertical line after the first column.
          if (tsdd.LayoutStyle == ToolStripLayoutStyle.Table)
          {
              bound = ((TableLayoutSettings)penColorDropDown.LayoutSettings).RowCount;

              int x = tsdd.Padding.Left + tsdd.Items[0].Width + tsdd.Items[0].Margin.Horizontal;

              e.Graphics.DrawLine(p, x, 0, x, tsdd.Height);
          }

          if (tsdd.Items.Count > 0)
          {
              // Each line is drawn below the previous row, so the loop starts after item 0 and
              // draws one line fewer than bound.
              y += tsdd.Items[0].Height + tsdd.Items[0].Margin.Vertical;

              for (int i = 1; i < bound; i++)
              {
                  e.Graphics.DrawLine(p, 0, y, width, y);
                  // In the style drop-down, the line drawn at i == 3 falls between the arrow item
                  // (index 2) and the small pen (index 3), and is doubled to separate shape styles
                  // from sizes.
                  if (i == 3 && sender == penStyleDropDown)
                      e.Graphics.DrawLine(p, 0, y + 1, width, y + 1);

                  y += tsdd.Items[i].Height + tsdd.Items[i].Margin.Vertical;
              }
          }
      }

      #region Tool Buttons
      /// <summary>
      /// Leaves eraser mode and rebuilds the pen from the checked style item: arrow gives Line mode
      /// with an arrow start cap; otherwise caps are round and cross, circle or free-hand is used,
      /// checked in that order.
      /// </summary>
      private void EnablePen()
      {
          eraserButton.Sunken = false;
          penStyleButton.Sunken = true;
          videoPanel.Erasing = false;

          Pen newPen = videoPanel.CurrentPen;

          if (arrowPenToolStripMenuItem.Checked)
          {
              newPen.StartCap = LineCap.ArrowAnchor;
              newPen.EndCap = LineCap.Square;
              videoPanel.Mode = MarkupVideo.DrawingMode.Line;
          }
          else
          {
              newPen.StartCap = LineCap.Round;
              newPen.EndCap = LineCap.Round;
              if (crossToolStripMenuItem.Checked)
                  videoPanel.Mode = MarkupVideo.DrawingMode.Cross;
              else if (circleToolStripMenuItem.Checked)
                  videoPanel.Mode = MarkupVideo.DrawingMode.Circle;
              else
                  videoPanel.Mode = MarkupVideo.DrawingMode.FreeHand;
          }

          // The width is reset to penSize because eraser mode may have set the pen to eraserSize.
          newPen.Width = penSize;

          videoPanel.CurrentPen = newPen;
      }

      private void penToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Picking a color also leaves eraser mode, so the choice takes effect straight away.
          EnablePen();
          Pen p = videoPanel.CurrentPen;

          ToolStripButton mi = (ToolStripButton)sender;
          p.Color = (Color)mi.Tag;

          // Each item is cast to ToolStripButton, which holds because SetupColorDropDown adds only
          // buttons; only the clicked item stays checked.
          foreach (ToolStripButton msmi in penColorDropDown.Items)
              msmi.Checked = false;

          mi.Checked = true;

          videoPanel.CurrentPen = p;
          // The color button shows the clicked item's icon as the current color.
          this.penColorButton.Image = ((ToolStripButton)sender).Image;
      }

      private void penStyleButton_Click(object sender, EventArgs e)
      {
          // While erasing, a click on the pen button only switches back to the pen; the style menu
          // opens on the next click.
          if (videoPanel.Erasing)
          {
              EnablePen();
              return;
          }

          penStyleDropDown.Show(penStyleButton, new Point(0, 0),
          ToolStripDropDownDirection.AboveRight);
      }

      private void eraserButton_Click(object sender, EventArgs e)
      {
          // The first click switches to erasing with free-hand mode, round caps and eraserSize
          // width; a click while already erasing opens the size menu instead.
          if (!videoPanel.Erasing)
          {
              penStyleButton.Sunken = false;
              eraserButton.Sunken = true;
              videoPanel.Mode = MarkupVideo.DrawingMode.FreeHand;
              videoPanel.Erasing = true;

              Pen p = videoPanel.CurrentPen;

              p.StartCap = LineCap.Round;
              p.EndCap = LineCap.Round;
              p.Width = eraserSize;
              videoPanel.CurrentPen = p;
          }
          else
          {
              eraserSizeDropDown.Show(eraserButton, new Point(0, 0),
              ToolStripDropDownDirection.AboveRight);
          }

      }

      private void eraserButton_DoubleClick(object sender, EventArgs e)
      {
          // Hides the size menu that the second click of the double click may have opened, then
          // clears the sketch and returns to the pen.
          eraserSizeDropDown.Hide();
          videoPanel.ClearSketch(true);

          EnablePen();
      }

      /// <summary>
      /// Sets the pen width at once; the icon changes only when no shape style is checked, because
      /// shape styles show their own icon.
      /// </summary>
      private void largePenToolStripMenuItem_Click(object sender, EventArgs e)
      {
          penSize = 18;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = penSize;
          videoPanel.CurrentPen = newPen;
          largePenToolStripMenuItem.Checked = true;
          mediumPenToolStripMenuItem.Checked = false;
          smallPenToolStripMenuItem.Checked = false;

          if (!arrowPenToolStripMenuItem.Checked && !crossToolStripMenuItem.Checked && !circleToolStripMenuItem.Checked)
              this.penStyleButton.Image = Resources.pencil_large;
      }

      private void mediumPenToolStripMenuItem_Click(object sender, EventArgs e)
      {
          penSize = 9;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = penSize;
          videoPanel.CurrentPen = newPen;
          largePenToolStripMenuItem.Checked = false;
          mediumPenToolStripMenuItem.Checked = true;
          smallPenToolStripMenuItem.Checked = false;

          if (!arrowPenToolStripMenuItem.Checked && !crossToolStripMenuItem.Checked && !circleToolStripMenuItem.Checked)
              this.penStyleButton.Image = Resources.pencil_medium;
      }

      private void smallPenToolStripMenuItem_Click(object sender, EventArgs e)
      {
          penSize = 4;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = penSize;
          videoPanel.CurrentPen = newPen;
          largePenToolStripMenuItem.Checked = false;
          mediumPenToolStripMenuItem.Checked = false;
          smallPenToolStripMenuItem.Checked = true;

          if (!arrowPenToolStripMenuItem.Checked && !crossToolStripMenuItem.Checked && !circleToolStripMenuItem.Checked)
              this.penStyleButton.Image = Resources.pencil_small;
      }

      /// <summary>
      /// Sets the eraser width at once and shows the matching eraser icon.
      /// </summary>
      private void largeEraserToolStripMenuItem_Click(object sender, EventArgs e)
      {
          largeEraserToolStripMenuItem.Checked = true;
          mediumEraserToolStripMenuItem.Checked = false;
          smallEraserToolStripMenuItem.Checked = false;
          eraserSize = 19;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = eraserSize;
          videoPanel.CurrentPen = newPen;
          this.eraserButton.Image = Resources.eraser_large;
      }

      private void mediumEraserToolStripMenuItem_Click(object sender, EventArgs e)
      {
          largeEraserToolStripMenuItem.Checked = false;
          mediumEraserToolStripMenuItem.Checked = true;
          smallEraserToolStripMenuItem.Checked = false;
          eraserSize = 10;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = eraserSize;
          videoPanel.CurrentPen = newPen;
          this.eraserButton.Image = Resources.eraser_medium;
      }

      private void smallEraserToolStripMenuItem_Click(object sender, EventArgs e)
      {
          largeEraserToolStripMenuItem.Checked = false;
          mediumEraserToolStripMenuItem.Checked = false;
          smallEraserToolStripMenuItem.Checked = true;
          eraserSize = 5;
          Pen newPen = videoPanel.CurrentPen;
          newPen.Width = eraserSize;
          videoPanel.CurrentPen = newPen;
          this.eraserButton.Image = Resources.eraser_small;
      }

      private void arrowPenToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Toggles the arrow style; checking it unchecks cross and circle, so at most one shape
          // style is checked at a time.
          arrowPenToolStripMenuItem.Checked = !arrowPenToolStripMenuItem.Checked;

          if(arrowPenToolStripMenuItem.Checked == true)
          {
              crossToolStripMenuItem.Checked = false;
              circleToolStripMenuItem.Checked = false;
          }

          // When unchecked, the icon falls back to the pencil that matches penSize, with any value
          // other than 9 or 18 treated as small.
          if (arrowPenToolStripMenuItem.Checked)
              this.penStyleButton.Image = Resources.pen_arrow;
          else if (penSize == 9)
              this.penStyleButton.Image = Resources.pencil_medium;
          else if (penSize == 18)
              this.penStyleButton.Image = Resources.pencil_large;
          else
              this.penStyleButton.Image = Resources.pencil_small;

          EnablePen();
      }

      private void circleToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Same toggle as the arrow item: checking circle clears the other two styles, and
          // unchecking restores the pencil icon.
          circleToolStripMenuItem.Checked = !circleToolStripMenuItem.Checked;

          if(circleToolStripMenuItem.Checked == false)
          {
              if (penSize == 9)
                  this.penStyleButton.Image = Resources.pencil_medium;
              else if (penSize == 18)
                  this.penStyleButton.Image = Resources.pencil_large;
              else
                  this.penStyleButton.Image = Resources.pencil_small;
          }
          else
          {
              arrowPenToolStripMenuItem.Checked = false;
              crossToolStripMenuItem.Checked = false;
              this.penStyleButton.Image = Resources.pencil_o;
          }

          EnablePen();
      }

      private void crossToolStripMenuItem_Click(object sender, EventArgs e)
      {
          // Same toggle for the cross style; EnablePen then applies the resulting mode.
          crossToolStripMenuItem.Checked = !crossToolStripMenuItem.Checked;

          if (crossToolStripMenuItem.Checked == false)
          {
              if (penSize == 9)
                  this.penStyleButton.Image = Resources.pencil_medium;
              else if (penSize == 18)
                  this.penStyleButton.Image = Resources.pencil_large;
              else
                  this.penStyleButton.Image = Resources.pencil_small;
          }
          else
          {
              arrowPenToolStripMenuItem.Checked = false;
              circleToolStripMenuItem.Checked = false;
              this.penStyleButton.Image = Resources.pencil_x;
          }

          EnablePen();
      }
      #endregion
      #endregion
      //
      //
      //
      #region Thumbnail tray events

      private void thumbnailTray_SelectedChanged(object sender, EventArgs e)
      {
          ThumbnailData td = thumbnailTray.SelectedItem;

          // Acts only when a different entry is chosen; reselecting the current thumbnail changes
          // nothing.
          if (td != null && td != currentThumbnail)
          {
              contentPresenter.ShowControl(videoPanel);

              // Saves the outgoing sketch before videoPanel is reloaded from the selected entry.
              if (currentThumbnail != null)
              {
                  videoPanel.GetThumbData(currentThumbnail);
                  thumbnailTray.RefreshThumbnail(currentThumbnail);
              }

              currentMedia = td.Source;
              currentCaption = td.Caption;

              textToolButton.Enabled = true;
              videoPanel.MarkupEnabled = true;

              videoPanel.LoadFromThumbnail(td);

              // Any source that is not null and not an Image, such as a movie filename, gets play
              // and scrubbing; image sources have them disabled.
              if (currentMedia != null && !(currentMedia is Image))
              {
                  playButton.Enabled = true;
                  scrubBar.Enabled = true;
              }
              else
              {
                  playButton.Enabled = false;
                  scrubBar.Enabled = false;
                  scrubBar.Value = 0;
              }

              playButton.Image = Properties.Resources.play;
              tooltip.SetToolTip(playButton, "Play");

              undoButton.Enabled = videoPanel.CanUndo;
              redoButton.Enabled = videoPanel.CanRedo;
              penStyleButton.Enabled = true;
              penColorButton.Enabled = true;
              eraserButton.Enabled = true;
              contentPresenter.Invalidate();
          }
          else if (td == null)
          {
              // With nothing selected there is no sketch history to step through.
              undoButton.Enabled = false;
              redoButton.Enabled = false;
          }

          // Set in every case, including null, so the next sketch change on new content creates a
          // fresh thumbnail.
          currentThumbnail = td;
      }

      private void thumbnailTray_ThumbnailDeleted(object sender, ThumbnailData td)
      {
          // Deleting the thumbnail being edited also clears its markup from videoPanel.
          if ((td == currentThumbnail))
              videoPanel.ClearSketch(false);
      }

      #endregion
      //
      //
      //
      #region Incoming SnapshottedChild

      private void thumbnailTray_SnapshotSaved(object sender, SaveSnapshotEventArgs args)
      {
          // Forwards the tray's snapshot to the host with this control as sender, and only when
          // there are subscribers.
          if (this.SnapshotSaved != null)
          {
              // The image is replaced by a clone, so the host receives an Image object separate
              // from the tray's.
              Image img = (Image)args.Thumbnail.Image.Clone();
              args.Thumbnail.Image = img;
              this.SnapshotSaved(this, args);
          }
      }

      #endregion
      //
      //
      //
      private void snapshotButton_Click(object sender, EventArgs e)
      {
          // Nothing is shown, so there is nothing to capture.
          if (contentPresenter.Controls.Count <= 0)
              return;

          Control c = contentPresenter.Controls[0];

          // Content other than videoPanel is captured from its on-screen pixels into a bitmap and
          // shown as an image, which turns it into content that can take markup.
          if(c!=videoPanel)
          {
              // Capture is one pixel narrower and starts one pixel to the right of the control's
              // left edge.
              Bitmap bmp = new Bitmap(c.Width - 1, c.Height);
              Graphics dest = Graphics.FromImage(bmp);
              Point p = contentPresenter.PointToScreen(new Point(c.Location.X + 1, c.Location.Y));

              dest.CopyFromScreen(p.X, p.Y, 0, 0, bmp.Size);
              dest.Dispose();

              DisplayImage(bmp, currentCaption);
          }

          // Ensures the shown content has a tray entry even if nothing was sketched.
          if (currentThumbnail == null)
          {
              currentThumbnail = new ThumbnailData();
              videoPanel.GetThumbPreview(currentThumbnail);
              currentThumbnail.TimeStamp = videoPanel.Position;
              currentThumbnail.Source = currentMedia;
              currentThumbnail.DisplayName = currentCaption;
              currentThumbnail.Caption = currentCaption;
              thumbnailTray.AddThumbnail(currentThumbnail, true);
          }

          // The host gets a cloned preview through SnapshotSaved; the SnapshotButtonClicked event
          // is raised only when SnapshotSaved has no subscribers.
          if (this.SnapshotSaved != null)
          {
              Image img = null;
              ThumbnailData td = new ThumbnailData();
              videoPanel.GetThumbPreview(td);
              img = (Image)td.PreviewImage.Clone();
              this.SnapshotSaved(this, new SaveSnapshotEventArgs(new ThumbnailRecord(img, this.currentCaption)));
          }
          else if (this.SnapshotButtonClicked != null)
              this.SnapshotButtonClicked(this, new EventArgs());
      }

      private void textToolButton_Click(object sender, EventArgs e)
      {
          Color c;

          // Does nothing unless markup is enabled; switches from eraser to pen first so the text
          // uses the pen's color.
          if (videoPanel.MarkupEnabled)
          {
              if (videoPanel.Erasing)
                  EnablePen();

              Pen p = videoPanel.CurrentPen;
              // Falls back to black if reading the pen's color throws ArgumentException.
              try { c = p.Color; }
              catch (ArgumentException) { c = Color.Black; }

              TextToolDialog ttd = new TextToolDialog();
              if (textToolFont != null) ttd.ChosenFont = textToolFont;
              ttd.TextColor = c;

              DialogResult dr;
              dr = ttd.ShowDialog();

              // On OK, the text is placed as floating text over the markup, and the pen is given
              // round caps.
              if (dr == DialogResult.OK)
              {
                  videoPanel.SetFloatingText(ttd.ComposedText, ttd.ChosenFont);
                  p.EndCap = LineCap.Round;
                  p.StartCap = LineCap.Round;
                  videoPanel.CurrentPen = p;
              }

              // The chosen font is remembered even when the dialog is cancelled.
              textToolFont = ttd.ChosenFont;
              p.Dispose();
          }
      }
      //
      //
      //
      #region Component Designer generated code

      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Markup surface for images and movies, and the source of thumbnail data and previews.
      /// </summary>
      private MarkupVideo videoPanel;
      /// <summary>
      /// Range 0 to 1000, set in InitializeComponent; the position mapping in the scroll and
      /// position handlers scales against this Maximum.
      /// </summary>
      private MedvisorTrackBar scrubBar;
      private BackBrushPanel videoControlsStrip;
      private CircularButton playButton;
      private CircularButton prevButton;
      private SquareButton textToolButton;
      private SquareButton eraserButton;
      private SquareButton penColorButton;
      private SquareButton penStyleButton;
      private SquareButton redoButton;
      private SquareButton undoButton;
      /// <summary>
      /// Holds one entry per edited piece of content and raises selection, deletion and snapshot
      /// events.
      /// </summary>
      private ThumbnailTray thumbnailTray;
      /// <summary>
      /// Created empty in InitializeComponent; SetupColorDropDown adds its items and switches it to
      /// table layout.
      /// </summary>
      private ToolStripDropDown penColorDropDown;
      private ToolStripDropDown eraserSizeDropDown;
      private ToolStripButton smallEraserToolStripMenuItem;
      private ToolStripButton mediumEraserToolStripMenuItem;
      private ToolStripButton largeEraserToolStripMenuItem;
      private ToolStripDropDown penStyleDropDown;
      private ToolStripButton largePenToolStripMenuItem;
      private ToolStripButton mediumPenToolStripMenuItem;
      private ToolStripButton smallPenToolStripMenuItem;
      private ToolStripButton arrowPenToolStripMenuItem;
      private ToolStripButton crossToolStripMenuItem;
      private ToolStripButton circleToolStripMenuItem;
      private CircularButton nextButton;
      private SquareButton snapshotButton;
      private BackBrushPanel backgroundPanel;
      /// <summary>
      /// Holds the single shown control at index 0 of its Controls, which snapshotButton_Click and
      /// the movie error paths read.
      /// </summary>
      private SizingContentPanel contentPresenter;

      /// <summary>
      /// Creates the child controls and wires their handlers. backgroundPanel fills the control and
      /// hosts the content area (videoPanel at start), the button strip and the thumbnail tray,
      /// while the three drop-downs stand alone. videoPanel's Stopped event shares the Paused
      /// handler.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuruG3));
          this.penStyleDropDown = new ToolStripDropDown();
          this.crossToolStripMenuItem = new ToolStripButton();
          this.circleToolStripMenuItem = new ToolStripButton();
          this.arrowPenToolStripMenuItem = new ToolStripButton();
          this.smallPenToolStripMenuItem = new ToolStripButton();
          this.mediumPenToolStripMenuItem = new ToolStripButton();
          this.largePenToolStripMenuItem = new ToolStripButton();
          this.penColorDropDown = new ToolStripDropDown();
          this.eraserSizeDropDown = new ToolStripDropDown();
          this.smallEraserToolStripMenuItem = new ToolStripButton();
          this.mediumEraserToolStripMenuItem = new ToolStripButton();
          this.largeEraserToolStripMenuItem = new ToolStripButton();
          this.backgroundPanel = new BackBrushPanel();
          this.videoPanel = new MarkupVideo();
          this.thumbnailTray = new ThumbnailTray();
          this.videoControlsStrip = new BackBrushPanel();
          this.undoButton = new SquareButton();
          this.textToolButton = new SquareButton();
          this.eraserButton = new SquareButton();
          this.penColorButton = new SquareButton();
          this.penStyleButton = new SquareButton();
          this.nextButton = new CircularButton();
          this.playButton = new CircularButton();
          this.prevButton = new CircularButton();
          this.redoButton = new SquareButton();
          this.scrubBar = new MedvisorTrackBar();
          this.snapshotButton = new SquareButton();
          this.contentPresenter = new SizingContentPanel();
          this.penStyleDropDown.SuspendLayout();
          this.eraserSizeDropDown.SuspendLayout();
          this.backgroundPanel.SuspendLayout();
          this.videoControlsStrip.SuspendLayout();
          this.contentPresenter.SuspendLayout();
          this.SuspendLayout();
          // 
          // penStyleDropDown
          // 
          this.penStyleDropDown.Items.AddRange(new ToolStripItem[] {
              this.crossToolStripMenuItem,
              this.circleToolStripMenuItem,
              this.arrowPenToolStripMenuItem,
              this.smallPenToolStripMenuItem,
              this.mediumPenToolStripMenuItem,
              this.largePenToolStripMenuItem});
          this.penStyleDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
          this.penStyleDropDown.Name = "penStyleDropDown";
          this.penStyleDropDown.Padding = new Padding(1);
          this.penStyleDropDown.Size = new Size(60, 272);
          this.penStyleDropDown.Paint += new PaintEventHandler(this.penToolsDropDown_Paint);
          this.penStyleDropDown.Resize += new EventHandler(this.penToolsDropDown_Resize);
          // 
          // crossToolStripMenuItem
          // 
          this.crossToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.crossToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.crossToolStripMenuItem.Image = Resources.penTip_x;
          this.crossToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.crossToolStripMenuItem.Margin = new Padding(0);
          this.crossToolStripMenuItem.Name = "crossToolStripMenuItem";
          this.crossToolStripMenuItem.Size = new Size(58, 44);
          this.crossToolStripMenuItem.Text = "Cross";
          this.crossToolStripMenuItem.Click += new EventHandler(this.crossToolStripMenuItem_Click);
          // 
          // circleToolStripMenuItem
          // 
          this.circleToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.circleToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.circleToolStripMenuItem.Image = Resources.penTip_circle;
          this.circleToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.circleToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
          this.circleToolStripMenuItem.Size = new Size(58, 44);
          this.circleToolStripMenuItem.Text = "Circle";
          this.circleToolStripMenuItem.Click += new EventHandler(this.circleToolStripMenuItem_Click);
          // 
          // arrowPenToolStripMenuItem
          // 
          this.arrowPenToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.arrowPenToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.arrowPenToolStripMenuItem.Image = Resources.penTip_arrow;
          this.arrowPenToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.arrowPenToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.arrowPenToolStripMenuItem.Name = "arrowPenToolStripMenuItem";
          this.arrowPenToolStripMenuItem.Size = new Size(58, 44);
          this.arrowPenToolStripMenuItem.Text = "Arrow Pen";
          this.arrowPenToolStripMenuItem.Click += new EventHandler(this.arrowPenToolStripMenuItem_Click);
          // 
          // smallPenToolStripMenuItem
          // 
          this.smallPenToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.smallPenToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.smallPenToolStripMenuItem.Image = Resources.penTip_small;
          this.smallPenToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.smallPenToolStripMenuItem.Margin = new Padding(0, 2, 0, 0);
          this.smallPenToolStripMenuItem.Name = "smallPenToolStripMenuItem";
          this.smallPenToolStripMenuItem.Size = new Size(58, 44);
          this.smallPenToolStripMenuItem.Text = "Small Pen";
          this.smallPenToolStripMenuItem.Click += new EventHandler(this.smallPenToolStripMenuItem_Click);
          // 
          // mediumPenToolStripMenuItem
          // 
          this.mediumPenToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.mediumPenToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.mediumPenToolStripMenuItem.Image = Resources.penTip_medium;
          this.mediumPenToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.mediumPenToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.mediumPenToolStripMenuItem.Name = "mediumPenToolStripMenuItem";
          this.mediumPenToolStripMenuItem.Size = new Size(58, 44);
          this.mediumPenToolStripMenuItem.Text = "Medium Pen";
          this.mediumPenToolStripMenuItem.Click += new EventHandler(this.mediumPenToolStripMenuItem_Click);
          // 
          // largePenToolStripMenuItem
          // 
          this.largePenToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.largePenToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.largePenToolStripMenuItem.Image = Resources.penTip_large;
          this.largePenToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.largePenToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.largePenToolStripMenuItem.Name = "largePenToolStripMenuItem";
          this.largePenToolStripMenuItem.Size = new Size(58, 44);
          this.largePenToolStripMenuItem.Text = "Large Pen";
          this.largePenToolStripMenuItem.Click += new EventHandler(this.largePenToolStripMenuItem_Click);
          // 
          // penColorDropDown
          // 
          this.penColorDropDown.ImageScalingSize = new Size(32, 32);
          this.penColorDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
          this.penColorDropDown.Name = "penStyleDropDown";
          this.penColorDropDown.Padding = new Padding(1);
          this.penColorDropDown.Size = new Size(2, 2);
          this.penColorDropDown.Paint += new PaintEventHandler(this.penToolsDropDown_Paint);
          this.penColorDropDown.Resize += new EventHandler(this.penToolsDropDown_Resize);
          // 
          // eraserSizeDropDown
          // 
          this.eraserSizeDropDown.ImageScalingSize = new Size(42, 29);
          this.eraserSizeDropDown.Items.AddRange(new ToolStripItem[] {
              this.smallEraserToolStripMenuItem,
              this.mediumEraserToolStripMenuItem,
              this.largeEraserToolStripMenuItem});
          this.eraserSizeDropDown.LayoutStyle = ToolStripLayoutStyle.Flow;
          this.eraserSizeDropDown.Name = "penStyleDropDown";
          this.eraserSizeDropDown.Padding = new Padding(1);
          this.eraserSizeDropDown.Size = new Size(60, 136);
          this.eraserSizeDropDown.Paint += new PaintEventHandler(this.penToolsDropDown_Paint);
          this.eraserSizeDropDown.Resize += new EventHandler(this.penToolsDropDown_Resize);
          // 
          // smallEraserToolStripMenuItem
          // 
          this.smallEraserToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.smallEraserToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.smallEraserToolStripMenuItem.Image = Resources.penTip_small;
          this.smallEraserToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.smallEraserToolStripMenuItem.Margin = new Padding(0);
          this.smallEraserToolStripMenuItem.Name = "smallEraserToolStripMenuItem";
          this.smallEraserToolStripMenuItem.Size = new Size(58, 44);
          this.smallEraserToolStripMenuItem.Text = "Small Eraser";
          this.smallEraserToolStripMenuItem.Click += new EventHandler(this.smallEraserToolStripMenuItem_Click);
          // 
          // mediumEraserToolStripMenuItem
          // 
          this.mediumEraserToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.mediumEraserToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.mediumEraserToolStripMenuItem.Image = Resources.penTip_medium;
          this.mediumEraserToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.mediumEraserToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.mediumEraserToolStripMenuItem.Name = "mediumEraserToolStripMenuItem";
          this.mediumEraserToolStripMenuItem.Size = new Size(58, 44);
          this.mediumEraserToolStripMenuItem.Text = "Medium Eraser";
          this.mediumEraserToolStripMenuItem.Click += new EventHandler(this.mediumEraserToolStripMenuItem_Click);
          // 
          // largeEraserToolStripMenuItem
          // 
          this.largeEraserToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
          this.largeEraserToolStripMenuItem.ForeColor = Color.FromArgb(102, 102, 102);
          this.largeEraserToolStripMenuItem.Image = Resources.penTip_large;
          this.largeEraserToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
          this.largeEraserToolStripMenuItem.Margin = new Padding(0, 1, 0, 0);
          this.largeEraserToolStripMenuItem.Name = "largeEraserToolStripMenuItem";
          this.largeEraserToolStripMenuItem.Size = new Size(58, 44);
          this.largeEraserToolStripMenuItem.Text = "Large Eraser";
          this.largeEraserToolStripMenuItem.Click += new EventHandler(this.largeEraserToolStripMenuItem_Click);
          // 
          // backgroundPanel
          // 
          this.backgroundPanel.Controls.Add(this.thumbnailTray);
          this.backgroundPanel.Controls.Add(this.contentPresenter);
          this.backgroundPanel.Controls.Add(this.videoControlsStrip);
          this.backgroundPanel.Dock = DockStyle.Fill;
          this.backgroundPanel.Location = new Point(0, 0);
          this.backgroundPanel.MinimumSize = new Size(614, 400);
          this.backgroundPanel.Name = "backgroundPanel";
          this.backgroundPanel.Size = new Size(733, 701);
          this.backgroundPanel.TabIndex = 3;
          this.backgroundPanel.Resize += new EventHandler(this.backgroundPanel_Resize);
          // 
          // videoPanel
          // 
          this.videoPanel.AllowDrop = true;
          this.videoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.videoPanel.BackColor = Color.Black;
          this.videoPanel.Location = new Point(2, 2);
          this.videoPanel.Name = "videoPanel";
          this.videoPanel.NominalZoomWidth = 720;
          this.videoPanel.Size = new Size(710, 492);
          this.videoPanel.TabIndex = 3;
          this.videoPanel.Paused += new EventHandler(this.videoPanel_Paused);
          this.videoPanel.PositionChanged += new EventHandler(this.videoPanel_PositionChanged);
          this.videoPanel.PlaybackStarted += new EventHandler(this.videoPanel_PlaybackStarted);
          this.videoPanel.Stopped += new EventHandler(this.videoPanel_Paused);
          this.videoPanel.SketchChanged += new EventHandler(this.videoPanel_SketchChanged);
          // 
          // thumbnailTray
          // 
          this.thumbnailTray.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.thumbnailTray.Location = new Point(10, 609);
          this.thumbnailTray.Name = "thumbnailTray";
          this.thumbnailTray.ScrollChange = 10;
          this.thumbnailTray.Size = new Size(713, 82);
          this.thumbnailTray.TabIndex = 18;
          this.thumbnailTray.ThumbnailDeleted += new ThumbnailTray.ThumbnailDeletedHandler(this.thumbnailTray_ThumbnailDeleted);
          this.thumbnailTray.SelectedChanged += new EventHandler(this.thumbnailTray_SelectedChanged);
          this.thumbnailTray.SnapshotSaved += new SaveSnapshotHandler(this.thumbnailTray_SnapshotSaved);
          // 
          // videoControlsStrip
          // 
          this.videoControlsStrip.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.videoControlsStrip.Controls.Add(this.undoButton);
          this.videoControlsStrip.Controls.Add(this.textToolButton);
          this.videoControlsStrip.Controls.Add(this.eraserButton);
          this.videoControlsStrip.Controls.Add(this.penColorButton);
          this.videoControlsStrip.Controls.Add(this.penStyleButton);
          this.videoControlsStrip.Controls.Add(this.nextButton);
          this.videoControlsStrip.Controls.Add(this.playButton);
          this.videoControlsStrip.Controls.Add(this.prevButton);
          this.videoControlsStrip.Controls.Add(this.redoButton);
          this.videoControlsStrip.Controls.Add(this.scrubBar);
          this.videoControlsStrip.Controls.Add(this.snapshotButton);
          this.videoControlsStrip.Location = new Point(10, 510);
          this.videoControlsStrip.Name = "videoControlsStrip";
          this.videoControlsStrip.Size = new Size(723, 90);
          this.videoControlsStrip.TabIndex = 2;
          // 
          // undoButton
          // 
          this.undoButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.undoButton.BackColor = Color.FromArgb(140, 159, 186);
          this.undoButton.Enabled = false;
          this.undoButton.Image = Resources.undo;
          this.undoButton.Location = new Point(510, 48);
          this.undoButton.Name = "undoButton";
          this.undoButton.Size = new Size(59, 41);
          this.undoButton.TabIndex = 13;
          this.undoButton.Click += new EventHandler(this.undoButton_Click);
          // 
          // textToolButton
          // 
          this.textToolButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.textToolButton.BackColor = Color.FromArgb(140, 159, 186);
          this.textToolButton.Image = Resources.type;
          this.textToolButton.Location = new Point(447, 48);
          this.textToolButton.Name = "textToolButton";
          this.textToolButton.Size = new Size(59, 41);
          this.textToolButton.TabIndex = 12;
          this.textToolButton.Click += new EventHandler(this.textToolButton_Click);
          // 
          // eraserButton
          // 
          this.eraserButton.AllowDoubleClicks = true;
          this.eraserButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.eraserButton.BackColor = Color.FromArgb(140, 159, 186);
          this.eraserButton.Image = Resources.eraser_small;
          this.eraserButton.Location = new Point(384, 48);
          this.eraserButton.Name = "eraserButton";
          this.eraserButton.Size = new Size(59, 41);
          this.eraserButton.TabIndex = 11;
          this.eraserButton.DoubleClick += new EventHandler(this.eraserButton_DoubleClick);
          this.eraserButton.Click += new EventHandler(this.eraserButton_Click);
          // 
          // penColorButton
          // 
          this.penColorButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.penColorButton.BackColor = Color.FromArgb(140, 159, 186);
          this.penColorButton.Image = Resources.blue_pen;
          this.penColorButton.Location = new Point(321, 48);
          this.penColorButton.Name = "penColorButton";
          this.penColorButton.Size = new Size(59, 41);
          this.penColorButton.TabIndex = 10;
          this.penColorButton.Paint += new PaintEventHandler(this.penColorButton_Paint);
          this.penColorButton.Click += new EventHandler(this.penColorButton_Click);
          // 
          // penStyleButton
          // 
          this.penStyleButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.penStyleButton.BackColor = Color.FromArgb(140, 159, 186);
          this.penStyleButton.Image = Resources.pencil_small;
          this.penStyleButton.Location = new Point(258, 48);
          this.penStyleButton.Name = "penStyleButton";
          this.penStyleButton.Size = new Size(59, 41);
          this.penStyleButton.TabIndex = 9;
          this.penStyleButton.Click += new EventHandler(this.penStyleButton_Click);
          // 
          // nextButton
          // 
          this.nextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
          this.nextButton.BackColor = Color.FromArgb(140, 159, 186);
          this.nextButton.Enabled = false;
          this.nextButton.Image = ((Image)(resources.GetObject("nextButton.Image")));
          this.nextButton.Location = new Point(100, 50);
          this.nextButton.Name = "nextButton";
          this.nextButton.Size = new Size(39, 39);
          this.nextButton.TabIndex = 19;
          this.nextButton.Click += new EventHandler(this.nextButton_Click);
          // 
          // playButton
          // 
          this.playButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
          this.playButton.BackColor = Color.FromArgb(140, 159, 186);
          this.playButton.Enabled = false;
          this.playButton.Image = Resources.play;
          this.playButton.Location = new Point(53, 50);
          this.playButton.Name = "playButton";
          this.playButton.Size = new Size(39, 39);
          this.playButton.TabIndex = 1;
          this.playButton.Click += new EventHandler(this.playButton_Click);
          // 
          // prevButton
          // 
          this.prevButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
          this.prevButton.BackColor = Color.FromArgb(140, 159, 186);
          this.prevButton.Enabled = false;
          this.prevButton.Image = Resources.rewind;
          this.prevButton.Location = new Point(6, 50);
          this.prevButton.Name = "prevButton";
          this.prevButton.Size = new Size(39, 39);
          this.prevButton.TabIndex = 0;
          this.prevButton.Click += new EventHandler(this.prevButton_Click);
          // 
          // redoButton
          // 
          this.redoButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.redoButton.BackColor = Color.FromArgb(140, 159, 186);
          this.redoButton.Enabled = false;
          this.redoButton.Image = Resources.redo;
          this.redoButton.Location = new Point(573, 48);
          this.redoButton.Name = "redoButton";
          this.redoButton.Size = new Size(59, 41);
          this.redoButton.TabIndex = 14;
          this.redoButton.Click += new EventHandler(this.redoButton_Click);
          // 
          // scrubBar
          // 
          this.scrubBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          this.scrubBar.Enabled = false;
          this.scrubBar.Location = new Point(6, 2);
          this.scrubBar.Maximum = 1000;
          this.scrubBar.Minimum = 0;
          this.scrubBar.Name = "scrubBar";
          this.scrubBar.Size = new Size(717, 40);
          this.scrubBar.TabIndex = 8;
          this.scrubBar.Value = 0;
          this.scrubBar.Scroll += new ScrollEventHandler(this.scrubBar_Scroll);
          this.scrubBar.MouseDown += new MouseEventHandler(this.scrubBar_MouseDown);
          // 
          // snapshotButton
          // 
          this.snapshotButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
          this.snapshotButton.BackColor = Color.FromArgb(140, 159, 186);
          this.snapshotButton.Enabled = false;
          this.snapshotButton.Image = Resources.camera;
          this.snapshotButton.Location = new Point(654, 48);
          this.snapshotButton.Name = "snapshotButton";
          this.snapshotButton.Size = new Size(59, 41);
          this.snapshotButton.TabIndex = 19;
          this.snapshotButton.Click += new EventHandler(this.snapshotButton_Click);
          // 
          // contentPresenter
          // 
          this.contentPresenter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
          this.contentPresenter.Controls.Add(this.videoPanel);
          this.contentPresenter.Location = new Point(10, 10);
          this.contentPresenter.Name = "contentPresenter";
          this.contentPresenter.Size = new Size(713, 496);
          this.contentPresenter.TabIndex = 4;
          // 
          // GuruG3
          // 
          this.Controls.Add(this.backgroundPanel);
          this.Name = "GuruG3";
          this.Size = new Size(733, 701);
          this.penStyleDropDown.ResumeLayout(false);
          this.eraserSizeDropDown.ResumeLayout(false);
          this.backgroundPanel.ResumeLayout(false);
          this.videoControlsStrip.ResumeLayout(false);
          this.contentPresenter.ResumeLayout(false);
          this.ResumeLayout(false);
      }

      #endregion
  }
}
