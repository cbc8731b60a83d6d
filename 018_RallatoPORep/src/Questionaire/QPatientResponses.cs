/*
 * Represents one form paired with one of a patient's response sets, loaded through a SQL join. The
 * two patient loaders build the SQL and pass it to the protected generic DoQuery<T>, which
 * QProviderResponses also reuses. DoQuery<T> runs on the caller's connection or opens and closes
 * its own, and it swallows errors into an empty collection. Setters mark the object Dirty only
 * when a value really changes. The Delete, Update and Insert overrides throw, so loaded rows are
 * only read. Two bool properties expose single bits of the stored ResponseSetFlags value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Questionaire;

namespace Rallato.PORep.Questionaire
{
    /// <summary>
    /// Patient Questionnaire/Recieved Form/Response Set/Whatever they'll name it today
    /// </summary>
    public class QPatientResponses : Persistent
    {
        public QPatientResponses() 
            : base()
        {
            // default constructor
        }

        #region Data Accessors

        private string _formName;
        /// <summary>
        /// The name of the Form
        /// </summary>
        [ColumnMapping("FormName")]
        public string FormName
        {
            get { return this._formName; }
            set
            {
                // Dirty is raised only when the value differs. Assigning the current value again
                // leaves the record clean, and every setter in this region follows the same
                // pattern.
                if (this._formName != value)
                {
                    this.Dirty = true;
                    this._formName = value;
                }
            }
        }

        private int _formId;
        /// <summary>
        /// The Form ID of the form
        /// </summary>
        [ColumnMapping("FormId")]
        public int FormId
        {
            get { return this._formId; }
            set
            {
                if (this._formId != value)
                {
                    this.Dirty = true;
                    this._formId = value;
                }
            }
        }

        /// <summary>
        /// FormUniqueId identifies one version of a form, while several versions share a FormId.
        /// The recent-response query relies on this difference.
        /// </summary>
        private int _formUniqueId;
        /// <summary>
        /// The form's UniqueId (since we allow versions)
        /// </summary>
        [ColumnMapping("FormUniqueId")]
        public int FormUniqueId
        {
            get { return this._formUniqueId; }
            set
            {
                if (this._formUniqueId != value)
                {
                    this.Dirty = true;
                    this._formUniqueId = value;
                }
            }
        }

        private int _responseSetUniqueId;

        /// <summary>
        /// The GUID that represents the Completed form instance
        /// </summary>
        [ColumnMapping("ResponseSetUniqueId")]
        public int ResponseSetUniqueId
        {
            get { return this._responseSetUniqueId; }
            set
            {
                if (this._responseSetUniqueId != value)
                {
                    this.Dirty = true;
                    this._responseSetUniqueId = value;
                }
            }
        }

        private DateTime _responseDate;
        /// <summary>
        /// The time that the form was completed and submitted
        /// </summary>
        [ColumnMapping("ResponseDate")]
        public DateTime ResponseDate
        {
            get { return this._responseDate; }
            set
            {
                if (this._responseDate != value)
                {
                    this.Dirty = true;
                    this._responseDate = value;
                }
            }
        }

        /// <summary>
        /// The value is a count of months read from the MonthsToExpiration column. It is not a
        /// TimeSpan, despite the property name.
        /// </summary>
        private short _expByMonths;
        /// <summary>
        /// The ammount of time from the response until this response expires
        /// </summary>
        [ColumnMapping("MonthsToExpiration")]
        public short ExpirationTimeSpan
        {
            get { return this._expByMonths; }
            set
            {
                if (this._expByMonths != value)
                {
                    this.Dirty = true;
                    this._expByMonths = value;
                }
            }
        }

        /// <summary>
        /// This holds the raw flag value read from ResponseSetFlags. FormHasPatientInfo and
        /// PatientInfoHasUpdated read their answers from individual bits of it.
        /// </summary>
        private EQResponseSetFlag _responseSetFlags_DO_NOT_USE;
        /// <summary>
        /// Status of the Response Set (Flags)
        /// </summary>
        [ColumnMapping("ResponseSetFlags")]
        public EQResponseSetFlag ResponseSetFlags_DO_NOT_USE
        {
            get { return this._responseSetFlags_DO_NOT_USE; }
            set
            {
                if (this._responseSetFlags_DO_NOT_USE != value)
                {
                    this.Dirty = true;
                    this._responseSetFlags_DO_NOT_USE = value;
                }
            }
        }

        /// <summary>
        /// Asks QuestionaireExtHelper.IsFlagSet whether the HasPatientInfo bit is present in the
        /// stored flags.
        /// </summary>
        public bool FormHasPatientInfo
        {
            get
            {
                return QuestionaireExtHelper.IsFlagSet(this.ResponseSetFlags_DO_NOT_USE, EQResponseSetFlag.HasPatientInfo);
            }
        }

        /// <summary>
        /// The getter tests the UpdateDone bit in the stored flags. The setter passes the current
        /// flags, that bit and the new value to QuestionaireExtHelper.SetFlag.
        /// </summary>
        public bool PatientInfoHasUpdated
        {
            get
            {
                return QuestionaireExtHelper.IsFlagSet(this.ResponseSetFlags_DO_NOT_USE, EQResponseSetFlag.UpdateDone);
            }
            set
            {
                QuestionaireExtHelper.SetFlag(this.ResponseSetFlags_DO_NOT_USE, EQResponseSetFlag.UpdateDone, value);
            }
        }

        private int _PatientSignatureId;
        /// <summary>
        /// The GUID of the Patient's digital signature
        /// </summary>
        [ColumnMapping("PatSignatureId")]
        public int PatientSignatureId
        {
            get { return this._PatientSignatureId; }
            set
            {
                if (this._PatientSignatureId != value)
                {
                    this.Dirty = true;
                    this._PatientSignatureId = value;
                }
            }
        }

        private int _ProviderSignatureId;
        /// <summary>
        /// The GUID of the Provider's digitial signature
        /// </summary>
        [ColumnMapping("ProvSignatureId")]
        public int ProviderSignatureId
        {
            get { return this._ProviderSignatureId; }
            set
            {

                if (this._ProviderSignatureId != value)
                {
                    this.Dirty = true;
                    this._ProviderSignatureId = value;
                }
            }
        }

        private string _ResponseSetProviderId;
        /// <summary>
        /// The Full Provider ID that this was Responded to. This will include the Pelnero ID and Email Address.
        /// </summary>
        [ColumnMapping("ResponseSetProvId")]
        public string ResponseSetProviderId
        {
            get { return this._ResponseSetProviderId; }
            set
            {
                if (this._ResponseSetProviderId != value)
                {
                    this.Dirty = true;
                    this._ResponseSetProviderId = value;
                }
            }
        }

        private int _WitnessSignatureId;
        /// <summary>
        /// This is the witness to the signature
        /// </summary>
        [ColumnMapping("WitnessSignatureId")]
        public int WitnessSignatureId
        {
            get { return this._WitnessSignatureId; }
            set
            {
                if (this._WitnessSignatureId != value)
                {
                    this.Dirty = true;
                    this._WitnessSignatureId = value;
                }
            }
        }

        /// <summary>
        /// The byte type matches the CategoryId column selected by every loader in this class and
        /// in its subclass.
        /// </summary>
        private byte _categoryId;
        [ColumnMapping("CategoryId")]
        public byte CategoryId
        {
            get { return this._categoryId; }
            set
            {
                if (this._categoryId != value)
                {
                    this.Dirty = true;
                    this._categoryId = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Loads the Responses from a patient and will join in the Form's Version and Active Status
        /// </summary>
        /// <param name="patId">The patient to retrieve the collection for</param>
        /// <returns>The collection of loaded withRows</returns>
        public static EntityCollection<QPatientResponses> LoadAllForPatient(int patId)
        {
            // Passing a null connection makes DoQuery open and close a connection of its own.
            return LoadAllForPatient(patId, null);
        }

        public static EntityCollection<QPatientResponses> LoadAllForPatient(int patId, Connection con)
        {
            // The query starts from forms and LEFT JOINs the responses, so every form with
            // FormRespondentType 1 appears even if the patient never answered it, with null
            // response columns. The patient filter sits in the ON clause for this reason. The
            // WHERE clause keeps active forms, and keeps inactive forms only when they have a
            // response. For an unanswered form ResponseSetUniqueId is NULL, NULL != 0 is not true,
            // and so an unanswered inactive form drops out. A form answered twice yields two rows.
            string search = "SELECT FormName, FormId, F1.FormUniqueId, ResponseSetUniqueId, ResponseDate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId from admin.pq_form F1 " +
               "LEFT JOIN admin.pq_responseset ON F1.formuniqueid = admin.pq_responseset.formuniqueid and respondentpatid = ? " +
               "WHERE F1.FormRespondentType = 1 " +
               "AND (F1.isactive = 1 OR (F1.isactive = 0 AND responsesetuniqueid != 0))";

            // The single entry fills the single ? in the join condition.
            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@patid", patId) };
            return DoQuery<QPatientResponses>(search, parameters, con);
        }

        /// <summary>
        /// Loads the latest Form from each form version for a patient
        /// </summary>
        /// <param name="patId">The patient to reference.</param>
        /// <returns>ALl if the withRows that match for this patient and the latest forms.</returns>
        public static EntityCollection<QPatientResponses> LoadRecentForPatient(int patId)
        {
            return LoadRecentForPatient(patId, null);
        }

        public static EntityCollection<QPatientResponses> LoadRecentForPatient(int patId, Connection con)
        {
            // MaxTable finds, for each FormId, the patient's latest ResponseDate across all
            // versions of that form. PatTable lists all of the patient's responses, and joining
            // the two on FormId and date keeps only the latest response. That result joins back on
            // FormUniqueId. For example, if version 10 of form 5 was answered on day 3 and version
            // 11 on day 7, only the row for 11 carries response data. Version 10 appears with
            // nulls, and only if it is active. Two responses sharing the latest date both survive.
            string search = "SELECT F1.FormName, F1.FormId, F1.FormUniqueId, ResponseSetUniqueId, ResponseDate, F1.MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, F1.CategoryId " +
                            "FROM admin.pq_form F1 " +
                            "LEFT JOIN " +
                                "(SELECT MaxTable.FormId, MaxResponseDate, FormUniqueId, ResponseSetUniqueId, ResponseDate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId " +
                                    "FROM (SELECT formid, MAX(responsedate) MaxResponseDate FROM admin.pq_responseset RS " +
                            "INNER JOIN admin.pq_form F ON RS.formuniqueid = F.FormUniqueId " +
                            "WHERE respondentpatid = ? " +
                            "GROUP BY formid) MaxTable " +
                                    "INNER JOIN " +
                                    "(SELECT formname, formid, F2.FormUniqueId, responsesetuniqueid, responsedate, MonthsToExpiration, ResponseSetFlags, PatSignatureId, ProvSignatureId, ResponseSetProvId, WitnessSignatureId, CategoryId " +
                                    "FROM admin.pq_responseset RS2 " +
                            "INNER JOIN admin.pq_form F2 ON RS2.formuniqueid = F2.formuniqueid " +
                            "WHERE respondentpatid = ?) PatTable " +
                                "ON MaxTable.formid = PatTable.formid AND MaxTable.maxresponsedate = PatTable.responsedate) AllTable " +
                            "ON F1.FormUniqueId = AllTable.FormUniqueId " +
                            "where F1.FormRespondentType = 1 " +
                            "AND (F1.IsActive = 1 or (F1.IsActive = 0 and ResponseSetUniqueId != 0))";

            // There are two identical entries because the SQL has two ? placeholders, one in each
            // subquery, and they are filled in order.
            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@patid", patId), new SPParamTuple("@patid", patId) };
            return DoQuery<QPatientResponses>(search, parameters, con);
        }

        /// <summary>
        /// This overload passes a null connection, so DoQuery opens and closes a connection of its
        /// own.
        /// </summary>
        protected static EntityCollection<T> DoQuery<T>(string search, SPParamTuple[] parameters)
        {
            return DoQuery<T>(search, parameters, null);
        }

        /// <summary>
        /// The method is generic, so QProviderResponses can load its own row type through it.
        /// Results are added to an empty collection, which stays empty if the query throws. The
        /// exception is converted and printed, not rethrown.
        /// </summary>
        protected static EntityCollection<T> DoQuery<T>(string search, SPParamTuple[] parameters, Connection con)
        {
            EntityCollection<T> retVal = EntityCollection<T>.EmptyCollection();
            Connection workCon = con;

            // Only a connection created here is closed in the finally block. A connection supplied
            // by the caller stays open.
            if (con == null)
            {
                Manager mgr = new Manager();
                workCon = mgr.CreateConnection();
                workCon.Open(true);
            }

            try
            {
                retVal.AddRange(workCon.ExecuteSQLQuerySelect<T>(search, parameters));
            }
            catch (Exception e)
            {
                e = Rallato.Persist.Core.ExceptionConverter.ConvertVeltalinException(e);
                Console.WriteLine("Exception occured executing loading patient questionnaires: " + e.Message);
            }
            finally
            {
                if (con == null) // we need to close if the connection was created
                    workCon.Close();
            }

            return retVal;
        }

        /// <summary>
        /// All three persistence overrides throw, because the rows come from joined tables. The
        /// subclass inherits this behaviour as well.
        /// </summary>
        public override bool Delete(Rallato.Persist.Common.IConnection con)
        {
            throw new Exception("Can not do a delete on a JOIN");
        }
        public override bool Update(Rallato.Persist.Common.IConnection con = null)
        {
            throw new Exception("Can not do an Update on a JOIN");
        }
        public override bool Insert(Rallato.Persist.Common.IConnection con = null)
        {
            throw new Exception("Can not do a Save on a JOIN");
        }
    }
}
