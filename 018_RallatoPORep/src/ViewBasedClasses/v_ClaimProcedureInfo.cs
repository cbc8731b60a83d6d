/*
 * Maps each row of the v_claimprocedureinfo view to a Persistent object. Each object carries claim
 * identifiers, procedure log columns, procedure code text and claim form details such as place of
 * treatment, image counts, orthodontic data and payment amounts. Each property setter compares the
 * incoming value with its backing field and, only when they differ, sets the inherited Dirty flag
 * and stores the value. The two static queries at the end take a Connection, start from its
 * generated base select for this class, append a claim_id or claim_guid filter with a ?
 * placeholder, and return every matching row as a list.
 */
using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;


namespace Rallato.PORep.ViewBasedClasses
{
    /// <summary>
    /// Unlike v_Claim, this class has no loading constructor. Within this class, instances are
    /// filled only by the two list-returning queries, which can yield any number of rows for a
    /// single claim.
    /// </summary>
    [TableMapping("v_claimprocedureinfo")]
    [IgnoreAutoTimestamp()]
    public class v_ClaimProcedureInfo : Persistent
    {
        /// <summary>
        /// Claim_id is marked as the key column. However, the query on it returns a List rather
        /// than one object, so callers must handle several rows sharing the same claim_id, or none.
        /// </summary>
        private Int32 _claim_id;
        private String _claim_guid;
        /// <summary>
        /// Procedure log fields. Before a query fills them, they hold the C# defaults: 0 for
        /// numbers, null for strings and the byte array, false for the Booleans, and
        /// DateTime.MinValue for the dates.
        /// </summary>
        private Int32 _fullproclog_patid;
        private Byte _fullproclog_chartstatus;
        private DateTime _fullproclog_procdate;
        private Int32 _fullproclog_proccodeid;
        private Int32 _fullproclog_claimid;
        private Int32 _fullproclog_preauthid;
        private Byte _fullproclog_proclogclass;
        private Byte _fullproclog_proclogorder;
        private String _fullproclog_provid;
        /// <summary>
        /// A money amount held as Decimal, so the setter's comparison is by numeric value rather
        /// than by representation.
        /// </summary>
        private Decimal _fullproclog_amt;
        private DateTime _fullproclog_createdate;
        /// <summary>
        /// The tooth range start and end are independent Byte fields. No setter checks that start
        /// is at most end, or limits either beyond the 0 to 255 range of Byte.
        /// </summary>
        private Byte _fullproclog_toothrangestart;
        private Byte _fullproclog_toothrangeend;
        /// <summary>
        /// Kept as a raw byte array with no decoding in this class. Equality on it is by reference,
        /// not content.
        /// </summary>
        private Byte[] _fullproclog_surfacestring;
        /// <summary>
        /// Surfm is a Byte, while the other five surface columns are Booleans. Surfm can therefore
        /// hold any value from 0 to 255, and the others only true or false.
        /// </summary>
        private Byte _fullproclog_surfm;
        private Boolean _fullproclog_surfo;
        private Boolean _fullproclog_surfd;
        private Boolean _fullproclog_surfl;
        private Boolean _fullproclog_surff;
        private Boolean _fullproclog_surf5;
        private Int32 _proccode_procodeid;
        private String _proccode_adacode;
        private String _proccode_descript;
        /// <summary>
        /// Place_of_treatment is a Byte code. Other_place_of_treatment is a separate free-text
        /// field, and no setter ties one to the other.
        /// </summary>
        private Byte _place_of_treatment;
        private String _other_place_of_treatment;
        private Byte _number_of_radiographs;
        private Byte _number_of_oral_images;
        private Byte _number_of_models;
        private Byte _ortho;
        /// <summary>
        /// Ortho_date is a non-nullable DateTime, so an instance where no value was set reads as
        /// DateTime.MinValue rather than as missing.
        /// </summary>
        private DateTime _ortho_date;
        private Byte _ortho_months_remaining;
        private Byte _prosthesis_replacement;
        /// <summary>
        /// Prior_placement_date is a String, not a DateTime. No parsing or validation happens here,
        /// and changes are detected by text, so two spellings of the same date count as different
        /// values.
        /// </summary>
        private String _prior_placement_date;
        private String _predetermination_number;
        private String _sec_predetermination_number;
        private String _claim_remarks;
        /// <summary>
        /// A second Decimal amount, with the same numeric-value change check as Fullproclog_amt.
        /// </summary>
        private Decimal _other_payment_amount;

