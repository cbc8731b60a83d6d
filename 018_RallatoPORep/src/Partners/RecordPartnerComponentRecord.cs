/*
 * Maps rows of the partnercomp table to records that describe externally built components, and
 * loads and creates instances of those components at run time. Each row is keyed by a GUID plus a
 * machine name, and the machine name may be the shared global key so that one row serves every
 * machine. The static list methods build ad hoc SQL over that key and return typed records. A
 * record then resolves its assembly directory, finds the file, passes the path to a native check
 * and, when that returns 1, loads the assembly and creates the named class by reflection.
 * Subclasses narrow the valid component type, decode the additional info blob or refuse inserts,
 * and each insert or update first runs PackData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
 using System.IO;
 using System.Runtime.InteropServices;
 using Rallato.Common;
using Rallato.Common.Forms;
using Rallato.Common.PartnerComponents;
using Rallato.Common.Reports;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using System.Reflection;
 using Rallato.Common.Broker;
 using Rallato.Common.Helpers;

 namespace Rallato.PORep.Partners
{
    /// <summary>
    /// Shared base for the component records below: it holds the column values, checks required
    /// fields, lets a write go ahead only after PackData succeeds, and owns the one live instance
    /// built from the stored assembly and class name.
    /// </summary>
    [TableMapping("partnercomp")]
    public abstract class PartnerComponentBaseRecord : Persistent, IBasicPartnerId, IInstanceHandler
    {
        /// <summary>
        /// Constant for consistent naming of global task machine name.
        /// </summary>
        protected const string GLOBAL_TASK_MACHINE_NAME = "~GLOBAL~";

        /// <summary>
        /// Constant for consistent naming of pelnero Exe Path.
        /// </summary>
        protected const string PELNERO_EXE_PATH = "~EXEPATH~";

        #region Column Variables

        /// <summary>
        /// Component primary key.
        /// </summary>
        private string _guid;
        
        /// <summary>
        /// Set of machin ethat this component is registered for.
        /// </summary>
        private string _machinename;

        /// <summary>
        /// The full assembly name including version and signature information.
        /// </summary>
        private string _assemblyname;

        /// <summary>
        /// The path or directory of the assbmely dll.
        /// </summary>
        private string _assemblydir;

        /// <summary>
        /// The class name of the component. Namespace must be full qualified.
        /// </summary>
        private string _classname;

        /// <summary>
        /// The Pelnero Enterprise component type of the component.
        /// </summary>
        private EPartnerComponentType _componenttype;

        /// <summary>
        /// The state of the component. Can be disabled, enabled or uninstalled depending
        /// on its state currently.
        /// </summary>
        private EPartnerComponentState _componentstate;

        /// <summary>
        /// A consomer oriented title for the component.
        /// </summary>
        private string _title;

        /// <summary>
        /// A blob of additional information that some kind of components can optionally use
        /// to store additional configuration information in.
        /// </summary>
        private byte[] _additionalinfo;
       
        /// <summary>
        /// Override name for the ExePath. Used to map it to the Pelnero Directory.
        /// </summary>
        private string _exepathOverride;

        #endregion

        /// <summary>
        /// Not called by any method shown here; subclasses shown here return true without doing any
        /// work.
        /// </summary>
        protected abstract bool UnpackData();

        /// <summary>
        /// Called by Insert and Update before the base write; returning false skips the write and
        /// makes that call return false.
        /// </summary>
        protected abstract bool PackData();

        /// <summary>
        /// InstantiatePartnerComponent passes the full assembly file path here and loads the file
        /// only when the result is exactly 1.
        /// </summary>
        [DllImport("FDDUtils.dll")]
        private static extern int FDD_SFSK(string fp);

        /// <summary>
        /// Constructor for the record. Default constructor with no assignments.
        /// </summary>
        public PartnerComponentBaseRecord()
        {
        }

        /// <summary>
        /// Gets and sets the Guid column.
        /// </summary>
        [ColumnMapping("Guid")]
        [KeyColumn]
        public string GUID
        {
            // GUID and MachineName are both key columns, so a row is identified by the pair; the
            // same GUID can appear once per machine and once under GLOBAL_TASK_MACHINE_NAME.
            get { return _guid; }
            set
            {
                if (_guid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _guid = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Machinename column.
        /// </summary>
        [ColumnMapping("Machinename")]
        [KeyColumn]
        public string MachineName
        {
            get { return _machinename; }
            set
            {
                if (_machinename != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _machinename = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Assemblyname column.
        /// </summary>
        [ColumnMapping("Assemblyname")]
        public string AssemblyName
        {
            get { return _assemblyname; }
            set
            {
                if (_assemblyname != value)
                {
                    Dirty = true;
                    _assemblyname = value;
                }
            }
        }

        /// <summary>
        /// Resolves the directory that stands in for PELNERO_EXE_PATH. It uses the folder of the
        /// executing assembly and caches it after the first call. If that lookup throws, the
        /// current working directory is cached instead and kept for the life of the record.
        /// </summary>
        private string GetExePathOverride()
        {
            try
            {
                // The null test means the assembly location is looked up only until a value has
                // been stored; after that the cached directory is returned.
                if (_exepathOverride == null)
                {
                    _exepathOverride = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                }
            }
            catch (Exception ex)
            {
                _exepathOverride = Directory.GetCurrentDirectory();
                Console.WriteLine("There was an error getting the exe directory in PartnerComponentBaseRecord defaulting to Current Directory : " + ex.Message);
            }
            return _exepathOverride;
        }
        
        /// <summary>
        /// Gets and sets the Assemblydir column.
        /// </summary>
        public string AssemblyDirectory
        {
            get
            {
                // The mapped directory is computed on the first read and cached in
                // _remappedAssemblyDir; later reads return the cache, and a later write through
                // AssDirectory does not change it.
                if (_remappedAssemblyDir == null)
                {
                    // For example, if the stored column holds "~EXEPATH~" and the executing
                    // assembly sits in C:\Apps\bin, reads return C:\Apps\bin while the column
                    // still holds the key.
                    if (AssDirectory == PELNERO_EXE_PATH)
                    {
                        _remappedAssemblyDir = GetExePathOverride();
                    }
                    else
                    {
                        _remappedAssemblyDir = AssDirectory;
                    }
                }
                return _remappedAssemblyDir;
            }
            // If the stored column holds the PELNERO_EXE_PATH key, the key is kept in the
            // database and only the in-memory path changes. This way the row still maps to
            // whatever directory the program runs from on each machine.
            set
            {
                _remappedAssemblyDir = value;
                if (_assemblydir != PELNERO_EXE_PATH)
                {
                    AssDirectory = _remappedAssemblyDir;
                }
            }
        } 

        /// <summary>
        /// Records the actual assemply Directory, this may be a special key PELNERO_EXE_PATH which
        /// will be remapped on send.
        /// </summary>
        [ColumnMapping("Assemblydir")]
        [Obsolete("Special rules may apply please use AssemblyDirectory instead.")]
        public string AssDirectory
        {
            get { return _assemblydir; }
            set
            {
                if (_assemblydir != value)
                {
                    Dirty = true;
                    _assemblydir = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Classname column.
        /// </summary>
        [ColumnMapping("Classname")]
        public string ClassName
        {
            get { return _classname; }
            set
            {
                if (_classname != value)
                {
                    Dirty = true;
                    _classname = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Componenttype column.
        /// </summary>
        [ColumnMapping("Componenttype")]
        public EPartnerComponentType ComponentType
        {
            get { return _componenttype; }
            set
            {
                if (_componenttype != value)
                {
                    Dirty = true;
                    _componenttype = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Componentstate column.
        /// </summary>
        [ColumnMapping("Componentstate")]
        public EPartnerComponentState ComponentState
        {
            get { return _componentstate; }
            set
            {
                if (_componentstate != value)
                {
                    Dirty = true;
                    _componentstate = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Title column.
        /// </summary>
        [ColumnMapping("Title")]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    Dirty = true;
                    _title = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the Additionalinfo column.
        /// </summary>
        [ColumnMapping("Additionalinfo")]
        public byte[] Additionalinfo
        {
            get { return _additionalinfo; }
            set
            {
                if (_additionalinfo != value)
                {
                    Dirty = true;
                    _additionalinfo = value;
                }
            }
        }

        /// <summary>
        /// True when the row is registered under the global key rather than under a single
        /// machine's name.
        /// </summary>
        public bool IsGolbalComponent => MachineName == GLOBAL_TASK_MACHINE_NAME;

        public virtual bool IsValid
        {
            get
            {
                // A record is usable only when the key pair, assembly name and class name are all
                // non-blank and a real component type is set; derived classes add a check on the
                // type itself.
                if (string.IsNullOrWhiteSpace(MachineName) ||
                    string.IsNullOrWhiteSpace(GUID) ||
                    string.IsNullOrWhiteSpace(AssemblyName) ||
                    string.IsNullOrWhiteSpace(ClassName) ||
                    ComponentType == EPartnerComponentType.ENone)
                {
                    return false;
                }
                return true;
            }
        }
        /// <param name="con">IConnection</param>
        /// <returns>True if valid for insert, false if not.</returns>
        public override bool ValidateForInsert(IConnection con)
        {
            // Insert and update validation both defer to IsValid, so a derived override of IsValid
            // changes the rules for both writes.
            return IsValid;
        }
        /// <param name="con">IConnection</param>
        /// <returns>True if valid for update, false if not.</returns>
        public override bool ValidateForUpdate(IConnection con)
        {
            return IsValid;
        }

        public override bool Insert(IConnection con)
        {
            var result = false;
            // A false result from PackData stops the insert before the base class touches the
            // database.
            if (PackData())
            {
                result =  base.Insert(con);
            }
            return result;
        }

        public override bool Update()
        {
            // The parameterless overload passes a null connection, so it goes through the same
            // PackData check as the overload that takes one.
            return Update(null);
        }

        public override bool Update(IConnection con)
        {
            var result = false;
            if (PackData())
            {
                result = base.Update(con);
            }
            return result;
        }

        public static List<T> GetComponentList<T>(string machineName, EPartnerComponentType eCompType, bool getOnlyActiveComponents) where T : PartnerComponentBaseRecord
        {
            return GetComponentList<T>(machineName, eCompType, getOnlyActiveComponents, null);
        }

        public static List<T> GetComponentList<T>(string machineName, EPartnerComponentType eCompType, bool getOnlyActiveComponents, IGenerationConnection connection) where T : PartnerComponentBaseRecord
        {
            IGenerationConnection conn = connection;
            // A connection is opened here only when the caller gave none; in that case this method
            // also closes and disposes it.
            if (connection == null)
            {
                conn = Manager.GetNewConnection();
                conn.Open();
            }

            // A null or empty machine name falls back to this host, so on a host named WS1 the
            // query matches rows for WS1 and for the global key.
            var thisMachineName = string.IsNullOrEmpty(machineName) ? Environment.MachineName : machineName;

            var selectString = conn.GenerateBaseSelectStatementStringForAdhocQuery<PartnerComponentRecord>();
            // Rows for the requested machine and global rows are returned together, filtered to a
            // single component type.
            var queryFilter = " WHERE machinename IN (?, '" + GLOBAL_TASK_MACHINE_NAME + "') AND componenttype = ?";
            if (getOnlyActiveComponents)
            {
                // The Enabled state is inlined as its integer value, so the active-only list drops
                // disabled and uninstalled rows.
                queryFilter += " AND componentstate = " + (int)EPartnerComponentState.Enabled;
            }

            // The two parameters fill the question marks in order: first the machine name, then
            // the component type.
            var result = conn.ExecuteSQLQuerySelect<T>(string.Join(" ", selectString, queryFilter), new SPParamTuple("@machinename", thisMachineName), new SPParamTuple("@componenttype", eCompType));

            // Tests connection rather than conn, so a connection supplied by the caller stays open
            // for further use.
            if (connection == null)
            {
                conn.Close();
                conn.Dispose();
            }
            return result;
        }

        public static List<T> GetInactiveComponentList<T>(string machineName, EPartnerComponentType eCompType) where T : PartnerComponentBaseRecord
        {
            return GetInactiveComponentList<T>(machineName, eCompType, null);
        }

        public static List<T> GetInactiveComponentList<T>(string machineName, EPartnerComponentType eCompType,  Connection connIn) where T : PartnerComponentBaseRecord
        {
            var conn = connIn;
            if (conn == null)
            {
                var genMgr = new Manager();
                conn = genMgr.CreateConnection();
                conn.Open();
            }

            var selectString = conn.GenerateBaseSelectStatementStringForAdhocQuery<PartnerComponentRecord>();
            // Selects rows of the given type that belong to neither the named machine nor the
            // global key and are not enabled; unlike GetComponentList, a null machine name is not
            // replaced here.
            var queryFilter = " WHERE (machinename != ? AND machinename != '" + GLOBAL_TASK_MACHINE_NAME  + "') AND componenttype = ? AND componentstate != " + (int)EPartnerComponentState.Enabled;

            var result = conn.ExecuteSQLQuerySelect<T>(string.Join(" ", selectString, queryFilter), new SPParamTuple("@machinename", machineName), new SPParamTuple("@componenttype", eCompType));

            // Only a connection created inside this method is closed and disposed.
            if (connIn == null)
            {
                conn.Close();
                conn.Dispose();
            }
            return result;
        }

        public object InstantiatePartnerComponent()
        {
            object job = null;
            // The resolve handler is attached for the length of the load so that dependencies the
            // runtime cannot find are looked up next to the component's own assembly.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            // AssemblyName is joined with the mapped directory, and if no file is there the parent
            // directory is tried instead.
            string signCheckTarget = GetAssemblyFilePath(AssemblyDirectory, AssemblyName);
            // Any result other than 1 skips loading completely, logs a signature-check failure and
            // returns null.
            if (FDD_SFSK(signCheckTarget) == 1)
            {
                try
                {
                    var loadedAssembly = Assembly.LoadFrom(signCheckTarget);
                    // GetType needs the namespace-qualified class name and returns null, not an
                    // exception, when no such type exists in the assembly.
                    var jobType = loadedAssembly.GetType(ClassName);
                    if (jobType != null)
                    {
                        job = Activator.CreateInstance(jobType);
                    }
                    else
                    {
                        Console.WriteLine("Class not found within target assembly");
                    }
                }
                catch (Exception ex)
                {
                    // Load and construction failures are logged and swallowed, so callers see only
                    // a null result.
                    Console.WriteLine("Exception " + ex.Message + ":\n" + ex.StackTrace + ExceptionHelper.GetInnerExceptionMessage(ex));
                }
            }
            else
            {
                Console.WriteLine("Signature Check failed: " + signCheckTarget + "\n");
            }

            // Detaching the handler again keeps resolve handlers from piling up on the AppDomain
            // across repeated calls.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
            return job;
        }


        private string GetAssemblyFilePath(string directory, string name)
        {
            // Example: for directory C:\Apps\plugins and name X.dll, C:\Apps\plugins\X.dll is
            // returned if it exists, otherwise C:\Apps\X.dll.
            var testPath = Path.Combine(directory, name);
            if (File.Exists(testPath))
            {
                return testPath;
            }
            // For a root directory GetParent yields null, so the same directory is used again and
            // the missing path is returned unchanged.
            return Path.Combine((Directory.GetParent(directory)?.ToString() ?? directory), name);
        }

        /// <summary>
        /// If the assembly cannto be resoved by the GAC try loading it from the Directory the Me props the records
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {
                var assemblyName = args.Name.Substring(0, args.Name.IndexOf(",", StringComparison.Ordinal));
                // Returning null for satellite resource requests lets the runtime fall back to its
                // default resources instead of failing on a missing Foo.resources.dll.
                if (assemblyName.EndsWith(".resources")) { return null; }

                // The dependency is expected as a .dll of the same simple name inside
                // AssemblyDirectory.
                return Assembly.LoadFrom(Path.Combine(AssemblyDirectory, assemblyName + ".dll"));
            }
            catch (Exception ex)
            {
                // Any load failure is rethrown as an ApplicationException naming the assembly,
                // with the original error kept as the inner exception.
                var assemblyName = args.Name.Substring(0, args.Name.IndexOf(",", StringComparison.Ordinal));
                throw new ApplicationException("Failed resolving assembly - " + assemblyName, ex);
            }
        }

        /// <summary>
        /// Set by Instantiate and cleared by KillInstance; derived classes read it to detach the
        /// instance before it is disposed.
        /// </summary>
        protected object _instance;

        /// <summary>
        /// Cache behind AssemblyDirectory; it stays null until the first read or write of that
        /// property.
        /// </summary>
        private string _remappedAssemblyDir;

        public object Instance
        {
            get { return _instance; }
        }

        public bool Instantiate()
        {
            _instance = InstantiatePartnerComponent();

            // A null instance covers every failure path of InstantiatePartnerComponent, so false
            // means nothing was loaded.
            return (_instance != null);
        }

        public virtual void KillInstance()
        {
            if (_instance != null)
            {
                // Dispose runs only when the instance implements IDisposable; either way the
                // reference is dropped so Instance becomes null.
                if (_instance is IDisposable)
                    (_instance as IDisposable).Dispose();
                _instance = null;
            }
        }
    }

    /// <summary>
    /// Plugin rows; the additional info blob holds a docking flag in byte 0 and a module bitfield
    /// in bytes 1 to 4.
    /// </summary>
    public class PartnerComponentRecord : PartnerComponentBaseRecord, I3rdPartyPluginInfo, IInstanceHandler
    {
        /// <summary>
        /// The Enterprise applcaition modules this plugin is designed for.
        /// </summary>
        private List<EPelneroModule> _modules;

        public PartnerComponentRecord()
        {
            InitAddtnlInfo();
        }
        public PartnerComponentRecord(string guid, string machinename)
        {
            // A machine-specific row wins; when it cannot be loaded, the global row with the same
            // GUID is loaded instead.
            if (!this.Load<PartnerComponentRecord>(guid, machinename))
            {
                this.Load<PartnerComponentRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
            }
            InitAddtnlInfo();
        }


        private void InitAddtnlInfo()
        {
            if (Additionalinfo == null)
            {
                // Ten zero bytes give room for the docking byte and the four-byte module field, so
                // Dockable and Modules can index the blob on a new record.
                Additionalinfo = new byte[10];
            }
        }

        protected override bool PackData()
        {
            return true;
        }

        protected override bool UnpackData()
        {
            return true;
        }

        public override bool IsValid
        {
            get
            {
                // A record that passes the base checks is still rejected unless its type is
                // EPlugin.
                return base.IsValid && ComponentType == EPartnerComponentType.EPlugin;
            }
        }
        public static List<PartnerComponentRecord> GetPluginList(string machineName)
        {
            return GetPluginList(machineName, null);
        }

        public static List<PartnerComponentRecord> GetPluginList(string machineName, IGenerationConnection connection)
        {
            // Passes false for the active-only flag, so disabled and uninstalled plugins for the
            // machine and the global key are included.
            return GetComponentList<PartnerComponentRecord>(machineName, EPartnerComponentType.EPlugin, false, connection);
        }

        public bool Dockable
        {
            // Needs a non-null blob; only the value 1 in byte 0 counts as dockable, and any other
            // byte reads as false.
            get { return Additionalinfo[0] == 1; }
            set { Additionalinfo[0] = (byte)(value ? 1 : 0); }
        }

        public List<EPelneroModule> Modules
        {
            get
            {
                if (_modules == null)
                {
                    _modules = new List<EPelneroModule>();
                    // Reads bytes 1 to 4 in the machine's byte order; the blob must be at least
                    // five bytes long or BitConverter throws.
                    var modules = BitConverter.ToInt32(Additionalinfo, 1);
                    // modules is a bitfield of D_Module enumerations

                    for (int i = 0; i < 32; i++)
                    {
                        // Each set bit i adds module i; for example a stored value of 9 sets bits
                        // 0 and 3, giving the modules whose values are 0 and 3.
                        if ((modules & (1 << i)) == (1 << i))
                        {
                            _modules.Add((EPelneroModule)i);
                        }
                    }
                }
                return _modules;
            }
            set
            {
                _modules = value;
                var modValue = 0;
                foreach (var eMod in _modules)
                {
                    var val = (int)eMod;
                    // Modules with values 0 and 3 give 1 | 8 = 9, which is written back into bytes
                    // 1 to 4.
                    modValue |= (1 << val);
                }
                BitConverter.GetBytes(modValue).CopyTo(Additionalinfo, 1);
            }
        }

        public void SetModules(int value)
        {
            // Writes the raw bitfield directly into bytes 1 to 4 without going through the module
            // list, so it can set bits that have no matching module value.
            BitConverter.GetBytes(value).CopyTo(Additionalinfo, 1);
        }


        public override void KillInstance()
        {
            // The broker reference is cleared on either plugin interface before the base class
            // disposes the instance and drops it.
            if(Instance is IRallatoFormPlugin)
                (Instance as IRallatoFormPlugin).Broker = null;
            if (Instance is IStandardFormPlugIn)
                (Instance as IStandardFormPlugIn).Broker = null;
            base.KillInstance();
        }
    }
    public class RegisteredReportTemplateRecord : PartnerComponentBaseRecord
    {
        public RegisteredReportTemplateRecord()
        {
        }

        public RegisteredReportTemplateRecord(string guid) : this(guid, null) {}

        public RegisteredReportTemplateRecord(string guid, string machinename)
        {
            // With no machine name given, the report template is loaded from the global row.
            if (machinename != null)
                this.Load<RegisteredReportTemplateRecord>(guid, machinename);
            else
                this.Load<RegisteredReportTemplateRecord>(guid, GLOBAL_TASK_MACHINE_NAME);
        }

        /// <summary>
        /// Report template rows must carry the EReportTemplate type as well as the base required
        /// fields.
        /// </summary>
        public override bool IsValid
        {
            get { return base.IsValid && ComponentType == EPartnerComponentType.EReportTemplate; }
        }

        public static List<RegisteredReportTemplateRecord> LoadAvailableReports(string machineName)
        {
            return LoadAvailableReports(machineName, null);
        }

        public static List<RegisteredReportTemplateRecord> LoadAvailableReports(string machineName,
            IGenerationConnection con)
        {
            // Passes true for the active-only flag, so only enabled templates for the machine and
            // the global key are returned.
            var comps = GetComponentList<RegisteredReportTemplateRecord>(machineName,
                EPartnerComponentType.EReportTemplate, true, con);

            return comps;
        }

        private IRegisteredReportTemplate _reportTemplate;

        public virtual IRegisteredReportTemplate GetReportTemplateInstance()
        {
            try
            {
                // The created template is cached; a null result is not cached, so the next call
                // tries to load it again.
                if (_reportTemplate == null)
                {
                    _reportTemplate = (IRegisteredReportTemplate)InstantiatePartnerComponent();
                }
                return _reportTemplate;
            }
            catch (Exception ex)
            {
                // An instance that is not an IRegisteredReportTemplate throws on the cast here,
                // which is logged before null is returned.
                Console.WriteLine("Unable to create partnerComponent GUID = {" + GUID + "} : " + ex.Message);
            }
            return null;
        }
        
        public string Category
        {
            // Reading Category creates the template instance if there is none yet and yields null
            // when it cannot be created.
            get { return GetReportTemplateInstance()?.Category; }
        }

        protected override bool UnpackData() { return true; }

        protected override bool PackData() { return true;}
    }

    public class RegisterPartnerComponentClass : PartnerComponentBaseRecord
    {
        public RegisterPartnerComponentClass()
        {
            
        }
        public RegisterPartnerComponentClass(string guid, string machinename)
        {
            this.Load<RegisterPartnerComponentClass>(guid, machinename);
        }
        public RegisterPartnerComponentClass(string guid)
        {
            this.Load<RegisterPartnerComponentClass>(guid, GLOBAL_TASK_MACHINE_NAME);
        }
        protected override bool PackData()
        {
            return true;
        }

        protected override bool UnpackData()
        {
            return true;
        }

        public override bool Insert(IConnection con = null)
        {
            // Always returns false without writing, so rows cannot be inserted through this class.
            return false;
        }
    }

}
