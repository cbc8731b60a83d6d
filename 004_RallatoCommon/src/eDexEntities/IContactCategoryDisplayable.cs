/*
 * Read-only display view of a contact category; its ReserveType is the long-backed enum, unlike
 * the int on IRallatoContactCategory.
 */
using System.Drawing;


namespace Rallato.Common.eDexEntities
{
    public interface IContactCategoryDisplayable
    {
        int ImageIndex
        {
            get;
        }

        Color Color
        {
            get;
        }

        ECategoryReservedType ReserveType
        {
            get;
        }
    }
}
