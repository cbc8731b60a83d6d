/*
 * Editable contact category with description, color, reserve type, search inclusion and image
 * index, saved by Update and removed by Delete on an IConnection.
 */
using Rallato.Persist.Common;
using System;


namespace Rallato.Common.eDexEntities
{
    public interface IRallatoContactCategory
    {
        int ContactCategoryId
        {
            get;
        }

        DateTime ModifiedTime
        {
            get;
        }

        string Description
        {
            get;
            set;
        }

        int RGBColor
        {
            get;
            set;
        }

        /// <summary>
        /// This is an int here, while IContactCategoryDisplayable exposes the same value as
        /// ECategoryReservedType.
        /// </summary>
        int ReserveType
        {
            get;
            set;
        }

        bool IncludeInSearches
        {
            get;
            set;
        }

        int ImageIndex
        {
            get;
            set;
        }

        bool Update();

        bool Delete(IConnection con);
    }
}
