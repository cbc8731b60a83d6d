/*
 * A read-only view of Aging rows keyed by guarantor, which pulls the provider, the GUID and the
 * status from the Patient row through foreign columns. Every validation returns false and Insert
 * and Update throw, so instances can only be loaded: one guarantor at a time through the
 * constructor, or through the static ExecuteSelectforAging methods. Those methods append optional
 * billing-type and provider filters to the generated base select. A connection passed in is left
 * open, while one created here is closed and disposed after the query.
 */
using System.Collections.Generic;

using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using Rallato.Common.Patient;

namespace Rallato.PORep.Finance
{
    [TableMapping("Aging")]
    public class AgingChargeRecord : Persistent
    {
        private int _guarid;
        private string _providerId;
        
        public AgingChargeRecord() { }

        public AgingChargeRecord(int guarid, IConnection con)
        {
            // The load result is ignored; if no Aging row exists, the instance keeps default
            // values, including Guarid 0.
            Load<AgingChargeRecord>(guarid, con);
        }
        #region Getters/Setters

        [ColumnMapping("guarid")]
        [KeyColumn()]
        [ForeignKey("Patient", "patid")]
        public int Guarid
        {
            get { return _guarid; }
            // Because this is the key column, a change raises KeyValueChanged as well as Dirty.
            set
            {
                if (_guarid != value)
                {
                    KeyValueChanged = true;
                    Dirty = true;
                    _guarid = value;
                }    
            }
        }

        [ForeignColumn("Patient", "Provid1", "patid")]
        public string ProviderId
        {
            get { return _providerId; }
            set
            {
                if (_providerId != value)
                {
                    Dirty = true;
                    _providerId = value;
                }
            }
        }

        /// <summary>
        /// GuarGUID and Status are filled from the Patient row but have no change tracking.
        /// </summary>
        [ForeignColumn("Patient", "PatGuid", "patid")]
        public string GuarGUID { get; set; }

        [ForeignColumn("Patient", "Status", "patid")]
        public EPatientStatus Status { get; set; }

        #endregion
        #region CRUD

        public override bool ValidateForDelete()
        {
            return ValidateForDelete(null);
        }

        /// <summary>
        /// Every validation returns false whatever the connection, in line with the Insert and
        /// Update overrides that throw.
        /// </summary>
        public override bool ValidateForDelete(IConnection con)
        {
            return false;
        }

        public override bool ValidateForInsert()
        {
            return ValidateForInsert(null);
        }

        public override bool ValidateForInsert(IConnection con)
        {
            return false;
        }

        public override bool ValidateForUpdate()
        {
            return ValidateForUpdate(null);
        }

        public override bool ValidateForUpdate(IConnection con)
        {
            return false;
        }

        /// <summary>
        /// Both filter arguments are placed verbatim inside IN (...), so they must already be
        /// comma-separated SQL lists; null, empty or "&lt;ALL&gt;" drops that filter. With
        /// billingTypes "1,2" and providerIds "&lt;ALL&gt;", the query ends in " WHERE
        /// p.billingtype IN (1,2)".
        /// </summary>
        public static EntityCollection<AgingChargeRecord> ExecuteSelectforAging(IGenerationConnection con, string billingTypes, string providerIds)
        {
            IGenerationConnection connection = con;
            if (connection == null)
            {
                connection = Manager.GetNewConnection();
            }
            string billTypes = (string.IsNullOrEmpty(billingTypes) || billingTypes == "<ALL>") ? string.Empty : " p.billingtype IN (" + billingTypes + ") ";
            string provlds = (string.IsNullOrEmpty(providerIds) || providerIds == "<ALL>") ? string.Empty : "  f.provid1 IN (" + providerIds + ") ";
            string query = connection.GenerateBaseSelectStatementStringForAdhocQuery<AgingChargeRecord>();

            // billTypes and provlds serve only as flags here; the WHERE text is rebuilt from the
            // raw arguments.
            if (billTypes != string.Empty && provlds != string.Empty)
            {
                query += "  WHERE p.billingtype IN (" + billingTypes + ") AND f.provid1 IN (" + providerIds + ")";
            }
            else if (billTypes != string.Empty)
            {
                query += " WHERE p.billingtype IN (" + billingTypes + ")";
            }
            else if (provlds != string.Empty)
            {
                query += " WHERE f.provid1 IN (" + providerIds + ")";
            }

            List<AgingChargeRecord> results = connection.ExecuteSQLQuerySelect<AgingChargeRecord>(query);

            if (con == null)
            {
                connection.Close();
                connection.Dispose();
            }

            return EntityCollection<AgingChargeRecord>.PopulatedCollection(results);
        }

        public static AgingChargeRecord ExecuteSelectforAging(IGenerationConnection con, string billingTypes, string providerIds, int guarid)
        {
            IGenerationConnection connection = con;
            if (connection == null)
            {
                connection = Manager.GetNewConnection();
            }
            string query = connection.GenerateBaseSelectStatementStringForAdhocQuery<AgingChargeRecord>();
            query += GetWhereClauseForAgingWithGuarId(billingTypes, providerIds, guarid);

            List<AgingChargeRecord> results = connection.ExecuteSQLQuerySelect<AgingChargeRecord>(query);

            if (con == null)
            {
                connection.Close();
                connection.Dispose();
            }

            // Only the first matching row is returned, or null when none matches.
            if (results.Count > 0)
            {
                return results[0];
            }
            return null;
        }

        /// <summary>
        /// Always ends with the guarantor test: billing "3", providers "&lt;ALL&gt;" and guarid 12
        /// trace to " WHERE  p.billingtype IN (3)  AND  p.guarid = 12", and with neither filter the
        /// result is " WHERE  p.guarid = 12".
        /// </summary>
        public static string GetWhereClauseForAgingWithGuarId(string billingTypes, string providerIds, int guarid)
        {
            string query = " WHERE ";
            string billLds = (string.IsNullOrEmpty(billingTypes) || billingTypes == "<ALL>") ? string.Empty : " p.billingtype IN (" + billingTypes + ") ";
            string provlds = (string.IsNullOrEmpty(providerIds) || providerIds == "<ALL>") ? string.Empty : "  f.provid1 IN (" + providerIds + ") ";

            if (billLds != string.Empty || provlds != string.Empty)
            {
                if (billLds != string.Empty)
                {
                    query += billLds;
                }
                if ((billLds != string.Empty) && (provlds != string.Empty))
                {
                    query += " AND ";
                }
                if (provlds != string.Empty)
                {
                    query += provlds;
                }
                query += " AND ";
            }
            query += " p.guarid = " + guarid.ToString();

            return query;
        }

        public override bool Insert(IConnection con = null)
        {
            // Writes are refused by throwing a plain Exception.
            throw new System.Exception("this class is for loads only, use agingrecord for updates.");
        }

        public override bool Update(IConnection con = null)
        {
            throw new System.Exception("this class is for loads only, use agingrecord for updates.");
        }
        
        #endregion
    }
}
