using System;
using System.Data.Odbc;
using System.IO;
using Microsoft.Win32;
using Rallato.InstallHelper.Classes;
using Rallato.InstallHelper.Classes.Interfaces;

namespace TallaZa.Tests
{
    /// <summary>
    /// 128's DatabaseAccess from just behind FddUtilsHelper's Authenticode check of FddUtils.dll, ctsqlapi.dll and
    /// mtclient.dll, which stays in force and refuses this unsigned install: the office's program folder (HKLM General
    /// EXEPath, holding rallato.config, where the helper may use the FDD library), and the loader that the helper is
    /// given, which loads FddUtils.dll as from the folder that a signed install's check answers: by its name, the
    /// native stand-in (stubs/native/fdd_conv.c); its other calls are 128's NativeApiHelper.
    /// </summary>
    public sealed class FddBehindSignatureCheck : INativeApiHelper, IDisposable
    {
        private const string GeneralKey = @"Software\Pelnero Dental Systems, Inc.\Pelnero\General";
        private readonly NativeApiHelper api = new NativeApiHelper();
        private readonly string exeFolder = Path.Combine(Path.GetTempPath(), "fdd-install-" + Guid.NewGuid().ToString("N"));
        private readonly object oldExePath;
        public readonly string LogFile;

        public FddBehindSignatureCheck()
        {
            // A machine store of its own (MONO_REGISTRY_PATH, read at a process's first registry access), so that
            // neither this nor a later test of the process writes the machine's own registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", exeFolder + "-registry");
            Directory.CreateDirectory(exeFolder);
            File.WriteAllText(Path.Combine(exeFolder, "rallato.config"), string.Empty);
            LogFile = Path.Combine(exeFolder, "Logs", "FddAccessToDB.txt");
            using (var key = Registry.LocalMachine.CreateSubKey(GeneralKey))
            {
                oldExePath = key.GetValue("EXEPath");
                key.SetValue("EXEPath", exeFolder);
            }
            ReadExePath();
        }

        /// <summary>StaticFuncs reads EXEPath once a process (its static constructor, which an earlier test may have run): read it again.</summary>
        private static void ReadExePath() =>
            typeof(StaticFuncs).GetProperty(nameof(StaticFuncs.EXEPath)).SetValue(null, StaticFuncs.GetHklmGeneralString("EXEPath"));

        public DatabaseAccess DatabaseAccess() => new DatabaseAccess(this, new Logger(LogFile));

        public bool LoadLibrary(string dllName, out IntPtr libraryPointer, out int errorCode) => api.LoadLibrary(Path.GetFileName(dllName), out libraryPointer, out errorCode);
        public bool LoadLibrary(string dllName, out IntPtr libraryPointer) => api.LoadLibrary(Path.GetFileName(dllName), out libraryPointer);
        public bool GetProcAddress(IntPtr libraryPointer, string procedureName, out IntPtr functionPointer, out int errorCode) => api.GetProcAddress(libraryPointer, procedureName, out functionPointer, out errorCode);
        public bool GetProcAddress(IntPtr libraryPointer, string procedureName, out IntPtr functionPointer) => api.GetProcAddress(libraryPointer, procedureName, out functionPointer);
        public bool UnloadLibrary(IntPtr libraryPointer, out int errorCode) => api.UnloadLibrary(libraryPointer, out errorCode);
        public bool UnloadLibrary(IntPtr libraryPointer) => api.UnloadLibrary(libraryPointer);

        /// <summary>A statement on the practice database stand-in, values as parameters; answers the first column of its first row.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var connection = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
            using (var command = new OdbcCommand(sql, connection))
            {
                foreach (object value in values)
                    command.Parameters.AddWithValue("?", value);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(GeneralKey))
            {
                if (oldExePath == null) key.DeleteValue("EXEPath", false); else key.SetValue("EXEPath", oldExePath);
            }
            ReadExePath();
            try { Directory.Delete(exeFolder, true); } catch { }
        }
    }
}