        /// <summary>
        /// Leaves every field at its default. Nothing in this constructor touches Dirty.
        /// </summary>
        public v_ClaimProcedureInfo()
        {
        }

        [ColumnMapping("Claim_id"), KeyColumn()]
        public Int32 Claim_id
        {
            get { return _claim_id; }
            set
            {
                // The guard keeps no-op assignments from marking the object dirty. For example, if
                // Claim_id already holds 7, assigning 7 skips both lines below, while assigning 8
                // sets Dirty and stores 8.
                if (_claim_id != value)
                {
                    Dirty = true;
                    _claim_id = value;
                }
            }
        }

        [ColumnMapping("Claim_guid")]
        public String Claim_guid
        {
            get { return _claim_guid; }
            set
            {
                if (_claim_guid != value)
                {
                    Dirty = true;
                    _claim_guid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_patid")]
        public Int32 Fullproclog_patid
        {
            get { return _fullproclog_patid; }
            set
            {
                if (_fullproclog_patid != value)
                {
                    Dirty = true;
                    _fullproclog_patid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_chartstatus")]
        public Byte Fullproclog_chartstatus
        {
            get { return _fullproclog_chartstatus; }
            set
            {
                if (_fullproclog_chartstatus != value)
                {
                    Dirty = true;
                    _fullproclog_chartstatus = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_procdate")]
        public DateTime Fullproclog_procdate
        {
            get { return _fullproclog_procdate; }
            set
            {
                if (_fullproclog_procdate != value)
                {
                    Dirty = true;
                    _fullproclog_procdate = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_proccodeid")]
        public Int32 Fullproclog_proccodeid
        {
            get { return _fullproclog_proccodeid; }
            set
            {
                if (_fullproclog_proccodeid != value)
                {
                    Dirty = true;
                    _fullproclog_proccodeid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_claimid")]
        public Int32 Fullproclog_claimid
        {
            get { return _fullproclog_claimid; }
            set
            {
                if (_fullproclog_claimid != value)
                {
                    Dirty = true;
                    _fullproclog_claimid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_preauthid")]
        public Int32 Fullproclog_preauthid
        {
            get { return _fullproclog_preauthid; }
            set
            {
                if (_fullproclog_preauthid != value)
                {
                    Dirty = true;
                    _fullproclog_preauthid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_proclogclass")]
        public Byte Fullproclog_proclogclass
        {
            get { return _fullproclog_proclogclass; }
            set
            {
                if (_fullproclog_proclogclass != value)
                {
                    Dirty = true;
                    _fullproclog_proclogclass = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_proclogorder")]
        public Byte Fullproclog_proclogorder
        {
            get { return _fullproclog_proclogorder; }
            set
            {
                if (_fullproclog_proclogorder != value)
                {
                    Dirty = true;
                    _fullproclog_proclogorder = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_provid")]
        public String Fullproclog_provid
        {
            get { return _fullproclog_provid; }
            set
            {
                if (_fullproclog_provid != value)
                {
                    Dirty = true;
                    _fullproclog_provid = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_amt")]
        public Decimal Fullproclog_amt
        {
            get { return _fullproclog_amt; }
            set
            {
                // Decimal != compares numeric value, so changing 12.5 to 12.50 counts as no
                // change. Dirty stays as it was, and the stored value keeps its old scale, 12.5.
                if (_fullproclog_amt != value)
                {
                    Dirty = true;
                    _fullproclog_amt = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_createdate")]
        public DateTime Fullproclog_createdate
        {
            get { return _fullproclog_createdate; }
            set
            {
                if (_fullproclog_createdate != value)
                {
                    Dirty = true;
                    _fullproclog_createdate = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_toothrangestart")]
        public Byte Fullproclog_toothrangestart
        {
            get { return _fullproclog_toothrangestart; }
            set
            {
                if (_fullproclog_toothrangestart != value)
                {
                    Dirty = true;
                    _fullproclog_toothrangestart = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_toothrangeend")]
        public Byte Fullproclog_toothrangeend
        {
            get { return _fullproclog_toothrangeend; }
            set
            {
                if (_fullproclog_toothrangeend != value)
                {
                    Dirty = true;
                    _fullproclog_toothrangeend = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surfacestring")]
        public Byte[] Fullproclog_surfacestring
        {
            get { return _fullproclog_surfacestring; }
            set
            {
                // For arrays, != compares references. Assigning a new array with exactly the same
                // bytes still sets Dirty and replaces the field. Changing bytes inside the array
                // already held never passes through this setter, so Dirty is not set by such
                // edits.
                if (_fullproclog_surfacestring != value)
                {
                    Dirty = true;
                    _fullproclog_surfacestring = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surfm")]
        public Byte Fullproclog_surfm
        {
            get { return _fullproclog_surfm; }
            set
            {
                // Byte comparison is numeric. Any change within 0 to 255 marks the object dirty,
                // and re-assigning the same number does not.
                if (_fullproclog_surfm != value)
                {
                    Dirty = true;
                    _fullproclog_surfm = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surfo")]
        public Boolean Fullproclog_surfo
        {
            get { return _fullproclog_surfo; }
            set
            {
                // The Boolean surface setters only set Dirty on a true-to-false or false-to-true
                // change.
                if (_fullproclog_surfo != value)
                {
                    Dirty = true;
                    _fullproclog_surfo = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surfd")]
        public Boolean Fullproclog_surfd
        {
            get { return _fullproclog_surfd; }
            set
            {
                if (_fullproclog_surfd != value)
                {
                    Dirty = true;
                    _fullproclog_surfd = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surfl")]
        public Boolean Fullproclog_surfl
        {
            get { return _fullproclog_surfl; }
            set
            {
                if (_fullproclog_surfl != value)
                {
                    Dirty = true;
                    _fullproclog_surfl = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surff")]
        public Boolean Fullproclog_surff
        {
            get { return _fullproclog_surff; }
            set
            {
                if (_fullproclog_surff != value)
                {
                    Dirty = true;
                    _fullproclog_surff = value;
                }
            }
        }

        [ColumnMapping("Fullproclog_surf5")]
        public Boolean Fullproclog_surf5
        {
            get { return _fullproclog_surf5; }
            set
            {
                if (_fullproclog_surf5 != value)
                {
                    Dirty = true;
                    _fullproclog_surf5 = value;
                }
            }
        }

        [ColumnMapping("Proccode_procodeid")]
        public Int32 Proccode_procodeid
        {
            get { return _proccode_procodeid; }
            set
            {
                if (_proccode_procodeid != value)
                {
                    Dirty = true;
                    _proccode_procodeid = value;
                }
            }
        }

        [ColumnMapping("Proccode_adacode")]
        public String Proccode_adacode
        {
            get { return _proccode_adacode; }
            set
            {
                if (_proccode_adacode != value)
                {
                    Dirty = true;
                    _proccode_adacode = value;
                }
            }
        }

        [ColumnMapping("Proccode_descript")]
        public String Proccode_descript
        {
            get { return _proccode_descript; }
            set
            {
                if (_proccode_descript != value)
                {
                    Dirty = true;
                    _proccode_descript = value;
                }
            }
        }

        [ColumnMapping("Place_of_treatment")]
        public Byte Place_of_treatment
        {
            get { return _place_of_treatment; }
            set
            {
                if (_place_of_treatment != value)
                {
                    Dirty = true;
                    _place_of_treatment = value;
                }
            }
        }

        [ColumnMapping("Other_place_of_treatment")]
        public String Other_place_of_treatment
        {
            get { return _other_place_of_treatment; }
            set
            {
                if (_other_place_of_treatment != value)
                {
                    Dirty = true;
                    _other_place_of_treatment = value;
                }
            }
        }

        [ColumnMapping("Number_of_radiographs")]
        public Byte Number_of_radiographs
        {
            get { return _number_of_radiographs; }
            set
            {
                if (_number_of_radiographs != value)
                {
                    Dirty = true;
                    _number_of_radiographs = value;
                }
            }
        }

        [ColumnMapping("Number_of_oral_images")]
        public Byte Number_of_oral_images
        {
            get { return _number_of_oral_images; }
            set
            {
                if (_number_of_oral_images != value)
                {
                    Dirty = true;
                    _number_of_oral_images = value;
                }
            }
        }

        [ColumnMapping("Number_of_models")]
        public Byte Number_of_models
        {
            get { return _number_of_models; }
            set
            {
                if (_number_of_models != value)
                {
                    Dirty = true;
                    _number_of_models = value;
                }
            }
        }

        [ColumnMapping("Ortho")]
        public Byte Ortho
        {
            get { return _ortho; }
            set
            {
                if (_ortho != value)
                {
                    Dirty = true;
                    _ortho = value;
                }
            }
        }

        [ColumnMapping("Ortho_date")]
        public DateTime Ortho_date
        {
            get { return _ortho_date; }
            set
            {
                // As with every DateTime here, only a change in ticks counts. A value that differs
                // only in Kind is ignored, and the field keeps its old Kind.
                if (_ortho_date != value)
                {
                    Dirty = true;
                    _ortho_date = value;
                }
            }
        }

        [ColumnMapping("Ortho_months_remaining")]
        public Byte Ortho_months_remaining
        {
            get { return _ortho_months_remaining; }
            set
            {
                if (_ortho_months_remaining != value)
                {
                    Dirty = true;
                    _ortho_months_remaining = value;
                }
            }
        }

        [ColumnMapping("Prosthesis_replacement")]
        public Byte Prosthesis_replacement
        {
            get { return _prosthesis_replacement; }
            set
            {
                if (_prosthesis_replacement != value)
                {
                    Dirty = true;
                    _prosthesis_replacement = value;
                }
            }
        }

        [ColumnMapping("Prior_placement_date")]
        public String Prior_placement_date
        {
            get { return _prior_placement_date; }
            set
            {
                // String content comparison: null and an empty string are unequal, so going from
                // one to the other sets Dirty even though neither holds a date.
                if (_prior_placement_date != value)
                {
                    Dirty = true;
                    _prior_placement_date = value;
                }
            }
        }

        [ColumnMapping("Predetermination_number")]
        public String Predetermination_number
        {
            get { return _predetermination_number; }
            set
            {
                if (_predetermination_number != value)
                {
                    Dirty = true;
                    _predetermination_number = value;
                }
            }
        }

        [ColumnMapping("Sec_predetermination_number")]
        public String Sec_predetermination_number
        {
            get { return _sec_predetermination_number; }
            set
            {
                if (_sec_predetermination_number != value)
                {
                    Dirty = true;
                    _sec_predetermination_number = value;
                }
            }
        }

        [ColumnMapping("Claim_remarks")]
        public String Claim_remarks
        {
            get { return _claim_remarks; }
            set
            {
                if (_claim_remarks != value)
                {
                    Dirty = true;
                    _claim_remarks = value;
                }
            }
        }

        [ColumnMapping("Other_payment_amount")]
        public Decimal Other_payment_amount
        {
            get { return _other_payment_amount; }
            set
            {
                // Same Decimal rule as Fullproclog_amt: 0 to 0.00 is not a change, while 0 to 0.01
                // sets Dirty.
                if (_other_payment_amount != value)
                {
                    Dirty = true;
                    _other_payment_amount = value;
                }
            }
        }

        #region DORVEFEN Specific

        /// <summary>
        /// Takes the caller's Connection rather than going through Load. It appends a claim_id
        /// filter to the generated base select, with a leading space so the clause stays separate
        /// from the generated text. No ORDER BY is added, so rows come back in whatever order the
        /// query yields, and the list may be empty.
        /// </summary>
        public static List<v_ClaimProcedureInfo> DORVEFEN_GetClaimProcedureInfoByClaimID(Int32 id, Connection con)
        {
            String sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_ClaimProcedureInfo>();
            String sql_where = " where claim_id = ?";
            // The id is bound through this tuple to the positional ? placeholder, not written into
            // the SQL text.
            SPParamTuple[] parms = new SPParamTuple[]{new SPParamTuple("@claim_id", id)};
            return con.ExecuteSQLQuerySelect<v_ClaimProcedureInfo>(sql + sql_where, parms);
        }

        /// <summary>
        /// Same shape as the claim_id query but filtered on claim_guid, returning every matching
        /// row as a list. The guid is not checked or trimmed here before it is bound, so the query
        /// receives exactly the string given.
        /// </summary>
        public static List<v_ClaimProcedureInfo> DORVEFEN_GetClaimProcedureInfoByGuid(String claim_guid, Connection con)
        {
            String sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_ClaimProcedureInfo>();
            String sql_where = " where claim_guid = ?";
            // A single-element parameter array matching the one ? in the appended WHERE clause.
            // Adding a second condition would need a second tuple, in placeholder order.
            SPParamTuple[] parms = new SPParamTuple[]{new SPParamTuple("@claim_guid", claim_guid)};
            return con.ExecuteSQLQuerySelect<v_ClaimProcedureInfo>(sql + sql_where, parms);
        }

        #endregion
    }
}
