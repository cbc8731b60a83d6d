namespace Rallato.POAssist.Repository
{
    /// <summary>
    /// An entity that wraps one database record and hands it back.
    /// </summary>
    public interface IPersistentWrapper<TRecord>
    {
        TRecord GetPersistent();
    }
}
