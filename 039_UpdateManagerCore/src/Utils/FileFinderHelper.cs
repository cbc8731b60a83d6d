/*
 * Resolves a file name to an existing path. It tries the name as given first, then the same name
 * under the EXEPATH directory read from the product's "General" registry section, HKLM only.
 */
using System.IO;

namespace UpdateManager.Core.Utils
{
    public static class FileFinderHelper
    {
        public static bool TryFindFile(string fileName, out string fullLocation)
        {
            return FileFinderHelper.TryFindFile(fileName, "EXEPATH", out fullLocation);
        }

        private static bool TryFindFile(string fileName, string regValue, out string fullLocation)
        {
            var defaultPath = string.Empty;
            // A null or empty name fails at once with an empty location.
            if (string.IsNullOrEmpty(fileName))
            {
                fullLocation = string.Empty;
                return false;
            }

            if (File.Exists(fileName))
            {
                fullLocation = fileName;
                return true;
            }

            defaultPath = RegistryHelper.GetProductRegistryValue("General", regValue, "", true);

            // A missing EXEPATH yields "", and Path.Combine then returns the bare name, which was
            // already found missing. EXEPATH "X:\Prog" with "Up.exe" gives "X:\Prog\Up.exe".
            if (File.Exists(Path.Combine(defaultPath, fileName)))
            {
                fullLocation = Path.Combine(defaultPath, fileName); 
                return true;
            }

            fullLocation = string.Empty;
            return false;
        }
    }
}
