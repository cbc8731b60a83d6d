/*
 * Declares a COM interop view of the native assembly cache interface for installing, querying and
 * uninstalling assemblies, plus flag values for installs. Each method returns its HRESULT as an
 * int instead of throwing, so callers must check it themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable 1591

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    /// <summary>
    /// Equivalent to IAssemblyCache in the Microsoft SDK.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
    internal interface IAssemblyCache
    {
        /// <summary>
        /// COM interop binds these methods to vtable slots in declaration order, so reordering or
        /// inserting methods here would call the wrong native function.
        /// </summary>
        [PreserveSig]
        int UninstallAssembly(
            [In] UInt32 dwFlags,
            [In, MarshalAs(UnmanagedType.LPWStr)] String pszAssemblyName,
            [In] IntPtr pvReserved,
            [Out] out UInt32 pulDisposition);

        /// <summary>
        /// pAsmInfo is a raw pointer, so the caller supplies and frees the memory it points to.
        /// </summary>
        [PreserveSig]
        int QueryAssemblyInfo(
            [In] UInt32 dwFlags,
            [In, MarshalAs(UnmanagedType.LPWStr)] String pszAssemblyName,
            [Out] IntPtr pAsmInfo);

        [PreserveSig]
        int CreateAssemblyCacheItem(
            [In] UInt32 dwFlags,
            [In] IntPtr pvReserved,
            [Out] out IntPtr ppAsmItem,
            [In, MarshalAs(UnmanagedType.LPWStr)] String pszAssemblyName);

        [PreserveSig]
        int CreateAssemblyScavenger(
            [Out] out Object ppAsmScavenger);

        /// <summary>
        /// dwFlags takes InstallAssemblyFlags values cast to UInt32.
        /// </summary>
        [PreserveSig]
        int InstallAssembly(
            [In] UInt32 dwFlags,
            [In, MarshalAs(UnmanagedType.LPWStr)] String pszManifestFilePath,
            [In] IntPtr pvReserved);
    }

    /// <summary>
    /// Equivalent to InstallAssemblyFlags in Microsoft SDK.
    /// </summary>
    public enum InstallAssemblyFlags
    {
        NONE = 0,
        IASSEMBLYCACHE_INSTALL_FLAG_REFRESH = 1,
        IASSEMBLYCACHE_INSTALL_FLAG_FORCE_REFRESH = 2,
    }
}
#pragma warning restore 1591
