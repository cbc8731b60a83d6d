namespace Rallato.Document.CommonUtils.Unpacker
{
    /// <summary>Progress of an unpack run: the file being written, how many are done, and the total.</summary>
    public delegate void ProgressNotificationDelegate(string zedFile, int position, int totalCount);
}
