/*
 * Maps rows of the v_insurance_plans view onto a Persistent entity describing one insurance plan:
 * identity and contact fields, coverage limits, deductible amounts and claim-printing options.
 * Each property pairs a private field with a ColumnMapping attribute, and every setter writes only
 * when the new value differs, setting the inherited Dirty flag at that point. Objects are filled
 * either by the id constructor, which calls Load, or in bulk through
 * GetEmployerLinkedInsurancePlans, which runs the named filter declared on the class. Coverage
 * table rows are fetched lazily on the first read of CoverageTableData, using Insurance_table_id.
 */
using System;
using System.Collections.Generic;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
    /// <summary>
    /// Every ColumnMapping below names a column of v_insurance_plans, so a renamed view column has
    /// to be renamed in its attribute string as well as in the view.
    /// </summary>
    [TableMapping("v_insurance_plans"), IgnoreAutoTimestamp]
    [DefineFilter(v_InsurancePlan.GET_LINKED_EMPLOYER_PLANS, "Employer_id = ?", "@Employer_id")]
    public class v_InsurancePlan : Persistent
    {
        /// <summary>
        /// Shared key tying the DefineFilter attribute above to the LoadByFilter call in
        /// GetEmployerLinkedInsurancePlans; both use this constant, so editing it keeps them
        /// matched, while a literal typed elsewhere would not follow.
        /// </summary>
        internal const string GET_LINKED_EMPLOYER_PLANS = "GetLinkedEmployerPlans";
        /// <summary>
        /// Plan key, written through Ins_id, the only setter in this class that also sets
        /// KeyValueChanged.
        /// </summary>
        private int _ins_id;
        private string _ins_co_name;   // Insurance Company name
        private string _group_name;    // Name of group
        private string _group_number;  // Group number
        private string _union_number;  // union number 
        private string _address_line1;
        private string _address_line2;
        private string _city;
        private string _state;
        private string _zipcode;
        private string _phone;
        private string _phone_ext;
        private string _contact;
        /// <summary>
        /// The setter accepts any byte from 0 to 255 without checking that it names a month.
        /// </summary>
        private byte _renew_month;
        /// <summary>
        /// Stays at DateTime.MinValue on a new instance until loaded or assigned.
        /// </summary>
        private DateTime _last_update;
        private decimal _max_cov_person;            // Max coverage for person
        private decimal _max_cov_fam;               // Max coverage for family
        private short _time_limit;    // Days from service delivery along insurance coverage, 0 means unlimited
        private byte _source_of_payment; // Insurance payment according to this source ( 1-payer 2-patient 3-written-off 4-NOT FOR BILLING
        private byte _ins_flag;// _ins_flag: 0=Employee coverage 1=Family coverage
        private decimal _std_ded_perperson;        // The patient’s contribution to the total bill
        private decimal _prv_ded_perperson;        // “
        private decimal _other_ded_perperson;        // “
        private decimal _std_ded_perperson_lt;     // Yearly patient’s contribution for this insurance
        private decimal _prv_ded_perperson_lt;     // “
        private decimal _other_ded_perperson_lt;     // “
        private decimal _std_ded_perfam;           // Yearly patient’s contribution for this insurance
        private decimal _prv_ded_perfam;           // “
        private decimal _other_ded_perfam;           // “
        private bool _do_not_bill_ins_flag;
        private byte _diag_print_flag;   // How to print diag codes on the insurance claims print.
        private byte _do_not_include_group;   // Do not include group & local number on the insurance claims.
        private string _national_plan_id;
        /// <summary>
        /// Backing field for Insurance_table_id; its value at the first read of CoverageTableData
        /// decides which coverage rows get cached.
        /// </summary>
        private int _insurnace_table_id;
        private int _employer_id;
        private string _payor_id;
        private byte _insurance_plan_type;

        /// <summary>
        /// Leaves every field at its default (0, null, false, DateTime.MinValue); this constructor
        /// itself sets no flags, for objects filled by a collection load or by the caller.
        /// </summary>
        public v_InsurancePlan()
        {
        }

        /// <summary>
        /// Fills this instance by key through the inherited Load, passing the plan id; what happens
        /// when no row matches is up to Load.
        /// </summary>
        public v_InsurancePlan(int ins_id)
        {
            Load<v_InsurancePlan>(ins_id);
        }

        /// <summary>
        /// Marked AutoNumber here, while v_InsuredRec marks its key KeyColumn instead.
        /// </summary>
        [ColumnMapping("Ins_id"), AutoNumber]
        public int Ins_id
        {
            get { return _ins_id; }
            set
            {
                // Assigning the same id does nothing; a different id sets both KeyValueChanged and
                // Dirty before the field is overwritten.
                if (_ins_id != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _ins_id = value;
                }
            }
        }

        [ColumnMapping("Ins_co_name")]
        public string Ins_co_name
        {
            get { return _ins_co_name; }
            set
            {
                // String != compares contents, so reassigning an equal string leaves Dirty
                // untouched, while going from null to an empty string counts as a change and sets
                // it.
                if (_ins_co_name != value)
                {
                    Dirty = true;
                    _ins_co_name = value;
                }
            }
        }

        [ColumnMapping("Group_name")]
        public string Group_name
        {
            get { return _group_name; }
            set
            {
                if (_group_name != value)
                {
                    Dirty = true;
                    _group_name = value;
                }
            }
        }

        [ColumnMapping("Group_number")]
        public string Group_number
        {
            get { return _group_number; }
            set
            {
                if (_group_number != value)
                {
                    Dirty = true;
                    _group_number = value;
                }
            }
        }

        /// <summary>
        /// The property name Local_number differs from both its column Union_number and its backing
        /// field _union_number; anything binding by column name must use Union_number.
        /// </summary>
        [ColumnMapping("Union_number")]
        public string Local_number
        {
            get { return _union_number; }
            set
            {
                if (_union_number != value)
                {
                    Dirty = true;
                    _union_number = value;
                }
            }
        }

        [ColumnMapping("Address_line1")]
        public string Address_line1
        {
            get { return _address_line1; }
            set
            {
                if (_address_line1 != value)
                {
                    Dirty = true;
                    _address_line1 = value;
                }
            }
        }

        [ColumnMapping("Address_line2")]
        public string Address_line2
        {
            get { return _address_line2; }
            set
            {
                if (_address_line2 != value)
                {
                    Dirty = true;
                    _address_line2 = value;
                }
            }
        }

        [ColumnMapping("City")]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    Dirty = true;
                    _city = value;
                }
            }
        }

        [ColumnMapping("State")]
        public string State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    Dirty = true;
                    _state = value;
                }
            }
        }

        [ColumnMapping("Zipcode")]
        public string Zipcode
        {
            get { return _zipcode; }
            set
            {
                if (_zipcode != value)
                {
                    Dirty = true;
                    _zipcode = value;
                }
            }
        }

        [ColumnMapping("Phone")]
        public string Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    Dirty = true;
                    _phone = value;
                }
            }
        }

        [ColumnMapping("Phone_ext")]
        public string Phone_ext
        {
            get { return _phone_ext; }
            set
            {
                if (_phone_ext != value)
                {
                    Dirty = true;
                    _phone_ext = value;
                }
            }
        }

        [ColumnMapping("Contact")]
        public string Contact
        {
            get { return _contact; }
            set
            {
                if (_contact != value)
                {
                    Dirty = true;
                    _contact = value;
                }
            }
        }

        [ColumnMapping("Renew_month")]
        public byte Renew_month
        {
            get { return _renew_month; }
            set
            {
                if (_renew_month != value)
                {
                    Dirty = true;
                    _renew_month = value;
                }
            }
        }

        [ColumnMapping("Last_update")]
        public DateTime Last_update
        {
            get { return _last_update; }
            set
            {
                // DateTime equality compares ticks only, so assigning the same instant with a
                // different Kind counts as unchanged and the stored Kind is kept.
                if (_last_update != value)
                {
                    Dirty = true;
                    _last_update = value;
                }
            }
        }

        [ColumnMapping("Max_cov_person")]
        public decimal Max_cov_person
        {
            get { return _max_cov_person; }
            set
            {
                // Decimal equality ignores scale: if the field holds 100.00m and 100m is assigned,
                // the two compare equal, Dirty is not set and 100.00m stays stored.
                if (_max_cov_person != value)
                {
                    Dirty = true;
                    _max_cov_person = value;
                }
            }
        }

        [ColumnMapping("Max_cov_fam")]
        public decimal Max_cov_fam
        {
            get { return _max_cov_fam; }
            set
            {
                if (_max_cov_fam != value)
                {
                    Dirty = true;
                    _max_cov_fam = value;
                }
            }
        }

        [ColumnMapping("Time_limit")]
        public short Time_limit
        {
            get { return _time_limit; }
            set
            {
                // Negative values are accepted by this setter.
                if (_time_limit != value)
                {
                    Dirty = true;
                    _time_limit = value;
                }
            }
        }

        [ColumnMapping("Source_of_payment")]
        public byte Source_of_payment
        {
            get { return _source_of_payment; }
            set
            {
                // The setter stores any byte, not only the codes listed on the field.
                if (_source_of_payment != value)
                {
                    Dirty = true;
                    _source_of_payment = value;
                }
            }
        }

        [ColumnMapping("Ins_flag")]
        public byte Ins_flag
        {
            get { return _ins_flag; }
            set
            {
                if (_ins_flag != value)
                {
                    Dirty = true;
                    _ins_flag = value;
                }
            }
        }

        #region Properties For Patients On This Insurance


        /// <summary>
        /// Three deductible kinds (std, prv, other) each appear per person, per person with the _lt
        /// suffix, and per family, giving the nine columns in this region; every setter keeps the
        /// same compare-then-mark pattern.
        /// </summary>
        [ColumnMapping("Std_ded_perperson")]
        public decimal Std_ded_perperson
        {
            get { return _std_ded_perperson; }
            set
            {
                if (_std_ded_perperson != value)
                {
                    Dirty = true;
                    _std_ded_perperson = value;
                }
            }
        }

        [ColumnMapping("Prv_ded_perperson")]
        public decimal Prv_ded_perperson
        {
            get { return _prv_ded_perperson; }
            set
            {
                if (_prv_ded_perperson != value)
                {
                    Dirty = true;
                    _prv_ded_perperson = value;
                }
            }
        }

        [ColumnMapping("Other_ded_perperson")]
        public decimal Other_ded_perperson
        {
            get { return _other_ded_perperson; }
            set
            {
                if (_other_ded_perperson != value)
                {
                    Dirty = true;
                    _other_ded_perperson = value;
                }
            }
        }

        [ColumnMapping("Std_ded_perperson_lt")]
        public decimal Std_ded_perperson_lt
        {
            get { return _std_ded_perperson_lt; }
            set
            {
                if (_std_ded_perperson_lt != value)
                {
                    Dirty = true;
                    _std_ded_perperson_lt = value;
                }
            }
        }

        [ColumnMapping("Prv_ded_perperson_lt")]
        public decimal Prv_ded_perperson_lt
        {
            get { return _prv_ded_perperson_lt; }
            set
            {
                if (_prv_ded_perperson_lt != value)
                {
                    Dirty = true;
                    _prv_ded_perperson_lt = value;
                }
            }
        }

        [ColumnMapping("Other_ded_perperson_lt")]
        public decimal Other_ded_perperson_lt
        {
            get { return _other_ded_perperson_lt; }
            set
            {
                if (_other_ded_perperson_lt != value)
                {
                    Dirty = true;
                    _other_ded_perperson_lt = value;
                }
            }
        }

        [ColumnMapping("Std_ded_perfam")]
        public decimal Std_ded_perfam
        {
            get { return _std_ded_perfam; }
            set
            {
                if (_std_ded_perfam != value)
                {
                    Dirty = true;
                    _std_ded_perfam = value;
                }
            }
        }

        [ColumnMapping("Prv_ded_perfam")]
        public decimal Prv_ded_perfam
        {
            get { return _prv_ded_perfam; }
            set
            {
                if (_prv_ded_perfam != value)
                {
                    Dirty = true;
                    _prv_ded_perfam = value;
                }
            }
        }

        [ColumnMapping("Other_ded_perfam")]
        public decimal Other_ded_perfam
        {
            get { return _other_ded_perfam; }
            set
            {
                if (_other_ded_perfam != value)
                {
                    Dirty = true;
                    _other_ded_perfam = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Bool equality means Dirty is set only when the flag actually flips.
        /// </summary>
        [ColumnMapping("Do_not_bill_ins_flag")]
        public bool Do_not_bill_ins_flag
        {
            get { return _do_not_bill_ins_flag; }
            set
            {
                if (_do_not_bill_ins_flag != value)
                {
                    Dirty = true;
                    _do_not_bill_ins_flag = value;
                }
            }
        }

        [ColumnMapping("Diag_print_flag")]
        public byte Diag_print_flag
        {
            get { return _diag_print_flag; }
            set
            {
                if (_diag_print_flag != value)
                {
                    Dirty = true;
                    _diag_print_flag = value;
                }
            }
        }

        [ColumnMapping("Do_not_include_group")]
        public byte Do_not_include_group
        {
            get { return _do_not_include_group; }
            set
            {
                if (_do_not_include_group != value)
                {
                    Dirty = true;
                    _do_not_include_group = value;
                }
            }
        }

        [ColumnMapping("National_plan_id")]
        public string National_plan_id
        {
            get { return _national_plan_id; }
            set
            {
                if (_national_plan_id != value)
                {
                    Dirty = true;
                    _national_plan_id = value;
                }
            }
        }

        /// <summary>
        /// PK in insurance_tables
        /// </summary>
        [ColumnMapping("Insurance_table_id")]
        public int Insurance_table_id
        {
            get { return _insurnace_table_id; }
            set
            {
                if (_insurnace_table_id != value)
                {
                    Dirty = true;
                    _insurnace_table_id = value;
                }
            }
        }

        /// <summary>
        /// This is the column tested by the GET_LINKED_EMPLOYER_PLANS filter, so plans returned by
        /// GetEmployerLinkedInsurancePlans carry the requested employer id here.
        /// </summary>
        [ColumnMapping("Employer_id")]
        public int Employer_id
        {
            get { return _employer_id; }
            set
            {
                if (_employer_id != value)
                {
                    Dirty = true;
                    _employer_id = value;
                }
            }
        }

        /// <summary>
        /// This column name and the one for Insurance_plan_type are lowercase, unlike the
        /// capitalized names above; the attribute string, not the property name, is what names the
        /// column.
        /// </summary>
        [ColumnMapping("payor_id")]
        public string Payor_id
        {
            get { return _payor_id; }
            set
            {
                if (_payor_id != value)
                {
                    Dirty = true;
                    _payor_id = value;
                }
            }
        }

        [ColumnMapping("insurance_plan_type")]
        public byte Insurance_plan_type
        {
            get { return _insurance_plan_type; }
            set
            {
                if (_insurance_plan_type != value)
                {
                    Dirty = true;
                    _insurance_plan_type = value;
                }
            }
        }

        /// <summary>
        /// Read-only and not mapped to a column: the list comes from
        /// v_CoverageTableRec.GetCoverageDataByTableID rather than from this view's row.
        /// </summary>
        public List<v_CoverageTableRec> CoverageTableData
        {
            get
            {
                // The first read fetches by the current Insurance_table_id and keeps the list, so
                // later reads return that same list even if Insurance_table_id has changed since;
                // a null result is not kept, and the fetch runs again on the next read.
                if (_covTableData == null)
                {
                    _covTableData = v_CoverageTableRec.GetCoverageDataByTableID(Insurance_table_id);
                }
                return _covTableData;
            }
        }

        /// <summary>
        /// Cache behind CoverageTableData; it has no ColumnMapping and stays null until the first
        /// read.
        /// </summary>
        private List<v_CoverageTableRec> _covTableData;

        /// <summary>
        /// Returns the plan rows whose Employer_id equals employer_id, loaded over the caller's
        /// connection through the named filter; this method neither opens nor disposes con.
        /// </summary>
        public static EntityCollection<v_InsurancePlan> GetEmployerLinkedInsurancePlans(
            int employer_id, Connection con)
        {
            return EntityCollection<v_InsurancePlan>.LoadByFilter(con,
                GET_LINKED_EMPLOYER_PLANS, employer_id);
        }
    }
}
