/*
 * A static stopwatch. StartTimer records a starting point, using the high-resolution performance
 * counter when the system reports a frequency and the millisecond timeGetTime clock otherwise.
 * GetElapsedTime then returns the seconds since that point. StartTimer must run first, because the
 * choice of clock is made there.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Rallato.Chart.Engine3D
{	
	public class Timer
	{
		#region Data Members
		static bool m_bhaveQPF;
		static long m_TicksPerSec;
		static long m_QPFticksPerSec;
		static long m_baseTime;
		static long m_refTime;
		static long m_curTime;
		static long m_elapsedTime;
		static double m_drefTime;
		static double m_dcurTime;
		static double m_delapsedTime;
		#endregion

		#region Imports
		[DllImport("winmm.dll")]
		[SuppressUnmanagedCodeSecurity]
		public static extern IntPtr timeBeginPeriod(uint period);

        [DllImport("kernel32")]
		[SuppressUnmanagedCodeSecurity]
        public static extern bool QueryPerformanceFrequency(ref long PerformanceFrequency);

		[DllImport("kernel32")]
		[SuppressUnmanagedCodeSecurity]
		public static extern bool QueryPerformanceCounter(ref long PerformanceCount);

		[DllImport("winmm.dll")]
		[SuppressUnmanagedCodeSecurity]
		public static extern int timeGetTime();
		#endregion

		#region Constructors
		private Timer(){}
		#endregion

		#region Class Methods
		public static void StartTimer()
		{
			m_bhaveQPF = QueryPerformanceFrequency(ref m_TicksPerSec);
			if(m_bhaveQPF)
			{
				QueryPerformanceCounter(ref m_refTime);
				m_QPFticksPerSec = m_TicksPerSec;
			}
			else
				m_drefTime = Timer.timeGetTime() * 0.001;

			m_baseTime = m_refTime;
		}

		public static double GetElapsedTime()
		{
			if (m_bhaveQPF)	
			{
				QueryPerformanceCounter(ref m_curTime);
				m_elapsedTime = m_curTime - m_refTime;
				// Ticks divided by ticks per second give seconds, so 3,000,000 ticks at 1,000,000
				// per second return 3.0.
				m_delapsedTime = (double)(m_curTime - m_baseTime)/m_QPFticksPerSec;
				return m_delapsedTime;
			}

			// If no QPF (use timeGetTime)
			m_dcurTime = timeGetTime() * 0.001;
            // timeGetTime returns milliseconds, so the 0.001 factor gives seconds, measured from
            // m_drefTime.
            m_delapsedTime = m_dcurTime - m_drefTime;
			return m_delapsedTime;
		}

		public static void StopTimer()
		{
			// Afterwards the fallback path measures from zero, while the counter path still
			// measures from m_baseTime, which is left unchanged here.
			m_refTime = 0;
			m_drefTime = 0;
		}
		#endregion
	}
}
