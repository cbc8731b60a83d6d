/*
 * Declares the static P/Invoke entry points into ManagedQuicktime.dll, which expose QuickTime
 * calls for setup, file opening, movies and controllers, playback, timing and offscreen drawing.
 * Every import uses the Cdecl convention and contains no managed logic, so any rule about call
 * order lives with the callers. Under the usual QuickTime order, InitializeQTML and EnterMovies
 * come first and ExitMovies and TerminateQTML come last. Most calls that return short pass back a
 * QuickTime status code, where zero means success.
 */
using System;
using System.Runtime.InteropServices;


namespace DradaVia.Quicktime {
	internal static class QuicktimeWrapper {
		/// <summary>
		/// Bit flags that can be combined, so mcTopLeftMovie | mcScaleMovieToFit gives 3; bit 2
		/// (value 4) has no name here.
		/// </summary>
		[Flags]
		public enum QTFlags {
			mcTopLeftMovie      = 1 << 0,     // Pin movie to upper left corner of its port.
			mcScaleMovieToFit   = 1 << 1,     // Scale movie to match controller size.
			mcNotVisible        = 1 << 3
		}

		/// <summary>
		/// All three members equal 1 and belong to different calls: the access-key flags, the
		/// OpenMovieFile permission and the NewMovieFromFile flags. Each must be cast to that
		/// call's parameter type, and Enum.ToString cannot tell them apart.
		/// </summary>
		public enum QTConstants {
			kAccessKeySystemFlag    = 1 << 0,
			fsRdPerm                = 1,
			newMovieActive                  = 1 << 0
		}

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short InitializeQTML(IntPtr flag);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void TerminateQTML();

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short EnterMovies();
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void ExitMovies();

		
		/// <summary>
		/// The access-key type string is converted by the named PStringMarshaler type rather than
		/// by default string marshaling.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short QTRegisterAccessKey([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DradaVia.Quicktime.PStringMarshaler")][In] string accessKeyType, int flags, IntPtr accessKey);

		/// <summary>
		/// Copies size bytes from srcPtr into a new handle written back through dstHndl; that
		/// handle is later released with DisposeHandle.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short PtrToHand (IntPtr srcPtr, [In][Out] ref IntPtr dstHndl, int size);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DisposeHandle (IntPtr h);
		
		/// <summary>
		/// Fills spec by reference; the spec can then be passed to OpenMovieFile.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short FSMakeFSSpec (short vRefNum, Int32 dirID, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "DradaVia.Quicktime.PStringMarshaler")][In] string fileName, [In][Out] ref FSSpec spec);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetGWorld (IntPtr port, IntPtr gdh);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetNativeWindowPort(IntPtr window);

		/// <summary>
		/// Writes the resource reference number into resRefNum; that number feeds NewMovieFromFile
		/// and must later be closed with CloseMovieFile.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short OpenMovieFile([In][Out] ref FSSpec fileSpec, [In][Out] ref short resRefNum, sbyte permission);
		
		/// <summary>
		/// resId, resName and dataRefWasChanged are raw pointers, so a caller can pass IntPtr.Zero
		/// for outputs it does not need.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short NewMovieFromFile([In][Out] ref IntPtr theMovie, short resRefNum, IntPtr resId, IntPtr resName, short newMovieFlags, IntPtr dataRefWasChanged);
	
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short CloseMovieFile(short resRefNum);
		
		/// <summary>
		/// Associates a native window with a QuickTime port; DestroyPortAssociation undoes it, and
		/// GetNativeWindowPort fetches the port for SetGWorld or SetMovieGWorld.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr CreatePortAssociation (IntPtr theWnd, IntPtr storage, int flags);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DestroyPortAssociation (IntPtr cgp);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DisposeMovie (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetMovieBox (IntPtr theMovie, [In][Out] ref QRect boxRect);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetMovieBox (IntPtr theMovie, [In][Out] ref QRect boxRect);
		
		/// <summary>
		/// Moves r in place by dh horizontally and dv vertically, so a box at left 10, top 20
		/// offset by -10, -20 starts at the origin.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void MacOffsetRect ([In][Out] ref QRect r, short dh, short dv);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr NewMovieController (IntPtr theMovie, [In][Out] ref QRect movieRect, long someFlags);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SizeWindow (IntPtr window, short w, short h, byte fUpdate);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DisposeMovieController (IntPtr mc);

		/// <summary>
		/// Converts a Win32 MSG into an EventRecord so that MCIsPlayerEvent can give it to the
		/// controller.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int NativeEventToMacEvent ([In][Out] ref MSG nativeEvent, [In][Out] ref EventRecord macEvent);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int MCIsPlayerEvent (IntPtr mc, [In][Out] ref EventRecord e);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int MCDoAction (IntPtr mc, short action, IntPtr param);
		
		/// <summary>
		/// Converts an integer to 16.16 fixed point, so 1 becomes 65536, which suits MCDoAction
		/// parameters that take fixed values.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int Long2Fix (int x);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern long MCIdle (IntPtr mc);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void StartMovie (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void StopMovie (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void GoToBeginningOfMovie (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short UpdateMovie (IntPtr theMovie);
		
		/// <summary>
		/// Gives QuickTime time to service the movie, limited by maxMilliSecToUse.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void MoviesTask (IntPtr theMovie, int maxMilliSecToUse);
		
		/// <summary>
		/// The returned value is in the movie's time scale; with a scale of 600 from
		/// GetMovieTimeScale, a time of 1200 means 2 seconds.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetMovieTime (IntPtr theMovie, [In][Out] ref TimeRecord currentTime);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetMovieTimeScale (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetMovieTimeScale (IntPtr theMovie, int timeScale);
		
		/// <summary>
		/// Duration uses the same time-scale units as GetMovieTime and SetMovieTimeValue.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetMovieDuration (IntPtr theMovie);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetMovieTimeValue (IntPtr theMovie, int newtime);

		/// <summary>
		/// GetPortHBITMAP and GetPortHDC expose the Win32 bitmap and device context behind a port,
		/// which is what NewGWorldFromHBITMAP takes.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetPortHBITMAP (IntPtr port);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetPortHDC (IntPtr port);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetMovieGWorld (IntPtr theMovie, IntPtr port, IntPtr gdh);
		
		/// <summary>
		/// Reads the movie's current destination port and device, so a caller can keep them before
		/// replacing them with SetMovieGWorld.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void GetMovieGWorld (IntPtr theMovie, out IntPtr port, out IntPtr gdh);

		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short NewGWorldFromHBITMAP (out IntPtr offscreenGWorld, IntPtr cTable, IntPtr aGDevice, uint flags, IntPtr newHBITMAP, IntPtr newHDC);
		
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern void DisposeGWorld (IntPtr offscreenGWorld);
		
		/// <summary>
		/// Creates an offscreen GWorld with the given pixel format and bounds and returns it
		/// through offscreenGWorld; it is released with DisposeGWorld.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern short QTNewGWorld (out IntPtr offscreenGWorld, uint PixelFormat, [In] ref QRect boundsRect, IntPtr cTable, IntPtr aGDevice, uint flags);

		/// <summary>
		/// Returns a one-byte Boolean, so callers should test it against zero instead of comparing
		/// it with 1.
		/// </summary>
		[DllImport("ManagedQuicktime.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern byte IsMovieDone(IntPtr theMovie);
	}
}
