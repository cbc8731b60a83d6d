/*
 * Extends the patient response row with respondent name columns and RespondentType for queries
 * keyed on a provider id. Its loaders reuse the inherited DoQuery<T>, so they share its connection
 * handling and its habit of returning an empty collection on error. Two loaders list forms with
 * FormRespondentType 2 and select empty strings for the name columns, so the same column mapping
 * works and PatientName comes back empty. LoadSignedByProvider instead joins the patient table to
 * supply real names. Every loader compares the provider id with LIKE.
 */
using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Questionaire;

namespace Rallato.PORep.Questionaire
{
    public class QProviderResponses : QPatientResponses
    {
        #region Constructors

        public QProviderResponses() : base() { }

        #endregion

        #region Data Accessors

        private string _LastName;
        private string _FirstName;
        private string _MiddleName;

        /// <summary>
        /// The setters on LastName, FirstName and MiddleName raise Dirty only when the value
        /// changes, the same as in the base class.
        /// </summary>
        [ColumnMapping("LastName")]
        public string LastName
        {
            get { return this._LastName; }
            set
            {
                if (this._LastName != value)
                {
                    this.Dirty = true;
                    this._LastName = value;
                }
            }
        }
        [ColumnMapping("FirstName")]
        public string FirstName
        {
            get { return this._FirstName; }
            set
            {
                if (this._FirstName != value)
                {
                    this.Dirty = true;
                    this._FirstName = value;
                }
            }
        }

        [ColumnMapping("MI")]
        public string MiddleName
        {
            get { return this._MiddleName; }
            set
            {
                if (this._MiddleName != value)
                {
                    this.Dirty = true;
                    this._MiddleName = value;
                }
            }
        }

        /// <summary>
        /// The name is built outward from the last name. The first name is added only when a last
        /// name is present, and the middle name only when a first name is present. For example,
        /// last "A", first "B", middle "C" gives "A, B C". Last "A", empty first and middle "C"
        /// gives "A". An empty last name gives an empty string.
        /// </summary>
        public string PatientName
        {
            get
            {
                string workStr = string.Empty;
                if (this.LastName != null && this.LastName.Length > 0)
                {
                    workStr = this.LastName;
                    if (this.FirstName != null && this.FirstName.Length > 0)
                    {
                        workStr += (", " +  this.FirstName);
                        if (this.MiddleName != null && this.MiddleName.Length > 0)
                        {
                            workStr += (" "+ this.MiddleName);
                        }
                    }
                }

                return workStr;
            }
        }

        /// <summary>
        /// Unlike FormRespondentType, which the queries filter on, this value is read from each
        /// response set row.
        /// </summary>
        private EQFormRespondentTypes _respondentType;
        [ColumnMapping("RespondentType")]
        public EQFormRespondentTypes RespondentType
        {
            get { return this._respondentType; }
            set
            {
                if (this._respondentType != value)
                {
                    this.Dirty = true;
                    this._respondentType = value;
                }
            }
        }
        #endregion

        #region Public Functions

        public static EntityCollection<QProviderResponses> LoadAllForProvider(string provId)
        {
            // Passing a null connection makes DoQuery open and close a connection of its own.
            return LoadAllForProvider(provId, null);
        }

        public static EntityCollection<QProviderResponses> LoadAllForProvider(string provId, Connection con)
        {
            // This has the same LEFT JOIN shape as the patient version, but it matches
            // respondentprovid with LIKE, so any % or _ in provId acts as a pattern. The ('')
            // columns give the three name properties empty strings rather than nulls.
            string search = "SELECT FormName, FormId, F1.FormUniqueId, ResponseSetUniqueId, ResponseDate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId, RespondentType, ('') AS LastName, ('') AS FirstName, ('') AS MI from admin.pq_form F1 " +
                "LEFT JOIN admin.pq_responseset ON F1.formuniqueid = admin.pq_responseset.formuniqueid and respondentprovid LIKE ? " +
                "WHERE F1.FormRespondentType = 2 " +
                "AND (F1.isactive = 1 OR (F1.isactive = 0 AND responsesetuniqueid != 0))";

            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@provId", provId) };
            return DoQuery<QProviderResponses>(search, parameters, con);
        }

