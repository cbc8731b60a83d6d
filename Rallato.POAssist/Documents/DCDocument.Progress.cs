namespace Rallato.POAssist.Documents
{
    /// <summary>Progress of reading and writing documents' page files, told to every listener (the Document Center's status bar).</summary>
    public partial class DCDocument
    {
        public delegate void PageFileUpdateEventHandler(string operationDescription, int percentDone);

        public static event PageFileUpdateEventHandler PageFileUpdateEvent;

        private static void OnPageFileUpdate(string operationDescription, int done, int total)
        {
            PageFileUpdateEvent?.Invoke(operationDescription, total == 0 ? 100 : done * 100 / total);
        }
    }
}
