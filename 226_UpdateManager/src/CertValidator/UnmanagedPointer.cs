/*
 * Owns one block of global-heap memory that holds a marshalled structure of the given type, and
 * frees it on Dispose or on finalization. Freeing first destroys the structure's marshalled
 * fields, then releases the memory and zeroes the pointer, so a second Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    sealed internal class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }

        ~UnmanagedPointer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }
}
