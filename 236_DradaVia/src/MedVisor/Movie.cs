/*
 * Wraps a DirectShow filter graph so that one media file can be played in a caller's window. The
 * abstract Movie defines the playback contract, and DSMovie implements it over the graph's
 * control, seeking and event interfaces plus a windowless video mixing renderer. The constructor
 * only builds the graph: a source, a video renderer and, when available, a sound renderer. Streams
 * are rendered on the first ConnectWindow call with a real handle, and that call also leaves the
 * movie paused. Every method checks the shared status field. Update must be called repeatedly to
 * detect the end of playback.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using DShowWrapper;

namespace DradaVia.MedVisor
{
	abstract class Movie : IDisposable
	{
		/// <summary>
		/// Stopped is set only inside ConnectWindow, which turns it into Paused before returning,
		/// since pMC always exists whenever a renderer control does.
		/// </summary>
		public enum MovieStatus
		{
			NotLoaded,
			NotConnected,
			Playing,
			Paused,
			Stopped,
			Complete
		}

		public abstract void Play();
		public abstract void Pause();
		public abstract void Stop();
		public abstract void Update();
		public abstract void Repaint();
		public abstract Image GetCurrentFrame();
		public abstract void ConnectWindow(IntPtr hWnd);
		public abstract void DisconnectWindow();

		public abstract MovieStatus Status { get; }
		public abstract long Duration { get; }
		public abstract long Position { get; set; }
		public abstract Size NativeSize { get; }
		public abstract void SetVideoBounds(Rectangle bndsRect);

		public abstract void Dispose();

	}


	class DSMovie : Movie
	{
		/// <summary>
		/// Of these event codes, only EC_COMPLETE is acted on, in Update.
		/// </summary>
		const int EC_COMPLETE = 0x01;

		const int EC_REPAINT = 0x05;

		const int EC_STARVATION = 0x17;


		const int EC_PAUSED = 0x0e;

		/// <summary>
		/// Graph events are signalled to the connected window with this message id. Update is what
		/// drains the queue.
		/// </summary>
		const int WM_GRAPHNOTIFY = 0x00008000;
		const Int32 E_ABORT = unchecked((int) 0x80004004);

		private IMediaControl pMC;
		private IMediaSeeking pSeek;
		private IMediaEventEx pEvent;
		private IVMRWindowlessControl9 pWC9;
		private IVMRWindowlessControl pWC7;
		/// <summary>
		/// True when the fallback VideoMixingRenderer was created, so every renderer call uses pWC7
		/// instead of pWC9.
		/// </summary>
		bool usingDX7;
		/// <summary>
		/// After rendering, ConnectWindow sets this to whether the renderer's first pin has a peer.
		/// It is exposed as HasVideo.
		/// </summary>
		bool videoConnected;
		IGraphBuilder pgb;
		IBaseFilter source;
		IBaseFilter soundRenderer;

		MovieStatus status;
		IntPtr connectedWindow = IntPtr.Zero;
		/// <summary>
		/// Counts consecutive Update calls in Playing where the current and end positions are
		/// equal.
		/// </summary>
		int endcounter;
		DsROTEntry rotentry;

		/// <summary>
		/// Each failed step returns early with status still NotLoaded: no graph, no source filter,
		/// or no video renderer. Renderer creation errors are swallowed. A missing sound renderer
		/// only skips audio rendering later.
		/// </summary>
		public DSMovie(string filename)
		{
			status = MovieStatus.NotLoaded;

			FilterGraph flg = null;
			try
			{
				flg = new FilterGraph();
			}
			catch
			{
			}

			if (flg == null)
				return;

			pgb = (IGraphBuilder) flg;

			pgb.AddSourceFilter(filename, null, out source);
			if (source == null)
				return;

			IBaseFilter videorenderer = null;
			try
			{
				videorenderer = new VideoMixingRenderer9() as IBaseFilter;
			}
			catch
			{
			}

			if (videorenderer == null)
				try
				{
					videorenderer = new VideoMixingRenderer() as IBaseFilter;
				}
				catch
				{
				}

			try
			{
				soundRenderer = new DSoundRender() as IBaseFilter;
				pgb.AddFilter(soundRenderer, "DirectSound Renderer");
			}
			catch
			{
			}

			if (videorenderer != null)
			{
				usingDX7 = (videorenderer is VideoMixingRenderer);
				pgb.AddFilter(videorenderer, "Video Mixing Renderer");
				if (usingDX7)
				{
					IVMRFilterConfig fs = (IVMRFilterConfig) videorenderer;
					fs.SetRenderingMode(VMR9Mode.VMR9Mode_Windowless);
					pWC7 = (IVMRWindowlessControl) videorenderer;
				}
				else
				{
					IVMRFilterConfig9 fs = (IVMRFilterConfig9) videorenderer;
					fs.SetRenderingMode(VMR9Mode.VMR9Mode_Windowless);
					pWC9 = (IVMRWindowlessControl9) videorenderer;
				}
				// These casts run only when a video renderer exists, so a null pMC means the movie
				// cannot be played.
				pEvent = (IMediaEventEx) pgb;
				pMC = (IMediaControl) pgb;
				pSeek = (IMediaSeeking) pgb;

				status = MovieStatus.NotConnected;
			}
		}

		~DSMovie()
		{
		}


		public override void Play()
		{
			if ((pMC != null) && (status != MovieStatus.NotConnected))
			{
				// A completed movie is stopped and rewound to zero first. Pause then spins, with a
				// one-second timeout per GetState call, for as long as it returns 0x00040217. Run
				// is issued only after that loop exits.
				if (status == MovieStatus.Complete)
				{
					pMC.Stop();
					Position = 0;
				}

				pMC.Pause();
				FILTER_STATE fs;
				while (pMC.GetState(1000, out fs) == 0x00040217)
				{
				}

				pMC.Run();
				status = MovieStatus.Playing;
			}
		}


		public override void Pause()
		{
			if ((pMC != null) && (status != MovieStatus.NotConnected))
			{
				pMC.Pause();
				FILTER_STATE fs;
				while (pMC.GetState(1000, out fs) == 0x00040217)
				{
				}

				status = MovieStatus.Paused;
			}
		}


		public override void Stop()
		{
			if ((pMC != null) && (status != MovieStatus.NotConnected))
			{
				// Status is not changed here. Callers still see Playing or Complete, and only Play
				// rewinds a completed movie.
				pMC.StopWhenReady();
			}
		}

		public override void Repaint()
		{
			// The device context comes from a Graphics on the connected window and is released
			// before that Graphics is disposed.
			if (connectedWindow == IntPtr.Zero)
				return;

			if ((pWC9 != null) || ((usingDX7) && (pWC7 != null)))
			{
				Graphics g = Graphics.FromHwnd(connectedWindow);
				IntPtr hdc = g.GetHdc();
				if (usingDX7)
					pWC7.RepaintVideo(connectedWindow, hdc);
				else
					pWC9.RepaintVideo(connectedWindow, hdc);
				g.ReleaseHdc();
				g.Dispose();
			}
		}


		public override Image GetCurrentFrame()
		{
			// Pausing first means a connected movie is left Paused after a frame grab. Null is
			// returned when there is no renderer control, the movie is not connected, or no image
			// pointer came back.
			Pause();
			if ((pWC9 != null) || ((usingDX7) && (pWC7 != null)))
			{
				if (status != MovieStatus.NotConnected)
				{
					IntPtr dibPtr;
					if (usingDX7)
						pWC7.GetCurrentImage(out dibPtr);
					else
						pWC9.GetCurrentImage(out dibPtr);

					if (dibPtr != IntPtr.Zero)
					{
						//Actual size of video
						int cx, cy, ar;
						if (usingDX7)
							pWC7.GetNativeVideoSize(out cx, out cy, out ar, out ar);
						else
							pWC9.GetNativeVideoSize(out cx, out cy, out ar, out ar);

						Bitmap b = new Bitmap(cx, cy);
						Rectangle rect = new Rectangle(0, 0, cx, cy);
						System.Drawing.Imaging.BitmapData bmpData =
							b.LockBits(rect,
							           System.Drawing.Imaging.ImageLockMode.WriteOnly,
							           System.Drawing.Imaging.PixelFormat.Format32bppRgb);

						int elements = cy*cx*4;
						byte[] rawbytes = new byte[elements];

						int pitch = cx*4;
						// Rows are copied bottom-up. With cx=2 and cy=3: elements=24, pitch=8 and
						// start=16, so source rows 0, 1 and 2 fill bytes 16-23, 8-15 and 0-7.
						int start = elements - pitch;
						// Pixel rows start 40 bytes into the returned block.
						IntPtr pScan = new IntPtr((long) dibPtr + 40);
						for (int i = 0; i < cy; i++)
						{
							Marshal.Copy(pScan, rawbytes, start, pitch);
							start -= pitch;
							pScan = new IntPtr((long) pScan + pitch);
						}
						Marshal.Copy(rawbytes, 0, bmpData.Scan0, elements);
						b.UnlockBits(bmpData);
						// The renderer's block is freed with FreeCoTaskMem after copying, and the
						// caller owns the returned Bitmap.
						Marshal.FreeCoTaskMem(dibPtr);
						return b;
					}
				}
			}
			return null;
		}


		public override void ConnectWindow(IntPtr hWnd)
		{
			// IntPtr.Zero detaches: status drops to NotConnected and the notify window is cleared.
			// A real handle on a NotConnected movie renders the streams, and the call then ends in
			// Paused.
			connectedWindow = hWnd;
			if (hWnd == IntPtr.Zero)
				status = MovieStatus.NotConnected;

			if ((pWC9 != null) || ((usingDX7) && (pWC7 != null)))
			{
				if (usingDX7)
					pWC7.SetVideoClippingWindow(hWnd);
				else
					pWC9.SetVideoClippingWindow(hWnd);

				if ((status == MovieStatus.NotConnected) && (hWnd != IntPtr.Zero))
				{
					ICaptureGraphBuilder2 icgb2 = (ICaptureGraphBuilder2) new CaptureGraphBuilder2();
					icgb2.SetFilterGraph(pgb);
					IBaseFilter vbf = null;
					if (usingDX7)
						vbf = pWC7 as IBaseFilter;
					else
						vbf = pWC9 as IBaseFilter;

					DsGuid MEDIATYPE_Video = new DsGuid("73646976-0000-0010-8000-00aa00389b71");
					DsGuid MEDIATYPE_Audio = new DsGuid("73647561-0000-0010-8000-00aa00389b71");

					// Video and audio are first rendered by media type into their renderers. Then
					// they are rendered once more with no type, so any remaining source outputs
					// get connected.
					icgb2.RenderStream(null, MEDIATYPE_Video, source, null, vbf);
					if (soundRenderer != null) icgb2.RenderStream(null, MEDIATYPE_Audio, source, null, soundRenderer);
					icgb2.RenderStream(null, null, source, null, vbf);
					if (soundRenderer != null) icgb2.RenderStream(null, null, source, null, soundRenderer);

					videoConnected = false;

					IEnumPins enumpin = null;
					vbf.EnumPins(out enumpin);
					IPin thepin = null;
					uint fetched;
					if ((enumpin != null) && (enumpin.Next(1, out thepin, out fetched) == DSResults.S_OK))
					{
						// Check if connecting to something
						IPin apin = null;
						thepin.ConnectedTo(out apin);
						videoConnected = (apin != null);
						apin = null;
						thepin = null;
					}

					enumpin = null;

					status = MovieStatus.Stopped;
					if (pMC != null)
						pMC.StopWhenReady();
				}
			}

			if (pEvent != null)
				pEvent.SetNotifyWindow(hWnd, WM_GRAPHNOTIFY, IntPtr.Zero);

			// A freshly connected graph (status Stopped) is paused with the same wait loop as
			// Pause.
			if ((pMC != null) && (status == MovieStatus.Stopped))
			{
				FILTER_STATE fs;
				pMC.Pause();
				while (pMC.GetState(1000, out fs) == 0x00040217)
				{
				}

				status = MovieStatus.Paused;
			}
		}


		public override void DisconnectWindow()
		{
			ConnectWindow(IntPtr.Zero);
		}

		public bool HasVideo
		{
			get
			{
				return videoConnected;
			}
		}

		public override long Duration
		{
			get
			{
				// All seeking members return 0 or do nothing when no graph interfaces were
				// obtained.
				if (pSeek == null)
					return 0;

				long dur;
				pSeek.GetDuration(out dur);
				return dur;
			}
		}


		public override long Position
		{
			get
			{
				if (pSeek == null)
					return 0;

				long p;
				long s;
				pSeek.GetPositions(out p, out s);
				return p;
			}
			set
			{
				if (pSeek == null)
					return;

				long end = 0;
				long p;
				// The current end is read back and passed with NoPositioning, so only the start
				// position moves.
				pSeek.GetPositions(out p, out end);

				p = value;
				pSeek.SetPositions(ref p, AM_SEEKING_SeekingFlags.AM_SEEKING_AbsolutePositioning, ref end,
				                   AM_SEEKING_SeekingFlags.AM_SEEKING_NoPositioning);
				// Seeking to or past the end while Playing calls Stop, which leaves status
				// unchanged. Seeking before the end of a Complete movie makes it Paused.
				if ((p >= end) && (status == MovieStatus.Playing))
				{
					Stop();
				}
				else if ((p < end) && (status == MovieStatus.Complete))
				{
					Pause();
				}
			}
		}


		public override void Dispose()
		{
			// The windows are detached while the interfaces still exist. After that, references
			// are dropped and a garbage collection is forced.
			DisconnectWindow();
			if (rotentry != null)
			{
				rotentry.Dispose();
				rotentry = null;
			}
			if (pMC != null)
			{
				pMC.Stop();
				pMC = null;
			}
			pWC7 = null;
			pWC9 = null;
			pEvent = null;
			pSeek = null;
			source = null;
			pgb = null;
			GC.Collect();
		}


		public override MovieStatus Status
		{
			get
			{
				return status;
			}
		}


		public override void SetVideoBounds(Rectangle bndsRect)
		{
			if ((usingDX7) && (pWC7 != null))
				pWC7.SetVideoPosition(null, new DsRectangle(bndsRect));
			else if (!usingDX7 && (pWC9 != null))
				pWC9.SetVideoPosition(null, new DsRectangle(bndsRect));
		}


		public override Size NativeSize
		{
			get
			{
				// Returns 0 by 0 without a renderer control. The last two outputs are discarded.
				int w = 0;
				int h = 0;
				int z;
				if ((usingDX7) && (pWC7 != null))
					pWC7.GetNativeVideoSize(out w, out h, out z, out z);
				else if (!usingDX7 && (pWC9 != null))
					pWC9.GetNativeVideoSize(out w, out h, out z, out z);
				return new Size(w, h);
			}
		}

		public override void Update()
		{
			if (pEvent != null)
			{
				try
				{
					int evCode;
					IntPtr param1, param2;
					// Every queued event is drained with a zero timeout until GetEvent returns
					// E_ABORT, freeing each event's parameters. Any exception ends the drain and
					// is only written to the console.
					while (E_ABORT != pEvent.GetEvent(out evCode, out param1, out param2, 0))
					{
						pEvent.FreeEventParams(evCode, param1, param2);
						if (evCode == EC_COMPLETE)
						{
							status = MovieStatus.Complete;
							if (pMC != null)
								pMC.StopWhenReady();
						}
					}
				}
				catch
				{
					Console.WriteLine("Exception while enumerating DShow events");
				}
			}

			if ((pSeek != null) && (status == MovieStatus.Playing))
			{
				// work around for EC_COMPLETE not always occurring.
				// assume it is complete when cur pos equals end pos
				long curpos;
				long endpos;
				pSeek.GetPositions(out curpos, out endpos);

				if (curpos == endpos)
				{
					// While Playing, six consecutive matches are required: the sixth match raises
					// the counter from 5 to 6, which exceeds 5, marking Complete. Any mismatch or
					// other state resets the counter.
					if (++endcounter > 5)
					{
						endcounter = 0;

						status = MovieStatus.Complete;
						if (pMC != null)
							pMC.StopWhenReady();
					}
				}
				else
					endcounter = 0;
			}
			else
				endcounter = 0;
		}
	}
}
