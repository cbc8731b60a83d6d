/*
 * A complex element that is also a log entry. It keeps the audit type given at construction and
 * returns itself as Root, so the whole tree is rendered.
 */
using Rallato.Common;

namespace AuditProvider.Base
{
    public class AuditRootElementBase : AuditComplexElementBase, IAuditLogEntry
    {
        #region Constructors

        /// <summary>
        /// Chains to the parameterless base constructor, so Header and Footer start out null.
        /// </summary>
        public AuditRootElementBase(EAuditType type)
        {
            Type = type;
        }

        #endregion Constructors

        #region IAuditLogEntry Members

        public virtual EAuditType Type { get; }

        public IAuditElement Root => this;

        #endregion IAuditLogEntry Members
    }
}
