using Rallato.PORep;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.DswInfrastructure
{
    /// <summary>
    /// What the conversion of this practice is known by: the conversion note (practice note type 68,
    /// whose text names the conversion's file and folder) and the suite's common folder.
    /// </summary>
    public static class GlobalData
    {
        private const byte CONVERSION_NOTE_TYPE = 68;

        public static FullNotesRecord ConversionNote { get; private set; } = new FullNotesRecord();

        /// <summary>
        /// The suite's common folder (General\CommonPath), with a trailing separator.
        /// </summary>
        public static string CommonFolder
        {
            get { return RegFuncs.GetCommonPath(); }
        }

        /// <summary>
        /// Loads the conversion note of the practice; true (trial mode) only when it is there and
        /// names the conversion.
        /// </summary>
        public static bool LoadConversionSettings()
        {
            var note = new FullNotesRecord();
            if (!note.Load<FullNotesRecord>(CONVERSION_NOTE_TYPE, 0) || string.IsNullOrEmpty(note.Notetext))
            {
                return false;
            }
            ConversionNote = note;
            return true;
        }
    }
}
