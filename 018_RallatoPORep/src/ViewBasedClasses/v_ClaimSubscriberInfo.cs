/*
 * Maps a database view of claim subscriber details onto an object, with one property per column,
 * and offers two static lookups that return one instance. Each property setter compares the
 * incoming value with the stored field and sets Dirty only when they differ, so assigning an equal
 * value leaves the flag alone. The lookup by claim id creates an empty instance and calls the
 * inherited Load with the id. The lookup by claim guid takes a caller-supplied Connection, builds
 * a select from the class mapping, appends a parameterised WHERE clause on claim_guid, and returns
 * the first matching row or null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.PORep.ViewBasedClasses
{
    [TableMapping("v_claimsubscriberinfo")]
    [IgnoreAutoTimestamp]
    public class v_ClaimSubscriberInfo : Persistent
    {
        #region Private Members.

        /// <summary>
        /// Claim_id is the key column used by DORVEFEN_GetClaimSubscriberInfoByClaimID.
        /// </summary>
        private int _claim_id;
        private string _claim_guid;
        private string _subscriber_lastname;
        private string _subscriber_firstname;
        private string _subscriber_mi;
        private string _subscriber_street1;
        private string _subscriber_street2;
        private string _subscriber_city;
        private string _subscriber_state;
        private string _subscriber_zipcode;
        /// <summary>
        /// DateTime is a value type, so until it is set this field holds DateTime.MinValue rather
        /// than null; unlike the string fields, it cannot show that a value is absent.
        /// </summary>
        private DateTime _subscriber_birthdate;
        /// <summary>
        /// Kept as a raw byte; this class never turns the number into a named value.
        /// </summary>
        private byte _subscriber_gender;
        private string _subscriber_ins_groupnum;

        #endregion Private Members.

        #region Constructors.
        public v_ClaimSubscriberInfo() { }
        #endregion Constructors.

        #region Public Properties.

        /// <summary>
        /// Unlike Table_id in v_CoverageTableRec, this key setter sets only Dirty and leaves
        /// KeyValueChanged untouched.
        /// </summary>
        [ColumnMapping("Claim_id"), KeyColumn]
        public int Claim_id
        {
            get { return _claim_id; }
            set
            {
                // Reassigning the current value is a no-op, so an object loaded and then fed the
                // same values stays clean.
                if (_claim_id != value)
                {
                    Dirty = true;
                    _claim_id = value;
                }
            }
        }

        [ColumnMapping("Claim_guid")]
        public string Claim_guid
        {
            get { return _claim_guid; }
            set
            {
                // For strings, != compares content rather than references, so an equal string from
                // a different instance does not set Dirty; null to null is also treated as no
                // change, while null to "" counts as a change.
                if (_claim_guid != value)
                {
                    Dirty = true;
                    _claim_guid = value;
                }
            }
        }

        [ColumnMapping("Subscriber_lastname")]
        public string Subscriber_lastname
        {
            get { return _subscriber_lastname; }
            set
            {
                if (_subscriber_lastname != value)
                {
                    Dirty = true;
                    _subscriber_lastname = value;
                }
            }
        }

        [ColumnMapping("Subscriber_firstname")]
        public string Subscriber_firstname
        {
            get { return _subscriber_firstname; }
            set
            {
                if (_subscriber_firstname != value)
                {
                    Dirty = true;
                    _subscriber_firstname = value;
                }
            }
        }

        [ColumnMapping("Subscriber_mi")]
        public string Subscriber_mi
        {
            get { return _subscriber_mi; }
            set
            {
                if (_subscriber_mi != value)
                {
                    Dirty = true;
                    _subscriber_mi = value;
                }
            }
        }

        [ColumnMapping("Subscriber_street1")]
        public string Subscriber_street1
        {
            get { return _subscriber_street1; }
            set
            {
                if (_subscriber_street1 != value)
                {
                    Dirty = true;
                    _subscriber_street1 = value;
                }
            }
        }

        [ColumnMapping("Subscriber_street2")]
        public string Subscriber_street2
        {
            get { return _subscriber_street2; }
            set
            {
                if (_subscriber_street2 != value)
                {
                    Dirty = true;
                    _subscriber_street2 = value;
                }
            }
        }

        [ColumnMapping("Subscriber_city")]
        public string Subscriber_city
        {
            get { return _subscriber_city; }
            set
            {
                if (_subscriber_city != value)
                {
                    Dirty = true;
                    _subscriber_city = value;
                }
            }
        }

        [ColumnMapping("Subscriber_state")]
        public string Subscriber_state
        {
            get { return _subscriber_state; }
            set
            {
                if (_subscriber_state != value)
                {
                    Dirty = true;
                    _subscriber_state = value;
                }
            }
        }

        [ColumnMapping("Subscriber_zipcode")]
        public string Subscriber_zipcode
        {
            get { return _subscriber_zipcode; }
            set
            {
                if (_subscriber_zipcode != value)
                {
                    Dirty = true;
                    _subscriber_zipcode = value;
                }
            }
        }

        [ColumnMapping("Subscriber_birthdate")]
        public DateTime Subscriber_birthdate
        {
            get { return _subscriber_birthdate; }
            set
            {
                // DateTime inequality compares only Ticks and ignores Kind, so the same instant
                // with a different Kind does not set Dirty.
                if (_subscriber_birthdate != value)
                {
                    Dirty = true;
                    _subscriber_birthdate = value;
                }
            }
        }

        [ColumnMapping("Subscriber_gender")]
        public byte Subscriber_gender
        {
            get { return _subscriber_gender; }
            set
            {
                if (_subscriber_gender != value)
                {
                    Dirty = true;
                    _subscriber_gender = value;
                }
            }
        }

        [ColumnMapping("Subscriber_ins_groupnum")]
        public string Subscriber_ins_groupnum
        {
            get { return _subscriber_ins_groupnum; }
            set
            {
                if (_subscriber_ins_groupnum != value)
                {
                    Dirty = true;
                    _subscriber_ins_groupnum = value;
                }
            }
        }

        #endregion Public Properties.

        #region Public Methods.

        //Returns an instance of v_ClaimSubscriberInfo 
        //by Claim_id. 
        public static v_ClaimSubscriberInfo DORVEFEN_GetClaimSubscriberInfoByClaimID(int claim_id)
        {
            // Load runs on a fresh instance and that same instance is returned, so the caller
            // receives whatever state Load leaves behind; unlike the guid lookup, this method has
            // no null result path.
            v_ClaimSubscriberInfo claim_subscriber_info = new v_ClaimSubscriberInfo(); ;
            claim_subscriber_info.Load<v_ClaimSubscriberInfo>(claim_id);            

            return claim_subscriber_info;
        }

        /// <summary>
        /// Unlike the claim-id lookup, this one needs the caller's Connection, and its query is
        /// built from the class's column mapping.
        /// </summary>
        public static v_ClaimSubscriberInfo DORVEFEN_GetClaimSubscriberInfoByGuid(
            String claim_guid,
            Connection con
        )
        {
            // The claim guid is passed in a separate SPParamTuple named @claim_guid instead of
            // being concatenated into the SQL text, so the appended clause carries only a ?
            // placeholder.
            String sql = con.GenerateBaseSelectStatementStringForAdhocQuery<v_ClaimSubscriberInfo>();
            sql += " WHERE claim_guid = ?";

            List<v_ClaimSubscriberInfo> claims = con.ExecuteSQLQuerySelect<v_ClaimSubscriberInfo>(
                sql,
                new SPParamTuple("@claim_guid", claim_guid)
            );

            // An empty result gives null. When several rows match, only claims[0] is returned, and
            // with no ORDER BY in this SQL, this code does not fix which row comes first.
            if (claims.Count > 0)
                return claims[0];
            else
                return null;
        }

        #endregion Public Methods.
    }
}
