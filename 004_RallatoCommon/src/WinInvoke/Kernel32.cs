using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
    /// <summary>
    /// Wrapper for kernel32.dll win32 api
    /// </summary>
	public static class Kernel32
    {
        /// <summary>
        /// AttachConsole attaches to another process's console; in Win32, a dwProcessId of -1 means
        /// the parent process.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
        public static extern bool AttachConsole(int dwProcessId);
    }
}
