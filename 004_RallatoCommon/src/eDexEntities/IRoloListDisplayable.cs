/*
 * One row of a contact list, holding name, phones, address and category, with a settable search
 * string and database id.
 */
using System.Collections.Generic;


namespace Rallato.Common.eDexEntities
{
    public interface IRoloListDisplayable
    {
        string Name
        {
            get;
        }

        List<IPhoneDisplayable> PhoneNumbers
        {
            get;
        }

        IAddressDisplayable Address
        {
            get;
        }

        IContactCategoryDisplayable CType
        {
            get;
            set;
        }

        string SearchNameString
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as object, so the id can be any key type and callers must cast it.
        /// </summary>
        object DBID
        {
            get;
            set;
        }
    }
}
