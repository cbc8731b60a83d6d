/*
 * Maps rows of the DiagX table, each pairing an ADA code with a diagnostic code and a flag. Rows
 * are loaded one at a time by CodeId, or as every row that shares one ADA code. Setters set Dirty
 * only when a value actually changes.
 */
using System;

using PersistInt = Rallato.Persist;
using Rallato.Common.Mouth;

namespace Rallato.PORep.Progress
{
    /// <summary>
    /// The single ? in this filter is filled from the ADACode value passed to LoadByFilter.
    /// </summary>
    [PersistInt.TableMapping("DiagX"),
    PersistInt.DefineFilter(SELBY_ADACODE, "ADACode = ?", "@ADACode")]
    public class DiagCrossCodeRecord : PersistInt.Persistent
    {
        private const string SELBY_ADACODE = "LoadForSpecificADACode";

        private int    _codeId;
        private string _aDACode;
        private string _diagCode;
        private bool   _flag;

        /// <summary>
        /// Used when loading
        /// </summary>
        public DiagCrossCodeRecord()
        {
            
        }

        /// <summary>
        /// Used load a specific instance
        /// </summary>
        /// <param name="codeId">Diagnostic codeID</param>
        public DiagCrossCodeRecord(int codeId)
        {
            Load<DiagCrossCodeRecord>(codeId);
        }

        /// <summary>
        /// CodeId is the database-generated key, so changing it sets KeyValueChanged as well as
        /// Dirty.
        /// </summary>
        [PersistInt.ColumnMapping("CodeId"), PersistInt.AutoNumber]
        public int CodeId
        {
            get { return _codeId; }

            set
            {
                if (_codeId != value)
                {
                    this.KeyValueChanged = true;
                    this.Dirty = true;

                    this._codeId = value;

                }
            }
        }
        [PersistInt.ColumnMapping("AdaCode")]
        public string ADACode
        {
            get { return _aDACode; }

            set
            {
                if (_aDACode != value)
                {
                    this.Dirty = true;

                    this._aDACode = value;

                }
            }
        }
        [PersistInt.ColumnMapping("DiagCode")]
        public string DiagCode
        {
            get { return _diagCode; }

            set
            {
                if (_diagCode != value)
                {
                    this.Dirty = true;

                    this._diagCode = value;

                }
            }
        }
        [PersistInt.ColumnMapping("DiagXFlag")]
        public bool Flag
        {
            get { return _flag; }

            set
            {
                if (_flag != value)
                {
                    this.Dirty = true;

                    this._flag = value;

                }
            }
        }

        #region Load By Filter Methods

        /// <summary>
        /// Returns every row whose ADACode equals the argument, so one ADA code can yield several
        /// diagnostic codes. The caller's connection is passed straight through to the query.
        /// </summary>
        public static PersistInt.EntityCollection<DiagCrossCodeRecord> LoadAllForADACode(PersistInt.Core.Connection con, string ADACode)
        {
            return PersistInt.EntityCollection<DiagCrossCodeRecord>.LoadByFilter(con, SELBY_ADACODE, ADACode);
        }

       
        #endregion
    }
}
