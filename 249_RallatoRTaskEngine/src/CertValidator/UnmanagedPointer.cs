using System;
using System.Runtime.InteropServices;
namespace CertValidator
{
    /// <summary>
    /// Represents a pointer to unmanaged memory that is deallocated when the instance is no longer being used.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        /// <summary>
        /// The intenal pointer.
        /// </summary>
        private IntPtr m_ptr;
        /// <summary>
        /// The type of the pointer.
        /// </summary>
        private readonly Type pointerType;
        /// <summary>
        /// Initializes a new instance of the <see cref="UnmanagedPointer"/> class with the specified pointer and method used to perform the deallocation.
        /// </summary>
        /// <param name="ptr">A pointer to the unmanaged memory.</param>
        /// <param name="ptrType">The type of the pointer. Used to destroy the resulting pointer</param>
        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            pointerType = ptrType;
        }
        ~UnmanagedPointer()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }
        /// <summary>
        /// Deallocates the unmanaged memory.
        /// </summary>
        /// <param name="disposing">A value indicating whether the object is being disposed. If false, Dispose was called by the finalizer.</param>
        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                // Destroys the structure's contents before freeing the block, so memory its fields
                // point to is released while the block is still readable.
                Marshal.DestroyStructure(m_ptr, pointerType);
                // FreeHGlobal requires that the pointer came from Marshal.AllocHGlobal.
                Marshal.FreeHGlobal(m_ptr);
                // Zeroing makes a repeated Dispose, or a later finalizer run, do nothing.
                m_ptr = IntPtr.Zero;
            }
        }
        /// <summary>
        /// Returns the internal pointer.
        /// </summary>
        /// <param name="ptr">An <see cref="UnmanagedPointer"/> instance</param>
        /// <returns>An <see cref="IntPtr"/> instance.</returns>
        /// <remarks>This is impicitly called when used in methods calling Win32 API's passing the object instance to a native pointer parameter.</remarks>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            // After disposal this returns IntPtr.Zero.
            return ptr.m_ptr;
        }
        /// <summary>
        /// Deallocates the unmanaged memory.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
