/*
 * Adapts a real Process to IMockableProcess by forwarding each member to the wrapped instance, and
 * offers process lookups as static delegate fields that return these wrappers. Because the lookups
 * are reassignable fields, code that calls them can be handed fake processes without touching the
 * operating system.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Pelnero.Common.Helpers.Interfaces;

namespace Pelnero.Common.Helpers
{
    public class MockableProcess : IMockableProcess
    {
        private Process _process;

        public MockableProcess(Process process)
        {
            _process = process;
        }

        /// <summary>
        /// Unwraps to the underlying Process, so a wrapper can be passed wherever a Process is
        /// expected.
        /// </summary>
        public static implicit operator Process(MockableProcess mockableProcess)
        {
            return mockableProcess._process;
        }

        #region IMockableProcess
        public object MockTestData { get; set; }

        public Process Process => _process;

        public string ProcessName => _process.ProcessName;

        public string MachineName => _process.MachineName;

        public int Id => _process.Id;

        public IntPtr Handle => _process.Handle;

        public int SessionId => _process.SessionId;

        public void Kill()
        {
            _process.Kill();
        }

        public bool WaitForExit(int milliseconds)
        {
            return _process.WaitForExit(milliseconds);
        }
        #endregion

        #region Functions
        public static Func<IMockableProcess> GetCurrentProcess = () => new MockableProcess(Process.GetCurrentProcess());

        /// <summary>
        /// Wraps each matching process in a new MockableProcess; no match gives an empty array.
        /// </summary>
        public static Func<string, string, IMockableProcess[]> GetProcessesByNameAndMachine = (processName, machineName) => Process.GetProcessesByName(processName, machineName).Select(process => new MockableProcess(process)).ToArray();

        public static Func<string, IMockableProcess[]> GetProcessesByName = (processName) => Process.GetProcessesByName(processName).Select(process => new MockableProcess(process)).ToArray();
        #endregion
    }
}
