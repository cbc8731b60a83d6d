namespace Rallato.POAssist
{
    /// <summary>What an Action change did to the objects it names.</summary>
    public enum EPOAEventSpecifics
    {
        Insert,
        Update,
        Delete
    }

    public partial class POAEventArgs
    {
        public POAEventArgs(EInfoChangedReason reason, EPOAEventSpecifics specifics, object[] modifiedObjects) : this(reason)
        {
            Specifics = specifics;
            ModifiedObjects = modifiedObjects;
        }

        /// <summary>For an Action change: whether the objects were inserted, updated or deleted.</summary>
        public EPOAEventSpecifics Specifics { get; private set; }

        /// <summary>For an Action change: the objects it touched (may be null).</summary>
        public object[] ModifiedObjects { get; private set; }
    }
}
