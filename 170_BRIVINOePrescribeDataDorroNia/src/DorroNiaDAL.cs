/*
 * Connects to the practice database and gives one open SqlConnection to each table DAL it creates,
 * exposing them through the LocalData properties set in the constructor. Connect opens the
 * connection and shares it, then either accepts a normal login or, when the database reports
 * Active Directory mode, runs a chain of scalar function calls (role id, role name, role
 * existence, shared key, hash key, server time). It then activates an application role with a
 * password built by GetAppPsw. Only after login succeeds does it read the database version and
 * pass it to the medication, allergy and problem DALs. GetAppPsw loads an external assembly,
 * checks its strong-name signature and public key token, and caches the reflected members in
 * static fields shared by all instances.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;

namespace BRIVINO.ePrescribe.Data.DorroNia
{
    public class DorroNiaDAL : LocalData
    {
        #region Variables
        /// <summary>
        /// The single connection that every table DAL below shares; it is null until Connect runs
        /// and is the one Disconnect closes.
        /// </summary>
        private SqlConnection deConnection;

        private LicenseDAL      licenseDAL;
        private PatientDAL      patientDAL;
        private ProviderDAL     providerDAL;
        private SiteDAL         siteDAL;
        private UserDAL         userDAL;
        /// <summary>
        /// The medication, problem and allergy DALs also receive version numbers from Connect; the
        /// other DALs get only the connection.
        /// </summary>
        private MedicationDAL   _medicationDAL;
        private ProblemsDAL     _problemDAL;
        private AllergyDAL      _allergyDAL;

        private LocalPropertyDAL localPropertyDAL;

        // Version Info.
        private int _MajorDBVer;
        private int _MinorDBVer;
        private int _ReleaseDBVer;
        private int _BuildDBVer;
        #endregion

        #region Constants
        /// <summary>
        /// Each query below selects one scalar function result, which ExecuteScalar returns as the
        /// first column of the single row.
        /// </summary>
        private const string GetActiveDirectorySetting
          = "SELECT dbo.RALLATO_FN_GetActiveDirectorySetting()";

        private const string GetAppRoleIDByUserLoginName
          = "SELECT dbo.RALLATO_FN_GetAppRoleIDByUserLoginName(@loginName)";

        private const string GetAppRoleNameByRoleID
          = "SELECT dbo.RALLATO_FN_GetAppRoleNameByRoleID(@rollID)";

        private const string GetAppRoleExists
          = "SELECT dbo.RALLATO_FN_AppRoleExists(@appRollName)";

        private const string GetAppSharedKey
          = "SELECT dbo.RALLATO_FN_GetSharedKey(@rollID)";

        private const string GetAppHashKey
          = "SELECT dbo.RALLATO_FN_GetHashKey()";

        private const string GetAppCurServerTime
          = "SELECT dbo.RALLATO_FN_GetCurServerTime()";

        private const string SetDbAdAppRole = "sp_setapprole";

        private const string GetDbVersionProcedureName = "sp_dx1_get_db_version";

        private const string DLL_NAME = "BRIVINO.DXEClrAd.dll";
        #endregion

        /// <summary>
        /// Path of the assembly once it has passed verification, with the empty string meaning not
        /// yet loaded. Because it is static, one successful load serves every instance for the life
        /// of the process.
        /// </summary>
        private static string m_path = "";

        /// <summary>
        /// Instance and methods reflected from the loaded assembly, cached alongside m_path; all of
        /// them must be set before GetAppPsw can produce a password.
        /// </summary>
        private static object theInstance = default(object);
        private static MethodInfo method_GetIDByDBHash = default(MethodInfo);
        private static MethodInfo method_GetADToken = default(MethodInfo);

        /// <summary>
        /// Native strong-name check from the .NET runtime. It returns true when the file's
        /// signature is valid and sets the ref flag to say whether verification actually ran;
        /// forcing verification asks for the check even where it could otherwise be skipped.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        [return: MarshalAs(UnmanagedType.U1)]
        private static extern bool StrongNameSignatureVerificationEx(string wszFilePath,
            [MarshalAs(UnmanagedType.U1)] bool fForceVerification,
            [MarshalAs(UnmanagedType.U1)] ref bool pfWasVerified);

        /// <summary>
        /// Each table DAL is created here without a connection and registered with the LocalData
        /// base, so Connect must run before any of them is used.
        /// </summary>
        public DorroNiaDAL()
        {
            licenseDAL = new LicenseDAL();
            this.LicenseData = licenseDAL;

            patientDAL = new PatientDAL();
            this.PatientData = patientDAL;

            providerDAL = new ProviderDAL();
            this.ProviderData = providerDAL;

            siteDAL = new SiteDAL();
            this.SiteData = siteDAL;

            userDAL = new UserDAL();
            this.UserData = userDAL;

            localPropertyDAL = new LocalPropertyDAL();
            this.LocalPropertyData = localPropertyDAL;

            _medicationDAL = new MedicationDAL();
            this.MedicationData = _medicationDAL;

            _allergyDAL = new AllergyDAL();
            this.AllergyData = _allergyDAL;

            _problemDAL = new ProblemsDAL();
            this.ProblemData = _problemDAL;
        }


        #region Base Class Overrides
        /// <summary>
        /// The Connect method is used to connect to the PMs database.
        /// </summary>
        /// <returns>True if connection was made, false if connection could not be established.</returns>
        public override bool Connect(CommandLineParameters commandLineParms)
        {
            // Returns true only when the database opened, the login mode succeeded and the version
            // could be read. Any failed step leaves this false, while deConnection stays assigned
            // and open until Disconnect.
            bool connectionMade = false;

            // ConnectToDatabase logs the problem and returns null instead of throwing when the
            // string is empty or Open fails, so the null check below is the only sign of failure.
            deConnection = PracticeDatabase.ConnectToDatabase(commandLineParms.Database, true);

            if (deConnection != null)
            {
                // Every table DAL gets the same connection object and so shares its state; this
                // has to happen before any query runs through them.
                licenseDAL.deConnection = deConnection;
                patientDAL.deConnection = deConnection;
                providerDAL.deConnection = deConnection;
                siteDAL.deConnection = deConnection;
                userDAL.deConnection = deConnection;
                _medicationDAL.deConnection = deConnection;
                _allergyDAL.deConnection = deConnection;
                _problemDAL.deConnection = deConnection;
                localPropertyDAL.deConnection = deConnection;

                // The AD setting comes from a scalar function; a null result counts as not
                // enabled, which leads to the normal login below.
                if (GetADEnabled())
                {
                    //---------------------------------------------------------------------
                    //Active Directory login.
                    //---------------------------------------------------------------------
                    string loginName = Environment.UserName;

                    // A missing mapping yields role id 0, and a missing name yields "". An empty
                    // name never reaches sp_setapprole, because SetAdAppRole refuses it.
                    int rollID = GetADAppRoleIDByUserLoginName(loginName);
                    string appRoleName = GetADAppRoleNameByRoleID(rollID);

                    if (GetADAppRoleExists(appRoleName))
                    {
                        byte[] appShareKey = GetADSharedKey(rollID);
                        byte[] appHashKey = GetADAppHashKey();
                        // Server time is read from the database, not the local clock; a null time
                        // skips SetAdAppRole, and the login fails.
                        DateTime? serverTime = GetADCurServerTime();

                        if (serverTime.HasValue && SetAdAppRole(commandLineParms, appRoleName,
                          appShareKey, appHashKey, Convert.ToDateTime(serverTime)))
                        {
                            connectionMade = true;
                        }
                    }
                }
                else
                {
                    //---------------------------------------------------------------------
                    //Normal login.
                    //---------------------------------------------------------------------
                    connectionMade = true;
                }

                //update db with version info
                if (connectionMade && GetDBVersion(ref _MajorDBVer, ref _MinorDBVer, ref _ReleaseDBVer, ref _BuildDBVer))
                {
                    // Reached only after a successful login, because && stops before GetDBVersion
                    // when connectionMade is false; the three version-aware DALs get the same four
                    // numbers.
                    _medicationDAL.SetVersionInfo(_MajorDBVer, _MinorDBVer, _ReleaseDBVer, _BuildDBVer);
                    _allergyDAL.SetVersionInfo(_MajorDBVer, _MinorDBVer, _ReleaseDBVer, _BuildDBVer);
                    _problemDAL.SetVersionInfo(_MajorDBVer, _MinorDBVer, _ReleaseDBVer, _BuildDBVer);
                }
                else
                {
                    // Covers both a failed login and a version read that returned false.
                    connectionMade = false;
                }
            }
            return connectionMade;
        }

        /// <summary>
        /// With a closed connection this reports false without querying.
        /// </summary>
        private bool GetADEnabled()
        {
            bool enabled = false;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetActiveDirectorySetting;
                    cmd.CommandType = CommandType.Text;

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        enabled = Convert.ToBoolean(value);
                    }
                }
            }

            return enabled;
        }

        /// <summary>
        /// Returns 0 when the connection is closed or no row comes back, and the caller passes that
        /// 0 on as an ordinary id.
        /// </summary>
        private int GetADAppRoleIDByUserLoginName(string inLoginName)
        {
            int appRoleID = 0;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppRoleIDByUserLoginName;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@loginName", inLoginName)});

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        appRoleID = Convert.ToInt32(value);
                    }
                }
            }
            return appRoleID;
        }

        /// <summary>
        /// Returns an empty string when the connection is closed or no row comes back.
        /// </summary>
        private string GetADAppRoleNameByRoleID(int inRollID)
        {
            string appRoleName = "";

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppRoleNameByRoleID;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@rollID", inRollID)});

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        appRoleName = Convert.ToString(value);
                    }
                }
            }

            return appRoleName;
        }

        /// <summary>
        /// A false result stops the AD login in Connect before any key is read.
        /// </summary>
        private bool GetADAppRoleExists(string inAppRoleName)
        {
            bool exists = false;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppRoleExists;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@appRollName", inAppRoleName)});

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        exists = Convert.ToBoolean(value);
                    }
                }
            }

            return exists;
        }

        /// <summary>
        /// Returns null when nothing comes back; the bytes go unchanged to GetAppPsw together with
        /// the hash key.
        /// </summary>
        private byte[] GetADSharedKey(int inRollID)
        {
            byte[] sharedKey = null;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppSharedKey;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.AddRange(new SqlParameter[] {
            new SqlParameter("@rollID", inRollID)});

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        sharedKey = (byte[])value;
                    }
                }
            }

            return sharedKey;
        }

        private byte[] GetADAppHashKey()
        {
            byte[] hashKey = null;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppHashKey;
                    cmd.CommandType = CommandType.Text;

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        hashKey = (byte[])value;
                    }
                }
            }

            return hashKey;
        }

        /// <summary>
        /// Nullable, so Connect can tell a missing time apart from a real one.
        /// </summary>
        private DateTime? GetADCurServerTime()
        {
            DateTime? curTime = null;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    cmd.CommandText = GetAppCurServerTime;
                    cmd.CommandType = CommandType.Text;

                    object value = cmd.ExecuteScalar();

                    if (value != null)
                    {
                        curTime = (DateTime)value;
                    }
                }
            }
            return curTime;
        }

        /// <summary>
        /// Success needs a non-empty role name and password, and ExecuteNonQuery must return -1,
        /// the value ADO.NET reports when no row count is returned. Any other count is logged and
        /// treated as a failure.
        /// </summary>
        private bool SetAdAppRole(CommandLineParameters commandLineParms,
               string appRoleName, byte[] appShareKey,
                 byte[] appHashKey, DateTime serverTime)
        {
            bool success = false;
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    if (commandLineParms.CallingAppVer == null)
                    {
                        commandLineParms.CallingAppVer = "0.0.0.0";
                    }

                    string appPsw = GetAppPsw(new Version(commandLineParms.CallingAppVer),
                      appShareKey, appHashKey, serverTime);

                    // An empty password means the assembly could not be loaded or verified, or it
                    // returned nothing, so the role switch is skipped and false is returned.
                    if ("" != appRoleName && "" != appPsw)
                    {
                        cmd.CommandText = SetDbAdAppRole;
                        cmd.CommandType = CommandType.StoredProcedure;

                        SqlParameter rolenameParam = new SqlParameter("@rolename", appRoleName);
                        SqlParameter rolenameOut =
                             new SqlParameter("@rolename", SqlDbType.NVarChar);

                        rolenameOut.Direction = ParameterDirection.Input;

                        SqlParameter passwordParam = new SqlParameter("@password", appPsw);
                        SqlParameter passwordOut =
                          new SqlParameter("@password", SqlDbType.NVarChar);

                        passwordOut.Direction = ParameterDirection.Input;

                        // Only rolenameParam and passwordParam are sent with the command.
                        cmd.Parameters.AddRange(new SqlParameter[] { rolenameParam,
              passwordParam });

                        int val = cmd.ExecuteNonQuery();

                        if (-1 == val)
                        {
                            success = true;
                        }
                        else
                        {
                            TraceLog.LogError("In AD mode, could not connect to the database.");
                        }
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Reads the four int output parameters of the version procedure. The result is true
        /// whenever the connection is open and the call returns, and false only when the connection
        /// is closed.
        /// </summary>
        private bool GetDBVersion(ref int outMajorDBVer, ref int outMinorDBVer, ref int outReleaseDBVer, ref int outBuildDBVer)
        {
            bool connectionMade = false;

            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand cmd = deConnection.CreateCommand())
                {
                    SqlParameter[] parameters = new SqlParameter[4];

                    cmd.CommandText = GetDbVersionProcedureName;
                    cmd.CommandType = CommandType.StoredProcedure;

                    parameters[0] = new SqlParameter("@MajorDBVer", ParameterDirection.Output);

                    SqlParameter MajorDBVerParm = new SqlParameter("@MajorDBVer", SqlDbType.Int);
                    MajorDBVerParm.Direction = ParameterDirection.Output;
                    parameters[0] = MajorDBVerParm;

                    SqlParameter MinorDBVerParm = new SqlParameter("@MinorDBVer", SqlDbType.Int);
                    MinorDBVerParm.Direction = ParameterDirection.Output;
                    parameters[1] = MinorDBVerParm;

                    SqlParameter ReleaseDBVerParm = new SqlParameter("@ReleaseDBVer", SqlDbType.Int);
                    ReleaseDBVerParm.Direction = ParameterDirection.Output;
                    parameters[2] = ReleaseDBVerParm;

                    SqlParameter BuildDBVerParm = new SqlParameter("@BuildDBVer", SqlDbType.Int);
                    BuildDBVerParm.Direction = ParameterDirection.Output;
                    parameters[3] = BuildDBVerParm;

                    cmd.Parameters.AddRange(parameters);
                    cmd.ExecuteNonQuery();

                    // A DBNull output becomes an empty string, which int.Parse rejects with
                    // FormatException. Such a result therefore comes out of Connect as an
                    // exception, not as a false return.
                    outMajorDBVer = int.Parse(MajorDBVerParm.Value.ToString());
                    outMinorDBVer = int.Parse(MinorDBVerParm.Value.ToString());
                    outReleaseDBVer = int.Parse(ReleaseDBVerParm.Value.ToString());
                    outBuildDBVer = int.Parse(BuildDBVerParm.Value.ToString());
                    connectionMade = true;
                }
            }
            return connectionMade;
        }

        /// <summary>
        /// The Disconnect method is used to disconnect from the PMs database.
        /// </summary>
        public override void Disconnect()
        {
            // Closing goes through PracticeDatabase, which closes only an open connection; the
            // table DALs keep the same reference.
            if (deConnection != null)
            {
                PracticeDatabase.CloseConnection(deConnection);
            }
        }

        public override bool SchemaUpdateRequired()
        {
            //Schema Update not supported for this data source.
            bool updateRequired = false;

            return updateRequired;
        }

        /// <summary>
        /// Returning true lets callers treat the schema step as done.
        /// </summary>
        public override bool UpdateSchema()
        {
            //Schema Update not supported for this data source.
            return true;
        }
        #endregion


        /// <summary>
        /// Builds the application-role password. It returns "" when the assembly cannot be loaded
        /// or verified, or when it returns a null id or token.
        /// </summary>
        public string GetAppPsw(Version callingAppVer,
               byte[] appShareKey, byte[] appHashKey, DateTime serverTime)
        {
            // The load runs only while m_path is empty, so after a failed load or verification
            // every later call tries again.
            if ("" == m_path)
            {
                Assembly dll = null;
                string path = "";

                try
                {
                    // The application directory is tried first; if loading there fails, the path
                    // stored in the registry is used.
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DLL_NAME);
                    // LoadFile throws when the file is missing or cannot be loaded, which sends
                    // control to the registry fallback.
                    dll = Assembly.LoadFile(path);
                }
                catch (Exception)
                {
                    // fall through
                    try
                    {
                        // another place to look for the dll
                        path = Registry.CurrentUser.OpenSubKey(
                          "Software\\Pelnero Dental Systems, Inc.\\" +
                          "Pelnero\\General").GetValue("ExePath").ToString() +
                          DLL_NAME;

                        // The registry value is joined to the file name with no separator, so it
                        // must already end in one. A missing key makes OpenSubKey return null, and
                        // the exception that follows is caught below.
                        dll = Assembly.LoadFile(path);
                    }
                    catch (Exception)
                    {
                        dll = null;
                        TraceLog.LogError("In AD mode, could not load:  " +
                          DLL_NAME);
                    }
                }

                if (null != dll)
                {
                    // GetType returns null when the assembly does not contain this type.
                    Type t = dll.GetType("BRIVINO.DXEClrAd.EncryptionEntitysGenerator");
                    // Set by StrongNameSignatureVerificationEx; both that call's result and this
                    // flag must be true.
                    bool wasVerified = false;

                    // The methods are cached only when the file's strong-name signature verifies
                    // and the assembly name holds the expected public key token; otherwise the
                    // password stays empty.
                    if (StrongNameSignatureVerificationEx(path, true, ref wasVerified) && wasVerified &&
                      Assembly.GetAssembly(t).FullName.Contains(
                      "PublicKeyToken=a10369473ac02c97"))
                    {
                        // Activator needs a public parameterless constructor on the type. m_path
                        // is assigned last, so the cache counts as loaded only once the instance
                        // and both methods are stored.
                        theInstance = Activator.CreateInstance(t);
                        method_GetIDByDBHash = t.GetMethod("GetIDByDBHash");
                        method_GetADToken = t.GetMethod("GetADToken");
                        m_path = path;
                    }
                    else
                    {
                        TraceLog.LogError("In AD mode, invalid pub token for:  " +
                          DLL_NAME);
                    }
                }
            }

            string appPsw = ""; // setup a default assumption.

            // All four cached values must be present; otherwise the default empty password is
            // returned.
            if ("" != m_path && null != theInstance
                  && (null != method_GetIDByDBHash)
                    && (null != method_GetADToken))
            {
                // The shared key and hash key go in, and a null id leaves the password empty.
                object id = method_GetIDByDBHash.Invoke(theInstance,
                                              new object[] { appShareKey, appHashKey });

                if (null != id)
                {
                    object token = null;
                    bool tokenFound = false;
                    // Version bounds that decide whether the three-argument form of GetADToken is
                    // tried first.
                    Version versFlaw = new Version("11.0.20.432");
                    Version versFlaw1 = new Version("11.0.30.0");
                    Version versFlaw2 = new Version("11.0.30.456");
                    // The argument form is chosen from the reflected method's parameter count, not
                    // from its parameter types.
                    int paramCount =
                         method_GetADToken.GetParameters().Length;

                    if (callingAppVer < versFlaw || (callingAppVer > versFlaw1 &&
                      callingAppVer < versFlaw2))
                    {
                        // The three-argument form passes the id, the server time read in Connect
                        // and a fixed early date.
                        if (3 == paramCount)
                        {
                            token = method_GetADToken.Invoke(theInstance,
                              new object[] { id, serverTime,
                                Convert.ToDateTime("1753-1-1 12:00:00 AM") });

                            tokenFound = true;
                        }

                        // else, fall through
                    }

                    // Reached when the version is outside those ranges or the method does not take
                    // three arguments; a one-parameter method receives only the id.
                    if (!tokenFound)
                    {
                        if (1 == paramCount)
                        {
                            token = method_GetADToken.Invoke(theInstance, new object[] { id });
                        }
                        else if (3 == paramCount)
                        {
                            token = method_GetADToken.Invoke(theInstance,
                              new object[] { id, serverTime,
                                Convert.ToDateTime("1753-1-1 12:00:00 AM") });
                        }
                        else
                        {
                            // Any other parameter count throws out of GetAppPsw, through
                            // SetAdAppRole, into Connect.
                            throw new InvalidProgramException(
                              "Incorrect AD call parameters");
                        }
                    }

                    if (null != token)
                    {
                        // Convert.ToString turns the token into the password, and a null token
                        // leaves it "".
                        appPsw = Convert.ToString(token);
                    }
                }
            }

            return appPsw;
        }

    }
}
