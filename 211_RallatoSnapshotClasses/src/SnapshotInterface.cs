/*
 * Declares the duplex service contract between the snapshot client and server, the callback
 * contract the server uses to push progress, and the enums shared across both sides. Clients
 * identify themselves by ClientId on each operation, while Subscribe and Unsubscribe take no
 * arguments.
 */
using System.ServiceModel;


namespace Rallato.Snapshot.Classes
{
    /// <summary>
    /// Chooses the passkey check in PassKeyGood and is set by InstallationInfo.Create to CREATE or
    /// RESTORE.
    /// </summary>
    public enum DSFtype
    {
        CREATE, RESTORE, DELETE
    }

    /// <summary>
    /// InstallationInfo starts both of its exit fields at NONE and sets InitializeExit to FAIL when
    /// a registry read is refused.
    /// </summary>
    public enum DialogExitType
    {
        NONE,
        ABORT,
        SUCCESS,
        FAIL,
        Continue,
        Exit
    }

    public enum FunctionStatus 
    { 
        SUCCESS,
        FAIL_FOLDER_NOTEXISTS,
        FAIL_FOLDER_CANTCREATE,
        FAIL_FILE_NOTEXISTS,
        FAIL_FILE_CORRUPT,
        FAIL_FILE_COPY,
        FAIL_DRIVESPACE,
        FAIL_INFOMISSING,
        FAIL_ZIPABORT,
        FAIL_ZIPERROR,
        FAIL_CREATEOBJECT,
        FAIL_QUIESCE_ERROR,
        FAIL_SERVER_NOTSTOPPED,
        WARN_SET_PERMISSION,
        // The database server did not stop in time: the copy was taken from the running server.
        TimeoutOccurred
    }

    /// <summary>
    /// The server calls back through ISnapshotCallback on the same channel.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ISnapshotCallback))]
    public interface ISnapshot
    {
        [OperationContract]
        bool IsServerAwake(string ClientId);

        [OperationContract]
        SnapshotListData RequestSnapshotList(string ClientId);

        [OperationContract]
        bool CreateSnapshot(string ClientId);

        [OperationContract]
        bool RestoreSnapshot(string ClientId);

        [OperationContract]
        bool DeleteSnapshot(string ClientId);

        [OperationContract]
        bool PurgeSnapshot(string ClientId);

        [OperationContract]
        int RequestBackup(string ClientId);

        [OperationContract]
        bool RestoreBackup(string ClientId);

        [OperationContract]
        bool RestoreBackupIncludeFCS(string ClientId);
        
        [OperationContract]
        bool Subscribe();

        [OperationContract]
        bool Unsubscribe();
    }

    /// <summary>
    /// All three operations are one-way, so the server does not wait for the client to handle them.
    /// </summary>
    public interface ISnapshotCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnSnapshotProgressEvent(int percentDone);

        [OperationContract(IsOneWay = true)]
        void OnSnapshotFileDoneEvent(string fileName);

        [OperationContract(IsOneWay = true)]
        void OnSnapshotErrorEvent(string errorMsg);

    }
}
