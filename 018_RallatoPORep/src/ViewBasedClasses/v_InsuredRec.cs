/*
 * Maps rows of the v_insured view onto a Persistent entity linking an insured party to a plan,
 * with an id number, type code, family benefit amount and family deductible totals met. Properties
 * follow the same pattern as the other view classes: each setter writes only on a real change and
 * then sets Dirty, and the key setter also sets KeyValueChanged. Instances come from the
 * parameterless constructor or from the id constructor, which calls Load.
 */
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
    [TableMapping("v_insured"), IgnoreAutoTimestamp]
    public class v_InsuredRec : Persistent
    {
        #region Class level variables
        private int _insured_id;
        private int _ins_plan_id;
        private int _ins_party_id;
        private decimal _family_benifits;
        private string _id_num;
        private byte _ins_type;
        private decimal _family_std_ded_met;
        private decimal _family_prv_ded_met;
        private decimal _family_oth_ded_met;
        #endregion

        #region Constructors
        public v_InsuredRec()
        {
        }

        /// <summary>
        /// Loads by Insured_id through the inherited Load; the argument is the insured key, not the
        /// plan id.
        /// </summary>
        public v_InsuredRec(int insured_id)
        {
            Load<v_InsuredRec>(insured_id);
        }
        #endregion

        #region Properties

        /// <summary>
        /// The key is marked KeyColumn rather than AutoNumber, unlike v_InsurancePlan and v_Lab.
        /// </summary>
        [ColumnMapping("Insured_id"), KeyColumn]
        public int Insured_id
        {
            get { return _insured_id; }
            set
            {
                if (_insured_id != value)
                {
                    // Changing the key sets both KeyValueChanged and Dirty; assigning the same id
                    // sets neither.
                    KeyValueChanged = true;
                    Dirty = true;
                    _insured_id = value;
                }
            }
        }

        /// <summary>
        /// A plain int here: this class does not load a v_InsurancePlan from it.
        /// </summary>
        [ColumnMapping("Ins_plan_id")]
        public int Ins_plan_id
        {
            get { return _ins_plan_id; }
            set
            {
                if (_ins_plan_id != value)
                {
                    Dirty = true;
                    _ins_plan_id = value;
                }
            }
        }

        [ColumnMapping("Ins_party_id")]
        public int Ins_party_id
        {
            get { return _ins_party_id; }
            set
            {
                if (_ins_party_id != value)
                {
                    Dirty = true;
                    _ins_party_id = value;
                }
            }
        }

        [ColumnMapping("Family_benifits")]
        public decimal Family_benifits
        {
            get { return _family_benifits; }
            set
            {
                if (_family_benifits != value)
                {
                    Dirty = true;
                    _family_benifits = value;
                }
            }
        }

        [ColumnMapping("Id_num")]
        public string Id_num
        {
            get { return _id_num; }
            set
            {
                if (_id_num != value)
                {
                    Dirty = true;
                    _id_num = value;
                }
            }
        }

        [ColumnMapping("Ins_type")]
        public byte Ins_type
        {
            get { return _ins_type; }
            set
            {
                if (_ins_type != value)
                {
                    Dirty = true;
                    _ins_type = value;
                }
            }
        }

        /// <summary>
        /// The three Family_*_ded_met columns pair by name with the std, prv and other deductible
        /// kinds on v_InsurancePlan; as with any decimal here, assigning 50m over a stored 50.00m
        /// compares equal, so nothing changes and the old scale is kept.
        /// </summary>
        [ColumnMapping("Family_std_ded_met")]
        public decimal Family_std_ded_met
        {
            get { return _family_std_ded_met; }
            set
            {
                if (_family_std_ded_met != value)
                {
                    Dirty = true;
                    _family_std_ded_met = value;
                }
            }
        }

        [ColumnMapping("Family_prv_ded_met")]
        public decimal Family_prv_ded_met
        {
            get { return _family_prv_ded_met; }
            set
            {
                if (_family_prv_ded_met != value)
                {
                    Dirty = true;
                    _family_prv_ded_met = value;
                }
            }
        }

        [ColumnMapping("Family_oth_ded_met")]
        public decimal Family_oth_ded_met
        {
            get { return _family_oth_ded_met; }
            set
            {
                if (_family_oth_ded_met != value)
                {
                    Dirty = true;
                    _family_oth_ded_met = value;
                }
            }
        }
        #endregion
    }
}
