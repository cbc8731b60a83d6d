/*
 * Holds fixed text and values for work on the common and workstation patches files: error tags
 * naming each read, write and validate step, a critical message format, temp file names and a
 * minimum size.
 */
namespace Rallato.Updater.Constants
{
    public static class PatchesFilesConstants
    {
        public const string LOCKATTEMPT_SRVRREAD = "[ Error: CommonPatchesFile ReadPatchesFile ]";
        public const string LOCKATTEMPT_WKSTNREAD = "[ Error: WkstnPatchesFile, Determine If Already Installed ]";
        public const string LOCKATTEMPT_SRVRWRITE = "[ Error: CommonPatchesFile Write Error ]";
        public const string LOCKATTEMPT_WKSTNWRITE = "[ Error: WkstnPatchesFile Write Error ]";
        public const string LOCKATTEMPT_SRVRCLEAN = "[ Error: CommonPatchesFile Validate ]";
        public const string LOCKATTEMPT_WKSTNCLEAN = "[ Error: WkstnPatchesFile Validate ]";
        /// <summary>
        /// The caller fills {0}, which comes before the word Support, and {1}, which follows at, so
        /// both must be passed in that order.
        /// </summary>
        public const string LOCKATTEMPT_CRIT_ERROR = "The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n";

        public const string TEMP_COMMON_PATCHES_FILE_NAME = "srvr.cfg";     // Common patches file in temp dir
        public const string TEMP_LOCAL_PATCHES_FILE_NAME = "wkstn.cfg";     // Workstation patches file in temp dir
        public const string RALLATO_BACKUP_NAME = "RALLATOServer.bin";

        public const int MINIMUM_ALLOWED_PATCHES_FILE_SIZE = 6;
    }
}
