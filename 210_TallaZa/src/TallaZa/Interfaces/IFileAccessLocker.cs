/*
 * Tries to take, and releases, a lock on a file; disposable.
 */
using System;

namespace TallaZa.Interfaces
{
    public interface IFileAccessLocker : IDisposable
    {
        bool TryLock();

        void Unlock();
    }
}
