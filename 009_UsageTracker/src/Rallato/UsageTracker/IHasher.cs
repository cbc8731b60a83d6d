namespace Rallato.UsageTracker
{
    /// <summary>
    /// Turns serial plus user into the session id that the tracker keys its sessions by.
    /// </summary>
    public interface IHasher
    {
        string ComputeHash(string value);
    }
}
