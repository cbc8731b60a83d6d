namespace Rallato.Common
{
    /// <summary>
    /// Provides a contact to derive from for Auditor to perform logging of ORM data.
    /// </summary>
    public interface IAuditElement
    {
        /// <summary>
        /// Redeclared so auditing code can rely on the element producing its own log text.
        /// </summary>
        string ToString();
    }
}
