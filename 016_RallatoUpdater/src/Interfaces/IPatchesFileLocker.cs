/*
 * Locks a patches file, optionally with a timeout; disposable.
 */
using System;

namespace Rallato.Updater.Interfaces
{
    public interface IPatchesFileLocker : IDisposable
    {
        bool TryLock();
        bool TryLock(int timeout);
        void Unlock();
    }
}
