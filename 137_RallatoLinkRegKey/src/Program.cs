/*
 * Command-line tool that adds or removes one named link section in an .ini file kept in an
 * installed application's folder, and returns a numeric exit code. Main builds a Program, whose
 * validateRegisterArgs parses the arguments into the shared argSt and checks them, then calls
 * RegisterKey or UnRegisterKey with the parsed values. The DLL check and both of those methods
 * find the folder by reading the EXEPATH value through GetPelneroRegistryValue, which tries the
 * Wow6432Node path before the native path under HKLM SOFTWARE. RegisterKey appends a section and
 * creates the file with a default General section when it is absent; UnRegisterKey rewrites the
 * file without the matching sections, or deletes it.
 */
using System.Text;
using System;

namespace RallatoLinkRegKey
{
    /// <summary>
    /// Each instance holds the parsed arguments in argSt, which validateRegisterArgs fills and Main
    /// then reads, so validation must run before either register call.
    /// </summary>
    class Program
    {
        /// <summary>
        /// This application was created to automate the registration of the <key-name> (inside the square brackets) in the RallatoLink.ini file.
        /// 
        /// Command Line:
        ///     RallatoLinkRegKey.exe [action %R OR %U] [Parameters]
        ///     %R =  Register Key in RallatoLink.ini
        ///     %U = Unregister Key in RallatoLink.ini  (only %KeyName is needed)
        /// 
        /// Parameters:
        ///     %KeyName="<name for the Link>"
        ///     %KeyDLL="<path to the Link DLL>"  (for example Pelnero for DLL's "C:\\Program Files\\Pelnero Dental Systems Inc\\Pelnero\\"
        ///     %AppExe="<path to executable file>"  (The program the Link operates on, i.e. Pelnero's dxwater.exe)
        ///     
        /// </summary>
        private string section = "General";
        /// <summary>
        /// Together with section, this names the registry value that gives the folder the key DLL
        /// path is joined to during validation; both are passed by ref, but the lookup does not
        /// change them.
        /// </summary>
        private string exeSubkey = "EXEPATH";
        private const string ExeNameMissing = "Executable file parameter missing!";
        private const string ExeNotFound = "Executable file not found!";
        private const string LinkDllMissing = "Link DLL parameter missing!";
        private const string LinkDllNotFound = "Link DLL file not found!";
        private const string LinkNameNotFound = "Link Name Missing!";
        private const string RegisterTypeError = "Register/Unregister action not specified!";

        private const string RegisterArgsError = "Aborting Registration of RALLATOLink!\nError:\n";
        private const string UnregisterArgsError = "Aborting Unregister RALLATOLink!\nError:\n";

        /// <summary>
        /// These are the process exit codes returned by Main. When several register checks fail,
        /// only the code of the last failing check is kept, while every message is added to
        /// argSt.errors.
        /// </summary>
        private const int SUCCESS = 0;
        private const int MISSING_KEY_DLL_PARAM = 1;
        private const int KEY_DLL_NOT_FOUND = 2;
        private const int APP_EXE_NOT_FOUND = 3;
        private const int MISSING_APP_EXE_PARAM = 4;
        private const int MISSING_LINK_NAME = 5;
        private const int DUPLICATE_LINK = 6;
        private const int MISSING_REG_UNREG_PARAM = 7;
        private const int READ_REGISTRY_ERROR = 8;
        private const int FILE_ACCESS_ERROR = 9;

        /// <summary>
        /// The parse results live here so that Main can read the name, DLL and executable values
        /// after validateRegisterArgs returns.
        /// </summary>
        private ArgStruct argSt = new ArgStruct();


        // Validates the arguments, then registers or unregisters the key in the
        // RallatoLink.ini control file that the Pelnero Link component uses to identify keys.

