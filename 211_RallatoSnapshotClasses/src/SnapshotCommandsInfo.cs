/*
 * Holds the constant endpoint name and port used for the snapshot service.
 */
namespace Rallato.Snapshot.Classes
{
    public class SnapshotCommandsInfo
    {
        public const string SnapshotAddress = "SnapshotFunctions";
        public const int SnapshotPort = 6602;

        public SnapshotCommandsInfo()
        {
        }
    }
}
