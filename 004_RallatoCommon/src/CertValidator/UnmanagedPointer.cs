using System;
using System.Runtime.InteropServices;

namespace CertValidator
{
    /// <summary>
    /// Holds an unmanaged memory pointer.
    /// Traditional pointers and IntPtr are not guaranteed to be freed during exceptional conditions
    /// Use this when working with pinvoke.
    /// Based on:
    /// http://msdn.microsoft.com/en-us/magazine/cc163390.aspx
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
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

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The memory must come from AllocHGlobal and hold a structure of pointerType.
        /// DestroyStructure frees its fields before FreeHGlobal releases the block. Zeroing the
        /// pointer makes a second call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_ptr != IntPtr.Zero)
            {
                Marshal.DestroyStructure(m_ptr, pointerType);

                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        #endregion

        /// <summary>
        /// Gives IntPtr.Zero after disposal. A null wrapper throws.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.m_ptr;
        }
    }
}