        // Returns:  0 on success, otherwise an error code.
        static int Main(string[] args)
        {
            int retv = SUCCESS;
            Program cr = new Program();

            retv = cr.validateRegisterArgs(ref args);

            if (retv != SUCCESS)
            {
                // The heading goes in front of the messages gathered during validation; the
                // returned code is the only result Main gives back.
                cr.argSt.errors.Insert(0, RegisterArgsError);
            }
            else if (cr.argSt.registerKey == 0)
            {
                // A registerKey of -1 already fails validation, so reaching this branch means 0,
                // and the else branch means 1.
                retv = cr.UnRegisterKey(cr.argSt.keyName.ToString());
            }
            else
            {
                retv = cr.RegisterKey(cr.argSt.keyName.ToString(), cr.argSt.keyDll.ToString(), cr.argSt.appExe.ToString());
            }

            return retv;
        }

        private int validateRegisterArgs(ref string[] args)
        {
            int retv = SUCCESS;
            string tmp_s = string.Empty;
            char[] trimQ = { '\"' };


            for (int i = 0; i < args.Length; ++i)
            {
                // Every argument is lowercased before matching, so the key name and paths are
                // stored in lowercase.
                tmp_s = args[i].ToLower();
                // The tests run in this order and stop at the first match, so an argument
                // containing %r or %u anywhere in its text is taken as the action and never as a
                // parameter value.
                if (tmp_s.Contains("%r"))
                {
                    argSt.registerKey = 1;

                }
                else if (tmp_s.Contains("%u"))
                {
                    argSt.registerKey = 0;
                }
                else if (tmp_s.Contains("%keyname="))
                {
                    // The value after the first '=' is wrapped in quotes and inserted at the
                    // front, so a repeated parameter is placed before the earlier value instead of
                    // replacing it.
                    argSt.keyName.Insert(0, '\"' + tmp_s.Substring(tmp_s.IndexOf('=') + 1) + '\"');
                }
                else if (tmp_s.Contains("%keydll="))
                {
                    argSt.keyDll.Insert(0, '\"' + tmp_s.Substring(tmp_s.IndexOf('=') + 1) + '\"');
                }
                else if (tmp_s.Contains("%appexe="))
                {
                    argSt.appExe.Insert(0, '\"' + tmp_s.Substring(tmp_s.IndexOf('=') + 1) + '\"');
                }
            }

            switch (argSt.registerKey)
            {
                case 0: // Unregistering a key
                    {
                        // Trimming the added quotes means that both a missing %keyname and an
                        // empty %keyname= count as missing, because "" trims to length 0.
                        if (argSt.keyName.ToString().Trim(trimQ).Length == 0)
                        {
                            argSt.errors.AppendLine(LinkNameNotFound);
                            retv = MISSING_LINK_NAME;
                        }
                    }
                    break;
                // All three checks run even after one fails. For example, if the name and the DLL
                // are both missing, the DLL code 1 replaces 5, and both messages are kept.
                case 1: // Registering a key
                    {
                        if (argSt.keyName.ToString().Trim(trimQ).Length == 0)
                        {
                            argSt.errors.AppendLine(LinkNameNotFound);
                            retv = MISSING_LINK_NAME;
                        }

                        // Validate the key DLL
                        if (argSt.keyDll.ToString().ToLower().Contains(".dll"))
                        {
                            StringBuilder path = new StringBuilder();
                            // The return value is ignored. On a failed lookup the builder holds
                            // error text instead of a folder, so the joined path does not exist
                            // and KEY_DLL_NOT_FOUND is reported.
                            this.GetPelneroRegistryValue(path, ref section, ref exeSubkey);
                            // The DLL value is appended with no separator, so it is relative to
                            // the registry folder, and the folder text or the parameter must
                            // supply the backslash.
                            path.Append(argSt.keyDll.ToString().Trim(trimQ));
                            if (System.IO.File.Exists(path.ToString()) == false)
                            {
                                argSt.errors.AppendLine(LinkDllNotFound + " (" + path.ToString() + ")");
                                retv = KEY_DLL_NOT_FOUND;
                            }

                        }
                        else
                        {
                            argSt.errors.AppendLine(LinkDllMissing);
                            retv = MISSING_KEY_DLL_PARAM;
                        }

                        // Validate Executable file
                        if (argSt.appExe.ToString().ToLower().Contains(".exe"))
                        {
                            // Unlike the DLL, the executable path is checked exactly as given,
                            // with its surrounding quotes removed.
                            if (System.IO.File.Exists(argSt.appExe.ToString().Trim(trimQ)) == false)
                            {
                                argSt.errors.AppendLine(ExeNotFound + " (" + argSt.appExe.ToString() + ")");
                                retv = APP_EXE_NOT_FOUND;
                            }

                        }
                        else
                        {
                            argSt.errors.AppendLine(ExeNameMissing);
                            retv = MISSING_APP_EXE_PARAM;
                        }
                    }
                    break;
                default:
                    {
                        // Reached when neither %r nor %u appeared, since registerKey keeps its
                        // initial -1.
                        argSt.errors.AppendLine(RegisterTypeError);
                        retv = MISSING_REG_UNREG_PARAM;
                    }
                    break;
            }

            return retv;
        }

