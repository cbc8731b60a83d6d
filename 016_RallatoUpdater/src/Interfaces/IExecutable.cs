/*
 * Describes a program to run: file, folder, arguments, silent arguments, whether to wait, and
 * origin; ShouldSerialize follows the XmlSerializer naming pattern.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IExecutable
    {
        string ProgramFileName { get; set; }
        string ProgramFolder { get; set; }
        string Parameters { get; set; }
        string SilentModeParameters { get; set; }
        bool WaitForCompletion { get; set; }
        string OriginatingFilelocation { get; set; }
        bool ShouldSerializeOriginatingFilelocation();
        bool SaveOrig { get; set; }
    }
}
