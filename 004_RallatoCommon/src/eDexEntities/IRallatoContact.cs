/*
 * Contact record whose name, company, category, address, phone, email, URL and specialty fields
 * can be set, while ID, modification time and staleness are read-only. Changes are saved through
 * Update, and Delete needs an IConnection from Rallato.Persist.Common.
 */
using Rallato.Persist.Common;
using System;

namespace Rallato.Common.eDexEntities
{
    public interface IRallatoContact
    {
        string ContactName
        {
            get;
            set;
        }

        string CompanyName
        {
            get;
            set;
        }

        int ContactID
        {
            get;
        }

        int ContactCategoryID
        {
            get;
            set;
        }

        string Addresses
        {
            get;
            set;
        }

        string Phones
        {
            get;
            set;
        }

        string Email
        {
            get;
            set;
        }

        string Url
        {
            get;
            set;
        }

        /// <summary>
        /// Specialty is held both as an id and as text, and the interface does not tie the two
        /// together.
        /// </summary>
        int MedicalSpecialtyId
        {
            get;
            set;
        }

        string MedicalSpecialtyStr
        {
            get;
            set;
        }

        DateTime ModifiedTime
        {
            get;
        }

        bool IsStale
        {
            get;
        }

        /// <summary>
        /// Update takes no connection, unlike Delete.
        /// </summary>
        bool Update();

        bool Delete(IConnection con);
    }
}