        /// <summary>
        /// Loads the latest Form from each form version for a provider
        /// </summary>
        /// <param name="provId">The Provider to reference.</param>
        /// <returns>ALl if the withRows that match for this Provider and the latest forms.</returns>
        public static EntityCollection<QProviderResponses> LoadRecentForProvider(string provId)
        {
            return LoadRecentForProvider(provId, null);
        }

        public static EntityCollection<QProviderResponses> LoadRecentForProvider(string provId, Connection con)
        {
            // This follows the same latest-response-per-FormId structure as LoadRecentForPatient.
            // RespondentType is carried through both subqueries so it reaches the outer select.
            // Forms without a matching response still appear, with null response columns.
            string search = "SELECT F1.FormName, F1.FormId, F1.FormUniqueId, ResponseSetUniqueId, ResponseDate, F1.MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, F1.CategoryId, RespondentType, ('') AS LastName, ('') AS FirstName, ('') AS MI  " +
                "FROM admin.pq_form F1 " +
                "LEFT JOIN " +
                    "(SELECT MaxTable.FormId, MaxResponseDate, FormUniqueId, ResponseSetUniqueId, ResponseDate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId, RespondentType " +
                        "FROM (SELECT formid, MAX(responsedate) MaxResponseDate FROM admin.pq_responseset RS " +
                "INNER JOIN admin.pq_form F ON RS.formuniqueid = F.FormUniqueId " +
                "WHERE respondentprovid LIKE ? " +
                "GROUP BY formid) MaxTable " +
                        "INNER JOIN " +
                        "(SELECT formname, formid, F2.FormUniqueId, responsesetuniqueid, responsedate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId, RespondentType " +
                        "FROM admin.pq_responseset RS2 " +
                "INNER JOIN admin.pq_form F2 ON RS2.formuniqueid = F2.formuniqueid " +
                "WHERE respondentprovid LIKE ?) PatTable " +
                    "ON MaxTable.formid = PatTable.formid AND MaxTable.maxresponsedate = PatTable.responsedate) AllTable " +
                "ON F1.FormUniqueId = AllTable.FormUniqueId " +
                "where F1.FormRespondentType = 2 " +
                "AND (F1.IsActive = 1 or (F1.IsActive = 0 and ResponseSetUniqueId != 0))";

            // The two identical entries fill the two ? placeholders, one in each subquery.
            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@provId", provId), new SPParamTuple("@provId", provId) };
            return DoQuery<QProviderResponses>(search, parameters, con);
        }

        /// <summary>
        /// Loads the providers completed forms Signed by a patient from the given date forward 
        /// or the providers corporate forms.
        /// </summary>
        /// <param name="provId"></param>
        /// <param name="sinceDate"></param>
        /// <returns></returns>
        public static EntityCollection<QProviderResponses> LoadSignedByProvider(string provId, DateTime sinceDate)
        {
            return LoadSignedByProvider(provId, sinceDate, null);
        }

        public static EntityCollection<QProviderResponses> LoadSignedByProvider(string provId, DateTime sinceDate, Connection con)
        {
            // The comma joins are inner joins, so a row appears only for a response set with
            // RespondentPatId above 0 that matches a patient row and a form, dated on or after
            // sinceDate. Unlike the other loaders, this query does not filter on
            // FormRespondentType or on whether the form is active.
            string search = "SELECT  FormName, FormId, RS.FormUniqueId, ResponseSetUniqueId, ResponseDate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId, RespondentType, LastName, FirstName, MI " +
               "FROM admin.pq_responseset RS, admin.pq_form F, admin.patient P " +
               "WHERE ResponseSetProvId LIKE ? " +
               "AND ResponseDate >= ? " +
               "AND RespondentPatId > 0 " +
               "AND RS.RespondentPatId = P.PatId " +
               "AND RS.FormUniqueId = F.FormUniqueId";

            // The order matters because the placeholders are positional: the provider id fills the
            // first ? and the date the second.
            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@provider", provId), new SPParamTuple("@sinceDate", sinceDate) };
            return DoQuery<QProviderResponses>(search, parameters, con);
        }
        #endregion

    }
}
