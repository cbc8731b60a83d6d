namespace DradaVia.MedVisor
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.IO;
	using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using DradaVia.GuruG3;
	
	/// <summary>
	/// This control allows the user to sketch arbitrary scribbles over video.
	/// When a mousedown occurs, the control draws whatever was the last frame
	/// displayed, and for each mousemove it draws a line between the last
	/// position and this position. When it enters the paused state, it leaves 
	/// the clipping area available for perturbation. If this control loses
	/// its video source (i.e. loads a new movie), all the strokes are erased.
	/// </summary>
	internal class MarkupVideo : VideoPlayer
	{
        /// <summary>
        /// Length of the simulated still-image playback: the timer advances Position by one per
        /// tick until it reaches this value, and Duration reports it while no movie is loaded.
        /// </summary>
        private const int MAX_IMAGE_TIME = 100;
		/// <summary>
		/// Retained operations, oldest first. Each entry's penIdx indexes penList, so the two lists
		/// are always replaced together.
		/// </summary>
		List<SketchData> sketch = new List<SketchData>();
		List<Pen> penList = new List<Pen>();
		/// <summary>
		/// Operations removed by Undo, last undone at the end. Any newly committed stroke empties
		/// it.
		/// </summary>
		List<SketchData> undoStack = new List<SketchData>();
		GraphicsPath stroke = new GraphicsPath();
		/// <summary>
		/// Reference height used to scale pen widths for portrait or square images. Landscape
		/// images use baseZoomWidth instead.
		/// </summary>
		const int baseZoomHeight = 540;
		Image backBuffer = null;
		Image frontBuffer = null;
		Pen currentPen = null, lastPen = null;
        /// <summary>
        /// True when the back buffer matches the base image with no markup on it. ClearSketch does
        /// nothing while this is set.
        /// </summary>
        bool emptySketch = true;
        bool inking = false, erasing = false, mouseInside = false;
		bool sketchingEnabled = false;
		bool sketchingAllowed = true;
		bool haveFrame = false;
		bool movieLoaded = false;
		bool cursorHidden = false;
		Brush eraserBrush = null;
        float basePenWidth;
        float crossStartWidth;
		PointF lastPtF = PointF.Empty;
		Point lastPtI = Point.Empty;
		Color lastColor = Color.Black;
        int baseZoomWidth = 100;

		System.Windows.Forms.Timer imagePlayTimer = new System.Windows.Forms.Timer();

		public enum DrawingMode { FreeHand, Line, Text, Circle, Cross };
		public enum ActionType { DrawStroke, FillStroke, Erase, Clear }
		
		public struct SketchData
		{
			public ActionType action;
			public int penIdx;
			public GraphicsPath stroke;
		}

		/// <summary>
		/// Pending freehand points in image space. They are flushed into stroke on mouse up or when
		/// the pointer leaves VideoRect.
		/// </summary>
		List<PointF> linelist = new List<PointF> ( 50 );
		DrawingMode mode = DrawingMode.FreeHand;
		DrawingMode lastmode = DrawingMode.FreeHand;
        private int imagePlaybackPos;

		/// <summary>
		/// Initializes the class, sets up some parameters for drawing and
		/// its buffers and polls the mouse positioning system. 
		/// </summary>
		public MarkupVideo() : base()
		{
			// create the pen and pen list, and give them their initial values
			basePenWidth = 20;
			currentPen = new Pen(lastColor, basePenWidth);
			lastPen = currentPen;

			// set pen width transform
			currentPen.LineJoin = LineJoin.Round;
			currentPen.EndCap = LineCap.Round;
			currentPen.StartCap = LineCap.Round;

            imagePlayTimer.Interval = MAX_IMAGE_TIME;
            imagePlayTimer.Tick += new EventHandler(imagePlayTimer_Tick);

			eraserBrush = new SolidBrush(this.BackColor);
		}

        void imagePlayTimer_Tick(object sender, EventArgs e)
        {
            // Each tick adds one to Position. With the timer interval equal to MAX_IMAGE_TIME, a
            // full still-image playback takes 100 ticks of 100 ms, about ten seconds.
            int newPos = (int)(Position + 1);
            // Clamp to the end, because the Position setter throws above MAX_IMAGE_TIME.
            bool done = newPos >= MAX_IMAGE_TIME;
            if (done)
                newPos = MAX_IMAGE_TIME;
            Position = newPos;
            if (done)
            {
                imagePlayTimer.Stop();
                this.OnCompleted();
            }
        }

		//
		// Markup Enabled property
		//
		/// <summary>True if the user is allowed to markup the current movie</summary>
		[DefaultValue ( true )]
		public bool MarkupEnabled
		{
			get
			{
				return sketchingAllowed;
			}
			set
			{
				// Stop first so that the cursor is restored and the markup cleared before
				// sketching is turned off.
				if ( ! value )
					StopSketching();
				sketchingAllowed = value;
				// Sketching needs both permission and a loaded frame. BackgroundImage recomputes
				// this when the frame changes.
				sketchingEnabled = sketchingAllowed && haveFrame;
			}
		}

		//
		// fire our own event when the sketch has changed
		//
		public event EventHandler SketchChanged;
		protected virtual void OnSketchChanged ( )
		{
			if ( SketchChanged != null )
				SketchChanged ( this, new EventArgs ( ) );
		}

		//
		// CurrentPen property
		//
		/// <summary>Get/Set the current drawing pen</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Pen CurrentPen
		{
			get
			{
                // Returns a copy carrying the unscaled width, so a caller can pass it back through
                // the setter without compounding the image scale.
                Pen cpen = (Pen)currentPen.Clone();
                cpen.Width = basePenWidth;
                return cpen;
			}
			set
			{
				// the pen we're going to is no longer lastpen
				if ( value == null )
					throw new ArgumentNullException ( );
				// Remembered so that text placement and the cross gesture can return to the pen
				// that was in use before.
				lastPen = currentPen;
                this.basePenWidth = value.Width;

                bool foundPen = false;
				// Stored pens carry scaled widths, so the incoming width is scaled the same way
				// before comparing. For example, base width 20 on a 1920×1080 frame with
				// NominalZoomWidth 100 gives 20 × 1920 / 100 = 384.
				float actualPenWidth = value.Width;
				if ( frontBuffer != null )
				{
					if ( frontBuffer.Width > frontBuffer.Height )
					{
						actualPenWidth *= (float)frontBuffer.Width / (float)baseZoomWidth;
					}
					else
					{
						actualPenWidth *= (float)frontBuffer.Height / (float)baseZoomHeight;
					}
				}
				
				
				// Reuses an identical pen already in penList so that repeated strokes share one
				// penIdx instead of growing the list.
				for ( int i = 0; i < this.penList.Count; i++ )
				{
					Pen p = (Pen)this.penList[i];
					if ( p.Width == actualPenWidth &&
						p.StartCap == value.StartCap && p.EndCap == value.EndCap &&
						p.Brush == value.Brush &&
						(p.Brush != null || p.Color == value.Color ) )
					{
						currentPen = (Pen)p;
						foundPen = true;
						break;
					}
				}
				if ( ! foundPen )
				{
					// Without a frame there is nothing to scale against, so the clone keeps the
					// caller's width until BackgroundImage rescales it.
					currentPen = (Pen)value.Clone ( );
					if ( frontBuffer != null )
						currentPen.Width = actualPenWidth;
				}

                // save pen color for next erasing session if erasing
                if (currentPen.PenType == PenType.SolidColor)
                    lastColor = currentPen.Color;
			}
		}

		//
		// CanUndo, CanRedo properties
		//
		/// <summary>True if it is possible to undo the last sketch operation</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanUndo
		{
			get
			{
				return (sketch.Count > 0);
			}
		}

		/// <summary>True if it is possible to redo the last undone operation</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CanRedo
		{
			get
			{
				return (undoStack.Count > 0);
			}
		}

		/// <summary>Overrides VideoPlayer.BackgroundImage to load a new image</summary>
		public override Image BackgroundImage
		{
			get
			{
				return frontBuffer;
			}
			set
			{
				// throw away anything that we already have
				ClearSketch ( );
				if ( backBuffer != null )
				{
					backBuffer.Dispose ( );
					backBuffer = null;
				}
				if ( frontBuffer != null )
				{
					frontBuffer.Dispose ( );
					frontBuffer = null;
				}
				if ( eraserBrush != null )
				{
					eraserBrush.Dispose ( );
					eraserBrush = null;
				}
				if ( base.BackgroundImage != null )
				{
					base.BackgroundImage.Dispose ( );
					base.BackgroundImage = null;
				}

				// determine whether we're going to have valid buffers to work with
				haveFrame = ! ( null == value );
				sketchingEnabled = sketchingAllowed && haveFrame;

				if ( ! haveFrame )
				{
					this.Invalidate();
					return;
				}

				// plan the front, back, and eraser buffers on this image
				backBuffer = new Bitmap ( value );
				frontBuffer = new Bitmap ( value );
				
				// The eraser paints with a texture of the new frame, so erasing restores the
				// frame's pixels. It is rebuilt here because the old brush was disposed above.
				eraserBrush = new TextureBrush ( frontBuffer );

				// save the base image too
				base.BackgroundImage = new Bitmap ( value );

				// set up the front, back and current pen
				if ( erasing )
				{
					Pen p = CurrentPen;
					p.Brush = eraserBrush;
					CurrentPen = p;
				}
				// Rescale the pen for the new image size, using width for landscape frames and
				// height otherwise.
				if ( value.Width > value.Height )
				{
					currentPen.Width = basePenWidth * ( (float)value.Width / (float)baseZoomWidth );
				}
				else
				{
					currentPen.Width = basePenWidth * ( (float)value.Height / (float)baseZoomHeight );
				}

                this.Invalidate();
			}
		}

		//
		// Erasing property
		//
		/// <summary>True if drawing in erase mode</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Erasing
		{
			get
			{
				return erasing;
			}
			set
			{
				// Only a real change swaps the pen. Setting the same value twice would otherwise
				// lose lastColor.
				if ( value != erasing )
				{
					if ( value )
					{
						Pen p = CurrentPen;
						p.Brush = this.eraserBrush;
						CurrentPen = p;
					}
					else 
					{
						Pen p = CurrentPen;
                        // Restores the colour saved by the CurrentPen setter before the eraser
                        // brush replaced it.
                        p.Color = this.lastColor;
						CurrentPen = p;
					}

					erasing = value;
				}
			}
		}

        // normalizing width
        public int NominalZoomWidth
        {
            get
            {
                return baseZoomWidth;
            }
            set
            {
                // Zero or a negative value would make every scaled pen width infinite or negative.
                if (value <= 0)
                    throw new ArgumentException();
                baseZoomWidth = value;
                if (frontBuffer != null)
                {
                    if (frontBuffer.Width > frontBuffer.Height)
                    {
                        currentPen.Width = basePenWidth * ((float)frontBuffer.Width / (float)baseZoomWidth);
                    }
                    else
                    {
                        currentPen.Width = basePenWidth * ((float)frontBuffer.Height / (float)baseZoomHeight);
                    }
                }
            }
        }

		/// <summary>Determines the type of line that is drawn in response to mouse movements.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DrawingMode Mode 
		{
			get {return mode;}
			set 
			{
				// change the mode
				if (mode != value) 
				{
					lastmode = mode;
					mode = value;
				}
				// reset the path associated with any lines that have been previously drawn
				stroke.Reset();
			}
		}

		//
		// drawing control
		//
		/// <summary>
		/// Sets the stage for drawing: stops the video, draws the current frame to
		/// pen and double buffers, and allows the "sketchingEnabled" property to
		/// change.
		/// </summary>
		public void StartSketching ( )
		{
			// Pause can re-enter this method through OnPaused when sketching is enabled.
			if ( this.IsPlaying )
				Pause ( );
			{
                if (movieLoaded)
                {
                    // For a movie, the paused frame becomes the sketch surface. BackgroundImage
                    // copies it, so the grabbed frame can be disposed right after.
                    Image sketchSource = this.GetCurrentFrame();
                    this.BackgroundImage = sketchSource;
                    if (sketchSource != null)
                        sketchSource.Dispose();
                }
				if ( sketchingEnabled && mouseInside && ( ! cursorHidden ) )
				{
					cursorHidden = true;
					Cursor.Hide ( );
				}
 				return;
			}
		}

		/// <summary>
		/// Clears all sketches from the image, but leaves the frame grabber
		/// paused on the current frame.
		/// </summary>
		public void StopSketching ( )
		{
            // Clearing here is not reversible, so the sketch history and pen list are discarded as
            // well.
            ClearSketch();
            if (cursorHidden)
			{
				cursorHidden = false;
				Cursor.Show ( );
			}
		}

		/// <summary>
		/// Carefully opens a new media file with all markup and state initialized
		/// </summary>
		/// <param name="filename">Name of the file to open</param>
		/// <returns>True if the new file was successfully loaded</returns>
		public override bool LoadMovie(string filename)
		{
            // Stops simulated still-image playback before the base class switches media.
            imagePlayTimer.Enabled = false;
            imagePlaybackPos = 0;
			return base.LoadMovie (filename);
		}

		/// <summary>
		/// declare a given bitmap as the BackgroundImage of this control
		/// </summary>
		/// <param name="img">Image to use as the static background image</param>
		public void LoadImage ( Image img )
		{
			this.Visible = true;
			StopSketching ( );
			CloseMovie();
            imagePlayTimer.Enabled = false;
            imagePlaybackPos = 0;
			// Must be false before BackgroundImage is assigned so that Position, IsPlaying and
			// painting take the still-image paths.
			movieLoaded = false;
			BackgroundImage = img;
			this.CalculateVideoRect();
			// Assigned after BackgroundImage so that no history from an earlier session survives
			// the new image.
			this.sketch = new List<SketchData>();
			this.penList = new List<Pen>();
		}

		/// <summary>
		/// Try to load a still image. If the file is missing or is not an image, display an error.
		/// </summary>
		/// <param name="filename">Image file to load or attempt to load</param>
		public void LoadImage ( string filename )
		{
            imagePlayTimer.Enabled = false;
            imagePlaybackPos = 0;
			Image img = null;
			bool showError = false;
			FileStream f = null;
			try
			{
				f = new FileStream(filename, FileMode.Open, FileAccess.Read);
				// Image.FromStream may defer decoding, so the image is copied into a bitmap while
				// the stream is open. The stream can then be closed.
				using (Image decoded = Image.FromStream(f))
					img = new Bitmap(decoded);
				f.Close();
			} 
			catch
			{
				showError = true;
				// On failure a built-in error picture is shown instead. It is a shared resource
				// and must not be disposed, which is why the method returns before img.Dispose.
				img = DradaVia.GuruG3.Properties.Resources.error;
			}
			finally
			{
				if ( f != null )
				{
					f.Dispose ( );
					f.Close ( );
				}
			}
			LoadImage ( img );
			if ( showError )
			{
				MarkupEnabled = false;
				return;
			}
			// LoadImage(Image) keeps its own copies, so the decoded file image is no longer
			// needed.
			img.Dispose ( );
		}


        /// <summary>
        /// Initialize the video player with material supplied by thumbnail data
        /// </summary>
        /// <param name="tdata">Thumbnail data representing the markup session</param>
        public void LoadFromThumbnail(ThumbnailData tdata)
        {
			// restore a session
            this.StopSketching();
            this.CloseMovie();
            imagePlayTimer.Enabled = false;
            imagePlaybackPos = 0;
			// Source holds either a still Image or a movie file name. Anything else fails at the
			// string cast.
			if ( tdata.Source is Image )
			{
				this.movieLoaded = false;
			}
			else
			{
				string movieName = (string)tdata.Source;
				this.LoadMovie ( movieName );
				// Seek before pausing so that the paused frame matches the saved time stamp.
				this.Position = tdata.TimeStamp;
				this.Pause ( );
			}

			if ( this.frontBuffer != null )
				this.frontBuffer.Dispose ( );
			if ( this.backBuffer != null )
				this.backBuffer.Dispose ( );
			if ( this.eraserBrush != null )
				this.eraserBrush.Dispose ( );
			if ( base.BackgroundImage != null )
				base.BackgroundImage.Dispose ( );
			
			// copy buffers from the snapshot
			base.BackgroundImage = tdata.BaseImage;
			this.frontBuffer = tdata.PreviewImage;
			this.backBuffer = new Bitmap ( this.frontBuffer );
			// The eraser texture comes from the unmarked base image, so erasing reveals the
			// original frame rather than the saved markup.
			this.eraserBrush = new TextureBrush ( tdata.BaseImage );
			// An active eraser pen still refers to the disposed brush, so it is rebound to the new
			// one.
			if ( erasing )
			{
				Pen p = this.CurrentPen;
				p.Brush = this.eraserBrush;
				CurrentPen = p;
			}

			// adjust the current pen width
			if ( this.frontBuffer.Width > this.frontBuffer.Height )
			{
				currentPen.Width = basePenWidth * ( (float)this.frontBuffer.Width / (float)baseZoomWidth );
			}
			else
			{
				currentPen.Width = basePenWidth * ( (float)this.frontBuffer.Height / (float)baseZoomHeight );
			}
			if ( tdata.Source is Image )
			{
				// force our clipping region to be set correctly
				this.CalculateVideoRect ( );
			}
			// rebuild the pen and sketch history
            if (tdata.Strokes != null && tdata.Pens != null)
            {
                // The lists are shared with tdata rather than copied, so later strokes also change
                // the thumbnail's lists.
                sketch = tdata.Strokes;
                penList = tdata.Pens;
            }
            else
            {
                sketch = new List<SketchData>();
                penList = new List<Pen>();
            }
			
			// The history must agree with this flag, or ClearSketch would skip a non-empty
			// restored sketch.
			emptySketch = (this.sketch.Count == 0 );
			undoStack.Clear ( );
		}

		/// <summary>
		/// Takes cleanup actions when a new movie is loaded
		/// </summary>
		protected override void OnMediaChanged()
		{
			base.OnMediaChanged ();
			Size s = this.MovieSize;
            // Both lists are replaced together because the pen indexes in one refer to the other.
            sketch = new List<SketchData>();
            penList = new List<Pen>();
			return;
		}

		/// <summary>
		/// Update the video surface with the sketch. Many side-effects.
		/// </summary>
		/// <param name="clip">Dirty rectangle to update</param>
		private void DrawScribble(Rectangle clip)
		{
			// Converts a client-space clip into image space by removing the video offset and
			// dividing by VideoScale. The result is widened by one pixel to cover antialiasing.
			if ( frontBuffer != null ) 
			{
				Graphics g = Graphics.FromImage(frontBuffer);
				Rectangle r = this.VideoRect;
				float scale = this.VideoScale;
				RectangleF rf = clip;
				rf.Offset ( -r.X, -r.Y );
				rf.X /= scale;
				rf.Y /= scale;
				rf.Width /= scale;
				rf.Height /= scale;
				rf.Inflate ( 1, 1 );

				g.Clip = new Region ( rf );

				// Non-freehand shapes are redrawn whole on each move, so the previous outline is
				// first restored from the back buffer.
				if ( DrawingMode.FreeHand != mode )
				{
					// 'erase' the current stroke scratch by copying from backbuffer
					g.DrawImage ( backBuffer, rf, rf, GraphicsUnit.Pixel );
				}

				g.SmoothingMode = SmoothingMode.HighQuality;
				try
				{
					if ( mode == DrawingMode.Text )
					{
						g.TranslateTransform ( ( lastPtI.X - this.VideoRect.X ) / this.VideoScale,
							( lastPtI.Y - this.VideoRect.Y ) / this.VideoScale );
						g.FillPath ( ( currentPen.Brush == null )? new SolidBrush ( currentPen.Color ): currentPen.Brush, stroke );
					}
					else
						g.DrawPath ( currentPen, stroke );
				}
				catch ( System.OutOfMemoryException )
				{
					System.Console.WriteLine ( "Paths are crashing" );
				}

				Invalidate ( clip );
			}
		}

		/// <summary>
		/// record the current text string as a floating text to be placed
		/// by the user
		/// </summary>
		/// <param name="text">text to overlay</param>
		/// <param name="font">font of the text</param>
		public void SetFloatingText ( string text, Font font )
		{
			if ( text == string.Empty )
				return;
			if ( font == null )
				return;
			this.Mode = DrawingMode.Text;
			// Converts points to pixels at the buffer's resolution. For example, 12 pt at 96 dpi
			// gives 16 px. This needs a loaded frame, because frontBuffer is dereferenced here.
			float emSize = font.SizeInPoints / 72f * this.frontBuffer.VerticalResolution;

			this.stroke.AddString ( text, font.FontFamily, (int)font.Style, emSize, new Point ( 0, 0 ), new StringFormat ( ) );
			
			Matrix mtrx = new Matrix ( );
			// Divides by VideoScale so that the text keeps its on-screen size on the
			// full-resolution buffer, then moves the path's bounds to the origin so it can be
			// placed by offset.
			float scale = 1f / VideoScale;
			mtrx.Scale ( scale, scale );
			RectangleF r = stroke.GetBounds ( );
			mtrx.Translate ( -r.X, -r.Y );
			stroke.Transform ( mtrx );
			// Text floats with the mouse until the next mouse down commits it.
			inking = true;
		}

		/// <summary>Clears presentation markup from the current frame</summary>
		public void ClearSketch ( )
		{
            ClearSketch(false);
		}

		/// <summary>Clears presentation markup from the current frame</summary>
		public void ClearSketch ( bool reversible )
		{
			if ( ! emptySketch )
			{
				this.undoStack.Clear ( );
				this.stroke.Reset ( );
				using ( Graphics g = Graphics.FromImage ( this.backBuffer ) )
				{
					// Restores both buffers from the pristine base image.
					g.DrawImageUnscaled ( base.BackgroundImage, 0, 0 );
				}

				using ( Graphics g = Graphics.FromImage ( this.frontBuffer ) )
				{
					g.DrawImageUnscaled ( base.BackgroundImage, 0, 0 );
				}

				emptySketch = true;
				Invalidate ( );

                // A reversible clear is stored as a Clear marker, so undo can bring back the
                // earlier strokes. Consecutive clears are merged into one.
                if ( reversible )
                {
					// record this clear on the reversible stack
					if ( this.sketch.Count != 0 &&
							this.sketch[this.sketch.Count - 1].action != ActionType.Clear )
	                {
						SketchData sd = new SketchData ( );
						sd.action = ActionType.Clear;
						sketch.Add( sd );
						this.OnSketchChanged();
	                }
                }
                else
                {
                    // A non-reversible clear drops the history, so Undo has nothing to return to.
                    sketch = new List<SketchData>();
                    penList = new List<Pen>();
                }
                Invalidate();
			}
		}

		/// <summary>Undo the last markup operation</summary>
		public void Undo ( )
		{
			// Undo does nothing on an empty history.
			if ( this.sketch.Count == 0 )
				return;
			SketchData sd = (SketchData)this.sketch[this.sketch.Count - 1];
			this.sketch.RemoveAt ( this.sketch.Count - 1 );
			this.undoStack.Add ( sd );
			this.DrawSketch ( );
			this.OnSketchChanged();
		}

		/// <summary>Redo the last operation that was undone</summary>
		public void Redo ( )
		{
			// Redo does nothing when nothing has been undone.
			if ( this.undoStack.Count == 0 )
				return;
			SketchData sd = (SketchData)this.undoStack[this.undoStack.Count - 1];
			this.undoStack.RemoveAt ( this.undoStack.Count - 1 );
			this.sketch.Add ( sd );
			this.OnSketchChanged();
			this.DrawSketch ( );
		}

		/// <summary>Draw the current sketch as a sequence of retained graphics operations</summary>
		private void DrawSketch ( )
		{
			using ( Graphics g = Graphics.FromImage ( this.backBuffer ) )
			{
				g.DrawImageUnscaled ( base.BackgroundImage, 0, 0 );
				g.SmoothingMode = SmoothingMode.HighQuality;
				int i;
				// Scans back to the most recent Clear marker. Only the operations after it are
				// replayed, so i is -1 when there is none.
				for ( i = this.sketch.Count - 1; i >= 0; i-- )
				{
					SketchData sd = (SketchData)this.sketch[i];
					if ( sd.action == ActionType.Clear )
						break;
				}
				// The sketch is empty when nothing follows the last Clear, including the case of
				// an empty list.
				this.emptySketch = ( i + 1 >= this.sketch.Count );
				for ( int j = i + 1; j < this.sketch.Count; j++ )
				{
					try 
					{
						SketchData sd = (SketchData)this.sketch[j];
						
						if ( sd.action == ActionType.FillStroke )
							g.FillPath ( ( ( Pen )this.penList[sd.penIdx] ).Brush == null ?
								new SolidBrush ( ((Pen)this.penList[sd.penIdx]).Color ) :
								((Pen)this.penList[sd.penIdx]).Brush, sd.stroke );
						else
							g.DrawPath ( ((Pen)this.penList[sd.penIdx]), sd.stroke );
					}
					catch ( OutOfMemoryException )
					{
					}
				}
				
			}
			using ( Graphics g = Graphics.FromImage ( this.frontBuffer ) )
			{
				// The front buffer is rebuilt from the back buffer, which also drops any stroke
				// that was in progress.
				g.DrawImageUnscaled ( this.backBuffer, 0, 0 );
			}				
			this.Invalidate ( ); 
		}

		//
		// mouse handling
		//

		/// <summary>
		/// Called when the left mouse button is clicked: display the (possibly modified) 
		/// frame to be marked up.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnClick(EventArgs e)
		{
			// While sketching on a paused frame, clicks draw, so they are not passed on to the
			// player's click handling.
			if ( this.sketchingEnabled && ! IsPlaying )
			{
				// don't do the required base.OnClick()
			}
			else
				base.OnClick ( e );
		}

		/// <summary>Handle mouse move events in sketch mode to update the image accordingly</summary>
		/// <param name="e">The event arguments</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// check to see if the cursor needs to be restored
			if ( cursorHidden )
			{
				// Shows the cursor again once the pointer is dragged outside the control.
				Rectangle r = this.ClientRectangle;
				if ( ! r.Contains ( e.Location ) )
				{
					cursorHidden = false;
					Cursor.Show ( );
				}
			}
			else
			{ // make sure we hide the cursor in sketch mode
				if ( this.sketchingEnabled && ( ! this.IsPlaying ) )
				{
					Rectangle r = this.ClientRectangle;
					if ( r.Contains ( e.Location ) && ( ! cursorHidden ) )
					{
						cursorHidden = true;
						Cursor.Hide ( );
					}
				}
			}

			Point np = e.Location;
			if( inking )
			{
				// process inking steps of all stripes
				// eliminate garbage mouse moves
				if ( ! lastPtI.Equals ( np ) )
				{
					// got a new point -- no garbage here
					PointF pt = new PointF();
					// Converts the client point to image space, for example (x − VideoRect.X) /
					// VideoScale.
					pt.X = ( np.X - this.VideoRect.X ) / this.VideoScale;
					pt.Y = ( np.Y - this.VideoRect.Y ) / this.VideoScale;
					if( DrawingMode.FreeHand == mode )
					{
						// Add the first and last straight line segment to the stroke
						Rectangle r = this.VideoRect;
						// Re-entering the video area starts a new figure, so the re-entry is not
						// joined to the exit point.
						if ( r.Contains ( np ) && ! r.Contains ( lastPtI ) )
							this.stroke.StartFigure ( );
						if ( r.Contains ( np ) || r.Contains ( lastPtI ) )
						{
							// possible overlap -- adjust the points so the line does not entirely overlap
							if ( pt.Y == lastPtF.Y )
							{
								if ( this.linelist.Count >= 2 )
								{
									PointF twoAgo = (PointF)this.linelist[this.linelist.Count - 2];
									if ( twoAgo.Y == pt.Y && twoAgo.X < lastPtF.X && pt.X < lastPtF.X )
										pt.Y += .25f;
								}
							} 
							else if ( pt.X == lastPtF.X && this.linelist.Count >= 2 )
							{
								PointF twoAgo = (PointF)this.linelist[this.linelist.Count - 2];
								if ( twoAgo.X == pt.X && twoAgo.Y < lastPtF.Y  && pt.Y < lastPtF.Y )
									pt.X += .25f;
							}

							// A stroke that begins outside the video area first seeds the list
							// with its entry point.
							if ( ! r.Contains ( lastPtI ) && this.linelist.Count == 0 )
							{
								lastPtF.X = ( lastPtI.X - this.VideoRect.X ) / this.VideoScale;
								lastPtF.Y = ( lastPtI.Y - this.VideoRect.Y ) / this.VideoScale;
								linelist.Add ( lastPtF );
							}

							this.linelist.Add ( pt );
							

						RectangleF clip = new RectangleF (
								Math.Min ( lastPtF.X, pt.X ),
								Math.Min ( lastPtF.Y, pt.Y ),
								Math.Abs ( lastPtF.X - pt.X ),
								Math.Abs ( lastPtF.Y - pt.Y ) );

						// Invalidate half the pen width plus a pixel around the segment. The
						// eraser gets four more pixels so that its outline ring is also removed.
						float sw = currentPen.Width * .5f + 1; // use 1 additional px wide
						if ( erasing )
						{
							// add space for the callipers to be fully erased
							sw += 4; 
						}
						clip.Inflate ( sw, sw );

						
						{
							Graphics g = Graphics.FromImage ( this.frontBuffer );
							try
							{
								g.SmoothingMode = SmoothingMode.HighQuality;
								// Opaque pens draw a single segment. Translucent pens restore the
								// area from the back buffer and redraw the whole polyline, so
								// overlapping segments do not darken.
								if ( currentPen.PenType != PenType.SolidColor || currentPen.Color.A == 255 )
								{
									g.DrawLine ( currentPen, lastPtF, pt );
								}
								else
								{
									Rectangle rect = Rectangle.Ceiling ( clip );
									g.SetClip ( rect );
									g.DrawImage ( this.backBuffer, rect, rect, GraphicsUnit.Pixel );
									g.DrawLines ( currentPen, linelist.ToArray ( ) );
								}
							}
							finally
							{
								if ( g != null )
									g.Dispose ( );
							}
						}
						// Leaving the video area flushes the collected points into the stroke and
						// starts a new figure.
						if ( ! r.Contains ( np ) )
						{
							// we're going outside, finalize this stroke
							this.stroke.AddLines ( linelist.ToArray ( ) );
							this.stroke.StartFigure ( );
							this.linelist.Clear ( );
						}
						// Converts the dirty rectangle back to client space before invalidating.
						clip.X = clip.X * this.VideoScale + this.VideoRect.X;
						clip.Y = clip.Y * this.VideoScale + this.VideoRect.Y;
						clip.Width *= this.VideoScale;
						clip.Height *= this.VideoScale;
						clip.Inflate ( 1, 1 );
						this.Invalidate ( Rectangle.Ceiling ( clip ) );
						}
						this.lastPtF.X = pt.X;
						this.lastPtF.Y = pt.Y;
					}
					else if( mode == DrawingMode.Line )
					{
						// Draw a straight line
						this.ClearStrokeFromFront ( );
						this.stroke.Reset ( );
						this.stroke.AddLine ( lastPtF, pt );
						this.DrawStrokeToFront ( );
					}
					else if( mode == DrawingMode.Circle )
					{
						// Draw a circle centered around begin point
						float deltaX = pt.X - lastPtF.X;
						float deltaY = pt.Y - lastPtF.Y;
						float hypotenus = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY );
						// The radius is the drag distance plus the pen width plus ten reference
						// units scaled to the image. For a 1920-wide frame with NominalZoomWidth
						// 100, that adds 192.
						float c = currentPen.Width + hypotenus;
						{
							// adjust the drawn radius
							if ( frontBuffer.Width > frontBuffer.Height )
							{
								c += 10f * frontBuffer.Width / baseZoomWidth;
							}
							else
							{
								c += 10f * frontBuffer.Height / baseZoomHeight;
							}
						}
						RectangleF r = new RectangleF ( lastPtF, new SizeF ( ) );
						r.Inflate ( c, c );
						this.ClearStrokeFromFront ( );
						this.stroke.Reset ( );
						this.stroke.AddEllipse ( r );
						this.DrawStrokeToFront ( );
					}
					else if ( DrawingMode.Cross == mode )
					{
						RectangleF r = new RectangleF ( lastPtF, new SizeF ( ) );
						float diagLength;
						if ( frontBuffer.Width > frontBuffer.Height )
						{
							diagLength = (float)frontBuffer.Width / (float)baseZoomWidth * 10 + currentPen.Width;
						}
						else
						{
							diagLength = (float)frontBuffer.Height / (float)baseZoomHeight * 10 + currentPen.Width;
						}
						float deltaX = pt.X - lastPtF.X;
						float deltaY = pt.Y - lastPtF.Y;
						float hypotenus = (float)Math.Sqrt(deltaX * deltaX + deltaY * deltaY );
						diagLength += hypotenus;
						r.Inflate ( diagLength, diagLength );
						this.ClearStrokeFromFront ( );
						// The cross widens as it is dragged: half the drag distance is added to
						// its starting width. OnMouseUp restores the width before committing.
						currentPen.Width = crossStartWidth + hypotenus / 2;
						this.stroke.Reset ( );
						this.stroke.AddLine ( r.Left, r.Top, r.Right, r.Bottom );
						this.stroke.StartFigure ( );
						this.stroke.AddLine ( r.Right, r.Top, r.Left, r.Bottom );
						this.DrawStrokeToFront ( );
					}
					else if ( mode == DrawingMode.Text )
					{
						// erase the previous text, don't use stroke bounds
						// because wee want to be neat
						ClearStrokeFromFront ( lastPtF );
						FillStrokeToFront ( pt );
						lastPtF = pt;
					}
				}
				else
				{
					System.Console.WriteLine ( "Mouse move with 0 delta {0}", np );
				}
			}

			// pass along the event to the video display for mouse operations
			// process inking here

			if ( ! IsPlaying && this.sketchingEnabled )
			{
				// refresh the last and current position to remove the pen positioning
				if ( erasing || ( ! inking ) || DrawingMode.Cross == mode || DrawingMode.Circle == mode )
				{
					int r = (int)( currentPen.Width * .5f * this.VideoScale + 2 );
					if ( erasing )
					{
						r += 4;
					}
					Rectangle clip = new Rectangle ( lastPtI.X, lastPtI.Y, 0, 0 );
					clip.Inflate ( r, r );
					this.Invalidate ( clip );
					clip.X = e.X - r;
					clip.Y = e.Y - r;
					this.Invalidate ( clip );
				}
			}
			// Updated on every move, not only while inking, because painting uses it for the pen
			// preview.
			lastPtI = np;
			base.OnMouseMove (e);
		}

		private void DrawLineToScratch ( PointF lastPtF, PointF nxtpt )
		{
			using ( Graphics g = Graphics.FromImage ( this.backBuffer ) )
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				g.SmoothingMode = SmoothingMode.HighQuality;
				try
				{
					g.DrawLine ( this.currentPen, lastPtF, nxtpt );
				}
				catch
				{
					System.Console.WriteLine ( "Paths are crashing" );
				}
			}
			{
				RectangleF r = new RectangleF ( );

				System.Console.WriteLine ( "Add line {0} {1}", lastPtF, nxtpt );

				// set the invalid area
				if ( lastPtF.X < nxtpt.X )
				{
					r.X = lastPtF.X;
					r.Width = nxtpt.X - lastPtF.X;
				}
				else
				{
					r.X = nxtpt.X;
					r.Width = lastPtF.X - nxtpt.X;
				}
				if ( lastPtF.Y < nxtpt.Y )
				{
					r.Y = lastPtF.Y;
					r.Height = nxtpt.Y - lastPtF.Y;
				}
				else
				{
					r.Y = nxtpt.Y;
					r.Height = lastPtF.Y - nxtpt.Y;
				}
				{
					float inflater = currentPen.Width * .5f;
					r.Inflate ( inflater, inflater );
					r.X = r.X * this.VideoScale + this.VideoRect.X;
					r.Y = r.Y * this.VideoScale + this.VideoRect.Y;
					r.Width *= this.VideoScale;
					r.Height *= this.VideoScale;
					r.Inflate ( 2, 2 );
					Invalidate ( );
				}
			}
		}

		/// <summary>
		/// Draw the current stroke to the front buffer. 
		/// </summary>
		private void DrawStrokeToFront()
		{
			this.DrawStrokeToFront(RectangleF.Empty);
		}

		/// <summary>
		/// Draw the current stroke to the front buffer. If it must be clipped,
		/// the clip rectangle may be provided. Note that the clip rectangle is 
		/// normal display space, not backbuffer space.
		/// </summary>
		/// <param name="clipRect">rectangle that contains the entire stroke to be drawn</param>
		private void DrawStrokeToFront(RectangleF clipRect) 
		{
			using ( Graphics g = Graphics.FromImage ( frontBuffer ) )
			{
				// setup clip rectangle, copy uncomitted portion.
				// Draw stroke with currentPen
				try
				{
					// An empty rectangle means no clip is set and the invalid area comes from the
					// stroke's bounds, including the pen width.
					if ( clipRect != RectangleF.Empty )
					{
						RectangleF frc = clipRect;
						frc.Inflate ( 1, 1 );
						g.SetClip ( Rectangle.Ceiling ( frc ) );
					}
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.DrawPath ( currentPen, stroke );
				}
				catch ( System.OutOfMemoryException )
				{
					System.Console.WriteLine ( "Paths are crashing." );
				}
			}
			// set the invalid area
			{
				RectangleF r;
				if ( clipRect != RectangleF.Empty )
				{
					r = clipRect;
				}
				else
				{
					r = stroke.GetBounds ( new Matrix ( ), currentPen );
				}
				r.X = r.X * this.VideoScale + this.VideoRect.X;
				r.Y = r.Y * this.VideoScale + this.VideoRect.Y;
				r.Width *= this.VideoScale;
				r.Height *= this.VideoScale;
				r.Inflate ( 1, 1 );
				this.Invalidate ( Rectangle.Ceiling ( r ) );
			}
		}

		private void FillStrokeToFront(PointF offset )
		{
			using ( Graphics g = Graphics.FromImage ( frontBuffer ) )
			{
				g.TranslateTransform ( offset.X, offset.Y );
				try
				{
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.FillPath ( ( currentPen.Brush == null )? new SolidBrush ( currentPen.Color ): currentPen.Brush, stroke );
				}
				catch ( System.OutOfMemoryException )
				{
					System.Console.WriteLine ( "Paths are crashing." );
				}
			}
			// set the invalid area
			{
				RectangleF r = stroke.GetBounds ( );
				r.Offset(offset);
				r.X = r.X * this.VideoScale + this.VideoRect.X;
				r.Y = r.Y * this.VideoScale + this.VideoRect.Y;
				r.Width *= this.VideoScale;
				r.Height *= this.VideoScale;
				r.Inflate ( 1, 1 );
				this.Invalidate ( Rectangle.Ceiling ( r ) );
			}
		}
		private void ClearStrokeFromFront ()
		{
			ClearStrokeFromFront ( new PointF ( 0, 0 ) );
		}

		private void ClearStrokeFromFront( PointF offset )
		{
			// The bounds include the pen width, so the full thickness of the outline is restored
			// from the back buffer.
			RectangleF r = this.stroke.GetBounds ( new Matrix ( ), currentPen );
			r.Offset ( offset );
			ClearFrontRect ( r, true );
		}

		/// <summary>
		/// Clear a rectangle from the front image, and optionally request it be 
		/// repainted.
		/// </summary>
		/// <param name="clrRect">rectangle that is cleared, and optionally repaints the rect.</param>
		/// <param name="invalidate">True if the cleared rectangle is to be invalidated to
		/// repaint.</param>
		private void ClearFrontRect ( RectangleF clrRect, bool invalidate )
		{
			// erase the currently drawn stroke
			RectangleF r = clrRect;
			r.Inflate ( 1, 1 );
			using ( Graphics g = Graphics.FromImage ( frontBuffer ) )
			{
				// if we are restoring part of the image, don't
				// restore pixels outside of the frame
				Rectangle ri = Rectangle.Ceiling ( r );
				Rectangle rimg = new Rectangle ( new Point ( ), frontBuffer.Size );
				ri.Intersect ( rimg );
				g.DrawImage ( backBuffer, ri, ri, GraphicsUnit.Pixel );
			}
			if ( invalidate )
			{
				RectangleF q = clrRect;
				q.X = q.X * this.VideoScale + this.VideoRect.X;
				q.Y = q.Y * this.VideoScale + this.VideoRect.Y;
				q.Width *= this.VideoScale;
				q.Height *= this.VideoScale;
				q.Inflate ( 1, 1 );
				this.Invalidate ( Rectangle.Ceiling ( q ) );
			}
		}
		
		/// <summary>
		/// Handle mouse up by incorporating the last operation into the image
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left )
			{
				if ( ! ClientRectangle.Contains ( e.Location ) && cursorHidden )
				{
					cursorHidden = false;
					Cursor.Show ( );
				}

				if ( inking && mode != DrawingMode.Text )
				{
					inking = false;
					// Pending points are flushed. A single click becomes a quarter-pixel line, so
					// the round caps still draw a visible dot.
					if ( DrawingMode.FreeHand == mode )
					{
						if ( linelist.Count >= 2 )
							stroke.AddLines ( linelist.ToArray ( ) );
						else if ( linelist.Count == 1 )
						{
							PointF pt2 = new PointF ( );
							pt2.X = lastPtF.X;
							pt2.Y = lastPtF.Y + .25f;
							stroke.AddLine ( lastPtF, pt2 );
							this.DrawStrokeToFront ( );
						}
						linelist.Clear ( );
					}
					if ( stroke.PointCount > 0 )
					{
						// An eraser stroke on an empty sketch is not recorded, since it would
						// change nothing.
						if ( (!emptySketch) || ( ! erasing ) )
						{
							// undo temporary widening for cross action
							float oldbpw = 1;	// don't touch anything
							if ( DrawingMode.Cross == mode )
							{
								// The cross is committed at its widened width through the setter,
								// so a pen of that width enters penList. currentPen.Width is first
								// reset so that lastPen keeps the original width.
								float narrow = currentPen.Width;
								currentPen.Width = crossStartWidth;
								Pen cp = CurrentPen;
								cp.Width = narrow / ( frontBuffer.Width > frontBuffer.Height ? (float)frontBuffer.Width / (float)baseZoomWidth : (float)frontBuffer.Height / (float)baseZoomHeight );
								oldbpw = this.basePenWidth;
								CurrentPen = cp;
							}
							// save the current stroke in the sketch and commit to the backbuffer
							CommitStroke(erasing? ActionType.Erase: ActionType.DrawStroke);
							if ( DrawingMode.Cross == mode )
							{
								// clean up by removing the current buffers and restoring the current pen
								int r = (int)( currentPen.Width * .5f * this.VideoScale + 2 );
								Rectangle clip = new Rectangle ( lastPtI.X, lastPtI.Y, 0, 0 );
								clip.Inflate ( r, r );
								this.Invalidate ( clip );
								// After a cross is committed, the pen and base width in use before
								// the gesture are restored.
								currentPen = this.lastPen;
								basePenWidth = oldbpw;
							}
						}
					}
					// Clearing the last point keeps the next gesture from joining onto this one.
					lastPtF = PointF.Empty;
					lastPtI = Point.Empty;
				}
			}
			base.OnMouseUp (e);
		}

		/// <summary>
		/// Handle mouse down by processing to be used in generating the next markup to the image
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Left && 
					this.sketchingEnabled && ( ! this.IsPlaying ) )
			{
				if ( mode != DrawingMode.Text )
				{
					inking = true;
					float scale = this.VideoScale;
					lastPtF.X = ( e.X - this.VideoRect.X ) / scale;
					lastPtF.Y = ( e.Y - this.VideoRect.Y ) / scale;
					lastPtI = e.Location;
					if ( DrawingMode.FreeHand == mode )
					{
						this.linelist.Add ( lastPtF );
					}
					else if ( DrawingMode.Circle == mode )
					{
						RectangleF r = new RectangleF ( lastPtF, new SizeF ( ) );
						float rad;
						if ( frontBuffer.Width > frontBuffer.Height )
						{
							rad = (float)frontBuffer.Width / (float)baseZoomWidth * 10 + currentPen.Width;
						}
						else
						{
							rad = (float)frontBuffer.Height / (float)baseZoomHeight * 10 + currentPen.Width;
						}
						r.Inflate ( rad, rad );
						this.stroke.AddEllipse ( r );
						this.DrawStrokeToFront ( );
					}
					else if ( DrawingMode.Cross == mode )
					{
						crossStartWidth = currentPen.Width;
						RectangleF r = new RectangleF ( lastPtF, new SizeF ( ) );
						float diagLength;
						if ( frontBuffer.Width > frontBuffer.Height )
						{
							diagLength = (float)frontBuffer.Width / (float)baseZoomWidth * 10 + currentPen.Width;
						}
						else
						{
							diagLength = (float)frontBuffer.Height / (float)baseZoomHeight * 10 + currentPen.Width;
						}
						r.Inflate ( diagLength, diagLength );
						this.stroke.AddLine ( r.Left, r.Top, r.Right, r.Bottom );
						this.stroke.StartFigure ( );
						this.stroke.AddLine ( r.Right, r.Top, r.Left, r.Bottom );
						this.DrawStrokeToFront ( );
					}
				}
				else
				{
					// draw the stroke and commit it as a fill operation
					inking = false;
					// The floating text is moved to the click position in image space and
					// committed as a fill. The mode and pen in use before the text was set are
					// then restored.
					Matrix m = new Matrix ( );
					float scale = this.VideoScale;
					m.Translate ( ( e.X - this.VideoRect.X ) / scale,
						( e.Y - this.VideoRect.Y ) / scale );
					this.stroke.Transform ( m );
					CommitStroke ( ActionType.FillStroke );
					mode = lastmode;
					currentPen = lastPen;
				}
			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Update the sketch with the most recent markup operation
		/// </summary>
		/// <param name="action">Sketch operation to record</param>
		private void CommitStroke ( ActionType action )
		{
			this.emptySketch = false;
			// Pens are compared by reference, so the same pen object always maps to the same
			// penIdx.
			if ( ! this.penList.Contains ( currentPen ) )
			{
				this.penList.Add ( currentPen );
			}
			using ( Graphics bg = Graphics.FromImage ( backBuffer ) )
			{
				bg.SmoothingMode = SmoothingMode.HighQuality;
				try
				{
					if ( mode != DrawingMode.Text )
						bg.DrawPath ( currentPen, stroke );
					else
						bg.FillPath ( ( currentPen.Brush == null )? new SolidBrush ( currentPen.Color ): currentPen.Brush, stroke );
				}
				catch ( System.OutOfMemoryException )
				{
					System.Console.WriteLine ( "Paths are crashing." );
				}
			}
			// add this stroke to the sketch's list of operations so we may undo or redo it later
			{
				SketchData sd = new SketchData ( );
				sd.penIdx = this.penList.IndexOf ( currentPen );
				sd.action = action;
				// A clone is stored because stroke is reset and reused straight afterwards.
				sd.stroke = (GraphicsPath)stroke.Clone ( );
				sketch.Add ( sd );
				stroke.Reset ( );
				// A new operation makes the undone ones unreachable, so redo is no longer
				// possible.
				undoStack.Clear ( );
				this.OnSketchChanged();
			}
		}

		/// <summary>
		/// Track the mouse when it enters the sketch mode for this image
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			this.mouseInside = true;
			if ( this.sketchingEnabled && ! this.IsPlaying )
			{
				cursorHidden = true;
				Cursor.Hide ( );
			}
			base.OnMouseEnter (e);
		}

		/// <summary>
		/// Track the mouse when it exits the sketch mode for this image
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			// erase the pen
			this.mouseInside = false;
			if ( this.sketchingEnabled && ( ! IsPlaying ) )
			{
				int i = (int)( currentPen.Width * .5f * this.VideoScale + 2 );
				if ( erasing )
				{
					i += 4;
				}
				Rectangle r = new Rectangle ( lastPtI.X, lastPtI.Y, 0, 0 );
				r.Inflate ( i, i );
				this.Invalidate ( r );
			}

			if ( cursorHidden )
			{
				cursorHidden = false;
				Cursor.Show ( );
			}

			base.OnMouseLeave (e);
		}

		//
		// handle the video control events
		//
		/// <summary>
		/// Called when the video is paused: enable sketch mode if requested.
		/// </summary>
		protected override void OnPaused()
		{
			if ( this.sketchingEnabled )
			{
				this.StartSketching ( );
			}
			base.OnPaused ( );
		}

		/// <summary>
		/// Respond to the end of a play. 
		/// </summary>
		protected override void OnCompleted()
		{
			// When playback reaches the end, it pauses, which also starts sketching when that is
			// enabled.
			Pause ( );
			base.OnCompleted ( );
		}

		/// <summary>
		/// Called when new video is being played: make sure sketches are clear
		/// </summary>
		protected override void OnPlayback()
		{
			this.StopSketching ( );
			base.OnPlayback ( );
		}

		protected override void OnMediaChanging()
		{
			base.OnMediaChanging ();
			this.StopSketching ( );
			// Set after StopSketching so that the still-image state is left only once the old
			// markup is gone.
			this.movieLoaded = true;
		}

		/// <summary>
		/// Updates the video area with the current sketch and any play-in-progress
		/// </summary>
		/// <param name="g">Graphics surface to update</param>
		/// <param name="updateRect">Window client area that contains video</param>
		protected override void PaintVideo(Graphics g, Rectangle updateRect)
		{
			// The base class paints while a movie plays or sketching is off. Otherwise the front
			// buffer is painted.
			if ( ( movieLoaded && ( IsPlaying || ( ! this.sketchingEnabled ) ) ) || BackgroundImage == null )
			{
				base.PaintVideo(g, updateRect);
				return;
			}
			RectangleF urectf = updateRect;
			Rectangle vr = this.VideoRect;

			if ( ! urectf.IsEmpty )
			{	// update the front buffer with the image
				float scale = VideoScale;
				RectangleF r = urectf;
				r.Offset ( -vr.X, -vr.Y );
				r.X /= scale;
				r.Y /= scale;
				r.Width /= scale;
				r.Height /= scale;
				
				// The image-space rectangle is grown outward to whole pixels, so scaled blits
				// cover the whole update area without seams.
				int r1 = (int)r.X; int r2 = (int)r.Y;
				r.Inflate ( r.X - r1, r.Y - r2 );
				r.Width = (float)Math.Ceiling ( r.Width );
				r.Height = (float)Math.Ceiling ( r.Height );

				urectf.X = r.X * scale + vr.X;
				urectf.Y = r.Y * scale + vr.Y;
				urectf.Width = r.Width * scale;
				urectf.Height = r.Height * scale;

				// SourceCopy replaces the pixels in place. SourceOver is restored afterwards for
				// the pen preview drawn on top.
				g.CompositingMode = CompositingMode.SourceCopy;
				g.DrawImage ( frontBuffer, urectf, r, GraphicsUnit.Pixel );
				g.CompositingMode = CompositingMode.SourceOver;
			}
			
			if ( sketchingEnabled && ( ! IsPlaying ) && mouseInside )
			{
				// The pen preview is drawn as a filled dot, or as a black ring when erasing.
				if ( erasing || ( ! inking ) || mode == DrawingMode.Circle ||
						mode == DrawingMode.Cross )
				{
					g.SmoothingMode = SmoothingMode.HighQuality;
					float w = currentPen.Width * .5f * this.VideoScale;
					RectangleF pr = new RectangleF ( lastPtI.X, lastPtI.Y, 0, 0 );
					pr.Inflate ( w, w );
					if ( this.ClientRectangle.Contains ( lastPtI ) )
					{
						if ( ! erasing )
						{
							g.FillEllipse ( currentPen.Brush, pr );
						}
						else
						{
							pr.Inflate ( 2, 2 );
							using ( Pen p = new Pen ( Color.Black, 4 ) )
							{
								g.DrawEllipse ( p, pr );
							}
						}
					}
				}
			}
		}

		public void SaveBuffers ( )
		{
			if ( frontBuffer != null )
				frontBuffer.Save ( "front.bmp" );
			if ( backBuffer != null )
				backBuffer.Save ( "back.bmp" );
			if ( base.BackgroundImage != null )
				base.BackgroundImage.Save ( "base.bmp" );
		}

		/// <summary>
		/// Provide the device-dependent information about the current markup for the thumbnail
		/// (used for video source indexing)
		/// </summary>
		/// <param name="td">a thumbnail data instance</param>
		public void GetThumbPreview ( ThumbnailData td )
		{
			// Hands over the live buffer itself, not a copy.
			td.PreviewImage = this.frontBuffer;
		}


        /// <summary>
        /// Provide the device-independent information about the current
        /// markup for thumbnail indexing
        /// </summary>
        /// <param name="td">thumbnail data instance</param>
		public void GetThumbData ( ThumbnailData td )
		{
			// The lists are shared, not copied, so later edits also show up in td.
			td.Strokes = this.sketch;
			td.Pens = this.penList;
			td.TimeStamp = this.Position;
            td.PreviewImage = new Bitmap(this.frontBuffer);
            td.BaseImage = new Bitmap(base.BackgroundImage);
		}

        #region BaseClass override methods

		/// <summary>
		/// Get whether the video player is playing back
		/// </summary>
		public override bool IsPlaying 
		{
			// A still image plays only through the timer, so the base player's state applies only
			// when a movie is loaded.
			get { return movieLoaded ? base.IsPlaying : imagePlayTimer.Enabled; }
		}

		/// <summary>
		/// Start playing back a media clip
		/// </summary>
		public override void Play ( )
		{
            if (movieLoaded)
				base.Play ( );
			else
			{
                // Playback that has reached the end restarts from zero.
                if (imagePlaybackPos == MAX_IMAGE_TIME)
                    Position = 0;
                imagePlayTimer.Enabled = true;
                OnPlayback();
			}
		}
		/// <summary>
		/// Pause the media player at its current position.
		/// </summary>
		public override void Pause (  )
		{
            if (movieLoaded)
			{
				base.Pause();
			}
			else
			{
                imagePlayTimer.Enabled = false;
                OnPaused();
			}
		}
		
		/// <summary>
		/// Set or get the absolute position in the current media
		/// </summary>
		public override long Position
		{
			get
			{
				return movieLoaded ? base.Position : imagePlaybackPos;
			}
			set
			{
                if (movieLoaded)
                    base.Position = value;
                else
                {
                    // Still-image positions are limited to 0..MAX_IMAGE_TIME. OnPositionChanged
                    // fires only on a real change.
                    if (value < 0 || value > MAX_IMAGE_TIME)
                        throw new ArgumentOutOfRangeException();
                    if (value != imagePlaybackPos)
                    {
                        imagePlaybackPos = (int)value;
                        OnPositionChanged();
                    }
                }
			}
		}
		/// <summary>
		/// Return the duration of the current media in milliseconds
		/// </summary>
		public override long Duration
		{
			get
			{
				return movieLoaded ? base.Duration : MAX_IMAGE_TIME;
			}
		}
		#endregion

	}
}
