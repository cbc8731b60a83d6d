/*
 * Maps one row of the TxCaseCase table, which holds four case id columns plus a Color and a
 * RecommendedId. Each setter marks the record dirty only when the value actually changes.
 * LoadByCaseId finds every link row in which the given case appears in any of the four case id
 * columns.
 */
using Rallato.Persist;
using Rallato.Common;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.TreatmentPlan
{
    /// <summary>
    /// The LoadLinkByCaseID filter has four placeholders, one for each case id column, so callers
    /// must pass the same id four times to match a case in any column.
    /// </summary>
    [TableMapping("TxCaseCase")]
    [DefineFilter("LoadLinkByCaseID", "TxCaseId1 = ? OR TxCaseId2 = ? OR TxCaseId3 = ? OR TxCaseId4 = ?",
        new string[] { "@caseID1", "@caseID2", "@caseID3", "@caseID4" })]
    public class TxCaseCaseLinkRecord:Persistent
    {
        internal const string LOAD_LINK_BY_CASEID = "LoadLinkByCaseID";

        #region Ctors and ~Dtor

        public TxCaseCaseLinkRecord()
        {
        }

        // Loads the row whose CaseLinkId equals caseLinkId through the base Load; the
        // parameterless constructor leaves every field at zero.
        public TxCaseCaseLinkRecord(int caseLinkId)
        {
            Load<TxCaseCaseLinkRecord>(caseLinkId);
        }

        #endregion

        #region Database Persist Related
        [AutoNumber]
        [ColumnMapping("CaseLinkId")]
        public int CaseLinkId
        {
          get {return _caseLinkId;}
          set
          {
            // Only a change to the auto-numbered key also sets KeyValueChanged; assigning the
            // current value leaves both flags untouched.
            if(_caseLinkId != value)
            {
                KeyValueChanged = true;
                Dirty = true;
                _caseLinkId = value;
            }
          }
        }
        private int _caseLinkId;

        [ColumnMapping("Color")]
        public int Color
        {
          get {return _color;}
          set
          {
            if(_color != value)
            {
                Dirty = true;
                _color = value;
            }
          }
        }
        private int _color;

        [ColumnMapping("TxCaseId1")]
        public int TxCaseId1
        {
            get { return _txCaseId1; }
            set
            {
                if (_txCaseId1 != value)
                {
                    Dirty = true;
                    _txCaseId1 = value;
                }
            }
        }
        private int _txCaseId1;

        [ColumnMapping("TxCaseId2")]
        public int TxCaseId2
        {
            get { return _txCaseId2; }
            set
            {
                if (_txCaseId2 != value)
                {
                    Dirty = true;
                    _txCaseId2 = value;
                }
            }
        }
        private int _txCaseId2;

        [ColumnMapping("TxCaseId3")]
        public int TxCaseId3
        {
            get { return _txCaseId3; }
            set
            {
                if (_txCaseId3 != value)
                {
                    Dirty = true;
                    _txCaseId3 = value;
                }
            }
        }
        private int _txCaseId3;

        [ColumnMapping("TxCaseId4")]
        public int TxCaseId4
        {
            get { return _txCaseId4; }
            set
            {
                if (_txCaseId4 != value)
                {
                    Dirty = true;
                    _txCaseId4 = value;
                }
            }
        }
        private int _txCaseId4;

        [ColumnMapping("RecommendedId")]
        public int RecommendedId
        {
            get { return _recommendedId; }
            set
            {
                if (_recommendedId != value)
                {
                    Dirty = true;
                    _recommendedId = value;
                }
            }
        }
        private int _recommendedId;

        #endregion

        #region Finds

        // Passes caseId into all four placeholders. For caseId 12 it returns the rows where any of
        // TxCaseId1 to TxCaseId4 is 12, and a row that lists 12 twice still comes back once.
        public static EntityCollection<TxCaseCaseLinkRecord> LoadByCaseId(int caseId)
        {
            return EntityCollection<TxCaseCaseLinkRecord>.LoadByFilter(LOAD_LINK_BY_CASEID, caseId, caseId, caseId, caseId);
        }

        // Runs the same query as the overload above, but hands the given connection to
        // LoadByFilter.
        public static EntityCollection<TxCaseCaseLinkRecord> LoadByCaseId(Connection con, int caseId)
        {
            return EntityCollection<TxCaseCaseLinkRecord>.LoadByFilter(con, LOAD_LINK_BY_CASEID, caseId, caseId, caseId, caseId);
        }

        #endregion

    }
}
