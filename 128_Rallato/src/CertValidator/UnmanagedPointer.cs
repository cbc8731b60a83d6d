/*
 * Owns one HGlobal block that holds a marshaled structure of a given type. Disposal or
 * finalization destroys the structure's fields as that type, then frees the block, and this
 * happens only once. An implicit conversion exposes the raw address for P/Invoke calls.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            this.pointerType = ptrType;
        }

        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Zeroing the pointer makes repeated Dispose calls and the later finalizer do nothing.
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, this.pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// After disposal this returns IntPtr.Zero.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }
}
