/*
 * Maps one PQ_Response row, a single answer within a response set, to a persistent object whose
 * setters mark it dirty only when a value actually changes. The static loaders run the named
 * filters declared on the class through EntityCollection, while DeleteAllForSet issues its own
 * DELETE statement. QResponseSetRecord writes name answers here through SavePatientInfo and reads
 * them back when it builds a new patient's name.
 */
using Rallato.Persist;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;

using Rallato.Persist.Common;


namespace Rallato.PORep.Questionaire
{
    /// <summary>
    /// The parameter names after each filter text bind to its "?" placeholders in order. Rows
    /// loaded by response set come back sorted by question id.
    /// </summary>
    [DefineFilter("LoadByResponseSetId", "ResponseSetUniqueID = ? ORDER BY QuestionUniqueID", "@setId")]
    [DefineFilter("LoadByQuestionUID", "QuestionUniqueID = ?", "@questionId")]
    [DefineFilter("LoadByQuestionUIDTop1", "QuestionUniqueID = ?", "@questionId")]
    [TableMapping("PQ_Response")]
    public class QResponseRecord : Persistent
	{
        private int _responseUniqueId;
        private int _responseSetUniqueId;
        private int _questionUniqueId;
        private EQNewPatientInfoTypes _responseType;
        private string _responseInfo;

        public QResponseRecord()
        { }

        /// <summary>
        /// Fills the fields from the row whose key is responseUniqueID, using the base Load with no
        /// connection passed.
        /// </summary>
        public QResponseRecord(int responseUniqueID)
        { Load<QResponseRecord>(responseUniqueID); }

        #region DB Properties
        /// <summary>
        /// As the AutoNumber key, a change here also sets KeyValueChanged as well as Dirty.
        /// </summary>
        [ColumnMapping("ResponseUniqueId"), AutoNumber]
        public int ResponseUniqueId
		{
			get { return _responseUniqueId; }
			set 
			{ 
				if (_responseUniqueId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					_responseUniqueId = value;
				}
			}
		}

        [ColumnMapping("ResponseSetUniqueId")]
        public int ResponseSetUniqueId
		{
			get { return _responseSetUniqueId; }
			set 
			{
				if (_responseSetUniqueId != value)
				{
					Dirty = true;
					_responseSetUniqueId = value;					
				}
			}
		}

        [ColumnMapping("QuestionUniqueId")]
        public int QuestionUniqueId
		{
			get { return _questionUniqueId; }
			set
			{
				if (_questionUniqueId != value)
				{
					Dirty = true;
					_questionUniqueId = value;
				}
			}
		}

        [ColumnMapping("ResponseType")]
        public EQNewPatientInfoTypes ResponseType
		{
			get { return _responseType; }
			set
			{
				if (_responseType != value)
				{
					Dirty = true;
					_responseType = value;
				}
			}
		}

        [ColumnMapping("ResponseInfo")]
        public string ResponseInfo
		{
			// Null is reported as an empty string so callers can use the text directly, but the
			// field itself stays null until it is assigned.
			get 
            {
                if (_responseInfo != null)
                {
                    return _responseInfo;
                }
                else
                {
                    return string.Empty;
                }
            }
			set 
			{
				if (_responseInfo != value)
				{
					Dirty = true;
					_responseInfo = value;
				}
			}
		}
        #endregion

        #region Static Methods
        /// <summary>
        /// The connection is passed straight through to the filter load.
        /// </summary>
        public static EntityCollection<QResponseRecord> LoadAllForSet(Connection con, int setId)
        {
            return EntityCollection<QResponseRecord>.LoadByFilter(con, "LoadByResponseSetId", setId);
        }

        /// <summary>
        /// Works on the given connection, or creates one when con is null and closes only that one
        /// afterward, so a caller's connection stays open.
        /// </summary>
        public static void DeleteAllForSet(Connection con, int setId)
        {
            Connection actual = con;
            if (con == null) { Manager persMgr = new Manager(); actual = persMgr.CreateConnection(); }

            // setId is an int, so the text built here can only ever hold a number.
            string stmt = "DELETE FROM admin.PQ_Response WHERE ResponseSetUniqueId = "
                + setId.ToString();

            actual.ExecuteSQLScalarQuery(stmt);

            if (con == null) { actual.Close(); }
        }

        /// <summary>
        /// Returns every answer stored for one question, across all response sets.
        /// </summary>
        public static EntityCollection<QResponseRecord> LoadAllForQuestion(Connection con, int questionUID)
        {
            return EntityCollection<QResponseRecord>.LoadByFilter(con, "LoadByQuestionUID", questionUID);
        }

        public static EntityCollection<QResponseRecord> LoadFirstForQuestion(Connection con, int questionUID)
        {
            return EntityCollection<QResponseRecord>.LoadByFilter(con, "LoadByQuestionUIDTop1", questionUID);
        }

        #endregion
    }
}
