/*
 * Wraps an eDexCategoryRecord as IRallatoContactCategory, either around a given record or by
 * loading one by id. Description, colour, reserve type, search inclusion and image index write
 * straight to the record. Update saves the record by inserting it or updating it depending on
 * whether it has an id yet, and Delete removes it through a connection supplied by the caller.
 */
using System;
using Rallato.Common.eDexEntities;
using Rallato.Persist.Core;
using Rallato.PORep.eDex;
using Rallato.Persist.Common;

namespace ValtaNix.Common.Classes
{
    internal class eDexCategory : IRallatoContactCategory
    {
        private readonly eDexCategoryRecord _categoryRec;
        /// <summary>
        /// Set only by the id constructor; Update and Delete do not use it.
        /// </summary>
        private readonly Connection _connection;

        public eDexCategory(eDexCategoryRecord rec)
        {
            _categoryRec = rec;
        }

        /// <summary>
        /// Loads the category by id with GetEntity on a connection created here from a new Manager.
        /// </summary>
        public eDexCategory(int id)
        {
            var manager = new Manager();
            _connection = manager.CreateConnection();
            _categoryRec = _connection.GetEntity<eDexCategoryRecord>(id);
        }

        public int ContactCategoryId => _categoryRec.ContactCategoryId;

        public string Description 
        {
            get => _categoryRec.Description; 
            set => _categoryRec.Description = value;
        }

        public int RGBColor
        {
            get => _categoryRec.RGBvalue;
            set => _categoryRec.RGBvalue = value;
        }

        public int ReserveType
        {
            get => _categoryRec.ReserveType;
            set => _categoryRec.ReserveType = value;
        }

        public bool IncludeInSearches
        {
            get => _categoryRec.IncludeInSearches;
            set  => _categoryRec.IncludeInSearches = value;
        }

        public int ImageIndex
        {
            get => _categoryRec.ImageIndex;
            set  => _categoryRec.ImageIndex = value;
        }

        public DateTime ModifiedTime => _categoryRec.AutoModifiedTime;

        public bool Update()
        {
            // A ContactCategoryId of 0 marks a category that has not been stored yet, so it is
            // inserted; any other id is updated in place. The boolean comes from the record's
            // Insert or Update.
            if (ContactCategoryId == 0) 
                  return _categoryRec.Insert();
            else 
                return _categoryRec.Update();
        }
        /// <summary>
        /// Runs the record's Delete on the connection the caller passes in, not on _connection.
        /// </summary>
        public bool Delete(IConnection con)
        {
            return _categoryRec.Delete(con);
        }
    }
}
