/*
 * Declares loading web endpoint settings as a single WebEndPointSettings object.
 */
using Pelnero.Common.Entities;

namespace Pelnero.Common.DataAccess
{
    public interface IWebEndPointSettingsDao
    {
        WebEndPointSettings Load();
    }
}
