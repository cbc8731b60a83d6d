/*
 * Owns an unmanaged block holding a marshalled structure of the given type and frees it through
 * Dispose or the finalizer. Freeing first destroys the structure's marshalled fields and then
 * releases the memory with FreeHGlobal, so the block must come from AllocHGlobal.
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
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                // Zeroing makes repeated disposal do nothing.
                m_ptr = IntPtr.Zero;
            }
        }

        public static implicit operator IntPtr(UnmanagedPointer ptr) => ptr.m_ptr;
    }
}
