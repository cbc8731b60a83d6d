using Rallato.InstallHelper.Classes.Interfaces;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes.BL
{
    /// <summary>
    /// <c>FddUtilsHelper</c> class provides methods to interact with the FddUtils.dll functions.
    /// </summary>
    public class FddUtilsHelper : IDisposable, IFddUtilsHelper
    {

        #region Delegate Declarations

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr FddStartTransaction(string securityKey, StringBuilder errorBuffer, int errorBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool FddExecuteSql(IntPtr connection, string sqlCommand, StringBuilder errorBuffer, int errorBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void FddRollbackTransaction(IntPtr connection, StringBuilder errorBuffer, int errorBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool FddCommitTransaction(IntPtr connection, StringBuilder errorBuffer, int errorBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool FddReadCursorString(IntPtr hConn, IntPtr cursor, int columnIndex, StringBuilder sqlBuffer, int sqlBuffSize, StringBuilder sqlErrorMessage, int sqlErrorSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate bool FddCursorNext(IntPtr cursor);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr FddExecuteSqlSelect(IntPtr connection, string sqlCommand, StringBuilder errorBuffer, int errorBufferSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void FddCloseCursor(IntPtr cursor);

        #endregion

        #region Constants

        /// <summary>
        /// This key is passed to the native start-transaction call on every connection.
        /// </summary>
        private const string SecurityKey = "123456789012345678901234567890123456789012";
        #endregion Constants

        #region Fields

        private readonly INativeApiHelper nativeApiHelper;
        private readonly Logger logger;
        private bool isInitialized;
        private bool isDisposed;
        private IntPtr fddUtilsDllPtr = IntPtr.Zero;

        #endregion Fields

        #region IDisposable Implementation

        /// <summary>
        /// Disposes the instance and suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources held by this instance.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c>, will release unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Guards against a second Dispose, for example from the finalizer after an explicit
            // call, so the library is never unloaded twice.
            if (isDisposed) return;

            // A finalizer runs this path too, so the native library is unloaded whether or not
            // Dispose was called.
            if (IsPointerValid(fddUtilsDllPtr))
            {
                nativeApiHelper.UnloadLibrary(fddUtilsDllPtr);
                fddUtilsDllPtr = IntPtr.Zero;
                isInitialized = false;
            }

            isDisposed = true;
        }

        /// <summary>
        /// Destructor for releasing unmanaged resources.
        /// </summary>
        ~FddUtilsHelper()
        {
            Dispose(false);
        }

        #endregion IDisposable Implementation

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FddUtilsHelper"/> class.
        /// </summary>
        /// <param name="logger">The logger instance used for logging messages.</param>
        /// <param name="nativeApiHelper">The native API helper instance used for loading the library and retrieving function pointers.</param>
        public FddUtilsHelper(Logger logger, INativeApiHelper nativeApiHelper)
        {
            this.nativeApiHelper = nativeApiHelper;
            this.logger = logger;

            // The library is loaded only from a folder where all key files passed the signature
            // check. The boolean result here reflects the install path check, not the folder
            // search, so a folder can be found while this returns false.
            if (GetValidFddLibraryPath(out string fddLibraryPath))
            {
                string fddUtilsDllFullPath = Path.Combine(fddLibraryPath, "FddUtils.dll");

                if (nativeApiHelper.LoadLibrary(fddUtilsDllFullPath, out fddUtilsDllPtr))
                {
                    isInitialized = true;
                }
                else
                {
                    logger.LogMessage($"FddUtilsHelper: Unable to load FddUtil.dll from {fddLibraryPath}.");
                }
            }
            else
            {
                logger.LogMessage("FddUtilsHelper: Unable to find valid FddUtil.dll path.");
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Reads the query result from the given connection and cursor.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        /// <param name="cursor">The pointer to the SQL cursor.</param>
        /// <returns>The query result as a string.</returns>
        public string ReadQueryResult(IntPtr connection, IntPtr cursor)
        {
            // Define the variables used for retrieving the query results
            int BufferSize = 4096;
            string responseResult = string.Empty;

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                StringBuilder fddResponse;

                // The do-while reads the current row before advancing; a cursor that cannot
                // advance still yields its first row.
                do
                {
                    // Create a StringBuilder to hold the query response result
                    fddResponse = new StringBuilder(BufferSize);
                    // Read the cursor string from the query response
                    if (ReadCursorString(connection, cursor, 0, fddResponse, BufferSize))
                    {
                        // Check if the query response result is not empty
                        if (!string.IsNullOrWhiteSpace(fddResponse.ToString()))
                        {
                            responseResult = fddResponse.ToString();
                        }
                    }
                } while (CursorNext(cursor));
            }
            return responseResult;
        }

        /// <summary>
        /// Starts a transaction using the given security key.
        /// </summary>
        /// <returns>A pointer to the SQL connection if the transaction is started successfully; otherwise, <c>IntPtr.Zero</c>.</returns>
        public IntPtr StartTransaction()
        {
            // Define the variables used for validating the FddUtils library, starting a transaction, and retrieving error information
            IntPtr connectionResult = IntPtr.Zero;
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddStartTransaction method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_StartTransaction@12", out IntPtr FddStartTransactionPtr))
                {
                    // Create a delegate for the FddStartTransaction method
                    FddStartTransaction startTransaction = (FddStartTransaction)Marshal.GetDelegateForFunctionPointer(FddStartTransactionPtr, typeof(FddStartTransaction));

                    // The lock is on a local buffer that no other thread can reach, so it does not
                    // serialize native calls.
                    lock (errorBuffer)
                    {
                        // Start the transaction using the given security key and error buffer
                        connectionResult = startTransaction(SecurityKey, errorBuffer, errorBufferSize);

                        // An IntPtr.Zero result means failure, and the native error text is then
                        // available in the buffer.
                        if (!IsPointerValid(connectionResult))
                        {
                            logger.LogMessage($"StartTransaction error: {errorBuffer.ToString()}");
                        }
                    }
                }
                else
                {
                    logger.LogMessage("StartTransaction error: Failed to get function pointer for FddStartTransaction.");
                }
            }
            return connectionResult;
        }

        /// <summary>
        /// Executes the given SQL statement using the provided connection.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        /// <param name="sqlStmt">The SQL statement to execute.</param>
        /// <returns>
        /// <c>true</c> if the SQL statement is executed successfully; otherwise, <c>false</c>.
        /// </returns>
        public bool ExecuteSql(IntPtr connection, string sqlStmt)
        {
            // Define variables
            bool isSuccess = false;
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddExecuteSql method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_ExecuteSQLCommand@16", out IntPtr FddExecuteSqlPtr))
                {
                    // Create a delegate for the FddExecuteSql method
                    FddExecuteSql executeSql = (FddExecuteSql)Marshal.GetDelegateForFunctionPointer(FddExecuteSqlPtr, typeof(FddExecuteSql));

                    lock (errorBuffer)
                    {
                        // Execute the SQL statement
                        isSuccess = executeSql(connection, sqlStmt, errorBuffer, errorBufferSize);

                        if (!isSuccess)
                        {
                            logger.LogMessage($"ExecuteSql error: {errorBuffer.ToString()}");
                        }
                    }
                }
                else
                {
                    logger.LogMessage("ExecuteSql error: Failed to get function pointer for FddExecuteSql.");
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Rolls back the current transaction.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        public void RollbackTransaction(IntPtr connection)
        {
            // Define variables
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddRollbackTransaction method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_RollbackTransaction@12", out IntPtr FddRollbackTransactionPtr))
                {
                    // Create a delegate for the FddRollbackTransaction method
                    FddRollbackTransaction rollbackTransaction = (FddRollbackTransaction)Marshal.GetDelegateForFunctionPointer(FddRollbackTransactionPtr, typeof(FddRollbackTransaction));

                    lock (errorBuffer)
                    {
                        // Rollback the transaction using the given connection and error buffer
                        rollbackTransaction(connection, errorBuffer, errorBufferSize);
                    }
                }
                else
                {
                    logger.LogMessage("RollbackTransaction error: Failed to get function pointer for FddRollbackTransaction.");
                }
            }
        }

        /// <summary>
        /// Commits the current transaction.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        /// <returns><c>true</c> if the transaction is committed successfully; otherwise, <c>false</c>.</returns>
        public bool CommitTransaction(IntPtr connection)
        {
            // Define variables
            bool isSuccess = false;
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddCommitTransaction method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_CommitTransaction@12", out IntPtr FddCommitTransactionPtr))
                {
                    // Create a delegate for the FddCommitTransaction method
                    FddCommitTransaction commitTransaction = (FddCommitTransaction)Marshal.GetDelegateForFunctionPointer(FddCommitTransactionPtr, typeof(FddCommitTransaction));

                    lock (errorBuffer)
                    {
                        // Commit the transaction using the given connection and error buffer
                        isSuccess = commitTransaction(connection, errorBuffer, errorBufferSize);
                        if (!isSuccess)
                        {
                            logger.LogMessage($"CommitTransaction error: {errorBuffer.ToString()}");
                        }
                    }
                }
                else
                {
                    logger.LogMessage("CommitTransaction error: Failed to get function pointer for FddCommitTransaction.");
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Executes the given SQL statement using the provided connection.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        /// <param name="sqlCommand">The SQL statement to execute.</param>
        /// <returns>
        /// The pointer to the resultant cursor if the SQL statement is executed successfully; otherwise, <c>IntPtr.Zero</c>.
        /// </returns>
        public IntPtr ExecuteSqlSelect(IntPtr connection, string sqlCommand)
        {
            // Define variables
            IntPtr resultPtr = IntPtr.Zero;
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddExecuteSqlSelect method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_ExecuteSqlSelect@16", out IntPtr FddExecuteSqlSelectPtr))
                {
                    // Create a delegate for the FddExecuteSqlSelect method
                    FddExecuteSqlSelect executeSqlSelect = (FddExecuteSqlSelect)Marshal.GetDelegateForFunctionPointer(FddExecuteSqlSelectPtr, typeof(FddExecuteSqlSelect));

                    lock (errorBuffer)
                    {
                        // Execute the SQL select command and get the result
                        resultPtr = executeSqlSelect(connection, sqlCommand, errorBuffer, errorBufferSize);
                        if (!IsPointerValid(resultPtr))
                        {
                            logger.LogMessage($"ExecuteSqlSelect error: {errorBuffer.ToString()}");
                        }
                    }
                }
                else
                {
                    logger.LogMessage("ExecuteSqlSelect error: Failed to get function pointer for FddExecuteSqlSelect.");
                }
            }
            return resultPtr;
        }

        /// <summary>
        /// Moves the cursor to the next result set.
        /// </summary>
        /// <param name="cursor">The pointer to the SQL cursor.</param>
        /// <returns><c>true</c> if the cursor is successfully moved to the next result set; otherwise, <c>false</c>.</returns>
        public bool CursorNext(IntPtr cursor)
        {
            bool result = false;

            // Validate the library
            if (isInitialized)
            {
                // Get the function pointer for the FddCursorNext method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_NextResult@4", out IntPtr FddCursorNextPtr))
                {
                    // Create a delegate for the FddCursorNext method
                    FddCursorNext cursorNext = (FddCursorNext)Marshal.GetDelegateForFunctionPointer(FddCursorNextPtr, typeof(FddCursorNext));

                    // Move the cursor to the next result set
                    result = cursorNext(cursor);
                }
                else
                {
                    logger.LogMessage("CursorNext error: Failed to get function pointer for FddCursorNext.");
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a string from the specified column index in the cursor result set.
        /// </summary>
        /// <param name="connection">The pointer to the SQL connection.</param>
        /// <param name="cursor">The pointer to the SQL cursor.</param>
        /// <param name="columnIndex">The index of the column to read from.</param>
        /// <param name="sqlBuffer">The buffer to store the resulting string.</param>
        /// <param name="sqlBufferSize">The size of the buffer.</param>
        /// <returns><c>true</c> if the string is read successfully; otherwise, <c>false</c>.</returns>
        public bool ReadCursorString(IntPtr connection, IntPtr cursor, int columnIndex, StringBuilder sqlBuffer, int sqlBufferSize)
        {
            // Define variables
            bool isSuccess = false;
            const int errorBufferSize = 512;
            StringBuilder errorBuffer = new StringBuilder(errorBufferSize);

            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddReadCursorString method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_ReadCursor_String@28", out IntPtr FddReadCursorStringPtr))
                {
                    // Create a delegate for the FddReadCursorString method
                    FddReadCursorString readCursorString = (FddReadCursorString)Marshal.GetDelegateForFunctionPointer(FddReadCursorStringPtr, typeof(FddReadCursorString));

                    // Lock the buffers to ensure thread safety
                    lock (sqlBuffer)
                    {
                        lock (errorBuffer)
                        {
                            // Read the string from the cursor result set
                            isSuccess = readCursorString(connection, cursor, columnIndex, sqlBuffer, sqlBufferSize, errorBuffer, errorBufferSize);
                            if (!isSuccess)
                            {
                                logger.LogMessage($"ReadCursorString error: {errorBuffer.ToString()}");
                            }
                        }
                    }
                }
                else
                {
                    logger.LogMessage("ReadCursorString error: Failed to get function pointer for FddReadCursorString.");
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Closes the cursor.
        /// </summary>
        /// <param name="cursor">The pointer to the SQL cursor to close.</param>
        public void CloseCursor(IntPtr cursor)
        {
            // Check if the FddUtils library is initialized
            if (isInitialized)
            {
                // Get the function pointer for the FddCloseCursor method from the FddUtils library
                if (nativeApiHelper.GetProcAddress(fddUtilsDllPtr, "_FDD_Conv_CloseCursor@4", out IntPtr FddCloseCursorPtr))
                {
                    // Create a delegate for the FddCloseCursor method
                    FddCloseCursor closeCursor = (FddCloseCursor)Marshal.GetDelegateForFunctionPointer(FddCloseCursorPtr, typeof(FddCloseCursor));

                    closeCursor(cursor);
                }
                else
                {
                    logger.LogMessage("CloseCursor error: Failed to get function pointer for FddCloseCursor.");
                }
            }
        }


        /// <summary>
        /// Checks if the given IntPtr points to a valid memory address.
        /// </summary>
        /// <param name="pointer">The IntPtr to check.</param>
        /// <returns>True if the pointer is valid; otherwise, false.</returns>
        private bool IsPointerValid(IntPtr pointer)
        {
            // Only IntPtr.Zero counts as invalid; this cannot detect a non-zero pointer that has
            // become stale.
            return pointer.Equals(IntPtr.Zero) == false;
        }

        /// <summary>
        /// Get a valid FDD library path. Either from the application startup path,
        /// the conversion subfolder of the application startup path,
        /// the install path from FDD registry keys, or the temp path.
        /// 
        /// Also validate if the install path is for an MMJ or non-MMJ.
        /// </summary>
        /// <param name="libraryPath">Out variable that contains the valid DLL path or a dummy temp path.</param>
        /// <returns>True if the install path is for an MMJ install or false otherwise.</returns>
        private bool GetValidFddLibraryPath(out string libraryPath)
        {
            bool mmjInstallPath = StaticFuncs.ExePathValidForConnection();


            if (FddPathValidAndSigned(Application.StartupPath))
            {
                libraryPath = Application.StartupPath;
            }
            else if (FddPathValidAndSigned(Path.Combine(Application.StartupPath, "Conversion\\")))
            {
                libraryPath = Path.Combine(Application.StartupPath, "Conversion\\");
            }
            else if (FddPathValidAndSigned(StaticFuncs.EXEPath))
            {
                libraryPath = StaticFuncs.EXEPath;
            }
            else
            {
                // When no folder qualifies, the path gets an illegal "<|>" suffix, so the later
                // LoadLibrary call cannot find a file and initialization fails.
                libraryPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "<|>";
            }
            return mmjInstallPath;
        }

        /// <summary>
        /// Check and validate the Files to be used exist and are signed by Pelnero
        /// </summary>
        /// <param name="path">Contains the Dll Path used by FDD</param>
        /// <returns>True if all key files are found and properly signed</returns>
        private bool FddPathValidAndSigned(string path)
        {
            string[] fddKeyFiles = { "FddUtils.dll", "ctsqlapi.dll", "mtclient.dll" };
            bool fddKeyFilesFoundandValid = true;
            try
            {
                foreach (string keyPathandFile in fddKeyFiles)
                {
                    string keyFile = Path.Combine(path, keyPathandFile);
                    if (!File.Exists(keyFile) || !CertValidator.CertificateChecker.EnsureFileIsProperlySigned(keyFile, false))
                    {
                        fddKeyFilesFoundandValid = false;
                        break;
                    }
                }
            }
            catch
            {
                fddKeyFilesFoundandValid = false;
            }
            return fddKeyFilesFoundandValid;
        }

        #endregion Public Methods
    }
}
