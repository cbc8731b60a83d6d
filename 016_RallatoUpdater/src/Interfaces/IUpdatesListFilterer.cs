/*
 * Filters update lists: local items against installed names, and service items by two separate
 * rules, each returning a list of the input type.
 */
using System.Collections.Generic;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater.Interfaces
{
    public interface IUpdatesListFilterer
    {
        List<LocalUpdateItem> ApplyLocalUpdateListFilter(List<LocalUpdateItem> serverUpdateItemsList, List<string> localUpdateItemsList);
        List<ServiceUpdateItems> ApplyServiceUpdateListFilter(List<ServiceUpdateItems> serverUpdateItemsList);
        List<ServiceUpdateItems> ApplyNonCspUpdateListFilter(List<ServiceUpdateItems> serverUpdateItemsList);
    }
}
