namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// Base of the repositories' entities: the record that the entity's properties read and write.
    /// </summary>
    public abstract class PersistentWrapperBase<TRecord> : IPersistentWrapper<TRecord>
    {
        public TRecord Record { get; protected set; }

        public TRecord GetPersistent()
        {
            return Record;
        }
    }
}
