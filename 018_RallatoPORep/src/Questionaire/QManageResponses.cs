/*
 * Loads read-only rows that combine a response set, its form and the respondent's name for a list
 * of worked orders. The two static loaders each build a SQL string with one positional date
 * placeholder and hand it to DoQuery. DoQuery runs it on the caller's connection or on one it
 * opens and closes itself. The first loader takes names from the patient table for response sets
 * tied to a patient id. The second loader covers response sets whose RespondentPatId is 0 and
 * takes the names from answer rows of the set itself. Delete, Update and Insert throw, so these
 * objects are never written back.
 */
using System;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.Common.Questionaire;

namespace Rallato.PORep.Questionaire
{
    /// <summary>
    /// The responses to a question set (formerly a questionnaire), use for the 
    /// QCollectionWorkedOrders ListView.
    /// NOTE: This is required because the QView functionality does not allow for 
    /// INNER JOINS and for a sorting the dates from a select
    /// </summary>
    public class QManageResponses : QResponseSetRecord
    {
        /// <summary>
        /// Routes the query's LastName column into the inherited backing field used by the base
        /// record's patient name. The three overrides below do the same for FirstName, MI and
        /// FormName, so both loaders can fill them under those column aliases.
        /// </summary>
        [ColumnMapping("LastName")]
        public override string PatientLastName
        {
            get { return this._LastName; }
            set { this._LastName = value; }
        }

        [ColumnMapping("FirstName")]
        public override string PatientFirstName
        {
            get { return this._FirstName; }
            set { this._FirstName = value; }
        }

        [ColumnMapping("MI")]
        public override string PatientMiddleInitial
        {
            get { return this._MiddleInitial; }
            set { this._MiddleInitial = value; }
        }

        [ColumnMapping("FormName")]
        public override string FormName
        {
            get { return this._formName; }
            set { this._formName = value; }
        }

        /// <summary>
        /// The byte type matches the CategoryId column read by both loaders.
        /// </summary>
        private byte _categoryID;
        [ColumnMapping("CategoryId")]
        public byte CategoryId
        {
            get { return this._categoryID; }
            set
            {
                // The value is stored only when it changes, and no dirty flag is raised, because
                // this record is never saved.
                if (this._categoryID != value)
                {
                    this._categoryID = value;
                }
            }
        }

        /// <summary>
        /// Loads all responsesets since the given date
        /// </summary>
        /// <param name="Date"></param>
        /// <returns></returns>
        public static EntityCollection<QManageResponses> LoadSinceDateForPatients(Connection con, DateTime Date)
        {
            // The comma-listed tables act as inner joins, so a response set appears only when its
            // form and a patient row with PatId equal to RespondentPatId both exist. ResponseDate
            // >= ? keeps rows dated exactly on the given date.
            string search =
            "SELECT ResponseSetUniqueId, RespondentPatId, ResponseDate, LastName, FirstName, MI, ResponseSetFlags, FormName, PatSignatureId, ProvSignatureId, WitnessSignatureId, ResponseSetProvId, CategoryId, ApptDate, NewPatGUID  " +
            "FROM admin.pq_responseset RS, admin.pq_form F, admin.patient P " +
            "WHERE  ResponseDate >= ? " +
            "AND RespondentType = 1 " +
            "AND RS.FormUniqueId =  F.FormUniqueId " +
            "AND RespondentPatId = P.PatId";

            // The single entry fills the single ? placeholder.
            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@date", Date) };
            return DoQuery(search, parameters, con);
        }


        public static EntityCollection<QManageResponses> LoadSinceDateForNewPatients(Connection con, DateTime Date)
        {
            // Here RespondentPatId = 0, so there is no patient row and each name comes from the
            // set's own response rows. The LEFT JOINs keep a set that lacks the row for
            // ResponseType 32000, 32001 or 32002, with the matching name column returned as null.
            string search = "SELECT RS.ResponseSetUniqueId, " +
                "RespondentPatId, " +
                "ResponseDate, " +
                "RL.ResponseInfo AS LastName, " +
                "RF.ResponseInfo AS FirstName, " +
                "RM.ResponseInfo AS MI, " +
                "ResponseSetFlags, " +
                "FormName, " +
                "PatSignatureId, " +
                "ProvSignatureId, " +
                "WitnessSignatureId, " +
                "ResponseSetProvId, " +
                "CategoryId, " +
                "RS.ApptDate, " +
                "RS.NewPatGUID " +
                "FROM admin.pq_form F, admin.pq_responseset RS " +
                "LEFT JOIN admin.pq_response RL ON RS.ResponseSetUniqueId = RL.responsesetuniqueid AND RL.ResponseType = 32000 " +
                "LEFT JOIN admin.pq_response RF ON RS.ResponseSetUniqueId = RF.ResponseSetUniqueId AND RF.ResponseType = 32001 " +
                "LEFT JOIN admin.pq_response RM ON RS.ResponseSetUniqueId = RM.ResponseSetUniqueId AND RM.ResponseType = 32002   " +
                "WHERE  ResponseDate >= ? " +
                "AND RespondentType = 1 " +
                "AND RS.FormUniqueId = F.FormUniqueId " +
                "AND RespondentPatId = 0";

            SPParamTuple[] parameters = new SPParamTuple[] { new SPParamTuple("@date", Date) };
            return DoQuery(search, parameters, con);
        }

        /// <summary>
        /// Errors never reach the caller. The exception is converted, printed to the console, and
        /// the empty collection is returned, so an empty result may mean either no rows or a failed
        /// query.
        /// </summary>
        private static EntityCollection<QManageResponses> DoQuery(string search, SPParamTuple[] parameters, Connection con = null)
        {
            EntityCollection<QManageResponses> retVal = EntityCollection<QManageResponses>.EmptyCollection();
            Connection workCon = con;

            // With no connection given, a new one is created and opened here, and this method owns
            // it until the finally block.
            if (con == null)
            {
                Manager mgr = new Manager();
                workCon = mgr.CreateConnection();
                workCon.Open(true);
            }

            try
            {
                // retVal is replaced only when the query succeeds. On an exception it keeps the
                // empty collection created above.
                retVal = EntityCollection<QManageResponses>.PopulatedCollection(workCon.ExecuteSQLQuerySelect<QManageResponses>(search, parameters));
            }
            catch (Exception e)
            {
                // The converted exception is used only for its message and is not rethrown.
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
        /// All three persistence overrides throw, because each row is assembled from several tables
        /// and has no single table to write to.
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
