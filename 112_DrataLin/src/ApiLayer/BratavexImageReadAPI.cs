using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DrataLin.Business_Logic.Images;
using DrataLin.Business_Logic.Patient_Info_Validators;
using DrataLin.DataAccess;
using DrataLin.Imaging;
using DrataLin.InformationObjects;
using DrataLin.Properties;
using DrataLin.WindowsInterop;

namespace DrataLin.ApiLayer
{
    /// <summary>
    /// Static entry points over the imaging database. Every database method calls CheckDB before
    /// querying, and on a VistaDB or SQL exception calls InitDBLocation to reread the location from
    /// the main application's ini file, then returns an error value (null or -4) instead of
    /// throwing, so callers must check return values.
    /// </summary>
    static class BratavexImageReadAPI
    {
        /// <summary>
        /// Sets focus to the window provided.
        /// </summary>
        /// <param name="hwnd">The window handle.</param>
        [DllImport("User32", EntryPoint = "SetForegroundWindow")]
        static extern int SetForegroundWindow(IntPtr hwnd); // Sets the Current Window

        /// <summary>
        /// Specifies how a window is to be shown.
        /// </summary>
        /// <param name="hWnd">The window handle.</param>
        /// <param name="nCmdShow">How the window is to be shown.</param>
        [DllImport("User32.DLL", EntryPoint = "ShowWindow")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Copies a block of memory from one location to another.
        /// </summary>
        /// <param name="dest">The destination pointer.</param>
        /// <param name="src">The source pointer.</param>
        /// <param name="length">The size of the block of memory to move.</param>
        [DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
        static extern void CopyMemory(IntPtr dest, IntPtr src, uint length);

        /// <summary>
        /// Inquires for any patients exists in the Bratavex database, using the patient name.
        /// </summary>
        /// <param name="nameLast">The last name of the patient.</param>
        /// <param name="nameFirst">The first name of the patient.</param>
        internal static List<BRATAVEXPatientInfo> SearchPatientByName(string nameLast, string nameFirst)
        {
            try
            {
                CheckDB();
                // At least one name is required. An empty name works as a wildcard because LIKE ''
                // + '%' matches everything.
                if (string.IsNullOrEmpty(nameLast) && string.IsNullOrEmpty(nameFirst))
                {
                    return null;
                }

                List<BRATAVEXPatientInfo> bratavexPatientInfoList = new List<BRATAVEXPatientInfo>();

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT * from Patients WHERE " +
                                " NameLast LIKE @nameLast + '%' AND NameFirst LIKE @nameFirst + '%'"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "nameLast", nameLast);
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "nameFirst",
                                                                                   nameFirst);
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        // No match returns null, not an empty list.
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return null;
                        }

                        for (int count = 0; count < ds.Tables[0].Rows.Count; count++)
                        {
                            // These direct casts throw if Gender, PatientId or CreatedDate is
                            // DBNull. Other columns become "" via ToString.
                            int patientId = (int)ds.Tables[0].Rows[count]["PatientId"];
                            string bridgeId = ds.Tables[0].Rows[count]["BridgeId"].ToString();
                            string lastName = ds.Tables[0].Rows[count]["NameLast"].ToString();
                            string firstName = ds.Tables[0].Rows[count]["NameFirst"].ToString();
                            string middleName = ds.Tables[0].Rows[count]["NameMiddle"].ToString();
                            string dateOfBirth = ds.Tables[0].Rows[count]["DateOfBirth"].ToString();
                            string governmentId = ds.Tables[0].Rows[count]["GovernmentId"].ToString();
                            int gender = (int)ds.Tables[0].Rows[count]["Gender"];
                            string streetAddress1 = ds.Tables[0].Rows[count]["StreetAddress1"].ToString();
                            string streetAddress2 = ds.Tables[0].Rows[count]["StreetAddress2"].ToString();
                            string city = ds.Tables[0].Rows[count]["City"].ToString();
                            string state = ds.Tables[0].Rows[count]["State"].ToString();
                            string postalCode = ds.Tables[0].Rows[count]["PostalCode"].ToString();
                            string phoneHome = ds.Tables[0].Rows[count]["PhoneHome"].ToString();
                            string phoneWork = ds.Tables[0].Rows[count]["PhoneWork"].ToString();
                            string phoneMobile = ds.Tables[0].Rows[count]["PhoneMobile"].ToString();
                            string emailAddress = ds.Tables[0].Rows[count]["EmailAddress"].ToString();
                            DateTime dateCreated = (DateTime)ds.Tables[0].Rows[count]["CreatedDate"];

                            bratavexPatientInfoList.Add(new BRATAVEXPatientInfo(patientId, bridgeId, lastName, firstName, middleName,
                                                                           dateOfBirth, governmentId, gender,
                                                                           streetAddress1, streetAddress2, city, state,
                                                                           postalCode,
                                                                           phoneHome, phoneWork, phoneMobile,
                                                                           emailAddress, dateCreated));
                        }
                    }
                }

