/*
 * Owns one AllocHGlobal block that holds a marshaled structure of a given type; dispose or
 * finalization destroys that structure's marshaled fields and frees the block once.
 */
using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(
            IntPtr ptr,
            Type ptrType)
        {
            this.m_ptr = ptr;
            this.pointerType = ptrType;
        }

        ~UnmanagedPointer() { this.Dispose(false); }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (this.m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(
                    this.m_ptr,
                    this.pointerType);
                Marshal.FreeHGlobal(this.m_ptr);
                this.m_ptr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Lets an instance be passed where an IntPtr is expected; after Dispose it yields
        /// IntPtr.Zero.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr) { return ptr.m_ptr; }
    }
}
