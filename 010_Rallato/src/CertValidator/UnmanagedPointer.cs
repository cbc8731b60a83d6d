using System;
using System.Linq;
using System.Runtime.InteropServices;

#pragma warning disable CS1591

namespace CertValidator
{
    /// <summary>
    /// Owns an HGlobal block that holds a marshalled structure of pointerType. Disposal or
    /// finalization releases it exactly once.
    /// </summary>
    sealed class UnmanagedPointer : IDisposable
    {
        IntPtr m_ptr;
        private readonly Type pointerType;

        internal UnmanagedPointer(IntPtr ptr, Type ptrType)
        {
            m_ptr = ptr;
            this.pointerType = ptrType;
        }

        #region IDisposable Members

        ~UnmanagedPointer()
        {
            // call the common cleanup routine as in IDisposable.Dispose
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing)
        {
            // this doesn't need to be synchronized because it
            // can only be accessed from within this class and
            // we are in control of the uses here
            if (m_ptr != IntPtr.Zero)
            {
                // DestroyStructure frees memory referenced by the structure's fields, so it must
                // run before the block itself is freed. The pointer must come from AllocHGlobal.
                Marshal.DestroyStructure(m_ptr, pointerType);
                Marshal.FreeHGlobal(m_ptr);
                m_ptr = IntPtr.Zero;
            }
        }

        #endregion

        /// <summary>
        /// Hands out the raw pointer without transferring ownership. It is Zero after disposal.
        /// </summary>
        public static implicit operator IntPtr(UnmanagedPointer ptr) { return ptr.m_ptr; }
    }
}