                return bratavexPatientInfoList;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Inquires for a single patient or returns -1 if no patients exist in the Bratavex database, using the patient bridgeId.
        /// </summary>
        /// <param name="BridgeId">The patient identifier in Bratavex for 3rd party applications.</param>
        internal static int SearchForPatient(string BridgeId)
        {
            try
            {
                CheckDB();
                // Return values: the first matching PatientId, -1 for an empty id or no match, and
                // -4 for a database error. -1 is the value the polling loop in BRATAVEX_GetPatient
                // waits to change.
                if (string.IsNullOrEmpty(BridgeId))
                {
                    return -1;
                }

                int foundId;
                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT * from Patients WHERE BridgeId=@bridgeId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "bridgeId", BridgeId);

                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return -1;
                        }
                        // If several patients share a BridgeId, only the first row returned is
                        // used.
                        foundId = (int)(ds.Tables[0].Rows[0]["PatientId"]);
                    }
                }

                return foundId;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }
        }

        /// <summary>
        /// Creates a new Bratavex patient.
        /// </summary>
        /// <param name="BridgeId">The patient identifier in Bratavex for 3rd party applications.</param>
        /// <param name="nameFirst">The first name of the patient.</param>
        /// <param name="nameLast">The last name of the patient.</param>
        /// <param name="nameMiddle">The middle name of the patient.</param>
        /// <param name="dateBirth">The date of birth of the patient.</param>
        internal static int BRATAVEX_CreatePatient(string BridgeId, string nameFirst, string nameLast, string nameMiddle = null, string dateBirth = null)
        {
            try
            {
                CheckDB();
                // -3 is returned only if the insert completes but yields no positive id.
                Int32 returnVal = -3; //Default error, if somehow the object fails to insert properly
                PatientInfoValidator patientInfo = new PatientInfoValidator
                                                       {
                                                           BridgeID = BridgeId,
                                                           NameFirst = nameFirst,
                                                           NameLast = nameLast,
                                                           NameMiddle = nameMiddle,
                                                           DateBirth = dateBirth
                                                       };
                Int32 validPatientInfoRes = patientInfo.Execute();
                // Any validator result other than 1 is passed straight back to the caller as the
                // error code.
                if (validPatientInfoRes != 1)
                {
                    return validPatientInfoRes;
                }

                // A non-zero result here means the BridgeId is already in use, and the patient is
                // not created.
                if (patientInfo.ValidateExistingBridgeID() != 0)
                {
                    return -1; //Existing Bridge ID found, return error
                }

                using (var conn = DataAccessLayer.GetDbConnection())
                {
                    DbCommand comm;
                    comm = (DataAccessLayer.GetDbCommand("INSERT INTO Patients (NameLast" +
                                                         ", NameFirst, CreatedDate, BridgeId, NameMiddle, DateOfBirth) " +
                                                         "VALUES (@LastName, @FirstName, GETUTCDATE(), @BridgeID, @MiddleName, @DOB); SELECT @@IDENTITY;", conn));

                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@LastName", nameLast);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@FirstName", nameFirst);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@BridgeID", BridgeId);

                    if (nameMiddle != null)
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@MiddleName", nameMiddle);
                    }
                    else
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@MiddleName", String.Empty);
                    }

                    if (dateBirth != null)
                    {
                        // The date of birth is parsed with the current culture and converted to
                        // UTC. A string that cannot be parsed throws FormatException, which is not
                        // caught.
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@DOB", DateTime.Parse(dateBirth).ToUniversalTime());
                    }
                    else
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@DOB", null);
                    }

                    conn.Open();
                    returnVal = Convert.ToInt32(comm.ExecuteScalar());
                    conn.Close();
                }

                if (returnVal > 0)
                {
                    // Creates the patient's image folder using the same id / 1000 and id % 1000
                    // layout the image paths use. For example, id 2500 maps to Patients\2\500.
                    Directory.CreateDirectory(Settings.Default.DBFolder + "\\Patients\\" + returnVal / 1000 + "\\" + returnVal % 1000);
                }

                return returnVal;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }
        }

        /// <summary>
        /// Updates the specified Bratavex patient found by PatientId, allows to change the BridgeId, patient names, middle name and date of birth.
        /// </summary>
        /// <param name="patientId">The PatientId of the patient to update.</param>
        /// <param name="newBridgeId">The patient identifier in Bratavex for 3rd party applications to set.</param>
        /// <param name="newNameFirst">The first name of the new patient.</param>
        /// <param name="newNameLast">The last name of the new patient.</param>
        /// <param name="newNameMiddle">The middle name of the new patient.</param>
        /// <param name="newDateBirth">The date of birth of the patient.</param>
        internal static int BRATAVEX_UpdatePatientInfo(string patientId, string newBridgeId, string newNameFirst, string newNameLast, string newNameMiddle = null, string newDateBirth = null)
        {
            try
            {
                int result = 0; //Default error, if somehow the object fails to update properly

                PatientIDValidator patientId1 = new PatientIDValidator
                                                    {
                                                        PatientID = patientId
                                                    };
                // The id string is validated before any database work. -3 here means the id is not
                // a valid integer string.
                if (!patientId1.Execute())
                {
                    return -3; //patientId is not a valid integer string
                }

                CheckDB();
                PatientInfoValidator validPatientInfo = new PatientInfoValidator
                                                             {
                                                                 BridgeID = newBridgeId,
                                                                 NameFirst = newNameFirst,
                                                                 NameLast = newNameLast,
                                                                 NameMiddle = newNameMiddle,
                                                                 DateBirth = newDateBirth
                                                             };

                //Check FirstName, LastName, and BridgeId inputs
                int validPatientInfoRes = validPatientInfo.Execute();
                if (validPatientInfoRes != 1)
                {
                    return validPatientInfoRes; //if error not success, return error
                }

                string sqlString =
                    "UPDATE Patients SET NameLast = @LastName, NameFirst = @FirstName, BridgeId = @BridgeID, NameMiddle = @MiddleName, DateOfBirth = @DOB WHERE PatientId = @PatientID";

                using (var conn = DataAccessLayer.GetDbConnection())
                {
                    DbCommand comm = DataAccessLayer.GetDbCommand(sqlString, conn);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@LastName", newNameLast);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@FirstName", newNameFirst);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@BridgeID", newBridgeId);
                    DataAccessLayer.AddParameterWithValue(comm.Parameters, "@PatientID", patientId);

                    if (newNameMiddle != null)
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@MiddleName", newNameMiddle);
                    }
                    else
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@MiddleName", String.Empty);
                    }

                    if (newDateBirth != null)
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@DOB", DateTime.Parse(newDateBirth).ToUniversalTime());
                    }
                    else
                    {
                        DataAccessLayer.AddParameterWithValue(comm.Parameters, "@DOB", null);
                    }

                    conn.Open();
                    result = comm.ExecuteNonQuery();
                    conn.Close();
                }

                // Any affected-row count other than one, including zero for an unknown id, is
                // reported as -1.
                if (result != 1)
                {
                    return -1; //If update did not work, return an error, should only have updated 1 item;
                }

                return 1; //return success
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller shld check database.
            }
        }

        /// <summary>
        /// Gets the Bratavex patients in relation to the bridgeId.
        /// </summary>
        /// <param name="BridgeId">The patient identifier in Bratavex for 3rd party applications.</param>
        internal static List<BRATAVEXPatientInfo> GetPatientByBridgeId(string BridgeId)
        {
            try
            {
                List<BRATAVEXPatientInfo> bratavexPatientInfoList = new List<BRATAVEXPatientInfo>();
                CheckDB();

                BridgeIDValidator bridgeId = new BridgeIDValidator
                {
                    BridgeID = BridgeId
                };

                // A negative validator result means the BridgeId is invalid, and null is returned.
                // A valid id with no matches returns an empty list.
                if (bridgeId.Execute() < 0) //If BridgeID is not valid, return null
                {
                    return null;
                }

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT * from Patients WHERE BridgeId=@bridgeId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "bridgeId", BridgeId);
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            BRATAVEXPatientInfo patient = new BRATAVEXPatientInfo();

                            patient.PatientId = ConvertFromDBValue<int>(row["PatientId"]);
                            patient.BridgeId = ConvertStringData(row["BridgeId"]);
                            patient.NameLast = ConvertStringData(row["NameLast"]);
                            patient.NameFirst = ConvertStringData(row["NameFirst"]);
                            patient.NameMiddle = ConvertStringData(row["NameMiddle"]);
                            patient.GovernmentId = ConvertStringData(row["GovernmentId"]);
                            patient.Gender = ConvertFromDBValue<int>(row["Gender"]);
                            patient.StreetAddress1 = ConvertStringData(row["StreetAddress1"]);
                            patient.StreetAddress2 = ConvertStringData(row["StreetAddress2"]);
                            patient.City = ConvertStringData(row["City"]);
                            patient.State = ConvertStringData(row["State"]);
                            patient.PostalCode = ConvertStringData(row["PostalCode"]);
                            patient.PhoneHome = ConvertStringData(row["PhoneHome"]);
                            patient.PhoneWork = ConvertStringData(row["PhoneWork"]);
                            patient.PhoneMobile = ConvertStringData(row["PhoneMobile"]);
                            patient.Email = ConvertStringData(row["EmailAddress"]);
                            patient.DateCreated = ConvertFromDBValue<DateTime>(row["CreatedDate"]);

                            DateTime dateofBirth = ConvertFromDBValue<DateTime>(row["DateOfBirth"]);

                            // A DBNull date of birth converts to default(DateTime), which is
                            // reported as an empty string.
                            if (dateofBirth == default(DateTime))
                            {
                                patient.DateOfBirth = "";
                            }
                            else
                            {
                                patient.DateOfBirth = dateofBirth.ToString().TrimEnd('\0');
                            }

                            bratavexPatientInfoList.Add(patient);
                        }
                    }
                }

                return bratavexPatientInfoList;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Searches the Bratavex database for a patient which matches, the provided BridgeId, patient name, middle name and date of birth.
        /// </summary>
        /// <param name="BridgeId">The patient identifier in Bratavex for 3rd party applications.</param>
        /// <param name="nameFirst">The first name of the patient.</param>
        /// <param name="nameLast">The last name of the patient.</param>
        /// <param name="nameMiddle">The middle name of the patient.</param>
        /// <param name="dateBirth">The date of birth of the patient.</param>
        /// <param name="autoBridge">Automatically bridges between software, if no patients are found with the provided attributes.</param>
        internal static int BRATAVEX_GetPatient(string BridgeId, string nameFirst, string nameLast, string nameMiddle, DateTime dateBirth, bool autoBridge)
        {
            try
            {
                CheckDB();
                // BridgeId, first name and last name are all required; -1 is returned without
                // querying if any is empty.
                if (string.IsNullOrEmpty(BridgeId) || string.IsNullOrEmpty(nameFirst) || string.IsNullOrEmpty(nameLast))
                {
                    return -1;
                }

                int foundId;

                string dbQuery = @"SELECT * from Patients WHERE BridgeId=@bridgeId and NameLast LIKE @lastName + '%' and NameFirst LIKE @firstName + '%'";
                // Date style 103 formats as dd/mm/yyyy, so the dates are compared by day only and
                // the time of day is ignored. The clause is added only when a real date is given,
                // because DateTime.MinValue means no date.
                string dateBirthQuery = " AND CONVERT(varchar(10),DateOfBirth,103)=CONVERT(varchar(10),@dateBirth,103) ";
                // When a middle name is given, a stored empty middle name also matches.
                string middleNameDateBirthQuery = " AND (NameMiddle LIKE @middleName + '%' OR NameMiddle LIKE '')";

                if (dateBirth != DateTime.MinValue)
                {
                    dbQuery += dateBirthQuery;
                }

                if(nameMiddle != null)
                {
                    dbQuery += middleNameDateBirthQuery;
                }

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter(dbQuery))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "lastName", nameLast);
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "firstName", nameFirst);
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "bridgeId", BridgeId);

                    if (dateBirth != DateTime.MinValue)
                    {
                        DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "dateBirth", dateBirth);
                    }

                    if (nameMiddle != null)
                    {
                        DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "middleName", nameMiddle);
                    }

                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        // The non-short-circuit & evaluates both sides, but the result is the same
                        // as && here. Several matches fall through to -1 and are never treated as
                        // a single match.
                        if (ds.Tables[0].Rows.Count < 1 & autoBridge) //No patients found, let the main application create one.
                        {//This batch of code allows us to "reverse bridge" and create a new patient.
                            Process bratavexProcess = new Process();
                            bratavexProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                            bratavexProcess.StartInfo.UseShellExecute = false;
                            // The main executable is expected in the folder InitDBLocation saved
                            // as RegistryPath. The argument format is "-BridgeId;First;Last;DOB;",
                            // where DOB is empty when no date is given.
                            bratavexProcess.StartInfo.FileName = Settings.Default.RegistryPath + "\\ClioSoft.exe";
                            bratavexProcess.StartInfo.Arguments =
                                String.Format("-{0};{1};{2};{3};", BridgeId, nameFirst, nameLast,
                                             dateBirth == DateTime.MinValue ? "" : dateBirth.ToString());

                            // The handle is captured before Start so that this process's own
                            // window can be restored and brought back to the front after the
                            // launch.
                            IntPtr handle = Process.GetCurrentProcess().MainWindowHandle;
                            bratavexProcess.Start();
                            Thread.Sleep(100); //Sleep 100ms to allow Bratavex to process the request. 
                            // Show command 5 is SW_SHOW.
                            ShowWindow(handle, 5);
                            SetForegroundWindow(handle);
                            int timeOutLimit, timeOutCounter, timeOutInterval;
                            timeOutLimit = 20000; //20s limit total
                            timeOutCounter = 0;
                            timeOutInterval = 100; //Check every 100ms
                            // Polls the BridgeId every 100 ms for up to 20 s, so at most 200
                            // lookups. A -4 database error from SearchForPatient is not -1, so it
                            // ends the loop and is returned as if it were an id.
                            while (timeOutCounter < timeOutLimit)
                            {
                                int searchId = SearchForPatient(BridgeId);
                                if (searchId != -1)
                                {
                                    return searchId; //return success! found patient
                                }
                                timeOutCounter += timeOutInterval;
                                Thread.Sleep(timeOutInterval);
                            }
                            return -1; //return error code, no patient found or timeout expired.
                        }
                        else if (ds.Tables[0].Rows.Count == 1)
                        {
                            foundId = (int)(ds.Tables[0].Rows[0]["PatientId"]);
                            return foundId;
                        }
                        return -1;
                    }
                }
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller should check database.
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return -4; // DatabaseAccessException, database is corrupt or cannot be accessed, caller should check database.
            }
        }

        /// <summary>
        /// Converts the data read from the database.
        /// </summary>
        /// <param name="data">The data as read from the database to convert.</param>
        internal static string ConvertStringData(object data)
        {
            string converted = ConvertFromDBValue<string>(data);
            if (converted == null)
            {
                return string.Empty;
            }
            return converted.TrimEnd('\0'); //Trim junk off from database reads.
        }

        /// <summary>
        /// Converts from database values to objects or null.
        /// </summary>
        /// <param name="data">The data as read from the database to convert.</param>
        internal static T ConvertFromDBValue<T>(object data)
        {
            // An unboxing cast: the column's runtime type must be exactly T, or the cast throws
            // InvalidCastException. Null and DBNull give default(T), for example 0 or
            // DateTime.MinValue.
            return (data == null || data == DBNull.Value) ? default(T) : (T)data;
        }

        /// <summary>
        /// Checks the database settings for validity and attempts to fix any problems.
        /// </summary>
        internal static void CheckDB()
        {
            // InitDBLocation is reached here only when all three settings are empty; if any one is
            // set, the code continues with whatever values are stored.
            if (string.IsNullOrEmpty(Settings.Default.DBFolder) && string.IsNullOrEmpty(Settings.Default.DBName) && string.IsNullOrEmpty(Settings.Default.RegistryPath))
            {
                InitDBLocation(); //If we cannot read the info from the API settings, may be out of date, update new info.   
                return;
            }

            // A .vdb4 file in the database folder selects VistaDB; otherwise the SQL Server
            // settings are used. UseSqlIntegratedSecurity is compared as the text "True".
            if (File.Exists(Settings.Default.DBFolder + "\\" + Settings.Default.DBName + ".vdb4"))
            {
                DataAccessLayer.Initialize(Settings.Default.DBFolder, Settings.Default.DBName);
                return;
            }

            if (Settings.Default.UseSqlIntegratedSecurity == "True")

            {
                DataAccessLayer.Initialize(Settings.Default.DBFolder,
                                           Settings.Default.DBName,
                                           Settings.Default.SqlInstance);
            }
            else
            {
                DataAccessLayer.Initialize(Settings.Default.DBFolder,
                                           Settings.Default.DBName,
                                           Settings.Default.SqlInstance,
                                           Settings.Default.SqlUser,
                                           Settings.Default.SqlPass);
            }
            // Verify that the connection string created was valid!
            if (!DataAccessLayer.IsConnectionStringValid())
            {
                // A connection string that fails validation triggers rediscovery from the main
                // application's ini file. The return value of InitDBLocation is ignored.
                InitDBLocation(); //Attempt to retrieve data from Bratavex registry information.
            }

        }

        /// <summary>
        /// Locates the BRATAVEX Image database folder and file name
        /// </summary>
        /// <returns>Returns 0 on success and -1 on failure</returns>
        internal static int InitDBLocation()
        { // Called withouth throw of exception. 

            string dbFolder = null;
            string dataServer = null;
            string dbName = null;
            string sqlInstance = null;
            string useSqlIntegratedSecurity = null;
            string sqlUserId = null;
            string sqlPassword = null;

            string key = "";
            string key2 = "";
            string iniFile = "\\ClioSoft.ini";
            string iniFilePath;
            string line;

            try
            {
                // try to open Software\Microsoft\Windows\Current Version\App Paths\BRATAVEX Image.exe or
                // Software\Microsoft\Windows\Current Version\App Paths\ClioSoft.exe
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey
                (@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\BRATAVEX Image.exe");

                // A missing key makes rKey null and the call throw; the catch turns that into an
                // empty path, so the File.Exists test below fails for this candidate.
                key = rKey.GetValue("").ToString();

                rKey.Close();

            }
            catch
            {
                key = "";
            }

            try
            {
                RegistryKey rKey = Registry.LocalMachine.OpenSubKey
                (@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ClioSoft.exe");

                key2 = rKey.GetValue("").ToString();

                rKey.Close();

            }
            catch
            {
                key2 = "";
            }

            // See if 1. "...App Paths\BRATAVEX Image.exe" or 2. "... App Paths\ClioSoft.exe" 
            // point to an existing ClioSoft.ini file
            if (File.Exists(key + iniFile))
            {
                iniFilePath = key + iniFile;
                Settings.Default.RegistryPath = key;
                Settings.Default.Save();
            }
            else if (File.Exists(key2 + iniFile))
            {
                iniFilePath = key2 + iniFile;
                Settings.Default.RegistryPath = key2;
                Settings.Default.Save();
            }
            else
            {
                return -1;   // return -1 and a fail condition 
                //If we cannot get the pre-requisites from the registry, then we may have to throw the error code
            }


            // Read the .ini file to get location of database folder and database name
            StreamReader streamReader = new StreamReader(iniFilePath);

            while ((line = streamReader.ReadLine()) != null)
            {
                // Ini lines are matched by key prefix, and the value starts one character after
                // the key, skipping the '=' separator. A key written with spaces around '=' would
                // include them in the value.
                if (line.Length >= 10 && line.Substring(0, 10) == "DataServer")
                {
                    dataServer = line.Substring(11);
                }

                else if (line.Length >= 17 && line.Substring(0, 17) == "DatabaseDirectory")
                {
                    dbFolder = line.Substring(18);
                }

                else if (line.Length >= 12 && line.Substring(0, 12) == "DatabaseName")
                {
                    dbName = line.Substring(13);
                }

                // SQL-only keys are read only after a DataServer=MsSql line has been seen, and the
                // user name and password only after UseSqlIntegratedSecurity=False has been seen.
                // The order of lines in the ini file therefore matters.
                if (dataServer == "MsSql")
                {
                    if (line.Length >= 11 && line.Substring(0, 11) == "SqlInstance")
                    {
                        sqlInstance = line.Substring(12);
                    }

                    else if (line.Length >= 24 && line.Substring(0, 24) == "UseSqlIntegratedSecurity")
                    {
                        useSqlIntegratedSecurity = line.Substring(25);
                    }

                    if (useSqlIntegratedSecurity == "False")
                    {
                        if (line.Length >= 9 && line.Substring(0, 9) == "SqlUserId")
                        {
                            sqlUserId = line.Substring(10);
                        }
                        else if (line.Length >= 11 && line.Substring(0, 11) == "SqlPassword")
                        {
                            sqlPassword = line.Substring(12);
                        }
                    }
                }
            }
            streamReader.Dispose();
            try
            {
                if (dataServer == "MsSql" && useSqlIntegratedSecurity == "True")
                {
                    DataAccessLayer.Initialize(dbFolder, dbName, sqlInstance);
                }

                else if (dataServer == "MsSql" && useSqlIntegratedSecurity == "False")
                {
                    DataAccessLayer.Initialize(dbFolder, dbName, sqlInstance, sqlUserId, sqlPassword);
                }

                else
                {
                    DataAccessLayer.Initialize(dbFolder, dbName);
                    sqlInstance = null;
                    useSqlIntegratedSecurity = null;
                    sqlUserId = null;
                    sqlPassword = null;
                }

                // Settings are saved only after Initialize succeeds, so a failed initialization
                // leaves the earlier settings in place.
                Settings.Default.DataServer = dataServer;
                Settings.Default.DBFolder = dbFolder;
                Settings.Default.DBName = dbName;
                Settings.Default.SqlInstance = sqlInstance;
                Settings.Default.UseSqlIntegratedSecurity = useSqlIntegratedSecurity;
                Settings.Default.SqlUser = sqlUserId;
                Settings.Default.SqlPass = sqlPassword;
                Settings.Default.Save();

                return 0; // return zero (O) for success;

            }
            catch
            {
                return -1;   // return -1 and a fail condition 
            }

        } //End function InitDBLocation() 



        /// <summary>
        /// Gets a collection of exam information relating to the patient id provided.
        /// </summary>
        /// <param name="PatientId">The patient id.</param>
        internal static List<BRATAVEXExamInfo> BRATAVEX_GetExamList(int PatientId)
        {
            try
            {
                if (PatientId < 1)
                {
                    return null;
                }

                CheckDB();

                List<BRATAVEXExamInfo> examInfoList = new List<BRATAVEXExamInfo>();

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT ExamId, Exams.CreatedDate " +
                                              "FROM Exams WHERE Exams.PatientId = @patientId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "patientId", PatientId);

                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        // A patient with no exams yields an empty list. Invalid ids and database
                        // errors yield null instead.
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return examInfoList;
                        }

                        for (int count = 0; count < ds.Tables[0].Rows.Count; count++)
                        {
                            int examId = (int)ds.Tables[0].Rows[count]["ExamId"];
                            DateTime createdDate = (DateTime)ds.Tables[0].Rows[count]["CreatedDate"];

                            // Exams that have no images are left out of the list.
                            List<int> imageIds = new GetImageIDsUsingExamID { ExamID = examId }.Execute();
                            if (imageIds.Any())
                            {
                                examInfoList.Add(new BRATAVEXExamInfo(PatientId, examId, createdDate, imageIds.Count, imageIds));    
                            }
                        }
                    }
                }

                return examInfoList;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Gets the basic information on the image specified by the provided image id.
        /// </summary>
        /// <param name="ImageId">The image id.</param>
        /// <param name="GetImageDims">True if the function should also get the average size and dims of the images (may take time)</param>
        internal static BRATAVEXImageInfo BRATAVEX_GetImageInfo(int ImageId, bool GetImageDims = false)
        {
            try
            {
                if (ImageId < 1)
                {
                    return null;
                }

                CheckDB();
                BRATAVEXImageInfo info;

                using (
                    var dataAdapter =
                        DataAccessLayer.GetDbDataAdapter("SELECT * from ClioImages where ClioImageId=@imageId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "imageId", ImageId);
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return null;
                        }
                        info = new BRATAVEXImageInfo();

                        int patientId = (int)ds.Tables[0].Rows[0]["PatientId"];
                        int examId = (int)ds.Tables[0].Rows[0]["ExamId"];

                        info.ExamId = examId;
                        info.ImageId = ImageId;

                        info.PatientId = patientId;
                        info.ImageType = (int)ds.Tables[0].Rows[0]["PlaceholderType"];
                        info.ImagePlaceHolderIndex = (int)ds.Tables[0].Rows[0]["PlaceholderIndex"];
                        info.Rotation = (int)ds.Tables[0].Rows[0]["Rotation"];

                        if (ds.Tables[0].Rows[0]["ToothNumbers"] == DBNull.Value)
                        {
                            info.ImageTeethNumbers = null;
                        }
                        else
                        {
                            // ToothNumbers holds comma-separated integers. An empty string or a
                            // non-numeric entry throws FormatException, which is not caught here.
                            info.ImageTeethNumbers = ds.Tables[0].Rows[0]["ToothNumbers"].ToString().Split(',').Select(n => Int32.Parse(n)).ToList();
                        }

                        info.TimeAcquired = (DateTime)ds.Tables[0].Rows[0]["CreatedDate"];

                        // Patient files are bucketed by id: the folder is id / 1000, then id %
                        // 1000. For example, patient 12345 maps to Patients\12\345. Image files
                        // are named by image id plus a suffix: _O for the original, _OT for the
                        // original thumbnail, _A for the annotation.
                        string mainPath = DataAccessLayer.DataAccessParameters.DatabaseDirectory + "\\Patients" + "\\" +
                                          patientId / 1000 + "\\" + patientId % 1000 + "\\" + ImageId;

                        string ogPath = mainPath + "_O.png";
                        string thumbPath = mainPath + "_OT.png";
                        string annPath = mainPath + "_A.png";

                        // A row without its original image file is treated as not found.
                        if (File.Exists(ogPath))
                        {
                            info.ImagePath = ogPath;
                        }
                        else
                        {
                            return null;
                        }

                        // The image is decoded with validation off, so only the header is read to
                        // get the width and height. Any failure makes the whole result null.
                        if (GetImageDims)
                        {
                            try
                            {
                                using (Stream stream = File.OpenRead(ogPath))
                                {
                                    using (Image img = Image.FromStream(stream, false, false))
                                    {//This will ensure the stream and image are disposed;
                                        info.ImageSize = (int)new FileInfo(ogPath).Length;
                                        info.ImageDimX = img.Width;
                                        info.ImageDimY = img.Height;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                return null;
                            }
                        }
                        else
                        {//don't get the img size and dims
                            info.ImageSize = -1;
                            info.ImageDimX = -1;
                            info.ImageDimY = -1;
                        }

                        if (File.Exists(annPath))
                        {
                            info.ImageAnnotationPath = annPath;
                        }

                        if (File.Exists(thumbPath))
                        {
                            info.ImageThumbPath = thumbPath;
                        }

                        // Thumbnail dimensions are best effort: a missing or unreadable thumbnail
                        // gives -1 for its size and both dimensions instead of failing.
                        if (GetImageDims)
                        {
                            try
                            {
                                using (Stream stream = File.OpenRead(thumbPath))
                                {
                                    using (Image img = Image.FromStream(stream, false, false))
                                    {
                                        //This will ensure the stream and image are disposed;
                                        info.ImageThumbDimX = img.Width;
                                        info.ImageThumbDimY = img.Height;
                                        info.ImageThumbSize = (int)new FileInfo(thumbPath).Length;
                                    }
                                }
                            }
                            catch
                            {
                                info.ImageThumbDimX = -1;
                                info.ImageThumbDimY = -1;
                                info.ImageThumbSize = -1;
                            }
                        }
                        else
                        {
                            info.ImageThumbDimX = -1;
                            info.ImageThumbDimY = -1;
                            info.ImageThumbSize = -1;
                        }

                    }
                }

                return info;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Gets the basic information on the images, relating to the exam object provided as a parameter.
        /// </summary>
        /// <param name="bratavexExamInfo">The provided exam object to search with.</param>
        internal static List<BRATAVEXImageInfo> BRATAVEX_GetImageInfo(
            BRATAVEXExamInfo bratavexExamInfo)
        {
            // CheckDB runs before the null check here, and this overload has no database exception
            // handling of its own. The inner calls catch their own exceptions.
            CheckDB();
            if (bratavexExamInfo == null)
            {
                return null;
            }

            List<BRATAVEXImageInfo> bratavexImageInfoList = new List<BRATAVEXImageInfo>();

            for (int count = 0; count < bratavexExamInfo.ImageIds.Count; count++)
            {
                // Each image is looked up twice, once for the null test and once for the add. Ids
                // whose row or original file is missing are skipped.
                if (BRATAVEX_GetImageInfo(bratavexExamInfo.ImageIds[count]) != null)
                {
                    bratavexImageInfoList.Add(BRATAVEX_GetImageInfo(bratavexExamInfo.ImageIds[count]));
                }
            }

            return bratavexImageInfoList;
        }

        /// <summary>
        /// Reads the exam's ClioLayout string and builds one placeholder per entry. Returns null
        /// for an invalid id, a missing exam or a database error, and an empty list when the layout
        /// has no entries after the first '|'.
        /// </summary>
        internal static List<BRATAVEXPlaceholder> BRATAVEX_GetPlaceholders(int ExamId)
        {
            try
            {
                if (ExamId < 1)
                {
                    return null;
                }

                CheckDB();
                List<BRATAVEXPlaceholder> placeHolderList = new List<BRATAVEXPlaceholder>();

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT ClioLayout from Exams where ExamId=@examId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "examId", ExamId);

                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return null;
                        }

                        // The layout string is split on '|'. Element 0 is skipped, so placeholder
                        // entries begin at index 1, and each entry's position in this list is the
                        // PlaceholderIndex that images refer to.
                        string[] placeholderSplice = ds.Tables[0].Rows[0]["ClioLayout"].ToString().Split('|');
                        for (int count = 1; count < placeholderSplice.Length; count++)
                        {
                            // The comma-separated fields of each entry are read as: 0 = X, 1 = Y,
                            // 2 = cable direction, 3 = set flag, 4 = type name, 5 = zoom. An entry
                            // with fewer than six fields throws IndexOutOfRangeException, which is
                            // not caught here.
                            string[] placeholderInfo = placeholderSplice[count].Split(',');
                            bool isSet = placeholderInfo[3] == "True";

                            // float.Parse uses the current culture, so the stored decimal
                            // separator must match the machine's culture or parsing fails.
                            float posX = float.Parse(placeholderInfo[0]);
                            float posY = float.Parse(placeholderInfo[1]);
                            float zoom = float.Parse(placeholderInfo[5]);
                            // Maps the cable direction to a rotation value: CableDown = 3,
                            // CableRight = 2, CableUp = 1, and anything else = 0.
                            int rotation = placeholderInfo[2] == "CableDown"
                                               ? 3
                                               : (placeholderInfo[2] == "CableRight" ? 2 :
                                                  (placeholderInfo[2] == "CableUp" ? 1 : 0));
                            int placeholderType = GetPlaceholderType(placeholderInfo[4]);

                            placeHolderList.Add(new BRATAVEXPlaceholder(ExamId, isSet, posX, posY, zoom, rotation, placeholderType));
                        }
                    }
                }

                return placeHolderList;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Maps a layout type name to the placeholder type enum. Unknown names fall back to
        /// XRAYSIZE1, so GetPlaceholderSize never sees an unknown value from here.
        /// </summary>
        internal static int GetPlaceholderType(string type)
        {
            if (type == "XraySize1")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1;
            }
            if (type == "XraySize2")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE2;
            }
            if (type == "PanoramicTwain")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.PANORAMIC;
            }
            if (type == "CephalometricTwain")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.CEPHALOMETRIC;
            }
            if (type == "IntraoralCamera")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.INTRAORALCAMERA;
            }
            if (type == "ImportedFile")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.IMPORTEDFILE;
            }
            if (type == "XrayTwain")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYTWAIN;
            }
            if (type == "ImportTwain")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.IMPORTTWAIN;
            }
            if (type == "XraySize0")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE0;
            }
            if (type == "XraySize1.5")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1_5;
            }
            if (type == "Photograph")
            {
                return (int)BRATAVEXPlaceholder.PlaceholderType.PHOTOGRAPH;
            }
            return (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1;
        }

        /// <summary>
        /// Copies the image into a new bitmap of the same size and pixel format with a single block
        /// copy of Stride*Height bytes, then copies the palette. The Stride*Height size assumes
        /// both bitmaps lay out their rows identically, which holds because they share the same
        /// size and format.
        /// </summary>
        internal static Image CreateIndexedImage(string path)
        {
            using (Bitmap image = (Bitmap)Image.FromFile(path))
            {
                Bitmap NewBitmap = new Bitmap(image.Width, image.Height,
                    image.PixelFormat);

                BitmapData BitmapData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height),
                    ImageLockMode.ReadOnly, image.PixelFormat);



                BitmapData NewBitmapData = NewBitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height),
                    ImageLockMode.WriteOnly, NewBitmap.PixelFormat);

                CopyMemory(NewBitmapData.Scan0, BitmapData.Scan0,
                    (uint)(BitmapData.Stride * BitmapData.Height));

                image.UnlockBits(BitmapData);
                NewBitmap.UnlockBits(NewBitmapData);

                // The palette is assigned after the pixel copy. For indexed formats the index
                // bytes are meaningless without the source palette.
                NewBitmap.Palette = image.Palette;
                return NewBitmap;
            }
        }

        /// <summary>
        /// Loads a bitmap from file as an indexed image for rendering.
        /// </summary>
        /// <param name="filename">The filename of the image to load.</param>
        /// <returns>Returns the loaded image as a bitmap pointer.</returns>
        public static unsafe Bitmap LoadBitmapFromFile(string filename)
        {
            Bitmap image;
            using (Bitmap original = new Bitmap(filename))
            {
                image = new Bitmap(original.Width, original.Height, original.PixelFormat);
                // Only indexed formats carry palette entries; assigning an empty palette to a
                // non-indexed bitmap is skipped.
                if (original.Palette.Entries.Length != 0)
                {
                    image.Palette = original.Palette;
                }

                BitmapData bData1 = original.LockBits(new Rectangle(Point.Empty, original.Size), ImageLockMode.ReadWrite, original.PixelFormat);
                BitmapData bData2 = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadWrite, image.PixelFormat);

                Byte* scan01 = (Byte*)bData1.Scan0;
                Byte* scan02 = (Byte*)bData2.Scan0;
                // The copy goes one row at a time and each pointer advances by its own stride.
                // Each copy moves bData1.Stride bytes, which equals the destination stride because
                // both bitmaps share the same width and format.
                for (int i = 0; i < bData1.Height; i++)
                {
                    Kernel32.MoveMemory(new IntPtr(scan02), new IntPtr(scan01), bData1.Stride);
                    scan01 += bData1.Stride;
                    scan02 += bData2.Stride;
                }
                
                original.UnlockBits(bData1);
                image.UnlockBits(bData2);
                // This Dispose is redundant with the using block, but disposing a Bitmap twice is
                // harmless.
                original.Dispose();
            }

            return image;
        }

        /// <summary>
        /// Attempts to find the image specified by the provided id in the database and reads it back as a bitmap.
        /// The bitmap is sometimes indexed, therefore it may be necessary to convert the image into a rgb image for easier/more reliable editing.
        /// </summary>
        /// <param name="ImageId">The image id.</param>
        /// <param name="annotation">if true, loads the image including annotations marked on it.</param>
        /// <param name="thumbnail">if true, loads the image from the thumbnail file path saved in the database.</param>
        /// <param name="filtered">if true, applies the stored filter conditions before returning the image, else loads the unfiltered image</param>
        internal static Bitmap Bratavex_GetImage(int ImageId, bool annotation, bool thumbnail, bool filtered)
        {
            try
            {
                if (ImageId < 1)
                {
                    return null;
                }

                CheckDB();
                Bitmap img;
                

                double gamma;
                int contrast;
                int rotation;
                bool mirrored;
                bool inverted;
                int phType;
                int filter;
                // Default advanced sharpen parameters are {20, 10, 3}. They are used when the
                // AdvancedFilter column is empty; otherwise they are replaced by its
                // comma-separated integers, which must number at least three for filters 1 and 4.
                int[] advanced = new[]{20, 10, 3};

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter("SELECT * from ClioImages where ClioImageId=@imageId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "imageId", ImageId);
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return null;
                        }

                        // Gamma is parsed from the column's string form with the current culture,
                        // so the column's text must match the machine's culture or parsing fails.
                        gamma = double.Parse(ds.Tables[0].Rows[0]["Gamma"].ToString());
                        contrast = (int)ds.Tables[0].Rows[0]["Contrast"];

                        double colorizeGamma = double.Parse(ds.Tables[0].Rows[0]["ColorizeGamma"].ToString());
                        int colorizeContrast = (int)ds.Tables[0].Rows[0]["ColorizeContrast"];

                        double reliefGamma = double.Parse(ds.Tables[0].Rows[0]["ReliefGamma"].ToString());
                        int reliefContrast = (int)ds.Tables[0].Rows[0]["ReliefContrast"];

                        rotation = (int)ds.Tables[0].Rows[0]["Rotation"];
                        mirrored = (bool)ds.Tables[0].Rows[0]["Mirrored"];
                        inverted = (bool)ds.Tables[0].Rows[0]["Inverted"];

                        phType = (int)ds.Tables[0].Rows[0]["PlaceholderType"];
                        filter = (int)ds.Tables[0].Rows[0]["Filter"];

                        string advancedFilters = ds.Tables[0].Rows[0]["AdvancedFilter"].ToString();

                        if (advancedFilters.Length > 0)
                        {
                            advanced = Array.ConvertAll(advancedFilters.Split(','), int.Parse);
                        }

                        int patientId = (int)ds.Tables[0].Rows[0]["PatientId"];

                        string mainPath = DataAccessLayer.DataAccessParameters.DatabaseDirectory + "\\Patients" + "\\" +
                                          patientId / 1000 + "\\" + patientId % 1000 + "\\" + ImageId;

                        string loadPath = mainPath + "_O.png";
                        string loadThumb = mainPath + "_OT.png";
                        string loadAnn = mainPath + "_A.png";
                        string loadAnnThumb = mainPath + "_AT.png";

                        string operateWith = loadPath;
                        string operateAnn = loadAnn;
                        // A thumbnail request also switches the annotation overlay to the _AT.png
                        // thumbnail annotation, so that the image and its overlay have matching
                        // sizes.
                        if (thumbnail)
                        {
                            operateWith = loadThumb;
                            operateAnn = loadAnnThumb;
                        }


                        img = LoadBitmapFromFile(operateWith);

                        // The order of steps is fixed: rotate and mirror first, then invert, then
                        // apply the filter, then apply gamma and contrast, and finally draw the
                        // annotation on top.
                        if (rotation != 0 | mirrored)
                        {
                            RotateMirrorCommand.Apply(img, rotation, mirrored);
                        }

                        if (inverted)
                        {
                            InvertCommand.Apply(img);
                        }


                        if (filtered)
                        {
                            // Filter codes: 0 applies display sharpening, except to IMPORTTWAIN
                            // images; 1 and 4 apply diagnostic sharpening; 2 colorizes; 3 applies
                            // relief. Codes 2 and 3 also switch gamma and contrast to the values
                            // stored for that filter.
                            switch (filter)
                            {
                                case 0:
                                    if (phType != (int)BRATAVEXPlaceholder.PlaceholderType.IMPORTTWAIN)
                                    {
                                        DisplaySharpenCommand.Apply(img);
                                    }
                                    break;
                                case 1:
                                case 4:
                                    {
                                        // Diagnostic sharpening and colorize are run on an 8bpp
                                        // indexed gray bitmap. Other images are converted first,
                                        // and the original bitmap is disposed.
                                        if (!BitmapUtility.IsImage8BppIndexedGray(img))
                                        {
                                            Bitmap bitmap = BitmapUtility.Create8BppIndexedGrayBitmap(img);
                                            img.Dispose();
                                            img = bitmap;
                                        }
                                        DiagnosticSharpenCommand.Apply(img, advanced[0], advanced[1], advanced[2]);
                                    }
                                    break;
                                case 2:
                                    {
                                        if (!BitmapUtility.IsImage8BppIndexedGray(img))
                                        {
                                            Bitmap bitmap = BitmapUtility.Create8BppIndexedGrayBitmap(img);
                                            img.Dispose();
                                            img = bitmap;
                                        }
                                        ColorizeCommand.Apply(img);
                                        gamma = colorizeGamma;
                                        contrast = colorizeContrast;
                                    }
                                    break;
                                case 3:
                                    {
                                        ReliefCommand.Apply(img);
                                        gamma = reliefGamma;
                                        contrast = reliefContrast;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Gamma within 0.01 of 1 together with zero contrast counts as no
                            // change, and the pass is skipped.
                            if (!gamma.AlmostEquals(1d, 0.01) || contrast != 0)
                            {
                                GammaContrastCommand.Apply(img, gamma, contrast);
                            }
                        }
                        else
                        {
                            // On the unfiltered path only gamma is applied; contrast is forced to
                            // 0. The condition still triggers on a non-zero contrast, in which
                            // case the call is made with the stored gamma and no contrast.
                            if (!gamma.AlmostEquals(1d, 0.01) || contrast != 0)
                            {
                                GammaContrastCommand.Apply(img, gamma, 0);
                            }
                        }

                        if (annotation)
                        {
                            Bitmap annotationBitmap = LoadBitmapFromFile(operateAnn);
                            // The annotation layer gets the same rotation and mirroring as the
                            // image so that the overlay lines up with it. It is not inverted or
                            // filtered.
                            if (rotation != 0 | mirrored)
                            {
                                RotateMirrorCommand.Apply(annotationBitmap, rotation, mirrored);
                            }
                            // The result is a new 32bpp bitmap with the image drawn first and the
                            // annotation drawn over it, both stretched to the image's size. The
                            // previous img and the annotation bitmap are not disposed.
                            Bitmap finalBitmap = new Bitmap(img.Width, img.Height);
                            using (Graphics graphics = Graphics.FromImage(finalBitmap))
                            {
                                graphics.DrawImage(img, new Rectangle(Point.Empty, img.Size));
                                graphics.DrawImage(annotationBitmap, new Rectangle(Point.Empty, img.Size));
                                img = finalBitmap;
                            }
                        }
                    }
                }

                return img;
            }

            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Extension used for the gamma check above; the comparison is inclusive of the precision.
        /// </summary>
        internal static bool AlmostEquals(this double double1, double double2, double precision)
        {
            return Math.Abs(double1 - double2) <= precision;
        }

        /// <summary>
        /// Gets the information for the exam specified by PatientId and ExamId.
        /// </summary>
        /// <param name="PatientId">The patient's id.</param>
        /// <param name="ExamId">The exam Id.</param>
        internal static BRATAVEXExamInfo BRATAVEX_GetExamInfo(int PatientId, int ExamId)
        {
            try
            {
                if (PatientId < 1 || ExamId < 1)
                {
                    return null;
                }

                CheckDB();
                DateTime createdDate;
                using (var dataAdapter =
                    DataAccessLayer.GetDbDataAdapter(
                        "SELECT PatientId, ExamId, CreatedDate FROM Exams WHERE Exams.ExamId = @examId AND Exams.PatientId = @patientId"))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "patientId", PatientId);

                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "examId", ExamId);
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        // Returns null unless exactly one exam matches both ids, so an exam
                        // belonging to a different patient is not returned.
                        if (ds.Tables[0].Rows.Count != 1)
                        {
                            return null;
                        }
                        createdDate = (DateTime)ds.Tables[0].Rows[0]["CreatedDate"];
                    }
                }

                // Unlike BRATAVEX_GetExamList, an exam with no images is still returned here, with
                // a count of 0.
                List<int> imageIds = new GetImageIDsUsingExamID { ExamID = ExamId }.Execute();
                return new BRATAVEXExamInfo(PatientId, ExamId, createdDate, imageIds.Count, imageIds);
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
        }

        /// <summary>
        /// Gets a list of BRATAVEX image information objects for the specified Patient id and list of teeth numbers objects.
        /// </summary>
        /// <param name="PatientId">The patient id.</param>
        /// <param name="toothNumbers">The list of teeth objects.</param>
        internal static List<BRATAVEXImageInfo> BRATAVEX_GetImagesWithTeeth(int PatientId, List<int> toothNumbers)
        {
            try
            {
                if (PatientId < 1 || toothNumbers == null || !toothNumbers.Any())
                {
                    return null;
                }

                CheckDB();

                List<BRATAVEXImageInfo> imageInfoList = new List<BRATAVEXImageInfo>();
                string sqlQuery = "SELECT * FROM ClioImages WHERE PatientId=@patientId AND (";

                // Matches a tooth number anywhere in the comma-separated ToothNumbers column by
                // four patterns: in the middle (,n,), at the end (,n), at the start (n,) and as a
                // single number with no commas (n, the parameter @toothN). The
                // numbers are ints concatenated into the query text, so no quoting is needed.
                sqlQuery += "(ToothNumbers LIKE '%," + toothNumbers[0] + ",%' or ToothNumbers LIKE '%," + toothNumbers[0] + "' or ToothNumbers LIKE '" + toothNumbers[0] + ",%' or ToothNumbers = @tooth0)";
                for (int count = 1; count < toothNumbers.Count; count++)
                {
                    sqlQuery += "OR (ToothNumbers LIKE '%," + toothNumbers[count] + ",%' or ToothNumbers LIKE '%," + toothNumbers[count] + "' or ToothNumbers LIKE '" + toothNumbers[count] + ",%' or ToothNumbers = @tooth" + count + ")";
                }

                sqlQuery += ")";

                using (var dataAdapter = DataAccessLayer.GetDbDataAdapter(sqlQuery))
                {
                    DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "patientId", PatientId);
                    for (int count = 0; count < toothNumbers.Count; count++)
                    {
                        DataAccessLayer.AddParameterWithValue(dataAdapter.SelectCommand.Parameters, "tooth" + count, toothNumbers[count].ToString());
                    }
                    using (var ds = new DataSet())
                    {
                        dataAdapter.Fill(ds);
                        // No matching rows returns null rather than an empty list.
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            return null;
                        }

                        for (int count = 0; count < ds.Tables[0].Rows.Count; count++)
                        {
                            BRATAVEXImageInfo info = new BRATAVEXImageInfo();

                            int patientId = (int)ds.Tables[0].Rows[count]["PatientId"];
                            int clioImageId = (int)ds.Tables[0].Rows[count]["ClioImageId"];
                            int examId = (int)ds.Tables[0].Rows[count]["ExamId"];

                            info.ImageId = clioImageId;
                            info.PatientId = patientId;
                            info.ExamId = examId;
                            info.ImageType = (int)ds.Tables[0].Rows[count]["PlaceholderType"];
                            info.ImagePlaceHolderIndex = (int)ds.Tables[0].Rows[count]["PlaceholderIndex"];
                            // A null ToothNumbers value makes "as string" yield null, and Split
                            // then throws NullReferenceException, which is not among the caught
                            // types.
                            info.ImageTeethNumbers = (ds.Tables[0].Rows[count]["ToothNumbers"] as string).Split(',').
                                Select(n => Int32.Parse(n)).ToList();

                            info.TimeAcquired = (DateTime)ds.Tables[0].Rows[count]["CreatedDate"];

                            string mainPath = DataAccessLayer.DataAccessParameters.DatabaseDirectory + "\\Patients" + "\\" +
                                              patientId / 1000 + "\\" + patientId % 1000 + "\\" + clioImageId;

                            string ogPath = mainPath + "_O.png";
                            string thumbPath = mainPath + "_OT.png";
                            string annPath = mainPath + "_A.png";

                            // An image whose original file cannot be opened or decoded is left out
                            // of the result.
                            try
                            {
                                using (Stream stream = File.OpenRead(ogPath))
                                {
                                    using (Image img = Image.FromStream(stream, false, false))
                                    {//This will ensure the stream and image are disposed;
                                        info.ImagePath = ogPath;
                                        info.ImageSize = (int)new FileInfo(ogPath).Length;
                                        info.ImageDimX = img.Width;
                                        info.ImageDimY = img.Height;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            try
                            {
                                if (File.Exists(annPath))
                                {
                                    info.ImageAnnotationPath = annPath;
                                }
                            }
                            catch
                            {
                            }

                            // An image is also left out when its thumbnail cannot be read, unlike
                            // BRATAVEX_GetImageInfo, which keeps such an image and stores -1 for
                            // the thumbnail fields.
                            try
                            {
                                using (Stream stream = File.OpenRead(thumbPath))
                                {
                                    using (Image img = Image.FromStream(stream, false, false))
                                    {
                                        //This will ensure the stream and image are disposed;
                                        info.ImageThumbPath = thumbPath;
                                        info.ImageThumbSize = (int)new FileInfo(thumbPath).Length;
                                        info.ImageThumbDimX = img.Width;
                                        info.ImageThumbDimY = img.Height;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            imageInfoList.Add(info);
                        }
                    }
                }
                return imageInfoList;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
            catch (ArgumentNullException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets a collection of placeholder rectangles to show where the placeholders are located in the exam.
        /// </summary>
        /// <param name="placeholders">The collection of placeholders</param>
        /// <param name="examLayout">The rectangular area where the exam preview control spans.</param>
        internal static List<Rectangle> BRATAVEX_GetPlaceholderRectangles(List<BRATAVEXPlaceholder> placeholders,
                                                                      Rectangle examLayout)
        {
            if (placeholders == null)
            {
                return null;
            }

            List<Rectangle> rectangles = new List<Rectangle>();

            foreach (BRATAVEXPlaceholder placeholder in placeholders)
            {
                rectangles.Add(GetPlaceholderRectangle(placeholder, examLayout));
            }

            return rectangles;
        }

        internal static Rectangle GetPlaceholderRectangle(BRATAVEXPlaceholder placeholder, Rectangle examLayout)
        {
            // PositionX and PositionY are fractions of the layout size, so 0.5 maps to the middle
            // of the preview.
            float centerX = placeholder.PositionX * examLayout.Width;
            float centerY = placeholder.PositionY * examLayout.Height;

            int placeHolderType = placeholder.Type;
            SizeF placeHolderSize = GetPlaceholderSize(placeHolderType);
            float zoom = placeholder.Zoom;
            // Both dimensions are scaled by the layout width, not the height, so the fractions
            // from GetPlaceholderSize are relative to width. For example, XRAYSIZE1 at zoom 1 on a
            // 640-wide layout gives 0.077*640 = 49.28 by 0.11586667*640 = 74.15, truncated to
            // 49x74.
            SizeF actualSize =
                new SizeF(examLayout.Width * placeHolderSize.Width * zoom, examLayout.Width * placeHolderSize.Height * zoom);
            if (placeholder.Rotation == (int)BRATAVEXPlaceholder.Rotate.UP || placeholder.Rotation == (int)BRATAVEXPlaceholder.Rotate.DOWN)
            {//Switch height/width of placeholder rect if an xray is rotated downwards or upwards.
                // Panoramic, cephalometric, intraoral camera and photograph placeholders keep
                // their width and height when rotated up or down; every other type swaps them.
                if (placeHolderType != (int)BRATAVEXPlaceholder.PlaceholderType.CEPHALOMETRIC
                    && placeHolderType != (int)BRATAVEXPlaceholder.PlaceholderType.INTRAORALCAMERA
                    && placeHolderType != (int)BRATAVEXPlaceholder.PlaceholderType.PANORAMIC
                    && placeHolderType != (int)BRATAVEXPlaceholder.PlaceholderType.PHOTOGRAPH)
                {
                    float temporary = actualSize.Width;
                    actualSize.Width = actualSize.Height;
                    actualSize.Height = temporary;
                }
            }
            // The placeholder position is the centre of the rectangle. For example, a centre of
            // (320,240) and a size of 49x74 gives a top-left of (320-24, 240-37) = (296,203).
            return new Rectangle((int)centerX - ((int)actualSize.Width) / 2, (int)centerY - ((int)actualSize.Height) / 2, (int)actualSize.Width, (int)actualSize.Height);
        }

        /// <summary>
        /// Returns the placeholder size as fractions of the exam layout width. Any type not listed
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static SizeF GetPlaceholderSize(int placeholderType)
        {
            switch (placeholderType)
            {
                case (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE0:
                    return new SizeF(0.066f, 0.08870064f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1:
                    return new SizeF(0.077f, 0.11586667f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE1_5:
                    return new SizeF(0.088f, 0.110709675f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.XRAYSIZE2:
                    return new SizeF(0.1f, 0.13859649f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.PANORAMIC:
                    return new SizeF(0.75f, 0.34821427f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.CEPHALOMETRIC:
                    return new SizeF(0.4f, 0.5422222f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.INTRAORALCAMERA:
                    return new SizeF(0.2f, 0.13333334f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.IMPORTEDFILE:
                    return new SizeF(0.15f, 0.15f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.XRAYTWAIN:
                    return new SizeF(0.1f, 0.15f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.IMPORTTWAIN:
                    return new SizeF(0.15f, 0.15f);
                case (int)BRATAVEXPlaceholder.PlaceholderType.PHOTOGRAPH:
                    return new SizeF(0.2f, 0.13333334f);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Retrieves a bitmap preview of the provided exam including the images/placeholders and annotations of the exam.
        /// </summary>
        /// <param name="examInfo">The exam object.</param>
        /// <param name="annotation">if true, retrieves the bitmap with annotations on it.</param>
        /// <param name="filtered">if true, retrieves the bitmap with filters applied to it.</param>
        internal static Bitmap BRATAVEX_GetExamThumbnail(BRATAVEXExamInfo examInfo, bool annotation, bool filtered)
        {
            try
            {
                if (examInfo == null)
                {
                    return null;
                }

                //The exam preview is rendered at 640x480 width x height.
                Rectangle examLayoutSize = new Rectangle { Width = 640, Height = 480 };

                // BRATAVEX_GetPlaceholders returns null for an empty or missing layout, and
                // BRATAVEX_GetPlaceholderRectangles passes that null through, so rectangles.Count
                // below throws NullReferenceException and the method returns null.
                List<Rectangle> rectangles =
                    BRATAVEX_GetPlaceholderRectangles(BRATAVEX_GetPlaceholders(examInfo.ExamId), examLayoutSize);

                List<int> imageIds = examInfo.ImageIds;

                List<BRATAVEXImageInfo> images = new List<BRATAVEXImageInfo>();

                Panel composedImage = new Panel();
                composedImage.Height = 480;
                composedImage.Width = 640;
                composedImage.BackColor = Color.Black;

                foreach (int imageId in imageIds)
                {
                    BRATAVEXImageInfo temp = BRATAVEX_GetImageInfo(imageId);
                    images.Add(temp);
                }

                for (int counter = 0; counter < rectangles.Count; counter++)
                {
                    //We are creating a "blank" image with the picturebox we want. with black background and light blue frame. 
                    PreviewPictureBox placeholder = new PreviewPictureBox();

                    Rectangle placeholderRectangle = rectangles[counter];
                    // An empty placeholder is a bitmap of the rectangle's size with a light blue
                    // one-pixel frame. The width and height are reduced by one so the right and
                    // bottom edges fall inside the bitmap.
                    Bitmap newBitMap = new Bitmap(placeholderRectangle.Width, placeholderRectangle.Height);

                    using (Graphics graphics = Graphics.FromImage(newBitMap))
                    {
                        graphics.DrawRectangle(Pens.LightBlue, 0, 0, placeholderRectangle.Width  - 1,
                                               placeholderRectangle.Height - 1);
                    }
                    placeholder = new PreviewPictureBox();
                    placeholder.BackColor = Color.Black;
                    placeholder.Size = placeholderRectangle.Size;
                    placeholder.Location = placeholderRectangle.Location;
                    placeholder.Image = newBitMap;
                    placeholder.SizeMode = PictureBoxSizeMode.Zoom;
                    composedImage.Controls.Add(placeholder);
                }

                Bitmap getImage = null;


                //          1. If an image doesn't have a placeholder then our logic makes it unable to render.
                //          2. if an image doesn't have an image at all, e.g. empty placeholder, then it is also unable to render.
                //          3. Images with multiple placeholder indexes hold only one index. basically this takes the first index as the index.

                for (int count = 0; count < images.Count; count++)
                {
                    // images[count] can be null when the image row or its _O.png file is missing;
                    // reading its field then throws NullReferenceException, which the catch below
                    // reports as an empty exam by returning null.
                    int imagePlaceholderIndex = images[count].ImagePlaceHolderIndex;
                    PreviewPictureBox imagePlaceHolder = new PreviewPictureBox();

                    // This comparison is always true because imagePlaceholderIndex was just read
                    // from the same field; every image with a loaded bitmap is placed.
                    if (imagePlaceholderIndex == images[count].ImagePlaceHolderIndex)
                    {
                        imagePlaceHolder.ImageInfo = images[count];
                        // imageIds[count] lines up with images[count] because images was filled in
                        // the same order from examInfo.ImageIds, one entry per id, including null
                        // entries.
                        getImage = Bratavex_GetImage(imageIds[count], true, false, true);
                        if (getImage != null)
                        {

                            // The stored placeholder index is used directly as an index into the
                            // rectangles list, so an index at or past the number of layout entries
                            // throws ArgumentOutOfRangeException, which the final catch turns into
                            // a null thumbnail.
                            Rectangle imagePlaceholderRec = rectangles[imagePlaceholderIndex];
                            imagePlaceHolder.BackColor = Color.Black;
                            imagePlaceHolder.Size = imagePlaceholderRec.Size;
                            imagePlaceHolder.Location = imagePlaceholderRec.Location;
                            imagePlaceHolder.Image = getImage;
                            imagePlaceHolder.SizeMode = PictureBoxSizeMode.Zoom;
                            composedImage.Controls.Add(imagePlaceHolder);
                        }
                    }
                }

                // The panel is never shown; DrawToBitmap renders the black background and the
                // child picture boxes into a 640x480 bitmap.
                Bitmap returnBitmap = new Bitmap(composedImage.Width, composedImage.Height);
                composedImage.DrawToBitmap(returnBitmap, new Rectangle(0, 0, composedImage.Width, composedImage.Height));


                // Only the last loaded image is disposed here; the earlier ones stay referenced by
                // the picture boxes on the panel.
                if (getImage != null)
                {
                    getImage.Dispose();
                }
                return returnBitmap;
            }
            catch (NullReferenceException)
            {
                //Means exam was empty! Return empty bitmap.
                return null;
            }
            catch (VistaDB.Diagnostic.VistaDBException) // VistaDB API exception
            {
                InitDBLocation();
                return null;
            }

            catch (System.Data.SqlClient.SqlException) //Microsoft's DLL exception for sqlexceptions
            {
                InitDBLocation();
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