        /// <summary>
        /// Registers the Pelnero Link: RallatoLinkRegKey
        /// </summary>
        private int RegisterKey(string keyName, string keyDllName, string executableFile)
        {
            int retv = SUCCESS;

            // Default Item values for this class.
            string generalSection = "General";
            string generalKey = "EXEPATH";

            bool hasLinks;
            char[] trimQ = { '\"' };

            // remove quotes from these names
            string keyNameTrimmed = keyName.Trim(trimQ);
            string keyDllNameTrimmed = keyDllName.Trim(trimQ);
            string executableFileTrimmed = executableFile.Trim(trimQ);

            string strfile = string.Empty;
            // This still carries the quotes added during parsing; they are trimmed off at the
            // comparison below.
            string lwrKeyName = keyName.ToLower();
            char[] bracketsSqr = { '[', ']' };
            char[] trimQt = { '\"' };
            string keyNameReg = "[" + keyNameTrimmed + "]";
            string description = "Description=" + keyNameTrimmed + " pelneRolink Key";
            StringBuilder rallatoVersion = new StringBuilder();
            string exeFile = "ExeFile=" + executableFileTrimmed;
            StringBuilder rallatoWorkDir = new StringBuilder();

            // The version is cut to major.minor and prefixed, giving a line such as "Installed
            // Link Version=12.3"; its boolean result is not checked.
            GetPelneroVersion(rallatoVersion);
            rallatoVersion.Insert(0, "Installed Link Version=");

            // The folder read here becomes both the location of the ini file and the WorkDir entry
            // written below.
            if (GetPelneroRegistryValue(rallatoWorkDir, ref generalSection, ref generalKey) == false)
            {
                Console.WriteLine("[E]Registry read error.");
                retv = READ_REGISTRY_ERROR;
            }
            else
            {

                // hasLinks records whether the file existed before, which decides whether the
                // default General block is written.
                if (hasLinks = System.IO.File.Exists(rallatoWorkDir.ToString() + "\\RallatoLink.ini"))
                {
                    System.IO.StreamReader file = System.IO.File.OpenText(rallatoWorkDir.ToString() + "\\RallatoLink.ini");
                    while ((strfile = file.ReadLine()) != null)
                    {

                        // The match is by substring on any line with both brackets, so registering
                        // "gen" is reported as a duplicate of [General], and "abc" as a duplicate
                        // of [xabcy].
                        if (strfile.Contains("[") && strfile.Contains("]") && (strfile.ToLower().Trim(bracketsSqr).Contains(lwrKeyName.Trim(trimQt))))
                        {
                            Console.WriteLine("[W]Encounterd duplicate link.");
                            return DUPLICATE_LINK;
                        }
                    }

                    file.Close();
                    file.Dispose();
                }
                else
                {
                    try
                    {
                        // An empty file is created so the append writer below has a target. Only
                        // UnauthorizedAccessException is caught, so other IO failures propagate
                        // out of Main.
                        using (System.IO.File.Create(rallatoWorkDir.ToString() + "\\RallatoLink.ini")) { }
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        Console.WriteLine("[E]Error in RegisterKey : " + e.Message);
                        return FILE_ACCESS_ERROR;
                    }
                }

                // The true argument opens the file in append mode, so existing sections stay and
                // the new one goes at the end.
                System.IO.TextWriter tw = new System.IO.StreamWriter(rallatoWorkDir.ToString() + "\\RallatoLink.ini", true);

                // A new file gets the General section first, so that the link section follows it.
                if (!hasLinks)
                {
                    tw.WriteLine("[General]");
                    tw.WriteLine("Orientation=0");
                    tw.WriteLine("XPosition=0");
                    tw.WriteLine("YPosition=10");
                    tw.WriteLine("DisplayStyle=2");
                    tw.WriteLine("AlwaysOnTop=0");
                    tw.WriteLine("HideToolTip=0");
                    tw.WriteLine("ShowDescriptions=0");
                    tw.WriteLine("HideSplash=0");
                    tw.WriteLine("SmallIcons=0");
                    tw.WriteLine("MaxToolsShowing=10");
                    tw.WriteLine("TopTool=0");
                }

                tw.WriteLine(keyNameReg);
                tw.WriteLine(description);
                tw.WriteLine(rallatoVersion.ToString());
                tw.WriteLine(exeFile);
                // WorkDir is the registry folder rather than the executable's folder; DisplayOrder
                // and the other display values are fixed for every key.
                tw.WriteLine("WorkDir=" + rallatoWorkDir.ToString());
                tw.WriteLine("KeyFile=" + keyDllNameTrimmed);
                tw.WriteLine("IconIndex=0");
                tw.WriteLine("DisplayOrder=30");
                tw.WriteLine("DisplayStyle=0");

                tw.Close();
            }
            return retv;
        }

