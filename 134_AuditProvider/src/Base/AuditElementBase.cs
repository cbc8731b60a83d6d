/*
 * Renders a leaf audit element by passing Params through the composite Format string. The format
 * defaults to "{0}", so only the first parameter shows unless Format is replaced.
 */
using Rallato.Common;

namespace AuditProvider.Base
{
    public abstract class AuditElementBase : IAuditElement
    {
        #region Constructors

        protected AuditElementBase()
        {
            Format = "{0}";
        }

        #endregion Constructors

        #region Protected and Virtual Settings

        public virtual string Format { get; set; }

        protected object[] Params { get; set; }

        #endregion Protected and Virtual Settings

        #region IAuditElement Members

        public override string ToString()
        {
            // Throws FormatException if Format refers to an index that Params does not have.
            return string.Format(Format, Params);
        }

        #endregion IAuditElement Members
    }
}
