/*
 * Builds the full path of a settings file from its file type. The base directory is chosen by type
 * and gets the Cust folder appended, which is created when absent. The name is then formed as
 * "base.extension", with ".layoutName" added for layout types. GetCustomizeFileName only logs a
 * mismatch between the type and the layout name it was given, and builds the name anyway.
 * GetLayoutNames reuses the same builder with "*" as the layout name to list existing standard and
 * reserved layout files.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Brivino.Logging;
using Rallato.Shared.Nondb;

namespace Rallato.SettingsEngine
{
    public class SettingInfo
    {
        // Spelled as the themes (034) spell the same folder, which on a case-sensitive file system
        // would otherwise be two folders.
        private const string CUST_DIRECTORY_EXT = @"Cust\";
        internal const string RESERVED_EXTENSION = "Reserved";
        private const string STARTUP_EXTENSION = "Startup";
        internal const string LAYOUT_EXTENSION = "Layout";

        private static readonly ILog log = Logging.MakeLogger<SettingInfo>();

        internal SettingInfo(ESettingFileType Type)
        {
            ECustType = Type;
        }

        public ESettingFileType ECustType { get; }

        /// <summary>
        /// The engine sets this to the assembly version when writing a file, and to the file's
        /// stored version, capped at the assembly version, when reading one.
        /// </summary>
        public int FileVersion { get; set; }



        /// <summary>
        /// gets the cust file directory
        /// </summary>
        /// <returns></returns>
        internal string GetResourceDirectory(bool useOldFileConvention = true)
        {
            // Only Startup files depend on useOldFileConvention; every other type uses the
            // database path whatever the flag says.
            string retValue;
            if (ECustType != ESettingFileType.Startup)
                retValue = RegFuncs.GetDatabasePath();
            else
                retValue = useOldFileConvention ? RegFuncs.GetPelneroExePath() : Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Pelnero\\";

            // Plain concatenation adds no separator, so the base path must already end in one, as
            // the ApplicationData branch does.
            retValue += CUST_DIRECTORY_EXT;
            // Runs on every call, so even a lookup for a file that does not exist creates the
            // folder.
            if (!Directory.Exists(retValue))
                Directory.CreateDirectory(retValue);

            return retValue;
        }

        /// <summary>
        /// returns the working cust directory and name of the specified file base name
        /// </summary>
        /// <param name="fileBaseName"></param>
        /// <returns></returns>
        internal string GetCustomizeFileName(string fileBaseName, string layoutExtension = "", bool useOldFileName = true)
        {
            string path = GetResourceDirectory(useOldFileName);
            string fileExtension = GetCustomizeExtenstion();

            // A layout type with no layout name still gets a name, for example "Main.Layout." with
            // an empty trailing part.
            if (String.IsNullOrWhiteSpace(layoutExtension))
            {
                if (ECustType.IsLayout())
                    log.Error("A layout may not be saved without a layout extension");
            }
            else
            {
                // The name given here is dropped, because BuildCustomFileName appends it only for
                // layout types.
                if (!ECustType.IsLayout())
                    log.Error("A layout string was provided for a customization that is not a layout, it will be ignored");
            }

            return BuildCustomFileName(path, fileBaseName, fileExtension, layoutExtension);
        }

        private string BuildCustomFileName(string directoryName, string fileBaseName, string extension, string layoutExtension)
        {
            // Example: directory "dir\Cust\", base "Main", type Layout, layout name "Wide" gives
            // "dir\Cust\Main.Layout.Wide"; a Startup type gives "dir\Cust\Main.Startup".
            string retValue = directoryName + fileBaseName + "." + extension;
            if (ECustType.IsLayout())
                retValue = retValue + "." + layoutExtension;

            return retValue;
        }


        private string GetCustomizeExtenstion()
        {
            // ESettingFileType.User, the engine's default type, has no case here, so user files
            // end in ".Undefined".
            switch (ECustType)
            {
                case ESettingFileType.Startup:
                    return STARTUP_EXTENSION;

                case ESettingFileType.Layout:
                case ESettingFileType.LayoutIncludeToolBarChanges:
                    return LAYOUT_EXTENSION;

                case ESettingFileType.ReservedLayout:
                    return RESERVED_EXTENSION;

                case ESettingFileType.SharedResource:
                    return "SHARED_RES";
            }

            return "Undefined";
        }

        internal static List<string> GetLayoutNames(string fileBaseName, bool includeStandard, bool includedReserved)
        {
            List<string> retValue = new List<string>();

            if (includeStandard)
            {
                SettingInfo info = new SettingInfo(ESettingFileType.Layout);
                // With an empty directory the pattern is just "Main.Layout.*". Directory.GetFiles
                // returns full paths, with standard layouts listed before reserved ones.
                retValue.AddRange(Directory.GetFiles(info.GetResourceDirectory(), info.BuildCustomFileName("", fileBaseName, info.GetCustomizeExtenstion(), "*")));
            }
            if (includedReserved)
            {
                SettingInfo info = new SettingInfo(ESettingFileType.ReservedLayout);
                retValue.AddRange(Directory.GetFiles(info.GetResourceDirectory(), info.BuildCustomFileName("", fileBaseName, info.GetCustomizeExtenstion(), "*")));
            }
            return retValue;
        }
    }

    internal static class ExtensionHelper
    {
        internal static bool IsLayout(this ESettingFileType eCustFlavor)
        {
            if (eCustFlavor == ESettingFileType.ReservedLayout || eCustFlavor == ESettingFileType.Layout || eCustFlavor == ESettingFileType.LayoutIncludeToolBarChanges)
                return true;
            return false;
        }
    }
}
