using System;
using System.Runtime.InteropServices;

namespace Rallato.Controls.Presenter
{
	/// <summary>The Windows calls of the presenter's volume slider.</summary>
	internal static class NativeMethods
	{
		/// <summary>Sets the wave output volume: the left channel in the low word, the right in the high word.</summary>
		[DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
		internal static extern int WaveOutSetVolume(IntPtr hwo, uint dwVolume);
	}
}
