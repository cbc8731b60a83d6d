/*
 * Holds one row of the v_claims view as a Persistent object whose properties combine patient,
 * address and claim columns, each tied to a backing field by a ColumnMapping attribute. Each
 * setter stores its value and sets the inherited Dirty flag only when the new value differs from
 * the one already held, so re-assigning an unchanged value leaves Dirty as it was. An instance is
 * filled in one of two ways. The id constructor and DORVEFEN_ClaimsByID both call the inherited
 * Load with a value for the Claim_claimid key column. DORVEFEN_ClaimByGuid runs an ad hoc select
 * on a Connection the caller supplies and filters on the guid column.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
    /// <summary>
    /// Maps the class to v_claims. One instance carries patient, address and claim columns side by
    /// side, so a caller reading a claim gets the patient name and address from the same object
    /// without a second lookup.
    /// </summary>
    [TableMapping("v_claims")]
    [IgnoreAutoTimestamp()]
    public class v_Claim : Persistent
    {
        /// <summary>
        /// Backing fields for the patient columns. On an instance built with the parameterless
        /// constructor and not yet loaded, they hold the C# defaults: 0 for the Int32 and Byte
        /// fields, null for the strings, and DateTime.MinValue for the birth date.
        /// </summary>
        private Int32 _patient_patid;
        private String _patient_lastname;
        private String _patient_firstname;
        private String _patient_mi;
        private String _patient_ssn;
        /// <summary>
        /// Gender, status, family position and the two insurance relations are Byte fields. Any
        /// value from 0 to 255 can be stored, and no setter in this class checks the range.
        /// </summary>
        private Byte _patient_gender;
        private Byte _patient_status;
        private Byte _patient_fampos;
        private Int32 _patient_addrid;
        private DateTime _patient_birthdate;
        private Byte _patient_priminsrel;
        private Byte _patient_secinsrel;
        private Int32 _patient_priminsuredid;
        /// <summary>
        /// Address_addrid is a separate field from Patient_addrid, and each has its own setter.
        /// Changing one leaves the other untouched, and nothing in this class keeps the two equal.
        /// </summary>
        private Int32 _address_addrid;
        private String _address_street1;
        private String _address_street2;
        private String _address_city;
        private String _address_state;
        private String _address_zipcode;
        private String _address_phone;
        /// <summary>
        /// Claim columns. Claim_patid is likewise independent of Patient_patid, so a caller that
        /// edits one of them has to edit the other as well if both must agree.
        /// </summary>
        private Int32 _claim_claimid;
        private Int32 _claim_insiid;
        private Int32 _claim_patid;
        private Int32 _claim_inspartyid;
        private Int32 _claim_empid;
        private Int32 _claim_claiminfid;
        private String _claim_provid;
        /// <summary>
        /// Claim_dateofclaim and Claim_date are two distinct DateTime fields with separate column
        /// mappings. Setting one never changes the other, and both default to DateTime.MinValue
        /// until loaded.
        /// </summary>
        private DateTime _claim_dateofclaim;
        private String _claim_idnum;
        private Int32 _claim_secinspartyid;
        private Int32 _claim_secinsid;
        private Int32 _claim_secinsuredid;
        private Int32 _claim_secempid;
        /// <summary>
        /// This flag is a Byte, not a Boolean, so values other than 0 and 1 can be stored
        /// unchanged.
        /// </summary>
        private Byte _claim_secsignonfileflg;
        private String _claim_secidnum;
        private String _claim_renderprovid;
        private String _claim_payrscid;
        /// <summary>
        /// The guid is kept as plain text with no format check. The setter compares it by string
        /// content, like every other String property here.
        /// </summary>
        private String _claim_guid;
        private DateTime _claim_date;

        /// <summary>
        /// Leaves every field at its default. DORVEFEN_ClaimsByID starts from this constructor and
        /// then loads into the new instance.
        /// </summary>
        public v_Claim() { }

        public v_Claim(int claim_id)
        {
            // Passes claim_id to the inherited Load as the key value. This constructor does not
            // itself check whether a row was found.
            Load<v_Claim>(claim_id);
        }

        [ColumnMapping("Patient_patid")]
        public Int32 Patient_patid
        {
            get
            {
                return _patient_patid;
            }
            set
            {
                // The inequality guard keeps Dirty from being set by no-op assignments. For
                // example, if Patient_patid already holds 42, assigning 42 skips both lines below.
                // Without the guard, every re-assignment of an unchanged value would mark the
                // object dirty.
                if (_patient_patid != value)
                {
                    Dirty = true;
                    _patient_patid = value;
                }
            }
        }

        [ColumnMapping("Patient_lastname")]
        public String Patient_lastname
        {
            get
            {
                return _patient_lastname;
            }
            set
            {
                // For strings, C# != compares content, not reference. Assigning an equal string
                // held in a different instance therefore does not set Dirty. Changing null to an
                // empty string does set it, because the two are unequal.
                if (_patient_lastname != value)
                {
                    Dirty = true;
                    _patient_lastname = value;
                }
            }
        }

        [ColumnMapping("Patient_firstname")]
        public String Patient_firstname
        {
            get
            {
                return _patient_firstname;
            }
            set
            {
                if (_patient_firstname != value)
                {
                    Dirty = true;
                    _patient_firstname = value;
                }
            }
        }

        [ColumnMapping("Patient_mi")]
        public String Patient_mi
        {
            get
            {
                return _patient_mi;
            }
            set
            {
                if (_patient_mi != value)
                {
                    Dirty = true;
                    _patient_mi = value;
                }
            }
        }

        [ColumnMapping("Patient_ssn")]
        public String Patient_ssn
        {
            get
            {
                return _patient_ssn;
            }
            set
            {
                if (_patient_ssn != value)
                {
                    Dirty = true;
                    _patient_ssn = value;
                }
            }
        }

        [ColumnMapping("Patient_gender")]
        public Byte Patient_gender
        {
            get
            {
                return _patient_gender;
            }
            set
            {
                // Byte comparison is numeric, so setting Patient_gender from 1 to 1 is a no-op,
                // while 1 to 2 sets Dirty and stores 2.
                if (_patient_gender != value)
                {
                    Dirty = true;
                    _patient_gender = value;
                }
            }
        }

        [ColumnMapping("Patient_status")]
        public Byte Patient_status
        {
            get
            {
                return _patient_status;
            }
            set
            {
                if (_patient_status != value)
                {
                    Dirty = true;
                    _patient_status = value;
                }
            }
        }

        [ColumnMapping("Patient_fampos")]
        public Byte Patient_fampos
        {
            get
            {
                return _patient_fampos;
            }
            set
            {
                if (_patient_fampos != value)
                {
                    Dirty = true;
                    _patient_fampos = value;
                }
            }
        }

        [ColumnMapping("Patient_addrid")]
        public Int32 Patient_addrid
        {
            get
            {
                return _patient_addrid;
            }
            set
            {
                if (_patient_addrid != value)
                {
                    Dirty = true;
                    _patient_addrid = value;
                }
            }
        }

        [ColumnMapping("Patient_birthdate")]
        public DateTime Patient_birthdate
        {
            get
            {
                return _patient_birthdate;
            }
            set
            {
                // DateTime inequality compares tick counts only. A value that differs from the
                // stored one just in Kind, such as Utc instead of Local with the same ticks,
                // counts as unchanged: it is not stored, and the field keeps its old Kind.
                if (_patient_birthdate != value)
                {
                    Dirty = true;
                    _patient_birthdate = value;
                }
            }
        }

        [ColumnMapping("Patient_priminsrel")]
        public Byte Patient_priminsrel
        {
            get
            {
                return _patient_priminsrel;
            }
            set
            {
                if (_patient_priminsrel != value)
                {
                    Dirty = true;
                    _patient_priminsrel = value;
                }
            }
        }

        [ColumnMapping("Patient_secinsrel")]
        public Byte Patient_secinsrel
        {
            get
            {
                return _patient_secinsrel;
            }
            set
            {
                if (_patient_secinsrel != value)
                {
                    Dirty = true;
                    _patient_secinsrel = value;
                }
            }
        }

        [ColumnMapping("Patient_priminsuredid")]
        public Int32 Patient_priminsuredid
        {
            get
            {
                return _patient_priminsuredid;
            }
            set
            {
                if (_patient_priminsuredid != value)
                {
                    Dirty = true;
                    _patient_priminsuredid = value;
                }
            }
        }

        [ColumnMapping("Address_addrid")]
        public Int32 Address_addrid
        {
            get
            {
                return _address_addrid;
            }
            set
            {
                if (_address_addrid != value)
                {
                    Dirty = true;
                    _address_addrid = value;
                }
            }
        }

        [ColumnMapping("Address_street1")]
        public String Address_street1
        {
            get
            {
                return _address_street1;
            }
            set
            {
                if (_address_street1 != value)
                {
                    Dirty = true;
                    _address_street1 = value;
                }
            }
        }

        [ColumnMapping("Address_street2")]
        public String Address_street2
        {
            get
            {
                return _address_street2;
            }
            set
            {
                if (_address_street2 != value)
                {
                    Dirty = true;
                    _address_street2 = value;
                }
            }
        }

        [ColumnMapping("Address_city")]
        public String Address_city
        {
            get
            {
                return _address_city;
            }
            set
            {
                if (_address_city != value)
                {
                    Dirty = true;
                    _address_city = value;
                }
            }
        }

        [ColumnMapping("Address_state")]
        public String Address_state
        {
            get
            {
                return _address_state;
            }
            set
            {
                if (_address_state != value)
                {
                    Dirty = true;
                    _address_state = value;
                }
            }
        }

        [ColumnMapping("Address_zipcode")]
        public String Address_zipcode
        {
            get
            {
                return _address_zipcode;
            }
            set
            {
                if (_address_zipcode != value)
                {
                    Dirty = true;
                    _address_zipcode = value;
                }
            }
        }

        [ColumnMapping("Address_phone")]
        public String Address_phone
        {
            get
            {
                return _address_phone;
            }
            set
            {
                if (_address_phone != value)
                {
                    Dirty = true;
                    _address_phone = value;
                }
            }
        }

        /// <summary>
        /// Key column for Load. Both the id constructor and DORVEFEN_ClaimsByID pass their argument
        /// against this column.
        /// </summary>
        [ColumnMapping("Claim_claimid"), KeyColumn()]
        public Int32 Claim_claimid
        {
            get
            {
                return _claim_claimid;
            }
            set
            {
                // The key column goes through the same change check as every other property, so
                // assigning a new claim id marks the object dirty like any ordinary column edit.
                if (_claim_claimid != value)
                {
                    Dirty = true;
                    _claim_claimid = value;
                }
            }
        }

        [ColumnMapping("Claim_insiid")]
        public Int32 Claim_insiid
        {
            get
            {
                return _claim_insiid;
            }
            set
            {
                if (_claim_insiid != value)
                {
                    Dirty = true;
                    _claim_insiid = value;
                }
            }
        }

        [ColumnMapping("Claim_patid")]
        public Int32 Claim_patid
        {
            get
            {
                return _claim_patid;
            }
            set
            {
                if (_claim_patid != value)
                {
                    Dirty = true;
                    _claim_patid = value;
                }
            }
        }

        [ColumnMapping("Claim_inspartyid")]
        public Int32 Claim_inspartyid
        {
            get
            {
                return _claim_inspartyid;
            }
            set
            {
                if (_claim_inspartyid != value)
                {
                    Dirty = true;
                    _claim_inspartyid = value;
                }
            }
        }

        [ColumnMapping("Claim_empid")]
        public Int32 Claim_empid
        {
            get
            {
                return _claim_empid;
            }
            set
            {
                if (_claim_empid != value)
                {
                    Dirty = true;
                    _claim_empid = value;
                }
            }
        }

        [ColumnMapping("Claim_claiminfid")]
        public Int32 Claim_claiminfid
        {
            get
            {
                return _claim_claiminfid;
            }
            set
            {
                if (_claim_claiminfid != value)
                {
                    Dirty = true;
                    _claim_claiminfid = value;
                }
            }
        }

        [ColumnMapping("Claim_provid")]
        public String Claim_provid
        {
            get
            {
                return _claim_provid;
            }
            set
            {
                if (_claim_provid != value)
                {
                    Dirty = true;
                    _claim_provid = value;
                }
            }
        }

        [ColumnMapping("Claim_dateofclaim")]
        public DateTime Claim_dateofclaim
        {
            get
            {
                return _claim_dateofclaim;
            }
            set
            {
                // Same DateTime rule as the birth date: only a change in ticks is stored and marks
                // the object dirty.
                if (_claim_dateofclaim != value)
                {
                    Dirty = true;
                    _claim_dateofclaim = value;
                }
            }
        }

        [ColumnMapping("Claim_idnum")]
        public String Claim_idnum
        {
            get
            {
                return _claim_idnum;
            }
            set
            {
                if (_claim_idnum != value)
                {
                    Dirty = true;
                    _claim_idnum = value;
                }
            }
        }

        [ColumnMapping("Claim_secinspartyid")]
        public Int32 Claim_secinspartyid
        {
            get
            {
                return _claim_secinspartyid;
            }
            set
            {
                if (_claim_secinspartyid != value)
                {
                    Dirty = true;
                    _claim_secinspartyid = value;
                }
            }
        }

        [ColumnMapping("Claim_secinsid")]
        public Int32 Claim_secinsid
        {
            get
            {
                return _claim_secinsid;
            }
            set
            {
                if (_claim_secinsid != value)
                {
                    Dirty = true;
                    _claim_secinsid = value;
                }
            }
        }

        [ColumnMapping("Claim_secinsuredid")]
        public Int32 Claim_secinsuredid
        {
            get
            {
                return _claim_secinsuredid;
            }
            set
            {
                if (_claim_secinsuredid != value)
                {
                    Dirty = true;
                    _claim_secinsuredid = value;
                }
            }
        }

        [ColumnMapping("Claim_secempid")]
        public Int32 Claim_secempid
        {
            get
            {
                return _claim_secempid;
            }
            set
            {
                if (_claim_secempid != value)
                {
                    Dirty = true;
                    _claim_secempid = value;
                }
            }
        }

        [ColumnMapping("Claim_secsignonfileflg")]
        public Byte Claim_secsignonfileflg
        {
            get
            {
                return _claim_secsignonfileflg;
            }
            set
            {
                // A change from 0 to 1 sets Dirty. Assigning the same flag value again leaves it
                // alone.
                if (_claim_secsignonfileflg != value)
                {
                    Dirty = true;
                    _claim_secsignonfileflg = value;
                }
            }
        }

        [ColumnMapping("Claim_secidnum")]
        public String Claim_secidnum
        {
            get
            {
                return _claim_secidnum;
            }
            set
            {
                if (_claim_secidnum != value)
                {
                    Dirty = true;
                    _claim_secidnum = value;
                }
            }
        }

        [ColumnMapping("Claim_renderprovid")]
        public String Claim_renderprovid
        {
            get
            {
                return _claim_renderprovid;
            }
            set
            {
                if (_claim_renderprovid != value)
                {
                    Dirty = true;
                    _claim_renderprovid = value;
                }
            }
        }

        [ColumnMapping("Claim_payrscid")]
        public String Claim_payrscid
        {
            get
            {
                return _claim_payrscid;
            }
            set
            {
                if (_claim_payrscid != value)
                {
                    Dirty = true;
                    _claim_payrscid = value;
                }
            }
        }

        /// <summary>
        /// Alternate lookup value used by DORVEFEN_ClaimByGuid. It is not the key column, so Load
        /// cannot find a claim by it.
        /// </summary>
        [ColumnMapping("Claim_guid")]
        public String Claim_guid
        {
            get
            {
                return _claim_guid;
            }
            set
            {
                // Assigning a guid with the same characters as the stored one does not set Dirty,
                // even when the string comes from a different source.
                if (_claim_guid != value)
                {
                    Dirty = true;
                    _claim_guid = value;
                }
            }
        }

        [ColumnMapping("Claim_date")]
        public DateTime Claim_date
        {
            get
            {
                return _claim_date;
            }
            set
            {
                if (_claim_date != value)
                {
                    Dirty = true;
                    _claim_date = value;
                }
            }
        }

        /// <summary>
        /// Does the same work as the id constructor, exposed as a static factory. It creates a
        /// fresh instance with the parameterless constructor and calls Load on it with claim_id.
        /// Unlike DORVEFEN_ClaimByGuid, it takes no Connection. It returns the created instance
        /// whether or not a row was found, so the result is not null unless Load throws.
        /// </summary>
        public static v_Claim DORVEFEN_ClaimsByID(int claim_id)
        {
            v_Claim claim = new v_Claim();
            claim.Load<v_Claim>(claim_id);
            return claim;
        }

        public static v_Claim DORVEFEN_ClaimByGuid(String claim_guid, Connection con)
        {
            // Starts from the base select statement that the Connection generates for v_Claim. The
            // filter is then appended as text, and the leading space keeps the WHERE clause from
            // running into the end of the generated statement.
            String sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_Claim>();
            // The guid goes in through a positional ? placeholder bound by the SPParamTuple on the
            // next line, rather than being pasted into the SQL string.
            sql += " WHERE claim_guid = ?";
            List<v_Claim> tmp_list = con.ExecuteSQLQuerySelect<v_Claim>(sql, new SPParamTuple[] { new SPParamTuple("@claim_guid", claim_guid) });
            // No ORDER BY is added, so when several rows share one guid, the row returned is
            // whichever the query yields first. When no row matches, the method returns null
            // instead of throwing, and the caller must check for that.
            if (tmp_list.Count > 0)
                return tmp_list[0];
            return null;
        }
    }
}
