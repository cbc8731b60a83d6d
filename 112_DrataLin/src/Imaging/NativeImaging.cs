/*
 * Declares entry points into a native imaging library, called with the C calling convention, that
 * take raw image buffers as pointers along with their width and height.
 */
using System;
using System.Runtime.InteropServices;

namespace DrataLin.Imaging
{
    internal static class NativeImaging
    {
        [DllImport( "NativeImaging.dll", CallingConvention = CallingConvention.Cdecl )]
        public static extern void NI_AutoExposure( IntPtr image, UInt32 width, UInt32 height, IntPtr imageMask, int gamma );

        [DllImport( "NativeImaging.dll", CallingConvention = CallingConvention.Cdecl )]
        public static extern void NI_Median( IntPtr image, Int32 width, Int32 height, Int32 radius );

        /// <summary>
        /// Takes separate source and destination pointers.
        /// </summary>
        [DllImport( "NativeImaging.dll", CallingConvention = CallingConvention.Cdecl )]
        public static extern void NI_UnsharpMask( IntPtr src, IntPtr dst, Int32 width, Int32 height, Int32 radius, Int32 amount );
    }
}
