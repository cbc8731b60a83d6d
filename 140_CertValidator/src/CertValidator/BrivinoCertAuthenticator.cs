/*
 * Asks the Windows WinVerifyTrust API whether a file's embedded signature verifies, and reports
 * any nonzero status as revoked. WinVerifyTrust(string) builds a WinTrustFileInfo for the path and
 * wraps it in a WinTrustData, which copies the file info into unmanaged memory it owns. It then
 * copies the action GUID and the trust data into two more unmanaged blocks, each owned by an
 * UnmanagedPointer. The nested using blocks free these blocks in reverse order once the native
 * call returns. The nested enums supply the raw flag values written into WinTrustData.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator;

/// <summary>
/// References:
/// http://msdn.microsoft.com/en-us/library/windows/desktop/aa382380(v=vs.85).aspx#structure_info
/// http://www.codeproject.com/Articles/4517/Secure-way-of-digitally-signing-assemblies-using
/// </summary>
internal sealed class UnmanagedPointer : IDisposable
{
    /// <summary>
    /// Unmanaged block owned by this wrapper. It is reset to IntPtr.Zero once freed, so a later
    /// Dispose or the finalizer does nothing.
    /// </summary>
    private IntPtr m_ptr;
    /// <summary>
    /// Layout of the structure at m_ptr, given to Marshal.DestroyStructure so memory the marshaller
    /// allocated for its fields is released along with the block.
    /// </summary>
    private readonly Type pointerType;

    internal UnmanagedPointer(IntPtr ptr, Type ptrType)
    {
        this.m_ptr = ptr;
        this.pointerType = ptrType;
    }

    /// <summary>
    /// Frees the block if the wrapper is dropped without Dispose.
    /// </summary>
    ~UnmanagedPointer()
    {
        this.Dispose(false);
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The release is the same on both paths because only unmanaged memory is held; the disposing
    /// flag is not consulted.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (this.m_ptr != IntPtr.Zero)
        {
            // DestroyStructure reads the structure in the block, so it must run before FreeHGlobal
            // releases that block.
            Marshal.DestroyStructure(this.m_ptr, this.pointerType);
            Marshal.FreeHGlobal(this.m_ptr);
            this.m_ptr = IntPtr.Zero;
        }
    }

    /// <summary>
    /// Lets the wrapper be passed wherever an IntPtr is expected; after Dispose this yields
    /// IntPtr.Zero.
    /// </summary>
    public static implicit operator IntPtr(UnmanagedPointer ptr)
    {
        return ptr.m_ptr;
    }
}


internal static class BrivinoCertAuthenticator
{


    #region methods

    private const string WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";


    /// <summary>
    /// Confirms a file's certificate has not been revoked
    /// </summary>
    /// <param name="fileName">full file path, i.e. C:\BRIVINO\PSService.exe</param>
    /// <returns>true - certificate is revoked</returns>
    public static bool IsCertificateRevoked(string fileName)
    {
        // Starts as true, so only a status of exactly zero clears it; every other status the
        // native call returns reads as revoked.
        bool revoked = true;

        if (WinVerifyTrust(fileName) == 0)
            revoked = false;
        return revoked;
    }

    private static uint WinVerifyTrust(string fileName)
    {
        // The GUID selects which trust provider action WinVerifyTrust performs.
        Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2_GUID_STRING);
        WinTrustFileInfo fileInfo = new WinTrustFileInfo(fileName);
        // Disposing trustData frees its unmanaged copy of fileInfo, after the two inner pointer
        // wrappers have already been released.
        using(WinTrustData trustData = new WinTrustData(fileInfo))
        {
            using (UnmanagedPointer pGuidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), typeof(Guid)))
            {
                using (UnmanagedPointer pDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustData))), typeof(WinTrustData)))
                {
                    IntPtr pGuid = pGuidPtr;
                    IntPtr pData = pDataPtr;
                    Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                    Marshal.StructureToPtr(trustData, pData, true);

                    // A zero window handle means no parent window, and with UiChoice.NoUI no
                    // dialog is shown. The raw status is returned unchanged, with zero meaning the
                    // check passed.
                    return WinVerifyTrust(IntPtr.Zero, pGuid, pData);
                }
            }
        }
    }
    #endregion

    #region DLL imports

    /// <summary>
    /// PreserveSig hands back the native return value as a plain uint status instead of turning it
    /// into an exception.
    /// </summary>
    [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
    private static extern uint WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);
    #endregion

    #region Interop Structures

    /// <summary>
    /// Sequential layout with Unicode marshalling makes the path a wide-string pointer in the
    /// unmanaged copy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WinTrustFileInfo
    {
        public UInt32 cbStruct;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        public WinTrustFileInfo(string fileName)
        {
            // cbStruct carries the marshalled size of the structure, which the native side reads
            // first.
            cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            pcwszFilePath = fileName;
            pgKnownSubject = IntPtr.Zero;
            // With no file handle, the native side opens the file by its path.
            hFile = IntPtr.Zero;
        }
    }

    /// <summary>
    /// The fields must keep this order and these widths, because the native side reads the
    /// marshalled copy by position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WinTrustData : IDisposable
    {
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPCallbackData;
        public UiChoice dwUIChoice;
        public RevocationCheckStates fdwRevocationChecks;
        public UnionChoice dwUnionChoice;
        public IntPtr pInfoStruct;
        public StateAction dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public TrustProviderStates dwProvFlags;
        public UIContext dwUIContext;

        public WinTrustData(WinTrustFileInfo fileInfo)
        {
            cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));

            // Allocate memory for the FileInfo object
            pInfoStruct = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WinTrustFileInfo)));
            // The block is freshly allocated, so there is no old structure to free; that is why
            // the last argument is false.
            Marshal.StructureToPtr(fileInfo, pInfoStruct, false);
            // UnionChoice.File tells the native side to read pInfoStruct as a WinTrustFileInfo,
            // and it is also the only case Dispose frees.
            dwUnionChoice = UnionChoice.File;

            // Initialize the trust data structure
            pPolicyCallbackData = IntPtr.Zero;
            pSIPCallbackData = IntPtr.Zero;
            dwUIChoice = UiChoice.NoUI;
            fdwRevocationChecks = RevocationCheckStates.None;
            // With StateAction.Ignore no state handle is kept, so no separate close call is needed
            // after verification.
            dwStateAction = StateAction.Ignore;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = TrustProviderStates.Safer;
            dwUIContext = UIContext.Execute;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Non-file releated data (dwUnionChoice !=1) are not yet supported.
            if (pInfoStruct != IntPtr.Zero && dwUnionChoice == UnionChoice.File)
            {
                // DestroyStructure frees the unmanaged string that StructureToPtr made for
                // pcwszFilePath; FreeHGlobal then frees the block itself.
                Marshal.DestroyStructure(pInfoStruct, typeof(WinTrustFileInfo));
                Marshal.FreeHGlobal(pInfoStruct);
                pInfoStruct = IntPtr.Zero;
            }
        }
    }

    #endregion

    #region Interop Enums

    /// <summary>
    /// Of these enums, only None, Ignore, Safer, Execute, NoUI and File are written by the
    /// constructor above.
    /// </summary>
    internal enum RevocationCheckStates
    {
        None = 0,
        WholeChain = 1,
    }

    internal enum StateAction
    {
        Ignore = 0,
        Verify = 1,
        Close = 2,
        AutoCache = 3,
        AutoCacheFlush = 4,
    }

    /// <summary>
    /// These values are single bits (1 up to 2048), so they can be OR-ed together into dwProvFlags.
    /// </summary>
    internal enum TrustProviderStates
    {
        UseIE4Trust = 1,
        NoIE4Chain = 2,
        NoPolicyUsage = 4,
        RevocationCheckNone = 16,
        RevocationCheckEndCert = 32,
        RevocationCheckChain = 64,
        RecovationCheckChainExcludeRoot = 128,
        Safer = 256,
        HashOnly = 512,
        UseDefaultOSVerCheck = 1024,
        LifetimeSigning = 2048,
    }

    internal enum UIContext
    {
        Execute = 0,
        Install = 1
    }

    internal enum UiChoice
    {
        All = 1,
        NoUI = 2,
        NoBad = 3,
        NoGood = 4
    }

    internal enum UnionChoice
    {
        File = 1,
        Catalog = 2,
        Blob = 3,
        Signer = 4,
        Cert = 5,
    }

    #endregion
}
