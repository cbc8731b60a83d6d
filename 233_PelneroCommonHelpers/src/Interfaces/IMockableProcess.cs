/*
 * Wraps the members of a System.Diagnostics.Process behind an interface: identity fields, native
 * handle, kill, bounded wait, and a free test-data slot.
 */
using System;
using System.Diagnostics;

namespace Pelnero.Common.Helpers.Interfaces
{
    public interface IMockableProcess
    {
        object MockTestData { get; set; }

        Process Process { get; }

        string ProcessName { get; }

        string MachineName { get; }

        int Id { get; }

        int SessionId { get; }

        IntPtr Handle { get; }

        void Kill();

        bool WaitForExit(int milliseconds);
    }
}
