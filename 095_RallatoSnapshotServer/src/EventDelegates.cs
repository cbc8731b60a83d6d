/*
 * Event signatures ServerFunctions uses to report percent progress, finished file names and error
 * text.
 */
namespace Rallato.Snapshot.Server
{
    public delegate void SnapshotPercentUpdateEventHandler(object sender, int percent);
    public delegate void SnapshotFileDoneEventHandler(object sender, string fileName);
    public delegate void SnapshotErrorEventHandler(object sender, string error);
}
