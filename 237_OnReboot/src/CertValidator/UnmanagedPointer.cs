/*
 * Owns one unmanaged block that must come from Marshal.AllocHGlobal and holds a structure of the
 * given type. Dispose, or the finalizer if Dispose was never called, destroys the structure's
 * contents and frees the block once. An implicit conversion hands the raw pointer to P/Invoke
 * calls.
 */
namespace CertValidator
{
    using System;
    using System.Runtime.InteropServices;

    internal sealed class UnmanagedPointer : IDisposable
    {
        // ******************** FINALIZER ******************** //
        ~UnmanagedPointer()
        {
            this.Dispose(false);
        }

        // ******************** METHODS ******************** //
        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            this.m_ptr = ptr;
            this.pointerType = ptrType;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Zeroing the pointer makes a repeated Dispose, or a later finalizer run, do nothing.
            if (this.m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(this.m_ptr, this.pointerType);
                Marshal.FreeHGlobal(this.m_ptr);
                this.m_ptr = IntPtr.Zero;
            }
        }

        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            // Returns IntPtr.Zero once the block has been freed.
            return ptr.m_ptr;
        }

        // ******************** PRIVATE MEMBER VARIABLES ******************** //

        private readonly Type pointerType;
        private IntPtr m_ptr;
    }
}
