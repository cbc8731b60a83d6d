using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rallato.Common.eDexEntities;
using Rallato.Common.Patient;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep.eDex;

namespace Rallato.POAssist.eDexEntities
{
    /// <summary>
    /// One eDex contact category (admin.edex_categories), as eDex lists, edits and shows it; its
    /// reserved type says which kind of record the category holds.
    /// </summary>
    public class ContactCategory : IRallatoContactCategory, IContactCategoryDisplayable
    {
        /// <summary>
        /// The categories that every practice has, by id: the id of a reserved category is its
        /// reserved type, and the patient categories' ids are the patient statuses they list.
        /// </summary>
        public enum WellknownCategories
        {
            ActivePatient = (int)ECategoryReservedType.ActivePatient,
            NonPatient = (int)ECategoryReservedType.NonPatientPatient,
            InactivePatient = (int)ECategoryReservedType.InactivePatient,
            ArchivedPatient = (int)ECategoryReservedType.ArchivedPatient,
            Employer = (int)ECategoryReservedType.Employers,
            Insurance = (int)ECategoryReservedType.InsuranceCarriers,
        }

        private readonly IRallatoContactCategory _rec;

        public ContactCategory()
            : this(new eDexCategoryRecord())
        {
        }

        public ContactCategory(IRallatoContactCategory orig)
        {
            _rec = orig ?? new eDexCategoryRecord();
        }

        public int ContactCategoryId
        {
            get => _rec.ContactCategoryId;
            set { if (_rec is eDexCategoryRecord r) r.ContactCategoryId = value; }
        }

        public DateTime ModifiedTime { get => _modifiedTime ?? _rec.ModifiedTime; set => _modifiedTime = value; }
        private DateTime? _modifiedTime;

        public string Description { get => _rec.Description; set => _rec.Description = value; }

        public int RGBColor { get => _rec.RGBColor; set => _rec.RGBColor = value; }

        public Color Color { get => Color.FromArgb(_rec.RGBColor); set => _rec.RGBColor = value.ToArgb(); }

        public ECategoryReservedType ReserveType { get => (ECategoryReservedType)_rec.ReserveType; set => _rec.ReserveType = (int)value; }

        int IRallatoContactCategory.ReserveType { get => _rec.ReserveType; set => _rec.ReserveType = value; }

        /// <summary>The reserved type as its stored number.</summary>
        public int ReserveID { get => _rec.ReserveType; set => _rec.ReserveType = value; }

        public bool IncludeInSearches { get => _rec.IncludeInSearches; set => _rec.IncludeInSearches = value; }

        public int ImageIndex { get => _rec.ImageIndex; set => _rec.ImageIndex = value; }

        /// <summary>Writes the category (a new row the first time).</summary>
        public bool Update() => ContactCategoryId == 0 && _rec is Persistent p ? p.Insert() : _rec.Update();

        public bool Delete(IConnection con) => _rec.Delete(con);

        public bool UpdateRecord() => Update();

        public bool DeleteRecord() => ((Persistent)_rec).Delete();

        /// <summary>The contacts entered by hand in this category.</summary>
        public int GetManualContactCount() => eDexContact.LoadAllByCategoryID(ContactCategoryId).Count;

        public override string ToString() => Description;

        /// <summary>Every category of the practice.</summary>
        public static List<IRallatoContactCategory> LoadAll()
        {
            return EntityCollection<eDexCategoryRecord>.LoadAll().Select(c => (IRallatoContactCategory)new ContactCategory(c)).ToList();
        }

        /// <summary>The category that lists patients of that status.</summary>
        public static WellknownCategories PatientStatusToCategory(EPatientStatus status)
        {
            switch (status)
            {
                case EPatientStatus.NonPatient: return WellknownCategories.NonPatient;
                case EPatientStatus.Inactive: return WellknownCategories.InactivePatient;
                case EPatientStatus.Archived: return WellknownCategories.ArchivedPatient;
                default: return WellknownCategories.ActivePatient;
            }
        }

        /// <summary>The id of the practice's category reserved for that type; 0 when it has none.</summary>
        public static int GeCategoryIDFromReserveType(ECategoryReservedType type)
        {
            eDexCategoryRecord category = EntityCollection<eDexCategoryRecord>.LoadAll().FirstOrDefault(c => c.ReserveType == (int)type);
            return category == null ? 0 : category.ContactCategoryId;
        }
    }
}
