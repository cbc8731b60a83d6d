/*
 * A leaf element built straight from arguments. The parameters-only constructor keeps the "{0}"
 * default, and the other constructor replaces the format.
 */
namespace AuditProvider.Base
{
    public class SimpleAuditElement : AuditElementBase
    {
        #region Constructors

        public SimpleAuditElement(params object[] parameters)
        {
            Params = parameters;
        }

        public SimpleAuditElement(string format, params object[] parameters)
        {
            Format = format;
            Params = parameters;
        }
        
        #endregion Constructors
    }
}
