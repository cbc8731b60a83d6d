/*
 * Declares the command-line options read by the CommandLine parser library. Each property carries
 * an Option attribute giving its short letter, long name and help text, and the parser fills an
 * instance from the argument array. The path options (registry key, program files, common, admin
 * group and admin users folders) are strings that stay null when absent, and the switches are
 * booleans defaulting to false. Program builds an instance only when the arguments call for manual
 * mode, and PermissionsJobExecutor then acts on each option that is set.
 */
using CommandLine;
using System.Linq;

namespace SetStandardPermissions
{
    public class CommandLineArgs
    {
        /// <summary>
        /// The help texts are verbatim strings, so their leading spaces and line breaks appear in
        /// the printed help, and the doubled quotes print as literal quotes around the example
        /// argument.
        /// </summary>
        const string RegKeyHelpText =
            @"HKLM registry key of BRIVINO product.
                                                <SetStandardPermissions.exe -r ""SOFTWARE\Wow6432Node\Pelnero Dental Systems, Inc."">
                                                 Adds access for authorized users and users group to registry passed in.";

        const string ProgramFilesFolderHelpText =
            @"Program files folder of BRIVINO product.
                                                            <SetStandardPermissions.exe -p ""C:\Program Files (x86)\Pelnero"">
                                                             Adds access for authorized users and users group to directory passed in.";

        const string CommonFolderHelpText =
            @"Common folder of BRIVINO product.
                                                      <SetStandardPermissions.exe -c ""C:\PELNERO\Common"">
                                                       Denies access for guest and anonymous login. 
                                                       Adds access for authorized users and users group to directory passed in.";

        /// <summary>
        /// This text is attached to the -u option, which grants access to each member of the
        /// Administrators group one by one.
        /// </summary>
        const string AdminUsersHelpText =
            @"Administrator users only access.
                                                     <SetStandardPermissions.exe -u ""C:\PELNERO\Common\DBCopyForBackup"">
                                                      Removes all current permissions.
                                                      Adds access for each member of the Administrators group and System account to directory passed in.";

        /// <summary>
        /// This text is attached to the -a option, which grants access to the Administrators group
        /// itself rather than to its members.
        /// </summary>
        const string AdminFolderHelpText =
            @"Administrator only access.
                                                     <SetStandardPermissions.exe -a ""C:\Pelnero\Server Files"">
                                                      Removes all current permissions.
                                                      Adds access for Administrators group and System account to directory passed in.";

        /// <summary>
        /// Null when -r is absent; PermissionsJobExecutor skips the registry step for a null or
        /// whitespace value.
        /// </summary>
        [Option('r', "RegKey", Required = false, HelpText = RegKeyHelpText)]
        public string RegKey { get; set; }

        [Option('p', "ProgramFilesFolder", Required = false, HelpText = ProgramFilesFolderHelpText)]
        public string ProgramFilesFolder { get; set; }

        [Option('a', "AdminGroupFolder", Required = false, HelpText = AdminFolderHelpText)]
        public string AdminGroupFolder { get; set; }

        [Option('u', "AdminUsersFolder", Required = false, HelpText = AdminUsersHelpText)]
        public string AdminUsersFolder { get; set; }

        [Option('c', "CommonFolder", Required = false, HelpText = CommonFolderHelpText)]
        public string CommonFolder { get; set; }

        /// <summary>
        /// Program also scans the raw arguments for this switch itself, because it needs silent
        /// mode before parsing and even when no parsing happens.
        /// </summary>
        [Option('s', "IsSilentMode", Required = false, DefaultValue = false, HelpText = "Indicates whether to run the utility in silent mode.")]
        public bool IsSilentMode { get; set; }

        /// <summary>
        /// Program reads this switch from the raw arguments and passes it to the
        /// PermissionsProvider constructor.
        /// </summary>
        [Option('i', "IsInheritMode", Required = false, DefaultValue = false, HelpText = "Indicates whether to run the utility forcing inheritance on sub-folders and files")]
        public bool IsInheritMode { get; set; }

        /// <summary>
        /// Program looks for -h or --help in the raw arguments before parsing, prints the
        /// auto-built help and exits.
        /// </summary>
        [Option('h', "Help", Required = false, DefaultValue = false, HelpText = "Prints this help")]
        public bool Help { get; set; }

        /// <summary>
        /// With -g, both the assembly path and the framework assembly path from
        /// SystemConfigurationChecker are processed, and a missing or nonexistent one marks the run
        /// as failed.
        /// </summary>
        [Option('g', "GAC", Required = false, HelpText = "Resets rights for GAC folders, inheriting from parent folder")]
        public bool Gac { get; set; }

        /// <summary>
        /// Fails unless a BRIVINO product is installed and a common folder path is found.
        /// </summary>
        [Option('z', "CommonShare", Required = false, DefaultValue = false,
            HelpText = "Resets file share for program.  Can only be used at the server")]
        public bool CommonShare { get; set; }
    }
}
