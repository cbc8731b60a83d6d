// Stand-in for the Windows Script Host shell (COM, IWshRuntimeLibrary), which Mono does not have:
// a shortcut is saved as a small text file at the link's path that names its target. Only the
// members the eServices registration wizard (253) calls.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string TargetPath { get; set; }
        void Save();
    }

    public interface WshShell
    {
        object CreateShortcut(string PathLink);
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        internal WshShortcut(string fullName) { FullName = fullName; }
        public string FullName { get; private set; }
        public string TargetPath { get; set; }

        public void Save()
        {
            File.WriteAllText(FullName, "[Shortcut]\nTarget=" + TargetPath + "\n");
        }
    }
}