        /// <summary>
        /// Unregisters the Pelnero Link: RallatoLinkRegKey
        /// </summary>
        private int UnRegisterKey(string keyName)
        {
            StringBuilder sRetv = new StringBuilder();
            StringBuilder sNewContent = new StringBuilder();

            string strfile;

            // Default Item values for this class.
            string section = "General";
            string subKey = "EXEPATH";

            string lwrKeyName = keyName.ToLower();
            // This counts the section headers that are kept, including [General], so the code can
            // tell whether the removed key was the only link.
            int RecCntr = 0;

            bool removeKey = false;
            // It starts true, so lines before the first header are always kept.
            bool addline = true;

            char[] bracketsSqr = { '[', ']' };
            char[] trimQ = { '\"' };

            // A failed lookup leaves error text in place of the folder path, so it ends here.
            if (GetPelneroRegistryValue(sRetv, ref section, ref subKey) == false)
            {
                return READ_REGISTRY_ERROR;
            }
            // The file must already exist here; a missing RallatoLink.ini returns an error code.
            if (System.IO.File.Exists(sRetv.ToString() + "\\RallatoLink.ini") == false)
            {
                return FILE_ACCESS_ERROR;
            }
            System.IO.StreamReader file = System.IO.File.OpenText(sRetv.ToString() + "\\RallatoLink.ini");

            while ((strfile = file.ReadLine()) != null)
            {
                if (strfile.Contains("[") && strfile.Contains("]"))
                {
                    // Unlike the duplicate check in RegisterKey, this needs an exact,
                    // case-insensitive match of the whole header, and every matching section is
                    // removed.
                    if (strfile.Trim().ToLower().Trim(bracketsSqr) == lwrKeyName.Trim(trimQ))
                    {
                        // From the matching header onward, every line is dropped until the next
                        // header sets addline back to true.
                        addline = false;
                        removeKey = true;
                    }
                    else
                    {
                        addline = true;
                        RecCntr++;
                    }
                }

                if (addline)
                {
                    sNewContent.AppendLine(strfile);
                }
            }

            file.Close();
            file.Dispose();

            // For a file holding [General] and [mykey], removing mykey leaves RecCntr at 1 with
            // removeKey true, so the file is deleted. If the name is not found, the file is
            // rewritten with the same lines.
            if (RecCntr == 1 && removeKey)
            {
                System.IO.File.Delete(sRetv.ToString() + "\\RallatoLink.ini");
            }
            else
            {
                // Without the append flag, this writer replaces the file's contents with the
                // filtered lines.
                System.IO.StreamWriter tw = new System.IO.StreamWriter(sRetv.ToString() + "\\RallatoLink.ini");
                tw.Write(sNewContent.ToString());
                tw.Flush();
                tw.Close();

                tw.Dispose();
            }

            return SUCCESS;
        }

