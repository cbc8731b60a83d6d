/*
 * Wraps native Windows calls for INI access, a share error dialog and process token handling.
 */
using System;

namespace Rallato.Updater.Interfaces
{
    public interface INativeApiHelper
    {
        int GetIniValue(string Section, string Key, string Default, byte[] ReturnedString, int Size, string File);
        int WriteIniValue(string Section, string Key, string Value, string File);

        bool CommonFolderShareErrorDialog(IntPtr hWndParent, string sShareFolderPath);

        /// <summary>
        /// A token opened here should be passed to CloseProcessHandle when done.
        /// </summary>
        bool GetOpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, out IntPtr TokenHandle);
        bool CloseProcessHandle(IntPtr hObject);
    }
}
