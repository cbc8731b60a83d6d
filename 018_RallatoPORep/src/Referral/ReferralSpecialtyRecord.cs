/*
 * Maps referral specialties onto rows of a shared definitions table, limited to one definition
 * type by the constant column parameter. The stored Descript column packs a 12-character X12 code
 * field followed by the free-text description. X12Code and Description each slice or rebuild that
 * one string, so writing either part keeps the other. Inserts go through DefSaver, which fills the
 * id by reference, rather than through the base insert.
 */
namespace Rallato.PORep.Referral
{
    using Rallato.Common;
    using Rallato.PORep.Misc;
    using Rallato.Persist;
    using Rallato.Persist.Common;

    /// <summary>
    /// Referral specialty, stored in the definitions table
    /// </summary>
    [TableMapping("FullDef")]
    [ConstantColumnParameter("DefType", (byte)EDefTypes.ReferralSpeciality)]
    public class ReferralSpecialtyRecord : Persistent
    {
        /// <summary>
        /// Width of the leading code field. Description always starts at this index of the
        /// composite string.
        /// </summary>
        private const int DESCRIPTION_OFFSET = 12;
        private byte _referralId;
        private string _description;

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ReferralSpecialtyRecord()
        {
            // Three spaces is shorter than the code field, so on a new record X12Code returns "
            // " and Description returns an empty string rather than null.
            this._description = "   ";
        }

        /// <summary>
        /// Load the specialty with the given id
        /// </summary>
        /// <param name="referralId">ID to load</param>
        public ReferralSpecialtyRecord(byte referralId)
        {
            base.Load<ReferralSpecialtyRecord>((object)referralId);
        }

        /// <summary>
        /// The specialty id
        /// </summary>
        [ColumnMapping("DefId"), KeyColumn]
        public byte ReferralId
        {
            get
            {
                return this._referralId;
            }
            set
            {
                if (this._referralId != value)
                {
                    base.KeyValueChanged = true;
                    base.Dirty = true;
                    this._referralId = value;
                }
            }
        }

        /// <summary>
        /// X12 Code
        /// </summary>
        public string X12Code
        {
            get
            {
                if (this.DO_NOT_USE_CompositeDescription == null)
                {
                    return null;
                }
                // A composite shorter than the code field is treated as all code.
                if (this.DO_NOT_USE_CompositeDescription.Length < DESCRIPTION_OFFSET)
                {
                    return this.DO_NOT_USE_CompositeDescription;
                }
                return this.DO_NOT_USE_CompositeDescription.Substring(0, DESCRIPTION_OFFSET);
            }

            set
            {
                if (value == null)
                {
                    // A null code becomes 12 spaces so that Description can still be read from
                    // offset 12.
                    this.DO_NOT_USE_CompositeDescription = new string(' ', DESCRIPTION_OFFSET) + this.Description;
                    return;
                }
                // A code longer than 12 characters is cut to 12. A shorter one is padded: "AB"
                // becomes "AB" plus 10 spaces, followed by the description.
                if (value.Length >= DESCRIPTION_OFFSET)
                {
                    this.DO_NOT_USE_CompositeDescription = value.Substring(0, DESCRIPTION_OFFSET) + this.Description;
                    return;
                }
                this.DO_NOT_USE_CompositeDescription = value + new string(' ', DESCRIPTION_OFFSET - value.Length) + this.Description;
            }
        }

        /// <summary>
        /// Description of the specialty
        /// </summary>
        public string Description
        {
            get
            {
                if (this.DO_NOT_USE_CompositeDescription == null)
                {
                    return null;
                }
                if (this.DO_NOT_USE_CompositeDescription.Length < DESCRIPTION_OFFSET)
                {
                    return string.Empty;
                }
                return this.DO_NOT_USE_CompositeDescription.Substring(DESCRIPTION_OFFSET);
            }

            set
            {
                // On a null composite, X12Code is null, so 12 spaces are written first. That
                // setter itself rewrites the composite, which the last line then replaces.
                if (this.X12Code == null)
                {
                    this.X12Code = new string(' ', DESCRIPTION_OFFSET);
                }
                // X12Code returns a short composite whole, so it is padded to 12 characters before
                // the new description is appended.
                if (this.X12Code.Length < DESCRIPTION_OFFSET)
                {
                    this.X12Code = this.X12Code + new string(' ', DESCRIPTION_OFFSET - this.X12Code.Length);
                }
                this.DO_NOT_USE_CompositeDescription = this.X12Code + value;
            }
        }

        /// <summary>
        /// Stored column holding the X12 code followed by the description
        /// </summary>
        [ColumnMapping("Descript")]
        public string DO_NOT_USE_CompositeDescription
        {
            get
            {
                return this._description;
            }

            set
            {
                // Only a real change marks the record dirty. Both X12Code and Description funnel
                // through here.
                if (this._description != value)
                {
                    base.Dirty = true;
                    this._description = value;
                }
            }
        }

        /// <summary>
        /// Try adding the referral to the def store
        /// </summary>
        /// <param name="con">Con to be connected to</param>
        /// <returns>True if added successfully, false otherwise</returns>
        public override bool Insert(IConnection con = null)
        {
            // The id field is passed by reference, so after the call the record's key holds
            // whatever DefSaver wrote. This skips the ReferralId setter, so Dirty and
            // KeyValueChanged are not touched.
            return DefSaver.Insert(EDefTypes.ReferralSpeciality, this.DO_NOT_USE_CompositeDescription, ref this._referralId, con);
        }

        /// <summary>
        /// Load all of the ReferralSpecialtyRecords
        /// </summary>
        /// <returns>Entity Collection containing them all</returns>
        public static EntityCollection<ReferralSpecialtyRecord> LoadAll()
        {
            return EntityCollection<ReferralSpecialtyRecord>.LoadAll();
        }
    }
}
