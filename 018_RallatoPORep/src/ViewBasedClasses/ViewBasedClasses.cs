/*
 * Defines two record classes that the Rallato.Persist layer binds, through TableMapping and
 * ColumnMapping attributes, to the sources "v_pending_claims" and "v_practice_information", one
 * property per mapped column. Each property keeps its value in a private field and sets the
 * inherited Dirty flag only when an assignment actually changes that value. The pending-claims
 * class also marks Claim_id as its key, and changing the key additionally sets KeyValueChanged.
 * That class has two static lookups. One loads a record by integer id through the inherited
 * generic Load. The other builds an ad hoc select from the connection, filters it by claim_guid
 * and returns the first row or null.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Common;
using EventLogEntryType = System.Diagnostics.EventLogEntryType;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
    /// <summary>
    /// Binds the class to "v_pending_claims" and tags it with IgnoreAutoTimestamp;
    /// Modified_time_stamp below is still mapped like any other column and is only set through its
    /// property.
    /// </summary>
    [TableMapping("v_pending_claims")]
    [IgnoreAutoTimestamp]
    public class DORVEFEN_PendingClaimsRec : Persistent
    {
        /// <summary>
        /// Parameterless constructor with no setup, so every field starts at its default.
        /// DORVEFEN_GetPendingClaimsRecByID creates its instance through it before loading.
        /// </summary>
        public DORVEFEN_PendingClaimsRec() 
        { 
        }
        #region -- Properities --
        /// <summary>
        /// Every property in this class follows one pattern: a private backing field, a
        /// ColumnMapping naming the column, and a setter that writes only on a real change.
        /// </summary>
        private DateTime _modified_time_stamp;
        [ColumnMapping("Modified_time_stamp")]
        public DateTime Modified_time_stamp
        {
            get
            {
                return this._modified_time_stamp;
            }
            set
            {
                // The inequality guard keeps reassignments from flagging the record: if the field
                // already holds a value and the same value is assigned again, neither the field
                // nor Dirty is touched.
                if (this._modified_time_stamp != value)
                {
                    this._modified_time_stamp = value;
                    this.Dirty = true;
                }
            }
        }
        private int _claim_id;
        /// <summary>
        /// KeyColumn marks this as the key column, and DORVEFEN_GetPendingClaimsRecByID passes its
        /// claim_id argument to Load as the key value.
        /// </summary>
        [ColumnMapping("Claim_id")]
        [KeyColumn]
        public int Claim_id
        {
            get
            {
                return this._claim_id;
            }
            set
            {
                if (this._claim_id != value)
                {
                    this._claim_id = value;
                    // Key changes set KeyValueChanged as well as Dirty, so the base class can tell
                    // a changed key apart from an ordinary column edit. No other setter in this
                    // file sets KeyValueChanged.
                    this.KeyValueChanged = true;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// String fields start as null, and != on strings compares contents. Assigning "" to a null
        /// field therefore counts as a change and sets Dirty, while assigning an equal string with
        /// a different reference does not.
        /// </summary>
        private string _claim_guid;
        [ColumnMapping("Claim_guid")]
        public string Claim_guid
        {
            get
            {
                return this._claim_guid;
            }
            set
            {
                if (this._claim_guid != value)
                {
                    this._claim_guid = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// The byte type limits this column to 0–255, and the setter accepts any value in that
        /// range without checking it.
        /// </summary>
        private byte _sent_claim_status;
        [ColumnMapping("Sent_claim_status")]
        public byte Sent_claim_status
        {
            get
            {
                return this._sent_claim_status;
            }
            set
            {
                if (this._sent_claim_status != value)
                {
                    this._sent_claim_status = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// DateTime fields start at DateTime.MinValue until assigned. DateTime equality compares
        /// ticks only, so assigning the same instant with a different Kind does not set Dirty or
        /// replace the stored Kind.
        /// </summary>
        private DateTime _claim_date_sent;
        [ColumnMapping("Claim_date_sent")]
        public DateTime Claim_date_sent
        {
            get
            {
                return this._claim_date_sent;
            }
            set
            {
                if (this._claim_date_sent != value)
                {
                    this._claim_date_sent = value;
                    this.Dirty = true;
                }
            }
        }

        private DateTime _date_of_claim;
        [ColumnMapping("Date_of_claim")]
        public DateTime Date_of_claim
        {
            get
            {
                return this._date_of_claim;
            }
            set
            {
                if (this._date_of_claim != value)
                {
                    this._date_of_claim = value;
                    this.Dirty = true;
                }
            }
        }

        private DateTime _claim_tracer_date;
        [ColumnMapping("Claim_tracer_date")]
        public DateTime Claim_tracer_date
        {
            get
            {
                return this._claim_tracer_date;
            }
            set
            {
                if (this._claim_tracer_date != value)
                {
                    this._claim_tracer_date = value;
                    this.Dirty = true;
                }
            }
        }

        private DateTime _claim_onhold_date;
        [ColumnMapping("Claim_onhold_date")]
        public DateTime Claim_onhold_date
        {
            get
            {
                return this._claim_onhold_date;
            }
            set
            {
                if (this._claim_onhold_date != value)
                {
                    this._claim_onhold_date = value;
                    this.Dirty = true;
                }
            }
        }

        private DateTime _claim_resent_date;
        [ColumnMapping("Claim_resent_date")]
        public DateTime Claim_resent_date
        {
            get
            {
                return this._claim_resent_date;
            }
            set
            {
                if (this._claim_resent_date != value)
                {
                    this._claim_resent_date = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Integer columns default to 0 on a new instance, so an unloaded record reports 0 here
        /// rather than signalling a missing value.
        /// </summary>
        private int _inscarrier_insid;
        [ColumnMapping("Inscarrier_insid")]
        public int Inscarrier_insid
        {
            get
            {
                return this._inscarrier_insid;
            }
            set
            {
                if (this._inscarrier_insid != value)
                {
                    this._inscarrier_insid = value;
                    this.Dirty = true;
                }
            }
        }

        private string _inscarrier_insconame;
        [ColumnMapping("Inscarrier_insconame")]
        public string Inscarrier_insconame
        {
            get
            {
                return this._inscarrier_insconame;
            }
            set
            {
                if (this._inscarrier_insconame != value)
                {
                    this._inscarrier_insconame = value;
                    this.Dirty = true;
                }
            }
        }

        private string _inscarrier_groupname;
        [ColumnMapping("Inscarrier_groupname")]
        public string Inscarrier_groupname
        {
            get
            {
                return this._inscarrier_groupname;
            }
            set
            {
                if (this._inscarrier_groupname != value)
                {
                    this._inscarrier_groupname = value;
                    this.Dirty = true;
                }
            }
        }

        private string _inscarrier_phone;
        [ColumnMapping("Inscarrier_phone")]
        public string Inscarrier_phone
        {
            get
            {
                return this._inscarrier_phone;
            }
            set
            {
                if (this._inscarrier_phone != value)
                {
                    this._inscarrier_phone = value;
                    this.Dirty = true;
                }
            }
        }

        private string _inscarrier_phoneext;
        [ColumnMapping("Inscarrier_phoneext")]
        public string Inscarrier_phoneext
        {
            get
            {
                return this._inscarrier_phoneext;
            }
            set
            {
                if (this._inscarrier_phoneext != value)
                {
                    this._inscarrier_phoneext = value;
                    this.Dirty = true;
                }
            }
        }

        private string _inscarrier_groupnum;
        [ColumnMapping("Inscarrier_groupnum")]
        public string Inscarrier_groupnum
        {
            get
            {
                return this._inscarrier_groupnum;
            }
            set
            {
                if (this._inscarrier_groupnum != value)
                {
                    this._inscarrier_groupnum = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// A plain mapped column: changing it sets Dirty but not KeyValueChanged, because only
        /// Claim_id carries KeyColumn.
        /// </summary>
        private int _patient_patid;
        [ColumnMapping("Patient_patid")]
        public int Patient_patid
        {
            get
            {
                return this._patient_patid;
            }
            set
            {
                if (this._patient_patid != value)
                {
                    this._patient_patid = value;
                    this.Dirty = true;
                }
            }
        }

        private string _patient_lastname;
        [ColumnMapping("Patient_lastname")]
        public string Patient_lastname
        {
            get
            {
                return this._patient_lastname;
            }
            set
            {
                if (this._patient_lastname != value)
                {
                    this._patient_lastname = value;
                    this.Dirty = true;
                }
            }
        }

        private string _patient_firstname;
        [ColumnMapping("Patient_firstname")]
        public string Patient_firstname
        {
            get
            {
                return this._patient_firstname;
            }
            set
            {
                if (this._patient_firstname != value)
                {
                    this._patient_firstname = value;
                    this.Dirty = true;
                }
            }
        }

        private string _patient_mi;
        [ColumnMapping("Patient_mi")]
        public string Patient_mi
        {
            get
            {
                return this._patient_mi;
            }
            set
            {
                if (this._patient_mi != value)
                {
                    this._patient_mi = value;
                    this.Dirty = true;
                }
            }
        }

        private DateTime _patient_birthdate;
        [ColumnMapping("Patient_birthdate")]
        public DateTime Patient_birthdate
        {
            get
            {
                return this._patient_birthdate;
            }
            set
            {
                if (this._patient_birthdate != value)
                {
                    this._patient_birthdate = value;
                    this.Dirty = true;
                }
            }
        }

        private string _subscriber_lastname;
        [ColumnMapping("Subscriber_lastname")]
        public string Subscriber_lastname
        {
            get
            {
                return this._subscriber_lastname;
            }
            set
            {
                if (this._subscriber_lastname != value)
                {
                    this._subscriber_lastname = value;
                    this.Dirty = true;
                }
            }
        }

        private string _subscriber_firstname;
        [ColumnMapping("Subscriber_firstname")]
        public string Subscriber_firstname
        {
            get
            {
                return this._subscriber_firstname;
            }
            set
            {
                if (this._subscriber_firstname != value)
                {
                    this._subscriber_firstname = value;
                    this.Dirty = true;
                }
            }
        }

        private string _subscriber_mi;
        [ColumnMapping("Subscriber_mi")]
        public string Subscriber_mi
        {
            get
            {
                return this._subscriber_mi;
            }
            set
            {
                if (this._subscriber_mi != value)
                {
                    this._subscriber_mi = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Another byte-backed column with the same 0–255 range and no validation in the setter.
        /// </summary>
        private byte _claim_signonfile;
        [ColumnMapping("Claim_signonfile")]
        public byte Claim_signonfile
        {
            get
            {
                return this._claim_signonfile;
            }
            set
            {
                if (this._claim_signonfile != value)
                {
                    this._claim_signonfile = value;
                    this.Dirty = true;
                }
            }
        }

        private string _claim_idnum;
        [ColumnMapping("Claim_idnum")]
        public string Claim_idnum
        {
            get
            {
                return this._claim_idnum;
            }
            set
            {
                if (this._claim_idnum != value)
                {
                    this._claim_idnum = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so if the field holds 1.0m, assigning 1.00m counts as no
        /// change. Dirty stays as it was and the stored value keeps its original scale of one
        /// digit.
        /// </summary>
        private decimal _claim_ins_est;
        [ColumnMapping("Claim_ins_est")]
        public decimal Claim_ins_est
        {
            get
            {
                return this._claim_ins_est;
            }
            set
            {
                if (this._claim_ins_est != value)
                {
                    this._claim_ins_est = value;
                    this.Dirty = true;
                }
            }
        }

        /// <summary>
        /// Same decimal behaviour as Claim_ins_est: only a numerically different amount updates the
        /// field and sets Dirty.
        /// </summary>
        private decimal _claim_total_billed;
        [ColumnMapping("Claim_total_billed")]
        public decimal Claim_total_billed
        {
            get
            {
                return this._claim_total_billed;
            }
            set
            {
                if (this._claim_total_billed != value)
                {
                    this._claim_total_billed = value;
                    this.Dirty = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Get DORVEFEN_PendingClaimsRec object for a given claim_id
        /// </summary>
        /// <param name="claim_id"></param>
        /// <returns></returns>
        public static DORVEFEN_PendingClaimsRec DORVEFEN_GetPendingClaimsRecByID(int claim_id)
        {
            // A fresh instance is created first because Load is an instance method that fills the
            // object it is called on.
            DORVEFEN_PendingClaimsRec retObj = new DORVEFEN_PendingClaimsRec();
            // The claim_id argument is passed to the inherited generic Load as the key. The type
            // argument tells Load which mapped class to use.
            retObj.Load<DORVEFEN_PendingClaimsRec>(claim_id);

            // The method returns the instance it created, so its result is never null. Callers
            // cannot test for null to find out whether a row was found.
            return retObj;
        }

        /// <summary>
        /// Get DORVEFEN_PendingClaimsRec object for a given guid
        /// </summary>
        /// <param name="claim_guid"></param>
        /// <returns></returns>
        public static DORVEFEN_PendingClaimsRec DORVEFEN_GetPendingClaimRecByGuid(string claim_guid, Rallato.Persist.Core.Connection con)
        {          
            // The connection builds the base SELECT text for this mapped type, and the WHERE
            // clause below is appended to it. The base text must therefore end where a WHERE
            // clause can follow.
            var sql = con.GenerateBaseSelectStatementStringForAdhocQuery<DORVEFEN_PendingClaimsRec>();
            // A single positional "?" placeholder is used instead of concatenating claim_guid into
            // the SQL, so the value travels only as a query parameter.
            sql += " WHERE claim_guid = ?";

            // One parameter tuple is supplied for the one placeholder. The name "@claim_guid" is
            // passed along, while the SQL text itself refers to the value only by position.
            var rex = con.ExecuteSQLQuerySelect<DORVEFEN_PendingClaimsRec>(sql, new SPParamTuple[] {
                    new SPParamTuple("@claim_guid", claim_guid)
            });
            // When several rows share the same claim_guid, only the first row returned is used.
            // When there are none, the method returns null, unlike the id lookup.
            if(rex.Count > 0)
                return rex[0];

            return null;
        }
    }

    /// <summary>
    /// Binds the class to "v_practice_information" with IgnoreAutoTimestamp. It has no KeyColumn
    /// property and no lookup methods, so loading by key is not set up in this class.
    /// </summary>
    [TableMapping("v_practice_information")]
    [IgnoreAutoTimestamp]
    public class v_PracticeInfo: Persistent
    {
        /// <summary>
        /// Parameterless constructor with no setup, so every field starts at its default until it
        /// is filled.
        /// </summary>
        public v_PracticeInfo() 
        { 
        }
        #region -- Properities --
        /// <summary>
        /// The same change-guarded setter pattern as the pending-claims class: each setter sets
        /// Dirty only when the new value differs.
        /// </summary>
        private DateTime _modified_time_stamp;
        [ColumnMapping("Modified_time_stamp")]
        public DateTime Modified_time_stamp
        {
            get
            {
                return this._modified_time_stamp;
            }
            set
            {
                if (this._modified_time_stamp != value)
                {
                    this._modified_time_stamp = value;
                    this.Dirty = true;
                }
            }
        }
        /// <summary>
        /// String columns here start as null, and a change between null and "" counts as a
        /// modification.
        /// </summary>
        private string _practice_name;
        [ColumnMapping("Practice_name")]
        public string Practice_name
        {
            get
            {
                return this._practice_name;
            }
            set
            {
                if (this._practice_name != value)
                {
                    this._practice_name = value;
                    this.Dirty = true;
                }
            }
        }
        private string _address_line1;
        [ColumnMapping("Address_line1")]
        public string Address_line1
        {
            get
            {
                return this._address_line1;
            }
            set
            {
                if (this._address_line1 != value)
                {
                    this._address_line1 = value;
                    this.Dirty = true;
                }
            }
        }
        private string _address_line2;
        [ColumnMapping("Address_line2")]
        public string Address_line2
        {
            get
            {
                return this._address_line2;
            }
            set
            {
                if (this._address_line2 != value)
                {
                    this._address_line2 = value;
                    this.Dirty = true;
                }
            }
        }
        private string _city;
        [ColumnMapping("City")]
        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                if (this._city != value)
                {
                    this._city = value;
                    this.Dirty = true;
                }
            }
        }
        private string _state;
        [ColumnMapping("State")]
        public string State
        {
            get
            {
                return this._state;
            }
            set
            {
                if (this._state != value)
                {
                    this._state = value;
                    this.Dirty = true;
                }
            }
        }
        /// <summary>
        /// Zip_code is stored as a string, so leading zeros and extended formats are kept exactly
        /// as given, with no parsing.
        /// </summary>
        private string _zip_code;
        [ColumnMapping("Zip_code")]
        public string Zip_code
        {
            get
            {
                return this._zip_code;
            }
            set
            {
                if (this._zip_code != value)
                {
                    this._zip_code = value;
                    this.Dirty = true;
                }
            }
        }
        private string _phone;
        [ColumnMapping("Phone")]
        public string Phone
        {
            get
            {
                return this._phone;
            }
            set
            {
                if (this._phone != value)
                {
                    this._phone = value;
                    this.Dirty = true;
                }
            }
        }
        private string _phone_ext;
        [ColumnMapping("Phone_ext")]
        public string Phone_ext
        {
            get
            {
                return this._phone_ext;
            }
            set
            {
                if (this._phone_ext != value)
                {
                    this._phone_ext = value;
                    this.Dirty = true;
                }
            }
        }
        /// <summary>
        /// Deposit_slip is held as a free string and the setter does not check its format.
        /// </summary>
        private string _deposit_slip;
        [ColumnMapping("Deposit_slip")]
        public string Deposit_slip
        {
            get
            {
                return this._deposit_slip;
            }
            set
            {
                if (this._deposit_slip != value)
                {
                    this._deposit_slip = value;
                    this.Dirty = true;
                }
            }
        }
        /// <summary>
        /// The setter accepts any byte, so values outside 1–12 are stored as given if this holds a
        /// month number.
        /// </summary>
        private byte _fiscal_beg_month;
        [ColumnMapping("Fiscal_beg_month")]
        public byte Fiscal_beg_month
        {
            get
            {
                return this._fiscal_beg_month;
            }
            set
            {
                if (this._fiscal_beg_month != value)
                {
                    this._fiscal_beg_month = value;
                    this.Dirty = true;
                }
            }
        }
        /// <summary>
        /// A byte-backed column like Fiscal_beg_month; the setter assigns meaning to no particular
        /// value and only compares it for change.
        /// </summary>
        private byte _statement_info;
        [ColumnMapping("Statement_info")]
        public byte Statement_info
        {
            get
            {
                return this._statement_info;
            }
            set
            {
                if (this._statement_info != value)
                {
                    this._statement_info = value;
                    this.Dirty = true;
                }
            }
        }
        #endregion
    }
}
