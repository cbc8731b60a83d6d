/*
 * Returns the list of operatory entries to show.
 */
using System.Collections.Generic;

namespace Rallato.Common.Controls.Core
{
    public interface IOperatoryDataProvider
    {
        List<IOperatoryControlData> GetData();
    }
}
