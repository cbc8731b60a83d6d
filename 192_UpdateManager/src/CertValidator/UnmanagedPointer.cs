using System;
using System.Runtime.InteropServices;

namespace CertValidator;

/// <summary>
/// Class to help clean up structures not known to GC.
/// </summary>
/// <seealso cref="System.IDisposable" />
internal sealed class UnmanagedPointer : IDisposable
{
    private IntPtr m_ptr;
    private readonly Type pointerType;

    /// <summary>
    /// Initializes a new instance of the <see cref="UnmanagedPointer"/> class.
    /// </summary>
    /// <param name="ptr">The pointer to help Garbage Collection release.</param>
    /// <param name="ptrType">Type of the pointer.</param>
    internal UnmanagedPointer(IntPtr ptr, Type ptrType)
    {
        m_ptr = ptr;
        pointerType = ptrType;
    }

    /// <summary>
    /// Finalizes an instance of the <see cref="UnmanagedPointer"/> class.
    /// </summary>
    ~UnmanagedPointer()
    {
        Dispose(false);
    }

    /// <summary>
    /// Releases resources.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Releases resources.
    /// </summary>
    /// <param name="disposing">Whether or not to dispose managed resources.</param>
    private void Dispose(bool disposing)
    {
        if (m_ptr != IntPtr.Zero)
        {
            Marshal.DestroyStructure(m_ptr, pointerType);
            Marshal.FreeHGlobal(m_ptr);

            m_ptr = IntPtr.Zero;
        }
    }

    /// <summary>
    /// An implicityt operator to convert a UnmanagedPointer to a pointer.
    /// </summary>
    /// <param name="ptr">The pointer.</param>
    /// <returns>A pointer held by this object.</returns>
    public static implicit operator IntPtr(UnmanagedPointer ptr)
    {
        return ptr.m_ptr;
    }
}
