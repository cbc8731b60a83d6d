/*
 * Declares P/Invoke bindings into MedVisorInterface.dll, along with the error enum, two string
 * constants and the sequential structures the native calls exchange. Every import uses cdecl and
 * Unicode marshalling, so managed strings cross as null-terminated UTF-16 pointers. Both data
 * classes embed their strings as fixed-size inline character arrays, so each class maps field by
 * field onto a flat native struct.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Guru;

public class GuruInterface
{
    public const string IDS_MV_RETURNCTRL = "WM_MV_RETURN_CTRL";
    public const string IDS_MV_IMG_SAVE = "WM_MV_IMG_SAVE";

    private enum E_MV_RETURN
    {
        MV_RETURN,
        MV_CLOSE,
        MV_MINIMIZE,
        MV_RESTORE
    };

    /// <summary>
    /// Imports that return this enum reinterpret the native int directly, so a code not listed here
    /// still arrives as an unnamed enum value rather than failing.
    /// </summary>
    public enum E_MV_ERROR
    {
        MV_ERROR = -1,
        MV_SUCCESS = 0,
        MV_NOT_RUNNING = 1,
        MV_NOT_CREATED = 2,
        MV_NO_PATIENT = 3,
        MV_REQUIRED_DATA = 4,
        MV_WRONG_VALUE = 5,
        MV_FILE_NOT_FOUND = 6
    };


    /// <summary>
    /// String lengths are passed separately because the native side receives only a bare
    /// wide-string pointer.
    /// </summary>
    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern E_MV_ERROR MVStart(IntPtr hPMS, string pContextString, uint strSize);

    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int MVGetRunningState();

    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern void MVRestore();

    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern void MVMinimize();
    
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class MVPatientData
    {
        /// <summary>
        /// ByValTStr with SizeConst 65 reserves 65 UTF-16 slots (130 bytes) inline, and the
        /// marshaller keeps the last slot for the terminator, so longer values are cut to 64
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string LastName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string MiddleName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string FirstName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string NamePrefix;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string NameSuffix;

        /// <summary>
        /// With two slots, Sex keeps one character; BirthDate's nine slots keep eight.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        public string Sex;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string BirthDate;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string ID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string Directory;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class MVImageInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string PatientID;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string PatientDir;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileDescription;
    }

    /// <summary>
    /// Passing a layout class marshals a pointer to a native copy; [In] means native changes are
    /// not copied back.
    /// </summary>
    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern E_MV_ERROR MVSendPatient([In] MVPatientData pPatient);

    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern E_MV_ERROR MVSendFileW(string pFileName, uint sizeFName, string pImageName, uint sizeIName);

    /// <summary>
    /// This overload sends an image handle instead of a file name, so only the image name carries a
    /// size.
    /// </summary>
    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern E_MV_ERROR MVSendFileH(IntPtr hImage, string pImageName, uint sizeIName);

    [DllImport("MedVisorInterface.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int MVIsInstalled();
}
