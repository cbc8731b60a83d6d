namespace Rallato.POAssist
{
    public partial class POAssistCancelEventArgs
    {
        /// <summary>What the change will do to the object (insert, update, delete).</summary>
        public EPOAEventSpecifics Reason { get; set; }
    }
}
