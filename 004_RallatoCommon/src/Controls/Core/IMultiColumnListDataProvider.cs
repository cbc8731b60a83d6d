/*
 * Supplies a named untyped data list, its columns, a default sort aspect and a default selected
 * item for a multi-column list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Rallato.Common.Controls.Core
{
    public interface IMultiColumnListDataProvider
    {
        string ListDataName { get; }
        string DefaultSortAspectName { get; }
        IEnumerable<IDataProviderColumn> Columns { get; }
        IEnumerable Data { get; }
        object GetDefaultSelectedItem();
    }
}
