/*
 * Builds a select string for a category and turns a DbDataReader into an IRoloListDisplayable.
 */
using System.Data.Common;

namespace Rallato.Common.eDexEntities
{
    public interface IPopulatableByReader
    {
        string GenerateSelectString(IContactCategoryDisplayable ct);

        IRoloListDisplayable PopulateFromReader(DbDataReader reader);
    }
}
