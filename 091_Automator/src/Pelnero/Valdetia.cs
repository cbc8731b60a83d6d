/*
 * Detects whether the program is installed and where its executable lives, and caches the answer
 * for the process. The first call sets a default path under the 32-bit Program Files folder. It
 * replaces that path with the InstallLocation value from the 32-bit registry view when present,
 * then reports whether the file exists. Later calls return the cached result without probing
 * again.
 */
using Automator.Connector;
using Automator.Dialogs;
using Automator.Utility;
using BitFactory.Logging;
using Rallato.Common.Documents;
using Microsoft.Win32;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Automator.Pelnero
{
    public static class Valdetia
    {
        /// <summary>
        /// Null until the first probe; afterwards it holds the cached result, which is false after
        /// any exception.
        /// </summary>
        private static bool? _isValdetiaInstalled;

        public static string ValdetiaPath { get; private set; }

        public static bool IsValdetiaInstalled(Logger logger)
        {
            if (_isValdetiaInstalled != null)
                return _isValdetiaInstalled.Value;

            // ValdetiaPath is set before the probe, so it still holds this default when the
            // registry lookup fails.
            ValdetiaPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "VALDETIA\\VALDETIA.exe");

            try
            {
                using (var rootView = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (var installLocationKey = rootView.OpenSubKey(@"SOFTWARE\VALDETIA Desktop"))
                {
                    if (installLocationKey == null)
                        logger.LogWarning("VALDETIA Desktop sub key was not found.");
                    else
                    {
                        var installLocation = installLocationKey.GetValue("InstallLocation");
                        if (installLocation == null)
                            logger.LogWarning("VALDETIA install location key was not found.");
                        else
                            ValdetiaPath = Path.Combine((string)installLocation, "VALDETIA.exe");
                    }
                }

                _isValdetiaInstalled = File.Exists(ValdetiaPath);
            }
            catch (Exception e)
            {
                logger.LogError("Exception detecting valdetia install status: " + e.Message);
                logger.LogError(e);
                _isValdetiaInstalled = false;
            }

            return _isValdetiaInstalled.Value;
        }
    }
}
