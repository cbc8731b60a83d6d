using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Publishes the current patient to other applications through DDE.
	/// </summary>
    public sealed class RallatoPatientInfoDdeServer : IDisposable
	{
		private bool m_Initialized;
		private uint m_hDdeInst;
        private byte[] m_ReturnData;
        private Form m_ParentForm;
        /// <summary>
        /// The delegate is kept in a field so the garbage collector does not collect it while the
        /// native DDE library still holds the callback pointer.
        /// </summary>
        private DdeDelegate m_DdeDelegate;

		// Loads Win32 DLL's from SytemRoot\system32 directory
		public const string USER32DLL = "USER32.DLL";

		// constants
		public const string	DDESVC_PATINFO      = "PatientInfo";
		public const string DDETOPIC_PATID      = "PatientId";
		public const string DDETOPIC_HASFOCUS   = "HasFocus";

		/// <summary>
		/// The buffer capacity and the cchMax passed to DdeQueryString must stay equal.
		/// </summary>
		public const int MAX_STRING_SIZE		= 255;

		// APPCMD
		public const int APPCLASS_STANDARD		= 0;

		// DDE_CF_TEXT
		public const int CF_TEXT	= 1;

		// DDE CP_WINANSI
		public const int CP_WINANSI = 1004;

		// DDE dde error definitions
		public const int DMLERR_NO_ERROR		= 0;

		// DdeNameService options
		public const int DNS_REGISTER = 1;

		// dde transactions flags
		public const int XTYPF_NOBLOCK              = 0x0002; // ddeml set flag
		public const int XTYPF_NODATA               = 0x0004;
		public const int XTYPF_ACKREQ	            = 0x0008;

		// dde transactions classes
		public const int XCLASS_MASK				= 0xFC00;
		public const int XCLASS_BOOL				= 0x1000;
		public const int XCLASS_DATA				= 0x2000;
		public const int XCLASS_FLAGS				= 0x4000;
		public const int XCLASS_NOTIFICATION		= 0x8000;

		// dde transactions types
		public const int XTYP_ERROR					= (0x0000 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
		public const int XTYP_ADVDATA				= (0x0010 | XCLASS_FLAGS);
		public const int XTYP_ADVREQ				= (0x0020 | XCLASS_DATA | XTYPF_NOBLOCK);
		public const int XTYP_ADVSTART				= (0x0030 | XCLASS_BOOL);
		public const int XTYP_ADVSTOP				= (0x0040 | XCLASS_NOTIFICATION);
		public const int XTYP_EXECUTE				= (0x0050 | XCLASS_FLAGS);
		public const int XTYP_CONNECT				= (0x0060 | XCLASS_BOOL | XTYPF_NOBLOCK);
		public const int XTYP_CONNECT_CONFIRM		= (0x0070 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
		public const int XTYP_XACT_COMPLETE			= (0x0080 | XCLASS_NOTIFICATION );
		public const int XTYP_POKE					= (0x0090 | XCLASS_FLAGS);
		public const int XTYP_REGISTER				= (0x00A0 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
		public const int XTYP_REQUEST				= (0x00B0 | XCLASS_DATA );
		public const int XTYP_DISCONNECT			= (0x00C0 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
		public const int XTYP_UNREGISTER			= (0x00D0 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
		public const int XTYP_WILDCONNECT			= (0x00E0 | XCLASS_DATA	 | XTYPF_NOBLOCK);
		public const int XTYP_MONITOR				= (0X00F0 | XCLASS_NOTIFICATION | XTYPF_NOBLOCK);
	

		public const int XTYP_MASK				    = 0x00F0;
		public const int XTYP_SHIFT				    = 0x0004;

		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern IntPtr DdeCreateDataHandle(uint idInst,
			byte[] pSrc,
			uint cb,
			uint	cbOff,
			IntPtr hszItem,	
			uint wFmt,	
			uint	afCmd);


		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern IntPtr DdeCreateStringHandle(uint idInst,
			string psz,
			int iCodePage);

		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern bool DdeFreeStringHandle(uint idInst,
			IntPtr hsz);
		
		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern int DdeInitialize(ref uint pidInst,
			DdeDelegate pfnCallback,
			uint afCmd,
			uint ulRes);


		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern IntPtr DdeNameService(uint idInst,
			IntPtr hsz1,	
			IntPtr hsz2,
			uint afCmd);

		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern int DdeQueryString(uint idInst,
			IntPtr hsz,
			StringBuilder psz,
			uint cchMax,
			int iCodePage);

		
		[DllImport(USER32DLL, CharSet = CharSet.Ansi)]
		public static extern bool DdeUninitialize(uint idInst);

		[DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();


		
		// callback delegate
		public delegate IntPtr DdeDelegate(int uType, int uFmt, IntPtr hConv, IntPtr hsz1, IntPtr hsz2, IntPtr hData, IntPtr dwData1, IntPtr dwData2);

		/// <summary>
		/// Ctor.  This will also create and start our activity in the background.
		/// This activity remains active until our object is destroyed.
		/// </summary>
        public RallatoPatientInfoDdeServer( Form frm )
        {
            // save our active form.
            m_ParentForm = frm;

            // add our callback.
            m_DdeDelegate = new DdeDelegate( RallatoDdeCallback );

            // initialize DDE in the system
			m_Initialized = Initialize();
		}

		/// <summary>
		/// Callback function.
		/// </summary>
		private IntPtr RallatoDdeCallback(int uType, int uFmt, IntPtr hConv, IntPtr hsz1, IntPtr hsz2, IntPtr hData, IntPtr dwData1, IntPtr dwData2)
		{
			switch(uType)
			{
				case XTYP_CONNECT:
				{			
					StringBuilder sb = new StringBuilder(MAX_STRING_SIZE);
					DdeQueryString (m_hDdeInst, hsz2, sb, MAX_STRING_SIZE, CP_WINANSI);
					// Refuses any connection whose service name is not PatientInfo; returning a
					// non-zero value accepts it.
					if ( sb.ToString() != DDESVC_PATINFO )
						return IntPtr.Zero;
					else
						return new IntPtr(1); // any non null value
				}
				case XTYP_REQUEST:
				{
					StringBuilder sb = new StringBuilder(MAX_STRING_SIZE);
					// For a request, hsz1 is the topic name, which selects between the patient id
					// and the focus query.
					DdeQueryString (m_hDdeInst, hsz1, sb, MAX_STRING_SIZE, CP_WINANSI);
					// are they really asking for the pat id?
					if ( sb.ToString() == DDETOPIC_PATID )
					{
						// return our stored patient data to the caller
						if ( m_ReturnData != null )
							hData = DdeCreateDataHandle( m_hDdeInst, m_ReturnData, (uint)m_ReturnData.Length, 0, hsz1, (uint) CF_TEXT, 0);
						else
							return IntPtr.Zero;
					}
					else if ( sb.ToString() == DDETOPIC_HASFOCUS )
					{
						// The HasFocus topic returns the same patient data, but only while the
						// parent form is the foreground window; otherwise the reply is empty.
						if ( DoesModulehaveFocus() )
						{
							if ( m_ReturnData != null )
								hData = DdeCreateDataHandle( m_hDdeInst, m_ReturnData, (uint)m_ReturnData.Length, 0, hsz1, (uint) CF_TEXT, 0);
							else
								hData = IntPtr.Zero;
						}
						else
							hData = IntPtr.Zero;
					}
					else
						hData = IntPtr.Zero;
					
					return hData;
				}
				default:
					return IntPtr.Zero;
			}
		}


		/// <summary>
		/// this is to initialize our structure.  Once we have initialized
		/// this structure, we can respond to the callback from DDE Engine.  
		/// This will also register our server name with the DDE Engine.
		/// </summary>
		private bool Initialize()
		{
			// On failure no service name is registered and m_Initialized stays false, so Dispose
			// will not try to uninitialize.
			if ( DdeInitialize ( ref m_hDdeInst, m_DdeDelegate, APPCLASS_STANDARD, 0 ) != DMLERR_NO_ERROR )
				return false;
			m_hPatInfoSvc = DdeCreateStringHandle(m_hDdeInst, DDESVC_PATINFO, CP_WINANSI);
			// Registering the name is what lets clients find the PatientInfo service; the string
			// handle is freed in UnInitialize.
			DdeNameService(m_hDdeInst, m_hPatInfoSvc, IntPtr.Zero, DNS_REGISTER);
			return true;
		}

		/// <summary>
		/// shut down our dde service
		/// </summary>
		private void UnInitialize()
		{
			DdeFreeStringHandle (m_hDdeInst, m_hPatInfoSvc);
			DdeUninitialize		(m_hDdeInst);
		}

		/// <summary>
		/// Determine if our module has focus or not.
		/// </summary>
		private bool DoesModulehaveFocus()
		{	
			// Reading Handle on a disposed form would throw, so the disposed check must come
			// first.
			if ( !m_ParentForm.IsDisposed )
			{
				IntPtr hAppWindow = GetForegroundWindow();
				if ( m_ParentForm.Handle == hAppWindow )
					return true;
			}
			return false;
		}

		
		IntPtr m_hPatInfoSvc;	// handle returned by service name registration


		StringBuilder szBuffer = new StringBuilder(MAX_STRING_SIZE);

		// methods
		public void SetDdePatient ( int PatientId, string PatientName )
		{
			// no patient loaded yet
			if ( 0 == PatientId )
			{
				// With no data stored, requests for the patient id get no reply.
				m_ReturnData = null;
				return;
			}

			// The published text is the id and name joined by a colon, for example 42 and Smith
			// give "42:Smith".
			string stringId  = String.Format("{0}:{1}", PatientId, PatientName);
			// ASCII encoding turns any non-ASCII character in the name into a question mark, and
			// gives one byte per character, which the array length below relies on.
			byte[] byteArray = System.Text.Encoding.ASCII.GetBytes(stringId);

			// now fit our bytes with a null terminator
			m_ReturnData = new byte[stringId.Length + 1];
			// The array is one byte longer than the text, and that last byte stays zero to act as
			// the terminator CF_TEXT clients expect.
			byteArray.CopyTo(m_ReturnData, 0);
		}

		public void Dispose()
		{
            // Skipped when DdeInitialize failed, since there is then no instance or string handle
            // to release.
            if ( m_Initialized )
                UnInitialize();
		}
	
	}
}
