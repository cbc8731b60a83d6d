/*
 * Describes a program to run, serialized as XML elements, with extension helpers that pick the
 * argument string by silent mode.
 */
using System.Xml.Serialization;
using Rallato.Updater.Interfaces;
namespace Rallato.Updater.MiscClasses
{
    public static class ExecutableExtensions
    {
        public static string GetParameters(this Executable executable, bool isSilentMode)
        {
            return isSilentMode ? executable.SilentModeParameters : executable.Parameters;
        }

        /// <summary>
        /// False only in silent mode when SilentModeParameters is null; outside silent mode it
        /// always returns true.
        /// </summary>
        public static bool CanExecuteInstruction(this Executable executable, bool isSilentMode)
        {
            return !isSilentMode || executable.SilentModeParameters != null;
        }
    }

    public class Executable : IExecutable
    {
        #region Properties
        
        [XmlElement]
        public string ProgramFileName { get; set; }

        [XmlElement]
        public string ProgramFolder { get; set; }

        [XmlElement]
        public string Parameters { get; set; }

        [XmlElement]
        public string SilentModeParameters { get; set; }

        [XmlElement]
        public bool WaitForCompletion { get; set; }

        [XmlElement]
        public string OriginatingFilelocation { get; set; }

        /// <summary>
        /// XmlSerializer calls this ShouldSerialize method, so OriginatingFilelocation is written
        /// only while SaveOrig, itself never serialized, is true.
        /// </summary>
        public bool ShouldSerializeOriginatingFilelocation()
        {
            return this.SaveOrig;
        }

        [XmlIgnore]
        public bool SaveOrig { get; set; }

        #endregion Properties
    }
}
