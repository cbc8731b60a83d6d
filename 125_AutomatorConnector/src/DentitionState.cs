namespace Automator.Connector
{
    // Specifies whether teeth in a tooth numbering system are primary or permanent
    public enum DentitionState { Permanent, Primary }
}
