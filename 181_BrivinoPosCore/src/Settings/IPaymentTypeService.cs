/*
 * Declares getting payment types for an IDataId, with a flag that says whether DorroRix is
 * enabled.
 */
using Brivino.Pos.Entities;
using Brivino.Core.Entities;
using System.Collections.Generic;

namespace Brivino.Pos.Core.Settings
{
    public interface IPaymentTypeService
    {
        List<IPaymentType> GetPaymentTypes(bool isDorroRixEnabled, IDataId dataId);
    }
}
