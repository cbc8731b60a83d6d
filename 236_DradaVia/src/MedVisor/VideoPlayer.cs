using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradaVia.MedVisor
{
	/// <summary>
	/// Plays a movie file through DirectShow (DSMovie) or shows a still image, fitted into the control
	/// with its aspect kept (VideoRect, VideoScale). While a movie plays a timer polls its events and
	/// position. Derived classes hook the On... methods, which raise the events of the same names.
	/// </summary>
	[DesignerCategory("Code")]
	internal class VideoPlayer : Control
	{
		private const int PollInterval = 100;
		private Movie movie;
		private readonly Timer pollTimer = new Timer();
		private Rectangle videoRect;
		private float videoScale = 1f;

		public event EventHandler PlaybackStarted;
		public event EventHandler Paused;
		public event EventHandler Stopped;
		public event EventHandler Completed;
		public event EventHandler PositionChanged;

		public VideoPlayer()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			pollTimer.Interval = PollInterval;
			pollTimer.Tick += new EventHandler(pollTimer_Tick);
		}

		/// <summary>
		/// Opens a movie file. False, with the current media left as it is, when it can't be played
		/// (a missing file, or no renderer for it on this computer).
		/// </summary>
		public virtual bool LoadMovie(string filename)
		{
			DSMovie m = new DSMovie(filename);
			if (m.Status == Movie.MovieStatus.NotLoaded)
			{
				m.Dispose();
				return false;
			}
			OnMediaChanging();
			CloseMovie();
			movie = m;
			movie.ConnectWindow(Handle);
			CalculateVideoRect();
			OnMediaChanged();
			Invalidate();
			return true;
		}

		public void CloseMovie()
		{
			pollTimer.Stop();
			if (movie != null)
			{
				movie.Dispose();
				movie = null;
			}
		}

		public virtual bool IsPlaying
		{
			get { return movie != null && movie.Status == Movie.MovieStatus.Playing; }
		}

		public virtual void Play()
		{
			if (movie == null)
				return;
			movie.Play();
			pollTimer.Start();
			OnPlayback();
		}

		public virtual void Pause()
		{
			if (movie == null)
				return;
			pollTimer.Stop();
			movie.Pause();
			OnPaused();
		}

		public void Stop()
		{
			if (movie == null)
				return;
			pollTimer.Stop();
			movie.Stop();
			OnStopped();
		}

		/// <summary>The position in the movie, in its own units (100 ns for DirectShow).</summary>
		public virtual long Position
		{
			get { return movie != null ? movie.Position : 0; }
			set
			{
				if (movie == null)
					return;
				movie.Position = value;
				OnPositionChanged();
			}
		}

		public virtual long Duration
		{
			get { return movie != null ? movie.Duration : 0; }
		}

		/// <summary>The native size of the movie, or of the still image.</summary>
		public Size MovieSize
		{
			get
			{
				if (movie != null)
					return movie.NativeSize;
				Image img = BackgroundImage;
				return img != null ? img.Size : Size.Empty;
			}
		}

		/// <summary>The frame shown now, as a new image the caller owns; null without a movie.</summary>
		public Image GetCurrentFrame()
		{
			return movie != null ? movie.GetCurrentFrame() : null;
		}

		/// <summary>Where the media is drawn in the control.</summary>
		protected Rectangle VideoRect { get { return videoRect; } }

		/// <summary>Control pixels per media pixel.</summary>
		protected float VideoScale { get { return videoScale; } }

		/// <summary>Fits the media into the control, centred, keeping its aspect.</summary>
		public void CalculateVideoRect()
		{
			Size s = MovieSize;
			Rectangle client = ClientRectangle;
			if (s.Width <= 0 || s.Height <= 0 || client.Width <= 0 || client.Height <= 0)
			{
				videoRect = client;
				videoScale = 1f;
			}
			else
			{
				videoScale = Math.Min((float)client.Width / s.Width, (float)client.Height / s.Height);
				int w = (int)(s.Width * videoScale + 0.5f), h = (int)(s.Height * videoScale + 0.5f);
				videoRect = new Rectangle((client.Width - w) / 2, (client.Height - h) / 2, w, h);
			}
			if (movie != null)
				movie.SetVideoBounds(videoRect);
			Invalidate();
		}

		protected virtual void OnMediaChanging() { }

		protected virtual void OnMediaChanged() { }

		protected virtual void OnPlayback()
		{
			if (PlaybackStarted != null)
				PlaybackStarted(this, EventArgs.Empty);
		}

		protected virtual void OnPaused()
		{
			if (Paused != null)
				Paused(this, EventArgs.Empty);
		}

		protected virtual void OnStopped()
		{
			if (Stopped != null)
				Stopped(this, EventArgs.Empty);
		}

		protected virtual void OnCompleted()
		{
			if (Completed != null)
				Completed(this, EventArgs.Empty);
		}

		protected virtual void OnPositionChanged()
		{
			if (PositionChanged != null)
				PositionChanged(this, EventArgs.Empty);
		}

		private void pollTimer_Tick(object sender, EventArgs e)
		{
			if (movie == null)
			{
				pollTimer.Stop();
				return;
			}
			movie.Update();
			OnPositionChanged();
			if (movie.Status == Movie.MovieStatus.Complete)
			{
				pollTimer.Stop();
				OnCompleted();
			}
		}

		/// <summary>Draws the media into its rectangle: the movie's renderer, or the still image.</summary>
		protected virtual void PaintVideo(Graphics g, Rectangle updateRect)
		{
			if (movie != null)
				movie.Repaint();
			else if (BackgroundImage != null)
				g.DrawImage(BackgroundImage, videoRect);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			using (Brush b = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(b, ClientRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = Rectangle.Intersect(e.ClipRectangle, videoRect);
			if (!r.IsEmpty)
				PaintVideo(e.Graphics, r);
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalculateVideoRect();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				CloseMovie();
				pollTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
