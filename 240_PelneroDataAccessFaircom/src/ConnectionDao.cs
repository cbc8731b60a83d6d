/*
 * Default IConnectionDao that creates a new persistence-layer connection on every Get call.
 */
using Rallato.Persist.Common;

namespace Pelnero.DataAccess.Faircom
{
    public class ConnectionDao:IConnectionDao
    {
        public IConnection Get()
        {
            return new Rallato.Persist.Core.Manager().CreateConnection();
        }
    }
}