        /// <summary>
        /// For this app to function, Pelnero must be installed.
        /// This method reads a value from the Pelnero registry settings.
        /// </summary>
        private bool GetPelneroRegistryValue(StringBuilder sRetv, ref string section, ref string subKey)
        {
            // This stays empty when neither registry key opens, which is what triggers the
            // fallback and the failure below.
            string dirty = string.Empty;
            bool retv = true;
            Microsoft.Win32.RegistryKey openSubkeyFile = null;

            // Reads the Pelnero Registry for 32 and 64-bit systems

            try
            {
                openSubkeyFile = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Pelnero Dental Systems, Inc.\\Pelnero\\" + section);
                if (openSubkeyFile != null)
                {
                    // A key that opens but lacks the value yields the text "NULL", which is not
                    // empty, so the lookup counts as found and returns that text.
                    dirty = openSubkeyFile.GetValue(subKey, "NULL").ToString();
                }

                // The native path is tried only when the Wow6432Node lookup produced an empty
                // string, either because that key did not open or because the stored value is
                // empty.
                if (dirty.Equals(""))
                {
                    openSubkeyFile = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\" + section);

                    if (openSubkeyFile != null)
                    {
                        dirty = openSubkeyFile.GetValue(subKey, "NULL").ToString();
                    }
                }

                if (dirty.Equals(""))
                {
                    // Text is appended, never cleared, so callers pass a fresh builder and must
                    // check the return value before using its contents as a path.
                    sRetv.Append("Pelnero must be installed");
                    retv = false;
                }
                else
                {
                    sRetv.Append(dirty);
                }
            }
            catch (Exception e)
            {
                // Any exception while reading the registry is turned into a false result, with its
                // message added to the builder.
                sRetv.AppendLine("Pelnero must be installed!");
                sRetv.AppendLine(e.Message);
                retv = false;
            }
            // Only the key opened last is closed here.
            if (openSubkeyFile != null)
            {
                openSubkeyFile.Close();
            }

            return retv;
        }

        /// <summary>
        /// for the RallatoLink.ini the 'Version' info requires major.minor only.
        /// </summary>
        private bool GetPelneroVersion(StringBuilder version)
        {
            bool retv = false;
            string section = "General";
            string subkey = "Installed Version";

            if (GetPelneroRegistryValue(version, ref section, ref subkey))
            {
                int i;
                int DotCount = 0;
                // The loop stops just past the second dot. For "12.3.4567", the dots are at
                // indexes 2 and 4, so the loop ends with i = 5.
                for (i = 0; DotCount < 2 && i < version.Length; i++)
                {
                    if (version[i] == '.')
                    {
                        DotCount++;
                    }
                }
                if (DotCount == 2)
                {
                    // This removes from the second dot to the end: Remove(4, 9 - 5 + 1) drops
                    // ".4567" and leaves "12.3". With fewer than two dots, the text is left whole.
                    version.Remove(i - 1, version.Length - i + 1);
                }
                retv = true;
            }

            return retv;
        }
    }

    /// <summary>
    /// Holds the values parsed from the command line; the three value builders keep the quotes
    /// added during parsing until the consumers trim them.
    /// </summary>
    class ArgStruct
    {
        public int registerKey = -1;  // -1:unknown 0:FALSE=Delete Key, 1:TRUE=Register Key
        public StringBuilder keyName = new StringBuilder();
        public StringBuilder keyDll = new StringBuilder();
        public StringBuilder appExe = new StringBuilder();
        /// <summary>
        /// Messages from each failed check are appended here, one per line.
        /// </summary>
        public StringBuilder errors = new StringBuilder();
    }
}
