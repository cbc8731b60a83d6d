/*
 * Owns one HGlobal block holding a marshaled structure and frees it once, on Dispose or from the
 * finalizer, after destroying the structure's own unmanaged fields.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    /// <summary>This helper class provides automatic cleanup of any unmanaged memory pointers</summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;
        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }

        ~UnmanagedPointer() { Dispose(false); }

        /// <summary>Support Auto cleanup of unmanaged resources</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Zeroing the pointer afterwards turns a second Dispose, or the finalizer after
            // Dispose, into a no-op.
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lets the wrapper be passed wherever an IntPtr is expected.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }

    }
}
